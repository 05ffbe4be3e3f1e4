using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Win32;
using solsarix.Addin.Common.DataModels;
using solsarix.Addin.Common.Utils;
using solsarix.Local.AddinService;
using solsarix.Stubs;

namespace solsarix.Tests.Local
{
    /// <summary>
    /// The server stand-in (in-process, free port) and a real solsarix Local (bin/solsarix.Local.exe under mono, on this
    /// DISPLAY) logged in against it, with the browser and help viewer stand-ins in place. Local runs from a folder of
    /// links to bin/ (DataHome/bin, the exe copied) whose exe config points the ThinkingPhones URL at the server; its
    /// LocalApplicationData (XDG_DATA_HOME: user.config, Log.txt) is DataHome.
    /// </summary>
    public sealed class LocalFixture : IDisposable
    {
        public const string Alice = "alice@solsarix.example", AlicePassword = "alice-pass";
        public const string E1 = "e0000000-0000-0000-0000-000000000001", E2 = "e0000000-0000-0000-0000-000000000002";
        public static readonly string Root = FindRoot();

        public SolsarixServer Server { get; }
        public string DataHome { get; }
        public string Exe => Path.Combine(DataHome, "bin", "solsarix.Local.exe");
        public string LogFile => Path.Combine(DataHome, "solsarix", "solsarix Add-in Suite", "Log.txt");
        public string UserConfig => Path.Combine(DataHome, "solsarix", "solsarix.Local.exe_Url_" + Sha1(new Uri(Exe).AbsoluteUri), "user.config");
        /// <summary>The browser stand-in appends each URL it is asked to open, one per line.</summary>
        public string BrowserLog => Path.Combine(DataHome, "browser.log");
        /// <summary>The help viewer stand-in appends each file it is asked to show, one per line.</summary>
        public string HelpLog => Path.Combine(DataHome, "help.log");
        public Process Process { get; private set; }
        public int Port { get; private set; }

        /// <summary>Starts the server and Local logged in as alice@solsarix.example in entity E1.</summary>
        public LocalFixture() : this(Alice, AlicePassword, E1) { }

        /// <summary>Starts the server and Local with another login; user null = no login saved.</summary>
        public static LocalFixture Create(string user, string password, string entityId)
        {
            return new LocalFixture(user, password, entityId);
        }

        private LocalFixture(string user, string password, string entityId)
        {
            Server = new SolsarixServer("http://localhost:" + SolsarixServer.FreePort() + "/");
            Server.Start();
            DataHome = Path.Combine(Path.GetTempPath(), "solsarix-local-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(DataHome, "bin"));
            // Mono follows links to an exe (its config and settings would be bin/'s): the exe is copied, the rest linked.
            foreach (var file in Directory.GetFiles(Path.Combine(Root, "bin")))
                if (file.EndsWith("solsarix.Local.exe"))
                    File.Copy(file, Exe);
                else if (!file.EndsWith("solsarix.Local.exe.config"))
                    Run("ln", "-s", file, Path.Combine(DataHome, "bin", Path.GetFileName(file)));
            File.WriteAllText(Exe + ".config", File.ReadAllText(Path.Combine(Root, "bin", "solsarix.Local.exe.config")).Replace("http://localhost/", Server.BaseUrl));
            Start(user, password, entityId);
        }

        /// <summary>(Re)starts Local with this login saved in its settings; user null = no login saved.</summary>
        public void Start(string user, string password, string entityId)
        {
            Stop();
            WriteLogin(user == null ? null : Login(user, password, entityId));
            Start();
        }

        /// <summary>Starts Local with the settings it has (e.g. after Stop) and waits for its registry entry and window.</summary>
        public void Start()
        {
            Process = Process.Start(StartInfo());
            Process.BeginOutputReadLine();
            Process.BeginErrorReadLine();
            var until = DateTime.Now.AddSeconds(60);
            while ((Port = RegisteredPort(Process.Id)) == 0)
            {
                if (Process.HasExited || DateTime.Now > until) throw new Exception("solsarix Local did not start; log: " + Read(LogFile));
                Thread.Sleep(100);
            }
            // The add-ins find Local by its window, which comes up after the registry entry.
            WaitForWindow("solsarixLocalHidden", 30);
        }

        /// <summary>Runs another solsarix.Local.exe with these arguments (e.g. a solsarix: link) and returns its exit code.</summary>
        public int RunAgain(string args, int timeoutSeconds = 60)
        {
            var info = StartInfo();
            info.Arguments += " " + args;
            using (var p = Process.Start(info))
            {
                p.BeginOutputReadLine();
                p.BeginErrorReadLine();
                if (!p.WaitForExit(timeoutSeconds * 1000)) { p.Kill(); return -1; }
                return p.ExitCode;
            }
        }

        /// <summary>Ends Local (killed: the test clears its registry entry as Exit would).</summary>
        public void Stop()
        {
            if (Process == null) return;
            if (!Process.HasExited) Process.Kill();
            Process.WaitForExit();
            using (var key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\solsarix\Local\Pids", true))
                if (key != null) key.DeleteValue(Process.Id.ToString(), false);
            Process = null;
        }

        /// <summary>The service proxy, as the add-ins make it.</summary>
        public AddinServiceClient Client()
        {
            // Opened here, with a second try: Mono's net.tcp listener now and then resets a new connection.
            for (int i = 0; ; i++)
            {
                var client = new AddinServiceClient(Binding(), new EndpointAddress(string.Format("net.tcp://localhost:{0}/AddinService", Port)));
                try { client.Open(); return client; }
                catch (Exception) when (i < 2) { client.Abort(); Thread.Sleep(1000); }
            }
        }

        /// <summary>The add-ins' binding "nettcp" (App.config of Local and the add-ins).</summary>
        public static NetTcpBinding Binding()
        {
            var binding = new NetTcpBinding(SecurityMode.None) { MaxReceivedMessageSize = int.MaxValue, MaxBufferSize = int.MaxValue };
            binding.ReaderQuotas.MaxStringContentLength = binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            return binding;
        }

        public LoginCredentials Login(string user, string password, string entityId)
        {
            return new LoginCredentials
            {
                UserName = user,
                EncryptedPassword = SecurityHelper.EncryptPassword(password),
                EntityID = entityId,
                ClientInfo = new ClientInfo
                {
                    ApplicationName = "QA",
                    EmailDomains = "solsarix.example",
                    BaseURL = Server.BaseUrl,
                    WebServiceURL = Server.WebServiceUrl,
                    AvailableInternalEntities = new Dictionary<string, string> { { E1, "QA Staffing" }, { E2, "QA Healthcare" } },
                },
            };
        }

        /// <summary>Writes Local's user.config as Settings.Save would, holding this login (or none) and these other settings.</summary>
        public void WriteLogin(LoginCredentials login, string otherSettings = "")
        {
            var xml = new StringBuilder();
            if (login != null)
                using (var writer = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
                    new XmlSerializer(typeof(LoginCredentials)).Serialize(writer, login);
            Directory.CreateDirectory(Path.GetDirectoryName(UserConfig));
            File.WriteAllText(UserConfig, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration><userSettings><solsarix.Local.Properties.Settings>" +
                "<setting name=\"LoginCredentials\" serializeAs=\"Xml\"><value>" + xml + "</value></setting>" + otherSettings +
                "</solsarix.Local.Properties.Settings></userSettings></configuration>\n");
        }

        /// <summary>Waits until a window with this title (WM_NAME) exists on the display, e.g. a notification bubble
        /// (Mono shows the bubble's message as its window title), a message box or a dialog; gone: until there is none.</summary>
        public static bool WaitForWindow(string title, int seconds = 10, bool gone = false)
        {
            for (var until = DateTime.Now.AddSeconds(seconds); DateTime.Now < until; Thread.Sleep(100))
                if ((FindWindow(null, title) != IntPtr.Zero) != gone) return true;
            return false;
        }

        /// <summary>Waits until the file has a line equal to the text (e.g. BrowserLog / HelpLog).</summary>
        public static bool WaitForLine(string file, string text, int seconds = 10)
        {
            for (var until = DateTime.Now.AddSeconds(seconds); DateTime.Now < until; Thread.Sleep(100))
                if (Array.IndexOf(Read(file).Split('\n'), text) >= 0) return true;
            return false;
        }

        /// <summary>Lets Local's Process.Start(url) run: see the static ExpectPage.</summary>
        public string ExpectPage(string url)
        {
            return ExpectPage(Path.Combine(DataHome, "bin"), url);
        }

        /// <summary>Mono's Process.Start(url) first runs "cwd/url" if it is a program: this puts a script there (in the
        /// caller's working folder) that appends the url to folder/pages.log, returned for WaitForLine(file, url).</summary>
        public static string ExpectPage(string folder, string url)
        {
            string script = Path.Combine(folder, url.Replace("//", "/")), log = Path.Combine(folder, "pages.log");
            Directory.CreateDirectory(Path.GetDirectoryName(script));
            File.WriteAllText(script, "#!/bin/sh\nprintf '%s\\n' '" + url.Replace("'", "'\\''") + "' >> '" + log + "'\n");
            Run("chmod", "+x", script);
            return log;
        }

        public static string Read(string file)
        {
            if (!File.Exists(file)) return "";
            using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return new StreamReader(stream).ReadToEnd();
        }

        public static int RegisteredPort(int pid)
        {
            // Mono keeps a key's values in memory once read: the file written by Local is read afresh.
            var file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".mono", "registry", "CurrentUser", "software", "solsarix", "local", "pids", "values.xml");
            try
            {
                foreach (XmlElement value in LoadXml(file).SelectNodes("/values/value"))
                    if (value.GetAttribute("name") == pid.ToString()) return int.Parse(value.InnerText);
            }
            catch (IOException) { }
            catch (XmlException) { }
            return 0;
        }

        [DllImport("user32.dll")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        public void Dispose()
        {
            Stop();
            Server.Dispose();
            try { Directory.Delete(DataHome, true); } catch (IOException) { }
        }

        private ProcessStartInfo StartInfo()
        {
            var info = new ProcessStartInfo("mono", "\"" + Exe + "\"")
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true,
                WorkingDirectory = Path.Combine(DataHome, "bin"),
            };
            info.EnvironmentVariables["XDG_DATA_HOME"] = DataHome;
            info.EnvironmentVariables["PATH"] = Path.Combine(Root, "stubs", "browser") + ":" + Environment.GetEnvironmentVariable("PATH");
            info.EnvironmentVariables["SOLSARIX_BROWSER_LOG"] = BrowserLog;
            info.EnvironmentVariables["MONO_HELP_VIEWER"] = Path.Combine(Root, "stubs", "helpviewer", "help-viewer");
            info.EnvironmentVariables["SOLSARIX_HELP_LOG"] = HelpLog;
            return info;
        }

        private static XmlDocument LoadXml(string file)
        {
            var doc = new XmlDocument();
            doc.LoadXml(Read(file));
            return doc;
        }

        private static void Run(string program, params string[] args)
        {
            var info = new ProcessStartInfo(program, string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\""))) { UseShellExecute = false };
            using (var p = Process.Start(info)) p.WaitForExit();
        }

        private static string Sha1(string text)
        {
            using (var sha = SHA1.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "").ToLowerInvariant();
        }

        private static string FindRoot([System.Runtime.CompilerServices.CallerFilePath] string source = "")
        {
            // This file is tests/Local/LocalFixture.cs of the checkout.
            return Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(source)));
        }
    }
}

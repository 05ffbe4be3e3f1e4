using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using solsarix.Tests.Local;

namespace solsarix.Tests.Outlook
{
    /// <summary>
    /// Runs stubs/OutlookHost (built in its own folder) with the Outlook add-in and its mails.xml, as a user would, against the
    /// Local of the fixture; commands go in on standard input.
    /// </summary>
    internal sealed class OutlookHostProcess : IDisposable
    {
        /// <summary>The host's own output folder (same configuration as the tests'): the add-in, its config and mails.xml lie there.</summary>
        public static readonly string Bin = Path.Combine(LocalFixture.Root, "stubs", "OutlookHost", "bin",
            new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.Name, "net48");
        private readonly Process process;
        private readonly StringBuilder output = new StringBuilder();

        /// <summary>dataHome holds the add-in's saved options (its user.config); a new folder means the defaults.</summary>
        public OutlookHostProcess(LocalFixture local, string dataHome = null, params string[] savedOptions)
        {
            if (local.Process != null)
                WaitForLocal();
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "OutlookHost.exe") + "\" " + string.Join(" ", savedOptions.Select(o => "\"set " + o + "\"")))
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
                WorkingDirectory = Bin
            };
            info.EnvironmentVariables["XDG_DATA_HOME"] = dataHome ?? Path.Combine(Path.GetTempPath(), "solsarix-outlook-" + Guid.NewGuid().ToString("N"));
            info.EnvironmentVariables["MONO_HELP_VIEWER"] = Path.Combine(LocalFixture.Root, "stubs", "helpviewer", "help-viewer");
            info.EnvironmentVariables["SOLSARIX_HELP_LOG"] = local.HelpLog;
            process = Process.Start(info);
            process.OutputDataReceived += (s, e) => { lock (output) if (e.Data != null) output.AppendLine(e.Data); };
            process.ErrorDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            Send();
        }

        /// <summary>Outlook starts after Local's hidden window is up.</summary>
        public static void WaitForLocal()
        {
            for (int i = 0; i < 100 && LocalFixture.FindWindow(null, "solsarixLocalHidden") == IntPtr.Zero; i++)
                System.Threading.Thread.Sleep(100);
        }

        public string Output { get { lock (output) return output.ToString(); } }

        /// <summary>Sends commands and returns what the host printed for them (it echoes each "> command" as it takes it).</summary>
        public string Send(params string[] commands)
        {
            int from = Output.Length;
            foreach (var command in commands.Concat(new[] { "wait 1" }))
                process.StandardInput.WriteLine(command);
            process.StandardInput.Flush();
            var until = DateTime.Now.AddSeconds(90);
            while (Output.IndexOf("> wait 1", from, StringComparison.Ordinal) < 0 && DateTime.Now < until && !process.HasExited)
                System.Threading.Thread.Sleep(50);
            return Output.Substring(from);
        }

        /// <summary>The last line the host printed for this mail (its categories, solsarix properties, saved/sent).</summary>
        public string Mail(int number)
        {
            return Output.Split('\n').LastOrDefault(l => l.StartsWith("mail " + number + ": ")) ?? "";
        }

        public void Dispose()
        {
            process.StandardInput.Close();
            if (!process.WaitForExit(30000))
                process.Kill();
        }
    }
}

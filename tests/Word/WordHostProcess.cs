using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using solsarix.Tests.Local;

namespace solsarix.Tests.Word
{
    /// <summary>Runs stubs/WordHost (beside the tests) with the Word add-in, as a user would, and collects what it prints.</summary>
    internal sealed class WordHostProcess : IDisposable
    {
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        private readonly Process process;
        private readonly StringBuilder output = new StringBuilder();

        /// <summary>Opens the files in the stand-in Word; commands follow on standard input (Send).</summary>
        public WordHostProcess(LocalFixture local, string workDir, params string[] files)
        {
            var info = new ProcessStartInfo("mono", Quote(Path.Combine(Bin, "WordHost.exe"), Path.Combine(Bin, "solsarix.Plugins.Word2010.dll")) + " " + Quote(files))
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
                WorkingDirectory = workDir
            };
            // Word runs as the same user as Local: its LocalApplicationData (temporary folder, Log.txt) is Local's.
            info.EnvironmentVariables["XDG_DATA_HOME"] = local.DataHome;
            process = Process.Start(info);
            process.OutputDataReceived += (s, e) => { lock (output) if (e.Data != null) output.AppendLine(e.Data); };
            process.ErrorDataReceived += (s, e) => { lock (output) if (e.Data != null) output.AppendLine("stderr: " + e.Data); };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }

        public string Output { get { lock (output) return output.ToString(); } }

        /// <summary>Sends commands and waits until the host has done them (it echoes each "> command" as it takes it).</summary>
        public string Send(params string[] commands)
        {
            int from = Output.Length;
            foreach (var command in commands)
                process.StandardInput.WriteLine(command);
            // The host takes a command when the one before is done (or has opened a dialog).
            process.StandardInput.WriteLine("wait 1");
            process.StandardInput.Flush();
            var last = "> wait 1";
            var until = DateTime.Now.AddSeconds(60);
            while (Output.IndexOf(last, from, StringComparison.Ordinal) < 0 && DateTime.Now < until && !process.HasExited)
                System.Threading.Thread.Sleep(50);
            return Output;
        }

        /// <summary>Ends the commands (the host quits) and returns all it printed.</summary>
        public string Finish()
        {
            process.StandardInput.Close();
            if (!process.WaitForExit(60000))
                process.Kill();
            process.WaitForExit();
            return Output;
        }

        /// <summary>Runs the host over the files with the commands, to the end.</summary>
        public static string Run(LocalFixture local, string workDir, string[] files, params string[] commands)
        {
            using (var host = new WordHostProcess(local, workDir, files))
            {
                host.Send(commands);
                return host.Finish();
            }
        }

        /// <summary>The line the host printed for a ribbon control at its last "ribbon" command.</summary>
        public static string Control(string output, string name)
        {
            var lines = output.Split('\n');
            for (int i = lines.Length - 1; i >= 0; i--)
                if (lines[i].StartsWith(name + ":"))
                    return lines[i].TrimEnd('\r');
            return null;
        }

        private static string Quote(params string[] args)
        {
            var sb = new StringBuilder();
            foreach (var a in args)
                sb.Append(sb.Length > 0 ? " " : "").Append('"').Append(a.Replace("\"", "\\\"")).Append('"');
            return sb.ToString();
        }

        public void Dispose()
        {
            if (!process.HasExited)
                process.Kill();
            process.Dispose();
        }
    }
}

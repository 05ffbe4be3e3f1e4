// Stand-in for the solsarix Add-in Suite setup program that the updater downloads and starts.
// It installs nothing: it records that it ran (time, its path, arguments) in Setup.log beside itself.
// A managed exe, not a shell script: Mono's Process.Start runs a downloaded managed .exe (no +x needed),
// while a downloaded script lacks the execute bit and fails with "Access denied".
// Not part of the server's build (SolsarixServer.csproj removes Updates/** from Compile); the served file is built with:
//   mcs -out:../Releases/4.1.0.0/solsarixAddinSuiteSetup.exe Setup.cs
using System;
using System.IO;

static class Setup
{
	static void Main(string[] args)
	{
		string self = typeof(Setup).Assembly.Location;
		string line = DateTime.Now.ToString("o") + " solsarix Add-in Suite setup (stand-in) ran: " + self + " " + string.Join(" ", args);
		File.AppendAllText(Path.Combine(Path.GetDirectoryName(self), "Setup.log"), line + Environment.NewLine);
		Console.WriteLine(line);
	}
}

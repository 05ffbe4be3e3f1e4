// Starts the stand-in solsarix web service / phone / update server (SolsarixServer.cs) as a program:
//   mono SolsarixServer.exe [--prefix http://localhost:80/] [--https-port 443] [--broadsoft-port 0] [--data file.xml]
using System;
using System.Threading;

namespace solsarix.Stubs
{
	static class Program
	{
		static int Main(string[] args)
		{
			string prefix = "http://localhost:80/", data = null;
			int httpsPort = 443, bsPort = 0;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--prefix") prefix = args[i + 1];
				else if (args[i] == "--https-port") httpsPort = int.Parse(args[i + 1]);
				else if (args[i] == "--data") data = args[i + 1];
				else if (args[i] == "--broadsoft-port") bsPort = int.Parse(args[i + 1]);
				else { Console.Error.WriteLine("usage: SolsarixServer.exe [--prefix http://localhost:80/] [--https-port 443 (0 = none)] [--broadsoft-port N (0 = any free)] [--data file.xml]"); return 2; }
			}
			var server = new SolsarixServer(prefix, data, httpsPort) { Log = Console.Out, BroadSoftPort = bsPort };
			try { server.Start(); }
			catch (Exception ex) when (httpsPort > 0) { Console.Error.WriteLine("https port " + httpsPort + " not served: " + ex.Message); }
			Console.WriteLine("solsarix stand-in server: web service " + server.WebServiceUrl + ", updates " + server.BaseUrl + "Updates/, BroadSoft XSI port " + server.BroadSoftPort + (httpsPort > 0 ? ", https port " + httpsPort : ""));
			var stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
			stop.WaitOne();
			server.Stop();
			return 0;
		}
	}
}

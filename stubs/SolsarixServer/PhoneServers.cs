// Stand-ins for the phone servers the 004 providers call: BroadSoft XSI actions (HTTPS, Basic auth),
// ThinkingPhones SimpleCallOriginationService (SOAP 1.1) and Switchvox's JSON API (HTTPS, Basic auth).
// Each records every call it accepts; accounts come from <PhoneServers> in the data file.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Web;
using System.Text;
using System.Web.Script.Serialization;
using System.Xml.Linq;

namespace solsarix.Stubs
{
	public partial class SolsarixServer
	{
		IEnumerable<XElement> Accounts(string server) { return data.Element("PhoneServers").Elements(server); }

		static bool ValidNumber(string n) { return !string.IsNullOrWhiteSpace(n) && n.All(c => char.IsDigit(c) || "+-() .".IndexOf(c) >= 0) && Digits(n).Length >= 3; }

		/// <summary>BroadSoft's XSI server answers https on its own TCP port (BroadSoftPort): the client POSTs
		/// with no body and no Content-Length, which Mono's HttpListener refuses with 411.</summary>
		void ListenBroadSoft()
		{
			var certificate = EnsureCertificate(0);
			var tcp = new TcpListener(IPAddress.Loopback, BroadSoftPort);
			tcp.Start();
			BroadSoftPort = ((IPEndPoint)tcp.LocalEndpoint).Port;
			tcpListeners.Add(tcp);
			var thread = new Thread(() =>
			{
				while (true)
				{
					TcpClient client;
					try { client = tcp.AcceptTcpClient(); }
					catch { break; }
					ThreadPool.QueueUserWorkItem(_ => { try { BroadSoftConnection(client, certificate); } catch (Exception ex) { Write(ex.ToString()); } });
				}
			});
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// Each connection serves exactly one request and is then closed (the answer says
		/// Connection: close), whereas an HTTP/1.1 server keeps a connection open for further
		/// requests by default. Any request body announced by Content-Length is read and thrown
		/// away, so only the method, the path and the address query value reach BroadSoft.
		/// </summary>
		void BroadSoftConnection(TcpClient client, X509Certificate2 certificate)
		{
			using (client)
			using (var stream = new SslStream(client.GetStream()))
			{
				stream.AuthenticateAsServer(certificate);
				var head = new StringBuilder();
				int b;
				while (!head.ToString().EndsWith("\r\n\r\n") && (b = stream.ReadByte()) >= 0) head.Append((char)b);
				var lines = head.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
				var first = lines[0].Split(' ');
				var headers = lines.Skip(1).Where(l => l.Contains(":")).ToDictionary(l => l.Substring(0, l.IndexOf(':')).Trim().ToLowerInvariant(), l => l.Substring(l.IndexOf(':') + 1).Trim());
				if (headers.ContainsKey("content-length")) for (int n = int.Parse(headers["content-length"]); n > 0 && stream.ReadByte() >= 0; n--) { }
				var url = new Uri("https://localhost:" + BroadSoftPort + first[1]);
				lock (requests) { requests.Add(first[0] + " " + url.PathAndQuery); requestCookies.Add(""); }
				Write(first[0] + " " + url);
				int status;
				string auth;
				headers.TryGetValue("authorization", out auth);
				var body = Encoding.UTF8.GetBytes(BroadSoft(first[0], url.AbsolutePath.TrimStart('/'), HttpUtility.ParseQueryString(url.Query)["address"], auth, out status));
				var res = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + " " + HttpWorkerRequest.GetStatusDescription(status) + "\r\nContent-Type: application/xml\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(res, 0, res.Length);
				stream.Write(body, 0, body.Length);
			}
		}

		// POST /com.broadsoft.xsi-actions/v2.0/user/{user}/calls/new?address={number} -> 201 and no body
		string BroadSoft(string method, string rel, string address, string authorization, out int status)
		{
			string[] seg = rel.Split('/').Select(Uri.UnescapeDataString).ToArray();
			string password, user = BasicUser(authorization, out password);
			string problem = !Accounts("BroadSoft").Any(a => (string)a.Attribute("User") == user && (string)a.Attribute("Password") == password) ? "401 Unauthorized"
				: seg.Length != 6 || seg[0] != "com.broadsoft.xsi-actions" || seg[1] != "v2.0" || seg[2] != "user" || seg[4] != "calls" || seg[5] != "new" || method != "POST" ? "404 Unknown XSI action " + rel
				: seg[3] != user ? "403 Not allowed to act for " + seg[3]
				: !ValidNumber(address) ? "400 Invalid address " + address : null;
			status = problem == null ? 201 : int.Parse(problem.Substring(0, 3));
			if (problem != null) return new XElement("ErrorInfo", new XElement("summary", problem.Substring(4))).ToString();
			Record(calls, new RecordedCall { Server = "BroadSoft", User = user, Number = address, At = DateTime.Now }, "BroadSoft call by " + user + " to " + address);
			return "";
		}

		// SOAP 1.1 simplePlaceCall -> simplePlaceCallResponse{code}
		void ThinkingPhones(HttpListenerContext ctx, byte[] body)
		{
			XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/", xsd = "http://ws.thinkingphones.com/xsd";
			XElement call = null;
			try { call = XElement.Parse(Encoding.UTF8.GetString(body)).Descendants(xsd + "simplePlaceCall").FirstOrDefault(); } catch (Exception) { }
			if (call == null)
			{
				Send(ctx, 500, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap), new XElement(soap + "Body",
					new XElement(soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", "Only simplePlaceCall is served here.")))).ToString()));
				return;
			}
			Func<string, string> f = n => (string)call.Element(xsd + n);
			string wsUser = f("wsUser"), number = f("number"), uid = f("uid");
			var account = Accounts("ThinkingPhones").FirstOrDefault(a => (string)a.Attribute("WsUser") == wsUser);
			int code = account == null ? 41
				: (string)account.Attribute("WsPassword") != f("wsPassword") ? 42
				: !((string)account.Attribute("Uids")).Split(',').Contains(uid) ? 45
				: !ValidNumber(number) ? 52 : 0;
			if (code == 0) Record(calls, new RecordedCall { Server = "ThinkingPhones", User = uid, Number = number, At = DateTime.Now }, "ThinkingPhones call for " + uid + " to " + number);
			Send(ctx, 200, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap), new XElement(soap + "Body",
				new XElement(xsd + "simplePlaceCallResponse", new XAttribute("xmlns", xsd.NamespaceName), new XElement(xsd + "code", code)))).ToString(SaveOptions.DisableFormatting)));
		}

		// POST /json {"request":{"method":…,"parameters":{…}}} over HTTPS
		void Switchvox(HttpListenerContext ctx, byte[] body)
		{
			var json = new JavaScriptSerializer();
			string password, user = BasicUser(ctx.Request.Headers["Authorization"], out password);
			var account = Accounts("Switchvox").FirstOrDefault(a => (string)a.Attribute("User") == user && (string)a.Attribute("Password") == password);
			if (account == null)
			{
				ctx.Response.AddHeader("WWW-Authenticate", "Basic realm=\"Switchvox\"");
				Send(ctx, 401, "text/plain", Encoding.UTF8.GetBytes("Unauthorized"));
				return;
			}
			string method = null;
			Dictionary<string, object> parameters = null;
			try
			{
				var request = (Dictionary<string, object>)json.Deserialize<Dictionary<string, object>>(Encoding.UTF8.GetString(body))["request"];
				method = request["method"] as string;
				parameters = request.ContainsKey("parameters") ? request["parameters"] as Dictionary<string, object> : null;
			}
			catch (Exception) { }
			parameters = parameters ?? new Dictionary<string, object>();
			Func<string, string> p = k => parameters.ContainsKey(k) && parameters[k] != null ? Convert.ToString(parameters[k]) : null;
			object response;
			Func<int, string, object> error = (c, msg) => new { method, errors = new { error = new { code = c, message = msg } } };
			string accountId = (string)account.Attribute("AccountID");
			if (method == "switchvox.users.getMyInfo")
				response = new { method, result = new { extension = new { account_id = accountId, number = (string)account.Attribute("Extension"), user_name = user } } };
			else if (method == "switchvox.users.call")
			{
				if (p("account_id") != accountId) response = error(10011, "Account " + p("account_id") + " is not yours.");
				else if (!ValidNumber(p("dial_first")) || !ValidNumber(p("dial_second"))) response = error(10012, "Invalid dial_first or dial_second.");
				else if (p("dial_first") != (string)account.Attribute("Extension")) response = error(10013, "dial_first " + p("dial_first") + " is not your extension.");
				else
				{
					Record(calls, new RecordedCall { Server = "Switchvox", User = user, From = p("dial_first"), Number = p("dial_second"), At = DateTime.Now }, "Switchvox call by " + user + " from " + p("dial_first") + " to " + p("dial_second"));
					response = new { method, result = new { call_info = new { dialed_first = p("dial_first"), dialed_second = p("dial_second") } } };
				}
			}
			else response = error(10010, "Unknown method " + method + ".");
			Send(ctx, 200, "application/json", Encoding.UTF8.GetBytes(json.Serialize(new { response })));
		}

		/// <summary>Mono's HttpListener serves https with ~/.config/.mono/httplistener/{port}.cer/.pvk. A missing pair is
		/// copied from one certificate (CN=localhost) made once with Mono's makecert, and that certificate is
		/// trusted for the current user, as a PBX's certificate would be. Port 0 makes no copy. Gives the certificate
		/// with its private key.</summary>
		static X509Certificate2 EnsureCertificate(int port)
		{
			string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener");
			string cer = Path.Combine(dir, "solsarix-stand-in.cer"), pvk = Path.Combine(dir, "solsarix-stand-in.pvk");
			if (!File.Exists(cer) || !File.Exists(pvk))
			{
				Directory.CreateDirectory(dir);
				var psi = new ProcessStartInfo("makecert", "-r -n \"CN=localhost\" -eku 1.3.6.1.5.5.7.3.1 -sv \"" + pvk + "\" \"" + cer + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
				using (var p = Process.Start(psi)) { p.StandardOutput.ReadToEnd(); p.WaitForExit(); }
			}
			if (port > 0)
			{
				if (!File.Exists(Path.Combine(dir, port + ".cer")) || !File.Exists(Path.Combine(dir, port + ".pvk")))
				{
					File.Copy(cer, Path.Combine(dir, port + ".cer"), true);
					File.Copy(pvk, Path.Combine(dir, port + ".pvk"), true);
				}
				cer = Path.Combine(dir, port + ".cer");
				pvk = Path.Combine(dir, port + ".pvk");
			}
			// Both of Mono's trust stores: the one of the btls TLS provider (new-certs) and the legacy one.
			var cert = new Mono.Security.X509.X509Certificate(File.ReadAllBytes(cer));
			Mono.Security.X509.X509StoreManager.NewCurrentUser.TrustedRoot.Import(cert);
			Mono.Security.X509.X509StoreManager.CurrentUser.TrustedRoot.Import(cert);
			var p12 = new Mono.Security.X509.PKCS12 { Password = "" };
			p12.AddCertificate(cert);
			p12.AddPkcs8ShroudedKeyBag(Mono.Security.Authenticode.PrivateKey.CreateFromFile(pvk).RSA);
			return new X509Certificate2(p12.GetBytes(), "");
		}
	}
}

// Stand-in for the solsarix recruiting web service (REST, XML, cookie session) and the update file
// server, with the phone servers (PhoneServers.cs) in the same HttpListener program. It answers
// from the data file (SolsarixServer.data.xml) and keeps what it is sent in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Xml.Linq;

namespace solsarix.Stubs
{
	public class RecordedNote { public string NoteActionID, UserID, EntityID, AboutTypeID, ReferenceID, Body; public DateTime AddedOn; }
	public class RecordedUpload { public string StoredName, FileName; public byte[] Content; }
	public class RecordedAttachment { public Guid AttachmentID; public string CreatedByID, AttachmentTypeID, TypeName, Name, Description, AboutTypeID, ReferenceID, EntityID, FileName; public byte[] Content; public DateTime AddedOn; }
	public class RecordedCall { public string Server, User, From, Number; public DateTime At; }

	public partial class SolsarixServer : IDisposable
	{
		public const string CookieName = "SolsarixAuth";
		class Session { public XElement User; public string EntityID; }

		readonly XElement data;
		readonly string folder, updatesFolder;
		readonly Uri prefixUri;
		readonly int httpsPort;
		readonly List<HttpListener> listeners = new List<HttpListener>();
		readonly List<TcpListener> tcpListeners = new List<TcpListener>();
		readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
		readonly Dictionary<string, DateTime> lastNotes = new Dictionary<string, DateTime>();
		readonly List<RecordedNote> notes = new List<RecordedNote>();
		readonly List<RecordedUpload> uploads = new List<RecordedUpload>();
		readonly List<RecordedAttachment> attachments = new List<RecordedAttachment>();
		readonly List<RecordedCall> calls = new List<RecordedCall>();
		readonly List<string> requests = new List<string>(), requestCookies = new List<string>();

		/// <summary>Where each request and each recorded item is written (the program sets Console.Out).</summary>
		public TextWriter Log { get; set; }

		/// <param name="prefix">e.g. "http://localhost:80/"</param>
		/// <param name="dataFile">defaults to SolsarixServer.data.xml beside this assembly</param>
		/// <param name="httpsPort">above 0: also listens on https://localhost:{httpsPort}/ (Switchvox, ThinkingPhones)</param>
		public SolsarixServer(string prefix, string dataFile = null, int httpsPort = 0)
		{
			// CodeBase, not Location: under a shadow-copying test runner Location is a copy without the data file.
			folder = Path.GetDirectoryName(new Uri(typeof(SolsarixServer).Assembly.CodeBase).LocalPath);
			data = XElement.Load(dataFile ?? Path.Combine(folder, "SolsarixServer.data.xml"));
			updatesFolder = Path.Combine(folder, "Updates");
			prefixUri = new Uri(prefix.EndsWith("/") ? prefix : prefix + "/");
			this.httpsPort = httpsPort;
		}

		public string BaseUrl { get { return prefixUri.ToString(); } }
		/// <summary>Port of the BroadSoft XSI server; 0 before Start picks a free one.</summary>
		public int BroadSoftPort { get; set; }
		public string WebServiceUrl { get { return BaseUrl + "RestServices"; } }
		public IList<RecordedNote> Notes { get { lock (notes) return notes.ToArray(); } }
		public IList<RecordedUpload> Uploads { get { lock (uploads) return uploads.ToArray(); } }
		public IList<RecordedAttachment> Attachments { get { lock (attachments) return attachments.ToArray(); } }
		public IList<RecordedCall> PhoneCalls { get { lock (calls) return calls.ToArray(); } }
		public IList<string> Requests { get { lock (requests) return requests.ToArray(); } }
		/// <summary>The Cookie header of each request ("" when none), in the order of Requests.</summary>
		public IList<string> RequestCookies { get { lock (requests) return requestCookies.ToArray(); } }
		/// <summary>When set, a call without a valid session gets HTTP 200 (the other form of "1|Unauthorized") instead of 401.</summary>
		public bool UnauthorizedAsOk { get; set; }
		/// <summary>The data file's content as answered; a test may change it (e.g. drop a capability).</summary>
		public XElement Data { get { return data; } }

		/// <summary>A TCP port nobody listens on right now.</summary>
		public static int FreePort()
		{
			var l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		public void Start()
		{
			Listen(prefixUri.ToString());
			ListenBroadSoft();
			if (httpsPort > 0)
			{
				EnsureCertificate(httpsPort);
				Listen("https://" + prefixUri.Host + ":" + httpsPort + "/");
			}
		}

		void Listen(string prefix)
		{
			var listener = new HttpListener();
			listener.Prefixes.Add(prefix);
			listener.Start();
			listeners.Add(listener);
			var thread = new Thread(() =>
			{
				while (listener.IsListening)
				{
					HttpListenerContext ctx;
					try { ctx = listener.GetContext(); }
					catch { break; }
					ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
				}
			});
			thread.IsBackground = true;
			thread.Start();
		}

		public void Stop()
		{
			foreach (var l in listeners) { try { l.Close(); } catch { } }
			listeners.Clear();
			foreach (var t in tcpListeners) t.Stop();
			tcpListeners.Clear();
		}

		public void Dispose() { Stop(); }

		void Write(string line) { var log = Log; if (log != null) lock (log) log.WriteLine(line); }

		// ---------------------------------------------------------------- dispatch

		void Handle(HttpListenerContext ctx)
		{
			var req = ctx.Request;
			lock (requests) { requests.Add(req.HttpMethod + " " + req.Url.PathAndQuery); requestCookies.Add(req.Headers["Cookie"] ?? ""); }
			Write(req.HttpMethod + " " + req.Url);
			try
			{
				byte[] body;
				using (var ms = new MemoryStream()) { req.InputStream.CopyTo(ms); body = ms.ToArray(); }
				string path = req.Url.AbsolutePath;
				string root = prefixUri.AbsolutePath;
				string rel = path.StartsWith(root, StringComparison.OrdinalIgnoreCase) ? path.Substring(root.Length) : path.TrimStart('/');
				if (rel.StartsWith("RestServices", StringComparison.OrdinalIgnoreCase) && (rel.Length == 12 || rel[12] == '/'))
					WebService(ctx, rel.Substring(12).Trim('/'), body);
				else if (rel.StartsWith("tpn-portlet/services/SimpleCallOriginationService", StringComparison.OrdinalIgnoreCase))
					ThinkingPhones(ctx, body);
				else if (rel.Equals("json", StringComparison.OrdinalIgnoreCase))
					Switchvox(ctx, body);
				else if (rel.StartsWith("Updates/", StringComparison.OrdinalIgnoreCase))
					SendFile(ctx, updatesFolder, rel.Substring(8));
				else if (rel.StartsWith("Snippets/", StringComparison.OrdinalIgnoreCase))
					SendFile(ctx, Path.Combine(folder, "Snippets"), rel.Substring(9));
				else if (rel.StartsWith("Private", StringComparison.OrdinalIgnoreCase))
					Page(ctx, 403, "Forbidden", "<p>Directory listing denied.</p>");
				else if (rel.Equals("Recorded", StringComparison.OrdinalIgnoreCase))
					Send(ctx, 200, RecordedXml());
				else
					Page(ctx, 200, "solsarix (stand-in)", "<p>" + Html(req.HttpMethod + " " + req.Url.PathAndQuery) + "</p>" +
						string.Concat(req.QueryString.AllKeys.Where(k => k != null).Select(k => "<p>" + Html(k) + " = " + Html(req.QueryString[k]) + "</p>")));
			}
			catch (Exception ex)
			{
				Write(ex.ToString());
				try { Send(ctx, 500, Error(ex.Message)); } catch { }
			}
		}

		static string Html(string s) { return HttpUtility.HtmlEncode(s); }

		void Send(HttpListenerContext ctx, int status, XElement xml)
		{
			Send(ctx, status, "application/xml; charset=utf-8", Encoding.UTF8.GetBytes(xml.ToString(SaveOptions.DisableFormatting)));
		}

		static void Send(HttpListenerContext ctx, int status, string contentType, byte[] bytes)
		{
			var res = ctx.Response;
			res.StatusCode = status;
			if (contentType != null) res.ContentType = contentType;
			res.ContentLength64 = bytes.Length;
			res.OutputStream.Write(bytes, 0, bytes.Length);
			res.OutputStream.Close();
		}

		static void Page(HttpListenerContext ctx, int status, string title, string html)
		{
			Send(ctx, status, "text/html; charset=utf-8", Encoding.UTF8.GetBytes("<html><head><title>" + Html(title) + "</title></head><body>" + html + "</body></html>"));
		}

		static void SendFile(HttpListenerContext ctx, string dir, string relPath)
		{
			string full = Path.GetFullPath(Path.Combine(dir, Uri.UnescapeDataString(relPath)));
			if (!full.StartsWith(Path.GetFullPath(dir) + Path.DirectorySeparatorChar) || !File.Exists(full))
			{
				Page(ctx, 404, "Not found", "<p>No file " + Html(relPath) + "</p>");
				return;
			}
			string ext = Path.GetExtension(full).ToLowerInvariant();
			Send(ctx, 200, ext == ".xml" ? "application/xml" : ext == ".png" ? "image/png" : ext == ".txt" ? "text/plain" : "application/octet-stream", File.ReadAllBytes(full));
		}

		XElement RecordedXml()
		{
			return new XElement("Recorded",
				new XElement("Notes", Notes.Select(n => new XElement("Note", new XAttribute("NoteActionID", n.NoteActionID), new XAttribute("UserID", n.UserID), new XAttribute("EntityID", n.EntityID),
					new XAttribute("AboutTypeID", n.AboutTypeID), new XAttribute("ReferenceID", n.ReferenceID), new XAttribute("AddedOn", n.AddedOn.ToString("s")), n.Body))),
				new XElement("Uploads", Uploads.Select(u => new XElement("Upload", new XAttribute("StoredName", u.StoredName), new XAttribute("FileName", u.FileName), new XAttribute("Bytes", u.Content.Length)))),
				new XElement("Attachments", Attachments.Select(a => new XElement("Attachment", new XAttribute("AttachmentID", a.AttachmentID), new XAttribute("Name", a.Name ?? ""), new XAttribute("FileName", a.FileName ?? ""),
					new XAttribute("AboutTypeID", a.AboutTypeID), new XAttribute("ReferenceID", a.ReferenceID), new XAttribute("Bytes", a.Content.Length)))),
				new XElement("PhoneCalls", PhoneCalls.Select(c => new XElement("Call", new XAttribute("Server", c.Server), new XAttribute("User", c.User ?? ""), new XAttribute("From", c.From ?? ""),
					new XAttribute("Number", c.Number ?? ""), new XAttribute("At", c.At.ToString("s"))))));
		}

		void Record<T>(List<T> list, T item, string line)
		{
			lock (list) list.Add(item);
			Write("RECORDED " + line);
		}

		// ---------------------------------------------------------------- request bodies

		/// <summary>The url-encoded or multipart form of a POST; multipart file parts go to files (name, file name, bytes).</summary>
		static NameValueCollection ReadForm(HttpListenerRequest req, byte[] body, List<Tuple<string, string, byte[]>> files)
		{
			var form = new NameValueCollection();
			string type = req.ContentType ?? "";
			var boundary = Regex.Match(type, "boundary=\"?([^\";]+)\"?");
			if (type.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase) && boundary.Success)
			{
				// Latin-1 keeps one char per byte, so part contents go back to bytes unchanged.
				var latin1 = Encoding.GetEncoding(28591);
				string text = latin1.GetString(body);
				foreach (string part in text.Split(new[] { "--" + boundary.Groups[1].Value }, StringSplitOptions.None))
				{
					int split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
					if (split < 0) continue;
					string headers = Encoding.UTF8.GetString(latin1.GetBytes(part.Substring(0, split)));
					string content = part.Substring(split + 4);
					if (content.EndsWith("\r\n")) content = content.Substring(0, content.Length - 2);
					var name = Regex.Match(headers, "\\bname=\"?([^\";\r\n]*)\"?", RegexOptions.IgnoreCase);
					var fileName = Regex.Match(headers, "filename=\"?([^\";\r\n]*)\"?", RegexOptions.IgnoreCase);
					if (!name.Success) continue;
					if (fileName.Success)
						files.Add(Tuple.Create(name.Groups[1].Value, fileName.Groups[1].Value, latin1.GetBytes(content)));
					else
						form.Add(name.Groups[1].Value, Encoding.UTF8.GetString(latin1.GetBytes(content)));
				}
			}
			else
				form.Add(HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body)));
			return form;
		}

		static string BasicUser(string auth, out string password)
		{
			password = null;
			if (auth == null || !auth.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return null;
			string pair;
			try { pair = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6).Trim())); }
			catch (FormatException) { return null; }
			int colon = pair.IndexOf(':');
			if (colon < 0) return null;
			password = pair.Substring(colon + 1);
			return pair.Substring(0, colon);
		}
	}
}

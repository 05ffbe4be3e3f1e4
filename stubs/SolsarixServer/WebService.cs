// Stand-in for the solsarix web service's REST methods under /RestServices, as 006 WebServiceHelper,
// 007 AddinService, Program, Options, ClientDiscovery and SSOLoginForm call them.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace solsarix.Stubs
{
	public partial class SolsarixServer
	{
		static XElement Error(string message) { return new XElement("ErrorResponse", new XElement("Data", new XElement("Message", message))); }
		static XElement Message(string root, string message) { return new XElement(root, new XElement("Data", new XElement("Message", message))); }
		static XElement List(params object[] data) { return new XElement("ListResponse", new XElement("Status", 1), new XElement("Data", data)); }
		static XElement Pair(object key, object value) { return new XElement("SimpleKeyValuePair", new XElement("Key", key), new XElement("Value", value)); }
		static bool Same(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }

		XElement UserByEmail(string email) { return data.Element("Users").Elements("User").FirstOrDefault(u => Same((string)u.Attribute("Email"), (email ?? "").Trim())); }
		XElement UserById(string id) { return data.Element("Users").Elements("User").FirstOrDefault(u => Same((string)u.Attribute("ID"), id)); }
		static string[] EntitiesOf(XElement user) { return ((string)user.Attribute("Entities")).Split(',').Select(e => e.Trim()).ToArray(); }
		string EntityName(string id) { return (string)data.Element("Entities").Elements("Entity").First(e => Same((string)e.Attribute("ID"), id)).Attribute("Name"); }
		IEnumerable<XElement> Records { get { return data.Element("Records").Elements(); } }
		string AboutTypeID(string name) { return (string)data.Element("AboutTypes").Elements().First(t => Same((string)t.Attribute("Name"), name)).Attribute("ID"); }
		string AboutTypeName(string id) { return (string)data.Element("AboutTypes").Elements().FirstOrDefault(t => (string)t.Attribute("ID") == id)?.Attribute("Name"); }
		XElement Record(string aboutTypeId, string referenceId)
		{
			string type = AboutTypeName(aboutTypeId);
			return Records.FirstOrDefault(r => r.Name.LocalName == type && (string)r.Attribute("ID") == referenceId);
		}
		string LastNoteDate(XElement r)
		{
			lock (lastNotes)
			{
				DateTime d;
				if (lastNotes.TryGetValue(r.Name.LocalName + "/" + (string)r.Attribute("ID"), out d)) return d.ToString("s");
			}
			return (string)r.Attribute("LastNoteDate") ?? "";
		}

		string NewSession(XElement user, string entityId)
		{
			string token = Guid.NewGuid().ToString("N");
			lock (sessions) sessions[token] = new Session { User = user, EntityID = entityId };
			return token;
		}

		Session CurrentSession(HttpListenerRequest req)
		{
			var m = Regex.Match(req.Headers["Cookie"] ?? "", "(?:^|[;,]\\s*)" + CookieName + "=([^;,\\s]+)");
			Session s = null;
			if (m.Success) lock (sessions) sessions.TryGetValue(m.Groups[1].Value, out s);
			return s;
		}

		static void SetCookie(HttpListenerContext ctx, string token) { ctx.Response.AppendHeader("Set-Cookie", CookieName + "=" + token + "; path=/"); }

		/// <summary>Ends every session, as the real service's expiry does: the next call gets "1|Unauthorized".</summary>
		public void ExpireSessions() { lock (sessions) sessions.Clear(); }

		/// <summary>A session as Authenticate or sso would open it; returns the SolsarixAuth cookie value.</summary>
		public string CreateSession(string userName, string entityId = null)
		{
			var user = UserByEmail(userName);
			return NewSession(user, entityId ?? EntitiesOf(user)[0]);
		}

		static string LoginMessage(Session s) { return "0|" + (string)s.User.Attribute("ID") + "|" + s.EntityID; }

		void WebService(HttpListenerContext ctx, string method, byte[] body)
		{
			var req = ctx.Request;
			var files = new List<Tuple<string, string, byte[]>>();
			NameValueCollection form = req.HttpMethod == "POST" ? ReadForm(req, body, files) : new NameValueCollection();
			var q = req.QueryString;
			string[] seg = method.Split('/').Select(Uri.UnescapeDataString).ToArray();
			string m = seg[0].ToLowerInvariant();

			// ---- anonymous methods
			if (method == "") { Send(ctx, 200, new XElement("ServiceStatus", new XElement("Name", "solsarix web service (stand-in)"), new XElement("Time", DateTime.Now.ToString("s")))); return; }
			if (m == "authenticate")
			{
				var user = UserByEmail(form["UserName"]);
				if (user == null || (string)user.Attribute("Password") != form["Password"]) { Send(ctx, 200, Error("Invalid user name or password.")); return; }
				string entity = form["EntityID"];
				if (string.IsNullOrEmpty(entity)) entity = EntitiesOf(user)[0];
				else if (!EntitiesOf(user).Contains(entity, StringComparer.OrdinalIgnoreCase)) { Send(ctx, 200, Error("User " + form["UserName"] + " has no access to entity " + entity + ".")); return; }
				var session = new Session { User = user, EntityID = entity };
				SetCookie(ctx, NewSession(user, entity));
				// A second cookie, as the real service's ASP.NET session, which AllowedCookieNames can filter out.
				ctx.Response.AppendHeader("Set-Cookie", "ASP.NET_SessionId=" + Guid.NewGuid().ToString("N") + "; path=/; HttpOnly");
				Send(ctx, 200, Message("MessageResponse", LoginMessage(session)));
				return;
			}
			if (m == "ssoproviders")
			{
				Send(ctx, 200, new XElement("ArrayOfSSOProvider", data.Element("SSOProviders").Elements().Select(p =>
					new XElement("SSOProvider", new XElement("ID", (string)p.Attribute("ID")), new XElement("LoginText", (string)p.Attribute("LoginText"))))));
				return;
			}
			if (m == "sso")
			{
				var provider = data.Element("SSOProviders").Elements().FirstOrDefault(p => (string)p.Attribute("ID") == (form["IdP"] ?? q["IdP"]));
				if (provider == null) { Page(ctx, 404, "Sign-in failed", "<p>Unknown identity provider.</p>"); return; }
				var user = UserByEmail((string)provider.Attribute("User"));
				string token = NewSession(user, EntitiesOf(user)[0]);
				string returnUrl = form["ReturnUrl"] ?? q["ReturnUrl"];
				if (string.IsNullOrEmpty(returnUrl)) returnUrl = WebServiceUrl + "/LoggedOnSuccess";
				SetCookie(ctx, token);
				ctx.Response.AddHeader("Location", returnUrl + (returnUrl.Contains("?") ? "&" : "?") + "ticket=" + token);
				Page(ctx, 302, "Signed in", "<p>Signed in.</p>");
				return;
			}
			if (m == "loggedonsuccess")
			{
				string token = q["ticket"];
				Session s = null;
				if (token != null) lock (sessions) sessions.TryGetValue(token, out s);
				if (s == null)
				{
					var m2 = Regex.Match(req.Headers["Cookie"] ?? "", CookieName + "=([^;,\\s]+)");
					token = m2.Groups[1].Value;
					s = CurrentSession(req);
				}
				if (s == null) { Page(ctx, 401, "Not signed in", "<p>No sign-in session.</p>"); return; }
				Page(ctx, 200, "Logged on", "<form method=\"post\" action=\"LoggedOnSuccess\"><input type=\"hidden\" name=\"" + CookieName + "\" value=\"" + token + "\" /></form><p>Signed in as " + Html((string)s.User.Attribute("Email")) + ".</p>");
				return;
			}

			// ---- everything else needs the session cookie
			var session1 = CurrentSession(req);
			if (session1 == null) { Send(ctx, UnauthorizedAsOk ? 200 : 401, Error("1|Unauthorized")); return; }
			var me = session1.User;
			Func<string, bool> mayUse = e => EntitiesOf(me).Contains(e, StringComparer.OrdinalIgnoreCase);
			XElement answer;

			if (m == "getuserinfo")
				answer = new XElement("UserInfo", new XElement("UserID", (string)me.Attribute("ID")), new XElement("EntityID", session1.EntityID), new XElement("UserName", (string)me.Attribute("Email")));
			else if (m == "switchentity")
			{
				string entity = form["EntityID"];
				if (string.IsNullOrEmpty(entity) || !mayUse(entity)) answer = Error("User has no access to entity " + entity + ".");
				else
				{
					SetCookie(ctx, NewSession(me, entity));
					answer = Message("MessageResponse", LoginMessage(new Session { User = me, EntityID = entity }));
				}
			}
			else if (method.Equals("Lookup/InternalEntityIDs", StringComparison.OrdinalIgnoreCase))
				answer = List(new XElement("ArrayOfstring", EntitiesOf(me).Select(e => new XElement("string", e))));
			else if (m == "lookup" && seg.Length == 3 && Same(seg[1], "InternalEntities"))
			{
				var user = UserById(seg[2]);
				answer = user == null ? Error("Unknown user " + seg[2] + ".") : List(EntitiesOf(user).Select(e => Pair(e, EntityName(e))));
			}
			else if (m == "recruiter" && seg.Length == 4 && Same(seg[3], "PhoneSettings"))
			{
				var user = UserById(seg[2]);
				if (user == null) answer = Error("Unknown user " + seg[2] + ".");
				else if (!EntitiesOf(user).Contains(seg[1], StringComparer.OrdinalIgnoreCase)) answer = Error("User has no access to entity " + seg[1] + ".");
				else answer = List(user.Elements("Setting").Select(s => Pair((string)s.Attribute("Key"), ((string)s.Attribute("Value"))
					.Replace("{host}", prefixUri.Host).Replace("{port}", prefixUri.Port.ToString()).Replace("{httpsport}", httpsPort.ToString()).Replace("{bsport}", BroadSoftPort.ToString()))));
			}
			else if (m == "quicksearch" && seg.Length >= 2)
				answer = !mayUse(seg[1]) ? Error("User has no access to entity " + seg[1] + ".") : QuickSearch(seg[1], q["AboutTypes"], q["SearchExp"]);
			else if (m == "user" && seg.Length == 3)
			{
				var r = mayUse(seg[1]) ? Records.FirstOrDefault(x => Same((string)x.Attribute("Entity"), seg[1]) && Same((string)x.Attribute("Email"), seg[2])) : null;
				answer = r == null ? Error("No candidate or contact with e-mail " + seg[2] + " in entity " + seg[1] + ".")
					: new XElement("AboutItemResponse", new XElement("Data", new XElement("AboutTypeID", AboutTypeID(r.Name.LocalName)), new XElement("ReferenceID", (string)r.Attribute("ID"))));
			}
			else if (method.Equals("Attachment/Do/UploadFile", StringComparison.OrdinalIgnoreCase))
			{
				if (files.Count == 0) answer = Error("No file was sent.");
				else
				{
					var upload = new RecordedUpload { FileName = files[0].Item2, StoredName = Guid.NewGuid().ToString("N") + "_" + Path.GetFileName(files[0].Item2), Content = files[0].Item3 };
					Record(uploads, upload, "upload " + upload.StoredName + " (" + upload.Content.Length + " bytes)");
					answer = Message("MessageResponse", upload.StoredName);
				}
			}
			else if (method.Equals("Attachment/Do/UploadAttachment", StringComparison.OrdinalIgnoreCase))
				answer = UploadAttachment(form, files, mayUse);
			else if (m == "attachment" && seg.Length >= 2)
			{
				Guid id;
				var a = Guid.TryParse(seg[1], out id) ? Attachments.FirstOrDefault(x => x.AttachmentID == id) : null;
				if (a != null && seg.Length == 3 && Same(seg[2], "File")) { Send(ctx, 200, "application/octet-stream", a.Content); return; }
				answer = a == null ? new XElement("ListResponse", new XElement("Status", 0), new XElement("Data", new XElement("Message", "No attachment " + seg[1] + ".")))
					: List(new XElement("Attachment", new XElement("AttachmentID", a.AttachmentID), new XElement("AboutTypeID", a.AboutTypeID), new XElement("ReferenceID", a.ReferenceID),
						new XElement("Name", a.Name), new XElement("Description", a.Description), new XElement("AddedOn", a.AddedOn.ToString("s")),
						new XElement("TypeID", a.AttachmentTypeID), new XElement("TypeName", a.TypeName), new XElement("IsLatestVersion", "true")));
			}
			else if (m == "tempfile" && seg.Length == 2)
			{
				var u = Uploads.FirstOrDefault(x => x.StoredName == seg[1]);
				if (u != null) { Send(ctx, 200, "application/octet-stream", u.Content); return; }
				answer = Error("No uploaded file " + seg[1] + ".");
			}
			else if (method.Equals("Snippet/Do/GetOfficeSnippets", StringComparison.OrdinalIgnoreCase))
			{
				string entity = q["entityId"] ?? session1.EntityID;
				answer = new XElement("ArrayOfSimpleEditorSnippet", data.Element("Snippets").Elements()
					.Where(s => ((string)s.Attribute("Entity")).Split(',').Contains(entity, StringComparer.OrdinalIgnoreCase))
					.Select(s => new XElement("SimpleEditorSnippet", new XElement("Name", (string)s.Attribute("Name")),
						string.IsNullOrEmpty((string)s.Attribute("Thumbnail")) ? null : new XElement("ThumbnailUrl", BaseUrl + "Snippets/" + (string)s.Attribute("Thumbnail")),
						new XElement("Content", s.Value))));
			}
			else if (method.Equals("System/Do/PluginCapabilities", StringComparison.OrdinalIgnoreCase))
				answer = new XElement("ArrayOfstring", data.Element("Capabilities").Elements().Select(c => new XElement("string", c.Value)));
			else if (method.Equals("Note/Do/GetNoteActions_OutlookPlugin", StringComparison.OrdinalIgnoreCase))
				answer = new XElement("ArrayOfSimpleKeyValuePair", data.Element("NoteActions").Elements().Select(a => Pair((string)a.Attribute("ID"), (string)a.Attribute("Name"))));
			else if (method.Equals("Note/Do/AddNote_OutlookPlugin", StringComparison.OrdinalIgnoreCase))
				answer = AddNote(form, me, mayUse);
			else
			{
				Send(ctx, 404, Error("Unknown method " + method + "."));
				return;
			}
			Send(ctx, 200, answer);
		}

		XElement QuickSearch(string entity, string aboutTypes, string searchExp)
		{
			var types = (aboutTypes ?? "Candidate,Contact").Split(',').Select(t => t.Trim()).ToArray();
			var exp = Regex.Match(searchExp ?? "", "contact\\s+contains\\s+([^)]*)", RegexOptions.IgnoreCase);
			if (!exp.Success) return Error("Unsupported search expression " + searchExp + ".");
			string digits = Digits(exp.Groups[1].Value);
			var found = Records.Where(r => types.Contains(r.Name.LocalName, StringComparer.OrdinalIgnoreCase) && Same((string)r.Attribute("Entity"), entity)
				&& digits.Length > 0 && ((string)r.Attribute("Phones") ?? "").Split(',').Select(Digits).Any(p => p.Length > 0 && (p.EndsWith(digits) || digits.EndsWith(p)) && Math.Min(p.Length, digits.Length) >= 7));
			// Nothing found is an error answer: the screen pop then shows its warning instead of an empty pop-up.
			if (!found.Any()) return Error("No candidates or contacts found for " + exp.Groups[1].Value.Trim() + ".");
			return List(found.Select(r => new XElement("QuickSearchResult", new XElement("AboutTypeName", r.Name.LocalName), new XElement("FullName", (string)r.Attribute("FullName")),
				new XElement("ReferenceID", (string)r.Attribute("ID")), new XElement("LastNoteDate", LastNoteDate(r)))));
		}

		static string Digits(string s) { return new string(s.Where(char.IsDigit).ToArray()); }

		XElement UploadAttachment(NameValueCollection form, List<Tuple<string, string, byte[]>> files, Func<string, bool> mayUse)
		{
			if (files.Count == 0) return Error("No file was sent.");
			var type = data.Element("AttachmentTypes").Elements().FirstOrDefault(t => (string)t.Attribute("ID") == form["AttachmentTypeID"]);
			if (type == null) return Error("Unknown attachment type " + form["AttachmentTypeID"] + ".");
			if (!mayUse(form["EntityID"] ?? "")) return Error("User has no access to entity " + form["EntityID"] + ".");
			var r = Record(form["AboutTypeID"], form["ReferenceID"]);
			if (r == null) return Error("No record " + form["ReferenceID"] + " of type " + form["AboutTypeID"] + ".");
			var a = new RecordedAttachment
			{
				AttachmentID = Guid.NewGuid(), CreatedByID = form["CreatedByID"], AttachmentTypeID = form["AttachmentTypeID"], TypeName = (string)type.Attribute("Name"),
				Name = form["Name"], Description = form["Description"], AboutTypeID = form["AboutTypeID"], ReferenceID = form["ReferenceID"], EntityID = form["EntityID"],
				FileName = files[0].Item2, Content = files[0].Item3, AddedOn = DateTime.Now
			};
			Record(attachments, a, "attachment " + a.AttachmentID + " '" + a.Name + "' for " + r.Name.LocalName + " " + a.ReferenceID + " (" + a.Content.Length + " bytes)");
			return Message("MessageResponse", a.AttachmentID.ToString());
		}

		XElement AddNote(NameValueCollection form, XElement me, Func<string, bool> mayUse)
		{
			Func<bool, string, XElement> result = (ok, text) => new XElement("CompositeNoteCallResult", new XElement("Success", ok ? "true" : "false"), new XElement("Messages", new XElement("string", text)));
			// "-1" is the add-ins' "Default": the action the data names as DefaultID.
			string actionId = form["NoteActionID"] == "-1" ? (string)data.Element("NoteActions").Attribute("DefaultID") : form["NoteActionID"];
			var action = data.Element("NoteActions").Elements().FirstOrDefault(a => (string)a.Attribute("ID") == actionId);
			if (action == null) return result(false, "Unknown note action " + form["NoteActionID"] + ".");
			if (!mayUse(form["EntityID"] ?? "")) return result(false, "No access to entity " + form["EntityID"] + ".");
			var r = Record(form["AboutTypeID"], form["ReferenceID"]);
			if (r == null || !Same((string)r.Attribute("Entity"), form["EntityID"])) return result(false, "No record " + form["ReferenceID"] + " of type " + form["AboutTypeID"] + " in this entity.");
			var note = new RecordedNote { NoteActionID = actionId, UserID = form["UserID"], EntityID = form["EntityID"], AboutTypeID = form["AboutTypeID"], ReferenceID = form["ReferenceID"], Body = form["Body"] ?? "", AddedOn = DateTime.Now };
			lock (lastNotes) lastNotes[r.Name.LocalName + "/" + note.ReferenceID] = note.AddedOn;
			Record(notes, note, "note '" + (string)action.Attribute("Name") + "' for " + r.Name.LocalName + " " + note.ReferenceID + ": " + note.Body);
			return result(true, "Note '" + (string)action.Attribute("Name") + "' added to " + (string)r.Attribute("FullName") + ".");
		}
	}
}

// Stands in for Outlook's part in running the solsarix Outlook add-in: builds the stand-in Outlook session (stubs/Office)
// with an inbox from a data file of mails, loads the add-in as Office does (own AppDomain with the add-in's .dll.config,
// Startup, the ribbon XML per window, Ribbon_Load, the get*/onAction callbacks by name) and performs the user's commands.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Word = Microsoft.Office.Interop.Word;

namespace OutlookHost
{
	public static class Program
	{
		private const string Usage = "OutlookHost.exe [--mails FILE] [--addin DLL] [--settle MS] [COMMAND ...]   (no COMMAND: one per line from stdin)\n" +
			"commands: ribbon | mails | select N[,N] | activate | open N | mark FROM TO | close | receive | compose ADDR[;ADDR] SUBJECT |\n" +
			"          click CONTROLID | dialog ACTION[,ACTION] | set NAME=VALUE | set defaults | wait MS";

		[STAThread]
		public static int Main(string[] args)
		{
			if (args.Contains("--help"))
			{
				Console.WriteLine(Usage);
				return 0;
			}
			return Run(args, Console.Out);
		}

		/// <summary>Runs the host in a new AppDomain configured from the add-in's .dll.config, as Office does.</summary>
		public static int Run(string[] args, TextWriter output)
		{
			string addin = Option(ref args, "--addin") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "solsarix.Addin.Outlook2013.dll");
			addin = Path.GetFullPath(addin);
			var setup = new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(addin), ConfigurationFile = addin + ".config" };
			AppDomain domain = AppDomain.CreateDomain("solsarix.Addin.Outlook2013", null, setup);
			var session = (Session)domain.CreateInstanceFromAndUnwrap(typeof(Session).Assembly.Location, typeof(Session).FullName);
			return session.Run(addin, args, new Output(output));
		}

		internal static string Option(ref string[] args, string name)
		{
			int i = Array.IndexOf(args, name);
			if (i < 0 || i + 1 >= args.Length)
				return null;
			string value = args[i + 1];
			args = args.Take(i).Concat(args.Skip(i + 2)).ToArray();
			return value;
		}
	}

	/// <summary>Carries the host's printout back to the caller's domain.</summary>
	public class Output : MarshalByRefObject
	{
		private readonly TextWriter writer;
		public Output(TextWriter writer) { this.writer = writer; }
		public void WriteLine(string line) { writer.WriteLine(line); writer.Flush(); }
	}

	/// <summary>One ribbon (explorer, read or compose window) built from the add-in's XML.</summary>
	internal class HostRibbon : IRibbonUI
	{
		public string ID;
		public XElement Xml;
		public bool Dirty;
		public void Invalidate() { Dirty = true; }
		/// <summary>
		/// Any invalidation marks the whole ribbon, so after a command every button on it is
		/// queried again, while Office refreshes only the named control on InvalidateControl.
		/// </summary>
		public void InvalidateControl(string ControlID) { Dirty = true; }
	}

	internal class HostControl : IRibbonControl
	{
		public string Id { get; set; }
		public object Context { get; set; }
		public string Tag { get; set; }
	}

	public class Session : MarshalByRefObject, IServiceProvider
	{
		private Output output;
		private Microsoft.Office.Interop.Outlook.Application application;
		private IRibbonExtensibility extensibility;
		private readonly Dictionary<string, HostRibbon> ribbons = new Dictionary<string, HostRibbon>();
		private readonly List<MailItem> mails = new List<MailItem>();
		private readonly Queue<MailItem> incoming = new Queue<MailItem>();
		private readonly Queue<string> dialogs = new Queue<string>();
		private Assembly addinAssembly;
		private int settle = 400;
		private int idle;
		private int threads;

		public object GetService(Type serviceType)
		{
			return serviceType == typeof(Microsoft.Office.Interop.Outlook.Application) ? application : null;
		}

		public int Run(string addin, string[] args, Output output)
		{
			this.output = output;
			string mailsFile = Program.Option(ref args, "--mails") ?? Path.Combine(Path.GetDirectoryName(typeof(Session).Assembly.Location), "mails.xml");
			settle = int.Parse(Program.Option(ref args, "--settle") ?? "400");
			AppDomain.CurrentDomain.UnhandledException += (s, e) => Print("unhandled: " + e.ExceptionObject);
			System.Windows.Forms.Application.ThreadException += (s, e) => Print("unhandled: " + e.Exception);
			var dialogTimer = new System.Windows.Forms.Timer { Interval = 200 };
			dialogTimer.Tick += (s, e) => AnswerDialog();
			dialogTimer.Start();

			BuildSession(mailsFile);
			addinAssembly = Assembly.LoadFrom(addin);
			// Options saved before Outlook starts (leading "set" commands) are in place when the add-in loads.
			var saved = args.TakeWhile(c => c.StartsWith("set ")).ToList();
			saved.ForEach(Execute);
			LoadAddin();
			foreach (string command in args.Length > saved.Count ? args.Skip(saved.Count) : ReadLines())
			{
				Print("> " + command);
				var before = mails.Select(Describe).ToList();
				idle = Busy();
				threads = Threads();
				try
				{
					Execute(command);
				}
				catch (System.Exception e)
				{
					Print("error: " + e.Message);
				}
				Settle(settle);
				Report(before);
			}
			return 0;
		}

		private static IEnumerable<string> ReadLines()
		{
			string line;
			while ((line = Console.ReadLine()) != null)
				if (line.Trim().Length > 0)
					yield return line.Trim();
		}

		private void Print(string line)
		{
			output.WriteLine(line);
		}

		/// <summary>The session: one store (the account's) whose inbox holds the data file's mails.</summary>
		private void BuildSession(string file)
		{
			var data = XElement.Load(file);
			string dir = Path.GetDirectoryName(Path.GetFullPath(file));
			var session = new NameSpace();
			foreach (var s in data.Elements("store"))
			{
				var store = new Store((string)s.Attribute("id"), (string)s.Attribute("name"), (bool)s.Attribute("cached"));
				session.Stores.Add(store);
				session.Accounts.Add(new Account((string)s.Attribute("account"), (string)s.Attribute("address"), store));
			}
			application = new Microsoft.Office.Interop.Outlook.Application(session);
			foreach (var m in data.Elements("mail"))
			{
				var mail = new MailItem
				{
					SenderName = (string)m.Attribute("from"),
					SenderEmailAddress = (string)m.Attribute("address"),
					SenderEmailType = "SMTP",
					Subject = (string)m.Attribute("subject"),
					Body = m.Value.Trim(),
					HTMLBody = "<html><body><p>" + m.Value.Trim() + "</p></body></html>",
					SentOn = (DateTime)m.Attribute("sent"),
				};
				mail.Sender = new AddressEntry { Name = mail.SenderName, Address = mail.SenderEmailAddress, Type = "SMTP", AddressEntryUserType = OlAddressEntryUserType.olSmtpAddressEntry };
				if (m.Attribute("exchange") != null)
				{
					// An Exchange sender: the mail carries the X.500 name, the SMTP address only the Exchange user has.
					mail.SenderEmailType = mail.Sender.Type = "EX";
					mail.SenderEmailAddress = mail.Sender.Address = (string)m.Attribute("exchange");
					mail.Sender.AddressEntryUserType = OlAddressEntryUserType.olExchangeUserAddressEntry;
					mail.Sender.SmtpAddress = (string)m.Attribute("address");
				}
				foreach (string to in ((string)m.Attribute("to") ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
					mail.Recipients.Add(to);
				mail.CC = (string)m.Attribute("cc");
				foreach (string a in ((string)m.Attribute("attachments") ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
					mail.Attachments.Add(Path.Combine(dir, a));
				if ((bool?)m.Attribute("new") == true)
					incoming.Enqueue(mail);
				else
					session.DefaultStore.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items.Add(mail);
				mails.Add(mail);
			}
		}

		/// <summary>As Office: create the StartupObject class, Initialize, ask for the ribbon, load the explorer's, start up.</summary>
		private void LoadAddin()
		{
			Type type = addinAssembly.GetTypes().First(t => t.GetCustomAttributes(typeof(StartupObjectAttribute), false).Any());
			var entry = (IEntryPoint)Activator.CreateInstance(type, new Microsoft.Office.Tools.Outlook.Factory(), (IServiceProvider)this);
			idle = Busy();
			threads = Threads();
			entry.Initialize(this);
			entry.InitializeDataBindings();
			extensibility = (IRibbonExtensibility)entry.RequestService(typeof(IRibbonExtensibility).GUID);
			LoadRibbon("Microsoft.Outlook.Explorer");
			entry.FinishInitialization();
			Print("add-in loaded: " + type.FullName);
			Settle(settle);
			Print("categories: " + string.Join(", ", application.Session.Categories.Cast<Category>().Select(c => c.Name + " (" + c.Color + ")")));
			foreach (var ribbon in ribbons.Values)
				PrintRibbon(ribbon);
		}

		private HostRibbon LoadRibbon(string id)
		{
			HostRibbon ribbon;
			if (ribbons.TryGetValue(id, out ribbon))
				return ribbon;
			string xml = extensibility.GetCustomUI(id);
			ribbon = new HostRibbon { ID = id, Xml = string.IsNullOrEmpty(xml) ? null : XElement.Parse(xml) };
			ribbons[id] = ribbon;
			if (ribbon.Xml == null)
			{
				Print("ribbon " + id + ": none");
				return ribbon;
			}
			string loadImage = (string)ribbon.Xml.Attribute("loadImage");
			foreach (string image in ribbon.Xml.Descendants().Select(e => (string)e.Attribute("image")).Where(i => i != null).Distinct())
				if (Call(loadImage, image) == null)
					Print("ribbon " + id + ": no image " + image);
			Call((string)ribbon.Xml.Attribute("onLoad"), ribbon);
			ribbon.Dirty = true;
			return ribbon;
		}

		private object Call(string callback, params object[] args)
		{
			MethodInfo method = extensibility.GetType().GetMethod(callback);
			if (method == null)
				throw new MissingMethodException(extensibility.GetType().Name, callback);
			return method.Invoke(extensibility, args);
		}

		private object Get(XElement control, string name, object context)
		{
			string callback = (string)control.Attribute("get" + char.ToUpper(name[0]) + name.Substring(1));
			if (callback != null)
				return Call(callback, new HostControl { Id = (string)control.Attribute("id"), Context = context });
			string value = (string)control.Attribute(name);
			// Without a get callback, a boolean attribute counts as true only when it is missing
			// or exactly "true", so visible="1" reads as false here, although ribbon XML also
			// accepts "1" for true; label comes back as the attribute's string.
			return name == "label" ? (object)value : value == null || value == "true";
		}

		private string State(XElement control, object context)
		{
			string id = (string)control.Attribute("id");
			Get(control, "supertip", context);
			Get(control, "screentip", context);
			string label = control.Attribute("getLabel") != null ? " \"" + Get(control, "label", context) + "\"" : "";
			if (!(bool)Get(control, "visible", context))
				return id + label + " hidden";
			return id + label + ((bool)Get(control, "enabled", context) ? " on" : " off");
		}

		private void PrintRibbon(HostRibbon ribbon)
		{
			ribbon.Dirty = false;
			if (ribbon.Xml == null)
				return;
			object context = ribbon.ID.EndsWith("Explorer") ? (object)application.ActiveExplorer() : application.ActiveInspector();
			// Only button elements that carry an id are queried and printed, while Office also
			// calls the get callbacks of other controls, such as galleries and groups.
			var controls = ribbon.Xml.Descendants().Where(e => e.Name.LocalName == "button" && e.Attribute("id") != null);
			var tab = ribbon.Xml.Descendants().First(e => e.Name.LocalName == "tab");
			Print("ribbon " + ribbon.ID + " (" + ((string)tab.Attribute("idMso") ?? (string)tab.Attribute("label")) + "): " + string.Join(", ", controls.Select(c => State(c, context))));
		}

		/// <summary>
		/// The control is looked for first on the active inspector's ribbon and otherwise on the
		/// explorer's, so with an inspector open, an id that only the explorer has still reaches
		/// the explorer's button; in Office, a click belongs to the window it was made in.
		/// </summary>
		private HostRibbon CurrentRibbon(string controlID)
		{
			Inspector inspector = application.ActiveInspector();
			if (inspector != null)
			{
				HostRibbon ribbon = ribbons[RibbonID(inspector)];
				if (ribbon.Xml != null && Control(ribbon, controlID) != null)
					return ribbon;
			}
			return ribbons["Microsoft.Outlook.Explorer"];
		}

		private static string RibbonID(Inspector inspector)
		{
			return ((MailItem)inspector.CurrentItem).SentOn == default(DateTime) ? "Microsoft.Outlook.Mail.Compose" : "Microsoft.Outlook.Mail.Read";
		}

		private static XElement Control(HostRibbon ribbon, string id)
		{
			return ribbon.Xml == null ? null : ribbon.Xml.Descendants().FirstOrDefault(e => (string)e.Attribute("id") == id);
		}

		private void Execute(string command)
		{
			string[] words = command.Split(new[] { ' ' }, 2);
			string rest = words.Length > 1 ? words[1] : "";
			switch (words[0])
			{
				case "ribbon":
					foreach (var ribbon in ribbons.Values)
						PrintRibbon(ribbon);
					break;
				case "mails":
					for (int i = 0; i < mails.Count; i++)
						Print("mail " + (i + 1) + ": " + Describe(mails[i]));
					break;
				case "select":
					application.ActiveExplorer().Select(rest.Split(',').Select(n => (object)mails[int.Parse(n) - 1]));
					break;
				case "activate":
					application.ActiveExplorer().Activate();
					break;
				case "open":
					Open(mails[int.Parse(rest) - 1]);
					break;
				case "mark":
					var range = ((Word.Document)application.ActiveInspector().WordEditor).ActiveWindow.Selection.Range;
					range.Start = int.Parse(rest.Split(' ')[0]);
					range.End = int.Parse(rest.Split(' ')[1]);
					break;
				case "close":
					application.Inspectors.CloseActive();
					break;
				case "receive":
					application.Receive(incoming.Dequeue());
					break;
				case "compose":
					var mail = new MailItem { Subject = rest.Split(new[] { ' ' }, 2)[1] };
					mail.Body = mail.Subject;
					mail.HTMLBody = "<p>" + mail.Subject + "</p>";
					foreach (string to in rest.Split(' ')[0].Split(';'))
						mail.Recipients.Add(to);
					mails.Add(mail);
					Open(mail);
					break;
				case "click":
					Click(rest);
					break;
				case "dialog":
					dialogs.Enqueue(rest);
					break;
				case "set":
					SetSetting(rest);
					break;
				case "wait":
					Pump(int.Parse(rest));
					break;
				default:
					Print("unknown command; " + "see --help");
					break;
			}
		}

		/// <summary>Opens a mail in an inspector whose Word editor holds the body; its ribbon loads with the first one.</summary>
		private void Open(MailItem mail)
		{
			// The body goes through a temporary text file per mail, named by its EntryID, which a
			// new Word application opens; in Outlook, WordEditor is the inspector's own editor
			// document, with no file or separate Word instance.
			string file = Path.Combine(Path.GetTempPath(), "outlookhost-" + mail.EntryID + ".txt");
			File.WriteAllText(file, mail.Body ?? "");
			var word = new Word.Application();
			word.Documents.Open(file);
			Inspector inspector = application.Inspectors.Open(mail, word.ActiveDocument);
			LoadRibbon(RibbonID(inspector));
		}

		/// <summary>A click as Office does it: only on a visible, enabled control, through its onAction callback.</summary>
		private void Click(string id)
		{
			HostRibbon ribbon = CurrentRibbon(id);
			XElement control = Control(ribbon, id);
			if (control == null)
				throw new ArgumentException("no control " + id + " on the open window's ribbon");
			object context = ribbon.ID.EndsWith("Explorer") ? (object)application.ActiveExplorer() : application.ActiveInspector();
			if (!(bool)Get(control, "visible", context) || !(bool)Get(control, "enabled", context))
			{
				Print(id + " is not enabled");
				return;
			}
			Call((string)control.Attribute("onAction"), new HostControl { Id = id, Context = context });
		}

		/// <summary>The add-in's saved options (its user.config), as if saved in the Options dialog before.</summary>
		private void SetSetting(string assignment)
		{
			var settings = (System.Configuration.ApplicationSettingsBase)addinAssembly.GetType("solsarix.Addin.Outlook2013.Properties.Settings").GetProperty("Default").GetValue(null);
			foreach (System.Configuration.SettingsProperty property in settings.Properties)
			{
				// Every value is set: Mono's Save writes the ones never read as empty.
				string[] pair = assignment.Split(new[] { '=' }, 2);
				if (assignment == "defaults" || pair[0] == property.Name)
					settings[property.Name] = Convert.ChangeType(pair.Length > 1 ? pair[1] : property.DefaultValue, property.PropertyType);
				else
					settings[property.Name] = settings[property.Name];
			}
			settings.Save();
		}

		/// <summary>
		/// Lets the add-in's work finish: pumps messages until no thread the command started has run for quietMs (pool
		/// threads run its BackgroundWorkers, own threads its service calls); threads left running for good end it after 3 s.
		/// </summary>
		private void Settle(int quietMs)
		{
			DateTime start = DateTime.Now, active = DateTime.Now;
			while ((DateTime.Now - active).TotalMilliseconds < quietMs && (DateTime.Now - start).TotalMilliseconds < Math.Max(3000, quietMs))
			{
				System.Windows.Forms.Application.DoEvents();
				Thread.Sleep(10);
				if (Busy() > idle || Threads() > threads)
					active = DateTime.Now;
			}
		}

		/// <summary>Pumps messages for ms milliseconds (timers of the add-in run).</summary>
		private static void Pump(int ms)
		{
			for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end; Thread.Sleep(10))
				System.Windows.Forms.Application.DoEvents();
		}

		private static int Busy()
		{
			int max, available, io;
			ThreadPool.GetMaxThreads(out max, out io);
			ThreadPool.GetAvailableThreads(out available, out io);
			return max - available;
		}

		private static int Threads()
		{
			return Directory.Exists("/proc/self/task") ? Directory.GetDirectories("/proc/self/task").Length : System.Diagnostics.Process.GetCurrentProcess().Threads.Count;
		}

		/// <summary>Prints the ribbons the add-in invalidated and what changed on the mails.</summary>
		private void Report(List<string> before)
		{
			foreach (var ribbon in ribbons.Values.Where(r => r.Dirty))
				PrintRibbon(ribbon);
			for (int i = 0; i < mails.Count; i++)
			{
				string now = Describe(mails[i]);
				if (i >= before.Count || before[i] != now)
					Print("mail " + (i + 1) + ": " + now);
			}
		}

		private static string Describe(MailItem mail)
		{
			var properties = mail.UserProperties.Cast<UserProperty>().Select(p => p.Name.Substring(p.Name.IndexOf(':') + 1) + "=" + p.Value);
			return string.Format("\"{0}\" from {1}; categories={2}; {3}{4}{5}", mail.Subject, mail.SenderEmailAddress ?? "me",
				mail.Categories, string.Join(" ", properties), mail.SaveCount > 0 ? "; saved" : "", mail.Sent ? "; sent" : "");
		}

		/// <summary>Answers the add-in's modal dialog with the next queued actions (control changes, then a button).</summary>
		private void AnswerDialog()
		{
			Form form = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
			if (form == null || dialogs.Count == 0)
				return;
			FieldInfo textField = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
			Print("dialog \"" + form.Text + "\"" + (textField != null ? ": " + textField.GetValue(form) : ""));
			foreach (string action in dialogs.Dequeue().Split(','))
			{
				Print("  " + action);
				string[] pair = action.Split(new[] { ':', '=' }, 2);
				Control target = Find(form, pair[0]);
				bool value = pair.Length == 1 || pair[1] == "true";
				DialogResult result;
				if (pair[0] == "shot")
				{
					for (int i = 0; i < 10; i++, Thread.Sleep(50))
						System.Windows.Forms.Application.DoEvents();
					using (var bitmap = new Bitmap(form.Width, form.Height))
					{
						using (var graphics = Graphics.FromImage(bitmap))
							graphics.CopyFromScreen(form.Location, Point.Empty, form.Size);
						bitmap.Save(pair[1]);
					}
				}
				else if (pair[0] == "show")
					Print("  " + string.Join("; ", All(form).Where(c => c.Visible && (c is Label || c is TextBox || c is ListView)).Select(c => c.Name + "=" + (c is ListView ? string.Join("|", ((ListView)c).Items.Cast<ListViewItem>().Select(i => i.Text)) : c.Text))));
				else if (pair[0] == "pick")
				{
					var list = All(form).OfType<ListView>().First(l => l.Visible);
					list.Items.Cast<ListViewItem>().First(i => i.Text == pair[1]).Selected = true;
				}
				else if (target is CheckBox)
					((CheckBox)target).Checked = value;
				else if (target is RadioButton)
					((RadioButton)target).Checked = value;
				else if (target is ComboBox)
					((ComboBox)target).SelectedIndex = ((ComboBox)target).FindStringExact(pair[1]);
				else if (target is Button)
					((Button)target).PerformClick();
				else if (Enum.TryParse(action, true, out result))
					form.DialogResult = result;
				else
					Print("  unknown dialog action " + action);
			}
		}

		private static Control Find(Control parent, string name)
		{
			return All(parent).FirstOrDefault(c => c.Name == name);
		}

		private static IEnumerable<Control> All(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control d in All(c))
					yield return d;
			}
		}

		public override object InitializeLifetimeService() { return null; }
	}
}

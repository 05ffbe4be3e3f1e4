// Stand-in for Word's part in hosting the Word add-in: opens the given files as documents of the stand-in Word
// (stubs/Office), loads the add-in as Office does (own AppDomain whose config file is the add-in's .dll.config; factory,
// Initialize, ribbon request, FinishInitialization, ribbon Load), then performs the commands named after "--" on its
// command line, or else read from standard input, one a line, and prints what it sees.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Word = Microsoft.Office.Interop.Word;

namespace solsarix.Stubs.WordHost
{
	public static class Program
	{
		private const string Usage = @"usage: WordHost.exe ADDIN.dll [FILE ...] [-- COMMAND ...]
Commands (else read from standard input, one a line):
  ribbon | status | text | docs          print the ribbon, the status bar, the active document, the documents
  open FILE | switch NAME | close [NAME]  open a document, make one active, close one (default: the active one)
  click CONTROL                          click a ribbon button
  gallery CONTROL | pick CONTROL LABEL   open a gallery (loads its items), pick one of its items
  dialog BUTTON                          press a button of the open dialog
  wait MS                                let Word run for MS milliseconds
  quit                                   shut the add-in down and leave (also at the end of the commands)";

		[STAThread]
		public static int Main(string[] args)
		{
			if (args.Length < 1 || !File.Exists(args[0]))
			{
				Console.Error.WriteLine(Usage);
				return 2;
			}

			var addin = Path.GetFullPath(args[0]);
			var setup = new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(addin), ConfigurationFile = addin + ".config" };
			var domain = AppDomain.CreateDomain("Word add-in", null, setup);
			var entry = (Entry)domain.CreateInstanceFromAndUnwrap(typeof(Entry).Assembly.Location, typeof(Entry).FullName);
			return entry.Run(addin, args.Skip(1).ToArray());
		}
	}

	/// <summary>Crosses into the add-in's AppDomain (names no Office type, so the first domain needs none).</summary>
	public class Entry : MarshalByRefObject
	{
		public int Run(string addinPath, string[] rest)
		{
			return new Host().Run(addinPath, rest);
		}
	}

	public class Host
	{
		private readonly AutoResetEvent ready = new AutoResetEvent(false);
		private readonly HashSet<Form> seen = new HashSet<Form>();
		private readonly Dictionary<string, string> imageNames = new Dictionary<string, string>();
		private SynchronizationContext ui;
		private Word.Application app;
		private IEntryPoint addin;
		private RibbonBase[] ribbons = new RibbonBase[0];
		private volatile int current;
		private int signalled;

		public int Run(string addinPath, string[] rest)
		{
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			ui = SynchronizationContext.Current;
			app = new Word.Application();

			var asm = Assembly.Load(AssemblyName.GetAssemblyName(addinPath));
			// Office's VSTO loader takes the add-in's entry class from the add-in's deployment
			// manifest, while this stub loads the assembly itself and uses the first type marked
			// with StartupObjectAttribute.
			var type = asm.GetTypes().First(t => t.IsDefined(typeof(StartupObjectAttribute), false));
			var services = new Services(app);
			addin = (IEntryPoint)Activator.CreateInstance(type, new Microsoft.Office.Tools.Word.ApplicationFactory(), services);
			addin.Initialize(services);
			addin.InitializeDataBindings();
			// Office asks the returned object for IRibbonExtensibility.GetCustomUI and drives the
			// ribbon through its XML callbacks, while this stub reads the designer ribbons
			// straight off the RibbonManager and later clicks their controls directly; an add-in
			// whose service is not a RibbonManager shows no ribbon here.
			var manager = addin.RequestService(typeof(IRibbonExtensibility).GUID) as RibbonManager;
			if (manager != null)
				ribbons = manager.Ribbons.OfType<RibbonBase>().ToArray();
			addin.FinishInitialization();
			foreach (var ribbon in ribbons)
				ribbon.PerformLoad();
			NameImages(asm);
			Console.WriteLine("loaded {0}, ribbons: {1}", type.FullName, string.Join(", ", ribbons.Select(r => r.Name)));

			int sep = Array.IndexOf(rest, "--");
			var files = sep < 0 ? rest : rest.Take(sep).ToArray();
			foreach (var file in files)
				app.Documents.Open(Path.GetFullPath(file));
			if (files.Length == 0)
			{
				object missing = Type.Missing, visible = true;
				app.Documents.Add(ref missing, ref missing, ref missing, ref visible);
			}

			IEnumerable<string> commands = sep < 0 ? ReadLines() : rest.Skip(sep + 1);
			new Thread(() => Feed(commands)) { IsBackground = true }.Start();
			System.Windows.Forms.Application.Idle += (s, e) => ReportDialogs();
			System.Windows.Forms.Application.Run();
			return 0;
		}

		private static IEnumerable<string> ReadLines()
		{
			string line;
			while ((line = Console.In.ReadLine()) != null)
				yield return line;
		}

		/// <summary>Hands the commands to the UI thread one by one; the next goes when one is done or has opened a dialog.</summary>
		private void Feed(IEnumerable<string> commands)
		{
			foreach (var command in commands.Concat(new[] { "quit" }))
			{
				if (command.Trim().Length == 0)
					continue;
				int id = ++current;
				ui.Post(_ => Execute(id, command.Trim()), null);
				ready.WaitOne();
				if (command.Trim() == "quit")
					return;
			}
		}

		private void Done(int id)
		{
			lock (ready)
				if (id == current && signalled != id)
				{
					signalled = id;
					ready.Set();
				}
		}

		private void Execute(int id, string command)
		{
			Console.WriteLine("> " + command);
			var parts = command.Split(new[] { ' ' }, 3);
			string arg = parts.Length > 1 ? command.Substring(parts[0].Length + 1) : null;
			try
			{
				switch (parts[0])
				{
					case "ribbon": PrintRibbon(); break;
					case "status": Console.WriteLine("status: " + app.StatusBar); break;
					case "text":
						Console.WriteLine("document {0}: {1}", app.ActiveDocument.Name, Escape(app.ActiveDocument.Content.Text));
						foreach (var bookmark in app.ActiveDocument.Bookmarks)
							Console.WriteLine("bookmark {0}: {1}", bookmark.Name, Escape(bookmark.Range.Text));
						break;
					case "docs":
						foreach (var doc in app.Documents)
							Console.WriteLine("{0} {1} (compatibility mode {2})", doc == app.ActiveDocument ? "*" : " ", doc.Name, doc.CompatibilityMode);
						break;
					case "open": app.Documents.Open(Path.GetFullPath(arg)); break;
					case "switch": app.Activate(Document(arg)); break;
					case "close": (arg == null ? app.ActiveDocument : Document(arg)).Close(Word.WdSaveOptions.wdDoNotSaveChanges, Type.Missing, Type.Missing); break;
					case "click": Control<RibbonButton>(arg).PerformClick(); break;
					case "gallery": Control<RibbonGallery>(arg).PerformItemsLoading(); break;
					case "pick":
						var gallery = Control<RibbonGallery>(parts[1]);
						gallery.PerformClick(gallery.Items.First(i => i.Label == parts[2]));
						break;
					case "dialog": PressButton(arg); break;
					case "wait":
						var timer = new System.Windows.Forms.Timer { Interval = Math.Max(1, int.Parse(arg)) };
						timer.Tick += (s, e) => { timer.Stop(); timer.Dispose(); Done(id); };
						timer.Start();
						return;
					case "quit":
						addin.OnShutdown();
						System.Windows.Forms.Application.ExitThread();
						break;
					default: Console.WriteLine("unknown command: " + parts[0]); break;
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("error: " + ex.Message);
			}
			Done(id);
		}

		private Word.Document Document(string name)
		{
			return app.Documents.First(d => d.Name == name);
		}

		private IEnumerable<RibbonControl> Controls()
		{
			var stack = new Stack<RibbonControl>(ribbons.SelectMany(r => r.Tabs).SelectMany(t => t.Groups).SelectMany(g => g.Items).Reverse());
			while (stack.Count > 0)
			{
				var control = stack.Pop();
				yield return control;
				var box = control as RibbonBox;
				if (box != null)
					foreach (var child in box.Items.Reverse())
						stack.Push(child);
			}
		}

		/// <summary>A control the user can reach: Word offers no click on a hidden or disabled one.</summary>
		private T Control<T>(string name) where T : RibbonControl
		{
			var control = Controls().OfType<T>().First(c => c.Name == name);
			if (!control.Visible || !control.Enabled)
				throw new InvalidOperationException(name + " is " + (control.Visible ? "disabled" : "hidden"));
			return control;
		}

		private void PrintRibbon()
		{
			foreach (var control in Controls().OfType<RibbonImageControl>())
			{
				Console.WriteLine("{0}: {1}{2} image={3} tip=\"{4}\"", control.Name, control.Enabled ? "enabled" : "disabled",
					control.Visible ? "" : " hidden", ImageName(control.Image), Escape(control.SuperTip));
				var gallery = control as RibbonGallery;
				if (gallery != null)
					foreach (var item in gallery.Items)
						Console.WriteLine("  item \"{0}\" image={1}", item.Label, ImageName(item.Image));
			}
		}

		/// <summary>Names the add-in's Properties.Resources images by their look, to say which one a control shows.</summary>
		private void NameImages(Assembly asm)
		{
			foreach (var resource in asm.GetManifestResourceNames().Where(n => n.EndsWith(".Properties.Resources.resources")))
			{
				var set = new ResourceManager(resource.Substring(0, resource.Length - ".resources".Length), asm)
					.GetResourceSet(System.Globalization.CultureInfo.InvariantCulture, true, true);
				foreach (DictionaryEntry entry in set)
				{
					var bitmap = entry.Value as Bitmap;
					if (bitmap != null && !imageNames.ContainsKey(Look(bitmap)))
						imageNames.Add(Look(bitmap), (string)entry.Key);
				}
			}
		}

		private static string Look(Bitmap bitmap)
		{
			return bitmap.Size + " " + bitmap.GetPixel(0, 0).ToArgb();
		}

		private string ImageName(Image image)
		{
			var bitmap = image as Bitmap;
			if (bitmap == null)
				return "none";
			string name;
			return imageNames.TryGetValue(Look(bitmap), out name) ? name : bitmap.Width + "x" + bitmap.Height;
		}

		private static string Escape(string text)
		{
			return (text ?? string.Empty).Replace("\r", "").Replace("\n", "\\n");
		}

		/// <summary>Prints each dialog once when it appears; a command that opened it counts as done.</summary>
		private void ReportDialogs()
		{
			foreach (var form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Visible && !seen.Contains(f)).ToList())
			{
				seen.Add(form);
				form.FormClosed += (s, e) => seen.Remove(form);
				Console.WriteLine("dialog \"{0}\": {1} [{2}]", form.Text, Escape(DialogText(form)),
					string.Join(", ", AllControls(form).OfType<Button>().Select(b => b.Text)));
				Done(current);
			}
		}

		private static string DialogText(Form form)
		{
			// Mono draws a message box's text itself and keeps it in a field.
			var field = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
			if (field != null)
				return (string)field.GetValue(form);
			return string.Join("\n", AllControls(form).OfType<Label>().Select(l => l.Text));
		}

		private static IEnumerable<Control> AllControls(Control parent)
		{
			foreach (Control child in parent.Controls)
			{
				yield return child;
				foreach (var grandchild in AllControls(child))
					yield return grandchild;
			}
		}

		private void PressButton(string text)
		{
			var form = System.Windows.Forms.Application.OpenForms.Cast<Form>().Last(f => f.Visible);
			AllControls(form).OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();
		}

		private class Services : IServiceProvider
		{
			private readonly Word.Application app;
			public Services(Word.Application app) { this.app = app; }
			public object GetService(Type serviceType) { return serviceType.IsInstanceOfType(app) ? app : null; }
		}
	}
}

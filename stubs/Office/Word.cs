// Stand-in for Word: Microsoft.Office.Interop.Word (application, documents, ranges; a document is its plain text kept
// in memory) and Microsoft.Office.Tools.Word (the VSTO factory and document wrapper). Only the members the Word add-in
// touches, plus Open/Activate for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
	public enum WdRecoveryType { wdPasteDefault = 0, wdUseDestinationStylesRecovery = 19 }
	public enum WdSaveFormat { wdFormatDocument = 0, wdFormatText = 2, wdFormatDocumentDefault = 16 }
	public enum WdSaveOptions { wdDoNotSaveChanges = 0, wdPromptToSaveChanges = -2, wdSaveChanges = -1 }

	public delegate void ApplicationEvents4_DocumentChangeEventHandler();
	public delegate void ApplicationEvents4_DocumentBeforeCloseEventHandler(Document Doc, ref bool Cancel);

	public partial class Application
	{
		private Document active;

		public Application() { Documents = new Documents(this); }

		public Documents Documents { get; private set; }
		public Document ActiveDocument { get { return active; } }
		public string StatusBar { get; set; }
		/// <summary>What Range.Copy put on the clipboard.</summary>
		internal string Clipboard;

		public event ApplicationEvents4_DocumentChangeEventHandler DocumentChange;
		public event ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;

		/// <summary>Makes a document the active one, as when the user switches windows.</summary>
		public void Activate(Document doc)
		{
			active = doc;
			if (DocumentChange != null)
				DocumentChange();
		}

		internal bool BeforeClose(Document doc)
		{
			bool cancel = false;
			if (DocumentBeforeClose != null)
				DocumentBeforeClose(doc, ref cancel);
			return !cancel;
		}

		internal void Closed(Document doc)
		{
			if (doc == active)
				Activate(Documents.Count > 0 ? Documents.Last : null);
		}
	}

	public class Documents : IEnumerable<Document>
	{
		private readonly Application app;
		private readonly List<Document> list = new List<Document>();
		private int created;

		internal Documents(Application app) { this.app = app; }

		public int Count { get { return list.Count; } }
		internal Document Last { get { return list[list.Count - 1]; } }

		/// <summary>A new empty document; a visible one becomes the active document.</summary>
		public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
		{
			var doc = new Document(app, "Document" + (++created), string.Empty, 14);
			list.Add(doc);
			if (!(Visible is bool) || (bool)Visible)
				app.Activate(doc);
			return doc;
		}

		/// <summary>Opens a file as a document (its text); a .doc file opens in compatibility mode (Word 2003, 11).</summary>
		public Document Open(string FileName)
		{
			var doc = new Document(app, Path.GetFileName(FileName), File.ReadAllText(FileName),
				Path.GetExtension(FileName).Equals(".doc", StringComparison.OrdinalIgnoreCase) ? 11 : 14);
			list.Add(doc);
			app.Activate(doc);
			return doc;
		}

		internal void Remove(Document doc) { list.Remove(doc); }

		public IEnumerator<Document> GetEnumerator() { return list.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
	}

	public partial class Document
	{
		internal readonly Application App;
		internal readonly StringBuilder Text;

		internal Document(Application app, string name, string text, int compatibilityMode)
		{
			App = app;
			Name = name;
			Text = new StringBuilder(text);
			CompatibilityMode = compatibilityMode;
			ActiveWindow = new Window(this);
			Bookmarks = new Bookmarks(this);
		}

		public string Name { get; private set; }
		public int CompatibilityMode { get; private set; }
		public Window ActiveWindow { get; private set; }
		public Bookmarks Bookmarks { get; private set; }
		public Range Content { get { return new Range(this, 0, Text.Length); } }

		/// <summary>Converts the document to the current file format (Word 2010).</summary>
		public void Convert() { CompatibilityMode = 14; }

		/// <summary>Writes the document's text to FileName, which becomes its name.</summary>
		public void SaveAs2(object FileName, object FileFormat, object LockComments, object Password, object AddToRecentFiles,
			object WritePassword, object ReadOnlyRecommended, object EmbedTrueTypeFonts, object SaveNativePictureFormat,
			object SaveFormsData, object SaveAsAOCELetter, object Encoding, object InsertLineBreaks, object AllowSubstitutions,
			object LineEnding, object AddBiDiMarks, object CompatibilityMode)
		{
			File.WriteAllText((string)FileName, Text.ToString());
			Name = Path.GetFileName((string)FileName);
		}

		public void Close(object SaveChanges, object OriginalFormat, object RouteDocument)
		{
			if (!App.BeforeClose(this))
				return;
			App.Documents.Remove(this);
			App.Closed(this);
		}
	}

	public class Window
	{
		internal Window(Document doc) { Document = doc; Selection = new Selection(doc); }
		public Document Document { get; private set; }
		public Selection Selection { get; private set; }
	}

	/// <summary>The cursor; it starts at the beginning of the document.</summary>
	public partial class Selection
	{
		internal Selection(Document doc) { Range = new Range(doc, 0, 0); }
		public Range Range { get; private set; }

		public void PasteAndFormat(WdRecoveryType Type)
		{
			Range.Replace(Range.Document.App.Clipboard ?? string.Empty);
			Range.Start = Range.End;
		}
	}

	public class Range
	{
		internal Range(Document doc, int start, int end) { Document = doc; Start = start; End = end; }
		public Document Document { get; private set; }
		public int Start { get; set; }
		public int End { get; set; }
		public string Text { get { return Document.Text.ToString(Start, End - Start); } }

		public void Copy() { Document.App.Clipboard = Text; }

		/// <summary>Puts the file's text in place of the range.</summary>
		public void InsertFile(string FileName, object Range = null, object ConfirmConversions = null, object Link = null, object Attachment = null)
		{
			Replace(File.ReadAllText(FileName));
		}

		internal void Replace(string text)
		{
			Document.Text.Remove(Start, End - Start).Insert(Start, text);
			End = Start + text.Length;
		}
	}

	public class Bookmarks : IEnumerable<Bookmark>
	{
		private readonly Document doc;
		private readonly List<Bookmark> list = new List<Bookmark>();

		internal Bookmarks(Document doc) { this.doc = doc; }

		public int Count { get { return list.Count; } }

		/// <summary>A bookmark over Range, or over the cursor when Range is left out.</summary>
		public Bookmark Add(string Name, object Range = null)
		{
			var sel = doc.ActiveWindow.Selection.Range;
			var r = Range as Range ?? new Range(doc, sel.Start, sel.End);
			list.RemoveAll(b => b.Name == Name);
			var bm = new Bookmark(Name, r);
			list.Add(bm);
			return bm;
		}

		public IEnumerator<Bookmark> GetEnumerator() { return list.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
	}

	public class Bookmark
	{
		internal Bookmark(string name, Range range) { Name = name; Range = range; }
		public string Name { get; private set; }
		public Range Range { get; private set; }
	}
}

namespace Microsoft.Office.Tools.Word
{
	/// <summary>The factory Word's VSTO runtime gives a Word add-in.</summary>
	public class ApplicationFactory : Microsoft.Office.Tools.Factory
	{
		public Document GetVstoObject(Microsoft.Office.Interop.Word.Document document)
		{
			return new Document(document);
		}
	}

	/// <summary>The VSTO view of a Word document.</summary>
	public partial class Document
	{
		private readonly Microsoft.Office.Interop.Word.Document inner;
		internal Document(Microsoft.Office.Interop.Word.Document inner) { this.inner = inner; }
		public Microsoft.Office.Interop.Word.Bookmarks Bookmarks { get { return inner.Bookmarks; } }
	}
}

// Stand-in for Word as Outlook's mail editor (Microsoft.Office.Interop.Word): what the Outlook add-in reads from an
// inspector's WordEditor - the document's application and the selected text.
namespace Microsoft.Office.Interop.Word
{
	public partial class Document
	{
		public Application Application { get { return App; } }
	}

	public partial class Application
	{
		public Selection Selection { get { return ActiveDocument == null ? null : ActiveDocument.ActiveWindow.Selection; } }
	}

	public partial class Selection
	{
		public int Start { get { return Range.Start; } }
		public int End { get { return Range.End; } }
		public string Text { get { return Range.Text; } }
	}
}

// Stand-in for the Office core library (Microsoft.Office.Core): the ribbon's callback objects the Outlook add-in uses.
namespace Microsoft.Office.Core
{
	/// <summary>The loaded ribbon; Invalidate makes the host read every get* callback again.</summary>
	public interface IRibbonUI
	{
		void Invalidate();
		void InvalidateControl(string ControlID);
	}

	/// <summary>The control a callback is called for.</summary>
	public interface IRibbonControl
	{
		string Id { get; }
		object Context { get; }
		string Tag { get; }
	}
}

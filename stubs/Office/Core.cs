// Stand-in for the Office core library (office.dll, Microsoft.Office.Core): only the members the add-ins touch.
namespace Microsoft.Office.Core
{
	public enum RibbonControlSize
	{
		RibbonControlSizeRegular = 0,
		RibbonControlSizeLarge = 1
	}

	/// <summary>What Office asks an add-in for to get its ribbon XML.</summary>
	public interface IRibbonExtensibility
	{
		string GetCustomUI(string RibbonID);
	}
}

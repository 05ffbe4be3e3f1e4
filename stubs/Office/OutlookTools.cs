// Stand-in for the VSTO Outlook runtime (Microsoft.Office.Tools.Outlook): the add-in base class ThisAddIn derives from,
// its factory and form region collections (the add-in has no form regions).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Office.Tools.Outlook
{
	public interface IFormRegion { }

	public class Factory : Microsoft.Office.Tools.Factory { }

	public class FormRegionCollectionBase : ReadOnlyCollection<IFormRegion>
	{
		public FormRegionCollectionBase(IList<IFormRegion> list) : base(list) { }
	}

	public class OutlookAddInBase : AddInBase
	{
		public OutlookAddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
			: base(factory, serviceProvider, primaryCookie, identifier)
		{
		}

		public IList<IFormRegion> GetFormRegions()
		{
			return new List<IFormRegion>();
		}

		/// <summary>The form regions of one explorer or inspector, as a collection of the given type.</summary>
		public object GetFormRegions(object windowOrInspector, Type type)
		{
			return Activator.CreateInstance(type, GetFormRegions());
		}
	}
}

namespace Microsoft.Office.Tools.Ribbon
{
	public partial class RibbonCollectionBase
	{
		/// <summary>The ribbons of one window; all windows share the add-in's ribbons here.</summary>
		protected T GetRibbonContextCollection<T>(object context) where T : RibbonCollectionBase
		{
			return (T)this;
		}
	}
}

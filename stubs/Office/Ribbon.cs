// Stand-in for the VSTO ribbon designer runtime (Microsoft.Office.Tools.Ribbon): ribbon classes, the factory and
// the controls the designer creates, kept in memory; the host raises Load / Click / ItemsLoading through Perform* methods.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools.Ribbon
{
	public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);
	public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

	public class RibbonControlEventArgs : EventArgs
	{
		public RibbonControlEventArgs(RibbonControl control) { Control = control; }
		public RibbonControl Control { get; private set; }
	}

	public class RibbonUIEventArgs : EventArgs
	{
	}

	public enum RibbonControlIdType { Custom, Office }
	public enum RibbonBoxStyle { Horizontal, Vertical }

	/// <summary>Implemented by every ribbon class.</summary>
	public interface IRibbonExtension
	{
	}

	/// <summary>What the default AddInBase.CreateRibbonExtensibilityObject gives Office: the add-in's ribbon objects.</summary>
	public class RibbonManager : IRibbonExtensibility
	{
		public RibbonManager(IRibbonExtension[] ribbons) { Ribbons = ribbons; }
		public IRibbonExtension[] Ribbons { get; private set; }
		/// <summary>
		/// This always returns an empty string, so it gives no ribbon XML; VSTO's RibbonManager
		/// returns the XML of the designer ribbons whose RibbonType matches the ribbon ID.
		/// </summary>
		public string GetCustomUI(string RibbonID) { return string.Empty; }
	}

	/// <summary>Base of designer ribbons (MainRibbon).</summary>
	public partial class RibbonBase : Component, IRibbonExtension
	{
		protected RibbonBase(RibbonFactory factory)
		{
			Factory = factory;
			Tabs = new List<RibbonTab>();
		}

		public RibbonFactory Factory { get; private set; }
		public string Name { get; set; }
		public string RibbonType { get; set; }
		public IList<RibbonTab> Tabs { get; private set; }
		public event RibbonUIEventHandler Load;

		public void SuspendLayout() { }
		public void ResumeLayout(bool performLayout) { }
		public void PerformLayout() { }

		/// <summary>Office loads the ribbon once its UI exists.</summary>
		public void PerformLoad()
		{
			if (Load != null)
				Load(this, new RibbonUIEventArgs());
		}
	}

	/// <summary>Base of the generated ThisRibbonCollection.</summary>
	public partial class RibbonCollectionBase
	{
		protected RibbonCollectionBase(RibbonFactory factory) { Factory = factory; }
		protected RibbonFactory Factory { get; private set; }
	}

	/// <summary>Creates the ribbon controls the designer code asks for.</summary>
	public partial class RibbonFactory
	{
		public RibbonTab CreateRibbonTab() { return new RibbonTab(); }
		public RibbonGroup CreateRibbonGroup() { return new RibbonGroup(); }
		public RibbonBox CreateRibbonBox() { return new RibbonBox(); }
		public RibbonButton CreateRibbonButton() { return new RibbonButton(); }
		public RibbonGallery CreateRibbonGallery() { return new RibbonGallery(); }
		public RibbonSeparator CreateRibbonSeparator() { return new RibbonSeparator(); }
		public RibbonDropDownItem CreateRibbonDropDownItem() { return new RibbonDropDownItem(); }
	}

	public class RibbonComponent : Component
	{
		public string Name { get; set; }
		public object Tag { get; set; }
		public void SuspendLayout() { }
		public void ResumeLayout(bool performLayout) { }
		public void PerformLayout() { }
	}

	public class RibbonControl : RibbonComponent
	{
		public RibbonControl() { Enabled = true; Visible = true; }
		public bool Enabled { get; set; }
		public bool Visible { get; set; }
	}

	public class RibbonControlId
	{
		public RibbonControlIdType ControlIdType { get; set; }
		public string OfficeId { get; set; }
	}

	public class RibbonTab : RibbonComponent
	{
		public RibbonTab() { ControlId = new RibbonControlId(); Groups = new List<RibbonGroup>(); }
		public RibbonControlId ControlId { get; private set; }
		public IList<RibbonGroup> Groups { get; private set; }
		public string Label { get; set; }
	}

	public class RibbonGroup : RibbonComponent
	{
		public RibbonGroup() { Items = new List<RibbonControl>(); }
		public IList<RibbonControl> Items { get; private set; }
		public string Label { get; set; }
	}

	public class RibbonBox : RibbonControl
	{
		public RibbonBox() { Items = new List<RibbonControl>(); }
		public IList<RibbonControl> Items { get; private set; }
		public RibbonBoxStyle BoxStyle { get; set; }
	}

	public class RibbonSeparator : RibbonControl
	{
	}

	/// <summary>Common look of buttons and galleries.</summary>
	public class RibbonImageControl : RibbonControl
	{
		public Image Image { get; set; }
		public string Label { get; set; }
		public bool ShowImage { get; set; }
		public bool ShowLabel { get; set; }
		public string ScreenTip { get; set; }
		public string SuperTip { get; set; }
		public RibbonControlSize ControlSize { get; set; }
		public event RibbonControlEventHandler Click;

		protected void RaiseClick()
		{
			if (Click != null)
				Click(this, new RibbonControlEventArgs(this));
		}
	}

	public class RibbonButton : RibbonImageControl
	{
		/// <summary>The user clicks the button.</summary>
		public void PerformClick() { RaiseClick(); }
	}

	public class RibbonGallery : RibbonImageControl
	{
		public RibbonGallery() { Items = new List<RibbonDropDownItem>(); }
		public IList<RibbonDropDownItem> Items { get; private set; }
		public RibbonDropDownItem SelectedItem { get; set; }
		public int ColumnCount { get; set; }
		public Size ItemImageSize { get; set; }
		public bool ShowItemLabel { get; set; }
		public event RibbonControlEventHandler ItemsLoading;

		/// <summary>The user opens the gallery.</summary>
		public void PerformItemsLoading()
		{
			if (ItemsLoading != null)
				ItemsLoading(this, new RibbonControlEventArgs(this));
		}

		/// <summary>The user picks an item.</summary>
		public void PerformClick(RibbonDropDownItem item)
		{
			SelectedItem = item;
			RaiseClick();
		}
	}

	public class RibbonDropDownItem : RibbonComponent
	{
		public string Label { get; set; }
		public string SuperTip { get; set; }
		public Image Image { get; set; }
	}
}

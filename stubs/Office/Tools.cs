// Stand-in for the VSTO runtime (Microsoft.Office.Tools.Common, Microsoft.VisualStudio.Tools.Applications.Runtime):
// the add-in base class and what its generated code calls, with plain in-memory behaviour.
using System;
using System.ComponentModel;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
	/// <summary>Marks the add-in's entry class (ThisAddIn).</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class StartupObjectAttribute : Attribute
	{
		public StartupObjectAttribute(int order) { Order = order; }
		public int Order { get; private set; }
	}

	/// <summary>The calls the Office host makes on the add-in's entry object, in this order.</summary>
	public interface IEntryPoint
	{
		void Initialize(IServiceProvider hostContext);
		void InitializeDataBindings();
		void FinishInitialization();
		void OnShutdown();
		/// <summary>Office asks for IRibbonExtensibility (by its GUID) to build the ribbon.</summary>
		object RequestService(Guid serviceGuid);
	}

	/// <summary>The document data cache; add-ins have none, so AddInBase.DataHost is null.</summary>
	public interface ICachedDataProvider
	{
		bool IsCacheInitialized { get; }
		void FillCachedData(object hostItem);
		void StartCaching(object hostItem, string memberName);
		void StopCaching(object hostItem, string memberName);
		bool IsCached(object hostItem, string memberName);
		bool NeedsFill(object hostItem, string memberName);
	}
}

namespace Microsoft.Office.Tools
{
	/// <summary>Base of ThisAddIn: host item access, Startup/Shutdown, ribbon discovery.</summary>
	public partial class AddInBase : Component, IEntryPoint, ISupportInitialize
	{
		private readonly IServiceProvider serviceProvider;

		protected AddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
		{
			this.serviceProvider = serviceProvider;
			Identifier = identifier;
		}

		public string Identifier { get; private set; }

		public event EventHandler Startup;
		public event EventHandler Shutdown;

		protected ICachedDataProvider DataHost { get { return null; } }

		/// <summary>The host item (e.g. the Word Application) the host registered under this type.</summary>
		protected T GetHostItem<T>(Type type, string cookie)
		{
			return (T)serviceProvider.GetService(type);
		}

		protected virtual void Initialize() { }
		protected virtual void InitializeDataBindings() { }
		protected virtual void FinishInitialization() { OnStartup(); }

		protected virtual void OnStartup()
		{
			if (Startup != null)
				Startup(this, EventArgs.Empty);
		}

		protected virtual void OnShutdown()
		{
			if (Shutdown != null)
				Shutdown(this, EventArgs.Empty);
		}

		public void BeginInit() { }
		public void EndInit() { }

		/// <summary>By default every ribbon class (RibbonBase with a parameterless constructor) in the add-in's assembly.</summary>
		protected virtual IRibbonExtension[] CreateRibbonObjects()
		{
			return GetType().Assembly.GetTypes()
				.Where(t => typeof(RibbonBase).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
				.Select(t => (IRibbonExtension)Activator.CreateInstance(t)).ToArray();
		}

		protected virtual IRibbonExtensibility CreateRibbonExtensibilityObject()
		{
			return new RibbonManager(CreateRibbonObjects());
		}

		void IEntryPoint.Initialize(IServiceProvider hostContext) { Initialize(); }
		void IEntryPoint.InitializeDataBindings() { InitializeDataBindings(); }
		void IEntryPoint.FinishInitialization() { FinishInitialization(); }
		void IEntryPoint.OnShutdown() { OnShutdown(); }

		object IEntryPoint.RequestService(Guid serviceGuid)
		{
			return serviceGuid == typeof(IRibbonExtensibility).GUID ? CreateRibbonExtensibilityObject() : null;
		}
	}

	/// <summary>Creates the VSTO objects of an add-in; the host gives one to ThisAddIn's constructor.</summary>
	public partial class Factory
	{
		private readonly RibbonFactory ribbonFactory = new RibbonFactory();

		public RibbonFactory GetRibbonFactory() { return ribbonFactory; }

		public CustomTaskPaneCollection CreateCustomTaskPaneCollection(IServiceProvider hostContext, object hostItemProvider, string primaryCookie, string identifier, object containerComponent)
		{
			return new CustomTaskPaneCollection();
		}

		public SmartTagCollection CreateSmartTagCollection(IServiceProvider hostContext, object hostItemProvider, string primaryCookie, string identifier, object containerComponent)
		{
			return new SmartTagCollection();
		}
	}

	/// <summary>The add-in's task panes (none are created by the add-ins here).</summary>
	public class CustomTaskPaneCollection : Component, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }
	}

	/// <summary>The add-in's smart tags (none are created by the add-ins here).</summary>
	public class SmartTagCollection : Component, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }
	}
}

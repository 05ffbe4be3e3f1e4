namespace solsarix.Addin.Outlook2013
{
    using System.Collections.Generic;
    using Microsoft.Office.Interop.Outlook;
    using Microsoft.Office.Tools.Outlook;
    using Office = Microsoft.Office.Core;

    /// <summary>
    /// The this form region collection.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    internal sealed class ThisFormRegionCollection : FormRegionCollectionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ThisFormRegionCollection"/> class.
        /// </summary>
        /// <param name="list">
        /// The list.
        /// </param>
        public ThisFormRegionCollection(IList<IFormRegion> list)
            : base(list)
        {
        }

        /// <summary>
        /// Gets the item.
        /// </summary>
        /// <param name="inspector">
        /// The inspector.
        /// </param>
        /// <returns>
        /// The RibbonCollection.
        /// </returns>
        internal WindowFormRegionCollection this[Inspector inspector]
        {
            get
            {
                // The requested type is passed to GetFormRegions and the result is cast to that
                // same type. If the two ever name different classes, the cast throws
                // InvalidCastException.
                return (WindowFormRegionCollection)Globals.ThisAddIn.GetFormRegions(inspector, typeof(WindowFormRegionCollection));
            }
        }

        /// <summary>
        /// Gets the item.
        /// </summary>
        /// <param name="explorer">
        /// The explorer.
        /// </param>
        /// <returns>
        /// The RibbonCollection.
        /// </returns>
        internal WindowFormRegionCollection this[Explorer explorer]
        {
            get
            {
                // This is the same as the inspector indexer. The type argument and the cast must
                // stay the same class, or the cast throws.
                return (WindowFormRegionCollection)Globals.ThisAddIn.GetFormRegions(explorer, typeof(WindowFormRegionCollection));
            }
        }
    }

    /// <summary>
    /// The window form region collection.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    internal sealed class WindowFormRegionCollection : FormRegionCollectionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WindowFormRegionCollection"/> class.
        /// </summary>
        /// <param name="list">
        /// The list.
        /// </param>
        public WindowFormRegionCollection(IList<IFormRegion> list)
            : base(list)
        {
        }
    }
}

namespace solsarix.Addin.Outlook2013
{
    using Microsoft.Office.Interop.Outlook;
    using Microsoft.Office.Tools.Ribbon;

    /// <summary>
    /// The this ribbon collection.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
    internal sealed class ThisRibbonCollection : RibbonCollectionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ThisRibbonCollection"/> class.
        /// </summary>
        /// <param name="factory">
        /// The factory.
        /// </param>
        internal ThisRibbonCollection(RibbonFactory factory)
            : base(factory)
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
        internal ThisRibbonCollection this[Inspector inspector]
        {
            get
            {
                return this.GetRibbonContextCollection<ThisRibbonCollection>(inspector);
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
        internal ThisRibbonCollection this[Explorer explorer]
        {
            get
            {
                return this.GetRibbonContextCollection<ThisRibbonCollection>(explorer);
            }
        }
    }
}

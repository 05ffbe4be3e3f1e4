namespace solsarix.Addin.Outlook2013
{
    using System;

    using Microsoft.Office.Interop.Outlook;
    using Microsoft.Office.Tools.Outlook;
    using Office = Microsoft.Office.Core;

    /// <summary>
    /// The globals.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
    internal sealed partial class Globals
    {
        #region Constants and Fields

        /// <summary>
        /// The factory.
        /// </summary>
        private static Factory _factory;

        private static ThisRibbonCollection _ThisRibbonCollection;

        private static ThisFormRegionCollection _ThisFormRegionCollection;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Globals"/> class. 
        /// Prevents a default instance of the <see cref="Globals"/> class from being created.
        /// </summary>
        private Globals()
        {
        }

        /// <summary>
        /// Gets ThisAddIn.
        /// </summary>
        internal static ThisAddIn ThisAddIn
        {
            get
            {
                return _ThisAddIn;
            }

            set
            {
                if (_ThisAddIn == null)
                {
                    _ThisAddIn = value;
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
        }

        /// <summary>
        /// Gets Factory.
        /// </summary>
        internal static Factory Factory
        {
            get
            {
                return _factory;
            }

            set
            {
                if (_factory == null)
                {
                    _factory = value;
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
        }

        /// <summary>
        /// Gets Ribbons.
        /// </summary>
        internal static ThisRibbonCollection Ribbons
        {
            get
            {
                if (_ThisRibbonCollection == null)
                {
                    _ThisRibbonCollection = new ThisRibbonCollection(_factory.GetRibbonFactory());
                }

                return _ThisRibbonCollection;
            }
        }
        
        /// <summary>
        /// Gets FormRegions.
        /// </summary>
        internal static ThisFormRegionCollection FormRegions
        {
            get
            {
                if (_ThisFormRegionCollection == null)
                {
                    _ThisFormRegionCollection = new ThisFormRegionCollection(ThisAddIn.GetFormRegions());
                }

                return _ThisFormRegionCollection;
            }
        }
    }
}

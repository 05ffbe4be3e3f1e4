// MainRibbon's constructor and the fields MainRibbon.cs uses.
using System.Collections.Generic;
using solsarix.Addin.Common.DataModels;

namespace solsarix.Plugins.Word2010.Ribbons
{
    public partial class MainRibbon
    {
        /// <summary>
        /// Null until assigned, since no initial collection is given here.
        /// </summary>
        private IEnumerable<SimpleEditorSnippet> _snippets;
        /// <summary>
        /// Starts false, and BookmarksCount starts at 0, as C# field defaults.
        /// </summary>
        private bool AreSnippetsLoaded;
        private int BookmarksCount;

        /// <summary>
        /// The base constructor receives Globals.Factory's ribbon factory and runs before
        /// InitializeComponent.
        /// </summary>
        public MainRibbon()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }
    }
}

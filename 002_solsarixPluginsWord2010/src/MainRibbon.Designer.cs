namespace solsarix.Plugins.Word2010
{
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
    internal sealed class ThisRibbonCollection : Microsoft.Office.Tools.Ribbon.RibbonCollectionBase
    {
        internal ThisRibbonCollection(Microsoft.Office.Tools.Ribbon.RibbonFactory factory)
            : base(factory)
        {
        }
    }
}

namespace solsarix.Plugins.Word2010.Ribbons
{
    partial class MainRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainRibbon));
            this.tabSolsarix = this.Factory.CreateRibbonTab();
            this.grpMain = this.Factory.CreateRibbonGroup();
            this.box1 = this.Factory.CreateRibbonBox();
            this.btnNewCandidate = this.Factory.CreateRibbonButton();
            this.btnNewPosition = this.Factory.CreateRibbonButton();
            this.btnAddToExisting = this.Factory.CreateRibbonButton();
            this.galSnippets = this.Factory.CreateRibbonGallery();
            this.separator1 = this.Factory.CreateRibbonSeparator();
            this.btnDashboard = this.Factory.CreateRibbonButton();
            this.btnSettings = this.Factory.CreateRibbonButton();
            this.btnCurrentAttachment = this.Factory.CreateRibbonButton();
            this.tabSolsarix.SuspendLayout();
            this.grpMain.SuspendLayout();
            this.box1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabSolsarix
            // 
            this.tabSolsarix.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            this.tabSolsarix.ControlId.OfficeId = "TabHome";
            this.tabSolsarix.Groups.Add(this.grpMain);
            this.tabSolsarix.Label = "TabHome";
            this.tabSolsarix.Name = "tabSolsarix";
            // 
            // grpMain
            // 
            this.grpMain.Items.Add(this.box1);
            this.grpMain.Items.Add(this.galSnippets);
            this.grpMain.Items.Add(this.separator1);
            this.grpMain.Items.Add(this.btnDashboard);
            this.grpMain.Items.Add(this.btnSettings);
            this.grpMain.Items.Add(this.btnCurrentAttachment);
            this.grpMain.Label = "solsarix";
            this.grpMain.Name = "grpMain";
            // 
            // box1
            // 
            this.box1.BoxStyle = Microsoft.Office.Tools.Ribbon.RibbonBoxStyle.Vertical;
            this.box1.Items.Add(this.btnNewCandidate);
            this.box1.Items.Add(this.btnNewPosition);
            this.box1.Items.Add(this.btnAddToExisting);
            this.box1.Name = "box1";
            // 
            // btnNewCandidate
            // 
            this.btnNewCandidate.Image = ((System.Drawing.Image)(resources.GetObject("btnNewCandidate.Image")));
            this.btnNewCandidate.Label = "button1";
            this.btnNewCandidate.Name = "btnNewCandidate";
            this.btnNewCandidate.ShowImage = true;
            this.btnNewCandidate.ShowLabel = false;
            this.btnNewCandidate.SuperTip = "Add a new candidate from this resume.";
            this.btnNewCandidate.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnNewCandidate_Click);
            // 
            // btnNewPosition
            // 
            this.btnNewPosition.Image = ((System.Drawing.Image)(resources.GetObject("btnNewPosition.Image")));
            this.btnNewPosition.Label = "button1";
            this.btnNewPosition.Name = "btnNewPosition";
            this.btnNewPosition.ShowImage = true;
            this.btnNewPosition.ShowLabel = false;
            this.btnNewPosition.SuperTip = "Add a new position from this description.";
            this.btnNewPosition.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnNewPosition_Click);
            // 
            // btnAddToExisting
            // 
            this.btnAddToExisting.Image = ((System.Drawing.Image)(resources.GetObject("btnAddToExisting.Image")));
            this.btnAddToExisting.Label = "button1";
            this.btnAddToExisting.Name = "btnAddToExisting";
            this.btnAddToExisting.ShowImage = true;
            this.btnAddToExisting.ShowLabel = false;
            this.btnAddToExisting.SuperTip = "Save and upload this document as an attachment to an existing record.";
            this.btnAddToExisting.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnAddToExisting_Click);
            // 
            // galSnippets
            // 
            this.galSnippets.ColumnCount = 3;
            this.galSnippets.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.galSnippets.Image = global::solsarix.Plugins.Word2010.Properties.Resources.Snippets;
            this.galSnippets.ItemImageSize = new System.Drawing.Size(64, 64);
            this.galSnippets.Label = "Snippets";
            this.galSnippets.Name = "galSnippets";
            this.galSnippets.ScreenTip = "Insert a snippet at the cursor location.";
            this.galSnippets.ShowImage = true;
            this.galSnippets.ShowItemLabel = false;
            this.galSnippets.SuperTip = "Click to see available snippets.";
            this.galSnippets.ItemsLoading += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.galSnippets_ItemsLoading);
            // 
            // separator1
            // 
            this.separator1.Name = "separator1";
            // 
            // btnDashboard
            // 
            this.btnDashboard.Image = ((System.Drawing.Image)(resources.GetObject("btnDashboard.Image")));
            this.btnDashboard.Label = "button1";
            this.btnDashboard.Name = "btnDashboard";
            this.btnDashboard.ShowImage = true;
            this.btnDashboard.ShowLabel = false;
            this.btnDashboard.SuperTip = "Go to the solsarix dashboard.";
            this.btnDashboard.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnDashboard_Click);
            // 
            // btnSettings
            // 
            this.btnSettings.Image = ((System.Drawing.Image)(resources.GetObject("btnSettings.Image")));
            this.btnSettings.Label = "button1";
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.ShowImage = true;
            this.btnSettings.ShowLabel = false;
            this.btnSettings.SuperTip = "Open plugin settings.";
            this.btnSettings.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnSettings_Click);
            // 
            // btnCurrentAttachment
            // 
            this.btnCurrentAttachment.Image = ((System.Drawing.Image)(resources.GetObject("btnCurrentAttachment.Image")));
            this.btnCurrentAttachment.Label = "button1";
            this.btnCurrentAttachment.Name = "btnCurrentAttachment";
            this.btnCurrentAttachment.ShowImage = true;
            this.btnCurrentAttachment.ShowLabel = false;
            this.btnCurrentAttachment.Visible = false;
            this.btnCurrentAttachment.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnCurrentAttachment_Click);
            // 
            // MainRibbon
            // 
            this.Name = "MainRibbon";
            this.RibbonType = "Microsoft.Word.Document";
            this.Tabs.Add(this.tabSolsarix);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.MainRibbon_Load);
            this.tabSolsarix.ResumeLayout(false);
            this.tabSolsarix.PerformLayout();
            this.grpMain.ResumeLayout(false);
            this.grpMain.PerformLayout();
            this.box1.ResumeLayout(false);
            this.box1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        internal Microsoft.Office.Tools.Ribbon.RibbonTab tabSolsarix;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpMain;
        internal Microsoft.Office.Tools.Ribbon.RibbonBox box1;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnNewCandidate;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnNewPosition;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnAddToExisting;
        internal Microsoft.Office.Tools.Ribbon.RibbonGallery galSnippets;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator1;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnDashboard;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnSettings;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnCurrentAttachment;
    }
}

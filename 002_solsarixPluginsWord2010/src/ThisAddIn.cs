namespace solsarix.Plugins.Word2010
{
	using System;
	using System.Windows.Forms;
	using System.Diagnostics;
	using Microsoft.Office.Tools.Word;
	using Office = Microsoft.Office.Core;
	using System.Collections.Generic;
	using System.IO;
	using Microsoft.Win32;
	using solsarix.Local.AddinService;
	using solsarix.Addin.Common.DataModels;
	using System.ServiceModel;
	using log4net;
	using solsarix.Addin.Common.Utils;

	[Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObjectAttribute(0)]
	[System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
	public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddInBase
	{
		static ThisAddIn()
		{
			log = LogManager.GetLogger("Word Add-in");
		}

		private int FindLocalPort()
		{
			IntPtr handle = FindWindow(null, "solsarixLocalHidden");
            if (handle.ToInt32() != 0)
            {
                UInt32 processId;
                GetWindowThreadProcessId(handle, out processId);

                using (var key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\solsarix\Local\Pids"))
                {
                    if (key != null)
                    {
                        return (int?)key.GetValue(processId.ToString()) ?? 0;
                    }
                }
            }

			return 0;
		}

		internal AddinServiceClient PluginService
		{
			get
			{
				if (m_PluginService == null || m_PluginService.State == CommunicationState.Faulted)
				{
					try
					{
						var port = FindLocalPort();
						if (port == 0)
							return null;

						m_PluginService?.Abort();
						m_PluginService = new AddinServiceClient(new NetTcpBinding("nettcp"), new EndpointAddress(string.Format("net.tcp://localhost:{0}/AddinService", port)));
						m_PluginService.Open();

						ToggleEnabled(true, string.Empty);
					}
					catch (Exception ex)
					{
						LogMessage(ex);
						m_PluginService?.Abort();
						m_PluginService = null;
					}
				}

				return m_PluginService;
			}
		}

		internal ClientInfo CurrentClientInfo
		{
			get
			{
				if (m_CurrentClientInfo == null)
				{
					try
					{
						m_CurrentClientInfo = ExecPluginHandleMethod(x => x.GetCurrentClientInfo());
					}
					catch (Exception ex)
					{
						LogMessage(ex);
						return null;
					}
				}

				return m_CurrentClientInfo;
			}
		}

		internal LoginCredentials CurrentLoginInfo
		{
			get
			{
				if (m_CurrentLoginInfo == null)
				{
					try
					{
						m_CurrentLoginInfo = ExecPluginHandleMethod(x => x.GetCurrentLoginInfo());
					}
					catch (Exception ex)
					{
						LogMessage(ex);
						return null;
					}
				}

				return m_CurrentLoginInfo;
			}
		}

		internal string TempDirectory
		{
			get
			{
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), 
					"solsarix", "solsarix Add-in Suite", "Temporary");
			}
		}

		internal void NewCandidate()
		{
			this.TryUploadFile(filename =>
			{
				if (!string.IsNullOrEmpty(filename))
					this.ExecPluginHandleMethod(x => x.OpenSolsarixPage("candidate", "new", string.Empty, "FromFile=" + filename));
			});
		}

		internal void NewPosition()
		{
			this.TryUploadFile(filename =>
			{
				if (!string.IsNullOrEmpty(filename))
					this.ExecPluginHandleMethod(x => x.OpenSolsarixPage("position", "new", string.Empty, "FromFile=" + filename));
			});
		}

		internal void AddToExisting()
		{
			try
			{
				if (CurrentAttachmentID.HasValue)
				{
					var att = OpenAttachments[CurrentAttachmentID.Value];
					var localpath = this.CheckSaved();

					if (!string.IsNullOrEmpty(localpath))
					{
						this.ExecPluginHandleMethodDispatch(x => x.UploadAttachment(localpath, att), g =>
						{
							if (g != Guid.Empty)
							{
								this.ExecPluginHandleMethod(x => x.ShowNotificationBubble(ToolTipIcon.Info, "\"" + att.Name + "\" was successfully upload and updated."));
							}
						});
					}
				}
				else
				{
					this.TryUploadFile(filename =>
					{
						if (!string.IsNullOrEmpty(filename))
							this.ExecPluginHandleMethod(x => x.OpenSolsarixPage("general", "addattachment", string.Empty, "FromFile=" + filename));
					});
				}
			}
			catch (Exception ex)
			{
				LogMessage(ex);
			}
		}

		internal void OpenDashboard()
		{
			try
			{
				this.ExecPluginHandleMethod(x => x.OpenSolsarixPage("dashboard", string.Empty, string.Empty, string.Empty));
			}
			catch (Exception ex)
			{
				LogMessage(ex);
			}
		}

		internal void OpenSettings()
		{
			SettingsForm.ShowDialog();
		}

		private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
		{
			ping.Stop();
			ping.Dispose();
		}

		///<summary>
		/// Pings the local service and updates the enabled state of the add-in accordingly.
		///</summary>
		public void CheckConnection()
		{
			try
			{
				lock (serviceLock)
					PluginService.Ping();
				IsEnabled = true;
			}
			catch (Exception)
			{
				IsEnabled = false;
				// Under Mono a client whose service went away stays Opened: it is dropped, so the next ping builds a new one.
				lock (serviceLock) { m_PluginService?.Abort(); m_PluginService = null; }
			}
			finally
			{
				this.ToggleEnabled(IsEnabled);
			}
		}

		public void RefreshStatus()
		{
			if (IsEnabled)
			{
				this.Application_DocumentChange();
			}
			else
			{
				this.CheckConnection();
			}
		}

		private void Application_DocumentChange()
		{
			try
			{
				if (IsEnabled)
				{
					// Check for the solsarix attachment ID in the new active document
					if (Application.Documents.Count > 0 && Application.ActiveDocument != null)
					{
						Guid attid;
						var filename = Path.GetFileNameWithoutExtension(Application.ActiveDocument.Name);
						filename = filename.Length >= 36 ? filename.Substring(0, 36) : filename;

						if (Guid.TryParse(filename, out attid))
						{
							if (!OpenAttachments.ContainsKey(attid))
							{
								// No attachment is current until the active document's own lookup answers.
								SetCurrentAttachment(null);
								var document = Application.ActiveDocument;
								this.ExecPluginHandleMethodDispatch(x => x.GetAttachment(attid), att =>
								{
									if (att != null)
										OpenAttachments[attid] = att;

									if (Application.Documents.Count > 0 && Application.ActiveDocument == document)
										SetCurrentAttachment(attid);
								});
							}
							else
							{
								SetCurrentAttachment(attid);
							}
						}
						else
						{
							SetCurrentAttachment(null);
						}
					}
				}
			}
			catch (Exception ex)
			{
				LogMessage(ex);
			}
		}

		private void Application_DocumentBeforeClose(Microsoft.Office.Interop.Word.Document Doc, ref bool Cancel)
		{
			try
			{
				SetCurrentAttachment(null);
			}
			catch (Exception ex)
			{
				LogMessage(ex);
			}
		}

		internal DialogResult ShowMessageBox(string message, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show(message, "solsarix Word Plugin", buttons, icon);
		}

		internal void LogMessage(string message)
		{
			log.Error(message);
		}

		internal void LogMessage(Exception err)
		{
			LogMessage(string.Format("{0}\r\n{1}", err.Message, err.StackTrace));
		}
		
		///<summary>
		/// Toggle access to plugin.
		///</summary>
		/// <param name="enableplugin">Boolean value that determines whether the Add-in's buttons are enabled or disabled.</param>
		/// <param name="message">The message to display to the user. If enableplugin is True then this parameter is ignored.</param>
		public void ToggleEnabled(bool enableplugin, string message)
		{
			// Enable the ribbon
			this.IsEnabled = enableplugin;

			if (this.MainRibbon != null)
			{
				if (!enableplugin)
				{
					this.MainRibbon.DisableAllToolbarButtons();
					this.MainRibbon.btnDashboard.Image = Properties.Resources.Exclamation;
					this.MainRibbon.btnDashboard.SuperTip = string.IsNullOrEmpty(message) ? "Unable to communicate with solsarix Local." : message;
				}
				else
				{
					this.MainRibbon.btnDashboard.Image = Properties.Resources.Dashboard;
					this.MainRibbon.btnDashboard.SuperTip = "Go to Dashboard.";

					this.Application_DocumentChange(); // Check for en attachment id
				}
			}
		}

		///<summary>
		/// Toggle access to plugin.
		///</summary>
		/// <param name="enableplugin">Boolean value that determines whether the Add-in's buttons are enabled or disabled.</param>
		public void ToggleEnabled(bool enableplugin)
		{
			this.ToggleEnabled(enableplugin, string.Empty);
		}

		public string CheckSaved()
		{
			try
			{
				Directory.CreateDirectory(Globals.ThisAddIn.TempDirectory);
				var tempfilename = Path.Combine(this.TempDirectory, "temp.docx");
				object missing = System.Reflection.Missing.Value;
				var doc = Globals.ThisAddIn.Application.ActiveDocument;

				if (doc.CompatibilityMode < 14)
				{
					var res = this.ShowMessageBox("This document is currently in Compatibility Mode. Please convert this document before uploading to solsarix in order to maintain formatting.\n\nPress OK to convert automatically and review the document before attempting to upload again.", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);

					if (res == DialogResult.OK)
					{
						doc.Convert();
						return string.Empty;
					}

					return string.Empty;
				}

				doc.ActiveWindow.Document.Content.Copy();
				object visible = false;
				var newdoc = Application.Documents.Add(ref missing, ref missing, ref missing, ref visible);
				try
				{
					newdoc.ActiveWindow.Selection.PasteAndFormat(Microsoft.Office.Interop.Word.WdRecoveryType.wdUseDestinationStylesRecovery);

					newdoc.SaveAs2(tempfilename, Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatDocumentDefault, missing, missing, false,
						missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing);
				}
				finally
				{
					newdoc.Close(Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges, missing, missing);
				}

				return tempfilename;
			}
			catch (Exception ex)
			{
				Globals.ThisAddIn.LogMessage(ex);
				MessageBox.Show("This document was not able to be processed. Please contact your solsarix administrator.", "solsarix", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return string.Empty;
			}
		}

		private void TryUploadFile(Action<string> onUpload)
		{
			var localpath = this.CheckSaved();
			if (!string.IsNullOrEmpty(localpath))
			{
				this.ExecPluginHandleMethodDispatch(x => x.UploadTempFile(localpath), (filename =>
				{
					if (!string.IsNullOrEmpty(filename))
						onUpload(filename);
					else
						this.ExecPluginHandleMethod(x => x.ShowNotificationBubble(ToolTipIcon.Error, this.FileUploadErrorMessage));
				}));
			}
		}

		private void SetCurrentAttachment(Guid? attid)
		{
			try
			{
				if (IsEnabled)
				{
					// Check for the solsarix attachment ID in the new active document
					if (attid != null && OpenAttachments.ContainsKey(attid.Value))
					{
						this.MainRibbon.SetAttachmentInfo(OpenAttachments[attid.Value]);
						this.CurrentAttachmentID = attid;
					}
					else
					{
						this.MainRibbon.SetAttachmentInfo(null);
						this.CurrentAttachmentID = null;
					}
				}
			}
			catch (Exception ex)
			{
				LogMessage(ex);
			}
		}

		internal void ExecPluginHandleMethod(Action<AddinServiceClient> action)
		{
			this.ExecPluginHandleMethod(client =>
			{
				action(client);
				return true;
			});
		}

		internal T ExecPluginHandleMethod<T>(Func<AddinServiceClient, T> action)
		{
			if (this.PluginService != null && this.PluginService.State == CommunicationState.Opened)
			{
				try
				{
					// One call at a time: Mono's net.tcp client can hand overlapping calls each other's replies.
					lock (serviceLock)
						return action(this.PluginService);
				}
				catch (Exception ex)
				{
					LogMessage(ex);
				}
			}

			return default(T);
		}

		internal void ExecPluginHandleMethodDispatch(Action<AddinServiceClient> action, Action onComplete = null, Action<Exception> onException = null)
		{
			this.ExecPluginHandleMethodDispatch(client =>
			{
				action(client);
				return true;
			}, o =>
			{
				if (onComplete != null)
					onComplete();
			}, onException);
		}

		internal void ExecPluginHandleMethodDispatch<T>(Func<AddinServiceClient, T> action, Action<T> onComplete = null, Action<Exception> onException = null)
		{
			Action<Exception> errorHandler = ex =>
			{
				if (onException != null)
					onException(ex);

				LogMessage(ex);
			};

			Action<T> successHandler = x =>
			{
				try
				{
					if (onComplete != null)
						onComplete(x);
				}
				catch (Exception ex)
				{
					LogMessage(ex);
				}
			};

			_dispatcher.Execute(() => { lock (serviceLock) return action(this.PluginService); }, successHandler, errorHandler);
		}

		#region VSTO generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InternalStartup()
		{
			this.Startup += new System.EventHandler(ThisAddIn_Startup);
			this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
		}
		
		#endregion

		#region VSTO designer generated code

		[DebuggerNonUserCode]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public ThisAddIn(ApplicationFactory factory, IServiceProvider serviceProvider)
			: base(factory, serviceProvider, "AddIn", "ThisAddIn")
		{
			MainRibbon = null;
			OpenAttachments = new Dictionary<Guid, SimpleAttachment>();
			SettingsForm = new frmSettings();
			IsEnabled = true;
			FileUploadErrorMessage = "This file was not able to be uploaded. Please notify your solsarix administrator.";
			CurrentAttachmentID = null;
			_dispatcher = new DispatchedCaller();
			ping = new System.Windows.Forms.Timer();
			m_PluginService = null;
			m_CurrentClientInfo = null;
			m_CurrentLoginInfo = null;
			missing = Type.Missing;
			Globals.Factory = factory;
		}

		[DebuggerNonUserCode]
		[System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		protected override void Initialize()
		{
			base.Initialize();
			this.Application = this.GetHostItem<Microsoft.Office.Interop.Word.Application>(typeof(Microsoft.Office.Interop.Word.Application), "Application");
			Globals.ThisAddIn = this;
			System.Windows.Forms.Application.EnableVisualStyles();
			this.InitializeCachedData();
			this.InitializeControls();
			this.InitializeComponents();
			this.InitializeData();
		}

		[DebuggerNonUserCode]
		[System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		protected override void FinishInitialization()
		{
			this.InternalStartup();
			this.OnStartup();
		}

		[DebuggerNonUserCode]
		[System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		protected override void InitializeDataBindings()
		{
			this.BeginInitialization();
			this.BindToData();
			this.EndInitialization();
		}

		[DebuggerNonUserCode]
		[System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		private void InitializeCachedData()
		{
			if (this.DataHost == null)
				return;

			if (this.DataHost.IsCacheInitialized)
				this.DataHost.FillCachedData(this);
		}

		[DebuggerNonUserCode]
		[System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		private void InitializeData()
		{
		}

		[DebuggerNonUserCode]
		[System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		private void BindToData()
		{
		}

		[DebuggerNonUserCode]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		private void StartCaching(string MemberName)
		{
			this.DataHost.StartCaching(this, MemberName);
		}

		[DebuggerNonUserCode]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		private void StopCaching(string MemberName)
		{
			this.DataHost.StopCaching(this, MemberName);
		}

		[DebuggerNonUserCode]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		private bool IsCached(string MemberName)
		{
			return this.DataHost.IsCached(this, MemberName);
		}

		[DebuggerNonUserCode]
		[System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		private void BeginInitialization()
		{
			this.BeginInit();
			this.CustomTaskPanes.BeginInit();
			this.VstoSmartTags.BeginInit();
		}

		[DebuggerNonUserCode]
		[System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		private void EndInitialization()
		{
			this.VstoSmartTags.EndInit();
			this.CustomTaskPanes.EndInit();
			this.EndInit();
		}

		[DebuggerNonUserCode]
		[System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		private void InitializeControls()
		{
			this.CustomTaskPanes = Globals.Factory.CreateCustomTaskPaneCollection(null, null, "CustomTaskPanes", "CustomTaskPanes", this);
			this.VstoSmartTags = Globals.Factory.CreateSmartTagCollection(null, null, "VstoSmartTags", "VstoSmartTags", this);
		}

		[DebuggerNonUserCode]
		[System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		private void InitializeComponents()
		{
		}

		[DebuggerNonUserCode]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		private bool NeedsFill(string MemberName)
		{
			return this.DataHost.NeedsFill(this, MemberName);
		}

		[DebuggerNonUserCode]
		[System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		protected override void OnShutdown()
		{
			this.VstoSmartTags.Dispose();
			this.CustomTaskPanes.Dispose();
			base.OnShutdown();
		}

		#endregion

	}
}

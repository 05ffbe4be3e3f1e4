/*
 * Runs a tray-resident Windows Forms process that hosts a local WCF net.tcp service, watches a
 * configured phone provider for incoming calls, and handles "solsarix:" links given as the first
 * command-line argument. Main first tries to dispatch such a link, and quits if the link was
 * handed off or if a window titled "solsarixLocalHidden" already exists. Otherwise it opens the
 * service on the first free port from 21846 upward, loads settings, builds the tray icon and the
 * Options form, and starts the phone provider. The port in use is stored in the current user's
 * registry under this process id, so a later instance can find and call this one. Incoming calls
 * are marshalled through the Options form onto the UI thread, where each search-result pop-up is
 * stacked above the previous one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using log4net;
using solsarix.Addin.Common.DataModels;
using solsarix.Addin.Common.Enums;
using solsarix.Addin.Common.ServiceContracts;
using solsarix.Phones;
using solsarix.Local.Forms;
using solsarix.Local.Services;
using solsarix.Local.Properties;

namespace solsarix.Local
{
	static class Program
	{
		/// <summary>
		/// Every log entry from this class goes to the logger named "Local".
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger("Local");

		/// <summary>
		/// Holds a reference to all the Local Services we've spun up.
		/// </summary>
		private static List<ServiceHost> LocalServices = new List<ServiceHost>();

		/// <summary>
		/// Created in InitialFormSetup; its window handle is the UI-thread target for provider
		/// callbacks and notification bubbles, so it stays null until then.
		/// </summary>
		internal static Options options = null;
		internal static Forms.SSOLoginForm ssoLoginForm;
		internal static CallPopup callPopup = null;

		/// <summary>
		/// Guards currentPopups, which ShowScreenPop and the pop-up FormClosed handler both change.
		/// </summary>
		internal static object popupLock = new object();
		/// <summary>
		/// Open pop-ups in the order they were shown; the last entry decides where the next pop-up
		/// is placed.
		/// </summary>
		internal static LinkedList<CallPopup> currentPopups = new LinkedList<CallPopup>();

		/// <summary>
		/// Tray icon.
		/// </summary>
		internal static NotifyIcon NotificationIcon = null;

		private static bool processSolsarixProtocol = false;         // Set to true when this application should process the solsarix Protocol command issued by the browser on startup.
		private static bool terminateAfterCommandLine = false;       // Set to true when this application should exit after processing the command line.
		/// <summary>
		/// Created by UpdatePhoneSettings and released by CleanupPhone; null while no provider has
		/// been loaded.
		/// </summary>
		private static IPhoneProvider phoneProvider = null;
		/// <summary>
		/// StartServices raises this on each failed bind, so after startup it holds the port
		/// actually in use. If 21846 and 21847 are taken, it ends at 21848, and that value is
		/// written to the registry.
		/// </summary>
		private static int baseLocalServicesPort = 21846;

		internal static Dictionary<string, string> InternalEntities = null;

		/// <summary>
		/// Control.Invoke needs a delegate instance, so ShowScreenPop is wrapped in this type in
		/// InitialFormSetup.
		/// </summary>
		private delegate void DisplayPhonePopupCallback(CallInfo callInfo);
		private static DisplayPhonePopupCallback DisplayPhonePopup;

		/// <summary>
		/// Finds a top-level window by its title; a zero result means no such window exists.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
		static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

		/// <summary>
		/// Gives the process id owning a window, which is the value name under which that process
		/// stored its port.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
		static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// Runs before settings are upgraded or any service is open, so a link that fails here
			// is retried later in Main.
			ProcessCommandLineArguments(args);

			// If solsarix Local was started from solsarix:// but there another instance is already running, terminate.
			if (terminateAfterCommandLine) return;

			// A window with this title means another instance is already running; this one leaves
			// without opening a service.
			IntPtr hwnd = FindWindow(null, "solsarixLocalHidden");
			if (hwnd != IntPtr.Zero) return;
			
			// Opening the service first fixes baseLocalServicesPort before SetupLocalDetection
			// records it.
			StartServices();

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			// Upgrade brings user settings forward from an earlier installed build; clearing and
			// saving the flag makes this happen once.
			if (Settings.Default.SettingsNeedUpdate)
			{
				Settings.Default.Upgrade();
				Settings.Default.SettingsNeedUpdate = false;
				Settings.Default.Save();
			}

			// A value such as "a, b" becomes the names "a" and "b"; a blank setting leaves the
			// helper's list as it was.
			if (!string.IsNullOrWhiteSpace(Settings.Default.solsarix_Local_RestServiceAllowedCookieNames))
			{
				Addin.Common.Utils.WebServiceHelper.AllowedCookieNames =
					(from cookieName in Settings.Default.solsarix_Local_RestServiceAllowedCookieNames.Split(',')
					 select cookieName.Trim()).ToArray();
			}

			SetupNotificationIcon();

			// Must come before UpdatePhoneSettings, because the incoming-call handler uses options
			// and DisplayPhonePopup.
			InitialFormSetup();

			// With false, a provider is created only if none exists yet.
			UpdatePhoneSettings(false);

			// Only set when args[0] started with "solsarix:" and the first dispatch failed. It is
			// retried here because settings and login credentials are loaded by now.
			if (processSolsarixProtocol) DispatchSolsarixProtocol(args[0]);        // Handle solsarix protocol.
			Application.ApplicationExit += Application_ApplicationExit;

			// The registry entry is written just before the message loop, after the port is final.
			SetupLocalDetection();
			Application.Run(new Forms.Invisible());        // Just like this so the app doesn't register itself as a foreground application.
		}

		/// <summary>
		/// Records this application as running in the registry so web pages can detect if it's running.
		/// </summary>
		private static void SetupLocalDetection()
		{
			// CreateSubKey opens the key or creates it; the value name is this process id and the
			// data is the service port.
			using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\solsarix\Local\Pids"))
			{
				rk.SetValue(System.Diagnostics.Process.GetCurrentProcess().Id.ToString(), baseLocalServicesPort);
			}
		}

		private static void CleanupLocalDetection()
		{
			// Opened writable; a missing key is skipped, and DeleteValue with false does not throw
			// when the value is absent.
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\solsarix\Local\Pids", true))
			{
				if (key != null)
				{
					key.DeleteValue(System.Diagnostics.Process.GetCurrentProcess().Id.ToString(), false);
				}
			}
		}

		/// <summary>
		/// Only the first argument is examined; any further arguments are ignored.
		/// </summary>
		private static void ProcessCommandLineArguments(string[] args)
		{
			if (args.Length == 0) return;

			if (args[0].StartsWith("solsarix:"))                    // Called using the solsarix protocol.
			{
				// A failed dispatch sets the flag so that Main tries the same link again once
				// settings and credentials are loaded.
				processSolsarixProtocol = !DispatchSolsarixProtocol(args[0]);
			}
		}

		/// <summary>
		/// Returns false when the link could not be handled and true otherwise. "openpage" links
		/// open a page under the configured base URL in the default browser; any other link is
		/// passed to an already running instance, and "call" links start a phone call there. Either
		/// route that succeeds sets terminateAfterCommandLine.
		/// </summary>
		private static bool DispatchSolsarixProtocol(string solsarixProtocolString)
		{
			try
			{
				Uri _uri = new Uri(solsarixProtocolString);
				// The whole path must equal "openpage", so the link takes the form
				// solsarix:openpage?subdir=...&op1=...
				if (_uri.AbsolutePath == "openpage")
				{
					var query = System.Web.HttpUtility.ParseQueryString(_uri.Query);
					string uriToOpen = Settings.Default.LoginCredentials.ClientInfo.BaseURL + query.Get("subdir") + "?";

					string optionValue;
					string optionName;
					// op1 to op4 are always appended, missing ones as empty and each escaped: op1
					// "a b" alone gives "op1=a%20b&op2=&op3=&op4=&".
					for (int i = 1; i <= 4; i++)
					{
						optionName = "op" + i.ToString();
						optionValue = query.Get(optionName);
						if (string.IsNullOrEmpty(optionValue)) optionValue = "";
						uriToOpen += optionName + "=" + Uri.EscapeDataString(optionValue) + "&";
					}

					Uri baseUri = new Uri(Settings.Default.LoginCredentials.ClientInfo.BaseURL, UriKind.Absolute);
					Uri targetUri;
					// The built address must parse as absolute and stay under the base URL, or the
					// page is not opened.
					if (!Uri.TryCreate(uriToOpen, UriKind.Absolute, out targetUri) || !IsWithinBaseUrl(targetUri, baseUri)) return false;

					System.Diagnostics.Process process = new System.Diagnostics.Process();
					System.Diagnostics.ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo();
					// Shell execution hands the URL to its registered handler, normally the
					// default browser.
					processStartInfo.UseShellExecute = true;
					processStartInfo.FileName = targetUri.AbsoluteUri;
					process.StartInfo = processStartInfo;
					process.Start();

					terminateAfterCommandLine = true;
				}
				else
				{
					try
					{
						IntPtr hwnd = FindWindow(null, "solsarixLocalHidden");
						// With no running instance nothing is forwarded and true is returned, so
						// this process continues its own startup.
						if (hwnd.ToInt32() != 0)
						{
							uint PID = 0;
							GetWindowThreadProcessId(hwnd, out PID);
							using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\solsarix\Local\Pids"))
							{
								// The port was written by the running instance's
								// SetupLocalDetection under its process id.
								int port = (int)key.GetValue(PID.ToString());
								// Only "call" does any work; any other path still ends this
								// process afterwards.
								switch (_uri.AbsolutePath)
								{
									case "call":
										var query = System.Web.HttpUtility.ParseQueryString(_uri.Query);
										string phoneNumber = query.Get("pn");
										if (!string.IsNullOrEmpty(phoneNumber))
										{
											// A new client is made per request on the found
											// instance's port and disposed once the call returns.
											using (var client = new AddinService.AddinServiceClient(new NetTcpBinding("nettcp"), new EndpointAddress(string.Format("net.tcp://localhost:{0}/AddinService", port))))
												client.InitiatePhoneCall(phoneNumber);
										}
										break;
								}
							}
							terminateAfterCommandLine = true;
						}
					}
					catch (EndpointNotFoundException)
					{
						return false;
					}
				}
			}
			catch (Exception)
			{
				// Any other failure, such as a malformed link, no stored credentials or no
				// registry value, also reports the link as unhandled.
				return false;
			}

			return true;
		}

		private static bool IsWithinBaseUrl(Uri target, Uri baseUri)
		{
			if (target.Scheme != Uri.UriSchemeHttp && target.Scheme != Uri.UriSchemeHttps) return false;
			if (Uri.Compare(target, baseUri, UriComponents.SchemeAndServer | UriComponents.UserInfo, UriFormat.UriEscaped, StringComparison.OrdinalIgnoreCase) != 0) return false;
			return target.AbsolutePath.StartsWith(baseUri.AbsolutePath, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Tries ports from baseLocalServicesPort upward, at most 1000 attempts (21846 to 22845
		/// from the default). If every attempt fails, LocalServices stays empty and startup
		/// continues without the service.
		/// </summary>
		private static void StartServices()
		{
			if (LocalServices.Count == 0)        // In case this function is called multiple times...
			{
				bool servicesRunning = false;
				int triedCount = 0;
				do
				{
					ServiceHost AddinServiceHost = null;
					try
					{
						AddinServiceHost = new ServiceHost(typeof(Services.AddinService), new Uri[] { new Uri(string.Format("net.tcp://localhost:{0}/AddinService", baseLocalServicesPort)) });
						AddinServiceHost.AddServiceEndpoint(typeof(IAddinService), new NetTcpBinding("nettcp"), string.Format("net.tcp://localhost:{0}/AddinService", baseLocalServicesPort));
						AddinServiceHost.Open();
						servicesRunning = true;
						LocalServices.Add(AddinServiceHost);
					}
					catch (Exception e)
					{
						log.Error(string.Format("Unable to use port {0}", baseLocalServicesPort), e);
						// A host that failed to open is aborted rather than closed before the next
						// port is tried.
						if (AddinServiceHost != null) AddinServiceHost.Abort();
						baseLocalServicesPort++;
						triedCount++;
					}
				} while (!servicesRunning && triedCount < 1000);
			}
		}

		private static void StopServices()
		{
			foreach (ServiceHost host in LocalServices) host.Close();
		}

		/// <summary>
		/// Removes the tray icon, stops the provider, closes the hosts, deletes the registry entry
		/// and saves settings, in that order. An exception in one step is logged and the remaining
		/// steps are skipped.
		/// </summary>
		private static void Application_ApplicationExit(object sender, EventArgs e)
		{
			try
			{
				NotificationIcon.Dispose();
				CleanupPhone();
				StopServices();
				CleanupLocalDetection();
				Settings.Default.Save();
			}
			catch (Exception ex)
			{
				log.Error("Trying to close solsarix Local.", ex);
			}
		}

		private static void InitialFormSetup()
		{
			options = new Options();
			// Gives the web-service helper the Options form's modal SSO login, used when a call
			// needs the user to sign in.
			Addin.Common.Utils.WebServiceHelper.SSOLogin = options.SSOLoginModal;

			IntPtr junk = options.Handle;				// Forces creation of the window handle so Invoke can be used from other threads.

			// Incoming calls reach the UI thread through this delegate.
			DisplayPhonePopup = new DisplayPhonePopupCallback(ShowScreenPop);
		}

		/// <summary>
		/// Searches candidates and contacts whose contact data contains the caller's number and
		/// shows a pop-up listing up to five per type, newest note first. A failed search shows a
		/// warning bubble; an exception shows an error bubble.
		/// </summary>
		private static void ShowScreenPop(CallInfo call)
		{
			CallPopup newScreenPop = null;
			try
			{
				LoginCredentials creds = Settings.Default.LoginCredentials;

				string serviceURL = "QuickSearch/[CurrentEntityID]/";
				Microsoft.Http.HttpMethod method = Microsoft.Http.HttpMethod.GET;
				Microsoft.Http.HttpQueryString query = new Microsoft.Http.HttpQueryString();
				query.Add("AboutTypes", "Candidate,Contact");
				query.Add("SearchExp", string.Format("(contact contains {0})", call.PhoneNumber));

				// The dictionary maps the "[CurrentEntityID]" placeholder in serviceURL to the
				// current entity id.
				var response = Addin.Common.Utils.WebServiceHelper.CallService(creds, serviceURL, method, query, null, new Dictionary<string, string>() { { "[CurrentEntityID]", Settings.Default.LoginCredentials.EntityID.ToString() } });

				// The service reply is XML; a root named "ErrorResponse" marks a failed search.
				if (response.Name != "ErrorResponse")
				{
					newScreenPop = new CallPopup();
					IntPtr handle = newScreenPop.Handle;                        // SNEAKY! get the handle to the object. 
					// Closing a pop-up removes it from currentPopups, which frees its slot in the
					// stack.
					newScreenPop.FormClosed += newScreenPop_FormClosed;

					lock (popupLock)
					{
						CallPopup lastPopup = currentPopups.Last != null ? currentPopups.Last.Value : null;
						if (lastPopup != null)
						{
							// A new pop-up sits 3 pixels above the last one's target point: a
							// target at (1500, 900) puts it at (1500, 897).
							newScreenPop.Location = new System.Drawing.Point(lastPopup.TargetRectangle.X, lastPopup.TargetRectangle.Y - 3);
						}
						else
						{
							// On a 1920 by 1080 virtual screen with a 300-pixel-wide pop-up the
							// first one goes to (1617, 1075).
							newScreenPop.Location = new System.Drawing.Point(
									SystemInformation.VirtualScreen.Width - newScreenPop.Width - 3,			// Bottom right corner of monitor... rightmost monitor if multiple...
									SystemInformation.VirtualScreen.Height - 5
								);
						}
						currentPopups.AddLast(newScreenPop);
					}

					// The query is evaluated in the loop below; an unknown type name makes
					// Enum.Parse throw there, and an empty note date becomes MinValue, which sorts
					// last.
					var results = from r in response.Descendants("QuickSearchResult")
								  select new
								  {
									  AboutType = (AboutTypes)Enum.Parse(typeof(AboutTypes), r.Element("AboutTypeName").Value),
									  Name = r.Element("FullName").Value,
									  ReferenceID = r.Element("ReferenceID").Value,
									  LastNote = !string.IsNullOrEmpty(r.Element("LastNoteDate").Value) ? DateTime.Parse(r.Element("LastNoteDate").Value) : DateTime.MinValue
								  };

					var groupedResults = from x in results
										 group x by x.AboutType into groupedResult
										 select groupedResult;


					foreach (var knowType in groupedResults)
					{
						var trimmedSortedResults = from x in knowType
												   orderby x.LastNote descending
												   select x;

						// Take(5) keeps the five entries with the most recent notes for each type.
						newScreenPop.AboutItems.AddRange(from x in trimmedSortedResults.Take(5)
														 select new SimpleAboutItem()
														 {
															AboutType = x.AboutType,
															Name = x.Name,
															ReferenceID = x.ReferenceID
														 });
					}
					newScreenPop.PhoneNumber = call.PhoneNumber;

					// Shown modeless, so the UI thread returns to its message loop and later calls
					// can add more pop-ups.
					newScreenPop.Show();

					return;
				}

				// The first "Message" element of the error reply is logged.
				log.Error(response.Descendants("Message").First().Value);
				ShowNotificationBubble(ToolTipIcon.Warning, "solsarix Local was unable to retrieve information about the incoming phone call.");
			}
			catch (Exception e)
			{
				log.Error(e);
				// A pop-up that was never shown leaves the stacking list.
				if (newScreenPop != null) { lock (popupLock) currentPopups.Remove(newScreenPop); newScreenPop.Dispose(); }
				ShowNotificationBubble(ToolTipIcon.Error, "solsarix Local encountered an unexpected error while retrieving phone call data.");
			}
		}

		/// <summary>
		/// Runs when a pop-up closes, taking the same lock as ShowScreenPop.
		/// </summary>
		static void newScreenPop_FormClosed(object sender, FormClosedEventArgs e)
		{
			lock (popupLock)
			{
				currentPopups.Remove(sender as CallPopup);
			}
		}

		/// <summary>
		/// Builds the tray icon and its context menu; "-" entries are separators.
		/// </summary>
		private static void SetupNotificationIcon()
		{
			NotificationIcon = new NotifyIcon();
			NotificationIcon.Icon = Addin.Common.Properties.Resources.solsarix_bordered_e;
			NotificationIcon.Text = "solsarix Local";
			NotificationIcon.Visible = true;
			NotificationIcon.DoubleClick += NotificationIcon_DoubleClick;

			ContextMenu NotifyContextMenu = new ContextMenu();

			MenuItem itemOptions = new MenuItem("&Options");
			itemOptions.Click += itemOptions_Click;
			NotifyContextMenu.MenuItems.Add(itemOptions);

			MenuItem itemLog = new MenuItem("View &Log");
			itemLog.Click += itemLog_Click;
			NotifyContextMenu.MenuItems.Add(itemLog);

			NotifyContextMenu.MenuItems.Add("-");

			MenuItem itemHelp = new MenuItem("View &Help");
			itemHelp.Click += itemHelp_Click;
			NotifyContextMenu.MenuItems.Add(itemHelp);

			MenuItem itemAbout = new MenuItem("&About solsarix Local");
			itemAbout.Click += itemAbout_Click;
			NotifyContextMenu.MenuItems.Add(itemAbout);

			MenuItem itemCheckForUpdates = new MenuItem("Check For &Updates");
			itemCheckForUpdates.Click += itemCheckForUpdates_Click;
			NotifyContextMenu.MenuItems.Add(itemCheckForUpdates);

			NotifyContextMenu.MenuItems.Add("-");

			MenuItem itemExit = new MenuItem("&Exit");
			itemExit.Click += itemExit_Click;
			NotifyContextMenu.MenuItems.Add(itemExit);

			NotificationIcon.ContextMenu = NotifyContextMenu;
		}

		private static void NotificationIcon_DoubleClick(object sender, EventArgs e)
		{
			options.Show();
		}

		private static void itemOptions_Click(object sender, EventArgs e)
		{
			options.Show();
		}

		private static void itemLog_Click(object sender, EventArgs e)
		{
			// Opens the log file under the user's local application data folder.
			string logFile = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), @"solsarix\solsarix Add-in Suite\Log.txt");

			using (LogViewer logViewer = new LogViewer(logFile))
			{
				logViewer.ShowDialog();
			}
		}

		private static void itemHelp_Click(object sender, EventArgs e)
		{
			Help.ShowHelp(null, "help.chm");
		}

		private static void itemAbout_Click(object sender, EventArgs e)
		{
			// A missing title or description attribute becomes an empty string.
			string assemblyTitle = typeof(Program).Assembly.GetCustomAttribute<System.Reflection.AssemblyTitleAttribute>() == null ? string.Empty : typeof(Program).Assembly.GetCustomAttribute<System.Reflection.AssemblyTitleAttribute>().Title ?? string.Empty;
			string assemblyDescription = typeof(Program).Assembly.GetCustomAttribute<System.Reflection.AssemblyDescriptionAttribute>() == null ? string.Empty : typeof(Program).Assembly.GetCustomAttribute<System.Reflection.AssemblyDescriptionAttribute>().Description ?? string.Empty;
			string assemblyVersion = typeof(Program).Assembly.GetName().Version.ToString();

			using (Addin.Common.Forms.About aboutWindow = new Addin.Common.Forms.About(assemblyTitle, assemblyDescription, assemblyVersion))
			{
				aboutWindow.ShowDialog();
			}
		}

		private static void itemCheckForUpdates_Click(object sender, EventArgs e)
		{
			// The updater is looked for next to this assembly; nothing happens if it is not there.
			string updateAppLocation = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "solsarix.Addin.Update.exe");
			if (File.Exists(updateAppLocation))
			{
				System.Diagnostics.Process.Start(updateAppLocation);
			}
		}

		private static void itemExit_Click(object sender, EventArgs e)
		{
			// Application.Exit raises ApplicationExit, which runs the cleanup in
			// Application_ApplicationExit.
			if (ShowMessageBox("Are you sure you want to exit solsarix Local? The solsarix Add-in Suite requires solsarix Local to be running.",
				MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes) Application.Exit();
		}

		/// <summary>
		/// Loads the user's phone settings and replaces the provider. With reload false this
		/// happens only when no provider exists; with true it always happens, if credentials are
		/// valid.
		/// </summary>
		public static void UpdatePhoneSettings(bool reload)
		{
			try
			{
				if (Settings.Default.LoginCredentials.IsValid() && (phoneProvider == null || reload))
				{
					var response = Addin.Common.Utils.WebServiceHelper.CallService(Settings.Default.LoginCredentials, "Recruiter/[EntityID]/[CurrentUserID]/PhoneSettings", Microsoft.Http.HttpMethod.GET, null, null, new Dictionary<string, string>() { { "[EntityID]", Settings.Default.LoginCredentials.EntityID } });
					Dictionary<string, string> phoneSettings = new Dictionary<string, string>();
					foreach (var pair in response.Element("Data").Descendants("SimpleKeyValuePair"))
					{
						// A missing Value element is stored as an empty string; a repeated key
						// throws and is logged before the old provider is released.
						phoneSettings.Add(pair.Element("Key").Value, pair.Element("Value") != null ? pair.Element("Value").Value : "");
					}

					// The old provider is released only after the settings have been read, so a
					// failed request keeps it.
					CleanupPhone();

					// The "provider" entry picks the implementation; if it is missing the
					// exception is logged and phoneProvider stays null.
					phoneProvider = new PhoneProviderFactory().CreateProvider(phoneSettings["provider"]);
					phoneProvider.Initialize(phoneSettings);

					// Only providers that can accept calls get the handler and start listening;
					// CleanupPhone undoes exactly these steps.
					if (phoneProvider.CanAccept)
					{
						phoneProvider.OnIncomingCall += phoneProvider_OnIncomingCall;
						phoneProvider.BeginListenForCall();
					}
				}
			}
			catch (Exception e)
			{
				log.Error(e);
			}
		}

		/// <summary>
		/// Unsubscribes and stops listening only when CanAccept is true, matching
		/// UpdatePhoneSettings, then disposes and clears the field.
		/// </summary>
		private static void CleanupPhone()
		{
			if (phoneProvider != null)
			{
				if (phoneProvider.CanAccept)
				{
					phoneProvider.OnIncomingCall -= phoneProvider_OnIncomingCall;
					phoneProvider.EndListenForCall();
				}
				phoneProvider.Dispose();
				phoneProvider = null;
			}
		}

		/// <summary>
		/// From another thread, Invoke blocks the caller until the pop-up has been built on the UI
		/// thread.
		/// </summary>
		private static void phoneProvider_OnIncomingCall(IPhoneProvider provider, CallInfo call)
		{
			if (!options.InvokeRequired)
				DisplayPhonePopup(call);
			else
				options.Invoke(DisplayPhonePopup, new object[] { call });
		}

		public static void InitiateCall(string phoneNumber)
		{
			try
			{
				// Loads the provider on first use; if none can be loaded, the call is dropped
				// without a message.
				if (phoneProvider == null) UpdatePhoneSettings(false);
				if (phoneProvider != null) phoneProvider.InitiateCall(phoneNumber);
			}
			catch (Exception e)
			{
				log.Error(e);
				ShowNotificationBubble(ToolTipIcon.Error, "solsarix Local was unable to create the requested phone call");
			}
		}

		internal static DialogResult ShowMessageBox(string message)
		{
			return ShowMessageBox(message, MessageBoxButtons.OK, MessageBoxIcon.None);
		}

		internal static DialogResult ShowMessageBox(string message, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show(message, "solsarix", buttons, icon);
		}

		public static void ShowNotificationBubble(ToolTipIcon icon, string message, EventHandler onclick = null)
		{
			// The bubble is a window of the calling thread: calls from other threads go to the UI thread, as incoming calls do.
			if (options != null && options.InvokeRequired) { options.Invoke((Action)(() => ShowNotificationBubble(icon, message, onclick))); return; }
			// The balloon asks to be shown for 5000 milliseconds with the application's title.
			NotificationIcon.ShowBalloonTip(5000, "solsarix Local", message, icon);
			if (onclick != null) NotificationIcon.BalloonTipClicked += onclick;
		}

		public static bool Ping()
		{
			// Returns true and does nothing else.
			return true;
		}
	}
}

/*
 * Maps a user's email address to one entry in a fixed list of client deployments, signs that user
 * in against the deployment's web service, and loads the entities the user may work with.
 * GetClientDiscoverySettings picks a ClientInfo by email domain from a static list that is built
 * on first use. Its result goes to ValidateCredentials, which stores the login in the application
 * settings and tries each internal entity ID the service reports until one accepts the
 * credentials. LoadClientEntitiesForUser then reads those stored credentials to fill the
 * ClientInfo's entity dictionary, so it depends on a successful ValidateCredentials having run
 * first. The two login methods log failures and return false rather than throwing.
 */
using solsarix.Addin.Common.DataModels;
using solsarix.Addin.Common.Utils;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace solsarix.Local.Utils {
    /// <summary>
    /// Static-only helper; its state lives in the static client list and in
    /// Properties.Settings.Default.LoginCredentials, which the methods below read and overwrite.
    /// </summary>
    internal class ClientDiscovery {
        /// <summary>
        /// Logger named "Local"; every failure path below writes to it before returning false.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("Local");
        /// <summary>
        /// Backing store for Clients; it starts empty, is filled once by the Clients getter, and is
        /// then kept for the life of the process.
        /// </summary>
        private static List<ClientInfo> ClientInfoList = new List<ClientInfo>();
        /// <summary>
        /// Lazily built table of known deployments; order matters because lookup takes the first
        /// entry whose domains match, so an earlier entry wins over a later one listing the same
        /// domain.
        /// </summary>
        private static List<ClientInfo> Clients {
            get {
                // The count check makes the fill run only on the first read; after that the list
                // is non-empty and is returned unchanged.
                if (ClientInfoList.Count == 0) {
                    // EmailDomains holds one or more domains in a single comma-separated string.
                    // Lookup compares each of them whole, ignoring case and a leading '@'.
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "QA", EmailDomains = "solsarix.example", BaseURL = "http://localhost/", WebServiceURL = "http://localhost/RestServices" });
                    // Entries share one shape: ApplicationName, a domain list, a site BaseURL and
                    // a WebServiceURL; only EmailDomains is used for matching here, and
                    // ApplicationName and WebServiceURL appear in the login failure log.
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client01", EmailDomains = "client01.example", BaseURL = "http://demo.solsarix.example/solsarixClient01", WebServiceURL = "http://demo.solsarix.example/Client01RESTServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client02", EmailDomains = "client02.example,client02b.example,client02c.example,client02d.example,client02e.example", BaseURL = "https://solsarix.client02.example", WebServiceURL = "https://solsarix.client02.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client03", EmailDomains = "client03.example", BaseURL = "http://solsarix.client03.example", WebServiceURL = "http://solsarix.client03.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client04", EmailDomains = "client04.example,client04b.example,client04c.example,client04d.example,client04e.example,client04f.example", BaseURL = "https://solsarix.client04.example", WebServiceURL = "https://solsarix.client04.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client05", EmailDomains = "client05.example,client05b.example,client05c.example,client05d.example,client05e.example", BaseURL = "https://solsarix.client05.example", WebServiceURL = "https://solsarix.client05.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client06", EmailDomains = "client06.example", BaseURL = "http://solsarix.client06.example", WebServiceURL = "http://solsarix.client06.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client07", EmailDomains = "client07.example", BaseURL = "http://solsarix.client07office.example", WebServiceURL = "http://solsarix.client07office.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client08", EmailDomains = "client08.example,client08b.example,client08c.example,client08d.example", BaseURL = "https://solsarix.client08.example", WebServiceURL = "https://solsarix.client08.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client09", EmailDomains = "client09.example", BaseURL = "https://solsarix.client09.example", WebServiceURL = "https://solsarix.client09.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client10", EmailDomains = "client10.example", BaseURL = "https://staff.client10.example", WebServiceURL = "https://staff.client10.example/Restservices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client11", EmailDomains = "client11.example,client11b.example,client11c.example", BaseURL = "https://solsarix.client11.example", WebServiceURL = "https://solsarix.client11.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client12", EmailDomains = "client12.example", BaseURL = "http://solsarix.client12.example", WebServiceURL = "http://solsarix.client12.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client13", EmailDomains = "client13.example", BaseURL = "https://solsarix.client13.example:8585", WebServiceURL = "https://solsarix.client13.example:8585/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client14", EmailDomains = "client14.example", BaseURL = "http://solsarix.client14.example", WebServiceURL = "http://solsarix.client14.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client15", EmailDomains = "client15.example,client15b.example", BaseURL = "https://solsarix.client15.example", WebServiceURL = "https://solsarix.client15.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client16", EmailDomains = "client16.example", BaseURL = "http://solsarix.client16.example/", WebServiceURL = "http://solsarix.client16.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client17", EmailDomains = "client17.example", BaseURL = "http://solsarix.client17.example", WebServiceURL = "http://solsarix.client17.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client18", EmailDomains = "client18.example,client18b.example,@client18c.example", BaseURL = "https://solsarix.client18.example", WebServiceURL = "https://solsarix.client18.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client19", EmailDomains = "client19.example", BaseURL = "https://er.client19.example", WebServiceURL = "https://er.client19.example/Restservices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client20", EmailDomains = "client20.example", BaseURL = "http://solsarix.client20.example", WebServiceURL = "http://solsarix.client20.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client21", EmailDomains = "client21.example,client21b.example", BaseURL = "https://solsarix.client21.example", WebServiceURL = "https://solsarix.client21.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client22", EmailDomains = "client22.example,client22b.example", BaseURL = "http://solsarix.client22.example/", WebServiceURL = "http://solsarix.client22.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client23", EmailDomains = "client23.example", BaseURL = "http://solsarix.client23.example", WebServiceURL = "http://solsarix.client23.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client24", EmailDomains = "client24.example,client24b.example", BaseURL = "http://solsarix.client24.example", WebServiceURL = "http://solsarix.client24.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client25", EmailDomains = "client25.example,client25b.example", BaseURL = "https://portal.client25.example", WebServiceURL = "https://portal.client25.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client26", EmailDomains = "client26.example", BaseURL = "http://solsarix.client26.example", WebServiceURL = "http://solsarix.client26.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client27", EmailDomains = "client27.example", BaseURL = "https://solsarix.client27.example", WebServiceURL = "https://solsarix.client27.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client28", EmailDomains = "client28.example", BaseURL = "http://solsarix.client28.example", WebServiceURL = "http://solsarix.client28.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client29", EmailDomains = "client29.example", BaseURL = "http://solsarix.client29.example/", WebServiceURL = "http://solsarix.client29.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client30", EmailDomains = "client30.example,client30b.example", BaseURL = "http://solsarix.client30.example", WebServiceURL = "http://solsarix.client30.example/RestServices" });
                    // This entry and Client58 share the same WebServiceURL but have different
                    // email domains and BaseURL, so discovery still tells them apart by domain.
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client31", EmailDomains = "client31.example,client31b.example", BaseURL = "https://jscms.shared-host.example", WebServiceURL = "http://203.0.113.12/solsarixSharedRestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client32", EmailDomains = "client32.example,client32b.example,client32c.example,client32d.example,client32e.example", BaseURL = "https://ats.client32.example", WebServiceURL = "https://ats.client32.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client33", EmailDomains = "client33.example", BaseURL = "http://portal.client33.example", WebServiceURL = "http://portal.client33.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client34", EmailDomains = "client34.example", BaseURL = "http://solsarix.client34.example/", WebServiceURL = "http://solsarix.client34.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client35", EmailDomains = "client35.example", BaseURL = "http://solsarix.client35.example", WebServiceURL = "http://solsarix.client35.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client36", EmailDomains = "client36.example", BaseURL = "https://solsarix.client36.example", WebServiceURL = "https://solsarix.client36.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client37", EmailDomains = "client37.example", BaseURL = "https://solsarix.client37.example", WebServiceURL = "https://solsarix.client37.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client38", EmailDomains = "client38.example", BaseURL = "https://solsarix.client38.example", WebServiceURL = "https://solsarix.client38.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client39", EmailDomains = "client39.example,client39b.example,client39c.example", BaseURL = "http://solsarix.client39.example", WebServiceURL = "http://solsarix.client39.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client40", EmailDomains = "client40.example", BaseURL = "http://workforce.client40.example", WebServiceURL = "https://workforce.client40.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client41", EmailDomains = "client41.example,client41b.example,client41c.example", BaseURL = "https://mp.client41.example", WebServiceURL = "https://mp.client41.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client41", EmailDomains = "client42.example,client42b.example", BaseURL = "https://tp.client41.example", WebServiceURL = "https://tp.client41.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client43", EmailDomains = "client43.example", BaseURL = "https://erp.client43.example", WebServiceURL = "https://erp.client43.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client44", EmailDomains = "client44.example", BaseURL = "http://solsarix.client44.example", WebServiceURL = "http://solsarix.client44.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client45", EmailDomains = "client45.example", BaseURL = "https://solsarix.client45.example", WebServiceURL = "https://solsarix.client45.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client46", EmailDomains = "client46.example", BaseURL = "https://solsarix.client46.example", WebServiceURL = "https://solsarix.client46.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client47", EmailDomains = "client47.example", BaseURL = "http://solsarix.client47.example", WebServiceURL = "http://solsarix.client47.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client48", EmailDomains = "client48.example", BaseURL = "http://solsarix.client48.example", WebServiceURL = "http://solsarix.client48.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client49", EmailDomains = "client49.example", BaseURL = "http://solsarix.client49.example", WebServiceURL = "http://solsarix.client49.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client50", EmailDomains = "client50.example", BaseURL = "https://solsarix.client50.example", WebServiceURL = "https://solsarix.client50.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client51", EmailDomains = "client51.example", BaseURL = "https://solsarix.client51.example", WebServiceURL = "https://solsarix.client51.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client52", EmailDomains = "client52.example", BaseURL = "https://solsarix.client52.example", WebServiceURL = "https://solsarix.client52.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client53", EmailDomains = "client53.example", BaseURL = "http://solsarix.client53.example", WebServiceURL = "http://solsarix.client53.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client54", EmailDomains = "client54.example,client54b.example,client54c.example", BaseURL = "http://solsarix.client54.example", WebServiceURL = "http://solsarix.client54.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client55", EmailDomains = "client55.example", BaseURL = "http://solsarix.client55.example", WebServiceURL = "http://solsarix.client55.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client56", EmailDomains = "client56.example", BaseURL = "http://solsarix.client56.example", WebServiceURL = "http://solsarix.client56.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client57", EmailDomains = "client57.example", BaseURL = " http://portal.client57.example", WebServiceURL = " http://portal.client57.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client58", EmailDomains = "client58.example,client58b.example", BaseURL = "https://wbcms.shared-host.example", WebServiceURL = "http://203.0.113.12/solsarixSharedRestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client59", EmailDomains = "client59.example", BaseURL = "http://solsarix.client59.example", WebServiceURL = "http://solsarix.client59.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client60", EmailDomains = "client60.example", BaseURL = "https://solsarix.client60.example", WebServiceURL = "https://solsarix.client60.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client61", EmailDomains = "client61.example,client61b.example", BaseURL = "https://solsarixuk.client61.example", WebServiceURL = "https://solsarixuk.client61.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client62", EmailDomains = "client62.example,client62b.example,client62c.example,client62d.example,client62e.example,client62f.example,client62g.example,client62h.example", BaseURL = "https://solsarix.client62.example", WebServiceURL = "https://solsarix.client62.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client63", EmailDomains = "client63.example", BaseURL = "https://solsarix.Client63.example", WebServiceURL = "https://solsarix.Client63.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client64", EmailDomains = "client64.example", BaseURL = "https://solsarix.client64.example", WebServiceURL = "https://solsarix.client64.example/RestServices" });
                    ClientInfoList.Add(new ClientInfo { ApplicationName = "Client65", EmailDomains = "client65.example,client65b.example,client65c.example", BaseURL = "https://solsarix.client65.example", WebServiceURL = "https://solsarix.client65.example/RestServices" });
                };
                // Returns the shared list itself, in the order the entries were added, which is
                // the order lookup scans.
                return ClientInfoList;
            }
        }

        public static ClientInfo GetClientDiscoverySettings(string emailaddress) {
            // Domains are compared whole, so "mail.client01.example" does not match
            // "client01.example"; a subdomain needs its own entry in the list.
            return emailaddress.Contains('@') ? Clients.FirstOrDefault(c => c.EmailDomains.Split(',').Any(d => d.TrimStart('@').Equals(emailaddress.Split('@')[1], StringComparison.OrdinalIgnoreCase))) : null;
        }

        /// <summary>
        /// Signs in with the given client and credentials and returns true as soon as the service
        /// accepts them for some internal entity. On success, the settings keep the credentials
        /// with the accepted EntityID. On every failure path they are replaced by a new, empty
        /// LoginCredentials, so a half-set login is not left behind.
        /// </summary>
        public static bool ValidateCredentials(ClientInfo clientinfo, string email, string password) {
            try {
                // The credentials go into settings before any call, because both service calls
                // below are passed this settings object and the loop changes its EntityID in
                // place. The email is trimmed, and the password is stored in the form
                // SecurityHelper.EncryptPassword returns.
                Properties.Settings.Default.LoginCredentials = new LoginCredentials { UserName = email.Trim(), EncryptedPassword = SecurityHelper.EncryptPassword(password), ClientInfo = clientinfo };
                // Asks the service for the internal entity IDs; failure is signalled by a root
                // element named ErrorResponse rather than by an exception.
                var result = WebServiceHelper.CallService(Properties.Settings.Default.LoginCredentials, "Lookup/InternalEntityIDs");
                if (result.Name != "ErrorResponse") {
                    // Entities are tried in the order the service lists them; the first one that
                    // validates wins and the rest are not tried. Example: for IDs "3" and "7"
                    // where only "7" validates, EntityID is set to "3" and rejected, then set to
                    // "7" and accepted, and true is returned with "7" left in settings.
                    foreach (var ent in result.Element("Data").Descendants("string")) {
                        Properties.Settings.Default.LoginCredentials.EntityID = ent.Value;
                        if (WebServiceHelper.ValidateCredentials(Properties.Settings.Default.LoginCredentials)) {
                            return true;
                        }
                    }
                    // Reached when no entity validates, including when the Data element lists
                    // none. The log uses the email as it was passed in, before trimming.
                    log.Error(string.Format("Login failed for {0} at {1} ({2})", email, clientinfo.WebServiceURL, clientinfo.ApplicationName));
                    Properties.Settings.Default.LoginCredentials = new LoginCredentials();
                    return false;

                }
                else {
                    // An error response carries its text in Data/Message; if either element is
                    // absent, the resulting NullReferenceException is caught below and the
                    // settings are reset there instead.
                    log.Error("Internal entities unavailable: " + result.Element("Data").Element("Message").Value);
                    Properties.Settings.Default.LoginCredentials = new LoginCredentials();
                    return false;
                }
            } catch (Exception ex) {
                // Any exception ends in the same reset and false result, whether it comes from a
                // null email, from encryption, from the service call or from a missing XML
                // element.
                log.Error(ex);
                Properties.Settings.Default.LoginCredentials = new LoginCredentials();
                return false;
            }
        }

        /// <summary>
        /// Fills the stored ClientInfo's AvailableInternalEntities from the service, keyed by each
        /// pair's Key. It relies on the credentials that a successful ValidateCredentials left in
        /// settings. If the stored ClientInfo is null, the exception this raises is caught and
        /// reported as false.
        /// </summary>
        public static bool LoadClientEntitiesForUser() {
            try {
                // The bracketed token is sent as part of the path exactly as written; this method
                // does not replace it.
                var result = WebServiceHelper.CallService(Properties.Settings.Default.LoginCredentials, "Lookup/InternalEntities/[CurrentUserID]");

                if (result.Name != "ErrorResponse") {
                    // Reusing an existing dictionary keeps the same instance for anything already
                    // holding it, while Clear drops pairs from an earlier load so only this
                    // response's pairs remain.
                    if(Properties.Settings.Default.LoginCredentials.ClientInfo.AvailableInternalEntities == null)
                        Properties.Settings.Default.LoginCredentials.ClientInfo.AvailableInternalEntities = new Dictionary<string, string>();
                    else
                        Properties.Settings.Default.LoginCredentials.ClientInfo.AvailableInternalEntities.Clear();

                    // Dictionary.Add throws on a repeated key, so a response that lists one key
                    // twice lands in the catch and returns false, leaving the dictionary only
                    // partly filled.
                    foreach (var ent in result.Element("Data").Descendants("SimpleKeyValuePair")) {
                        Properties.Settings.Default.LoginCredentials.ClientInfo.AvailableInternalEntities.Add(ent.Element("Key").Value, ent.Element("Value").Value);
                    }
                    // True even when the response holds no pairs; the dictionary is then empty but
                    // not null.
                    return true;
                }
                else {
                    // On an error response the dictionary is left untouched, so pairs from an
                    // earlier successful load remain in place.
                    log.Error("Internal entities unavailable: " + result.Element("Data").Element("Message").Value);
                    return false;
                }
            } catch (Exception ex) {
                // Unlike ValidateCredentials, a failure here does not reset the stored
                // credentials.
                log.Error(ex);
                return false;
            }
        }
    }
}

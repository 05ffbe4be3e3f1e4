using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml;
using System.Xml.Linq;
using solsarix.Addin.Common.DataModels;
using Microsoft.Http;
using Microsoft.Http.Headers;
using log4net;
using System.IO;
using Microsoft.Http.Extensions;
using Cookie = Microsoft.Http.Headers.Cookie;

namespace solsarix.Addin.Common.Utils
{
    /// <summary>
    /// Helper class for calling our solsarix recruiter dashboard webservice.
    /// </summary>
    public class WebServiceHelper
    {
        /// <summary>
        /// Get InternalEntityIDs
        /// </summary>
        public const string GetInternalEntityIDs = "Lookup/InternalEntityIDs";

        /// <summary>
        /// Get InternalEntities for Recruiter
        /// </summary>
        public const string GetInternalEntities = "Lookup/InternalEntities/[CurrentUserID]";

        /// <summary>
        /// Get SSO Combo for logging in
        /// </summary>
        public const string GetSSOProviders = "SSOProviders";

        /// <summary>
        /// GetUserInfo
        /// </summary>
        public const string GetUserInfo = "GetUserInfo";

        /// <summary>
        /// SwitchEntity
        /// </summary>
        public const string SwitchEntity = "SwitchEntity";

        /// <summary>
        /// Get All Emails for an Entity
        /// </summary>
        public const string GetEmails = "Emails/[EntityID]";

        /// <summary>
        /// Get One Email for an Entity
        /// </summary>
        public const string GetEmail = "User/[EntityID]/[Email]";

        /// <summary>
        /// Upload a temporary file to the server.
        /// </summary>
        public const string UploadTempFile = "Attachment/Do/UploadFile";

        /// <summary>
        /// Get Attachment from entity id and attachment id.
        /// </summary>
        public const string GetAttachment = "Attachment/[AttachmentID]";

        /// <summary>
        /// Upload an attachment to an entity refid.
        /// </summary>
        public const string UploadAttachment = "Attachment/Do/UploadAttachment";

        /// <summary>
        /// GetOfficeSnippets
        /// </summary>
        public const string GetOfficeSnippets = "Snippet/Do/GetOfficeSnippets";

        /// <summary>
        /// GetPhoneSettings
        /// </summary>
        public const string GetPhoneSettings = "Recruiter/[EntityID]/[CurrentUserID]/PhoneSettings";

        /// <summary>
        /// GetNoteActions
        /// </summary>
        public const string GetNoteActions = "Note/Do/GetNoteActions_OutlookPlugin";

        /// <summary>
        /// AddNote
        /// </summary>
        public const string AddNote = "Note/Do/AddNote_OutlookPlugin";

        /// <summary>
        /// Capabilities
        /// </summary>
        public const string Capabilities = "System/Do/PluginCapabilities";

        /// <summary>
        /// The current logged in User ID.
        /// </summary>
        public static Guid CurrentUserID = Guid.Empty;

        /// <summary>
        /// Creates some XML settings to use when parsing data with LINQ.
        /// 
        /// This returns a secure xml parser - it is safe with respect to External Entity Processing
        /// (XXE) - http://cwe.mitre.org/data/definitions/611.html
        /// 
        /// A failure of an XML system to restrict references to only
        /// allowed domains could allow an attacker to:
        /// 
        /// read arbitrary files from the file system, 
        /// including application source code or configuration files
        /// 
        /// read files from file systems on remote servers, 
        /// 
        /// interact with arbitrary hosts and TCP ports
        /// 
        /// perform a denial of service attack
        /// 
        /// execute arbitrary system commands
        /// 
        /// </summary>
        /// <returns>Secure XML System</returns>
        public static XmlReaderSettings GetXmlSettings()
        {
            XmlReaderSettings ret = new XmlReaderSettings();
            // With no resolver and DTDs prohibited, a document with a DOCTYPE fails to parse and
            // no external entity is ever fetched.
            ret.XmlResolver = null;
            ret.DtdProcessing = DtdProcessing.Prohibit;
            // Characters that are invalid in XML are accepted instead of failing the parse.
            ret.CheckCharacters = false;
            ret.ValidationFlags = System.Xml.Schema.XmlSchemaValidationFlags.None;
            ret.ValidationType = ValidationType.None;
            return ret;
        }

        /// <summary>
        /// Gets an XElement from a given HttpContent. 
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static XElement GetXElement(HttpContent content)
        {
            XmlReader reader = content.ReadAsXmlReader(GetXmlSettings());
            return XElement.Load(reader);
        }
        
        /// <summary>
        /// This is set when external callers need to use SSO to log in when necessary.
        /// </summary>
        public static Func<LoginCredentials, bool> SSOLogin { get; set; }

        /// <summary>
        /// This method will call our web service at a specific URL, using a given HTTP verb, applying any
        /// querystring and/or form posted parameters, along with a filename to try (if not null) and 
        /// any variable replacements to do against route parameters (i.e., /[EntityID]/[Email] can
        /// take [EntityID] and [Email] as replaceable parameters.)
        /// 
        /// This method will always try to login, if the service call fails because you are not logged in.
        /// </summary>
        /// <param name="creds"></param>
        /// <param name="methodurl"></param>
        /// <param name="verb"></param>
        /// <param name="qs"></param>
        /// <param name="form"></param>
        /// <param name="urlvariables"></param>
        /// <returns></returns>
        public static XElement CallService(LoginCredentials creds, string methodurl, HttpMethod verb, HttpQueryString qs, HttpUrlEncodedForm form, Dictionary<string, string> urlvariables)
        {
            return CallService(creds, methodurl, verb, qs, form, string.Empty, urlvariables);
        }

        /// <summary>
        /// The shorter forms: a GET with no query string, form or URL variables unless given.
        /// </summary>
        public static XElement CallService(LoginCredentials creds, string methodurl, HttpMethod verb = HttpMethod.GET, HttpQueryString qs = null, HttpUrlEncodedForm form = null)
        {
            return CallService(creds, methodurl, verb, qs, form, null);
        }

        /// <summary>
        /// This method will call our web service at a specific URL, using a given HTTP verb, applying any
        /// querystring and/or form posted parameters, along with a filename to try (if not null) and 
        /// any variable replacements to do against route parameters (i.e., /[EntityID]/[Email] can
        /// take [EntityID] and [Email] as replaceable parameters.)
        /// 
        /// This method will always try to login, if the service call fails because you are not logged in.
        /// </summary>
        /// <param name="creds"></param>
        /// <param name="methodurl"></param>
        /// <param name="verb"></param>
        /// <param name="qs"></param>
        /// <param name="form"></param>
        /// <param name="localfilename"></param>
        /// <param name="urlvariables"></param>
        /// <param name="takeCookie"></param>
        /// <returns></returns>
        public static XElement CallService(LoginCredentials creds, string methodurl, HttpMethod verb, HttpQueryString qs, HttpUrlEncodedForm form, string localfilename, Dictionary<string, string> urlvariables, bool takeCookie = false)
        {
            // Logs user name and entity ID, never the password.
            Log.Info(string.Format("WebServiceHelper called with data:\n" +
                "Credentials Valid: {0}\nUsername:{1}, EntityID: {2}\nMethodUrl: {3}, Verb:{4}\n",
                creds.IsValid(), creds.UserName, creds.EntityID, methodurl, verb));

            if (creds.IsValid() && creds.ClientInfo != null)
            {
                Log.Info(string.Format("Client info:\nBase URL: {0}\nWeb Service URL: {1}\n", creds.ClientInfo.BaseURL, creds.ClientInfo.WebServiceURL));
            }

            HttpResponseMessage response = CallServiceMethod(creds, methodurl, verb, qs, form, localfilename, urlvariables);
            XElement result = null;
            // Only a 200 body is parsed. The parsed result is kept so the success path below
            // doesn't parse the content again.
            if (response.StatusCode == HttpStatusCode.OK)
                result = GetXElement(response.Content);

            // An expired session shows up either as HTTP 401 or as a 200 whose Data/Message is
            // "1|Unauthorized". Either one triggers a single sign-in and a single retry.
            if ((result != null && result.Element("Data")?.Element("Message")?.Value == "1|Unauthorized" ) || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                // SSO is used only when the credentials carry SSOInfo and an SSOLogin handler is
                // set. Otherwise the password login runs.
                if (creds.SSOInfo != null && SSOLogin != null)
                {
                    if(!SSOLogin(creds))
                    {
                        throw new Exception(string.Format("Unable to proceed with call - reauthentication using SSO failed for provider {0} ({1})",
                            creds.SSOInfo.ProviderName, creds.SSOInfo.ProviderID));
                    }
                }
                else
                {
                    HttpResponseMessage loginResponse = TryLogin(creds);
                    XElement loginResult = GetXElement(loginResponse.Content);
                    // A failed login returns an ErrorResponse root. On success Data/Message holds
                    // '|'-separated fields, and the second one is the user's GUID.
                    if (loginResult.Name == "ErrorResponse")
                    {
                        throw new Exception("Invalid solsarix login credentials. - " + loginResult.Element("Data").Element("Message").Value);
                    }
                    // With AllowedCookieNames null or empty, every Set-Cookie from the login is
                    // kept. Otherwise only headers that contain one of the allowed names are kept.
                    if (AllowedCookieNames != null && AllowedCookieNames.Length > 0)
                    {
                        var cookies = loginResponse.Headers.SetCookie;
                        var allowedCookies = new HeaderValues<Cookie>();
                        foreach (var cookie in cookies)
                        {
                            if (AllowedCookieNames.Any(cookie.ContainsKey))
                            {
                                allowedCookies.Add(cookie);
                            }
                        }
                        Cookies = allowedCookies;
                    }
                    else
                    {
                        Cookies = loginResponse.Headers.SetCookie;
                    }
                    // Split('|')[1] takes the second field; a message without '|' throws here.
                    CurrentUserID = new Guid(loginResult.Element("Data").Element("Message").Value.Split('|')[1]);
                }

                // Cleared so the retried response is parsed instead of the unauthorized body.
                result = null;
                response.Dispose();
                response = CallServiceMethod(creds, methodurl, verb, qs, form, localfilename, urlvariables);

            }

            if (response.StatusCode == HttpStatusCode.OK)
            {
                if (result == null) result = GetXElement(response.Content);

                // XHR Login Uses this value
                if (takeCookie && response.Headers.SetCookie != null && response.Headers.SetCookie.Any())
                {
                    // Replaces the stored session only when the caller asks and the response
                    // actually set cookies.
                    Cookies = response.Headers.SetCookie;
                }
                return result;
            }

            // Any non-200 left after the retry ends in an exception naming the method URL and
            // status.
            throw new Exception("Call to " + methodurl + " resulted in HTTP Status: " + response.StatusCode.ToString());
        }

        /// <summary>
        /// Builds and sends one request. GET sends only the query string, and POST sends only the
        /// form, or a multipart form when a file is given. Other verbs throw.
        /// </summary>
        private static HttpResponseMessage CallServiceMethod(LoginCredentials creds, string methodurl, HttpMethod verb, HttpQueryString queryString, HttpUrlEncodedForm formFields, string localfilename, Dictionary<string, string> callerUrlVariables)
        {
            if (creds == null) throw new ArgumentNullException("creds");
            if (creds.ClientInfo == null) throw new ArgumentNullException("creds.ClientInfo");
            if (methodurl == null) throw new ArgumentNullException("methodurl");

            // A new client is made for every call, so the stored Cookies are the only session
            // state carried between calls.
            HttpClient client = new HttpClient(creds.ClientInfo.WebServiceURL);

            HttpResponseMessage response;
            HttpMultipartMimeForm mimeform = new HttpMultipartMimeForm();

            HttpQueryString qs = new HttpQueryString();
            if (queryString != null) queryString.ToList().ForEach(x => qs.Add(x));
            
            HttpUrlEncodedForm form = new HttpUrlEncodedForm();
            if (formFields != null) formFields.ToList().ForEach(x => form.Add(x));

            // Copied into a new dictionary so the [CurrentUserID] entry added below stays out of
            // the caller's dictionary.
            var urlvariables = new Dictionary<string, string>();
            if (callerUrlVariables != null) callerUrlVariables.ToList().ForEach(x => urlvariables.Add(x.Key, x.Value));
            // Defaults to the signed-in user's ID. Before any login this is Guid.Empty,
            // "00000000-0000-0000-0000-000000000000".
            if (!urlvariables.ContainsKey("[CurrentUserID]")) urlvariables.Add("[CurrentUserID]", CurrentUserID.ToString());


            if (Cookies != null)
            {
                client.DefaultHeaders.Cookie = Cookies;
            }
            // A form field whose whole value is "[CurrentUserID]" gets the same substitution.
            foreach (var f in form)
                if (f.Value == "[CurrentUserID]")
                    f.Value = CurrentUserID.ToString();

            // The file part comes first, named "File" with the file's own name, and the form
            // fields follow it in the multipart body.
            if (!string.IsNullOrEmpty(localfilename))
            {
                FileInfo fi = new FileInfo(localfilename);
                mimeform.Add("File", fi.Name, HttpContent.Create(fi, "application/octet-stream"));
                foreach (var f in form)
                    mimeform.Add(f.Name, f.Value);
            }

            // do variable replacements on the method URL.
            if (urlvariables != null)
            {
                // Plain text replacement with no encoding.
                // "Recruiter/[EntityID]/[CurrentUserID]/PhoneSettings" with [EntityID] = "7"
                // becomes "Recruiter/7/<user guid>/PhoneSettings". A placeholder with no entry
                // stays in the URL.
                foreach (var kvp in urlvariables)
                {
                    methodurl = methodurl.Replace(kvp.Key, kvp.Value);
                }
            }

            // Joined with a single slash, so method URLs must not start with "/".
            methodurl = client.BaseAddress.ToString() + "/" + methodurl;

            switch (verb)
            {
                case HttpMethod.GET:
                    response = client.Get(new Uri(methodurl, UriKind.Absolute), qs);
                    break;
                case HttpMethod.POST:
                    if (string.IsNullOrEmpty(localfilename))
                        response = client.Post(methodurl, form.CreateHttpContent());
                    else
                        response = client.Post(methodurl, mimeform.CreateHttpContent());
                    break;
                default:
                    throw new Exception("Unsupported HTTP verb: " + verb.ToString());
            }
            return response;
        }

        /// <summary>
        /// Validates that a given credential set connected to our awesome Web Service.
        /// 
        /// This will return true/false depending on whether or not validation passes.
        /// </summary>
        /// <param name="creds"></param>
        /// <returns></returns>
        public static bool ValidateCredentials(LoginCredentials creds)
        {
            // Any failure, network errors included, reads as false. Neither cookies nor the user
            // ID are stored.
            try
            {
                HttpResponseMessage response = TryLogin(creds);
                XElement result = GetXElement(response.Content);
                return (result.Name != "ErrorResponse");
            }
            catch
            {
                return false;
            }
        }


        public static bool IsServiceAvailable(string url)
        {
            if (string.IsNullOrEmpty(url))
                return false;

            try
            {
                using (HttpClient client = new HttpClient(url))
                {
                    using (HttpResponseMessage response = client.Get())
                    {
                        // A 403 still counts as available, because the server answered.
                        return (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.Forbidden);
                    }
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Session cookies shared by every call in the process, whichever credentials are used.
        /// They are set by password login, SetSSOLogin and calls made with takeCookie.
        /// </summary>
        private static HeaderValues<Cookie> Cookies = null;

        /// <summary>
        /// Tries a login to the Solsarix WebService.
        /// </summary>
        /// <param name="creds"></param>
        private static HttpResponseMessage TryLogin(LoginCredentials creds)
        {
            // Posts UserName, the decrypted Password and EntityID to "/Authenticate" without the
            // stored cookies. The status isn't checked; callers read the body.
            HttpClient helperclient = new HttpClient(creds.ClientInfo.WebServiceURL);

            return helperclient.Post(creds.ClientInfo.WebServiceURL + "/Authenticate",
                new HttpUrlEncodedForm(new Dictionary<string, string>() {
                { "UserName", creds.UserName },
                { "Password",  SecurityHelper.DecryptPassword(creds.EncryptedPassword) },
                { "EntityID", creds.EntityID }}).CreateHttpContent());
        }

        /// <summary>
        /// This will switch the current user's entity ID to the one in the passed credentials.
        /// </summary>
        /// <param name="creds"></param>
        /// <returns></returns>
        public static bool SwitchUserEntity(LoginCredentials creds)
        {
            HttpUrlEncodedForm form = new HttpUrlEncodedForm(new Dictionary<string, string>() { 
                {"EntityID", creds.EntityID } });

            // takeCookie is true so cookies set by the switch replace the stored session.
            XElement ele = CallService(creds, SwitchEntity, HttpMethod.POST, null, form, string.Empty, null, true);
            return (ele.Name != "ErrorResponse");
        }

        /// <summary>
        /// Sets login credentials for SSO (the auth cookie previously returned from Passport/WS.)
        /// </summary>
        /// <param name="creds"></param>
        /// <param name="authCookie"></param>
        /// <returns></returns>
        public static LoginCredentials SetSSOLogin(LoginCredentials creds, System.Net.Cookie authCookie)
        {
            // CookieContainer turns the auth cookie into a Cookie header for the service URI; Add
            // rejects a cookie whose domain doesn't fit that URI.
            CookieContainer cookies = new CookieContainer();
            Uri uri = new Uri(creds.ClientInfo.WebServiceURL);
            cookies.Add(uri, authCookie);
            HeaderValues<Cookie> cval = new HeaderValues<Cookie>();
            cval.AddString(cookies.GetCookieHeader(uri));
            Cookies = cval;
            // Runs with the new cookie. The response must contain UserID and EntityID elements.
            var result = CallService(creds, GetUserInfo, HttpMethod.POST, null, null, null);
            CurrentUserID = Guid.Parse(result.Element("UserID").Value);
            // The returned credentials carry only the client URLs and the entity ID, with no user
            // name or password.
            return new LoginCredentials()
            {
                ClientInfo = new ClientInfo()
                    { 
                        BaseURL = creds.ClientInfo.BaseURL, 
                        WebServiceURL = creds.ClientInfo.WebServiceURL }, 
                EntityID = result.Element("EntityID").Value
            };
        }

        /// <summary>
        /// Filter for Set-Cookie headers taken from password login. Null or empty keeps them all.
        /// </summary>
        public static string[] AllowedCookieNames = null;
        private readonly static ILog Log = LogManager.GetLogger("Local");
    }
}

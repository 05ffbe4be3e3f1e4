/*
 * Implements the add-in service contract on the local host. Each call becomes a request to the
 * remote web service through WebServiceHelper, using the credentials held in application settings,
 * and the XML reply is read by its root element name. Because of the single-instance service
 * behavior, one object serves every client call, so featureMemo is shared by all callers. Failures
 * are mostly logged, shown as a tray bubble through Program, and returned as null, false or
 * Guid.Empty instead of being thrown. The temporary-file uploads write a file under local
 * application data, pass it to UploadFile, and delete it afterward.
 */
using solsarix.Addin.Common.DataModels;
using solsarix.Addin.Common.Enums;
using solsarix.Addin.Common.ServiceContracts;
using solsarix.Addin.Common.Utils;
using log4net;
using Microsoft.Http;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using solsarix.Utils;

namespace solsarix.Local.Services
{
    /// <summary>
    /// Single instance mode means WCF reuses this object for every request, so any instance field
    /// acts as process-wide state.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class AddinService : IAddinService
    {
        private static readonly ILog log = LogManager.GetLogger("Local");
        /// <summary>
        /// featureMemo is shared across all calls because of the single-instance behavior;
        /// SupportsFeature passes each feature name to it as the key.
        /// </summary>
        private Memoizer featureMemo = new Memoizer();

        /// <summary>
        /// Sends the file together with the attachment metadata as a form post. It returns the new
        /// attachment's Guid, or Guid.Empty when the upload is rejected or the HTTP stage fails.
        /// </summary>
        public Guid UploadAttachment(string filepath, SimpleAttachment attachment)
        {
            XElement response;
            try
            {
                // CreatedByID is sent as the literal token [CurrentUserID] rather than a resolved
                // ID, and EntityID comes from the stored login credentials. Only
                // HttpStageProcessingException is caught here, so any other exception from the
                // call reaches the caller.
                response = solsarix.Addin.Common.Utils.WebServiceHelper.CallService(
                    Properties.Settings.Default.LoginCredentials,
                    "Attachment/Do/UploadAttachment",
                    HttpMethod.POST,
                    null,
                    new HttpUrlEncodedForm(new Dictionary<string, string>
                    {
                        { "CreatedByID", "[CurrentUserID]" },
                        { "AttachmentTypeID", attachment.TypeID.ToString() },
                        { "Name", attachment.Name },
                        { "Description", attachment.Description },
                        { "AboutTypeID", attachment.AboutTypeID.ToString() },
                        { "ReferenceID", attachment.ReferenceID.ToString() },
                        { "EntityID", Properties.Settings.Default.LoginCredentials.EntityID }
                    }),
                    filepath, null, false
                );
            }
            catch (HttpStageProcessingException ex)
            {
                log.Error(ex);
                Program.ShowNotificationBubble(System.Windows.Forms.ToolTipIcon.Error, "Your file could not be uploaded. Please notify your solsarix administrator.");
                return Guid.Empty;
            }

            // A MessageResponse root means success, and the Guid is carried as the message text.
            // If that text is not a valid Guid, the Guid constructor throws a FormatException
            // outside the try block.
            if (response.Name == "MessageResponse")
            {
                return new Guid(response.Element("Data").Element("Message").Value);
            }
            else
            {
                // Every other root is treated as an error, and its Data/Message element is read.
                // If that element is missing, this line throws a NullReferenceException.
                log.Error("Error uploading file: " + response.Element("Data").Element("Message").Value);
                Program.ShowNotificationBubble(System.Windows.Forms.ToolTipIcon.Error, "Your file could not be uploaded. Please notify your solsarix administrator.");
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Fetches one attachment by id and maps its XML fields onto a SimpleAttachment. Null is
        /// returned for three cases: a missing attachment, an error response, and any exception
        /// during the call or parsing.
        /// </summary>
        public SimpleAttachment GetAttachment(Guid attachmentid)
        {
            try
            {
                // The route placeholder [AttachmentID] is replaced using the dictionary, so a Guid
                // g requests Attachment/g.
                XElement response = solsarix.Addin.Common.Utils.WebServiceHelper.CallService(
                    Properties.Settings.Default.LoginCredentials,
                    "Attachment/[AttachmentID]",
                    HttpMethod.GET,
                    null,
                    null,
                    null, new Dictionary<string, string>
                    {
                        { "[AttachmentID]", attachmentid.ToString() }
                    }, false
                );

                // Success requires a ListResponse root with a Status of exactly "1" and at least
                // one Attachment element. Only the first Attachment element is used.
                if (response.Name == "ListResponse")
                {
                    if (response.Element("Status").Value == "1")
                    {
                        if (response.Element("Data").Elements("Attachment").Count() > 0)
                        {
                            var attachment = response.Element("Data").Element("Attachment");
                            // Every field is parsed strictly. A missing element or a bad number,
                            // date or bool throws, and the outer catch turns that into a logged
                            // null.
                            return new SimpleAttachment()
                            {
                                AttachmentID = new Guid(attachment.Element("AttachmentID").Value),
                                AboutTypeID = int.Parse(attachment.Element("AboutTypeID").Value),
                                ReferenceID = long.Parse(attachment.Element("ReferenceID").Value),
                                Name = attachment.Element("Name").Value,
                                Description = attachment.Element("Description").Value,
                                AddedOn = DateTime.Parse(attachment.Element("AddedOn").Value),
                                TypeID = int.Parse(attachment.Element("TypeID").Value),
                                TypeName = attachment.Element("TypeName").Value,
                                IsLatestVersion = bool.Parse(attachment.Element("IsLatestVersion").Value)
                            };
                        }
                        // An empty result list returns null without logging, while the error
                        // branches below log before returning null.
                        return null;
                    }
                    else
                    {
                        log.Error("Problem getting attachment - " + response.Element("Data").Element("Message").Value);
                        return null;
                    }
                }
                else
                {
                    log.Error("Problem getting attachment - " + response.Element("Data").Element("Message").Value);
                    return null;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Requests the office snippets for the current entity. It returns a list on an
        /// ArrayOfSimpleEditorSnippet root, and null otherwise.
        /// </summary>
        public List<SimpleEditorSnippet> GetSnippets()
        {
            try
            {
                var method = "Snippet/Do/GetOfficeSnippets";
                var queryString = new HttpQueryString();
                queryString.Add("entityId", Properties.Settings.Default.LoginCredentials.EntityID);
                var output = solsarix.Addin.Common.Utils.WebServiceHelper.CallService(Properties.Settings.Default.LoginCredentials,
                    method,
                    HttpMethod.GET,
                    queryString
                );

                if (output.Name == "ArrayOfSimpleEditorSnippet")
                {
                    // ThumbnailUrl is optional through the null-conditional operator, but Name and
                    // Content must be present. A missing one throws, and the catch below logs it
                    // and shows a bubble.
                    var items = output.Elements("SimpleEditorSnippet")
                        .Select(x =>
                            new SimpleEditorSnippet()
                            {
                                Name = x.Element("Name").Value,
                                ThumbnailURL = x.Element("ThumbnailUrl")?.Value,
                                Content = x.Element("Content").Value
                            })
                        .ToList();

                    log.Info(string.Format("Response from method [{0}]\nResponse Name: {1}\nResult count: {2}\n----------", method, output.Name, items.Count));
                    return items;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                Program.ShowNotificationBubble(System.Windows.Forms.ToolTipIcon.Error, "Snippet retrieving failed.");
            }
            // This line is also reached when the root name does not match, and that case neither
            // logs nor notifies.
            return null;
        }

        /// <summary>
        /// Checks run in order, and the first failure wins: first stored credentials, then
        /// reachability of the service URL, then credential validation. Each failure shows a bubble
        /// and returns false.
        /// </summary>
        public bool VerifyServiceConnectionAndLogin()
        {
            if (Properties.Settings.Default.LoginCredentials == null || Properties.Settings.Default.LoginCredentials.ClientInfo == null)
            {
                // The click handler opens Program.options so the user can correct the credentials.
                Program.ShowNotificationBubble(System.Windows.Forms.ToolTipIcon.Error, "Your solsarix credentials are invalid. Click here to update.", (sender, args) =>
                {
                    Program.options.Show();
                });
                return false;
            }
            else if (!solsarix.Addin.Common.Utils.WebServiceHelper.IsServiceAvailable(Properties.Settings.Default.LoginCredentials.ClientInfo.WebServiceURL))
            {
                log.Error("Cannot access web service at " + Properties.Settings.Default.LoginCredentials.ClientInfo.WebServiceURL);
                Program.ShowNotificationBubble(System.Windows.Forms.ToolTipIcon.Error, "solsarix Local cannot access the web service. If you need to be on a VPN, please connect and try again; otherwise, please notify your solsarix administrator.");
                return false;
            }
            else if (Properties.Settings.Default.LoginCredentials.SSOInfo == null &&
                    !solsarix.Addin.Common.Utils.WebServiceHelper.ValidateCredentials(Properties.Settings.Default.LoginCredentials))
            {
                Program.ShowNotificationBubble(System.Windows.Forms.ToolTipIcon.Error, "Your solsarix credentials are invalid. Click here to update.", (sender, args) =>
                {
                    Program.options.Show();
                });
                return false;
            }
            return true;
        }

        public bool VerifyLoginEmailIsDefaultSMTPEmail(string defaultsmtpemail)
        {
            if (Properties.Settings.Default.LoginCredentials != null && !Properties.Settings.Default.LoginCredentials.UserName.ToLower().Equals(defaultsmtpemail.ToLower()))
            {
                Program.ShowNotificationBubble(System.Windows.Forms.ToolTipIcon.Warning,
                    $"The email you are logging in with ({Properties.Settings.Default.LoginCredentials.UserName}) is different from your default SMTP email ({defaultsmtpemail}). This may cause problems when sending email from solsarix. Please contact your IT support or click here to update your login information.", (sender, args) =>
                {
                    Program.options.Show();
                });
                return false;
            }
            else if (Properties.Settings.Default.LoginCredentials == null)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Looks up the email address and returns the about type with its reference id. Null is
        /// returned when credentials are missing, on an ErrorResponse, for an unrecognized root, or
        /// on any exception.
        /// </summary>
        public SimpleAboutItem CheckEmail(string emailAddress)
        {
            if (Properties.Settings.Default.LoginCredentials != null)
            {
                try
                {
                    var email = emailAddress.ToLower();

                    var result = new SimpleAboutItem();

                    XElement response = solsarix.Addin.Common.Utils.WebServiceHelper.CallService(
                        Properties.Settings.Default.LoginCredentials,
                        "User/[EntityID]/[Email]".Replace("[Email]", email),
                        HttpMethod.GET,
                        null,
                        null,
                        null,
                        new Dictionary<string, string>
                        {
                            { "[EntityID]", Properties.Settings.Default.LoginCredentials.EntityID }
                        }
                    );
                    if (response.Name == "AboutItemResponse")
                    {
                        // An AboutItemResponse carries the type as a numeric id, which is cast to
                        // AboutTypes, plus the reference id as text.
                        result.AboutType = (AboutTypes)short.Parse(response.Element("Data").Element("AboutTypeID").Value);
                        result.ReferenceID = response.Element("Data").Element("ReferenceID").Value;
                        return result;
                    }
                    else if (response.Name == "ListResponse")
                    {
                        // In a ListResponse, a Candidate match takes priority over a Contact. Only
                        // the first element of the chosen kind is used, and if neither exists the
                        // Contact lookup throws and is caught.
                        result.AboutType = response.Element("Data").Elements("Candidate").Count() > 0 ?
                            AboutTypes.Candidate : AboutTypes.Contact;

                        result.ReferenceID = response.Element("Data").Elements("Candidate").Count() > 0 ?
                            response.Element("Data").Element("Candidate").Element("CandidateID").Value :
                            response.Element("Data").Element("Contact").Element("ContactID").Value;
                        return result;
                    }
                    else if(response.Name == "ErrorResponse")
                    {
                        log.Error(string.Format("Error syncing with database for email {0}: {1}", email, response.Element("Data").Element("Message").Value));
                        return null;
                    }
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Opener.BaseURL is filled from the client info only while it is empty. Once set, it is
        /// kept for all later calls. Filling it requires stored credentials with ClientInfo.
        /// </summary>
        public void OpenSolsarixPage(string type, string verb, string referenceid, string qs)
        {
            if (string.IsNullOrEmpty(Opener.BaseURL))
                Opener.BaseURL = Properties.Settings.Default.LoginCredentials.ClientInfo.BaseURL;
            solsarix.Addin.Common.Utils.Opener.OpenSolsarixPage(type, verb, referenceid, qs);
        }

        /// <summary>
        /// Returns null when no credentials are stored, and the stored client info otherwise.
        /// </summary>
        public ClientInfo GetCurrentClientInfo()
        {
            return Properties.Settings.Default.LoginCredentials == null ? null : Properties.Settings.Default.LoginCredentials.ClientInfo;
        }

        public LoginCredentials GetCurrentLoginInfo()
        {
            return Properties.Settings.Default.LoginCredentials == null ? null : Properties.Settings.Default.LoginCredentials;
        }

        public void ShowNotificationBubble(System.Windows.Forms.ToolTipIcon icon, string message)
        {
            Program.ShowNotificationBubble(icon, message);
        }

        public void InitiatePhoneCall(string phoneNumber)
        {
            Program.InitiateCall(phoneNumber);
        }

        /// <summary>
        /// This always answers true. A reply at all shows the host process is running and reachable
        /// over the channel.
        /// </summary>
        public bool Ping()
        {
            return true;
        }

        /// <summary>
        /// Asks the server for plugin capabilities and returns true if any descendant element's
        /// text equals the feature name exactly. Any failure falls through to the special cases
        /// below.
        /// </summary>
        public bool SupportsFeature(string featureName)
        {
            return featureMemo.Memoize(featureName, (f) =>
            {
                try
                {
                    var response = solsarix.Addin.Common.Utils.WebServiceHelper.CallService(
                        Properties.Settings.Default.LoginCredentials,
                        "System/Do/PluginCapabilities",
                        HttpMethod.GET);

                    // Descendants() covers nested elements, and Value includes the text of child
                    // elements. So a feature named in any element whose whole text equals it
                    // counts as supported.
                    return response.Descendants().Where(x => x.Value == f).Any();
                }
                catch(Exception ex) { }

                // Special Cases
                if (featureName == "AddNote")
                {
                    try
                    {
                        var response = solsarix.Addin.Common.Utils.WebServiceHelper.CallService(
                            Properties.Settings.Default.LoginCredentials,
                            "Note/Do/GetNoteActions_OutlookPlugin",
                            HttpMethod.GET);
                        return true;
                    }
                    catch(Exception ex)
                    {
                        return false;
                    }
                }
                
                return false;
            });
        }

        /// <summary>
        /// Reads the available note actions. In each pair, the element's Value becomes the key and
        /// its Key becomes the value. Null is returned on an unexpected root or an HTTP stage
        /// failure.
        /// </summary>
        public List<KeyValuePair<string, string>> GetNoteActions()
        {
            try
            {
                XElement response = solsarix.Addin.Common.Utils.WebServiceHelper.CallService(
                    Properties.Settings.Default.LoginCredentials,
                    "Note/Do/GetNoteActions_OutlookPlugin",
                    HttpMethod.GET);

                if (response.Name == "ArrayOfSimpleKeyValuePair")
                {
                    return response.Descendants("SimpleKeyValuePair")
                            .Select(skvp => new KeyValuePair<string, string>(
                                                skvp.Element("Value").Value,
                                                skvp.Element("Key").Value))
                            .ToList();
                }
                else
                {
                    log.Error("Error: Getting Note Actions - " + response.Element("Data").Element("Message").Value);
                    Program.ShowNotificationBubble(System.Windows.Forms.ToolTipIcon.Error, "Note Actions could not be retrieved. Please notify your solsarix administrator.");
                    return null;
                }
            }
            catch (HttpStageProcessingException ex)
            {
                log.Error(ex);
                Program.ShowNotificationBubble(System.Windows.Forms.ToolTipIcon.Error, "Note Actions could not be retrieved. Please notify your solsarix administrator.");
                return null;
            }
        }

        /// <summary>
        /// Strips markup from the body, posts the note, and shows the server's messages in a
        /// bubble. It returns true only when the result's Success text is exactly "true".
        /// </summary>
        public bool AddNote(string aboutTypeID, string referenceID, string noteActionID, string body)
        {
            try
            {
                // Removes all remaining html tags (<>)
                Regex tMatch = new Regex("<.+?>");
                // The lazy match removes each tag separately. Because . skips newlines, a tag that
                // spans lines stays intact until the bracket pass below. Example: "<b>Hi</b> a<b"
                // becomes "Hi a<b".
                body = tMatch.Replace(body, string.Empty);

                // Removed any unclosed brackets <> inside the matches (false positive)
                tMatch = new Regex("[<>]");
                // Continuing the example, the stray "<" is dropped, so "Hi a<b" becomes "Hi ab".
                body = tMatch.Replace(body, string.Empty);
                
                XElement response = solsarix.Addin.Common.Utils.WebServiceHelper.CallService(
                    Properties.Settings.Default.LoginCredentials,
                    "Note/Do/AddNote_OutlookPlugin",
                    HttpMethod.POST,
                    null,
                    new HttpUrlEncodedForm(new Dictionary<string, string>
                    {
                        { "NoteActionID", noteActionID },
                        { "UserID", solsarix.Addin.Common.Utils.WebServiceHelper.CurrentUserID.ToString() },
                        { "EntityID", Properties.Settings.Default.LoginCredentials.EntityID.ToString() },
                        { "AboutTypeID", aboutTypeID },
                        { "ReferenceID", referenceID },
                        { "Body", body }
                    }));

                // A CompositeNoteCallResult root carries a list of message strings and a Success
                // flag. Any other root is logged as an error, without a bubble.
                if (response.Name == "CompositeNoteCallResult")
                {
                    StringBuilder sb = new StringBuilder();
                    var messages = response.Element("Messages").Descendants("string");
                    foreach (var m in messages)
                    {
                        // Each message is followed by a space, so ["Saved","Done"] gives "Saved
                        // Done " with a trailing space.
                        sb.Append(m.Value + " ");
                    }

                    if (response.Element("Success").Value == "true")
                    {
                        ShowNotificationBubble(System.Windows.Forms.ToolTipIcon.Info, sb.ToString());
                        return true;
                    }
                    else
                    {
                        ShowNotificationBubble(System.Windows.Forms.ToolTipIcon.Error, sb.ToString());
                        return false;
                    }
                }
                else
                {
                    log.Error("Error: Adding Note - " + response.Element("Data").Element("Message").Value);
                    return false;
                }
            }
            catch (HttpStageProcessingException ex)
            {
                log.Error("Error: Adding Note - " + ex);
                return false;
            }
        }

        /// <summary>
        /// Uploads the file at filepath and returns the trimmed Data text of a MessageResponse. It
        /// returns null after logging and notifying on any exception or on any other root. Bubbles
        /// are shown before and after the upload.
        /// </summary>
        public string UploadFile(string filepath)
        {
            
            string filename = Path.GetFileName(filepath);
            XElement response;
            try
            {
                Program.ShowNotificationBubble(System.Windows.Forms.ToolTipIcon.Info, "Uploading file " + filename + ".");

                response = solsarix.Addin.Common.Utils.WebServiceHelper.CallService(
                    Properties.Settings.Default.LoginCredentials,
                    "Attachment/Do/UploadFile",
                    HttpMethod.POST,
                    null,
                    null,
                    filepath, null, false
                );
            }
            catch (Exception ex)
            {
                log.Error(ex);
                Program.ShowNotificationBubble(System.Windows.Forms.ToolTipIcon.Error, "Your file could not be uploaded. Please notify your solsarix administrator.");
                return null;
            }
             
            if (response.Name == "MessageResponse")
            {
                Program.ShowNotificationBubble(System.Windows.Forms.ToolTipIcon.Info, "Sucessfully uploaded " + filename + ".");
                // Data is read as a whole and trimmed here, while UploadAttachment reads
                // Data/Message instead.
                return response.Element("Data").Value.Trim();
            }
            else
            {
                log.Error("Error uploading file: " + response.Element("Data").Element("Message").Value);
                Program.ShowNotificationBubble(System.Windows.Forms.ToolTipIcon.Error, "Your file could not be uploaded. Please notify your solsarix administrator.");
                return null;
            }
        }

        /// <summary>
        /// Copies the source to a GUID-named file with the same extension in the Temporary folder,
        /// uploads the copy, and always deletes it afterward. For example, report.pdf becomes
        /// &lt;guid&gt;.pdf.
        /// </summary>
        public string UploadTempFile(string filepath)
        {
            // Create temporary folder if it doesn't exist
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "solsarix", "solsarix Add-in Suite", "Temporary"));

            // Get temporary file path
            string tempfilepath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "solsarix", "solsarix Add-in Suite", "Temporary"), Guid.NewGuid().ToString() + Path.GetExtension(filepath));

            // Try to copy file into temporary folder. Remember to clean up folder once done.
            try
            {
                // File.Copy throws if the source is missing. The catch then returns null, and the
                // finally still runs its existence check.
                File.Copy(filepath, tempfilepath);

                // Upload file from temporary folder
                return UploadFile(tempfilepath);
            }
            catch(Exception ex)
            {
                log.Error(ex);
                return null;
            }
            finally
            {
                // The existence check avoids acting on a copy that was never created. The upload
                // result is already fixed when the finally block runs.
                if (File.Exists(tempfilepath))
                {
                    File.Delete(tempfilepath);
                }
            }
        }

        /// <summary>
        /// Writes body to a fixed tempfile.txt in the Temporary folder, uploads it through
        /// UploadFile, and deletes it afterward.
        /// </summary>
        public string UploadTempFileBody(string body)
        {
            // Create temporary folder if it doesn't exist
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "solsarix", "solsarix Add-in Suite", "Temporary"));

            // Create temporary file, called tempfile.txt
            string tempfilename="tempfile.txt";
            string tempfilepath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                               "solsarix", "solsarix Add-in Suite", "Temporary", tempfilename);
            // The write happens outside the try, so a write failure goes to the caller, and the
            // finally below does not run for it.
            File.AppendAllText(tempfilepath, body);

            try
            {
                // Upload file from temporary folder
                return UploadFile(tempfilepath);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return null;
            }
            finally
            {
                // The delete always runs once the try is entered, whether the upload succeeded,
                // returned null, or threw.
                File.Delete(tempfilepath);

            }
        }

    }
}

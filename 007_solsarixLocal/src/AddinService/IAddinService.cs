using solsarix.Addin.Common;
using solsarix.Addin.Common.DataModels;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace solsarix.Local.AddinService
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName = "AddinService.IAddinService")]
    public interface IAddinService
    {
        /// <summary>
        /// Shows a notification bubble.
        /// </summary>
        /// <param name="icon">Icon type for notification.</param>
        /// <param name="message">Message to show.</param>
        [OperationContract(Action = "http://tempuri.org/IAddinService/ShowNotificationBubble", ReplyAction = "http://tempuri.org/IAddinService/ShowNotificationBubbleResponse")]
        void ShowNotificationBubble(ToolTipIcon icon, string message);

        [OperationContract(Action = "http://tempuri.org/IAddinService/ShowNotificationBubble", ReplyAction = "http://tempuri.org/IAddinService/ShowNotificationBubbleResponse")]
        Task ShowNotificationBubbleAsync(ToolTipIcon icon, string message);

        /// <summary>
        /// Opens the page for any particular entity to view in the user's browser. Type and refid must refer to a valid solsarix entity type.
        /// </summary>
        /// <param name="type">This should correspond to a slug within solsarix. For example "peoplegroup".</param>
        /// <param name="verb">This should be a valid action within the URL. For example "view" or "candidate".</param>
        /// <param name="referenceid">The GUID of the item within solsarix that should be viewed.</param>
        /// <param name="qs">Base-64 encoded querystring</param>
        [OperationContract(Action = "http://tempuri.org/IAddinService/OpenSolsarixPage", ReplyAction = "http://tempuri.org/IAddinService/OpenSolsarixPageResponse")]
        void OpenSolsarixPage(string type, string verb, string referenceid, string qs);

        [OperationContract(Action = "http://tempuri.org/IAddinService/OpenSolsarixPage", ReplyAction = "http://tempuri.org/IAddinService/OpenSolsarixPageResponse")]
        Task OpenSolsarixPageAsync(string type, string verb, string referenceid, string qs);
        
        [OperationContract(Action = "http://tempuri.org/IAddinService/UploadFile", ReplyAction = "http://tempuri.org/IAddinService/UploadFileResponse")]
        string UploadFile(string filePath);

        [OperationContract(Action = "http://tempuri.org/IAddinService/UploadFile", ReplyAction = "http://tempuri.org/IAddinService/UploadFileResponse")]
        Task<string> UploadFileAsync(string filePath);

        [OperationContract(Action = "http://tempuri.org/IAddinService/UploadTempFile", ReplyAction = "http://tempuri.org/IAddinService/UploadTempFileResponse")]
        string UploadTempFile(string filepath);

        [OperationContract(Action = "http://tempuri.org/IAddinService/UploadTempFile", ReplyAction = "http://tempuri.org/IAddinService/UploadTempFileResponse")]
        Task<string> UploadTempFileAsync(string filepath);

        [OperationContract(Action = "http://tempuri.org/IAddinService/UploadTempFileBody", ReplyAction = "http://tempuri.org/IAddinService/UploadTempFileBodyResponse")]
        string UploadTempFileBody(string body);

        [OperationContract(Action = "http://tempuri.org/IAddinService/UploadTempFileBody", ReplyAction = "http://tempuri.org/IAddinService/UploadTempFileBodyResponse")]
        Task<string> UploadTempFileBodyAsync(string body);

        [OperationContract(Action = "http://tempuri.org/IAddinService/UploadAttachment", ReplyAction = "http://tempuri.org/IAddinService/UploadAttachmentResponse")]
        Guid UploadAttachment(string filepath, SimpleAttachment attachment);

        [OperationContract(Action = "http://tempuri.org/IAddinService/UploadAttachment", ReplyAction = "http://tempuri.org/IAddinService/UploadAttachmentResponse")]
        Task<Guid> UploadAttachmentAsync(string filepath, SimpleAttachment attachment);

        [OperationContract(Action = "http://tempuri.org/IAddinService/GetAttachment", ReplyAction = "http://tempuri.org/IAddinService/GetAttachmentResponse")]
        SimpleAttachment GetAttachment(Guid attachmentid);

        [OperationContract(Action = "http://tempuri.org/IAddinService/GetAttachment", ReplyAction = "http://tempuri.org/IAddinService/GetAttachmentResponse")]
        Task<SimpleAttachment> GetAttachmentAsync(Guid attachmentid);

        [OperationContract(Action = "http://tempuri.org/IAddinService/VerifyServiceConnectionAndLogin", ReplyAction = "http://tempuri.org/IAddinService/VerifyServiceConnectionAndLoginResponse")]
        bool VerifyServiceConnectionAndLogin();

        [OperationContract(Action = "http://tempuri.org/IAddinService/VerifyServiceConnectionAndLogin", ReplyAction = "http://tempuri.org/IAddinService/VerifyServiceConnectionAndLoginResponse")]
        Task<bool> VerifyServiceConnectionAndLoginAsync();

        [OperationContract(Action = "http://tempuri.org/IAddinService/VerifyLoginEmailIsDefaultSMTPEmail", ReplyAction = "http://tempuri.org/IAddinService/VerifyLoginEmailIsDefaultSMTPEmailResponse")]
        bool VerifyLoginEmailIsDefaultSMTPEmail(string defaultsmtpemail);

        [OperationContract(Action = "http://tempuri.org/IAddinService/VerifyLoginEmailIsDefaultSMTPEmail", ReplyAction = "http://tempuri.org/IAddinService/VerifyLoginEmailIsDefaultSMTPEmailResponse")]
        Task<bool> VerifyLoginEmailIsDefaultSMTPEmailAsync(string defaultsmtpemail);

        [OperationContract(Action = "http://tempuri.org/IAddinService/GetCurrentClientInfo", ReplyAction = "http://tempuri.org/IAddinService/GetCurrentClientInfoResponse")]
        ClientInfo GetCurrentClientInfo();

        [OperationContract(Action = "http://tempuri.org/IAddinService/GetCurrentClientInfo", ReplyAction = "http://tempuri.org/IAddinService/GetCurrentClientInfoResponse")]
        Task<ClientInfo> GetCurrentClientInfoAsync();

        [OperationContract(Action = "http://tempuri.org/IAddinService/GetCurrentLoginInfo", ReplyAction = "http://tempuri.org/IAddinService/GetCurrentLoginInfoResponse")]
        LoginCredentials GetCurrentLoginInfo();

        [OperationContract(Action = "http://tempuri.org/IAddinService/GetCurrentLoginInfo", ReplyAction = "http://tempuri.org/IAddinService/GetCurrentLoginInfoResponse")]
        Task<LoginCredentials> GetCurrentLoginInfoAsync();

        [OperationContract(Action = "http://tempuri.org/IAddinService/GetSnippets", ReplyAction = "http://tempuri.org/IAddinService/GetSnippetsResponse")]
        SimpleEditorSnippet[] GetSnippets();

        [OperationContract(Action = "http://tempuri.org/IAddinService/GetSnippets", ReplyAction = "http://tempuri.org/IAddinService/GetSnippetsResponse")]
        Task<SimpleEditorSnippet[]> GetSnippetsAsync();

        [OperationContract(Action = "http://tempuri.org/IAddinService/CheckEmail", ReplyAction = "http://tempuri.org/IAddinService/CheckEmailResponse")]
        SimpleAboutItem CheckEmail(string emailaddress);

        [OperationContract(Action = "http://tempuri.org/IAddinService/CheckEmail", ReplyAction = "http://tempuri.org/IAddinService/CheckEmailResponse")]
        Task<SimpleAboutItem> CheckEmailAsync(string emailaddress);

        [OperationContract(Action = "http://tempuri.org/IAddinService/InitiatePhoneCall", ReplyAction = "http://tempuri.org/IAddinService/InitiatePhoneCallResponse")]
        void InitiatePhoneCall(string phoneNumber);

        [OperationContract(Action = "http://tempuri.org/IAddinService/InitiatePhoneCall", ReplyAction = "http://tempuri.org/IAddinService/InitiatePhoneCallResponse")]
        Task InitiatePhoneCallAsync(string phoneNumber);

        [OperationContract(Action = "http://tempuri.org/IAddinService/Ping", ReplyAction = "http://tempuri.org/IAddinService/PingResponse")]
        bool Ping();

        [OperationContract(Action = "http://tempuri.org/IAddinService/Ping", ReplyAction = "http://tempuri.org/IAddinService/PingResponse")]
        Task<bool> PingAsync();

        [OperationContract(Action = "http://tempuri.org/IAddinService/SupportsFeature", ReplyAction = "http://tempuri.org/IAddinService/SupportsFeatureResponse")]
        bool SupportsFeature(string featureName);

        [OperationContract(Action = "http://tempuri.org/IAddinService/SupportsFeature", ReplyAction = "http://tempuri.org/IAddinService/SupportsFeatureResponse")]
        Task<bool> SupportsFeatureAsync(string featureName);

        [OperationContract(Action = "http://tempuri.org/IAddinService/GetNoteActions", ReplyAction = "http://tempuri.org/IAddinService/GetNoteActionsResponse")]
        KeyValuePair<string, string>[] GetNoteActions();

        [OperationContract(Action = "http://tempuri.org/IAddinService/GetNoteActions", ReplyAction = "http://tempuri.org/IAddinService/GetNoteActionsResponse")]
        Task<KeyValuePair<string, string>[]> GetNoteActionsAsync();

        [OperationContract(Action = "http://tempuri.org/IAddinService/AddNote", ReplyAction = "http://tempuri.org/IAddinService/AddNoteResponse")]
        bool AddNote(string aboutTypeID, string referenceID, string noteActionID, string body);

        [OperationContract(Action = "http://tempuri.org/IAddinService/AddNote", ReplyAction = "http://tempuri.org/IAddinService/AddNoteResponse")]
        Task<bool> AddNoteAsync(string aboutTypeID, string referenceID, string noteActionID, string body);
    }
}

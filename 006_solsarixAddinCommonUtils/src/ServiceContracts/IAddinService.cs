using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Windows.Forms;
using solsarix.Addin.Common.DataModels;

namespace solsarix.Addin.Common.ServiceContracts
{
    /// <summary>
    /// The service solsarix Local offers the Office add-ins over net.tcp. Operations, parameter
    /// names and actions match the add-ins' client contract (solsarix.Local.AddinService.IAddinService).
    /// </summary>
    [ServiceContract]
    public interface IAddinService
    {
        [OperationContract(Action = "http://tempuri.org/IAddinService/ShowNotificationBubble", ReplyAction = "http://tempuri.org/IAddinService/ShowNotificationBubbleResponse")]
        void ShowNotificationBubble(ToolTipIcon icon, string message);

        [OperationContract(Action = "http://tempuri.org/IAddinService/OpenSolsarixPage", ReplyAction = "http://tempuri.org/IAddinService/OpenSolsarixPageResponse")]
        void OpenSolsarixPage(string type, string verb, string referenceid, string qs);

        [OperationContract(Action = "http://tempuri.org/IAddinService/UploadFile", ReplyAction = "http://tempuri.org/IAddinService/UploadFileResponse")]
        string UploadFile(string filePath);

        [OperationContract(Action = "http://tempuri.org/IAddinService/UploadTempFile", ReplyAction = "http://tempuri.org/IAddinService/UploadTempFileResponse")]
        string UploadTempFile(string filepath);

        [OperationContract(Action = "http://tempuri.org/IAddinService/UploadTempFileBody", ReplyAction = "http://tempuri.org/IAddinService/UploadTempFileBodyResponse")]
        string UploadTempFileBody(string body);

        [OperationContract(Action = "http://tempuri.org/IAddinService/UploadAttachment", ReplyAction = "http://tempuri.org/IAddinService/UploadAttachmentResponse")]
        Guid UploadAttachment(string filepath, SimpleAttachment attachment);

        [OperationContract(Action = "http://tempuri.org/IAddinService/GetAttachment", ReplyAction = "http://tempuri.org/IAddinService/GetAttachmentResponse")]
        SimpleAttachment GetAttachment(Guid attachmentid);

        [OperationContract(Action = "http://tempuri.org/IAddinService/VerifyServiceConnectionAndLogin", ReplyAction = "http://tempuri.org/IAddinService/VerifyServiceConnectionAndLoginResponse")]
        bool VerifyServiceConnectionAndLogin();

        [OperationContract(Action = "http://tempuri.org/IAddinService/VerifyLoginEmailIsDefaultSMTPEmail", ReplyAction = "http://tempuri.org/IAddinService/VerifyLoginEmailIsDefaultSMTPEmailResponse")]
        bool VerifyLoginEmailIsDefaultSMTPEmail(string defaultsmtpemail);

        [OperationContract(Action = "http://tempuri.org/IAddinService/GetCurrentClientInfo", ReplyAction = "http://tempuri.org/IAddinService/GetCurrentClientInfoResponse")]
        ClientInfo GetCurrentClientInfo();

        [OperationContract(Action = "http://tempuri.org/IAddinService/GetCurrentLoginInfo", ReplyAction = "http://tempuri.org/IAddinService/GetCurrentLoginInfoResponse")]
        LoginCredentials GetCurrentLoginInfo();

        /// <summary>
        /// The add-ins' proxy also sends about items and variables; the service takes none of them.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/IAddinService/GetSnippets", ReplyAction = "http://tempuri.org/IAddinService/GetSnippetsResponse")]
        List<SimpleEditorSnippet> GetSnippets();

        [OperationContract(Action = "http://tempuri.org/IAddinService/CheckEmail", ReplyAction = "http://tempuri.org/IAddinService/CheckEmailResponse")]
        SimpleAboutItem CheckEmail(string emailaddress);

        [OperationContract(Action = "http://tempuri.org/IAddinService/InitiatePhoneCall", ReplyAction = "http://tempuri.org/IAddinService/InitiatePhoneCallResponse")]
        void InitiatePhoneCall(string phoneNumber);

        [OperationContract(Action = "http://tempuri.org/IAddinService/Ping", ReplyAction = "http://tempuri.org/IAddinService/PingResponse")]
        bool Ping();

        [OperationContract(Action = "http://tempuri.org/IAddinService/SupportsFeature", ReplyAction = "http://tempuri.org/IAddinService/SupportsFeatureResponse")]
        bool SupportsFeature(string featureName);

        [OperationContract(Action = "http://tempuri.org/IAddinService/GetNoteActions", ReplyAction = "http://tempuri.org/IAddinService/GetNoteActionsResponse")]
        List<KeyValuePair<string, string>> GetNoteActions();

        [OperationContract(Action = "http://tempuri.org/IAddinService/AddNote", ReplyAction = "http://tempuri.org/IAddinService/AddNoteResponse")]
        bool AddNote(string aboutTypeID, string referenceID, string noteActionID, string body);
    }
}

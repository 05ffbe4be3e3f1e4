using solsarix.Addin.Common.DataModels;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading.Tasks;

namespace solsarix.Local.AddinService
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AddinServiceClient : System.ServiceModel.ClientBase<IAddinService>, IAddinService
    {

        public AddinServiceClient() : base()
        {
        }

        public AddinServiceClient(string endpointConfigurationName) : base(endpointConfigurationName)
        {
        }

        public AddinServiceClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {
        }

        public AddinServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {
        }

        public AddinServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }
        
        public void ShowNotificationBubble(System.Windows.Forms.ToolTipIcon icon, string message)
        {
            base.Channel.ShowNotificationBubble(icon, message);
        }

        public System.Threading.Tasks.Task ShowNotificationBubbleAsync(System.Windows.Forms.ToolTipIcon icon, string message)
        {
            return base.Channel.ShowNotificationBubbleAsync(icon, message);
        }

        public void OpenSolsarixPage(string type, string verb, string referenceid, string qs)
        {
            base.Channel.OpenSolsarixPage(type, verb, referenceid, qs);
        }
        
        public System.Threading.Tasks.Task OpenSolsarixPageAsync(string type, string verb, string referenceid, string qs)
        {
            return base.Channel.OpenSolsarixPageAsync(type, verb, referenceid, qs);
        }
        
        public string UploadFile(string filePath)
        {
            return base.Channel.UploadFile(filePath);
        }

        public System.Threading.Tasks.Task<string> UploadFileAsync(string filePath)
        {
            return base.Channel.UploadFileAsync(filePath);
        }

        public string UploadTempFile(string filepath)
        {
            return base.Channel.UploadTempFile(filepath);
        }

        public System.Threading.Tasks.Task<string> UploadTempFileAsync(string filepath)
        {
            return base.Channel.UploadTempFileAsync(filepath);
        }

        public string UploadTempFileBody(string body)
        {
            return base.Channel.UploadTempFileBody(body);
        }

        public System.Threading.Tasks.Task<string> UploadTempFileBodyAsync(string body)
        {
            return base.Channel.UploadTempFileBodyAsync(body);
        }

        public System.Guid UploadAttachment(string filepath, SimpleAttachment attachment)
        {
            return base.Channel.UploadAttachment(filepath, attachment);
        }

        public Task<Guid> UploadAttachmentAsync(string filepath, SimpleAttachment attachment)
        {
            return base.Channel.UploadAttachmentAsync(filepath, attachment);
        }

        public SimpleAttachment GetAttachment(Guid attachmentid)
        {
            return base.Channel.GetAttachment(attachmentid);
        }

        public Task<SimpleAttachment> GetAttachmentAsync(Guid attachmentid)
        {
            return base.Channel.GetAttachmentAsync(attachmentid);
        }

        public bool VerifyServiceConnectionAndLogin()
        {
            return base.Channel.VerifyServiceConnectionAndLogin();
        }
        
        public System.Threading.Tasks.Task<bool> VerifyServiceConnectionAndLoginAsync()
        {
            return base.Channel.VerifyServiceConnectionAndLoginAsync();
        }

        public bool VerifyLoginEmailIsDefaultSMTPEmail(string defaultsmtpemail)
        {
            return base.Channel.VerifyLoginEmailIsDefaultSMTPEmail(defaultsmtpemail);
        }

        public System.Threading.Tasks.Task<bool> VerifyLoginEmailIsDefaultSMTPEmailAsync(string defaultsmtpemail)
        {
            return base.Channel.VerifyLoginEmailIsDefaultSMTPEmailAsync(defaultsmtpemail);
        }

        public ClientInfo GetCurrentClientInfo()
        {
            return base.Channel.GetCurrentClientInfo();
        }

        public Task<ClientInfo> GetCurrentClientInfoAsync()
        {
            return base.Channel.GetCurrentClientInfoAsync(); 
        }

        public LoginCredentials GetCurrentLoginInfo()
        {
            return base.Channel.GetCurrentLoginInfo();
        }

        public Task<LoginCredentials> GetCurrentLoginInfoAsync()
        {
            return base.Channel.GetCurrentLoginInfoAsync();
        }

        public SimpleEditorSnippet[] GetSnippets()
        {
            return base.Channel.GetSnippets();
        }

        public Task<SimpleEditorSnippet[]> GetSnippetsAsync()
        {
            return base.Channel.GetSnippetsAsync();
        }

        public SimpleAboutItem CheckEmail(string emailaddress)
        {
            return base.Channel.CheckEmail(emailaddress);
        }

        public Task<SimpleAboutItem> CheckEmailAsync(string emailaddress)
        {
            return base.Channel.CheckEmailAsync(emailaddress);
        }

        public void InitiatePhoneCall(string phoneNumber)
        {
            base.Channel.InitiatePhoneCall(phoneNumber);
        }

        public System.Threading.Tasks.Task InitiatePhoneCallAsync(string phoneNumber)
        {
            return base.Channel.InitiatePhoneCallAsync(phoneNumber);
        }

        public bool Ping()
        {
            return base.Channel.Ping();
        }

        public System.Threading.Tasks.Task<bool> PingAsync()
        {
            return base.Channel.PingAsync();
        }

        public bool SupportsFeature(string featureName)
        {
            return base.Channel.SupportsFeature(featureName);
        }

        public System.Threading.Tasks.Task<bool> SupportsFeatureAsync(string featureName)
        {
            return base.Channel.SupportsFeatureAsync(featureName);
        }

        public KeyValuePair<string, string>[] GetNoteActions()
        {
            return base.Channel.GetNoteActions();
        }

        public System.Threading.Tasks.Task<KeyValuePair<string, string>[]> GetNoteActionsAsync()
        {
            return base.Channel.GetNoteActionsAsync();
        }

        public bool AddNote(string aboutTypeID, string referenceID, string noteActionID, string body)
        {
            return base.Channel.AddNote(aboutTypeID, referenceID, noteActionID, body);
        }

        public Task<bool> AddNoteAsync(string aboutTypeID, string referenceID, string noteActionID, string body)
        {
            return base.Channel.AddNoteAsync(aboutTypeID, referenceID, noteActionID, body);
        }
    }
}

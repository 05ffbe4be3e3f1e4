using System;
using System.Web;
using System.Web.Services;
using System.Xml.Serialization;

namespace solsarix.Phones.Providers.ThinkingPhones
{
    #region ws proxy

    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ws.thinkingphones.com/xsd")]
    public partial class simplePlaceCall {
        
        private string wsUserField;
        
        private string wsPasswordField;
        
        private string numberField;
        
        private string uidField;
        
        /// <remarks/>
        public string wsUser {
            get {
                return this.wsUserField;
            }
            set {
                this.wsUserField = value;
            }
        }
        
        /// <remarks/>
        public string wsPassword {
            get {
                return this.wsPasswordField;
            }
            set {
                this.wsPasswordField = value;
            }
        }
        
        /// <remarks/>
        public string number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string uid {
            get {
                return this.uidField;
            }
            set {
                this.uidField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ws.thinkingphones.com/xsd")]
    public partial class simplePlaceCallResponse {
        
        private int codeField;
        
        /// <remarks/>
        public int code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ws.thinkingphones.com/xsd")]
    public partial class simplePlaceCallWithCallback {
        
        private string wsUserField;
        
        private string wsPasswordField;
        
        private string numberField;
        
        private string uidField;
        
        private string callbackNumberField;
        
        private string callerIDNumberField;
        
        private string callerIDNameField;
        
        /// <remarks/>
        public string wsUser {
            get {
                return this.wsUserField;
            }
            set {
                this.wsUserField = value;
            }
        }
        
        /// <remarks/>
        public string wsPassword {
            get {
                return this.wsPasswordField;
            }
            set {
                this.wsPasswordField = value;
            }
        }
        
        /// <remarks/>
        public string number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string uid {
            get {
                return this.uidField;
            }
            set {
                this.uidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string callbackNumber {
            get {
                return this.callbackNumberField;
            }
            set {
                this.callbackNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string callerIDNumber {
            get {
                return this.callerIDNumberField;
            }
            set {
                this.callerIDNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string callerIDName {
            get {
                return this.callerIDNameField;
            }
            set {
                this.callerIDNameField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SimpleCallOriginationServiceSOAP11Binding", Namespace="http://ws.thinkingphones.com/")]
    public partial class SimpleCallOriginationService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback simplePlaceCallOperationCompleted;
        
        private System.Threading.SendOrPostCallback simplePlaceCallWithCallbackOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
            
        public SimpleCallOriginationService() {
            this.Url = solsarix.Phones.Properties.Settings.Default.solsarix_Phones_Providers_ThinkingPhones_ThinkingPhonesService_SimpleCallOriginationService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event simplePlaceCallCompletedEventHandler simplePlaceCallCompleted;
        
        /// <remarks/>
        public event simplePlaceCallWithCallbackCompletedEventHandler simplePlaceCallWithCallbackCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:simplePlaceCall", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("simplePlaceCallResponse", Namespace="http://ws.thinkingphones.com/xsd")]
        public simplePlaceCallResponse simplePlaceCall([System.Xml.Serialization.XmlElementAttribute("simplePlaceCall", Namespace="http://ws.thinkingphones.com/xsd")] simplePlaceCall simplePlaceCall1) {
            object[] results = this.Invoke("simplePlaceCall", new object[] {
                        simplePlaceCall1});
            return ((simplePlaceCallResponse)(results[0]));
        }
        
        /// <remarks/>
        public void simplePlaceCallAsync(simplePlaceCall simplePlaceCall1) {
            this.simplePlaceCallAsync(simplePlaceCall1, null);
        }
        
        /// <remarks/>
        public void simplePlaceCallAsync(simplePlaceCall simplePlaceCall1, object userState) {
            if ((this.simplePlaceCallOperationCompleted == null)) {
                this.simplePlaceCallOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsimplePlaceCallOperationCompleted);
            }
            this.InvokeAsync("simplePlaceCall", new object[] {
                        simplePlaceCall1}, this.simplePlaceCallOperationCompleted, userState);
        }
        
        private void OnsimplePlaceCallOperationCompleted(object arg) {
            if ((this.simplePlaceCallCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.simplePlaceCallCompleted(this, new simplePlaceCallCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:simplePlaceCallWithCallback", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("simplePlaceCallResponse", Namespace="http://ws.thinkingphones.com/xsd")]
        public simplePlaceCallResponse simplePlaceCallWithCallback([System.Xml.Serialization.XmlElementAttribute("simplePlaceCallWithCallback", Namespace="http://ws.thinkingphones.com/xsd")] simplePlaceCallWithCallback simplePlaceCallWithCallback1) {
            object[] results = this.Invoke("simplePlaceCallWithCallback", new object[] {
                        simplePlaceCallWithCallback1});
            return ((simplePlaceCallResponse)(results[0]));
        }
        
        /// <remarks/>
        public void simplePlaceCallWithCallbackAsync(simplePlaceCallWithCallback simplePlaceCallWithCallback1) {
            this.simplePlaceCallWithCallbackAsync(simplePlaceCallWithCallback1, null);
        }
        
        /// <remarks/>
        public void simplePlaceCallWithCallbackAsync(simplePlaceCallWithCallback simplePlaceCallWithCallback1, object userState) {
            if ((this.simplePlaceCallWithCallbackOperationCompleted == null)) {
                this.simplePlaceCallWithCallbackOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsimplePlaceCallWithCallbackOperationCompleted);
            }
            this.InvokeAsync("simplePlaceCallWithCallback", new object[] {
                        simplePlaceCallWithCallback1}, this.simplePlaceCallWithCallbackOperationCompleted, userState);
        }
        
        private void OnsimplePlaceCallWithCallbackOperationCompleted(object arg) {
            if ((this.simplePlaceCallWithCallbackCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.simplePlaceCallWithCallbackCompleted(this, new simplePlaceCallWithCallbackCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class simplePlaceCallCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal simplePlaceCallCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public simplePlaceCallResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((simplePlaceCallResponse)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class simplePlaceCallWithCallbackCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal simplePlaceCallWithCallbackCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public simplePlaceCallResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((simplePlaceCallResponse)(this.results[0]));
            }
        }
    }

    #endregion

}

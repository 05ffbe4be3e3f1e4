namespace solsarix.Addin.Common.DataModels
{
    /// <summary>
    /// The login of solsarix Local: a user name and DPAPI-encrypted password, or SSO provider
    /// info, plus the entity and the client's URLs. Kept as a user setting (XmlSerializer) and
    /// handed to the add-ins over WCF (DataContractSerializer).
    /// </summary>
    public class LoginCredentials
    {
        public string UserName { get; set; }

        public string EncryptedPassword { get; set; }

        public string EntityID { get; set; }

        public ClientInfo ClientInfo { get; set; }

        public SSOInfo SSOInfo { get; set; }

        /// <summary>
        /// True when there is a web service to call and someone to sign in as: a user name or,
        /// with SSO, the provider.
        /// </summary>
        public bool IsValid()
        {
            return ClientInfo != null && !string.IsNullOrEmpty(ClientInfo.WebServiceURL) &&
                (!string.IsNullOrEmpty(UserName) || SSOInfo != null);
        }
    }
}

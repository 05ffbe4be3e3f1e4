namespace solsarix.Addin.Common.DataModels
{
    /// <summary>
    /// The single sign-on provider a login goes through.
    /// </summary>
    public class SSOInfo
    {
        public string ProviderID { get; set; }

        public string ProviderName { get; set; }
    }
}

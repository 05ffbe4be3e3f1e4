using solsarix.Addin.Common.Enums;

namespace solsarix.Addin.Common.DataModels
{
    /// <summary>
    /// A solsarix record (candidate, contact) something is about.
    /// </summary>
    public class SimpleAboutItem
    {
        public AboutTypes AboutType { get; set; }

        public string Name { get; set; }

        public string ReferenceID { get; set; }
    }
}

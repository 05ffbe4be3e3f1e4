/*
 * Holds a phone number together with a SimpleAboutItem as settable properties.
 */
using solsarix.Addin.Common.DataModels;

namespace solsarix.Local.DataModel
{
    public class CallInfo
    {
        public SimpleAboutItem AboutItem { get; set; }

        public string PhoneNumber { get; set; }
    }
}

namespace solsarix.Addin.Outlook2013
{
    using Microsoft.Office.Interop.Outlook;

    /// <summary>
    /// The extensions.
    /// </summary>
    public static partial class Extensions
    {
        /// <summary>
        /// The has multiple selected.
        /// </summary>
        /// <param name="explorer">
        /// The explorer.
        /// </param>
        /// <returns>
        /// Returns True/False on if the selection is multpile
        /// </returns>
        public static bool HasMultipleSelected(this Explorer explorer)
        {
            // A null explorer or a null selection counts as not multiple. So do zero or one
            // selected items, and only a count above one returns true.
            if (explorer != null)
            {
                if (explorer.Selection != null)
                {
                    if (explorer.Selection.Count > 1)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The has attachments.
        /// </summary>
        /// <param name="mailItem">
        /// The mail item.
        /// </param>
        /// <returns>
        /// Returns True/False on whether the MailItemn has attachments.
        /// </returns>
        public static bool HasAttachments(this MailItem mailItem)
        {
            // A null item, a null Attachments collection, or a count of zero all give false.
            if (mailItem != null)
            {
                if (mailItem.Attachments != null && mailItem.Attachments.Count > 0)
                {
                    return true;
                }
            }

            return false;
        }
    }
}

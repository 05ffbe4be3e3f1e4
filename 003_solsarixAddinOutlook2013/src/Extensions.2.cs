using System.Collections.Generic;

namespace solsarix.Addin.Outlook2013
{
    using Microsoft.Office.Interop.Outlook;

    public static class Extensions
    {
        public static bool HasAttachments(this MailItem mailItem)
        {
            return ((mailItem.Attachments != null) && (mailItem.Attachments.Count > 0));
        }

        /// <summary>
        /// Only MailItem entries are counted, and the loop stops at the second one. A null explorer
        /// gives false.
        /// </summary>
        public static bool HasMultipleSelected(this Explorer explorer)
        {
            bool isMultiple = false;

            int count = 0;
            if (explorer != null)
            {
                foreach (object item in explorer.Selection)
                {
                    if (item is MailItem)
                    {
                        if (++count >= 2)
                        {
                            isMultiple = true;
                            break;
                        }
                    }
                }
            }

            return isMultiple;
        }

        /// <summary>
        /// Non-mail items in the selection are skipped. A null explorer gives an empty list, never
        /// null.
        /// </summary>
        public static List<MailItem> GetMailItems(this Explorer explorer)
        {
            List<MailItem> mailItems = new List<MailItem>();
            if (explorer != null)
            {
                foreach (object item in explorer.Selection)
                {
                    if (item is MailItem)
                    {
                        mailItems.Add((MailItem) item);
                    }
                }
            }

            return mailItems;
        }
    }
}

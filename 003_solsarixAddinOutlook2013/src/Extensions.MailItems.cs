/*
 * Collects the mail items in an Outlook explorer's current selection into a new list and skips
 * every other item type. A null explorer gives an empty list.
 */
using System.Collections.Generic;

namespace solsarix.Addin.Outlook2013
{
    using Microsoft.Office.Interop.Outlook;

    public static partial class Extensions
    {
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

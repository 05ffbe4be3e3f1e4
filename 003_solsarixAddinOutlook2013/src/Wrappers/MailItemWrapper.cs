/*
 * Tracks one open mail inspector. It subscribes to the item's Open, Send and Close events and to
 * the inspector's Deactivate event, and reports its own Guid through Closed when Deactivate fires.
 * ThisAddIn keeps each wrapper in a dictionary under that Guid and removes it on Closed. The three
 * item handlers are empty.
 */
using System;

namespace solsarix.Addin.Outlook2013.Wrappers
{
    using Microsoft.Office.Interop.Outlook;
    using System.Windows.Forms;

    /// <summary>
    /// Receives the wrapper's ID so the listener can find and remove that wrapper.
    /// </summary>
    public delegate void InspectorWrapperClosedEventHandler(Guid ID);

    public class MailItemWrapper
    {
        public Guid ID { get; private set; }

        public event InspectorWrapperClosedEventHandler Closed;

        public MailItemWrapper(Inspector inspector)
        {
            ID = Guid.NewGuid();
            Inspector = inspector;
            MailItem = (MailItem)Inspector.CurrentItem;

            // Send and Close are also method names on MailItem, so those events are reached
            // through the ItemEvents_10_Event interface.
            MailItem.Open += MailItem_Open;
            ((ItemEvents_10_Event)MailItem).Send += MailItem_Send;
            ((ItemEvents_10_Event)MailItem).Close += MailItem_Close;
            Inspector.Deactivate += Inspector_Deactivate;
        }

        private Inspector Inspector { get; set; }
        private MailItem MailItem { get; set; }

        private void MailItem_Open(ref bool Cancel)
        {
        }

        private void MailItem_Send(ref bool Cancel)
        {
        }

        private void MailItem_Close(ref bool Cancel)
        {
        }

        /// <summary>
        /// Raises Closed and then unhooks all four handlers, so each wrapper raises Closed at most
        /// once.
        /// </summary>
        private void Inspector_Deactivate()
        {
            if (Closed != null)
            {
                Closed(ID);
            }
            MailItem.Open -= MailItem_Open;
            ((ItemEvents_10_Event)MailItem).Send -= MailItem_Send;
            ((ItemEvents_10_Event)MailItem).Close -= MailItem_Close;
            Inspector.Deactivate -= Inspector_Deactivate;
        }
    }
}

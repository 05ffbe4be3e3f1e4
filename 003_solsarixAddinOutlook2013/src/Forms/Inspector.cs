/*
 * Shows one mail item in a dialog: its subject, date, sender, To, CC and BCC lines, its
 * attachments, and the two link values read through the add-in's property handler. The constructor
 * captures the item and its Attachments collection before the controls are built, so
 * InitializeData can fill them. Each attachment row stores its Outlook index.
 * GetSelectedAttachment maps the single selected row back to the Attachment, which can then be
 * opened by double-click or saved with Save As. Image-decoding and save failures are logged
 * through the add-in's Execute.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace solsarix.Addin.Outlook2013.Forms
{
    using System.IO;

    using Microsoft.Office.Interop.Outlook;

    public partial class Inspector : Form
    {
        /// <summary>
        /// _attachments stays null when HasAttachments() is false, and InitializeData then adds no
        /// rows. InitializeComponent must run before InitializeData and SetImages, because both
        /// write to controls it creates.
        /// </summary>
        public Inspector(MailItem mailItem)
        {
            _mailItem = mailItem;
            _attachments = (_mailItem.HasAttachments() ? _mailItem.Attachments : null);

            InitializeComponent();
            InitializeData();
            SetImages();
        }

        #region Form Elements

        /// <summary>
        /// Base64 image data that SetImages decodes into senderPictureBox; the text is used exactly
        /// as stored.
        /// </summary>
        private static readonly string Base64Error = "iVBORw0KGgoAAAANSUhEUgAAABoAAAAaCAYAAACpSkzOAAAACXBIWXMAABcRAAAXEQHKJvM/AAAKvUlEQVRY\nR92YTYhlRxXHq+69r7v7fczQYyLBYIQ4yWK+HBiTXQQZnI14Ydr3Xt/bMNGFMy4EwYUQslAEITAhokaY\nQBLdBIroCMMoCSEQxZDEICQEh0ASFCes7JmMM6/f673Xe1/Xf1yh3qsZhy7obhAaLoc6/9//unWq\nztdj1E0lP5XCVFaxieN6aQhLp62Eb9Rl8ie3FPZnjQyYEHKhZ/HVpLHr8PXtjPnKfL6+/c3xUggN\nMsYX+xU460KhdLxXKJKrXMZi7nKODW58kWPzak5S3vK5DoE4mok4/gQby/XJpPiKMWLFZACz4bXX\nsYnE4srlYuw7nfIC4c1UdfPtsEGkUJQFuh7gXC49gc8QlocQaVYXH+fyJ6qq3o96yaiOxill2ayF\nl4CVDJs3sP6lOI6/EZHbE6I/jlWOfvsD1tbl43bpB8OxOYct/Qg4ypiGO8J878nmPBMgOKaAyugg\nV0FHGPZL5eItVL2FKnOS2N6KqrhAWH6RBYHv+YgxlzW3Ig3MAbfHqSRJplA4aaQ6jAhD0hICCUrA\nLg5n/HEMR4syl2U8S9i3y9nct4XoN4JEfsN59G5ZPpOlKXdq3SfV50C58581EUq4O9rSQwD4SPMm\nbqQzBe5h18Ll7PB9tGs/gheBa1gBClHwGf4GgARJejef5l+JqrvTKH9iFIXXwM3wPot+ASHmZdft\nNCo/zlo6OWJg3KOUEZv/C51ar/DUURuvdVvtfSNtvDpptg8CbkclWL3O94GTjFkT1tqPgp3oVVLK\nH5FS3msWk0ICmAB1vNUt6sYbjbn6wWi0cEOA8wDJGYD5M0IIt9RqqZ/1u/1DWIoSYAc3ga4Uyd3d\narer/LZqtZo++6Sxh6owIoToaa2gtD81PtH4crWq9MUg8N/CuCyKwix254fNlrpdSvVANUeWZX6Y\nxFfUIYQ4ytIFRHNv9Vrt/KAWBE/EcWGv1hw1R+N37CUrgF9WQUyGPS4ccj5gce1gVAF6JA3DGaV0\nRsp4TmThtGKagLvYOE4rt0xVKjO41jbrxo2UUhHG8QFRKv0Re7mAAGLbmqlt//X92dm32tporaas\n28RCh2XZDuxid6lanaKMPYHXeBYoYfwkwuPVnKAC5kBBBrMhpX6E1EmEOMUEXEBC9ms4FLTohmCM\n/UMpfRduJ8EUIcW7GCGvjer1Yj0IagXlmfgHOZPrXcPlzzrVzaN67WBQD4LHfN/7mKw4ZqVbQX1f\nzvvB8DoE+tK//0KfwvQxAMeCW2kSRfdVa7XzwlpOIKXnUTMDcD7PeVoZNapBcLwgcwee0X7Xdec4\nT2PsH0ZJchsk3C7N5klSMBLkeib+fp7n+wqF0lqWGRqa+p4nkzHw89AI6GPMLYONgL9IGZ8XDphS\nKIp+gZQ9yBhdzdJ0mYu+FBSLM+cLkPAgyzKTn1YFScnDHBf/hmQrqNx3uRwUic/hQRsgvHOCMk5h\n5Bbsayc4WOSl7eZolOVU4cOyHNfXCB//qZQhFLL1YBsOZFn+s34/uRFuBBtx/C9C8J9ImQC51UZ3\nnrE4Q4HU9F4sxevr6x8iQb9ZXV3dLRSKSZqmU7bCIWbqjgP191EzUiqVEuB/AhjakWW3K9X+62tr\na1/A3pPLy8tf8TwPNKW7mY8nWYANWs7VBGZ3neDu/fv3t+BuFk3TDxGsD0C/n+/16sCLnucdIEHT\nQYCDhoGg8jpjJMVLwF9hDfKdSD5K4IkxHH1grCwqvyMn4h2Qlp3oVpIkPUKNbzVbrWuJhqPYrTjA\nlyilHhibWZZxhJ0BfkkYW1/i/ALcxIafBaHUr2BngH8q5XPHLGszdvquMXCCBjiOllY5SlUbLMue\nwMK3mQAbeI0FZc+1OyibA8bYvZC7g/l8/oG4DnEYchttwxPF+B64lSrtrMI4dOdJUm5zXf8M8r6V\npsUKWfTBIAhedRwnggz9MAke1Vqr1ao1CcOwh+SnarVac8ox/aVkMmnDXRIrF4vFB1HG7qFr3Os4\nzl5cyM9J2QBCBZhZP9Tt16YvXGjguaW1tbUNylhM8mXHYKtPAJsQBMIYZmMCrH4IA4+5rvss8B3X\ndbew+CWua+I8eQK7uSf3/WnX9Z8k5INwC7XZScdZ7Cgl5O8Q4R+ufzKwL2AfT2Iaboc8HAqCYI4Y\nFmEqJiZT/xM7/RSX+y6WPIDttLjuJYz8GrgOb2SDMfYIY/R+/J4sGHjjdlvXA70aUqmuA1v6IYrK\nBWDD2tbWliqXy+NKpdJFw/9jwOdTShcwJI2y7IQQYhl33IBbWhBFWG+32x9gPR/gYtVCJexwHF+F\ntOyAYcDX+r3ed8AWpdTB0/Fw/C8i5EecUgPbbLVQLBYhJR8PFxcXb8Y0zLIMv+EnEHGGUro8GAy2\nSqWSAa+wABdLZ0sI50Hf9/f2er19uJeNZrN5CDZ1w34Dpg7zYwLMXAB3Fpy5oKHR8S6qwTZSwmuy\nICDfbrXe5mIi+aP7x78T6N/WJsCHzgG6APiUYX7UfQciizqdTtWt5NQouDSO470a7taAXcEurlXA\npqOiDebvvdPpNK0T8DrBRfGo3X7dEqLfdLs143XG6AvAv8hZwQYEAYZyzoae5x3GrS8bGllnbL7F\nOL9G9Hist+A2fBuvaLYr3UqVSyl7dT2q1GU6JWU8zPI86/X7fWY7PY+Moqg0Go0+F8BfYfw6LmRA\nY7TJOTtKOUvyPD+KR167391N2+PK+Hgyaq83bzA5bqIMsihii2HI+Hu2UtkcxzHXWm/EcVwKwxBv\nKJcUCoUGIniUUnknl8vl0CTGGFu1Wm0b1jSHNwtQKG3V1msRKnJaqVS2JEnCEULdfD6/XavV/kgg\nj6Ielw11hBTjlh9DeMPj4+NTBtaRYrGYSCnrnHO/VquVM2wiBGDN/PcuTitFSv36cDj8NGNsmaTU\n0VoTqGFsxfvx+hMAvXmF9fJ5wf9z5vwPBtZGp+pqBzoAAAAASUVORK5CYII=\n";

        private void InitializeData()
        {
            Text = _mailItem.Subject;
            // Loads an empty page into the browser control.
            bodyHtmlWebBrowser.Navigate("about:blank");

            // SentOn is shown as a long date in the current culture, without the time.
            dateLabel.Text = _mailItem.SentOn.ToLongDateString();
            senderLabel.Text = _mailItem.SenderName;
            bccRecipientsLabel.Text = _mailItem.BCC;
            ccRecipientsLabel.Text = _mailItem.CC;
            subjectLabel.Text = _mailItem.Subject;

            // Names are appended to the label's existing text and joined with "; ", so recipients
            // A and B give "A; B". The first flag keeps a separator from appearing before the
            // first name.
            if (_mailItem.Recipients != null && _mailItem.Recipients.Count > 0)
            {
                bool first = true;
                foreach (Recipient recipient in _mailItem.Recipients)
                {
                    toRecipientsLabel.Text += (!first ? "; " : null) + recipient.Name;

                    first = false;
                }
            }

            if (_attachments != null)
            {
                foreach (Attachment attachment in _attachments)
                {
                    ListViewItem listItem = new ListViewItem();
                    listItem.Text = attachment.FileName;
                    // Tag holds Attachment.Index, not the Attachment object. GetSelectedAttachment
                    // uses that number to index _attachments.
                    listItem.Tag = attachment.Index;
                    attachmentsListView.Items.Add(listItem);
                }
            }
            // With no attachment rows the list is hidden and the message label is shown instead.
            attachmentsListView.Visible = attachmentsListView.Items.Count > 0;
            attachmentsMessageLabel.Visible = attachmentsListView.Items.Count == 0;

            // Reading these properties can write empty values to the mail item (see
            // SolsarixMailItemPropertyHandler).
            SolsarixMailItemPropertyHandler.SingleMailItemHandler mailPropHandler = Globals.ThisAddIn.EmailPropHandler.ForMailItem(_mailItem);
            SolsarixAboutTypeIDTextBox.Text = mailPropHandler.SolsarixAboutTypeID;
            SolsarixReferenceIDTextBox.Text = mailPropHandler.SolsarixReferenceID;
        }

        /// <summary>
        /// Only the sender picture is set, and it comes from Base64Error.
        /// </summary>
        private void SetImages()
        {
            senderPictureBox.Image = Base64ToImage(Base64Error);
        }

        /// <summary>
        /// Returns null after logging any decoding failure, so the picture box then stays empty.
        /// </summary>
        private Image Base64ToImage(string base64)
        {
            Image image = null;

            try
            {
                // The stream is left undisposed; Image.FromStream needs its stream open for as
                // long as the image is in use.
                MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(base64));
                image = Image.FromStream(memoryStream);
            }
            catch (System.Exception e)
            {
                // Logging goes through Execute, so an exception from the logger itself is also
                // caught and reported.
                Globals.ThisAddIn.Execute(() => log.Error(e));
            }

            return image;
        }

        /// <summary>
        /// Saves the attachment into the add-in's temporary folder under its own file name, with
        /// Path.GetFileName dropping any directory part. It then opens the file with the program
        /// the shell associates with that type. A null attachment does nothing.
        /// </summary>
        private void OpenAttachment(Attachment attachment)
        {
            if (attachment != null)
            {
                // Creates the temporary folder if it is missing, so SaveAsFile has a place to
                // write.
                Directory.CreateDirectory(Globals.ThisAddIn.TemporaryDirectory);
                string temp = Path.Combine(Globals.ThisAddIn.TemporaryDirectory, Path.GetFileName(attachment.FileName));
                attachment.SaveAsFile(temp);
                System.Diagnostics.Process.Start(temp);
            }
        }

        #endregion

        #region Events

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void attachmentsListView_DoubleClick(object sender, EventArgs e)
        {
            // GetSelectedAttachment returns null unless exactly one row is selected, and
            // OpenAttachment then does nothing.
            OpenAttachment(GetSelectedAttachment());
        }

        private void attachmentsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Enabled for any selection, but saveAsButton_Click still acts only when exactly one
            // row is selected.
            saveAsButton.Enabled = attachmentsListView.SelectedItems.Count >= 1;
        }

        private void saveAsButton_Click(object sender, EventArgs e)
        {
            Attachment sa = GetSelectedAttachment();

            if (sa != null)
            {
                // The dialog starts with the attachment's own file name and is disposed when the
                // using block ends.
                using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                {
                    saveFileDialog.FileName = sa.FileName;
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            // A failed save is logged and shown to the user.
                            sa.SaveAsFile(saveFileDialog.FileName);
                        }
                        catch (System.Exception ex)
                        {
                            Globals.ThisAddIn.Execute(() => log.Error(ex));
                            MessageBox.Show(ex.Message, "solsarix", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Static logger shared by every instance of this form.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("Outlook Add-in");

        /// <summary>
        /// Item shown by this form, set once in the constructor.
        /// </summary>
        private MailItem _mailItem;
        /// <summary>
        /// The item's Attachments collection, or null when it has none; row Tags index into it.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.Attachments _attachments;

        /// <summary>
        /// Looks up the single selected row's stored index in _attachments. More or fewer selected
        /// rows, or an index outside 0 through Count, give null.
        /// </summary>
        private Attachment GetSelectedAttachment()
        {
            return (attachmentsListView.SelectedItems.Count == 1 && ((int)attachmentsListView.SelectedItems[0].Tag) >= 0 && ((int)attachmentsListView.SelectedItems[0].Tag) <= _attachments.Count ? _attachments[(int)attachmentsListView.SelectedItems[0].Tag] : null);
        }

        #endregion
    }
}

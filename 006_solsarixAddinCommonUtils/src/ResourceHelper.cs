/*
 * Maps a fixed set of image names to bitmaps from the assembly's compiled resources, so callers
 * can ask for an icon by a string name instead of referencing the Resources class directly. The
 * names follow a pattern: a "Classic_" prefix picks an older 16x16 icon, and a "_Large" or
 * "_Small" suffix picks the 32x32 or 16x16 size of a newer icon.
 */
namespace solsarix.Addin.Common.Utils
{
    using System.Drawing;
    using solsarix.Addin.Common.Properties;

    /// <summary>
    /// A class that allows grabbing a known image from the res file.
    /// </summary>
    public static class ResourceHelper
    {
        /// <summary>
        /// Returns a Bitmap if a known image name is passed in.
        /// </summary>
        /// <param name="imageName"></param>
        /// <returns></returns>
        public static Bitmap GetImage(string imageName)
        {
            // Matching is exact and case-sensitive, so "candidate_small" or a name with
            // surrounding spaces falls through to the default and yields null.
            switch (imageName)
            {
                // The "Classic_" names have only a 16x16 image; there is no 32x32 form of any of
                // them.
                case "Classic_AssociateEmailAddress":
                    return Resources.classic_associate_email_address_16x16;
                case "Classic_Candidate":
                    return Resources.classic_candidate_16x16;
                case "Classic_Contact":
                    return Resources.classic_contact_16x16;
                case "Classic_Note":
                    return Resources.classic_note_16x16;
                case "Classic_Position":
                    return Resources.classic_position_16x16;
                case "Classic_Record":
                    return Resources.classic_record_16x16;
                case "Classic_ScheduledItem":
                    return Resources.classic_scheduled_item_16x16;
                case "Classic_Upload":
                    return Resources.classic_upload_16x16;
                // From here on each name pairs a size suffix with an image: for example
                // "Candidate_Large" returns candidate_32x32 and "Candidate_Small" returns
                // candidate_16x16.
                case "AssociateEmailAddress_Large":
                    return Resources.associate_email_address_32x32;
                case "AssociateEmailAddress_Small":
                    return Resources.associate_email_address_16x16;
                case "Candidate_Large":
                    return Resources.candidate_32x32;
                case "Candidate_Small":
                    return Resources.candidate_16x16;
                case "Connect_Large":
                    return Resources.connect_32x32;
                case "Connect_Small":
                    return Resources.connect_16x16;
                case "Contact_Large":
                    return Resources.contact_32x32;
                case "Contact_Small":
                    return Resources.contact_16x16;
                case "Disconnect_Large":
                    return Resources.disconnect_32x32;
                case "Disconnect_Small":
                    return Resources.disconnect_16x16;
                // These two names start with a lowercase "solsarix", unlike the capitalised names
                // around them, and map to the solsarix_e images.
                case "solsarix_Large":
                    return Resources.solsarix_e_32x32;
                case "solsarix_Small":
                    return Resources.solsarix_e_16x16;
                case "Help_Large":
                    return Resources.help_32x32;
                case "Help_Small":
                    return Resources.help_16x16;
                case "Information_Large":
                    return Resources.information_32x32;
                case "Information_Small":
                    return Resources.information_16x16;
                case "Inspector_Large":
                    return Resources.inspector_32x32;
                case "Inspector_Small":
                    return Resources.inspector_16x16;
                case "Link_Large":
                    return Resources.link_32x32;
                case "Link_Small":
                    return Resources.link_16x16;
                case "Note_Large":
                    return Resources.note_32x32;
                case "Note_Small":
                    return Resources.note_16x16;
                case "Options_Large":
                    return Resources.options_32x32;
                case "Options_Small":
                    return Resources.options_16x16;
                case "Position_Large":
                    return Resources.position_32x32;
                case "Position_Small":
                    return Resources.position_16x16;
                case "Record_Large":
                    return Resources.record_32x32;
                case "Record_Small":
                    return Resources.record_16x16;
                case "ScheduledItem_Large":
                    return Resources.scheduled_item_32x32;
                case "ScheduledItem_Small":
                    return Resources.scheduled_item_16x16;
                // SendCreateNote has only a large form, so "SendCreateNote_Small" reaches the
                // default and returns null.
                case "SendCreateNote_Large":
                    return Resources.send_create_note_32x32;
                case "Unlink_Large":
                    return Resources.unlink_32x32;
                case "Unlink_Small":
                    return Resources.unlink_16x16;
                case "Upload_Large":
                    return Resources.upload_32x32;
                case "Upload_Small":
                    return Resources.upload_16x16;
                // An unknown name returns null rather than throwing, so every caller must check
                // for null before using the result.
                default:
                    return null;
            }
        }
    }
}

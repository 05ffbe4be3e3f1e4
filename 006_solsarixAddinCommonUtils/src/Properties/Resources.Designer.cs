namespace solsarix.Addin.Common.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly-typed access to the images and the tray icon in Resources.resx.
    /// </summary>
    public static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("solsarix.Addin.Common.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        public static Icon solsarix_bordered_e { get { return (Icon)ResourceManager.GetObject("solsarix_bordered_e", Culture); } }
        public static Bitmap associate_email_address_16x16 { get { return (Bitmap)ResourceManager.GetObject("associate_email_address_16x16", Culture); } }
        public static Bitmap associate_email_address_32x32 { get { return (Bitmap)ResourceManager.GetObject("associate_email_address_32x32", Culture); } }
        public static Bitmap candidate_16x16 { get { return (Bitmap)ResourceManager.GetObject("candidate_16x16", Culture); } }
        public static Bitmap candidate_32x32 { get { return (Bitmap)ResourceManager.GetObject("candidate_32x32", Culture); } }
        public static Bitmap classic_associate_email_address_16x16 { get { return (Bitmap)ResourceManager.GetObject("classic_associate_email_address_16x16", Culture); } }
        public static Bitmap classic_candidate_16x16 { get { return (Bitmap)ResourceManager.GetObject("classic_candidate_16x16", Culture); } }
        public static Bitmap classic_contact_16x16 { get { return (Bitmap)ResourceManager.GetObject("classic_contact_16x16", Culture); } }
        public static Bitmap classic_note_16x16 { get { return (Bitmap)ResourceManager.GetObject("classic_note_16x16", Culture); } }
        public static Bitmap classic_position_16x16 { get { return (Bitmap)ResourceManager.GetObject("classic_position_16x16", Culture); } }
        public static Bitmap classic_record_16x16 { get { return (Bitmap)ResourceManager.GetObject("classic_record_16x16", Culture); } }
        public static Bitmap classic_scheduled_item_16x16 { get { return (Bitmap)ResourceManager.GetObject("classic_scheduled_item_16x16", Culture); } }
        public static Bitmap classic_upload_16x16 { get { return (Bitmap)ResourceManager.GetObject("classic_upload_16x16", Culture); } }
        public static Bitmap connect_16x16 { get { return (Bitmap)ResourceManager.GetObject("connect_16x16", Culture); } }
        public static Bitmap connect_32x32 { get { return (Bitmap)ResourceManager.GetObject("connect_32x32", Culture); } }
        public static Bitmap contact_16x16 { get { return (Bitmap)ResourceManager.GetObject("contact_16x16", Culture); } }
        public static Bitmap contact_32x32 { get { return (Bitmap)ResourceManager.GetObject("contact_32x32", Culture); } }
        public static Bitmap disconnect_16x16 { get { return (Bitmap)ResourceManager.GetObject("disconnect_16x16", Culture); } }
        public static Bitmap disconnect_32x32 { get { return (Bitmap)ResourceManager.GetObject("disconnect_32x32", Culture); } }
        public static Bitmap help_16x16 { get { return (Bitmap)ResourceManager.GetObject("help_16x16", Culture); } }
        public static Bitmap help_32x32 { get { return (Bitmap)ResourceManager.GetObject("help_32x32", Culture); } }
        public static Bitmap information_16x16 { get { return (Bitmap)ResourceManager.GetObject("information_16x16", Culture); } }
        public static Bitmap information_32x32 { get { return (Bitmap)ResourceManager.GetObject("information_32x32", Culture); } }
        public static Bitmap inspector_16x16 { get { return (Bitmap)ResourceManager.GetObject("inspector_16x16", Culture); } }
        public static Bitmap inspector_32x32 { get { return (Bitmap)ResourceManager.GetObject("inspector_32x32", Culture); } }
        public static Bitmap link_16x16 { get { return (Bitmap)ResourceManager.GetObject("link_16x16", Culture); } }
        public static Bitmap link_32x32 { get { return (Bitmap)ResourceManager.GetObject("link_32x32", Culture); } }
        public static Bitmap note_16x16 { get { return (Bitmap)ResourceManager.GetObject("note_16x16", Culture); } }
        public static Bitmap note_32x32 { get { return (Bitmap)ResourceManager.GetObject("note_32x32", Culture); } }
        public static Bitmap options_16x16 { get { return (Bitmap)ResourceManager.GetObject("options_16x16", Culture); } }
        public static Bitmap options_32x32 { get { return (Bitmap)ResourceManager.GetObject("options_32x32", Culture); } }
        public static Bitmap position_16x16 { get { return (Bitmap)ResourceManager.GetObject("position_16x16", Culture); } }
        public static Bitmap position_32x32 { get { return (Bitmap)ResourceManager.GetObject("position_32x32", Culture); } }
        public static Bitmap record_16x16 { get { return (Bitmap)ResourceManager.GetObject("record_16x16", Culture); } }
        public static Bitmap record_32x32 { get { return (Bitmap)ResourceManager.GetObject("record_32x32", Culture); } }
        public static Bitmap scheduled_item_16x16 { get { return (Bitmap)ResourceManager.GetObject("scheduled_item_16x16", Culture); } }
        public static Bitmap scheduled_item_32x32 { get { return (Bitmap)ResourceManager.GetObject("scheduled_item_32x32", Culture); } }
        public static Bitmap send_create_note_32x32 { get { return (Bitmap)ResourceManager.GetObject("send_create_note_32x32", Culture); } }
        public static Bitmap solsarix_e_16x16 { get { return (Bitmap)ResourceManager.GetObject("solsarix_e_16x16", Culture); } }
        public static Bitmap solsarix_e_32x32 { get { return (Bitmap)ResourceManager.GetObject("solsarix_e_32x32", Culture); } }
        public static Bitmap unlink_16x16 { get { return (Bitmap)ResourceManager.GetObject("unlink_16x16", Culture); } }
        public static Bitmap unlink_32x32 { get { return (Bitmap)ResourceManager.GetObject("unlink_32x32", Culture); } }
        public static Bitmap upload_16x16 { get { return (Bitmap)ResourceManager.GetObject("upload_16x16", Culture); } }
        public static Bitmap upload_32x32 { get { return (Bitmap)ResourceManager.GetObject("upload_32x32", Culture); } }
    }
}

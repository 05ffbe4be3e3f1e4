using System;

namespace solsarix.Addin.Common.DataModels
{
    /// <summary>
    /// An attachment stored in solsarix for a record.
    /// </summary>
    public class SimpleAttachment
    {
        public Guid AttachmentID { get; set; }

        public int AboutTypeID { get; set; }

        public long ReferenceID { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public DateTime AddedOn { get; set; }

        public int TypeID { get; set; }

        public string TypeName { get; set; }

        public bool IsLatestVersion { get; set; }
    }
}

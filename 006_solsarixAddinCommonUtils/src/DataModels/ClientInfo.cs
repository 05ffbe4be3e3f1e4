using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace solsarix.Addin.Common.DataModels
{
    /// <summary>
    /// One solsarix client (installation): its name, e-mail domains (comma-separated), URLs, and
    /// the internal entities the user may work in (entity id to name).
    /// </summary>
    public class ClientInfo
    {
        public string ApplicationName { get; set; }

        public string EmailDomains { get; set; }

        public string BaseURL { get; set; }

        public string WebServiceURL { get; set; }

        /// <summary>
        /// XmlSerializer cannot write a Dictionary, so the user setting keeps these as
        /// InternalEntities below; WCF sends the Dictionary itself.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, string> AvailableInternalEntities { get; set; }

        /// <summary>
        /// The form AvailableInternalEntities takes in the XML of the user setting.
        /// </summary>
        [IgnoreDataMember]
        [XmlArray("AvailableInternalEntities"), XmlArrayItem("Entity")]
        public InternalEntity[] InternalEntities
        {
            get { return AvailableInternalEntities == null ? null : AvailableInternalEntities.Select(e => new InternalEntity { ID = e.Key, Name = e.Value }).ToArray(); }
            set { AvailableInternalEntities = value == null ? null : value.ToDictionary(e => e.ID, e => e.Name); }
        }

        public class InternalEntity
        {
            [XmlAttribute]
            public string ID { get; set; }

            [XmlAttribute]
            public string Name { get; set; }
        }
    }
}

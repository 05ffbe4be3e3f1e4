using System;

namespace solsarix.Addin.Outlook2013
{
    using Microsoft.Office.Interop.Outlook;

    public partial class SolsarixMailItemPropertyHandler
    {
        #region Public Members

        /// <summary>
        /// Stamped on each mail item next to the about type; a stored entity ID that differs from
        /// this value makes the item read as unset.
        /// </summary>
        public Guid EntityID { get; set; }

        private const string SolsarixAboutType = "SolsarixAboutType";
        private const string SolsarixEntityID = "SolsarixEntityID";
        private const string SolsarixReferenceID = "SolsarixReferenceID";

        /// <summary>
        /// Find-or-create, so callers never get null. A missing property is added as text with an
        /// empty value, which means even a read changes the item.
        /// </summary>
        private UserProperty GetUserProperty(MailItem mailItem, string propertyName)
        {
            UserProperty oUserProperty = mailItem.UserProperties.Find(propertyName);

            if (oUserProperty == null)
            {
                oUserProperty = mailItem.UserProperties.Add(propertyName, OlUserPropertyType.olText);
                oUserProperty.Value = String.Empty;
            }

            return oUserProperty;
        }

        /// <summary>
        /// Each call returns a new handler, so cached values are not shared between calls for the
        /// same item.
        /// </summary>
        public SingleMailItemHandler ForMailItem(MailItem mailItem)
        {
            return new SingleMailItemHandler { MailItem = mailItem, Parent = this };
        }

        #endregion

        #region SingleMailItemHandler Class

        public partial class SingleMailItemHandler
        {
            public SolsarixMailItemPropertyHandler Parent { get; set; }

            public MailItem MailItem { get; set; }

            public string SolsarixAboutTypeID
            {
                get
                {
                    // Null means not read yet. Empty means read and found unset.
                    if (_aboutTypeID == null)
                    {
                        UserProperty solsarixAboutType = Parent.GetUserProperty(MailItem, SolsarixMailItemPropertyHandler.SolsarixAboutType);
                        UserProperty solsarixEntityID = Parent.GetUserProperty(MailItem, SolsarixMailItemPropertyHandler.SolsarixEntityID);

                        // Stored data counts only when both the type and the entity ID are present
                        // and the entity ID equals the current EntityID in Guid "D" text form.
                        if (string.IsNullOrEmpty((string)solsarixAboutType.Value) || // No Makes sense
                            string.IsNullOrEmpty((string)solsarixEntityID.Value) || // No Makes sense
                            !solsarixEntityID.Value.Equals(Parent.EntityID.ToString())) // Not same entity
                        {
                            // This goes through the setter, which also rewrites the entity ID.
                            // Both cached fields are then reset so the reference is never kept
                            // without a type.
                            solsarixAboutType.Value = SolsarixAboutTypeID = string.Empty;
                            solsarixEntityID.Value = Parent.EntityID.ToString();
                            _aboutTypeID = _referenceID = String.Empty;
                        }
                        else
                        {
                            _aboutTypeID = (string)solsarixAboutType.Value;
                        }
                    }

                    return _aboutTypeID;
                }
                set
                {
                    _aboutTypeID = value;

                    UserProperty solsarixContextType = Parent.GetUserProperty(MailItem, SolsarixMailItemPropertyHandler.SolsarixAboutType);
                    UserProperty solsarixEntityID = Parent.GetUserProperty(MailItem, SolsarixMailItemPropertyHandler.SolsarixEntityID);
                    solsarixContextType.Value = _aboutTypeID;
                    solsarixEntityID.Value = Parent.EntityID.ToString();
                }
            }

            public string SolsarixReferenceID
            {
                get
                {
                    if (_referenceID == null)
                    {
                        UserProperty solsarixReferenceID = Parent.GetUserProperty(MailItem, SolsarixMailItemPropertyHandler.SolsarixReferenceID);

                        // A reference ID is trusted only while an about type exists. Reading
                        // SolsarixAboutTypeID here can itself reset both fields.
                        if (string.IsNullOrEmpty(SolsarixAboutTypeID) ||
                            string.IsNullOrEmpty((string)solsarixReferenceID.Value))
                        {
                            solsarixReferenceID.Value = SolsarixReferenceID = string.Empty;
                            _referenceID = string.Empty;
                        }
                        else
                        {
                            _referenceID = (string)solsarixReferenceID.Value;
                        }
                    }

                    return _referenceID;
                }
                set
                {
                    _referenceID = value;

                    UserProperty solsarixReferenceID = Parent.GetUserProperty(MailItem, SolsarixMailItemPropertyHandler.SolsarixReferenceID);
                    solsarixReferenceID.Value = _referenceID;
                }
            }

            /// <summary>
            /// Whitespace-only values count as empty here, while the getters above test only for
            /// null or empty.
            /// </summary>
            public bool IsEmpty { get { return string.IsNullOrWhiteSpace(SolsarixAboutTypeID) && string.IsNullOrWhiteSpace(SolsarixReferenceID); } }
            public bool IsLinkedItself { get { return !IsEmpty; } }
            public bool HasBeenChecked { get { return IsLinked || IsEmpty; } }

            private string _aboutTypeID;
            private string _referenceID;
        }

        #endregion
    }
}

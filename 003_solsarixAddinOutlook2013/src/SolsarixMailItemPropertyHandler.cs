/*
 * Stores link data on an Outlook mail item as user properties keyed per linked record, and keeps
 * the item's categories and a shared entity list in step with those links. The outer handler holds
 * the current entity ID and the category names it owns, and ForMailItem builds a
 * SingleMailItemHandler whose keys prefix every property name with that ID. Link writes the
 * record's type, reference ID and a check time, adds the type as a category and records the ID in
 * a comma-separated entity list. Unlink removes the ID, drops the categories no remaining entity
 * uses and deletes the record's properties. A derived handler reads the same names without any
 * prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace solsarix.Addin.Outlook2013
{
    class SolsarixMailItemPropertyHandler
    {
        /// <summary>
        /// Guid.Empty means no current entity, and GetEntities then leaves it out.
        /// </summary>
        public Guid EntityID { get; set; }
        /// <summary>
        /// Only categories found in this set are ever removed by Unlink.
        /// </summary>
        IEnumerable<string> SolsarixCategories { get; set; }

        public SolsarixMailItemPropertyHandler(IEnumerable<string> solsarixCategories)
        {
            EntityID = Guid.Empty;
            SolsarixCategories = solsarixCategories;
        }

        public SingleMailItemHandler ForMailItem(Microsoft.Office.Interop.Outlook.MailItem mailItem)
        {
            // The lambda reads EntityID on each call, so changing EntityID after this returns
            // moves the handler's reads and writes to another record's properties.
            return new SingleMailItemHandler(this, (propName) => SingleMailItemHandler.CreateKey(EntityID, propName), mailItem);
        }

        public class SingleMailItemHandler
        {
            Microsoft.Office.Interop.Outlook.MailItem MailItem { get; set; }
            Func<string, string> CreateKeyFunc { get; set; }
            SolsarixMailItemPropertyHandler PropHandler { get; set; }
            Microsoft.Office.Interop.Outlook.UserProperties UserProperties { get; set; }
            /// <summary>
            /// The cache is keyed by unprefixed name and belongs to one handler. Other handlers
            /// over the same item keep their own cache, so they may not see a value this one
            /// writes.
            /// </summary>
            Dictionary<string, string> LocalCache { get; set; }

            const string SolsarixAboutTypePropName = "solsarixAboutType";
            const string SolsarixReferenceIDPropName = "solsarixReferenceID";
            const string SolsarixAboutTypeIDPropName = "solsarixAboutTypeID";
            const string SolsarixCheckedPropName = "solsarixChecked";
            const string EntityListPropName = "solsarixEntityList";

            public SingleMailItemHandler(SolsarixMailItemPropertyHandler propHandler, Func<string, string> createKeyFunc, Microsoft.Office.Interop.Outlook.MailItem mailItem)
            {
                MailItem = mailItem;
                CreateKeyFunc = createKeyFunc;
                UserProperties = mailItem.UserProperties;
                PropHandler = propHandler;
                LocalCache = new Dictionary<string, string>();
            }

            /// <summary>
            /// Gives "{guid}:{propName}", e.g. "&lt;guid&gt;:solsarixReferenceID"; one property set
            /// per linked record.
            /// </summary>
            public static string CreateKey(Guid entityID, string propName)
            {
                return $"{entityID}:{propName}";
            }

            string Get(string propName)
            {
                string value;

                // A miss is cached as null too, so a missing property is looked up only once per
                // handler.
                if(!LocalCache.TryGetValue(propName, out value))
                {
                    var prop = UserProperties.Find(CreateKeyFunc(propName));
                    value = prop == null ? null : Convert.ToString(prop.Value);
                    LocalCache[propName] = value;
                }

                return value;
            }

            void SetForKey(string key, string value)
            {
                const long PR_ATTR_HIDDEN = 0x00000004;
                var flags = "[DispID=107]";
                // The property is found or added as text, and its flags are then read through a
                // late-bound dispatch ID.
                var prop = UserProperties.Find(key) ?? UserProperties.Add(key, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText, false);
                var type = prop.GetType();
                var val = type.InvokeMember(flags, System.Reflection.BindingFlags.GetProperty, null, prop, null);
                var hidden = long.Parse(val.ToString());

                // If the PR_ATTR_HIDDEN bit is set, it is cleared before the value is written. For
                // example, flags 5 become 5 & ~4 = 1, and flags 1 are left alone.
                if((hidden & PR_ATTR_HIDDEN) == PR_ATTR_HIDDEN)
                {
                    hidden &= ~PR_ATTR_HIDDEN;
                    type.InvokeMember(flags, System.Reflection.BindingFlags.SetProperty, null, prop, new object[] { hidden });
                }

                prop.Value = value;
            }

            void Set(string propName, string value)
            {
                // The cache is updated first, so later Gets on this handler return the new value
                // without a lookup.
                LocalCache[propName] = value;

                var key = CreateKeyFunc(propName);

                SetForKey(key, value);
            }

            public string SolsarixAboutType
            {
                get
                {
                    return Get(SolsarixAboutTypePropName);
                }
                set
                {
                    Set(SolsarixAboutTypePropName, value);
                }
            }

            public string SolsarixReferenceID
            {
                get
                {
                    return Get(SolsarixReferenceIDPropName);
                }
                set
                {
                    Set(SolsarixReferenceIDPropName, value);
                }
            }

            public string SolsarixAboutTypeID
            {
                get
                {
                    return Get(SolsarixAboutTypeIDPropName);
                }
                set
                {
                    Set(SolsarixAboutTypeIDPropName, value);
                }
            }

            public string SolsarixChecked
            {
                get
                {
                    return Get(SolsarixCheckedPropName);
                }
                set
                {
                    Set(SolsarixCheckedPropName, value);
                }
            }

            public bool IsLinkedItself
            {
                get
                {
                    // All three values must be non-null. Empty strings count as set here, unlike
                    // in IsEmpty.
                    return SolsarixAboutTypeID != null && SolsarixAboutType != null && SolsarixReferenceID != null;
                }
            }

            public virtual bool IsLinked
            {
                get
                {
                    // If this entity has no link of its own, the unprefixed properties of the
                    // non-entity handler are checked instead.
                    return IsLinkedItself || new NonEntitySpecificMailItemHandler(PropHandler, MailItem).IsLinked;
                }
            }

            void Delete(string propName)
            {
                // The entry is set to null rather than removed, so later reads return null without
                // a lookup.
                LocalCache[propName] = null;

                var key = CreateKeyFunc(propName);
                var prop = UserProperties.Find(key);

                if(prop != null)
                {
                    prop.Delete();
                }
            }

            IEnumerable<Guid> GetEntities(bool includeCurrentEntity = true)
            {
                // The current entity is included only when it is non-empty and
                // includeCurrentEntity is true.
                var currentEntityIDList = PropHandler.EntityID != Guid.Empty && includeCurrentEntity ? new Guid[] { PropHandler.EntityID } : new Guid[0];
                // The list is stored under the plain name, not a prefixed key, so every handler on
                // one item shares it.
                var list = UserProperties.Find(EntityListPropName);

                // Union drops duplicate IDs. Guid.Parse throws on any entry that is not a GUID.
                return (list == null || list.Value == null || String.IsNullOrEmpty(list.Value.ToString())) ? currentEntityIDList : currentEntityIDList.Union(list.Value.ToString().Split(',').Select(Guid.Parse));
            }

            IEnumerable<string> GetAboutTypes(bool includeCurrentEntity = true)
            {
                // Each entity gets its own handler keyed by that entity's ID. It yields that
                // entity's about type, or null where none is stored.
                return GetEntities(includeCurrentEntity).Select(entityID => new { entityID, handler = new SingleMailItemHandler(PropHandler, (propName) => CreateKey(entityID, propName), MailItem) }).Select(e => e.handler.SolsarixAboutType);
            }

            public void Unlink()
            {
                // Category names are split on commas and trimmed, and blank entries are dropped.
                var categories = (MailItem.Categories ?? "").Split(',').Where(cat => !String.IsNullOrWhiteSpace(cat)).Select(cat => cat.Trim()).ToArray();
                var entityIDs = GetEntities().Where(entityId => entityId != PropHandler.EntityID).ToArray();
                var existingSolsarixCategories = categories.Where(cat => PropHandler.SolsarixCategories.Contains(cat)).ToArray();

                // This must run before GetAboutTypes(false), which reads the list back from the
                // item, or the current entity's type would still count as in use.
                SetForKey(EntityListPropName, String.Join(",", entityIDs));

                var existingEntityTypes = GetAboutTypes(false).Where(aboutType => !string.IsNullOrEmpty(aboutType)).Distinct().ToArray();
                // Example: the item has categories Account, Contact and Personal, the owned set
                // holds Account and Contact, and another entity's type is Account. Then Contact is
                // the only category removed, leaving "Account, Personal".
                var unlinkedEntityTypes = existingSolsarixCategories.Except(existingEntityTypes);
                var updatedCategories = categories.Except(unlinkedEntityTypes).ToArray();

                // Except yields distinct names, so duplicate categories collapse. Categories
                // become null when none are left.
                MailItem.Categories = updatedCategories.Any() ? String.Join(", ", updatedCategories) : null;

                foreach (var propName in new string[] { SolsarixAboutTypePropName, SolsarixReferenceIDPropName, SolsarixAboutTypeIDPropName, SolsarixCheckedPropName })
                {
                    Delete(propName);
                }
            }

            public void Link(Common.DataModels.SimpleAboutItem aboutItem)
            {
                if (aboutItem != null)
                {
                    // The enum's number is stored as the type ID, and its name is stored as both
                    // the type and the category.
                    SolsarixAboutTypeID = ((int)aboutItem.AboutType).ToString();
                    SolsarixReferenceID = aboutItem.ReferenceID;
                    SolsarixAboutType = aboutItem.AboutType.ToString();

                    var category = aboutItem.AboutType.ToString();

					if (MailItem.Categories == null)
                    {
                        MailItem.Categories = category;
                    }
                    else if(!MailItem.Categories.Split(',').Where(cat => !string.IsNullOrWhiteSpace(cat)).Select(cat => cat.Trim()).Contains(category))
                    {
                        // A new category is put in front of the existing ones.
                        MailItem.Categories = String.Format("{0}, {1}", category, MailItem.Categories);
                    }
                }

                // This runs even when aboutItem is null, so a check time is recorded without a
                // link.
                SolsarixChecked = DateTime.Now.ToString();

                // The result includes the current entity when its ID is non-empty, so the stored
                // list gains it.
                var currentEntityIDList = GetEntities().ToArray();

                SetForKey(EntityListPropName, String.Join(",", currentEntityIDList));
            }

            public bool IsEmpty
            {
                get
                {
                    // The check is true when either value is null or empty.
                    return string.IsNullOrEmpty(SolsarixAboutType) || string.IsNullOrEmpty(SolsarixReferenceID);
                }
            }

            public bool HasBeenChecked
            {
                get
                {
                    // After Unlink, the cached null makes this false on the same handler.
                    return SolsarixChecked != null;
                }
            }

            public SingleMailItemHandler GetNonEntitySpecificData()
            {
                var nonEntityHandler = new NonEntitySpecificMailItemHandler(PropHandler, MailItem);

                // The non-entity handler is returned only when its unprefixed properties form a
                // full link.
                return nonEntityHandler.IsLinked ? nonEntityHandler : null;
            }
        }

        public class NonEntitySpecificMailItemHandler : SingleMailItemHandler
        {
            /// <summary>
            /// The identity key function reads and writes the bare property names.
            /// </summary>
            public NonEntitySpecificMailItemHandler(SolsarixMailItemPropertyHandler propHandler, Microsoft.Office.Interop.Outlook.MailItem mailItem) : base(propHandler, (propName) => propName, mailItem) { }

            public override bool IsLinked
            {
                get
                {
                    // The override is needed because the base IsLinked builds a new
                    // NonEntitySpecificMailItemHandler and asks its IsLinked, which would
                    // otherwise recurse without end.
                    return IsLinkedItself;
                }
            }
        }
    }
}

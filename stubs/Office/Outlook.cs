// Stand-in for Outlook (Microsoft.Office.Interop.Outlook): a session with stores, an inbox of mails kept in memory,
// an explorer and inspectors. Only the members the Outlook add-in touches, plus what the host (stubs/OutlookHost) calls
// to do the user's part (select, open, receive, send).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace Microsoft.Office.Interop.Outlook
{
	public enum OlCategoryColor { olCategoryColorNone = -1, olCategoryColorRed = 0, olCategoryColorDarkRed = 15, olCategoryColorDarkBlue = 22 }
	public enum OlUserPropertyType { olText = 1, olNumber = 3, olDateTime = 5, olYesNo = 6 }
	public enum OlAddressEntryUserType { olExchangeUserAddressEntry = 0, olExchangeRemoteUserAddressEntry = 5, olSmtpAddressEntry = 30 }
	public enum OlDefaultFolders { olFolderSentMail = 5, olFolderInbox = 6 }

	public delegate void ApplicationEvents_11_NewMailExEventHandler(string EntryIDCollection);
	public delegate void ExplorerEvents_10_SelectionChangeEventHandler();
	public delegate void ExplorerEvents_10_ActivateEventHandler();
	public delegate void InspectorsEvents_NewInspectorEventHandler(Inspector Inspector);
	public delegate void InspectorEvents_10_DeactivateEventHandler();
	public delegate void ItemEvents_10_OpenEventHandler(ref bool Cancel);
	public delegate void ItemEvents_10_SendEventHandler(ref bool Cancel);
	public delegate void ItemEvents_10_CloseEventHandler(ref bool Cancel);

	/// <summary>A list Outlook indexes from 1 (by position or by name).</summary>
	public class OlList<T> : IEnumerable
	{
		internal readonly List<T> List = new List<T>();
		public int Count { get { return List.Count; } }
		public T this[object Index] { get { return Index is int ? List[(int)Index - 1] : Find((string)Index); } }
		protected virtual T Find(string name) { throw new ArgumentException(name); }
		public IEnumerator GetEnumerator() { return List.GetEnumerator(); }
	}

	public class Application
	{
		private readonly Explorer explorer;

		public Application(NameSpace session)
		{
			Session = session;
			Inspectors = new Inspectors();
			explorer = new Explorer();
		}

		public NameSpace Session { get; private set; }
		public Inspectors Inspectors { get; private set; }
		public event ApplicationEvents_11_NewMailExEventHandler NewMailEx;

		public Explorer ActiveExplorer() { return explorer; }
		public Inspector ActiveInspector() { return Inspectors.Active; }

		/// <summary>A mail arrives in the default inbox (host).</summary>
		public void Receive(MailItem mail)
		{
			Session.DefaultStore.Inbox.Items.List.Add(mail);
			if (NewMailEx != null)
				NewMailEx(mail.EntryID);
		}
	}

	public class NameSpace
	{
		public NameSpace()
		{
			Stores = new Stores();
			Accounts = new Accounts();
			Categories = new Categories();
		}

		public Stores Stores { get; private set; }
		public Accounts Accounts { get; private set; }
		public Categories Categories { get; private set; }
		public Store DefaultStore { get { return Stores.List[0]; } }

		public object GetItemFromID(string EntryIDItem, object EntryIDStore = null)
		{
			// Only the Inbox and Sent Items of each store are searched, and EntryIDStore is
			// ignored, so an item outside those two folders throws ArgumentException here; Outlook
			// resolves an entry ID to an item in any folder of the store.
			var item = Stores.List.SelectMany(s => s.Inbox.Items.List.Concat(s.Sent.Items.List)).OfType<MailItem>().FirstOrDefault(m => m.EntryID == EntryIDItem);
			if (item == null)
				throw new ArgumentException("No item with ID " + EntryIDItem);
			return item;
		}
	}

	public class Stores : OlList<Store>
	{
		public void Add(Store store) { List.Add(store); }
	}

	public class Accounts : OlList<Account>
	{
		public void Add(Account account) { List.Add(account); }
	}

	public class Store
	{
		public Store(string storeID, string displayName, bool cachedExchange)
		{
			StoreID = storeID;
			DisplayName = displayName;
			IsCachedExchange = cachedExchange;
			Inbox = new Folder("Inbox");
			Sent = new Folder("Sent Items");
		}

		public string StoreID { get; private set; }
		public string DisplayName { get; private set; }
		public bool IsCachedExchange { get; private set; }
		internal Folder Inbox { get; private set; }
		internal Folder Sent { get; private set; }

		public Folder GetDefaultFolder(OlDefaultFolders FolderType)
		{
			// Any folder type other than the inbox gives Sent Items here, while Outlook returns
			// the default folder of the kind asked for.
			return FolderType == OlDefaultFolders.olFolderInbox ? Inbox : Sent;
		}
	}

	public class Account
	{
		public Account(string displayName, string smtpAddress, Store deliveryStore)
		{
			DisplayName = displayName;
			SmtpAddress = smtpAddress;
			DeliveryStore = deliveryStore;
		}

		public string DisplayName { get; private set; }
		public string SmtpAddress { get; private set; }
		public Store DeliveryStore { get; private set; }
	}

	public class Folder
	{
		internal Folder(string name) { Name = name; Items = new Items(); }
		public string Name { get; private set; }
		public Items Items { get; private set; }
	}

	public class Items : OlList<object>
	{
		/// <summary>
		/// Appends the given mail, whereas Outlook's Items.Add takes an item type and creates a new
		/// item in the folder.
		/// </summary>
		public void Add(MailItem mail) { List.Add(mail); }
	}

	public class Category
	{
		public string Name { get; internal set; }
		public OlCategoryColor Color { get; internal set; }
	}

	public class Categories : OlList<Category>
	{
		protected override Category Find(string name) { return List.FirstOrDefault(c => c.Name == name); }

		public Category Add(string Name, object Color = null, object ShortcutKey = null)
		{
			var category = new Category { Name = Name, Color = Color is OlCategoryColor ? (OlCategoryColor)Color : OlCategoryColor.olCategoryColorNone };
			List.Add(category);
			return category;
		}
	}

	public class Explorer : ExplorerEvents_10_Event
	{
		public Explorer() { Selection = new Selection(); }

		public Selection Selection { get; private set; }
		public event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange;
		private ExplorerEvents_10_ActivateEventHandler activate;
		event ExplorerEvents_10_ActivateEventHandler ExplorerEvents_10_Event.Activate { add { activate += value; } remove { activate -= value; } }

		/// <summary>The user selects these items in the explorer (host).</summary>
		public void Select(IEnumerable<object> items)
		{
			Selection.List.Clear();
			Selection.List.AddRange(items);
			if (SelectionChange != null)
				SelectionChange();
		}

		/// <summary>The explorer window comes to the front.</summary>
		public void Activate()
		{
			if (activate != null)
				activate();
		}
	}

	public interface ExplorerEvents_10_Event
	{
		event ExplorerEvents_10_ActivateEventHandler Activate;
	}

	public class Selection : OlList<object> { }

	public class Inspectors : OlList<Inspector>
	{
		public event InspectorsEvents_NewInspectorEventHandler NewInspector;
		internal Inspector Active { get; private set; }

		/// <summary>Opens an item in a new inspector, which becomes the active one (host).</summary>
		public Inspector Open(object item, object wordEditor)
		{
			if (Active != null)
				Active.OnDeactivate();
			var inspector = new Inspector(item, wordEditor);
			List.Add(inspector);
			Active = inspector;
			if (item is MailItem)
				((MailItem)item).Inspector = inspector;
			if (NewInspector != null)
				NewInspector(inspector);
			return inspector;
		}

		/// <summary>Closes the active inspector (host).</summary>
		public void CloseActive()
		{
			if (Active == null)
				return;
			Active.OnDeactivate();
			List.Remove(Active);
			if (Active.CurrentItem is MailItem)
				((MailItem)Active.CurrentItem).Inspector = null;
			Active = null;
		}
	}

	public class Inspector
	{
		internal Inspector(object item, object wordEditor) { CurrentItem = item; WordEditor = wordEditor; }

		public object CurrentItem { get; private set; }
		/// <summary>The Word document of the mail's body (a Microsoft.Office.Interop.Word.Document).</summary>
		public object WordEditor { get; private set; }
		public event InspectorEvents_10_DeactivateEventHandler Deactivate;

		internal void OnDeactivate()
		{
			if (Deactivate != null)
				Deactivate();
		}
	}

	public interface ItemEvents_10_Event
	{
		event ItemEvents_10_OpenEventHandler Open;
		event ItemEvents_10_SendEventHandler Send;
		event ItemEvents_10_CloseEventHandler Close;
	}

	public class MailItem : ItemEvents_10_Event
	{
		private static int lastID;
		private ItemEvents_10_SendEventHandler send;
		private ItemEvents_10_CloseEventHandler close;

		public MailItem()
		{
			// Each mail gets its ID from a shared counter at construction, as eight hex digits
			// (the tenth mail is 0000000A); Outlook leaves a new item's EntryID empty until it is
			// first saved.
			EntryID = (++lastID).ToString("X8");
			Attachments = new Attachments();
			Recipients = new Recipients();
			UserProperties = new UserProperties();
		}

		public string EntryID { get; private set; }
		public string Subject { get; set; }
		public string Body { get; set; }
		public string HTMLBody { get; set; }
		public string SenderName { get; set; }
		public string SenderEmailType { get; set; }
		public string SenderEmailAddress { get; set; }
		public AddressEntry Sender { get; set; }
		public string CC { get; set; }
		public string BCC { get; set; }
		public DateTime SentOn { get; set; }
		public string Categories { get; set; }
		public Attachments Attachments { get; private set; }
		public Recipients Recipients { get; private set; }
		public UserProperties UserProperties { get; private set; }
		public Inspector GetInspector { get { return Inspector; } }
		internal Inspector Inspector { get; set; }
		/// <summary>How often Save ran, and whether Send went through (read by the host).</summary>
		public int SaveCount { get; private set; }
		public bool Sent { get; private set; }

		/// <summary>
		/// Open is never raised by this stub, not even by Inspectors.Open, and neither is Close,
		/// while Outlook raises Open when an item opens in an inspector.
		/// </summary>
		public event ItemEvents_10_OpenEventHandler Open;
		event ItemEvents_10_SendEventHandler ItemEvents_10_Event.Send { add { send += value; } remove { send -= value; } }
		event ItemEvents_10_CloseEventHandler ItemEvents_10_Event.Close { add { close += value; } remove { close -= value; } }

		/// <summary>
		/// Save only counts calls, and nothing is stored, while Outlook persists the item.
		/// </summary>
		public void Save() { SaveCount++; }

		/// <summary>Sends the mail unless a Send handler cancels it.</summary>
		public void Send()
		{
			// Send only records whether a handler cancelled: the mail is not filed in Sent Items
			// and SentOn stays unset, unlike a mail that Outlook sends.
			bool cancel = false;
			if (send != null)
				send(ref cancel);
			Sent = !cancel;
		}
	}

	public class Attachments : OlList<Attachment>
	{
		/// <summary>Attaches a file (host).</summary>
		public Attachment Add(string path)
		{
			var attachment = new Attachment(path, List.Count + 1);
			List.Add(attachment);
			return attachment;
		}
	}

	public class Attachment
	{
		private readonly string source;

		internal Attachment(string source, int index) { this.source = source; Index = index; FileName = Path.GetFileName(source); }

		public string FileName { get; private set; }
		public int Index { get; private set; }

		public void SaveAsFile(string Path) { File.Copy(source, Path, true); }
	}

	public class Recipients : OlList<Recipient>
	{
		public Recipient Add(string Name)
		{
			// The name is kept as the SMTP address as it stands, with no address-book resolution,
			// while Outlook resolves a recipient's name.
			var recipient = new Recipient(Name, Name);
			List.Add(recipient);
			return recipient;
		}
	}

	public class Recipient
	{
		public Recipient(string name, string address)
		{
			Name = name;
			Address = address;
			AddressEntry = new AddressEntry { Name = name, Address = address, Type = "SMTP", AddressEntryUserType = OlAddressEntryUserType.olSmtpAddressEntry };
		}

		public string Name { get; private set; }
		public string Address { get; private set; }
		public AddressEntry AddressEntry { get; set; }
	}

	public class AddressEntry
	{
		public string Name { get; set; }
		public string Address { get; set; }
		/// <summary>"SMTP", or "EX" for an Exchange entry (Address is then the X.500 name).</summary>
		public string Type { get; set; }
		public OlAddressEntryUserType AddressEntryUserType { get; set; }
		/// <summary>The Exchange user's SMTP address.</summary>
		public string SmtpAddress { get; set; }
		public PropertyAccessor PropertyAccessor { get { return new PropertyAccessor(this); } }

		public ExchangeUser GetExchangeUser()
		{
			return Type == "EX" && SmtpAddress != null ? new ExchangeUser { PrimarySmtpAddress = SmtpAddress } : null;
		}
	}

	public class ExchangeUser
	{
		public string PrimarySmtpAddress { get; internal set; }
	}

	public class PropertyAccessor
	{
		private readonly AddressEntry entry;
		internal PropertyAccessor(AddressEntry entry) { this.entry = entry; }

		/// <summary>Knows PR_SMTP_ADDRESS only.</summary>
		public object GetProperty(string SchemaName)
		{
			// Any other schema name throws here, while Outlook's PropertyAccessor reads any MAPI
			// property the entry has.
			if (SchemaName == "http://schemas.microsoft.com/mapi/proptag/0x39FE001E")
				return entry.SmtpAddress;
			throw new ArgumentException("Unknown property " + SchemaName);
		}
	}

	public class UserProperties : OlList<UserProperty>
	{
		public UserProperty Find(string Name, object Custom = null)
		{
			return List.FirstOrDefault(p => p.Name == Name);
		}

		/// <summary>A property kept off the folder's fields starts hidden (PR_ATTR_HIDDEN in its flags).</summary>
		public UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null)
		{
			// Type and DisplayFormat are ignored, so Value starts null whatever type is asked for,
			// whereas Outlook creates a property of the given type.
			var property = (UserProperty)Activator.CreateInstance(UserProperty.FlagsType);
			property.Name = Name;
			property.Owner = this;
			property.Flags = false.Equals(AddToFolderFields) ? 4 : 0;
			List.Add(property);
			return property;
		}
	}

	/// <summary>
	/// A named value on a mail. Outlook reaches its flags only late-bound by dispatch id ("[DispID=107]"); FlagsType is
	/// a subclass made with Reflection.Emit that has a property of exactly that name.
	/// </summary>
	public class UserProperty
	{
		internal static readonly Type FlagsType = DefineFlagsType();

		public string Name { get; internal set; }
		public object Value { get; set; }
		public long Flags { get; set; }
		internal UserProperties Owner;

		public void Delete() { Owner.List.Remove(this); }

		private static Type DefineFlagsType()
		{
			var module = AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("OutlookUserProperty"), AssemblyBuilderAccess.Run).DefineDynamicModule("OutlookUserProperty");
			var type = module.DefineType("Microsoft.Office.Interop.Outlook.UserPropertyClass", TypeAttributes.Public, typeof(UserProperty));
			var property = type.DefineProperty("[DispID=107]", PropertyAttributes.None, typeof(long), null);
			var attributes = MethodAttributes.Public | MethodAttributes.SpecialName | MethodAttributes.HideBySig;
			var get = type.DefineMethod("get_DispID107", attributes, typeof(long), Type.EmptyTypes);
			var il = get.GetILGenerator();
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Call, typeof(UserProperty).GetProperty("Flags").GetGetMethod());
			il.Emit(OpCodes.Ret);
			var set = type.DefineMethod("set_DispID107", attributes, null, new[] { typeof(long) });
			il = set.GetILGenerator();
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_1);
			il.Emit(OpCodes.Call, typeof(UserProperty).GetProperty("Flags").GetSetMethod());
			il.Emit(OpCodes.Ret);
			property.SetGetMethod(get);
			property.SetSetMethod(set);
			type.DefineDefaultConstructor(MethodAttributes.Public);
			return type.CreateType();
		}
	}
}

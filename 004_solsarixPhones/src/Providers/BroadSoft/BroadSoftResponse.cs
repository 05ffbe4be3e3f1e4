using System;
using System.Net;
using System.Xml;

namespace solsarix.Phones.Providers.BroadSoft
{
	/// <summary>
	/// A reply of the XSI server; ParseResponse picks the subclass by the root element's name.
	/// </summary>
	internal class BroadSoftResponse
	{
		public HttpStatusCode StatusCode { get; set; }

		public virtual void Parse(XmlDocument xdoc) { }
	}

	/// <summary>
	/// XSI-Events answer to a subscription: its id and how long it lasts (the server gives seconds).
	/// </summary>
	internal class SubscribeResponse : BroadSoftResponse
	{
		public string SubscriptionID { get; set; }
		public int ExpirationMS { get; set; }

		public override void Parse(XmlDocument xdoc)
		{
			SubscriptionID = xdoc.GetElementsByTagName("subscriptionId")[0].InnerText;
			ExpirationMS = int.Parse(xdoc.GetElementsByTagName("expires")[0].InnerText) * 1000;
		}
	}

	/// <summary>
	/// An XSI-Events "Event" sent to the callback URL.
	/// </summary>
	internal class PhoneEvent : BroadSoftResponse
	{
	}
}

/*
 * Dials outbound calls through Windows TAPI 3 COM objects. Initialize only stores the settings.
 * The TAPI object is created lazily on the first InitiateCall, which picks the address whose name
 * matches TapiProviderName, translates the number, prefixes DialOutPrefix and connects. The TAPI
 * instance and the chosen address are kept for later calls and shut down in Dispose.
 */
using System;
using System.Collections.Generic;
using TapiTypeLib;
using System.Runtime.InteropServices;

namespace solsarix.Phones.Providers.Tapi
{
	public class TapiProvider : IPhoneProvider
	{
		private string DialOutPrefix = "";
		private string TapiProviderName = "";

		private TapiTypeLib.ITAddress tapiAddress = null;
		private TapiTypeLib.TAPI tapi = null;

		#region IPhoneProvider Members

		public event IncomingCallHandler OnIncomingCall { add { } remove { } } 
		public bool CanServerDial { get { return false; } }
		public bool CanLocalDial { get { return true; } }
		public bool CanAccept { get { return false; } }

		/// <summary>
		/// Both keys must exist, or the indexer throws KeyNotFoundException. An empty DialOutPrefix
		/// is allowed, but an empty TapiProviderName is not.
		/// </summary>
		public void Initialize(Dictionary<string, string> properties)
		{
			DialOutPrefix = properties["DialOutPrefix"];
			TapiProviderName = properties["TapiProviderName"];
			if (string.IsNullOrEmpty(TapiProviderName))
				throw new InvalidOperationException("Tapi Provider Name must have a value.");
		}

		/// <summary>
		/// Once setup succeeds, tapi stays non-null and later calls skip this block. Any failure
		/// shuts TAPI down and leaves tapi null, so the next call starts over.
		/// </summary>
		private void IntializeTapi()
		{
			if (tapi == null)
			{
				try
				{
					tapi = new TapiTypeLib.TAPI();
					tapi.Initialize();
					foreach (dynamic address in tapi.Addresses)
					{
						TapiTypeLib.ITAddress thisAddress = (TapiTypeLib.ITAddress)address;
						// The comparison ignores case, and the first matching address wins.
						if (String.Compare(thisAddress.AddressName, TapiProviderName, true) == 0)
						{
							tapiAddress = thisAddress;
							break;
						}
					}
					if (tapiAddress == null)
					{
						// Shut down and clear tapi, so the next call retries from scratch.
						tapi.Shutdown();
						tapi = null;
						throw new InvalidOperationException("Unable to find tapi provider.");
					}
				}
				catch (System.Runtime.InteropServices.COMException ex)
				{
					if (tapi != null)
						tapi.Shutdown();
					tapi = null;
					throw new PhoneException("COM interop for the TAPI phone provider encountered an exception.", ex);
				}
			}
		}
		public void InitiateCall(string phoneNumber)
		{
			IntializeTapi();
			ITAddressTranslation addressTranslator = (ITAddressTranslation)tapiAddress;
			// TAPI turns the number into a dialable string. With DialOutPrefix "9", the call goes
			// to "9" followed by that string.
			ITAddressTranslationInfo addressInfo = addressTranslator.TranslateAddress(phoneNumber, 0, 0);
			ITBasicCallControl basicCallControl = tapiAddress.CreateCall(DialOutPrefix + addressInfo.DialableString, TapiConstants.LINEADDRESSTYPE_PHONENUMBER, TapiConstants.TAPIMEDIATYPE_AUDIO);

			var stream = basicCallControl as ITStreamControl;

			// A call that exposes stream control is rejected. Only calls without it reach Connect.
			if (stream != null)
			{
				throw new NotSupportedException("TAPI provider currently isn't supported.");
			}

			// Connect(false) returns without waiting for the call to connect.
			basicCallControl.Connect(false);
		}

		public void BeginListenForCall() { throw new NotImplementedException(); }

		public void EndListenForCall() { throw new NotImplementedException(); }

		public void Dispose()
		{
			if (tapi != null)
				tapi.Shutdown();
		}

		#endregion
	}
}

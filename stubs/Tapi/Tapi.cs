// Stand-in for the TAPI 3 COM object (TapiTypeLib.TAPI) and ITStreamControl, which need Windows
// telephony: a device whose line addresses are named by SOLSARIX_TAPI_ADDRESSES (';'-separated,
// default "Stand-in TAPI Line"). A connected call is appended as "address<TAB>dialable string" to the
// file named by SOLSARIX_TAPI_LOG (default solsarix-tapi-calls.log in the temp folder).
// Compiled into solsarix.Phones, as the embedded interop types of TapiTypeLib were.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TapiTypeLib
{
	public interface ITStreamControl
	{
	}

	public class TAPI
	{
		private List<ITAddress> addresses;

		public void Initialize()
		{
			string names = Environment.GetEnvironmentVariable("SOLSARIX_TAPI_ADDRESSES");
			addresses = (string.IsNullOrEmpty(names) ? "Stand-in TAPI Line" : names).Split(';')
				.Select(n => (ITAddress)new StandInAddress(n.Trim())).ToList();
		}

		public IEnumerable Addresses { get { return addresses; } }

		public void Shutdown() { addresses = null; }

		private class StandInAddress : ITAddress, ITAddressTranslation
		{
			public StandInAddress(string name) { AddressName = name; }

			public string AddressName { get; private set; }

			// No location rules: the dialable string is the address's digits, '*' and '#'.
			public ITAddressTranslationInfo TranslateAddress(string pAddressToTranslate, int lCard, int lTranslateOptions)
			{
				return new Translation { DialableString = new string(pAddressToTranslate.Where(c => char.IsDigit(c) || c == '*' || c == '#').ToArray()) };
			}

			public ITBasicCallControl CreateCall(string pDestAddress, int lAddressType, int lMediaTypes)
			{
				return new StandInCall(AddressName, pDestAddress);
			}
		}

		private class Translation : ITAddressTranslationInfo
		{
			public string DialableString { get; set; }
		}

		private class StandInCall : ITBasicCallControl
		{
			private readonly string address, destination;

			public StandInCall(string address, string destination) { this.address = address; this.destination = destination; }

			public void Connect(bool fSync)
			{
				string log = Environment.GetEnvironmentVariable("SOLSARIX_TAPI_LOG");
				File.AppendAllText(string.IsNullOrEmpty(log) ? Path.Combine(Path.GetTempPath(), "solsarix-tapi-calls.log") : log, address + "\t" + destination + Environment.NewLine);
			}
		}
	}
}

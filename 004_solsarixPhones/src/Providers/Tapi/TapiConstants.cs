/*
 * Holds TAPI 3 constants under their platform names: CLSID strings for terminal classes, protocol
 * GUID strings, and integer values for address types, digit modes and media types.
 */
namespace solsarix.Phones.Providers.Tapi
{
	internal class TapiConstants
	{
		/// <summary>
		/// The CLSID and protocol values are kept as braced GUID strings. TapiProvider uses only
		/// LINEADDRESSTYPE_PHONENUMBER and TAPIMEDIATYPE_AUDIO from this class.
		/// </summary>
		public const string CLSID_String_FilePlaybackTerminal = "{0CB9914C-79CD-47DC-ADB0-327F47CEFB20}";
		public const string CLSID_String_FileRecordingTerminal = "{521F3D06-C3D0-4511-8617-86B9A783DA77}";
		public const string CLSID_String_HandsetTerminal = "{AAF578EB-DC70-11D0-8ED3-00C04FB6809F}";
		public const string CLSID_String_HeadsetTerminal = "{AAF578ED-DC70-11D0-8ED3-00C04FB6809F}";
		public const string CLSID_String_MediaStreamTerminal = "{E2F7AEF7-4971-11D1-A671-006097C9A2E8}";
		public const string CLSID_String_MicrophoneTerminal = "{AAF578EF-DC70-11D0-8ED3-00C04FB6809F}";
		public const string CLSID_String_SpeakerphoneTerminal = "{AAF578EE-DC70-11D0-8ED3-00C04FB6809F}";
		public const string CLSID_String_SpeakersTerminal = "{AAF578F0-DC70-11D0-8ED3-00C04FB6809F}";
		public const string CLSID_String_VideoInputTerminal = "{AAF578EC-DC70-11D0-8ED3-00C04FB6809F}";
		public const string CLSID_String_VideoWindowTerm = "{F7438990-D6EB-11D0-82A6-00AA00B5CA1B}";
		/// <summary>
		/// Within each group (address type, digit mode, media type), every value is a distinct
		/// power of two. Values from one group can therefore be combined with bitwise OR and tested
		/// with AND.
		/// </summary>
		public const int LINEADDRESSTYPE_DOMAINNAME = 8;
		public const int LINEADDRESSTYPE_EMAILNAME = 4;
		public const int LINEADDRESSTYPE_IPADDRESS = 16;
		public const int LINEADDRESSTYPE_PHONENUMBER = 1;
		public const int LINEADDRESSTYPE_SDP = 2;
		public const int LINEDIGITMODE_DTMF = 2;
		public const int LINEDIGITMODE_DTMFEND = 4;
		public const int LINEDIGITMODE_PULSE = 1;
		public const int TAPIMEDIATYPE_AUDIO = 8;
		public const int TAPIMEDIATYPE_DATAMODEM = 16;
		public const int TAPIMEDIATYPE_G3FAX = 32;
		public const int TAPIMEDIATYPE_MULTITRACK = 65536;
		public const int TAPIMEDIATYPE_VIDEO = 32768;
		public const string TAPIPROTOCOL_String_H323 = "{831CE2D7-83B5-11D1-BB5C-00C04FB6809F}";
		public const string TAPIPROTOCOL_String_Multicast = "{831CE2D8-83B5-11D1-BB5C-00C04FB6809F}";
		public const string TAPIPROTOCOL_String_PSTN = "{831CE2D6-83B5-11D1-BB5C-00C04FB6809F}";
	}
}

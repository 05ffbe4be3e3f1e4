/*
 * Declares COM interop interfaces for address translation and call creation. TranslateAddress
 * returns an ITAddressTranslationInfo carrying a DialableString, and ITAddress.CreateCall returns
 * an ITBasicCallControl whose Connect takes a synchronous flag. Calls bind through the interface
 * GUIDs and DispIds, so these must match the registered type library.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TapiTypeLib
{
	/// <summary>
	/// TypeIdentifier together with ComImport makes this local declaration equivalent to the
	/// same-GUID interface in the type library, so no separate interop assembly is needed at run
	/// time.
	/// </summary>
	[Guid("0C4D8F03-8DDB-11D1-A09E-00805FC147D3")]
	[ComImport]
	[TypeIdentifier]
	public interface ITAddressTranslation
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(262145)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ITAddressTranslationInfo TranslateAddress([In] [MarshalAs(UnmanagedType.BStr)] string pAddressToTranslate, [In] int lCard, [In] int lTranslateOptions);
	}

	[Guid("B1EFC386-9355-11D0-835C-00AA003CCABD")]
	[ComImport]
	[TypeIdentifier]
	public interface ITAddress
	{
		[DispId(65538)]
		string AddressName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65538)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(65541)]
		ITBasicCallControl CreateCall([In] [MarshalAs(UnmanagedType.BStr)] string pDestAddress, [In] int lAddressType, [In] int lMediaTypes);
	}

	[Guid("AFC15945-8D40-11D1-A09E-00805FC147D3")]
	[ComImport]
	[TypeIdentifier]
	public interface ITAddressTranslationInfo
	{
		[DispId(1)]
		string DialableString
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
	}

	[Guid("B1EFC389-9355-11D0-835C-00AA003CCABD")]
	[ComImport]
	[TypeIdentifier]
	public interface ITBasicCallControl
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(131075)]
		void Connect([In] bool fSync);
	}
}

/*
 * Declares the COM IObjectSafety interface with an IUnknown-based layout under its fixed IID, so
 * both COM classes can implement it.
 */
using System;
using System.Runtime.InteropServices;

namespace Torvodex.OLAP.ServerExtension
{
	using System.Runtime.CompilerServices;

	/// Summary description for IObjectSafety.
	[ComImport]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[System.Runtime.InteropServices.Guid("CB5BDC81-93C1-11CF-8F20-00805F2CD064")]
	internal interface IObjectSafety
	{
		/// <summary>
		/// PreserveSig keeps the HRESULT as the int return value instead of turning failure codes
		/// into exceptions.
		/// </summary>
		[PreserveSig]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int GetInterfaceSafetyOptions(
			ref Guid riid,
			out int pdwSupportedOptions,
			out int pdwEnabledOptions);

		[PreserveSig]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int SetInterfaceSafetyOptions(
			ref Guid riid,
			int dwOptionSetMask,
			int dwEnabledOptions);
	}
}

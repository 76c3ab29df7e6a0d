/*
 * Declares a hidden, dispatch-only COM interface with two print-setup calls, invoked through
 * IDispatch by DispIds 10 and 11.
 */
namespace EvroLix.InteropSpreadsheet
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[Guid("05EF9D3D-D7CD-4B33-ACAC-41195D3CA18D"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComImport]
	public interface IPrintSetup
	{
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)]
		void RestoreDefaults();
		/// <summary>
		/// Returns the boolean the server reports after showing its print dialog.
		/// </summary>
		[DispId(11), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		bool ShowPrintDialog();
	}
}

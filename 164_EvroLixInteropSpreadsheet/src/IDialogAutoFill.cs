/*
 * Exposes one IDispatch call, Show, on the IDialogAutoFill object, so .NET code can open it
 * late-bound.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("650ADBB8-4549-4B4A-8C70-082FA5CBC5C2")]
	[ComImport]
	public interface IDialogAutoFill
	{
		/// <summary>
		/// Dispatched as DispId 6, which must match the id the host reports.
		/// </summary>
		[DispId(6)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		bool Show();
	}
}

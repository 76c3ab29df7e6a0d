/*
 * Exposes one IDispatch call, Show, on the IDialogAutoFormat object, so .NET code can open it
 * late-bound.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("CAE322CC-F372-4E2A-AB86-F24FE33D97BE")]
	[ComImport]
	public interface IDialogAutoFormat
	{
		/// <summary>
		/// Dispatched as DispId 8, which must match the id the host reports.
		/// </summary>
		[DispId(8)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		bool Show();
	}
}

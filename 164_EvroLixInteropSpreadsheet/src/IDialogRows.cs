/*
 * Exposes one IDispatch call, Show, on the IDialogRows object, so .NET code can open it
 * late-bound.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("B3AE8B3D-D646-4B4E-927F-1253015FDA75")]
	[ComImport]
	public interface IDialogRows
	{
		/// <summary>
		/// Dispatched as DispId 6, which must match the id the host reports.
		/// </summary>
		[DispId(6)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		bool Show();
	}
}

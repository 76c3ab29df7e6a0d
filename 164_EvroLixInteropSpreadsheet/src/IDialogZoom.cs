/*
 * Exposes one IDispatch call, Show, on the IDialogZoom object, so .NET code can open it
 * late-bound.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("3BB0F666-EEC7-4EAB-86EC-0B74902512B6")]
	[ComImport]
	public interface IDialogZoom
	{
		/// <summary>
		/// DispId 2 is scoped to this interface, so other dialogs using 2 cause no clash.
		/// </summary>
		[DispId(2)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		bool Show();
	}
}

/*
 * Exposes one IDispatch call, Show, on the IDialogDeleteCells object, so .NET code can open it
 * late-bound.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("221DD0A1-CBB4-4475-B5A1-3D4DDFE042A1")]
	[ComImport]
	public interface IDialogDeleteCells
	{
		/// <summary>
		/// DispId 2 is scoped to this interface, so other dialogs using 2 cause no clash.
		/// </summary>
		[DispId(2)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		bool Show();
	}
}

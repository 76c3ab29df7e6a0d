/*
 * Exposes one IDispatch call, Show, on the IDialogInsertCells object, so .NET code can open it
 * late-bound.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("67383661-3A5C-4C11-B68A-5C3ED2B15852")]
	[ComImport]
	public interface IDialogInsertCells
	{
		/// <summary>
		/// DispId 2 is scoped to this interface, so other dialogs using 2 cause no clash.
		/// </summary>
		[DispId(2)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		bool Show();
	}
}

/*
 * Exposes one IDispatch call, Show, on the IDialogInsertNote object, so .NET code can open it
 * late-bound.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("D377BAE7-5365-4033-A16F-C37F9EEA0B3C")]
	[ComImport]
	public interface IDialogInsertNote
	{
		/// <summary>
		/// DispId 2 is scoped to this interface, so other dialogs using 2 cause no clash.
		/// </summary>
		[DispId(2)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		bool Show();
	}
}

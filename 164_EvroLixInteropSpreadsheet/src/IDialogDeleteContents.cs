/*
 * Exposes one IDispatch call, Show, on the IDialogDeleteContents object, so .NET code can open it
 * late-bound.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("3D80BF49-2A86-4F7B-8A0C-D9A9C2FAAFB4")]
	[ComImport]
	public interface IDialogDeleteContents
	{
		/// <summary>
		/// DispId 2 is scoped to this interface, so other dialogs using 2 cause no clash.
		/// </summary>
		[DispId(2)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		bool Show();
	}
}

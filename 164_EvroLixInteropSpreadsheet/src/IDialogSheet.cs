/*
 * Exposes one IDispatch call, Show, on the IDialogSheet object, so .NET code can open it
 * late-bound.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("264E0BFB-2F81-4D49-A53A-1F27EE3D46A1")]
	[ComImport]
	public interface IDialogSheet
	{
		/// <summary>
		/// Dispatched as DispId 3, which must match the id the host reports.
		/// </summary>
		[DispId(3)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		bool Show();
	}
}

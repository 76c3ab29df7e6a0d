/*
 * Exposes one IDispatch call, Show, on the IDialogColumns object, so .NET code can open it
 * late-bound.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("B99F4D3F-902F-4535-8EC5-0F9481BDF147")]
	[ComImport]
	public interface IDialogColumns
	{
		/// <summary>
		/// Dispatched as DispId 4, which must match the id the host reports.
		/// </summary>
		[DispId(4)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		bool Show();
	}
}

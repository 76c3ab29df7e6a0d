/*
 * Exposes one IDispatch call, Show, on the IDialogDrawingObjects object, so .NET code can open it
 * late-bound.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("AB6AEF49-1C8E-406E-A8DF-5F09C6CC54C0")]
	[ComImport]
	public interface IDialogDrawingObjects
	{
		/// <summary>
		/// Dispatched as DispId 47, which must match the id the host reports.
		/// </summary>
		[DispId(47)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		bool Show();
	}
}

/*
 * Declares the hidden dispatch interface IPanes for a pane collection. It fetches a Pane by an
 * optional VARIANT key, adds one by split direction and position, and deletes one by direction and
 * index.
 */
namespace EvroLix.InteropSpreadsheet
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[ComImport, 
	Guid("36EE7AC5-C6AF-4357-B17A-05141B84FBBD"), 
	InterfaceType(ComInterfaceType.InterfaceIsIDispatch), 
	TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
	public interface IPanes
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig, DispId(4)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Pane Item([Optional, MarshalAs(UnmanagedType.Struct)] object Item);
		/// <summary>
		/// Add places the new pane by Position, while Delete finds its pane by Index, so the int
		/// means different things in the two calls. In both, Horizontal chooses the direction.
		/// </summary>
		[PreserveSig, DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Pane Add(bool Horizontal, int Position);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig, DispId(6)]
		bool Delete(bool Horizontal, int Index);
	}
}

/*
 * Declares the dispatch interface for a collection of Arc objects. It can create an element at
 * given int coordinates, run collection-level actions such as z-order, cut, copy, delete, select
 * and group, and fetch one element by position or by name. Item, NamedItem, Add and Duplicate
 * return Arc, and Group returns GroupObject, each marshalled as a COM interface pointer. The ids
 * start at 65555 and run one apart in declaration order.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("E25781D9-1498-450F-8275-FE715ADDB10A")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
	public interface IArcs
	{
		/// <summary>
		/// Left, Top, Width and Height are plain ints, so fractional positions cannot pass through
		/// this signature. The new element comes back as an interface pointer.
		/// </summary>
		[DispId(65555)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		Arc Add(int Left, int Top, int Width, int Height);
		[DispId(65556)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void BringToFront();
		/// <summary>
		/// FHidden hides this member from type-library browsers, but it can still be called through
		/// its DispId.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(65557)]
		void Cut();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(65558)]
		void Delete();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(65559)]
		Arc Duplicate();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(65560)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		GroupObject Group();
		/// <summary>
		/// Looks an element up by integer position. NamedItem, at the last id, is the string-keyed
		/// counterpart.
		/// </summary>
		[DispId(65561)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		Arc Item(int Index);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(65562)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		void Select();
		[DispId(65563)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SendToBack();
		/// <summary>
		/// CopyPicture comes after SendToBack here at 65564, while IArc puts it before SendToBack.
		/// Dispatch depends only on the id, never on the order of declaration.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(65564)]
		void CopyPicture([MarshalAs(UnmanagedType.Struct)][Optional] object Appearance, [Optional][MarshalAs(UnmanagedType.Struct)] object Format);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(65565)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		void Copy();
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(65566)]
		Arc NamedItem([MarshalAs(UnmanagedType.BStr)] string ItemName);
	}
}

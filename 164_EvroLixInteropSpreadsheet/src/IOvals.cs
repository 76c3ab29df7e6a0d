/*
 * Declares the hidden dispatch interface IOvals for a collection of ovals. Through it a caller can
 * create an oval at a given rectangle, fetch one by position or by name, and act on the whole set
 * with z-order, clipboard, grouping, selection and delete calls. Add, Duplicate, Item and
 * NamedItem each return an Oval interface wrapped by the runtime, while Group returns a
 * GroupObject. The ids run without a gap from 65555 to 65566.
 */
namespace EvroLix.InteropSpreadsheet
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[ComImport, 
	Guid("6524ADF3-CE19-477D-B4B6-43036F987400"), 
	InterfaceType(ComInterfaceType.InterfaceIsIDispatch), 
	TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
	public interface IOvals
	{
		/// <summary>
		/// The four ints go in the order Left, Top, Width, Height. Because all four share one type,
		/// swapped arguments compile without any warning.
		/// </summary>
		[PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(65555)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Oval Add(int Left, int Top, int Width, int Height);
		[PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(65556)]
		void BringToFront();
		/// <summary>
		/// Cut, Duplicate, Group, Select and Copy are flagged FHidden, which affects browsing only
		/// and not dispatch.
		/// </summary>
		[DispId(65557), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig]
		void Cut();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig, DispId(65558)]
		void Delete();
		[PreserveSig, TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(65559)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Oval Duplicate();
		[TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(65560), PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		GroupObject Group();
		/// <summary>
		/// Item looks up by an int Index, and NamedItem at 65566 looks up by a BSTR name. No member
		/// here has DispId 0, so the interface exposes no default member.
		/// </summary>
		[DispId(65561), PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Oval Item(int Index);
		[DispId(65562), TypeLibFunc(TypeLibFuncFlags.FHidden), PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void Select();
		[DispId(65563), PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void SendToBack();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig, DispId(65564)]
		void CopyPicture([Optional, MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional, MarshalAs(UnmanagedType.Struct)] object Format);
		[PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(65565)]
		void Copy();
		[PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(65566)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Oval NamedItem([MarshalAs(UnmanagedType.BStr)] string ItemName);
	}
}

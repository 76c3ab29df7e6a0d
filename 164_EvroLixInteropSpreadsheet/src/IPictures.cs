/*
 * Declares a hidden, dispatch-only COM interface for a collection of pictures. Through it managed
 * code can add a picture at a given rectangle, fetch one by index or name, and act on the whole
 * set: z-order, delete, copy and grouping. Because it is marked ComImport and
 * InterfaceIsIDispatch, each call goes through IDispatch by its member's DispId, not by vtable
 * position, so the DispIds and the Guid must match what the COM server publishes.
 */
namespace EvroLix.InteropSpreadsheet
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The Guid is the interface identity COM is asked for when an object is cast to this type, so
	/// it must stay unchanged.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), Guid("935D83FA-1F21-4376-A432-4CDD9E1E040B"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPictures
	{
		/// <summary>
		/// The returned interface pointer is wrapped as EditorPicture. Left, Top, Width and Height
		/// give the new picture's rectangle as plain integers, with no unit fixed by this
		/// declaration.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10013)]
		EditorPicture Add(int Left, int Top, int Width, int Height);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10014)]
		void BringToFront();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x10015)]
		void Cut();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10016)]
		void Delete();
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x10017)]
		EditorPicture Duplicate();
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x10018)]
		GroupObject Group();
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10019)]
		EditorPicture Item(int Index);
		[TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1001a)]
		void Select();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1001b)]
		void SendToBack();
		/// <summary>
		/// Appearance and Format travel as VARIANTs and may be left out. C# callers that omit them
		/// pass Type.Missing.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1001c)]
		void CopyPicture([In, Optional, MarshalAs(UnmanagedType.Struct)] object Appearance, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Format);
		[TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1001d)]
		void Copy();
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1001e)]
		EditorPicture NamedItem([MarshalAs(UnmanagedType.BStr)] string ItemName);
	}
}

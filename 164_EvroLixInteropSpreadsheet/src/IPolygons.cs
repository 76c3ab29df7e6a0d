/*
 * Declares the hidden, dispatch-only COM interface for a collection of polygons. It combines
 * collection members (Add, Item, NamedItem, Delete, Group) with the vertex-editing members
 * AddVertex and Reshape that IPolygon also declares. Every member is invoked through IDispatch by
 * its DispId, so the Guid and DispIds must match the COM server. The order of members in this
 * declaration does not affect dispatch.
 */
namespace EvroLix.InteropSpreadsheet
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("6BD17E42-47E7-4153-ACA2-B62EDBA48C04")]
	public interface IPolygons
	{
		/// <summary>
		/// Creates a polygon inside the given bounding rectangle and returns it as a Polygon
		/// wrapper around the returned interface pointer.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10013)]
		Polygon Add(int Left, int Top, int Width, int Height);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10014)]
		void BringToFront();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10015), TypeLibFunc(TypeLibFuncFlags.FHidden)]
		void Cut();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10016)]
		void Delete();
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x10017)]
		Polygon Duplicate();
		[return: MarshalAs(UnmanagedType.Interface)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x10018), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		GroupObject Group();
		/// <summary>
		/// Item looks a polygon up by integer index and NamedItem by a string marshaled as a BSTR.
		/// Both return the result wrapped as Polygon.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(0x10019), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		Polygon Item(int Index);
		[TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x1001a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void Select();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1001b)]
		void SendToBack();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1001c)]
		void CopyPicture([In, Optional, MarshalAs(UnmanagedType.Struct)] object Appearance, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Format);
		[TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x1001d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void Copy();
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1001e)]
		Polygon NamedItem([MarshalAs(UnmanagedType.BStr)] string ItemName);
		/// <summary>
		/// AddVertex and Reshape keep DispIds 2 and 3, the same values IPolygon gives them, unlike
		/// the collection members numbered from 0x10013 upward.
		/// </summary>
		[DispId(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void AddVertex(int Left, int Top);
		/// <summary>
		/// The optional Left and Top are marshaled as VARIANTs, and C# callers that omit them pass
		/// Type.Missing.
		/// </summary>
		[DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void Reshape(int Vertex, bool Insert, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Left, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Top);
	}
}

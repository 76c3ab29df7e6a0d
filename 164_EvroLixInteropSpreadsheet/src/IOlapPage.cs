/*
 * Declares a late-bound COM dispatch interface, IOlapPage, for a page object in a spreadsheet
 * component. It covers recalculation, ranges by rows and columns, drawing-object collections, pane
 * splitting, selection, copy, move and print preview. Every call goes through IDispatch::Invoke
 * using the DispId on each member, so the ids must match the server's; the C# names and the member
 * order do not have to. Members that return collections or panes give back interfaces wrapped by
 * the runtime. Object parameters marked [Optional] travel as VARIANTs, and C# callers may leave
 * them out, in which case Type.Missing is passed.
 */
namespace EvroLix.InteropSpreadsheet
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>
	/// ComImport with this Guid lets a COM object be cast to this interface, which the runtime does
	/// by asking it for that IID. InterfaceIsIDispatch makes each call an Invoke by id, so no
	/// vtable layout is assumed.
	/// </summary>
	[ComImport, 
	Guid("8B76B202-547B-4D35-9893-2F45E9AEF851"), 
	InterfaceType(ComInterfaceType.InterfaceIsIDispatch), 
	TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface IOlapPage
	{
		[DispId(65558)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig]
		bool NeedsRecalc();
		/// <summary>
		/// The bool argument is sent as a VARIANT_BOOL through Invoke, and the bool result is read
		/// from the dispatch return value.
		/// </summary>
		[DispId(65559)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig]
		bool Recalc(bool fJustActiveSheet);
		/// <summary>
		/// Both VARIANT arguments may be omitted. An omitted one reaches the server as a
		/// missing-argument marker (VT_ERROR with DISP_E_PARAMNOTFOUND), so the server applies its
		/// own default.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(131078)]
		Range Range([Optional, MarshalAs(UnmanagedType.Struct)] object Param1, [Optional, MarshalAs(UnmanagedType.Struct)] object Param2);
		/// <summary>
		/// Rows and Columns each take one optional Index VARIANT and both return a Range interface.
		/// </summary>
		[DispId(131079)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig]
		Range Rows([Optional, MarshalAs(UnmanagedType.Struct)] object Index);
		[DispId(131080)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig]
		[return: MarshalAs(UnmanagedType.Interface)]
		Range Columns([Optional, MarshalAs(UnmanagedType.Struct)] object Index);
		[DispId(196633)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig]
		bool Activate();
		[DispId(196634)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig]
		[return: MarshalAs(UnmanagedType.Interface)]
		Arcs Arcs([Optional, MarshalAs(UnmanagedType.Struct)] object Item);
		[PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(196635)]
		void Delete();
		[DispId(196636), PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		DrawingObjects DrawingObjects([Optional, MarshalAs(UnmanagedType.Struct)] object Item);
		/// <summary>
		/// Although it is named IPolygons, this member returns Polygons. Dispatch uses id 196637,
		/// so renaming the C# member is harmless but changing the id is not.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(196637), PreserveSig]
		[return: MarshalAs(UnmanagedType.Interface)]
		Polygons IPolygons([Optional, MarshalAs(UnmanagedType.Struct)] object Item);
		[DispId(196638), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig]
		[return: MarshalAs(UnmanagedType.Interface)]
		GroupObjects GroupObjects([Optional, MarshalAs(UnmanagedType.Struct)] object Item);
		[PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(196639)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Lines Lines([Optional, MarshalAs(UnmanagedType.Struct)] object Item);
		/// <summary>
		/// OLEObjects and ActiveXControls return plain IDispatch objects instead of a typed
		/// interface, so callers must cast the result or use dynamic.
		/// </summary>
		[DispId(196640), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object OLEObjects([Optional, MarshalAs(UnmanagedType.Struct)] object Item);
		[PreserveSig, DispId(196641), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Ovals Ovals([Optional, MarshalAs(UnmanagedType.Struct)] object Item);
		/// <summary>
		/// Copy, Select and Move each take one optional VARIANT and report a bool.
		/// </summary>
		[DispId(196642), PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		bool Copy([Optional, MarshalAs(UnmanagedType.Struct)] object Item);
		[PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(196643)]
		[return: MarshalAs(UnmanagedType.Interface)]
		EditorPictures Pictures([Optional, MarshalAs(UnmanagedType.Struct)] object Item);
		[PreserveSig, DispId(196644), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void PrintPreview();
		[PreserveSig, DispId(196645), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Rectangles Rectangles([Optional, MarshalAs(UnmanagedType.Struct)] object Item);
		[PreserveSig, DispId(196646), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		bool Select([Optional, MarshalAs(UnmanagedType.Struct)] object Replace);
		[PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(196647)]
		[return: MarshalAs(UnmanagedType.Interface)]
		TextBoxes TextBoxes([Optional, MarshalAs(UnmanagedType.Struct)] object Item);
		[DispId(196648), PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Panes Panes([Optional, MarshalAs(UnmanagedType.Struct)] object Item);
		[DispId(196649), PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		bool Move([Optional, MarshalAs(UnmanagedType.Struct)] object Item);
		/// <summary>
		/// The four split methods have the same shape: an int Position and an optional Fix VARIANT.
		/// At the server, only their DispIds, 196650 to 196653, tell them apart.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig, DispId(196650)]
		void SplitRow(int Position, [Optional, MarshalAs(UnmanagedType.Struct)] object Fix);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig, DispId(196651)]
		void SplitVertical(int Position, [Optional, MarshalAs(UnmanagedType.Struct)] object Fix);
		[DispId(196652), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig]
		void SplitHorizontal(int Position, [Optional, MarshalAs(UnmanagedType.Struct)] object Fix);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig, DispId(196653)]
		void SplitColumn(int Position, [Optional, MarshalAs(UnmanagedType.Struct)] object Fix);
		/// <summary>
		/// Horizontal comes before Vertical, and neither argument is optional, so both must be
		/// supplied.
		/// </summary>
		[DispId(196654), PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Pane Pane(int Horizontal, int Vertical);
		[DispId(196655), PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		DialogDrawingObjects DialogDrawingObjects();
		[PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(196656)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object ActiveXControls([Optional, MarshalAs(UnmanagedType.Struct)] object Item);
	}
}

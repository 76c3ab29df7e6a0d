/*
 * Declares the hidden, dispatch-only COM interface for a single polygon shape: z-order and
 * clipboard actions, saving it as an image file, reading its offset, and editing its vertices.
 * Calls go through IDispatch by DispId, so these values must match the server's. They differ from
 * the DispIds of same-named members in IPolygons, so they cannot be copied between the two.
 */
namespace EvroLix.InteropSpreadsheet
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), Guid("5D499BA5-32A9-48DE-931C-E273E233575E"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPolygon
	{
		[DispId(0x10016), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void BringToFront();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10017), TypeLibFunc(TypeLibFuncFlags.FHidden)]
		void Copy();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10018)]
		void CopyPicture([In, Optional, MarshalAs(UnmanagedType.Struct)] object Appearance, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Format);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10019), TypeLibFunc(TypeLibFuncFlags.FHidden)]
		void Select();
		/// <summary>
		/// Returns the server's success flag for writing the picture to FileName. FileFormat is
		/// passed through as a raw integer.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1001a)]
		bool SavePicture([MarshalAs(UnmanagedType.BStr)] string FileName, int FileFormat);
		[DispId(0x1001b), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void SendToBack();
		/// <summary>
		/// Both arguments are passed by reference so the server can write the offset back into pX
		/// and pY.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x1001c)]
		void GetObjectOffset(ref int pX, ref int pY);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
		void AddVertex(int Left, int Top);
		/// <summary>
		/// Vertex and Insert are required, while Left and Top are optional VARIANTs that C# callers
		/// may omit.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
		void Reshape(int Vertex, bool Insert, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Left, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Top);
	}
}

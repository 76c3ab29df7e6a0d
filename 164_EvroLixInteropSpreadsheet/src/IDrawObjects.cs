/*
 * Mirrors the chart-object collection for drawing objects: the same operations sit under the same
 * DispIds, 65555 to 65566, but Add, Duplicate, Item and NamedItem return DrawObject instead. Calls
 * go through IDispatch::Invoke keyed by those DispIds, so the ids must match what the host
 * reports. Several members carry the hidden flag, which only keeps them out of type-library
 * browsing and does not stop callers from using them.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("F30AD27E-3257-4ADF-A2AE-998272DACEB8")]
	[ComImport]
	public interface IDrawObjects
	{
		/// <summary>
		/// The four ints give the new object's position and size, and the host returns the created
		/// object as an interface pointer.
		/// </summary>
		[DispId(65555)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		DrawObject Add(int Left, int Top, int Width, int Height);

		[DispId(65556)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void BringToFront();

		[DispId(65557)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void Cut();

		[DispId(65558)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void Delete();

		[DispId(65559)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		DrawObject Duplicate();

		[DispId(65560)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		GroupObject Group();

		[DispId(65561)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		DrawObject Item(int Index);

		[DispId(65562)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void Select();

		[DispId(65563)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void SendToBack();

		/// <summary>
		/// Appearance and Format are marshaled as VARIANTs and marked optional, so either can be
		/// left out.
		/// </summary>
		[DispId(65564)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void CopyPicture([Optional][MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional][MarshalAs(UnmanagedType.Struct)] object Format);

		[DispId(65565)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void Copy();

		/// <summary>
		/// The name is sent as a BSTR, making this the string-keyed counterpart to the
		/// integer-indexed Item.
		/// </summary>
		[DispId(65566)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		DrawObject NamedItem([MarshalAs(UnmanagedType.BStr)] string ItemName);
	}
}

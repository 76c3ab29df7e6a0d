/*
 * Declares a late-bound COM view of a collection of chart objects in the host, so .NET code can
 * add, look up, arrange, copy and delete them. Because the interface is IDispatch-only, each call
 * is routed through IDispatch::Invoke by the DispId on the member rather than by a vtable slot.
 * Member order here therefore does not matter, but each DispId must match the one the host
 * reports. Members that act on one chart return ChartObject, while Group returns GroupObject.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("331B36CB-2F99-4436-AF50-0DC16974E688")]
	[ComImport]
	public interface IChartObjects
	{
		/// <summary>
		/// The four ints give the new chart's position and size, and the host hands the created
		/// chart back as a COM interface pointer.
		/// </summary>
		[DispId(65555)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		ChartObject Add(int Left, int Top, int Width, int Height);

		[DispId(65556)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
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
		ChartObject Duplicate();

		[DispId(65560)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		GroupObject Group();

		[DispId(65561)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		ChartObject Item(int Index);

		[DispId(65562)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void Select();

		[DispId(65563)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void SendToBack();

		/// <summary>
		/// Both arguments travel as VARIANTs and are marked optional, so callers can leave either
		/// out.
		/// </summary>
		[DispId(65564)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void CopyPicture([Optional][MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional][MarshalAs(UnmanagedType.Struct)] object Format);

		[DispId(65565)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void Copy();

		/// <summary>
		/// The name is sent as a BSTR; this is the string-keyed counterpart to Item, which looks up
		/// by integer index.
		/// </summary>
		[DispId(65566)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		ChartObject NamedItem([MarshalAs(UnmanagedType.BStr)] string ItemName);
	}
}

/*
 * Wraps a creatable COM class for a collection of drawing objects. It has the same members and
 * dispatch IDs, 65555 to 65566, as the chart object collection, but it hands back DrawObject
 * items. Constructing it creates the COM object from the class Guid. The runtime forwards each
 * extern member, and a failing call surfaces as an exception.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[ComImport, Guid("A51E6B16-079F-4C8E-9BB2-C304696F17AF"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class DrawObjectsClass : IDrawObjects, DrawObjects
	{
		/// <summary>
		/// The four [In] ints give position and size, and the created item is returned as a
		/// DrawObject interface pointer.
		/// </summary>
		[DispId(65555), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern DrawObject Add([In] int Left, [In] int Top, [In] int Width, [In] int Height);
		[DispId(65556), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void BringToFront();
		[DispId(65557), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void Cut();
		[DispId(65558), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void Delete();
		/// <summary>
		/// Duplicate returns a DrawObject, while Group returns a GroupObject; each is marshalled as
		/// a COM interface.
		/// </summary>
		[DispId(65559), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden)][return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern DrawObject Duplicate();
		[DispId(65560), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden)][return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern GroupObject Group();
		/// <summary>
		/// Item looks up by integer position; NamedItem, further down, looks up by a name sent as a
		/// BSTR.
		/// </summary>
		[DispId(65561), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern DrawObject Item([In] int Index);
		[DispId(65562), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void Select();
		[DispId(65563), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void SendToBack();
		/// <summary>
		/// Appearance and Format are marshalled as VARIANTs and may be omitted by the caller.
		/// </summary>
		[DispId(65564), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void CopyPicture([Optional, MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional, MarshalAs(UnmanagedType.Struct)] object Format);
		[DispId(65565), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void Copy();
		[DispId(65566), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern DrawObject NamedItem([MarshalAs(UnmanagedType.BStr)] string ItemName);
	}
}

/*
 * Represents a creatable COM collection class whose extern members are forwarded by DispId to the
 * COM object that new LinesClass() activates. Add, Item, NamedItem and Duplicate hand back Line
 * interface pointers and Group returns a GroupObject, so results can be used through those
 * interfaces without casting. The other seven members return nothing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[ClassInterface(ClassInterfaceType.None), ComImport(), Guid("7F7343E3-F209-4A1B-B25C-6510145B2345"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class LinesClass : ILines, Lines
	{
		/// <summary>
		/// Left, Top, Width and Height go to the COM side as four 32-bit ints, and the new Line
		/// comes back as an interface pointer.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(65555)]
		public virtual extern Line Add(int Left, int Top, int Width, int Height);
		[DispId(65556)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void BringToFront();
		[DispId(65557)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void Cut();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(65558)]
		public virtual extern void Delete();
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(65559)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern Line Duplicate();
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(65560)]
		public virtual extern GroupObject Group();
		/// <summary>
		/// Item looks up by integer Index, while NamedItem below takes a BSTR name; both return
		/// Line.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(65561)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern Line Item(int Index);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(65562)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void Select();
		[DispId(65563)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void SendToBack();
		/// <summary>
		/// Both arguments are optional VARIANTs, so callers may omit either or pass any value.
		/// </summary>
		[DispId(65564)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void CopyPicture([Optional()][MarshalAs(UnmanagedType.Struct)]object Appearance, [Optional()][MarshalAs(UnmanagedType.Struct)]object Format);
		[DispId(65565)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void Copy();
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(65566)]
		public virtual extern Line NamedItem([MarshalAs(UnmanagedType.BStr)]string ItemName);
	}
}

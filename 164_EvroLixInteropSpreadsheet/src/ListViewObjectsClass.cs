/*
 * Represents a creatable COM collection class whose extern members are forwarded by DispId to the
 * COM object that new ListViewObjectsClass() activates. Add, Item, NamedItem and Duplicate return
 * typed ListViewObject interface pointers and Group returns a GroupObject, while AddControl
 * returns only an IDispatch object. The other seven members return nothing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[ClassInterface(ClassInterfaceType.None), Guid("7ED2EC8E-2DCC-4385-BE68-B3C9AF0E505D"), ComImport(), TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class ListViewObjectsClass : IListViewObjects, ListViewObjects
	{
		/// <summary>
		/// Position and size go as four 32-bit ints. The result is typed, unlike AddControl, which
		/// takes the same four values.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(65555)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern ListViewObject Add(int Left, int Top, int Width, int Height);
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(65556)]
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
		public virtual extern ListViewObject Duplicate();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(65560)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern GroupObject Group();
		/// <summary>
		/// Looks up by integer Index; NamedItem takes a BSTR name instead, and both return
		/// ListViewObject.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(65561)]
		public virtual extern ListViewObject Item(int Index);
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(65562)]
		public virtual extern void Select();
		[DispId(65563)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void SendToBack();
		/// <summary>
		/// Both arguments are optional VARIANTs that callers may omit.
		/// </summary>
		[DispId(65564)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void CopyPicture([Optional()][MarshalAs(UnmanagedType.Struct)]object Appearance, [Optional()][MarshalAs(UnmanagedType.Struct)]object Format);
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(65565)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void Copy();
		[DispId(65566)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern ListViewObject NamedItem([MarshalAs(UnmanagedType.BStr)]string ItemName);
		/// <summary>
		/// AddControl's DispId 1 sits apart from the 65555-and-up range of the other members, and
		/// its IDispatch result must be cast by the caller.
		/// </summary>
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(1)]
		public virtual extern object AddControl(int Left, int Top, int Width, int Height);
	}
}

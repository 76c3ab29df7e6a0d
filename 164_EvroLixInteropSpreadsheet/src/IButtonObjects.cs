/*
 * Declares the dispatch interface for a collection of button objects. It uses the same ids 65555
 * to 65566 as IArcs, but Add, Duplicate, Item and NamedItem return ButtonObject. It adds
 * AddControl at DispId 1, which returns a bare IDispatch object instead of a typed interface. More
 * members are hidden in the type library here than in IArcs, including Add, BringToFront and
 * SendToBack.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
	[Guid("F06925C3-F311-4F33-9E08-ACBAE6E1D138")]
	public interface IButtonObjects
	{
		/// <summary>
		/// Hidden yet callable. It shares DispId 65555 and the int-only coordinate signature with
		/// IArcs.Add.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(65555)]
		ButtonObject Add(int Left, int Top, int Width, int Height);
		[DispId(65556)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void BringToFront();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(65557)]
		void Cut();
		[DispId(65558)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Delete();
		/// <summary>
		/// Hidden, and returns the copy as a ButtonObject interface pointer rather than the
		/// original.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(65559)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ButtonObject Duplicate();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(65560)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		GroupObject Group();
		/// <summary>
		/// Looks an element up by integer position. The COM server decides how positions are
		/// counted and what happens when one is out of range.
		/// </summary>
		[DispId(65561)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ButtonObject Item(int Index);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(65562)]
		void Select();
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(65563)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SendToBack();
		/// <summary>
		/// Appearance and Format are VARIANTs. Leaving either out in C# passes Type.Missing.
		/// </summary>
		[DispId(65564)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void CopyPicture([Optional][MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional][MarshalAs(UnmanagedType.Struct)] object Format);
		[DispId(65565)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		void Copy();
		/// <summary>
		/// Looks an element up by name. The string is sent as a BSTR and the result comes back as a
		/// ButtonObject.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(65566)]
		ButtonObject NamedItem([MarshalAs(UnmanagedType.BStr)] string ItemName);
		/// <summary>
		/// Takes the same four int coordinates as Add but returns an object marshalled as
		/// IDispatch. A caller must cast it to an interface it implements or use late binding to
		/// reach its members.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[DispId(1)]
		object AddControl(int Left, int Top, int Width, int Height);
	}
}

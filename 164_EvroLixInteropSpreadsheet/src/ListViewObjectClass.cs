/*
 * Represents a creatable COM class whose extern members are forwarded by DispId to the COM object
 * that new ListViewObjectClass() activates. Its DispIds fall into two ranges: 131094 to 131100 for
 * BringToFront through GetObjectOffset, and 14 to 22 from SetSelectionIndex onward. The numbers,
 * not member order, decide which COM member runs, so they must stay as declared.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("D0BE18D8-3A8B-441D-808C-30D1E503879C"), ComImport()]
	public class ListViewObjectClass : IListViewObject, ListViewObject
	{
		[DispId(131094)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void BringToFront();
		[DispId(131095)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void Copy();
		[DispId(131096)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void CopyPicture([Optional()][MarshalAs(UnmanagedType.Struct)]object Appearance, [Optional()][MarshalAs(UnmanagedType.Struct)]object Format);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(131097)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void Select();
		/// <summary>
		/// FileFormat is a raw int, not an enum. FileName crosses as a BSTR, and the bool result
		/// comes straight back.
		/// </summary>
		[DispId(131098)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern bool SavePicture([MarshalAs(UnmanagedType.BStr)]string FileName, int FileFormat);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(131099)]
		public virtual extern void SendToBack();
		/// <summary>
		/// The ref arguments must be assigned before the call and carry back whatever the COM side
		/// writes into them.
		/// </summary>
		[DispId(131100)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void GetObjectOffset(ref int pX, ref int pY);
		/// <summary>
		/// DoNotSendEvent is an optional VARIANT that callers may omit; Index is a plain 32-bit
		/// int.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(14)]
		public virtual extern bool SetSelectionIndex(int Index, [Optional()][MarshalAs(UnmanagedType.Struct)]object DoNotSendEvent);
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(15)]
		public virtual extern int GetListPtr();
		/// <summary>
		/// The result is an untyped VARIANT, so callers must inspect or cast it before use.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(16)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object GetElements();
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(17)]
		public virtual extern string GetLocalListDefinition();
		/// <summary>
		/// Both the Definition argument and the returned string cross as BSTRs, the same form in
		/// which GetLocalListDefinition returns its result.
		/// </summary>
		[DispId(18)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern string SetLocalListDefinition([MarshalAs(UnmanagedType.BStr)]string Definition);
		[DispId(19)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern bool HasJump();
		/// <summary>
		/// Like GetElements, this returns an untyped VARIANT object.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(20)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object GetUniqueNames();
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(22)]
		public virtual extern int GetDrillListPtr();
	}
}

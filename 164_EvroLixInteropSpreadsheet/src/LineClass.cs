/*
 * Represents a creatable COM class: new LineClass() activates the COM object with this GUID. Every
 * extern member has no managed body and is forwarded to that object by its DispId.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[ComImport(), Guid("CCD8B41B-09A5-460E-983A-37937FEFDFCC"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
	public class LineClass : ILine, Line
	{
		[DispId(65558)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void BringToFront();
		[DispId(65559)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void Copy();
		/// <summary>
		/// Both CopyPicture arguments are optional VARIANTs, so callers may omit them or pass any
		/// value.
		/// </summary>
		[DispId(65560)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void CopyPicture([Optional()][MarshalAs(UnmanagedType.Struct)]object Appearance, [Optional()][MarshalAs(UnmanagedType.Struct)]object Format);
		[DispId(65561)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void Select();
		/// <summary>
		/// FileFormat is a plain int rather than an enum, so the caller supplies the raw number;
		/// FileName crosses as a BSTR.
		/// </summary>
		[DispId(65562)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern bool SavePicture([MarshalAs(UnmanagedType.BStr)]string FileName, int FileFormat);
		[DispId(65563)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void SendToBack();
		/// <summary>
		/// pX and pY are passed by reference, so they must be assigned before the call and then
		/// hold whatever the COM side writes back.
		/// </summary>
		[DispId(65564)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void GetObjectOffset(ref int pX, ref int pY);
	}
}

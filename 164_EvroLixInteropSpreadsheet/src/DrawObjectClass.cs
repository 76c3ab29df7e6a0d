/*
 * Wraps a creatable COM class for a single drawing object. Constructing it creates the COM object,
 * and the runtime forwards each extern member under its dispatch ID, 65558 to 65564. A failing
 * call is raised as an exception.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[ComImport, ClassInterface(ClassInterfaceType.None), Guid("8E75525B-4CF7-407F-8BB1-9EE4289206B4"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class DrawObjectClass : IDrawObject, DrawObject
	{
		[DispId(65558), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void BringToFront();
		[DispId(65559), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void Copy();
		[DispId(65560), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void CopyPicture([Optional, MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional, MarshalAs(UnmanagedType.Struct)] object Format);
		[DispId(65561), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void Select();
		/// <summary>
		/// Sends FileName as a BSTR together with an integer format code, and returns the COM
		/// method's bool result.
		/// </summary>
		[DispId(65562), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern bool SavePicture([MarshalAs(UnmanagedType.BStr)] string FileName, int FileFormat);
		[DispId(65563), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void SendToBack();
		/// <summary>
		/// Both ints are passed by reference, so the caller must initialise them and then reads the
		/// values the COM object writes back.
		/// </summary>
		[DispId(65564), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void GetObjectOffset(ref int pX, ref int pY);
	}
}

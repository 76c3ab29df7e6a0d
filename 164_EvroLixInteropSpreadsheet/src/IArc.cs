/*
 * Declares a late-bound COM dispatch interface for one drawing object. Calls go through IDispatch
 * and are matched by the numeric DispId on each member, not by the C# name. Its members cover
 * z-order, clipboard copy, picture export, selection and reading an offset.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("18B9E2AA-73B8-4F71-B760-15C94E5A1A87")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
	public interface IArc
	{
		/// <summary>
		/// Dispatch ids 65558 to 65564 belong to this interface. IArcs gives the same method names
		/// other ids, so keep each id exactly as declared when members are moved or added.
		/// </summary>
		[DispId(65558)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void BringToFront();
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(65559)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Copy();
		/// <summary>
		/// Both arguments travel as VARIANTs. A C# caller may leave either one out, and the
		/// compiler then passes Type.Missing in its place.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(65560)]
		void CopyPicture([Optional][MarshalAs(UnmanagedType.Struct)] object Appearance, [MarshalAs(UnmanagedType.Struct)][Optional] object Format);
		[DispId(65561)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		void Select();
		[DispId(65562)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		bool SavePicture([MarshalAs(UnmanagedType.BStr)] string FileName, int FileFormat);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(65563)]
		void SendToBack();
		/// <summary>
		/// pX and pY are passed by reference so the callee can write the offset back into the
		/// caller's variables. C# requires both to be assigned before the call.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(65564)]
		void GetObjectOffset(ref int pX, ref int pY);
	}
}

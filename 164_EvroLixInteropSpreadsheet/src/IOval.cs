/*
 * Declares the hidden dispatch interface IOval for a single oval shape. It covers z-order moves,
 * clipboard copies, selection, saving the shape as a picture file and reading its offset, all
 * dispatched by ids 65558 to 65564.
 */
namespace EvroLix.InteropSpreadsheet
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[ComImport, 
	Guid("121A7481-1744-4BDE-AEC0-56B6840901F5"), 
	InterfaceType(ComInterfaceType.InterfaceIsIDispatch), 
	TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
	public interface IOval
	{
		[DispId(65558)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig]
		void BringToFront();
		/// <summary>
		/// Copy, Select and GetObjectOffset carry FHidden. That flag hides them in type-library
		/// browsers but leaves them callable through this interface.
		/// </summary>
		[DispId(65559), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig]
		void Copy();
		[PreserveSig, DispId(65560), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void CopyPicture([Optional, MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional, MarshalAs(UnmanagedType.Struct)] object Format);
		[PreserveSig, DispId(65561), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden)]
		void Select();
		/// <summary>
		/// The file name is sent as a BSTR and the format as an int, and the bool result is the
		/// server's reply.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig, DispId(65562)]
		bool SavePicture([MarshalAs(UnmanagedType.BStr)] string FileName, int FileFormat);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig, DispId(65563)]
		void SendToBack();
		/// <summary>
		/// pX and pY are passed by reference, so their current values go in and the server's values
		/// come back in the same variables.
		/// </summary>
		[DispId(65564), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig, TypeLibFunc(TypeLibFuncFlags.FHidden)]
		void GetObjectOffset(ref int pX, ref int pY);
	}
}

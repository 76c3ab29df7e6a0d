/*
 * Declares a COM dispatch interface for one grouped drawing object. The runtime calls each member
 * through IDispatch by its DispId, so the numbers, not the order of the members, decide which host
 * method each call reaches.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[Guid("3815C986-4D9B-4FE8-B5EF-C6FFE78972B8")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
	[ComImport]
	public interface IGroupObject
	{
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(65558)]
		void BringToFront();

		[DispId(65559)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		void Copy();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(65560)]
		void CopyPicture([Optional][MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional][MarshalAs(UnmanagedType.Struct)] object Format);

		[DispId(65561)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void Select();

		/// <summary>
		/// FileName is marshaled as a BSTR, and the host's boolean answer for the save is returned.
		/// </summary>
		[DispId(65562)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		bool SavePicture([MarshalAs(UnmanagedType.BStr)] string FileName, int FileFormat);

		[DispId(65563)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void SendToBack();

		/// <summary>
		/// Both ints are ref, so the callee writes the offset into the caller's variables, which C#
		/// requires to be assigned first.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(65564)]
		void GetObjectOffset(ref int pX, ref int pY);
	}
}

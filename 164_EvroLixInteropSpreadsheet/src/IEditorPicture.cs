/*
 * Declares a COM dispatch interface for a single picture object, called through IDispatch by
 * DispId. Its ids for shared actions such as BringToFront and Select differ from the ids for the
 * same names on the collection interfaces, so ids cannot be copied from one interface to another.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("87E738F8-428A-4AD0-8698-69B95797F6F6")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
	[ComImport]
	public interface IEditorPicture
	{
		[DispId(65558)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void BringToFront();

		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(65559)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void Copy();

		[DispId(65560)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void CopyPicture([Optional][MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional][MarshalAs(UnmanagedType.Struct)] object Format);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(65561)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		void Select();

		[DispId(65563)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void SendToBack();

		/// <summary>
		/// pX and pY are passed by reference so the object can write the offset back into the
		/// caller's variables, and C# requires both to be assigned before the call.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(65564)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		void GetObjectOffset(ref int pX, ref int pY);

		[DispId(1)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void Insert([MarshalAs(UnmanagedType.BStr)] string FileName);

		/// <summary>
		/// FileName is marshaled as a BSTR and FileFormat as an integer code, and the host's reply
		/// comes back as the bool result.
		/// </summary>
		[DispId(2)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		bool SavePicture([MarshalAs(UnmanagedType.BStr)] string FileName, int FileFormat);

		[DispId(3)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void SetKeepOriginalSize();
	}
}

/*
 * Declares a late-bound IDispatch view of a single drawing object, letting .NET code reorder,
 * copy, select and save it as a picture, and read its offset. Each call is dispatched by the
 * DispId on the member, so those ids must match the host's.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("919C6DB1-2FC4-4983-B1BF-0E96F21BDDF8")]
	[ComImport]
	public interface IDrawObject
	{
		[DispId(65558)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void BringToFront();

		[DispId(65559)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void Copy();

		[DispId(65560)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void CopyPicture([Optional][MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional][MarshalAs(UnmanagedType.Struct)] object Format);

		[DispId(65561)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void Select();

		/// <summary>
		/// FileName is sent as a BSTR and FileFormat as a plain int, and the host's bool reply is
		/// returned to the caller.
		/// </summary>
		[DispId(65562)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		bool SavePicture([MarshalAs(UnmanagedType.BStr)] string FileName, int FileFormat);

		[DispId(65563)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void SendToBack();

		/// <summary>
		/// Both coordinates are passed by reference so the host can write values back into them,
		/// and C# requires both to be assigned before the call.
		/// </summary>
		[DispId(65564)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void GetObjectOffset(ref int pX, ref int pY);
	}
}

/*
 * Declares the dispatch interface for a chart container. The shared shape members sit at ids
 * 131094 to 131100, matching IButtonObject, and ids 1 to 5 add five more calls. Chart returns an
 * untyped IDispatch object. ActivateChart, DeactivateChart and Update take and return nothing.
 * GenerateHTMLClickMap sends one BSTR and gets one back.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("6D1515FB-E4A0-423B-B77B-C13512D96703")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
	public interface IChartObject
	{
		/// <summary>
		/// Hidden here, while the same member with the same id is visible on IButtonObject. Hiding
		/// affects only browsing, not dispatch.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(131094)]
		void BringToFront();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(131095)]
		void Copy();
		[DispId(131096)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void CopyPicture([Optional][MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional][MarshalAs(UnmanagedType.Struct)] object Format);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(131097)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		void Select();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(131098)]
		bool SavePicture([MarshalAs(UnmanagedType.BStr)] string FileName, int FileFormat);
		[DispId(131099)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SendToBack();
		[DispId(131100)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		void GetObjectOffset(ref int pX, ref int pY);
		/// <summary>
		/// The result is a plain object over IDispatch. Its members are reached by late binding or
		/// by casting to an interface the returned object implements.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Chart();
		/// <summary>
		/// Ids 2 and 3 are separate dispatch entries. Nothing in this declaration requires them to
		/// be called in pairs or in any order.
		/// </summary>
		[DispId(2)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ActivateChart();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(3)]
		void DeactivateChart();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(4)]
		void Update();
		/// <summary>
		/// Name goes in and the result comes back as BSTRs. The marshaller converts each to and
		/// from a .NET string.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(5)]
		string GenerateHTMLClickMap([MarshalAs(UnmanagedType.BStr)] string Name);
	}
}

/*
 * Declares the dispatch interface for a single button object. It repeats the common shape members
 * at ids 131094 to 131100 and adds one hidden member that returns a BSTR string.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("34FE2BDE-5765-4410-91D2-C81DB1C28EC1")]
	public interface IButtonObject
	{
		/// <summary>
		/// These ids match the ones IChartObject uses for the same seven members but differ from
		/// IArc's. Each interface must keep its own numbering.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(131094)]
		void BringToFront();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(131095)]
		void Copy();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(131096)]
		void CopyPicture([Optional][MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional][MarshalAs(UnmanagedType.Struct)] object Format);
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(131097)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Select();
		[DispId(131098)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		bool SavePicture([MarshalAs(UnmanagedType.BStr)] string FileName, int FileFormat);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(131099)]
		void SendToBack();
		/// <summary>
		/// Hidden from browsers but callable. Both ref ints must be assigned before the call, and
		/// the callee can overwrite them.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(131100)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetObjectOffset(ref int pX, ref int pY);
		/// <summary>
		/// DispId 4 sits well below the shared 131094 block. The returned BSTR is turned into a
		/// .NET string by the marshaller.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(4)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetPickListDefinition();
	}
}

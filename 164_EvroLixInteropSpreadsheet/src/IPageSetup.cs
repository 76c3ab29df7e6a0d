/*
 * Declares the hidden dispatch interface IPageSetup with two calls at ids 42 and 43. One shows a
 * page dialog and reports a bool, and the other sets a scale.
 */
namespace EvroLix.InteropSpreadsheet
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[ComImport, 
	Guid("A352F05E-91F5-4BB6-AD5C-F8DA2F232D7E"), 
	InterfaceType(ComInterfaceType.InterfaceIsIDispatch), 
	TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
	public interface IPageSetup
	{
		[DispId(42)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig]
		bool ShowPageDialog();
		/// <summary>
		/// nMode is a 16-bit short and nScaleFactor a 32-bit int, so they marshal as VT_I2 and
		/// VT_I4 respectively.
		/// </summary>
		[DispId(43)]
		[PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void SetScale(short nMode, int nScaleFactor);
	}
}

/*
 * Declares the hidden dispatch interface IOutline, which has one call that sends a 16-bit level
 * number to the server by DispId 4.
 */
namespace EvroLix.InteropSpreadsheet
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[ComImport, 
	Guid("207D51FA-D9C1-48BB-AEF8-961FB968D0FB"), 
	InterfaceType(ComInterfaceType.InterfaceIsIDispatch), 
	TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
	public interface IOutline
	{
		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig]
		void ShowLevels(short Level);
	}
}

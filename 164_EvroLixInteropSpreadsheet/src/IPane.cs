/*
 * Declares the hidden dispatch interface IPane for one pane, covering activating it, growing it
 * right or down, and resizing it, by DispIds 8 to 11.
 */
namespace EvroLix.InteropSpreadsheet
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[ComImport, 
	Guid("1F2AA3AE-CEF6-4292-B122-A4B96626F8F8"), 
	InterfaceType(ComInterfaceType.InterfaceIsIDispatch), 
	TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
	public interface IPane
	{
		[DispId(8), PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void Activate();
		[PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)]
		void GrowRight();
		[PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)]
		void GrowDown();
		/// <summary>
		/// Columns comes first and Rows second. Both are ints, so swapped arguments compile without
		/// any warning.
		/// </summary>
		[DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig]
		void Resize(int Columns, int Rows);
	}
}

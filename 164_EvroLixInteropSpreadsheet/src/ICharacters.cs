/*
 * Declares a two-member dispatch interface for editing characters. Insert sends text as a BSTR at
 * DispId 8, and Delete at DispId 9 takes no arguments.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[ComImport]
	[Guid("7CD06919-4EE5-48A9-B817-F7E4991B792C")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ICharacters
	{
		/// <summary>
		/// A null string is marshalled as a null BSTR. This interface does not define where the
		/// inserted text lands.
		/// </summary>
		[DispId(8)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Insert([MarshalAs(UnmanagedType.BStr)] string Text);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(9)]
		void Delete();
	}
}

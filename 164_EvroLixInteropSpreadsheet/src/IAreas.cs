/*
 * Declares a one-member dispatch interface that returns a Range chosen by an optional index passed
 * as a VARIANT.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
	[Guid("BB0093A1-D74D-4768-82F8-80FC447F3D33")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IAreas
	{
		/// <summary>
		/// Index is an object, so the callee decides how to read it. Leaving it out sends
		/// Type.Missing, and this interface has no count member to bound its values.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(4)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		Range Item([MarshalAs(UnmanagedType.Struct)][Optional] object Index);
	}
}

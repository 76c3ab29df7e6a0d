/*
 * Creating JumpClass with new activates the COM class with this GUID. Parameter forwards to it by
 * DispId and returns an ActionParameter interface pointer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[ClassInterface(ClassInterfaceType.None), ComImport(), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("AECBFABF-07FE-4E14-A998-8F834CC3AEFF")]
	public class JumpClass : IJump, Jump
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(65542)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern ActionParameter Parameter(int Index);
	}
}

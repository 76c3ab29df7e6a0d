/*
 * Wraps a creatable but hidden COM dialog class; constructing it creates the COM object, and Show
 * is forwarded by the runtime under dispatch ID 2 and returns a bool.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[ComImport, Guid("3EC29882-FF92-4D88-9B45-64C2C2D67C19"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden)]
	public class DialogDeleteContentsClass : IDialogDeleteContents, DialogDeleteContents
	{
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern bool Show();
	}
}

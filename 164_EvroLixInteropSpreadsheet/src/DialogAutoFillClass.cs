/*
 * Wraps a creatable but hidden COM dialog class; constructing it creates the COM object, and Show
 * is forwarded under dispatch ID 6 and returns a bool.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden), Guid("F35005BC-FDD2-48DF-B53E-7B1D9D86D00E")]
	public class DialogAutoFillClass : IDialogAutoFill, DialogAutoFill
	{
		[DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern bool Show();
	}
}

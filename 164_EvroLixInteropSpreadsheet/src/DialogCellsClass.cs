/*
 * Wraps a creatable but hidden COM dialog class; constructing it creates the COM object, and Show
 * is forwarded under dispatch ID 38 and returns a bool.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[ComImport, ClassInterface(ClassInterfaceType.None), Guid("3CDF43E4-5B18-4CAB-808E-136DF00C81B4"), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden)]
	public class DialogCellsClass : IDialogCells, DialogCells
	{
		[DispId(38), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern bool Show();
	}
}

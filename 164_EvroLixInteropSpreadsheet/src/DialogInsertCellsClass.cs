/*
 * Wraps a creatable but hidden COM dialog class; constructing it creates the COM object, and Show
 * is forwarded under dispatch ID 2 and returns a bool.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[ComImport, Guid("8AE6BE50-C8FE-4708-A447-C26515E73A24"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden)]
	public class DialogInsertCellsClass : IDialogInsertCells, DialogInsertCells
	{
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern bool Show();
	}
}

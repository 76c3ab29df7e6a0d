/*
 * Wraps a creatable but hidden COM dialog class; constructing it creates the COM object, and Show
 * is forwarded under dispatch ID 2 and returns a bool.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden), Guid("1893EC4D-65BB-43B1-90CC-0B8FB6E63086"), ClassInterface(ClassInterfaceType.None)]
	public class DialogInsertNoteClass : IDialogInsertNote, DialogInsertNote
	{
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern bool Show();
	}
}

/*
 * Wraps the hidden COM collection of panes: Item fetches an existing pane, Add creates one and
 * Delete removes one. Item and Add return Pane interface pointers, not PaneClass instances, and
 * Delete reports a bool; the COM object does all the work.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
    [Guid("9A4F52B3-8B5F-4744-B23F-99A7BC29E006")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden)]
    [ComImport]
    public class PanesClass : IPanes, Panes
    {
        /// <summary>
        /// The selector travels as a VARIANT and may be left out.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Pane Item([Optional][MarshalAs(UnmanagedType.Struct)] object Item);

        [DispId(5)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Pane Add(bool Horizontal, int Position);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern bool Delete(bool Horizontal, int Index);
    }
}

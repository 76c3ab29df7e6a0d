/*
 * Wraps a hidden, creatable COM pane object whose four methods have no managed bodies; the runtime
 * forwards each call to the COM object, which finds the member by the number in its DispId.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
    [Guid("87F1AD78-10E1-41FD-8C51-6243C124EA73")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden)]
    [ComImport]
    public class PaneClass : IPane, Pane
    {
        [DispId(8)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Activate();

        [DispId(9)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void GrowRight();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(10)]
        public virtual extern void GrowDown();

        /// <summary>
        /// Columns and Rows go through as plain 32-bit values; no managed code checks them, so any
        /// limits are up to the COM side.
        /// </summary>
        [DispId(11)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Resize(int Columns, int Rows);
    }
}

/*
 * Wraps a creatable COM print-setup object: RestoreDefaults and ShowPrintDialog have no managed
 * bodies and are run by the COM object, reached through each DispId, and the dialog's bool result
 * comes straight from it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
    [Guid("9D7B3D23-9153-457C-8F5E-743396E91AE1")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public class PrintSetupClass : IPrintSetup, PrintSetup
    {
        [DispId(10)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void RestoreDefaults();

        [DispId(11)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool ShowPrintDialog();
    }
}

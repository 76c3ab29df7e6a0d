/*
 * Wraps a creatable COM page-setup object: creating it with new asks COM for the class whose CLSID
 * is the Guid below, and the runtime hands each extern method to that object by its DispId.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
    [Guid("5DD9682F-FF27-4920-99EF-328E024E5FEB")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public class PageSetupClass : IPageSetup, PageSetup
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(42)]
        public virtual extern bool ShowPageDialog();

        [DispId(43)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetScale(short nMode, int nScaleFactor);
    }
}

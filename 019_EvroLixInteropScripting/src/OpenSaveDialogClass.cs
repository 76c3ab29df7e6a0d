/*
 * Declares a creatable COM coclass: constructing it creates the native object from its GUID, and
 * the runtime forwards Show to dispatch ID 10, returning its sbyte result.
 */
namespace EvroLix.InteropScripting
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("78EB030C-8631-432C-9690-E0048BE7F903")]
    public class OpenSaveDialogClass : IOpenSaveDialog, OpenSaveDialog
    {
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        public virtual extern sbyte Show();
    }
}

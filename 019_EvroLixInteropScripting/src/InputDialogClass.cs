/*
 * Declares a creatable COM coclass: constructing it creates the native object from its GUID, and
 * the runtime forwards Show to that object by dispatch ID, returning its sbyte result.
 */
namespace EvroLix.InteropScripting
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("2DED5BBA-C783-4F21-BBB1-4B4AC192EEE1"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class InputDialogClass : IInputDlg, InputDialog
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6), PreserveSig]
        public virtual extern sbyte Show();
    }
}

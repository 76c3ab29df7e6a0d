/*
 * Declares a creatable COM coclass with seven runtime-forwarded methods. Each method takes one or
 * two XML definition strings as BSTRs and returns a BSTR. No state is kept on the managed side, so
 * every call hands the whole definition to the native object. Because strings are passed in by
 * value, any change can come back only as the returned string. Each of the DispIds 1 through 7 is
 * used once.
 */
namespace EvroLix.InteropScripting
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), Guid("1E227394-217E-4F3C-A00D-74C516914A26")]
    public class PropertyHelperClass : IPropertyHelper, PropertyHelper
    {
        /// <summary>
        /// GetKeys, GetKeyValues, GetProperties and GetPropertyValues each take a Separator and
        /// return a single BSTR, so several items can come back only inside that one string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig, DispId(3)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetKeys([MarshalAs(UnmanagedType.BStr)] string XmlDefinition, [MarshalAs(UnmanagedType.BStr)] string Separator);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        public virtual extern string GetKeyValues([MarshalAs(UnmanagedType.BStr)] string XmlDefinition, [MarshalAs(UnmanagedType.BStr)] string Key, [MarshalAs(UnmanagedType.BStr)] string Separator);
        /// <summary>
        /// GetProperty is the only getter that takes no Separator, and it identifies its item by
        /// Key and Property together.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetProperty([MarshalAs(UnmanagedType.BStr)] string XmlDefinition, [MarshalAs(UnmanagedType.BStr)] string Key, [MarshalAs(UnmanagedType.BStr)] string Property);
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig, DispId(4)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetProperties([MarshalAs(UnmanagedType.BStr)] string XmlDefinition, [MarshalAs(UnmanagedType.BStr)] string Key, [MarshalAs(UnmanagedType.BStr)] string Separator);
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetPropertyValues([MarshalAs(UnmanagedType.BStr)] string XmlDefinition, [MarshalAs(UnmanagedType.BStr)] string Property, [MarshalAs(UnmanagedType.BStr)] string Separator);
        /// <summary>
        /// MergeProperties is the only method that takes two definitions. Neither argument is
        /// changed, so the returned string is its only output.
        /// </summary>
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string MergeProperties([MarshalAs(UnmanagedType.BStr)] string XmlDefinition1, [MarshalAs(UnmanagedType.BStr)] string XmlDefinition2);
        /// <summary>
        /// XmlDefinition is not updated in place, so the caller must keep the returned string to
        /// see the change; passing the old string again starts from the unmodified definition.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string SetProperty([MarshalAs(UnmanagedType.BStr)] string XmlDefinition, [MarshalAs(UnmanagedType.BStr)] string Key, [MarshalAs(UnmanagedType.BStr)] string Property, [MarshalAs(UnmanagedType.BStr)] string Value);
    }
}

/*
 * Wraps the creatable COM class that Range.Areas returns, whose only declared member is Item, an
 * index lookup that hands back one Range wrapper.
 */
#pragma warning disable 1591

namespace EvroLix.InteropSpreadsheet
{
    /// <summary>
    /// It implements Ranges and IAreas, and Item (DispId 4) takes an optional VARIANT Index, unlike
    /// the plain int index used by RectanglesClass.Item.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("8DFE014E-856B-4603-9CEE-BE79CF2996CE")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(2)))]
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class RangesClass : Ranges, IAreas
    {
        
        // method Item
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern Range Item([global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Index);
    }
}

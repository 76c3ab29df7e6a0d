/*
 * Wraps a creatable COM class whose only declared member, Parameter, takes a required int index
 * and returns an ActionParameter wrapper from the COM object.
 */
#pragma warning disable 1591

namespace EvroLix.InteropSpreadsheet
{
    /// <summary>
    /// It implements SelectElement and ISelectElement. Parameter is bound to DispId 65542, and that
    /// id has to match the COM server for late-bound calls to reach it.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("63B2A81F-6A3E-437A-A26A-3145AB2C4766")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(2)))]
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class SelectElementClass : SelectElement, ISelectElement
    {
        
        // method Parameter
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(65542)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern ActionParameter Parameter(int Index);
    }
}

/*
 * Brings a COM data-point collection into managed code. Creating DataPointsClass asks COM for the
 * object registered under the class GUID, and each call on it is forwarded by the runtime to that
 * object, so no managed logic runs here. The dispatch IDs 2 to 5 repeat those declared on
 * IDataPoints, so a change on one side has to be mirrored on the other.
 */
namespace EvroLix.InteropPOV {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ClassInterfaceType.None exposes no class interface of its own, so COM clients reach the
    /// object through IDataPoints and DataPoints; FCanCreate marks the class as creatable from the
    /// type library.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("73B0325C-CABA-4C68-83E3-CC870B71E8DB")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public class DataPointsClass : IDataPoints, DataPoints {
        /// <summary>
        /// Looks up one DataPoint by a key that travels as a VARIANT, so the COM object decides
        /// which kinds of key it accepts. Dispatch ID 2 is not the default-member ID 0, so this is
        /// called as a method and has no indexer form.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(2)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        public virtual extern DataPoint Item([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Item);
        
        /// <summary>
        /// Adds an item from three BSTR strings and a 16-bit Bitmap value and returns it as an
        /// interface pointer; FHidden only hides it from type browsers, and it stays callable.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(3)))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        public virtual extern DataPoint Add([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ListName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Value, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string DataPointName, short Bitmap);
        
        /// <summary>
        /// Clears the collection with no arguments and no result, so a caller that needs to see the
        /// new state must query the collection again.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(4)))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        public virtual extern void RemoveAll();
        
        /// <summary>
        /// The eight arguments are packed in declared order into VARIANTs for IDispatch::Invoke:
        /// six strings as BSTR, fSelectable as a VARIANT boolean and iFormat as a 32-bit integer.
        /// Swapping two string parameters still compiles but sends each value to the other slot.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(5)))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        public virtual extern DataPoint AddTemplate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string pszName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string pszTitle, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string pszList, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string pszValue, bool fSelectable, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string UniqueIndex, int iFormat, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sListID);
    }
}

/*
 * Declares three IDispatch-based COM interfaces: a collection of data points, a single data point,
 * and the point-of-view control. Every member carries InternalCall and PreserveSig and is reached
 * late-bound through IDispatch::Invoke by its DispId, so the dispatch IDs, not the order of
 * declaration, decide which COM method runs. A caller moves from the control through its
 * DataPoints member to a DataPoints collection, and from there through Item, Add or AddTemplate to
 * single DataPoint items. No managed code runs behind these members; all behaviour is in the COM
 * object.
 */
namespace EvroLix.InteropPOV {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ComImport with this GUID ties the interface to its COM interface identifier; FDispatchable
    /// together with InterfaceIsIDispatch makes calls go through IDispatch rather than a vtable,
    /// and FHidden keeps it out of type browsers.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("21612919-D47C-4A7B-9EF3-27E1E7C0BF24")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute((System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable))]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDataPoints {
        
        /// <summary>
        /// Returns one DataPoint chosen by a key marshaled as a VARIANT; the interface pointer that
        /// comes back is wrapped by the runtime for managed use.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(2)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        EvroLix.InteropPOV.DataPoint Item([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Item);
        
        /// <summary>
        /// Arguments reach the COM object by position: list name, value, data-point name, then the
        /// 16-bit Bitmap. Renaming the parameters changes nothing, but reordering them changes what
        /// the object receives.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(3)))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        EvroLix.InteropPOV.DataPoint Add([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ListName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Value, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string DataPointName, short Bitmap);
        
        /// <summary>
        /// Takes no arguments and returns nothing, so success is not reported to the caller through
        /// this call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(4)))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        void RemoveAll();
        
        /// <summary>
        /// Eight positional arguments: six BSTR strings, the boolean fSelectable and the 32-bit
        /// iFormat, between pszValue and sListID. The result is a DataPoint interface pointer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(5)))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        EvroLix.InteropPOV.DataPoint AddTemplate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string pszName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string pszTitle, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string pszList, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string pszValue, bool fSelectable, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string UniqueIndex, int iFormat, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sListID);
    }
    
    /// <summary>
    /// Dispatch interface of a single data point with its own GUID. Its DispIds 17 and 18 do not
    /// clash with _DPov's members of the same numbers, because dispatch IDs need only be unique
    /// within one interface.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute((System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable))]
    [System.Runtime.InteropServices.GuidAttribute("A3D3C474-3106-4729-9781-A039435FBE3F")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IDataPoint {
        
        /// <summary>
        /// The result is a VARIANT mapped to object; its managed type depends on which VARIANT type
        /// the COM object fills in, so callers should test the type before casting.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(17)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        object GetElements();
        
        /// <summary>
        /// Marshaled the same way as GetElements, so the levels also arrive as an object whose
        /// runtime type the caller has to check.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(18)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        object GetLevels();
    }
    
    /// <summary>
    /// Dispatch interface of the point-of-view control, which PointOfViewControlClass implements.
    /// Every member except DataPoints at DispId 24 is marked FHidden; that only hides them from
    /// browsing tools and leaves them callable.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("F466B6F8-5A17-498C-97F5-3D630D79B6B5")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute((System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable))]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DPov {
        
        /// <summary>
        /// The context is passed as an IDispatch pointer, and the result is a signed 8-bit number
        /// rather than a bool, so callers read its value directly.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(8)))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        sbyte SetLocalContext([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pContext);
        
        /// <summary>
        /// Width and mode go in as 32-bit integers, and the control returns a 32-bit height
        /// computed from them.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(9)))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        int CalculateHeight(int lWidth, int lMode);
        
        /// <summary>
        /// pArchive is passed by reference, so the control can read the caller's int and also write
        /// a new value back into that variable; the result is a signed 8-bit number.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(10)))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        sbyte Serialize(ref int pArchive);
        
        /// <summary>
        /// Takes no arguments and returns nothing; DeleteAll at DispId 25 is a separate member with
        /// its own dispatch ID.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(11)))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        void RemoveDataPoints();
        
        /// <summary>
        /// Returns an IDispatch pointer typed as object, so its members are reached by late binding
        /// or by casting to an interface the returned object supports.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(12)))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        object AddPovContainer();
        
        /// <summary>
        /// Same shape as AddPovContainer: no arguments, and the result comes back as an IDispatch
        /// reference typed object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(13)))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        object AddPovName();
        
        /// <summary>
        /// No arguments; the created object is handed back as IDispatch, so the caller gets no
        /// compile-time type for it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(14)))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        object AddPovList();
        
        /// <summary>
        /// Returns an IDispatch-typed object like the other Add members at DispIds 12 to 16.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(15)))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        object AddTextObject();
        
        /// <summary>
        /// Last of the five Add members, which differ only in name and dispatch ID; the name is
        /// used here exactly as the COM side defines it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(16)))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        object AddGraficObject();
        
        /// <summary>
        /// Copy, Paste, Delete and Cut at DispIds 17 to 20 take no arguments and return nothing.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(17)))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        void Copy();
        
        /// <summary>
        /// Paste takes no arguments; IsPasteAvailable at DispId 23 is the member in this interface
        /// that returns a value about pasting.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(18)))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        void Paste();
        
        /// <summary>
        /// Takes no arguments and returns nothing; the item it acts on is not chosen through this
        /// call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(19)))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        void Delete();
        
        /// <summary>
        /// No arguments or result, like Copy at DispId 17.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(20)))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        void Cut();
        
        /// <summary>
        /// No arguments or result; it sits between the editing commands and GetCurNumListObjects in
        /// the dispatch numbering.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(21)))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        void EndEditing();
        
        /// <summary>
        /// Returns a 32-bit count from the COM object and takes no arguments.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(22)))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        int GetCurNumListObjects();
        
        /// <summary>
        /// Returns a signed 8-bit number rather than a bool, so callers compare the number rather
        /// than rely on a bool conversion.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(23)))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        sbyte IsPasteAvailable();
        
        /// <summary>
        /// The key is marshaled as a VARIANT, and the result is a DataPoints interface pointer,
        /// which leads into the collection members declared in IDataPoints.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(24)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        EvroLix.InteropPOV.DataPoints DataPoints([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Item);
        
        /// <summary>
        /// Takes no arguments and returns nothing; it is a separate member from RemoveDataPoints at
        /// DispId 11.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(25)))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        void DeleteAll();
        
        /// <summary>
        /// lpSession is a 32-bit int passed by value, so the control receives only that 32-bit
        /// number and cannot change the caller's copy.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(26)))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        void SetSession(int lpSession);
        
        /// <summary>
        /// The folder ID goes in as a BSTR, and the bool result crosses IDispatch as a VARIANT
        /// boolean before it arrives as true or false.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(27)))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        bool Load([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sFolderID);
        
        /// <summary>
        /// Takes the same BSTR folder ID as Load and also returns a bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(28)))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        bool Save([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sFolderID);
        
        /// <summary>
        /// Uses the negative dispatch ID -552, unlike the positive IDs 8 to 28 of the other
        /// members; Invoke finds the method by this number, so it must stay as declared.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(((int)(-552)))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        void AboutBox();
    }
}

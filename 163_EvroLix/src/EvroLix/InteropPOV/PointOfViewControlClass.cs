/*
 * Brings the point-of-view control's COM class into managed code. Creating PointOfViewControlClass
 * asks COM for the class registered under its GUID, and each method call is forwarded by dispatch
 * ID to that object. The nine events come through _DPovEvents_Event, tied to the _DPovEvents
 * source interface. Each method repeats the DispId of its _DPov counterpart, so a change on one
 * side has to be made on the other. The usual path is to obtain the control, call DataPoints to
 * get a DataPoints collection, and then work on DataPoint items through that collection.
 */
namespace EvroLix.InteropPOV {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// FControl and FLicensed mark the class in the type library as a licensed control, so creating
    /// it can require a license the COM class accepts. ComSourceInterfaces names _DPovEvents as the
    /// event interface in the null-terminated list format that attribute expects.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("64876153-CF80-48C6-8EC7-D56F0B18BFF0")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute((System.Runtime.InteropServices.TypeLibTypeFlags.FLicensed | (System.Runtime.InteropServices.TypeLibTypeFlags.FControl | System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("EvroLix.InteropPOV._DPovEvents\0")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public class PointOfViewControlClass : _DPov, PointOfViewControl, _DPovEvents_Event {
        /// <summary>
        /// The events are virtual extern with no managed body or backing field, so adding or
        /// removing a handler is handled by the runtime's COM event support and not by a managed
        /// delegate field.
        /// </summary>
        public virtual extern event _DPovEvents_BeginLayoutEventHandler BeginLayout;
        public virtual extern event _DPovEvents_ClickEventHandler Click;
        public virtual extern event _DPovEvents_DeleteDataPointEventHandler DeleteDataPoint;
        public virtual extern event _DPovEvents_EndLayoutEventHandler EndLayout;
        public virtual extern event _DPovEvents_MouseMoveEventHandler MouseMove;
        public virtual extern event _DPovEvents_PasteOlapListEventHandler PasteOlapList;
        public virtual extern event _DPovEvents_PostSelectionChangeEventHandler PostSelectionChange;
        public virtual extern event _DPovEvents_PovSelectionChangeEventHandler PovSelectionChange;
        /// <summary>
        /// Handler types come from the _DPovEvents_ delegates, which fix the parameter list of each
        /// event; a handler with another signature does not compile.
        /// </summary>
        public virtual extern event _DPovEvents_UpdateSizeEventHandler UpdateSize;

        /// <summary>
        /// Declared on the class so callers can use it without casting to _DPov. The DispIds here
        /// are written as plain integer literals but must keep the same values as in _DPov.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        public virtual extern sbyte SetLocalContext([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pContext);
        
        /// <summary>
        /// Both inputs and the height are 32-bit integers, so the values must fit in int on the
        /// managed side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        public virtual extern int CalculateHeight(int lWidth, int lMode);
        
        /// <summary>
        /// Because pArchive is ref, the variable the caller passes may hold a different value after
        /// the call returns.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        public virtual extern sbyte Serialize(ref int pArchive);
        
        /// <summary>
        /// Takes no arguments; its effect on the collection returned by DataPoints is seen only by
        /// querying that collection again.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        public virtual extern void RemoveDataPoints();
        
        /// <summary>
        /// The result is marshaled as IDispatch and typed object, so using it needs late binding or
        /// a cast to an interface the object supports.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        public virtual extern object AddPovContainer();
        
        /// <summary>
        /// Same marshaling as AddPovContainer: an IDispatch pointer typed object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        public virtual extern object AddPovName();
        
        /// <summary>
        /// Returns an IDispatch-typed object and takes no arguments.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        public virtual extern object AddPovList();
        
        /// <summary>
        /// Returns an IDispatch-typed object, like the other Add members at DispIds 12 to 16.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        public virtual extern object AddTextObject();
        
        /// <summary>
        /// The name is used exactly as the COM method defines it, since the dispatch ID, not the
        /// spelling, routes the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        public virtual extern object AddGraficObject();
        
        /// <summary>
        /// The editing commands at DispIds 17 to 20 carry no arguments or results through this
        /// class either.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        public virtual extern void Copy();
        
        /// <summary>
        /// Whether anything can be pasted is read separately through IsPasteAvailable at DispId 23.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        public virtual extern void Paste();
        
        /// <summary>
        /// No arguments and no return value; DeleteAll at DispId 25 is a different member.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        public virtual extern void Delete();
        
        /// <summary>
        /// Takes no arguments and returns nothing, like Copy.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        public virtual extern void Cut();
        
        /// <summary>
        /// No arguments or result; the call only forwards dispatch ID 21 to the control.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        public virtual extern void EndEditing();
        
        /// <summary>
        /// Returns the 32-bit count the control reports.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        public virtual extern int GetCurNumListObjects();
        
        /// <summary>
        /// A signed 8-bit result, not a bool; treat it as a number when testing it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        public virtual extern sbyte IsPasteAvailable();
        
        /// <summary>
        /// Not hidden in the type library, unlike the other methods here; it takes a VARIANT key
        /// and hands back the DataPoints collection.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        public virtual extern DataPoints DataPoints([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Item);
        
        /// <summary>
        /// No arguments or result; it is dispatched under its own ID, 25, apart from
        /// RemoveDataPoints.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(25)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        public virtual extern void DeleteAll();
        
        /// <summary>
        /// The session value crosses as a 32-bit int by value, so the control cannot write back
        /// into the caller's variable.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(26)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        public virtual extern void SetSession(int lpSession);
        
        /// <summary>
        /// Load and Save share the BSTR folder-ID argument and the bool result, with dispatch IDs
        /// 27 and 28.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(27)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        public virtual extern bool Load([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sFolderID);
        
        /// <summary>
        /// The result is a bool that comes back from the control's VARIANT boolean.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(28)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        public virtual extern bool Save([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sFolderID);
        
        /// <summary>
        /// Keeps the negative dispatch ID -552 from _DPov; the runtime looks the method up by that
        /// number when it calls Invoke.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-552)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute((((System.Runtime.CompilerServices.MethodImplOptions)(System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))))]
        public virtual extern void AboutBox();
    }
}

/*
 * Declares a dispatch-only COM interface that describes a spreadsheet control's notifications,
 * plus managed delegate types that mirror some of those notifications. Every member is bound by
 * its DispId through IDispatch, so the numbers must match the COM side; the declaration order does
 * not have to. Most notifications carry plain values by value. Several take ref parameters (Allow
 * flags, VARIANT contents, an engine id), and through these the receiving code can hand a value
 * back to the caller. The delegates are hidden from COM and copy the matching method signatures,
 * marshaling attributes included, so a handler shaped for a delegate takes the same arguments as
 * the interface method.
 */
namespace EvroLix.InteropSpreadsheet {

    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport plus the GUID tie this declaration to an existing COM dispinterface, so the GUID
    /// must stay exactly as written or it no longer matches the interface the COM object reports.
    /// InterfaceIsIDispatch means no vtable slots beyond IDispatch are assumed, which is why every
    /// method carries a DispId. FDispatchable marks the interface in type information as callable
    /// through IDispatch.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("81A8B1F6-3D89-4579-A31A-4D3FB7447C22")]
    public interface IAdaptEvents {
        
        /// <summary>
        /// DispId -600 is the standard OLE stock Click id, and the negative ids down to -609 follow
        /// the stock event numbering, so they must not be renumbered. FHidden only hides the member
        /// from type-library browsers and does not change how it is dispatched. The MethodImpl
        /// flags mark the body as supplied by the runtime, so the interface holds no managed code.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-600)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void Click();
        
        /// <summary>
        /// Stock DblClick id -601, one above Click; when dispatched, the two are told apart only by
        /// this number.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-601)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void DblClick();
        
        /// <summary>
        /// KeyCode is ref, so a handler can change the key code and the new value goes back to the
        /// caller when the call returns. The modifier state arrives as a ModifierKey here, whereas
        /// the mouse events below pass it as a raw Int16.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-602)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void KeyDown(ref short KeyCode, ModifierKey Shift);
        
        /// <summary>
        /// Stock KeyUp id -604, with the same ref KeyCode contract as KeyDown.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-604)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void KeyUp(ref short KeyCode, ModifierKey Shift);
        
        /// <summary>
        /// Button and Shift are plain Int16 values rather than enums, so handlers receive raw
        /// numbers. The ComAliasName attributes record that X and Y use the OLE pixel coordinate
        /// aliases from stdole; at runtime they are still ordinary 32-bit ints.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-605)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void MouseDown(System.Int16 Button, System.Int16 Shift, [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_XPOS_PIXELS")] int X, [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_YPOS_PIXELS")] int Y);
        
        /// <summary>
        /// Same parameter layout and aliases as MouseDown under stock id -606, so one handler shape
        /// covers all three mouse notifications.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-606)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void MouseMove(System.Int16 Button, System.Int16 Shift, [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_XPOS_PIXELS")] int X, [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_YPOS_PIXELS")] int Y);
        
        /// <summary>
        /// Stock MouseUp id -607 completes the down, move and up trio with identical parameters.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-607)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void MouseUp(System.Int16 Button, System.Int16 Shift, [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_XPOS_PIXELS")] int X, [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_YPOS_PIXELS")] int Y);
        
        /// <summary>
        /// Stock ReadyStateChange id -609 passes the new state as a plain int; unlike the other
        /// stock events, it has no delegate type below.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-609)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void ReadyStateChange(int state);
        
        /// <summary>
        /// Custom ids start at 1 here and run without gaps up to 47. DispIds must be unique within
        /// the interface, so a new member needs a fresh number. CancelEdit is one of the custom
        /// members not marked FHidden; most of the others are hidden.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(1))]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void CancelEdit();
        
        /// <summary>
        /// StartEdit takes no arguments; the cell position appears only in the
        /// PreCellChangeFromEdit and PostCellChangeFromEdit signatures.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(2))]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void StartEdit();
        
        /// <summary>
        /// EndEdit, like StartEdit and CancelEdit, carries no data.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(3))]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void EndEdit();
        
        /// <summary>
        /// SelectionChange passes no range, so the new selection is not part of this notification.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(4))]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void SelectionChange();
        
        /// <summary>
        /// StartRecalc and EndRecalc share the same bool IsRecalc parameter, passed by value, so a
        /// handler can read it but not alter it for the caller.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(5))]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void StartRecalc(bool IsRecalc);
        
        /// <summary>
        /// EndRecalc mirrors StartRecalc's signature, and its delegate below takes the same single
        /// bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(6))]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void EndRecalc(bool IsRecalc);
        
        /// <summary>
        /// Allow is a ref bool: whatever value the handler leaves in it is copied back to the COM
        /// caller when the call returns, and that is the only way this void method can give an
        /// answer. ChangeReport, PrePageSetup and SuspendScripting use the same pattern.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(7))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void Delete(ref bool Allow);
        
        /// <summary>
        /// Row comes before Column here, the reverse of GridClick and ActionExecuting. Contents is
        /// marshaled by reference as a VARIANT (UnmanagedType.Struct). A handler may replace it
        /// with any VARIANT-compatible value, such as a string or a double, and the replacement is
        /// what the caller sees afterwards.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(8))]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void PreCellChangeFromEdit(int Row, int Column, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Contents);
        
        /// <summary>
        /// Unlike the Pre form, Contents here is a BSTR passed by value: it is already text, and a
        /// handler that changes it has no effect on the caller. The Row-then-Column order matches
        /// PreCellChangeFromEdit.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(9))]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void PostCellChangeFromEdit(int Row, int Column, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Contents);
        
        /// <summary>
        /// The worksheet index arrives as an Int16, so it can only range from -32768 to 32767; no
        /// delegate is declared for this notification.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(10))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void WorksheetActivated(System.Int16 Index);
        
        /// <summary>
        /// Uses the same Int16 index type as WorksheetActivated, under the next DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(11))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void WorksheetDeactivated(System.Int16 Index);
        
        /// <summary>
        /// Text is a BSTR and Status a plain int, both passed by value, so this is a one-way
        /// notification.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(12))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void StatusChange([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Text, int Status);
        
        /// <summary>
        /// The object kind and the object itself arrive separately: ObjectType is a WorksheetObject
        /// value and BObject an interface pointer to a DrawObject. ObjectCreate, ObjectCopy,
        /// ObjectLoad, ObjectPropertyChanged, ObjectUndelete and ObjectPasted share this
        /// two-parameter shape.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(13))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void ObjectDelete(WorksheetObject ObjectType, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] DrawObject BObject);
        
        /// <summary>
        /// ObjectCreate has DispId 14, one above ObjectDelete, even though its delegate is declared
        /// before the delete delegate below; only the DispId matters for dispatch.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(14))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void ObjectCreate(WorksheetObject ObjectType, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] DrawObject BObject);
        
        /// <summary>
        /// The only object notification with extra data. EventID is a plain int and Arguments a
        /// by-value VARIANT, so this signature does not fix what Arguments holds.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(15))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void ObjectEvent(WorksheetObject ObjectType, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] DrawObject BObject, int EventID, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Arguments);
        
        /// <summary>
        /// Same shape as ObjectDelete. It has a delegate below, whereas ObjectLoad and
        /// ObjectPropertyChanged do not.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(16))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void ObjectCopy(WorksheetObject ObjectType, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] DrawObject BObject);
        
        /// <summary>
        /// ObjectLoad takes the shared object-type and object pair, and no delegate type is
        /// declared for it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(17))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void ObjectLoad(WorksheetObject ObjectType, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] DrawObject BObject);
        
        /// <summary>
        /// Reports a property change without naming the property; a handler learns only which
        /// object changed.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(18))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void ObjectPropertyChanged(WorksheetObject ObjectType, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] DrawObject BObject);
        
        /// <summary>
        /// StartPreview and EndPreview carry no data, and only EndPreview has a matching delegate
        /// below.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(19))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void StartPreview();
        
        /// <summary>
        /// Paired with StartPreview by the next DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(20))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void EndPreview();
        
        /// <summary>
        /// RecalcObjects takes no arguments and is hidden from type browsers.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(21))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void RecalcObjects();
        
        /// <summary>
        /// strReport is a by-value BSTR while Allow is ref, so the handler can answer only through
        /// Allow; its delegate below keeps the same parameter order.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(22))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void ChangeReport([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string strReport, ref bool Allow);
        
        /// <summary>
        /// OnCalcError passes no details about the error.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(23))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void OnCalcError();
        
        /// <summary>
        /// The new name comes first and the old name second. Both are BSTR strings, so a handler
        /// that swaps them would invert a rename without any compile-time error.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(24))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void OnChangeObjectName([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string NewName, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string OldName);
        
        /// <summary>
        /// Same object-type and object pair as ObjectDelete.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(25))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void ObjectUndelete(WorksheetObject ObjectType, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] DrawObject BObject);
        
        /// <summary>
        /// Same object-type and object pair as the other object notifications, under DispId 26.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(26))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void ObjectPasted(WorksheetObject ObjectType, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] DrawObject BObject);
        
        /// <summary>
        /// StartDrillDown and EndDrillDown are visible in type information (they lack FHidden) and
        /// carry no data.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(27))]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void StartDrillDown();
        
        /// <summary>
        /// Of the drill-down pair, only the end notification has a delegate type below.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(28))]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void EndDrillDown();
        
        /// <summary>
        /// A single ref bool Allow, the same answer-back pattern as Delete.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(29))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void PrePageSetup(ref bool Allow);
        
        /// <summary>
        /// Column comes before Row here, the reverse of the cell-edit events, so code that passes
        /// the pair on to Row-first members must swap them.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(30))]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void GridClick(int Column, int Row);
        
        /// <summary>
        /// The selected list object is identified by a BSTR id, whereas ListObjectDeSelect below
        /// takes an int.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(31))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void ListObjectSelect([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string sObjectId);
        
        /// <summary>
        /// pbDeselectObject is an int passed by value, so the handler cannot return anything
        /// through it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(32))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void ListObjectDeSelect(int pbDeselectObject);
        
        /// <summary>
        /// Column then Row again, as in GridClick. CurrentAction is marshaled as a COM interface
        /// pointer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(33))]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void ActionExecuting([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Action CurrentAction, int Column, int Row);
        
        /// <summary>
        /// Row then Col, the order of the cell-edit events rather than of GridClick; both are
        /// passed by value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(34))]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void OnScroll(int Row, int Col);
        
        /// <summary>
        /// The parameter named Object is a DrawObject interface and Elements a by-value VARIANT, so
        /// replacing Elements in a handler is not seen by the caller.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(35))]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void OnPickListSelectionChange([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] DrawObject Object, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Elements);
        
        /// <summary>
        /// ActionExecuted gets only the action, without the Column and Row that ActionExecuting
        /// passes.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(36))]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void ActionExecuted([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Action CurrentAction);
        
        /// <summary>
        /// newValues is a ref VARIANT, so a handler can replace the values and the caller sees the
        /// replacement; PostWriteBack, by contrast, passes its values by value only.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(37))]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void PreWriteBack([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object newValues);
        
        /// <summary>
        /// Values is a by-value VARIANT, so changes a handler makes to it are not seen by the
        /// caller.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(38))]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void PostWriteBack([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Values);
        
        /// <summary>
        /// Html is a ref VARIANT, and because the method returns void, a handler can hand content
        /// back only by placing a value in it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(39))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void GetHtmlExport([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Html);
        
        /// <summary>
        /// Selections is a ref VARIANT, so a handler can read it and replace it before the call
        /// returns.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(40))]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void BeforePrint([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Selections);
        
        /// <summary>
        /// settings is passed in by value and dialogOk by reference, so a handler can report its
        /// result through dialogOk. CloseDialog receives a bool of the same name, but by value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(41))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void OpenDialog(int settings, ref bool dialogOk);
        
        /// <summary>
        /// dialogOk is passed by value here, unlike OpenDialog's ref parameter, and its delegate
        /// below copies this signature.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(42))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void CloseDialog(bool dialogOk);
        
        /// <summary>
        /// pActionParameters is an int passed by value and plEngineId a ref int, so the handler
        /// answers with an id written into plEngineId.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(43))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void PrepareOpenDialog(int pActionParameters, ref int plEngineId);
        
        /// <summary>
        /// new_state is a plain bool; the member name is used as declared, and the DispId, not the
        /// name, is what binds it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(44))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void ModfiedChanged(bool new_state);
        
        /// <summary>
        /// FileName is a by-value BSTR and the method returns nothing, so no result flows back
        /// through this call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(45))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void GetPdfExport([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName);
        
        /// <summary>
        /// Receives only the action, like ActionExecuted.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(46))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void JumpExecuting([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Action CurrentAction);
        
        /// <summary>
        /// Suspend is a ref bool, the last answer-back parameter in the interface; the caller reads
        /// whatever value it holds after the handler returns.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute((int)(47))]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void SuspendScripting(ref bool Suspend);
    }
    
    /// <summary>
    /// The delegates are ComVisible(false), so they are not exported to COM type information. Each
    /// one copies the parameter list of the interface method it is named after, ref modifiers
    /// included, so a handler bound to one fits that method's arguments.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_ClickEventHandler();
    
    /// <summary>
    /// Same empty signature as DblClick in the interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_DblClickEventHandler();
    
    /// <summary>
    /// Keeps ref short KeyCode, so a handler called through this delegate can change the key code
    /// just as it can through the interface method.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_KeyDownEventHandler(ref short KeyCode, ModifierKey Shift);
    
    /// <summary>
    /// Identical in shape to the KeyDown delegate, matching KeyUp.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_KeyUpEventHandler(ref short KeyCode, ModifierKey Shift);
    
    /// <summary>
    /// The ComAliasName attributes are repeated so that the delegate's parameters match MouseDown
    /// exactly.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_MouseDownEventHandler(System.Int16 Button, System.Int16 Shift, [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_XPOS_PIXELS")] int X, [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_YPOS_PIXELS")] int Y);
    
    /// <summary>
    /// Same mouse parameter list, matching MouseMove.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_MouseMoveEventHandler(System.Int16 Button, System.Int16 Shift, [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_XPOS_PIXELS")] int X, [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_YPOS_PIXELS")] int Y);
    
    /// <summary>
    /// Same mouse parameter list, matching MouseUp.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_MouseUpEventHandler(System.Int16 Button, System.Int16 Shift, [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_XPOS_PIXELS")] int X, [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_YPOS_PIXELS")] int Y);
    
    /// <summary>
    /// Empty like CancelEdit; of the other edit notifications, only EndEdit has a delegate.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_CancelEditEventHandler();
    
    /// <summary>
    /// ref bool Allow is kept so that whoever invokes the delegate can read the handler's answer
    /// afterwards.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_DeleteEventHandler(ref bool Allow);
    
    /// <summary>
    /// strReport comes first and ref Allow second, the same order as ChangeReport.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_ChangeReportEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string strReport, ref bool Allow);
    
    /// <summary>
    /// The three object delegates share the same WorksheetObject plus DrawObject shape and differ
    /// only in name.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_ObjectCreateEventHandler(WorksheetObject ObjectType, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] DrawObject BObject);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_ObjectDeleteEventHandler(WorksheetObject ObjectType, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] DrawObject BObject);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_ObjectCopyEventHandler(WorksheetObject ObjectType, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] DrawObject BObject);
    
    /// <summary>
    /// Column then Row, as in GridClick.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_GridClickEventHandler(int Column, int Row);
    
    /// <summary>
    /// Column and Row follow CurrentAction in the same order as in ActionExecuting.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_ActionExecutingEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Action CurrentAction, int Column, int Row);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_ActionExecutedEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Action CurrentAction);
    
    /// <summary>
    /// Html stays a ref VARIANT, so a handler's replacement reaches the invoker.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_GetHtmlExportEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Html);
    
    /// <summary>
    /// Selections stays a ref VARIANT, as in BeforePrint.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_BeforePrintEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Selections);
    
    /// <summary>
    /// A by-value bool, matching CloseDialog; OpenDialog, with its ref parameter, has no delegate.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_CloseDialogEventHandler(bool dialogOk);
    
    /// <summary>
    /// The name copies ModfiedChanged exactly so the two pair up by name.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_ModfiedChangedEventHandler(bool new_state);
    
    /// <summary>
    /// A single by-value BSTR, matching GetPdfExport.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_GetPdfExportEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName);
    
    /// <summary>
    /// Takes only the action, the same shape as the ActionExecuted delegate.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_JumpExecutingEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Action CurrentAction);
    
    /// <summary>
    /// An int passed by value, matching ListObjectDeSelect.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_ListObjectDeSelectEventHandler(int pbDeselectObject);
    
    /// <summary>
    /// A BSTR id, matching ListObjectSelect.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_ListObjectSelectEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string sObjectId);
    
    /// <summary>
    /// The End delegates here have no Start counterparts declared in this file.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_EndDrillDownEventHandler();
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_EndEditEventHandler();
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_EndPreviewEventHandler();
    
    /// <summary>
    /// Takes the same by-value bool IsRecalc as EndRecalc.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IAdaptEvents_EndRecalcEventHandler(bool IsRecalc);
}

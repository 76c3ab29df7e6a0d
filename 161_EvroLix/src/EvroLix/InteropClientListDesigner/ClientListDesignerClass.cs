/*
 * Exposes a COM list designer control to managed code. Creating an instance asks COM for the class
 * registered under the Guid below, and each method is forwarded to that object by its DispId. Each
 * event delivers a notification or request that the control raises through its source interface.
 * Request-style events take ref parameters, and the values a handler leaves in them go back to the
 * control.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropClientListDesigner
{
    /// <summary>
    /// ClassInterfaceType.None means members are reached through _DClientListDesigner rather than a
    /// class interface. The ComSourceInterfaces string is null-terminated and names the event
    /// interface the events below are bound to. The TypeLibType flags mark the class as creatable,
    /// as a control and as licensed.
    /// </summary>
    [ComImport, Guid("1EF904B8-160E-489F-8423-1E8507786F45"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("EvroLix.InteropClientListDesigner._DClientListDesignerEvents\0"), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl | TypeLibTypeFlags.FLicensed)]
    public class ClientListDesignerClass : _DClientListDesigner, ClientListDesigner, _DClientListDesignerEvents_Event
    {
        /// <summary>
        /// Subscribing attaches the handler to the control's connection point for
        /// _DClientListDesignerEvents, and the handler runs when the control fires the member of
        /// the same name.
        /// </summary>
        public virtual extern event _DClientListDesignerEvents_ListChangedEventHandler ListChanged;
        public virtual extern event _DClientListDesignerEvents_ClearErrorsEventHandler ClearErrors;
        public virtual extern event _DClientListDesignerEvents_ShowErrorsEventHandler ShowErrors;
        /// <summary>
        /// Whatever the handler leaves in ResultYes is what the control receives as the answer.
        /// </summary>
        public virtual extern event _DClientListDesignerEvents_ShowQuestionCancelEventHandler ShowQuestionCancel;
        public virtual extern event _DClientListDesignerEvents_ShowQuestionDontRepeatEventHandler ShowQuestionDontRepeat;
        public virtual extern event _DClientListDesignerEvents_ShowMessageEventHandler ShowMessage;
        public virtual extern event _DClientListDesignerEvents_ShowElemSelectorDialogEventHandler ShowElemSelectorDialog;
        public virtual extern event _DClientListDesignerEvents_ShowEditFormulaDialogEventHandler ShowEditFormulaDialog;
        /// <summary>
        /// This event and GetSortByPropertyAliasCapability only query the host, which reports
        /// support by setting the ref bool.
        /// </summary>
        public virtual extern event _DClientListDesignerEvents_GetFilterByPropertyAliasCapabilityEventHandler GetFilterByPropertyAliasCapability;
        public virtual extern event _DClientListDesignerEvents_GetSortByPropertyAliasCapabilityEventHandler GetSortByPropertyAliasCapability;
        public virtual extern event _DClientListDesignerEvents_GetMemberPropertyCaptionEventHandler GetMemberPropertyCaption;

        // Methods
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(2)]
        public extern virtual bool IsValidList();
        /// <summary>
        /// The list manager is passed as a plain int, with no marshaling applied.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public extern virtual void Initialize(int pListManager);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(4)]
        public extern virtual bool ImportGlobalList([MarshalAs(UnmanagedType.BStr)] string ListGuid);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(5)]
        public extern virtual bool ImportLocalListFromXml([MarshalAs(UnmanagedType.BStr)] string ListDef);
        /// <summary>
        /// The control returns a BSTR, which the marshaler converts to a managed string.
        /// </summary>
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string ExportListToXml();
        /// <summary>
        /// The four names reach the control as BSTRs in this order, so swapping arguments changes
        /// which name each slot receives.
        /// </summary>
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public extern virtual bool SetListProperties([MarshalAs(UnmanagedType.BStr)] string DatabaseAlias, [MarshalAs(UnmanagedType.BStr)] string Cube, [MarshalAs(UnmanagedType.BStr)] string Dimension, [MarshalAs(UnmanagedType.BStr)] string Hierarchy);
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public extern virtual void UpdatePreview(int Type);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(9)]
        public extern virtual void SetLocalContext(int RecalcObj);
        /// <summary>
        /// Both the argument and the result are plain ints whose meaning is defined by the control.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(10)]
        public extern virtual int PreTranslateMessage2(int pMsg);
    }
}

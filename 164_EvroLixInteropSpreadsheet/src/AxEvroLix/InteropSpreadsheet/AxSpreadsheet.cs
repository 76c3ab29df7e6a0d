// The AxHost class that aximp writes for the spreadsheet ActiveX control (its events, and the members of the
// control that the panes call). The control itself is the native client's, which is not here: GetOcx() stays
// null, and a call on the control then throws AxHost.InvalidActiveXStateException.
namespace AxEvroLix.InteropSpreadsheet
{
    using System;
    using System.Reflection;
    using System.Windows.Forms;
    using EvroLix.InteropSpreadsheet;

    /// <summary>
    /// The attribute and the string passed to the base constructor carry the same CLSID; AxHost
    /// creates the control from the constructor's string, so changing one without the other leaves
    /// them naming different controls. Every call into the control goes through the ocx field, and
    /// every event reaches subscribers through one of the internal RaiseOn methods, which pass the
    /// sender and argument object on unchanged.
    /// </summary>
    [AxHost.Clsid("{5c2078fa-ccbc-4d75-8e9e-bc94f28f9eea}")]
    public class AxSpreadsheet : AxHost
    {
        /// <summary>
        /// Typed reference to the running control, set only by AttachInterfaces. It is null until
        /// that runs, and it stays as it was when the cast there fails. Every method and property
        /// below checks it first and throws InvalidActiveXStateException rather than a
        /// NullReferenceException.
        /// </summary>
        private IAdapt ocx;
        /// <summary>
        /// The sink object handed to the connection point in CreateSink. Keeping it in a field
        /// keeps a managed reference to it for the life of the host, not just while CreateSink
        /// runs.
        /// </summary>
        private AxSpreadsheetEventMulticaster eventMulticaster;
        /// <summary>
        /// The advise connection made in CreateSink, which DetachSink disconnects. It is null when
        /// CreateSink has not run or its connection failed.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;

        /// <summary>
        /// Nothing is created here. The control's interface and its event sink are attached later,
        /// by the AxHost overrides AttachInterfaces and CreateSink below.
        /// </summary>
        public AxSpreadsheet() : base("5c2078fa-ccbc-4d75-8e9e-bc94f28f9eea")
        {
        }

        /// <summary>
        /// Each event is raised only by its matching RaiseOn method below. Parameterless
        /// notifications use plain EventHandler; the rest use the delegate types named after
        /// IAdaptEvents.
        /// </summary>
        public event EventHandler RecalcObjects;
        public event IAdaptEvents_ChangeReportEventHandler ChangeReport;
        public event EventHandler OnCalcError;
        public event IAdaptEvents_OnChangeObjectNameEventHandler OnChangeObjectName;
        public event IAdaptEvents_ObjectUndeleteEventHandler ObjectUndelete;
        public event IAdaptEvents_ObjectPastedEventHandler ObjectPasted;
        public event EventHandler StartDrillDown;
        public event EventHandler EndDrillDown;
        public event IAdaptEvents_PrePageSetupEventHandler PrePageSetup;
        public event IAdaptEvents_GridClickEventHandler GridClick;
        public event IAdaptEvents_ListObjectSelectEventHandler ListObjectSelect;
        public event IAdaptEvents_ListObjectDeSelectEventHandler ListObjectDeSelect;
        public event IAdaptEvents_ActionExecutingEventHandler ActionExecuting;
        public event IAdaptEvents_OnScrollEventHandler OnScroll;
        public event IAdaptEvents_OnPickListSelectionChangeEventHandler OnPickListSelectionChange;
        public event IAdaptEvents_ActionExecutedEventHandler ActionExecuted;
        public event IAdaptEvents_PreWriteBackEventHandler PreWriteBack;
        public event IAdaptEvents_PostWriteBackEventHandler PostWriteBack;
        public event IAdaptEvents_GetHtmlExportEventHandler GetHtmlExport;
        public event IAdaptEvents_BeforePrintEventHandler BeforePrint;
        public event IAdaptEvents_OpenDialogEventHandler OpenDialog;
        public event IAdaptEvents_CloseDialogEventHandler CloseDialog;
        public event IAdaptEvents_PrepareOpenDialogEventHandler PrepareOpenDialog;
        public event IAdaptEvents_ModfiedChangedEventHandler ModfiedChanged;
        public event IAdaptEvents_GetPdfExportEventHandler GetPdfExport;
        public event IAdaptEvents_JumpExecutingEventHandler JumpExecuting;
        public event IAdaptEvents_SuspendScriptingEventHandler SuspendScripting;
        /// <summary>
        /// ClickEvent, KeyDownEvent, KeyUpEvent and the three mouse events carry an Event suffix
        /// because Control, which AxHost derives from, already declares Click, KeyDown, KeyUp,
        /// MouseDown, MouseMove and MouseUp. The control's notifications therefore arrive on these
        /// names, apart from the inherited ones. DblClick keeps its name because Control's own
        /// event is DoubleClick.
        /// </summary>
        public event EventHandler ClickEvent;
        public event EventHandler DblClick;
        public event IAdaptEvents_KeyDownEventHandler KeyDownEvent;
        public event IAdaptEvents_KeyUpEventHandler KeyUpEvent;
        public event IAdaptEvents_MouseDownEventHandler MouseDownEvent;
        public event IAdaptEvents_MouseMoveEventHandler MouseMoveEvent;
        public event IAdaptEvents_MouseUpEventHandler MouseUpEvent;
        public event IAdaptEvents_ReadyStateChangeEventHandler ReadyStateChange;
        public event EventHandler CancelEdit;
        public event EventHandler StartEdit;
        public event EventHandler EndEdit;
        public event EventHandler SelectionChange;
        public event IAdaptEvents_StartRecalcEventHandler StartRecalc;
        public event IAdaptEvents_EndRecalcEventHandler EndRecalc;
        public event IAdaptEvents_DeleteEventHandler Delete;
        public event IAdaptEvents_PreCellChangeFromEditEventHandler PreCellChangeFromEdit;
        public event IAdaptEvents_PostCellChangeFromEditEventHandler PostCellChangeFromEdit;
        public event IAdaptEvents_WorksheetActivatedEventHandler WorksheetActivated;
        public event IAdaptEvents_WorksheetDeactivatedEventHandler WorksheetDeactivated;
        public event IAdaptEvents_StatusChangeEventHandler StatusChange;
        public event IAdaptEvents_ObjectDeleteEventHandler ObjectDelete;
        public event IAdaptEvents_ObjectCreateEventHandler ObjectCreate;
        public event IAdaptEvents_ObjectEventEventHandler ObjectEvent;
        public event IAdaptEvents_ObjectCopyEventHandler ObjectCopy;
        public event IAdaptEvents_ObjectLoadEventHandler ObjectLoad;
        public event IAdaptEvents_ObjectPropertyChangedEventHandler ObjectPropertyChanged;
        public event EventHandler StartPreview;
        public event EventHandler EndPreview;

        // Dispatch properties of the control, reached by name.
        public virtual IWorksheet ActiveWorksheet
        {
            // Reads the property by name through GetOcxProperty and casts the result. A null
            // result stays null, and an object that is not an IWorksheet throws
            // InvalidCastException.
            get { return (IWorksheet)GetOcxProperty("ActiveWorksheet"); }
        }

        public virtual bool DesignState
        {
            // The bool cast unboxes whatever the control returns. A reply that is not exactly a
            // boxed bool throws instead of converting, and so does null.
            get { return (bool)GetOcxProperty("DesignState"); }
            // Assigns through SetOcxProperty, which checks ocx for null first and then sets the
            // property by name. Both accessors look the name up at call time, so a misspelled name
            // fails only when called, not when compiled.
            set { SetOcxProperty("DesignState", value); }
        }

        public virtual bool InPreview
        {
            // Read-only, with no setter. The value comes from the control on every read and is
            // never cached in this class.
            get { return (bool)GetOcxProperty("InPreview"); }
        }

        public virtual bool HorizontalScrollbar
        {
            get { return (bool)GetOcxProperty("HorizontalScrollbar"); }
            set { SetOcxProperty("HorizontalScrollbar", value); }
        }

        public virtual bool VerticalScrollbar
        {
            get { return (bool)GetOcxProperty("VerticalScrollbar"); }
            set { SetOcxProperty("VerticalScrollbar", value); }
        }

        public virtual int EditorMode
        {
            // The int cast needs the control to return a boxed int. A reply of another numeric
            // type, such as a short, throws InvalidCastException rather than widening.
            get { return (int)GetOcxProperty("EditorMode"); }
            set { SetOcxProperty("EditorMode", value); }
        }

        public virtual AdaptOlap GetOlap()
        {
            // Methods go through Ocx, which only checks for null and returns the typed interface.
            // The call therefore binds to IAdapt directly, not by name as the properties do.
            return Ocx("GetOlap").GetOlap();
        }

        public virtual void ShowFormatBar(bool show)
        {
            Ocx("ShowFormatBar").ShowFormatBar(show);
        }

        public virtual void ShowEditBar(bool show)
        {
            Ocx("ShowEditBar").ShowEditBar(show);
        }

        public virtual void ShowDrawingBar(bool show)
        {
            Ocx("ShowDrawingBar").ShowDrawingBar(show);
        }

        public virtual void ShowObjectBar(bool show)
        {
            Ocx("ShowObjectBar").ShowObjectBar(show);
        }

        public virtual void EnableEditBar(bool fEnable)
        {
            // fEnable is passed as it is. ShowEditBar and EnableEditBar are separate calls into
            // the control, and this class ties neither one to the other.
            Ocx("EnableEditBar").EnableEditBar(fEnable);
        }

        public virtual bool RecalcReport(object preserveDrillState, object recalcListViews)
        {
            // Both arguments are typed object so that the control can receive them as optional
            // values. The overload below passes Type.Missing for each.
            return Ocx("RecalcReport").RecalcReport(preserveDrillState, recalcListViews);
        }

        // The overload aximp writes for the optional arguments, and the members the report editor (169) calls.
        public virtual bool RecalcReport()
        {
            // Type.Missing for both arguments is marshalled as an omitted optional parameter, so
            // the control applies its own defaults for preserveDrillState and recalcListViews.
            return Ocx("RecalcReport").RecalcReport(Type.Missing, Type.Missing);
        }

        public virtual bool ExportReport(int iFormat, out string psOutputData)
        {
            // The bool result and the exported text come back from the same single call. iFormat
            // is passed through untouched, and no value is checked here.
            return Ocx("ExportReport").ExportReport(iFormat, out psOutputData);
        }

        public virtual bool AllowUpdate
        {
            get { return (bool)GetOcxProperty("AllowUpdate"); }
            set { SetOcxProperty("AllowUpdate", value); }
        }

        public virtual void DestroyReport()
        {
            // After this call, later calls still reach the same ocx reference. This class clears
            // and marks nothing when the report is destroyed.
            Ocx("DestroyReport").DestroyReport();
        }

        public virtual void ShowSplasher()
        {
            Ocx("ShowSplasher").ShowSplasher();
        }

        public virtual void SelectReportObject(string sName)
        {
            // sName goes to the control unchanged. Nothing here checks it for null, empty or
            // unknown names.
            Ocx("SelectReportObject").SelectReportObject(sName);
        }

        public virtual void SetOpenDialogParameters(int lActionParameters)
        {
            Ocx("SetOpenDialogParameters").SetOpenDialogParameters(lActionParameters);
        }

        public virtual bool HandleCommand(int lCommand)
        {
            // Returns the control's own answer for the command number. The number is neither
            // validated nor mapped here.
            return Ocx("HandleCommand").HandleCommand(lCommand);
        }

        public virtual void ClosePrintPreview(int action)
        {
            Ocx("ClosePrintPreview").ClosePrintPreview(action);
        }

        public virtual void UpdateCommand(int lCommand, out bool pbEnable, out int pbCheck, out string psText, out bool pbEnable_changed, out bool pbCheck_changed, out bool pbText_changed)
        {
            // All six out values come from one call into the control. They are passed back without
            // being read or compared here.
            Ocx("UpdateCommand").UpdateCommand(lCommand, out pbEnable, out pbCheck, out psText, out pbEnable_changed, out pbCheck_changed, out pbText_changed);
        }

        /// <summary>
        /// Guards every method call. It returns the attached interface, or throws
        /// InvalidActiveXStateException tagged MethodInvoke and carrying the member name, so the
        /// exception shows which call was made before the control was attached.
        /// </summary>
        private IAdapt Ocx(string member)
        {
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException(member, AxHost.ActiveXInvokeKind.MethodInvoke);
            return ocx;
        }

        /// <summary>
        /// Reads a property by name: InvokeMember on the COM object's runtime type dispatches the
        /// name to the object at call time. A null ocx throws tagged PropertyGet. The result comes
        /// back as object, and each caller casts it to its own type.
        /// </summary>
        private object GetOcxProperty(string name)
        {
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException(name, AxHost.ActiveXInvokeKind.PropertyGet);
            return ocx.GetType().InvokeMember(name, BindingFlags.GetProperty, null, ocx, null);
        }

        /// <summary>
        /// Writes a property by name, with the value wrapped in a one-element array as the single
        /// argument a property set takes. Setting DesignState to true, for example, invokes
        /// "DesignState" with new object[] { true }. A null ocx throws tagged PropertySet.
        /// </summary>
        private void SetOcxProperty(string name, object value)
        {
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException(name, AxHost.ActiveXInvokeKind.PropertySet);
            ocx.GetType().InvokeMember(name, BindingFlags.SetProperty, null, ocx, new[] { value });
        }

        /// <summary>
        /// Connects the event sink to the control's IAdaptEvents connection point, using the ocx
        /// stored by AttachInterfaces. If ocx is null or the connection fails, the catch absorbs
        /// the exception and cookie stays null, so no control events reach the RaiseOn methods.
        /// Method and property calls are not affected.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                eventMulticaster = new AxSpreadsheetEventMulticaster(this);
                cookie = new AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(IAdaptEvents));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Disconnects the connection made in CreateSink. When CreateSink never connected, cookie
        /// is null and the exception from the call is absorbed, so detaching never throws out of
        /// this method.
        /// </summary>
        protected override void DetachSink()
        {
            try
            {
                cookie.Disconnect();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Stores the control's interface for all later calls. The cast to IAdapt throws when the
        /// object does not implement it. The catch then leaves ocx as it was, and callers meet
        /// InvalidActiveXStateException instead.
        /// </summary>
        protected override void AttachInterfaces()
        {
            try
            {
                ocx = (IAdapt)GetOcx();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Invokes RecalcObjects only when at least one handler is subscribed; with none, the
        /// notification is dropped and nothing is thrown. Every RaiseOn method below follows the
        /// same pattern.
        /// </summary>
        internal void RaiseOnRecalcObjects(object sender, EventArgs e)
        {
            if (RecalcObjects != null) RecalcObjects(sender, e);
        }

        /// <summary>
        /// Handlers run in subscription order, synchronously on the caller's thread. An exception
        /// from one handler stops the rest and propagates to the code that raised the event.
        /// </summary>
        internal void RaiseOnChangeReport(object sender, IAdaptEvents_ChangeReportEvent e)
        {
            if (ChangeReport != null) ChangeReport(sender, e);
        }

        internal void RaiseOnOnCalcError(object sender, EventArgs e)
        {
            if (OnCalcError != null) OnCalcError(sender, e);
        }

        internal void RaiseOnOnChangeObjectName(object sender, IAdaptEvents_OnChangeObjectNameEvent e)
        {
            if (OnChangeObjectName != null) OnChangeObjectName(sender, e);
        }

        internal void RaiseOnObjectUndelete(object sender, IAdaptEvents_ObjectUndeleteEvent e)
        {
            if (ObjectUndelete != null) ObjectUndelete(sender, e);
        }

        internal void RaiseOnObjectPasted(object sender, IAdaptEvents_ObjectPastedEvent e)
        {
            if (ObjectPasted != null) ObjectPasted(sender, e);
        }

        internal void RaiseOnStartDrillDown(object sender, EventArgs e)
        {
            if (StartDrillDown != null) StartDrillDown(sender, e);
        }

        internal void RaiseOnEndDrillDown(object sender, EventArgs e)
        {
            if (EndDrillDown != null) EndDrillDown(sender, e);
        }

        internal void RaiseOnPrePageSetup(object sender, IAdaptEvents_PrePageSetupEvent e)
        {
            if (PrePageSetup != null) PrePageSetup(sender, e);
        }

        internal void RaiseOnGridClick(object sender, IAdaptEvents_GridClickEvent e)
        {
            if (GridClick != null) GridClick(sender, e);
        }

        internal void RaiseOnListObjectSelect(object sender, IAdaptEvents_ListObjectSelectEvent e)
        {
            if (ListObjectSelect != null) ListObjectSelect(sender, e);
        }

        internal void RaiseOnListObjectDeSelect(object sender, IAdaptEvents_ListObjectDeSelectEvent e)
        {
            if (ListObjectDeSelect != null) ListObjectDeSelect(sender, e);
        }

        internal void RaiseOnActionExecuting(object sender, IAdaptEvents_ActionExecutingEvent e)
        {
            if (ActionExecuting != null) ActionExecuting(sender, e);
        }

        internal void RaiseOnOnScroll(object sender, IAdaptEvents_OnScrollEvent e)
        {
            if (OnScroll != null) OnScroll(sender, e);
        }

        internal void RaiseOnOnPickListSelectionChange(object sender, IAdaptEvents_OnPickListSelectionChangeEvent e)
        {
            if (OnPickListSelectionChange != null) OnPickListSelectionChange(sender, e);
        }

        internal void RaiseOnActionExecuted(object sender, IAdaptEvents_ActionExecutedEvent e)
        {
            if (ActionExecuted != null) ActionExecuted(sender, e);
        }

        internal void RaiseOnPreWriteBack(object sender, IAdaptEvents_PreWriteBackEvent e)
        {
            if (PreWriteBack != null) PreWriteBack(sender, e);
        }

        internal void RaiseOnPostWriteBack(object sender, IAdaptEvents_PostWriteBackEvent e)
        {
            if (PostWriteBack != null) PostWriteBack(sender, e);
        }

        internal void RaiseOnGetHtmlExport(object sender, IAdaptEvents_GetHtmlExportEvent e)
        {
            if (GetHtmlExport != null) GetHtmlExport(sender, e);
        }

        internal void RaiseOnBeforePrint(object sender, IAdaptEvents_BeforePrintEvent e)
        {
            if (BeforePrint != null) BeforePrint(sender, e);
        }

        internal void RaiseOnOpenDialog(object sender, IAdaptEvents_OpenDialogEvent e)
        {
            if (OpenDialog != null) OpenDialog(sender, e);
        }

        internal void RaiseOnCloseDialog(object sender, IAdaptEvents_CloseDialogEvent e)
        {
            if (CloseDialog != null) CloseDialog(sender, e);
        }

        internal void RaiseOnPrepareOpenDialog(object sender, IAdaptEvents_PrepareOpenDialogEvent e)
        {
            if (PrepareOpenDialog != null) PrepareOpenDialog(sender, e);
        }

        /// <summary>
        /// ModfiedChanged keeps the spelling used by IAdaptEvents_Event, so a rename here no longer
        /// lines up with that interface's event of the same name.
        /// </summary>
        internal void RaiseOnModfiedChanged(object sender, IAdaptEvents_ModfiedChangedEvent e)
        {
            if (ModfiedChanged != null) ModfiedChanged(sender, e);
        }

        internal void RaiseOnGetPdfExport(object sender, IAdaptEvents_GetPdfExportEvent e)
        {
            if (GetPdfExport != null) GetPdfExport(sender, e);
        }

        internal void RaiseOnJumpExecuting(object sender, IAdaptEvents_JumpExecutingEvent e)
        {
            if (JumpExecuting != null) JumpExecuting(sender, e);
        }

        internal void RaiseOnSuspendScripting(object sender, IAdaptEvents_SuspendScriptingEvent e)
        {
            if (SuspendScripting != null) SuspendScripting(sender, e);
        }

        /// <summary>
        /// Raises the renamed ClickEvent, not the Click inherited from Control.
        /// </summary>
        internal void RaiseOnClickEvent(object sender, EventArgs e)
        {
            if (ClickEvent != null) ClickEvent(sender, e);
        }

        internal void RaiseOnDblClick(object sender, EventArgs e)
        {
            if (DblClick != null) DblClick(sender, e);
        }

        /// <summary>
        /// Forwards to KeyDownEvent; the KeyDown event inherited from Control is not raised by this
        /// method.
        /// </summary>
        internal void RaiseOnKeyDownEvent(object sender, IAdaptEvents_KeyDownEvent e)
        {
            if (KeyDownEvent != null) KeyDownEvent(sender, e);
        }

        internal void RaiseOnKeyUpEvent(object sender, IAdaptEvents_KeyUpEvent e)
        {
            if (KeyUpEvent != null) KeyUpEvent(sender, e);
        }

        internal void RaiseOnMouseDownEvent(object sender, IAdaptEvents_MouseDownEvent e)
        {
            if (MouseDownEvent != null) MouseDownEvent(sender, e);
        }

        internal void RaiseOnMouseMoveEvent(object sender, IAdaptEvents_MouseMoveEvent e)
        {
            if (MouseMoveEvent != null) MouseMoveEvent(sender, e);
        }

        internal void RaiseOnMouseUpEvent(object sender, IAdaptEvents_MouseUpEvent e)
        {
            if (MouseUpEvent != null) MouseUpEvent(sender, e);
        }

        internal void RaiseOnReadyStateChange(object sender, IAdaptEvents_ReadyStateChangeEvent e)
        {
            if (ReadyStateChange != null) ReadyStateChange(sender, e);
        }

        internal void RaiseOnCancelEdit(object sender, EventArgs e)
        {
            if (CancelEdit != null) CancelEdit(sender, e);
        }

        internal void RaiseOnStartEdit(object sender, EventArgs e)
        {
            if (StartEdit != null) StartEdit(sender, e);
        }

        internal void RaiseOnEndEdit(object sender, EventArgs e)
        {
            if (EndEdit != null) EndEdit(sender, e);
        }

        internal void RaiseOnSelectionChange(object sender, EventArgs e)
        {
            if (SelectionChange != null) SelectionChange(sender, e);
        }

        internal void RaiseOnStartRecalc(object sender, IAdaptEvents_StartRecalcEvent e)
        {
            if (StartRecalc != null) StartRecalc(sender, e);
        }

        internal void RaiseOnEndRecalc(object sender, IAdaptEvents_EndRecalcEvent e)
        {
            if (EndRecalc != null) EndRecalc(sender, e);
        }

        internal void RaiseOnDelete(object sender, IAdaptEvents_DeleteEvent e)
        {
            if (Delete != null) Delete(sender, e);
        }

        internal void RaiseOnPreCellChangeFromEdit(object sender, IAdaptEvents_PreCellChangeFromEditEvent e)
        {
            if (PreCellChangeFromEdit != null) PreCellChangeFromEdit(sender, e);
        }

        internal void RaiseOnPostCellChangeFromEdit(object sender, IAdaptEvents_PostCellChangeFromEditEvent e)
        {
            if (PostCellChangeFromEdit != null) PostCellChangeFromEdit(sender, e);
        }

        internal void RaiseOnWorksheetActivated(object sender, IAdaptEvents_WorksheetActivatedEvent e)
        {
            if (WorksheetActivated != null) WorksheetActivated(sender, e);
        }

        internal void RaiseOnWorksheetDeactivated(object sender, IAdaptEvents_WorksheetDeactivatedEvent e)
        {
            if (WorksheetDeactivated != null) WorksheetDeactivated(sender, e);
        }

        internal void RaiseOnStatusChange(object sender, IAdaptEvents_StatusChangeEvent e)
        {
            if (StatusChange != null) StatusChange(sender, e);
        }

        internal void RaiseOnObjectDelete(object sender, IAdaptEvents_ObjectDeleteEvent e)
        {
            if (ObjectDelete != null) ObjectDelete(sender, e);
        }

        internal void RaiseOnObjectCreate(object sender, IAdaptEvents_ObjectCreateEvent e)
        {
            if (ObjectCreate != null) ObjectCreate(sender, e);
        }

        internal void RaiseOnObjectEvent(object sender, IAdaptEvents_ObjectEventEvent e)
        {
            if (ObjectEvent != null) ObjectEvent(sender, e);
        }

        internal void RaiseOnObjectCopy(object sender, IAdaptEvents_ObjectCopyEvent e)
        {
            if (ObjectCopy != null) ObjectCopy(sender, e);
        }

        internal void RaiseOnObjectLoad(object sender, IAdaptEvents_ObjectLoadEvent e)
        {
            if (ObjectLoad != null) ObjectLoad(sender, e);
        }

        internal void RaiseOnObjectPropertyChanged(object sender, IAdaptEvents_ObjectPropertyChangedEvent e)
        {
            if (ObjectPropertyChanged != null) ObjectPropertyChanged(sender, e);
        }

        /// <summary>
        /// StartPreview and EndPreview are raised independently. This class keeps no preview state,
        /// and InPreview reads it from the control.
        /// </summary>
        internal void RaiseOnStartPreview(object sender, EventArgs e)
        {
            if (StartPreview != null) StartPreview(sender, e);
        }

        internal void RaiseOnEndPreview(object sender, EventArgs e)
        {
            if (EndPreview != null) EndPreview(sender, e);
        }
    }
}

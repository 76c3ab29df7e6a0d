// The AxHost class that aximp writes for the client list designer ActiveX control, with its event sink and
// event classes; the control itself is the native client's, which is not here: GetOcx() stays null, and a
// call on the control then throws AxHost.InvalidActiveXStateException.
namespace AxEvroLix.InteropClientListDesigner
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// Hosts the client list designer ActiveX control by this CLSID. Calls go to the
    /// _DClientListDesigner interface held in ocx, and the control's events come back through
    /// AxClientListDesignerEventMulticaster and are raised as the .NET events below.
    /// </summary>
    [AxHost.Clsid("{1ef904b8-160e-489f-8423-1e8507786f45}")]
    public class AxClientListDesigner : AxHost
    {
        /// <summary>
        /// Set by AttachInterfaces once the control exists; every member checks it and throws
        /// InvalidActiveXStateException while it is null.
        /// </summary>
        private EvroLix.InteropClientListDesigner._DClientListDesigner ocx;
        /// <summary>
        /// Created in CreateSink and handed to the connection point as the object that receives the
        /// control's event calls.
        /// </summary>
        private AxClientListDesignerEventMulticaster eventMulticaster;
        /// <summary>
        /// Holds the connection made in CreateSink; DetachSink disconnects it.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;

        /// <summary>
        /// The same CLSID as the Clsid attribute, without braces; AxHost uses it to create the
        /// control.
        /// </summary>
        public AxClientListDesigner() : base("1ef904b8-160e-489f-8423-1e8507786f45")
        {
        }

        /// <summary>
        /// ListChanged, ClearErrors and ShowErrors carry no data; the other events carry an event
        /// object whose fields a handler may change to answer the control.
        /// </summary>
        public event EventHandler ListChanged;
        public event EventHandler ClearErrors;
        public event EventHandler ShowErrors;
        public event _DClientListDesignerEvents_ShowQuestionCancelEventHandler ShowQuestionCancel;
        public event _DClientListDesignerEvents_ShowQuestionDontRepeatEventHandler ShowQuestionDontRepeat;
        public event _DClientListDesignerEvents_ShowMessageEventHandler ShowMessage;
        public event _DClientListDesignerEvents_ShowElemSelectorDialogEventHandler ShowElemSelectorDialog;
        public event _DClientListDesignerEvents_ShowEditFormulaDialogEventHandler ShowEditFormulaDialog;
        public event _DClientListDesignerEvents_GetFilterByPropertyAliasCapabilityEventHandler GetFilterByPropertyAliasCapability;
        public event _DClientListDesignerEvents_GetSortByPropertyAliasCapabilityEventHandler GetSortByPropertyAliasCapability;
        public event _DClientListDesignerEvents_GetMemberPropertyCaptionEventHandler GetMemberPropertyCaption;

        // The control's stock Enabled property, reached by name.
        public virtual sbyte CtlEnabled
        {
            // Late-bound: InvokeMember reads the control's Enabled property by name, and
            // Convert.ToSByte turns whatever comes back into an sbyte, throwing OverflowException
            // if it does not fit.
            get
            {
                if (ocx == null)
                    throw new AxHost.InvalidActiveXStateException("CtlEnabled", AxHost.ActiveXInvokeKind.PropertyGet);
                return Convert.ToSByte(ocx.GetType().InvokeMember("Enabled", BindingFlags.GetProperty, null, ocx, null));
            }
            set
            {
                // The setter uses the same null check but reports PropertySet as the failing
                // access kind.
                if (ocx == null)
                    throw new AxHost.InvalidActiveXStateException("CtlEnabled", AxHost.ActiveXInvokeKind.PropertySet);
                ocx.GetType().InvokeMember("Enabled", BindingFlags.SetProperty, null, ocx, new object[] { value });
            }
        }

        /// <summary>
        /// Each method below checks ocx first, so a call before the control is attached throws
        /// InvalidActiveXStateException naming that method; otherwise it forwards the arguments and
        /// returns the control's result unchanged.
        /// </summary>
        public virtual bool IsValidList()
        {
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException("IsValidList", AxHost.ActiveXInvokeKind.MethodInvoke);
            return ocx.IsValidList();
        }

        /// <summary>
        /// The int goes to the control as given; this class neither reads nor checks it.
        /// </summary>
        public virtual void Initialize(int pListManager)
        {
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException("Initialize", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.Initialize(pListManager);
        }

        public virtual bool ImportGlobalList(string listGuid)
        {
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException("ImportGlobalList", AxHost.ActiveXInvokeKind.MethodInvoke);
            return ocx.ImportGlobalList(listGuid);
        }

        public virtual bool ImportLocalListFromXml(string listDef)
        {
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException("ImportLocalListFromXml", AxHost.ActiveXInvokeKind.MethodInvoke);
            return ocx.ImportLocalListFromXml(listDef);
        }

        public virtual string ExportListToXml()
        {
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException("ExportListToXml", AxHost.ActiveXInvokeKind.MethodInvoke);
            return ocx.ExportListToXml();
        }

        /// <summary>
        /// All four strings go to the control unchanged; the bool result is the control's own.
        /// </summary>
        public virtual bool SetListProperties(string databaseAlias, string cube, string dimension, string hierarchy)
        {
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException("SetListProperties", AxHost.ActiveXInvokeKind.MethodInvoke);
            return ocx.SetListProperties(databaseAlias, cube, dimension, hierarchy);
        }

        public virtual void SetLocalContext(int recalcObj)
        {
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException("SetLocalContext", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetLocalContext(recalcObj);
        }

        /// <summary>
        /// Connects eventMulticaster to the control's _DClientListDesignerEvents connection point
        /// so that the control's calls reach the Raise methods. It reads ocx, so it depends on
        /// AttachInterfaces having run. Any failure, a null ocx included, is swallowed and leaves
        /// the .NET events never raised.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                eventMulticaster = new AxClientListDesignerEventMulticaster(this);
                cookie = new AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(EvroLix.InteropClientListDesigner._DClientListDesignerEvents));
            }
            catch (Exception)
            {
            }
        }

        protected override void DetachSink()
        {
            try
            {
                // If CreateSink failed, cookie is null and the resulting NullReferenceException is
                // swallowed along with any other disconnect failure.
                cookie.Disconnect();
            }
            catch (Exception)
            {
            }
        }

        protected override void AttachInterfaces()
        {
            try
            {
                // For a COM object the cast is a QueryInterface; if it fails, the exception is
                // swallowed and ocx stays null, so later calls throw InvalidActiveXStateException
                // rather than failing here.
                ocx = (EvroLix.InteropClientListDesigner._DClientListDesigner)GetOcx();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The multicaster calls each Raise method with this control as sender; with no handler
        /// attached nothing runs, and the event object's fields go back to the control as they came
        /// in.
        /// </summary>
        internal void RaiseOnListChanged(object sender, EventArgs e)
        {
            if (ListChanged != null) ListChanged(sender, e);
        }

        internal void RaiseOnClearErrors(object sender, EventArgs e)
        {
            if (ClearErrors != null) ClearErrors(sender, e);
        }

        internal void RaiseOnShowErrors(object sender, EventArgs e)
        {
            if (ShowErrors != null) ShowErrors(sender, e);
        }

        internal void RaiseOnShowQuestionCancel(object sender, _DClientListDesignerEvents_ShowQuestionCancelEvent e)
        {
            if (ShowQuestionCancel != null) ShowQuestionCancel(sender, e);
        }

        internal void RaiseOnShowQuestionDontRepeat(object sender, _DClientListDesignerEvents_ShowQuestionDontRepeatEvent e)
        {
            if (ShowQuestionDontRepeat != null) ShowQuestionDontRepeat(sender, e);
        }

        internal void RaiseOnShowMessage(object sender, _DClientListDesignerEvents_ShowMessageEvent e)
        {
            if (ShowMessage != null) ShowMessage(sender, e);
        }

        internal void RaiseOnShowElemSelectorDialog(object sender, _DClientListDesignerEvents_ShowElemSelectorDialogEvent e)
        {
            if (ShowElemSelectorDialog != null) ShowElemSelectorDialog(sender, e);
        }

        internal void RaiseOnShowEditFormulaDialog(object sender, _DClientListDesignerEvents_ShowEditFormulaDialogEvent e)
        {
            if (ShowEditFormulaDialog != null) ShowEditFormulaDialog(sender, e);
        }

        internal void RaiseOnGetFilterByPropertyAliasCapability(object sender, _DClientListDesignerEvents_GetFilterByPropertyAliasCapabilityEvent e)
        {
            if (GetFilterByPropertyAliasCapability != null) GetFilterByPropertyAliasCapability(sender, e);
        }

        internal void RaiseOnGetSortByPropertyAliasCapability(object sender, _DClientListDesignerEvents_GetSortByPropertyAliasCapabilityEvent e)
        {
            if (GetSortByPropertyAliasCapability != null) GetSortByPropertyAliasCapability(sender, e);
        }

        internal void RaiseOnGetMemberPropertyCaption(object sender, _DClientListDesignerEvents_GetMemberPropertyCaptionEvent e)
        {
            if (GetMemberPropertyCaption != null) GetMemberPropertyCaption(sender, e);
        }
    }

    /// <summary>
    /// Receives the control's event calls as a COM sink; ClassInterfaceType.None exposes only the
    /// interface it implements. Each method packs its arguments into an event object, raises the
    /// matching event on parent, and copies the fields that were ref parameters back, so handlers
    /// answer the control by setting those fields.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AxClientListDesignerEventMulticaster : EvroLix.InteropClientListDesigner._DClientListDesignerEvents
    {
        /// <summary>
        /// The control whose events are raised; it is also passed as the sender.
        /// </summary>
        private AxClientListDesigner parent;

        public AxClientListDesignerEventMulticaster(AxClientListDesigner parent)
        {
            this.parent = parent;
        }

        public virtual void ListChanged()
        {
            parent.RaiseOnListChanged(parent, EventArgs.Empty);
        }

        public virtual void ClearErrors()
        {
            parent.RaiseOnClearErrors(parent, EventArgs.Empty);
        }

        public virtual void ShowErrors()
        {
            parent.RaiseOnShowErrors(parent, EventArgs.Empty);
        }

        /// <summary>
        /// Example: the control asks with resultYes false, a handler sets e.resultYes to true, and
        /// the assignment after the raise writes true back into the ref parameter the control
        /// reads.
        /// </summary>
        public virtual void ShowQuestionCancel(string text, ref bool resultYes)
        {
            _DClientListDesignerEvents_ShowQuestionCancelEvent e = new _DClientListDesignerEvents_ShowQuestionCancelEvent(text, resultYes);
            parent.RaiseOnShowQuestionCancel(parent, e);
            resultYes = e.resultYes;
        }

        public virtual void ShowQuestionDontRepeat(string text, ref bool resultYes, ref bool dontRepeat)
        {
            // Both answers go back together, so a handler can set dontRepeat to true along with
            // its resultYes.
            _DClientListDesignerEvents_ShowQuestionDontRepeatEvent e = new _DClientListDesignerEvents_ShowQuestionDontRepeatEvent(text, resultYes, dontRepeat);
            parent.RaiseOnShowQuestionDontRepeat(parent, e);
            resultYes = e.resultYes;
            dontRepeat = e.dontRepeat;
        }

        public virtual void ShowMessage(string text)
        {
            // The text is input only, so nothing is copied back.
            _DClientListDesignerEvents_ShowMessageEvent e = new _DClientListDesignerEvents_ShowMessageEvent(text);
            parent.RaiseOnShowMessage(parent, e);
        }

        /// <summary>
        /// The cube, dimension and hierarchy names are input only; elemSelection and resultOK start
        /// with the control's values and return whatever the handler left in them.
        /// </summary>
        public virtual void ShowElemSelectorDialog(string cubeName, string dimensionName, string hierarchyName, ref string elemSelection, ref bool resultOK)
        {
            _DClientListDesignerEvents_ShowElemSelectorDialogEvent e = new _DClientListDesignerEvents_ShowElemSelectorDialogEvent(cubeName, dimensionName, hierarchyName, elemSelection, resultOK);
            parent.RaiseOnShowElemSelectorDialog(parent, e);
            elemSelection = e.elemSelection;
            resultOK = e.resultOK;
        }

        public virtual void ShowEditFormulaDialog(ref string formula, ref bool resultOK)
        {
            // formula and resultOK both return as the handler leaves them; if no handler changes
            // them, the control gets its own values back.
            _DClientListDesignerEvents_ShowEditFormulaDialogEvent e = new _DClientListDesignerEvents_ShowEditFormulaDialogEvent(formula, resultOK);
            parent.RaiseOnShowEditFormulaDialog(parent, e);
            formula = e.formula;
            resultOK = e.resultOK;
        }

        public virtual void GetFilterByPropertyAliasCapability(ref bool canFilterByProperty)
        {
            // A handler reports the capability by setting the field; if none does, the control's
            // starting value returns.
            _DClientListDesignerEvents_GetFilterByPropertyAliasCapabilityEvent e = new _DClientListDesignerEvents_GetFilterByPropertyAliasCapabilityEvent(canFilterByProperty);
            parent.RaiseOnGetFilterByPropertyAliasCapability(parent, e);
            canFilterByProperty = e.canFilterByProperty;
        }

        public virtual void GetSortByPropertyAliasCapability(ref bool canSortByProperty)
        {
            _DClientListDesignerEvents_GetSortByPropertyAliasCapabilityEvent e = new _DClientListDesignerEvents_GetSortByPropertyAliasCapabilityEvent(canSortByProperty);
            parent.RaiseOnGetSortByPropertyAliasCapability(parent, e);
            canSortByProperty = e.canSortByProperty;
        }

        public virtual void GetMemberPropertyCaption(string uniqueName, ref string caption, ref bool result)
        {
            // uniqueName is input only; caption and result are copied back.
            _DClientListDesignerEvents_GetMemberPropertyCaptionEvent e = new _DClientListDesignerEvents_GetMemberPropertyCaptionEvent(uniqueName, caption, result);
            parent.RaiseOnGetMemberPropertyCaption(parent, e);
            caption = e.caption;
            result = e.result;
        }
    }

    /// <summary>
    /// Carries one ShowQuestionCancel call; the fields are public so a handler can write its
    /// answer, which the multicaster reads after the event.
    /// </summary>
    public class _DClientListDesignerEvents_ShowQuestionCancelEvent
    {
        public string text;
        public bool resultYes;

        public _DClientListDesignerEvents_ShowQuestionCancelEvent(string text, bool resultYes)
        {
            this.text = text;
            this.resultYes = resultYes;
        }
    }

    /// <summary>
    /// resultYes and dontRepeat are both read back after the event; text is not.
    /// </summary>
    public class _DClientListDesignerEvents_ShowQuestionDontRepeatEvent
    {
        public string text;
        public bool resultYes;
        public bool dontRepeat;

        public _DClientListDesignerEvents_ShowQuestionDontRepeatEvent(string text, bool resultYes, bool dontRepeat)
        {
            this.text = text;
            this.resultYes = resultYes;
            this.dontRepeat = dontRepeat;
        }
    }

    /// <summary>
    /// Input only: the multicaster reads nothing from it after the event.
    /// </summary>
    public class _DClientListDesignerEvents_ShowMessageEvent
    {
        public string text;

        public _DClientListDesignerEvents_ShowMessageEvent(string text)
        {
            this.text = text;
        }
    }

    /// <summary>
    /// Only elemSelection and resultOK are read back; the three names describe where the selection
    /// is made.
    /// </summary>
    public class _DClientListDesignerEvents_ShowElemSelectorDialogEvent
    {
        public string cubeName;
        public string dimensionName;
        public string hierarchyName;
        public string elemSelection;
        public bool resultOK;

        public _DClientListDesignerEvents_ShowElemSelectorDialogEvent(string cubeName, string dimensionName, string hierarchyName, string elemSelection, bool resultOK)
        {
            this.cubeName = cubeName;
            this.dimensionName = dimensionName;
            this.hierarchyName = hierarchyName;
            this.elemSelection = elemSelection;
            this.resultOK = resultOK;
        }
    }

    /// <summary>
    /// formula and resultOK are both read back after the event.
    /// </summary>
    public class _DClientListDesignerEvents_ShowEditFormulaDialogEvent
    {
        public string formula;
        public bool resultOK;

        public _DClientListDesignerEvents_ShowEditFormulaDialogEvent(string formula, bool resultOK)
        {
            this.formula = formula;
            this.resultOK = resultOK;
        }
    }

    /// <summary>
    /// The single field is both the control's starting value and the handler's answer.
    /// </summary>
    public class _DClientListDesignerEvents_GetFilterByPropertyAliasCapabilityEvent
    {
        public bool canFilterByProperty;

        public _DClientListDesignerEvents_GetFilterByPropertyAliasCapabilityEvent(bool canFilterByProperty)
        {
            this.canFilterByProperty = canFilterByProperty;
        }
    }

    /// <summary>
    /// The single field is both the control's starting value and the handler's answer.
    /// </summary>
    public class _DClientListDesignerEvents_GetSortByPropertyAliasCapabilityEvent
    {
        public bool canSortByProperty;

        public _DClientListDesignerEvents_GetSortByPropertyAliasCapabilityEvent(bool canSortByProperty)
        {
            this.canSortByProperty = canSortByProperty;
        }
    }

    /// <summary>
    /// caption and result are read back; uniqueName is not.
    /// </summary>
    public class _DClientListDesignerEvents_GetMemberPropertyCaptionEvent
    {
        public string uniqueName;
        public string caption;
        public bool result;

        public _DClientListDesignerEvents_GetMemberPropertyCaptionEvent(string uniqueName, string caption, bool result)
        {
            this.uniqueName = uniqueName;
            this.caption = caption;
            this.result = result;
        }
    }
}

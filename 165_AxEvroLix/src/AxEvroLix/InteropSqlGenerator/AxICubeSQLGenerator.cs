// The AxHost class that aximp writes for the cube SQL generator ActiveX control, with its event classes. The
// control is the native client's, which is not here, and neither is its type library: its CLSID is not known
// (the empty one stands, so no control is ever created) and its methods are called by name through IDispatch.
// GetOcx() stays null, and a call on the control then throws AxHost.InvalidActiveXStateException.
namespace AxEvroLix.InteropSqlGenerator
{
    using System;
    using System.Reflection;
    using System.Windows.Forms;

    [AxHost.Clsid("{00000000-0000-0000-0000-000000000000}")]
    public class AxICubeSQLGenerator : AxHost
    {
        /// <summary>
        /// This is the control's dispatch object, set only in AttachInterfaces. While it is null,
        /// every wrapper method throws before any call reaches the control.
        /// </summary>
        private object ocx;
        /// <summary>
        /// It is created in CreateSink with a back reference to this control and handed to the
        /// connection point as the event sink.
        /// </summary>
        private AxICubeSQLGeneratorEventMulticaster eventMulticaster;
        /// <summary>
        /// It stays null until CreateSink succeeds, and DetachSink disconnects through it.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;

        public AxICubeSQLGenerator() : base("00000000-0000-0000-0000-000000000000")
        {
        }

        /// <summary>
        /// These events are raised only through the internal RaiseOn methods below. Executing and
        /// ShowQuestionCancel carry mutable argument objects, and the others carry plain EventArgs.
        /// </summary>
        public event _DICubeSQLGeneratorEvents_ExecutingEventHandler Executing;
        public event EventHandler SqlStatementChanged;
        public event _DICubeSQLGeneratorEvents_ShowQuestionCancelEventHandler ShowQuestionCancel;
        public event EventHandler SettingsChanged;
        public event EventHandler SqlStatementFocused;
        public event EventHandler BiggerOption;

        /// <summary>
        /// Each wrapper forwards its arguments, in order, to the control method of the same name
        /// and converts the boxed result. None keeps state of its own.
        /// </summary>
        public virtual void Initialize(int pListManager)
        {
            Invoke("Initialize", pListManager);
        }

        public virtual void SetSettings(int settings)
        {
            Invoke("SetSettings", settings);
        }

        public virtual int GetSettings()
        {
            // Convert accepts any convertible boxed number the control returns, and a null result
            // gives 0.
            return Convert.ToInt32(Invoke("GetSettings"));
        }

        public virtual void SetSQLStatement(string statement)
        {
            Invoke("SetSQLStatement", statement);
        }

        public virtual string GetSQLStatement()
        {
            // This is a direct cast: a null result stays null, and a non-string result throws
            // InvalidCastException.
            return (string)Invoke("GetSQLStatement");
        }

        public virtual void SetNumberOfRowsToDisplay(int rows)
        {
            Invoke("SetNumberOfRowsToDisplay", rows);
        }

        public virtual void ClearReportObjects()
        {
            Invoke("ClearReportObjects");
        }

        public virtual void AddReportObject(int type, string uniqueName)
        {
            Invoke("AddReportObject", type, uniqueName);
        }

        public virtual void ShowReportObjects()
        {
            Invoke("ShowReportObjects");
        }

        public virtual void EnableQueryOptions(bool enable)
        {
            Invoke("EnableQueryOptions", enable);
        }

        public virtual bool IsBigger()
        {
            // Convert.ToBoolean turns a null result into false.
            return Convert.ToBoolean(Invoke("IsBigger"));
        }

        public virtual void Reload(string aliasName)
        {
            Invoke("Reload", aliasName);
        }

        /// <summary>
        /// keyData travels as a plain int, so a caller holding a Keys value must cast it.
        /// </summary>
        public virtual bool PreProcessDialogKey(int keyData)
        {
            return Convert.ToBoolean(Invoke("PreProcessDialogKey", keyData));
        }

        /// <summary>
        /// The call is late-bound. InvokeMember on a COM object dispatches through IDispatch by
        /// name, so a misspelt name or a wrong argument count fails only at run time. With no
        /// arguments, args is an empty array.
        /// </summary>
        private object Invoke(string method, params object[] args)
        {
            // Checking here raises AxHost's own exception naming the method, instead of a
            // NullReferenceException from ocx.GetType().
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException(method, AxHost.ActiveXInvokeKind.MethodInvoke);
            return ocx.GetType().InvokeMember(method, BindingFlags.InvokeMethod, null, ocx, args);
        }

        protected override void CreateSink()
        {
            // Any failure is swallowed, which leaves cookie null and the events never raised, and
            // hosting the control goes on.
            try
            {
                eventMulticaster = new AxICubeSQLGeneratorEventMulticaster(this);
                // This connects the multicaster to the _DICubeSQLGeneratorEvents connection point
                // of ocx, so ocx must already have been set by AttachInterfaces. With a null ocx
                // this throws and is swallowed.
                cookie = new AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(EvroLix.InteropSqlGenerator._DICubeSQLGeneratorEvents));
            }
            catch (Exception)
            {
            }
        }

        protected override void DetachSink()
        {
            // If CreateSink failed, cookie is null and the resulting exception is caught, so
            // detaching is then a no-op.
            try
            {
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
                // Any exception leaves ocx null, and Invoke then reports that on every call.
                ocx = GetOcx();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Because the RaiseOn methods are internal, only code in this assembly can fire these
        /// events. sender is passed through unchanged rather than replaced by this control.
        /// </summary>
        internal void RaiseOnExecuting(object sender, _DICubeSQLGeneratorEvents_ExecutingEvent e)
        {
            if (Executing != null) Executing(sender, e);
        }

        internal void RaiseOnSqlStatementChanged(object sender, EventArgs e)
        {
            if (SqlStatementChanged != null) SqlStatementChanged(sender, e);
        }

        internal void RaiseOnShowQuestionCancel(object sender, _DICubeSQLGeneratorEvents_ShowQuestionCancelEvent e)
        {
            if (ShowQuestionCancel != null) ShowQuestionCancel(sender, e);
        }

        internal void RaiseOnSettingsChanged(object sender, EventArgs e)
        {
            if (SettingsChanged != null) SettingsChanged(sender, e);
        }

        internal void RaiseOnSqlStatementFocused(object sender, EventArgs e)
        {
            if (SqlStatementFocused != null) SqlStatementFocused(sender, e);
        }

        internal void RaiseOnBiggerOption(object sender, EventArgs e)
        {
            if (BiggerOption != null) BiggerOption(sender, e);
        }
    }

    /// <summary>
    /// This delegate has the same name as the one in EvroLix.InteropSqlGenerator but a different
    /// signature: sender and an event object instead of ref parameters.
    /// </summary>
    public delegate void _DICubeSQLGeneratorEvents_ExecutingEventHandler(object sender, _DICubeSQLGeneratorEvents_ExecutingEvent e);

    /// <summary>
    /// The fields are public and writable, so a handler can change query or set cancel, and whoever
    /// raised the event reads the new values from the same instance.
    /// </summary>
    public class _DICubeSQLGeneratorEvents_ExecutingEvent
    {
        public string query;
        public bool cancel;

        public _DICubeSQLGeneratorEvents_ExecutingEvent(string query, bool cancel)
        {
            this.query = query;
            this.cancel = cancel;
        }
    }

    public delegate void _DICubeSQLGeneratorEvents_ShowQuestionCancelEventHandler(object sender, _DICubeSQLGeneratorEvents_ShowQuestionCancelEvent e);

    /// <summary>
    /// resultYes is likewise writable; a handler answers the question in text by setting it.
    /// </summary>
    public class _DICubeSQLGeneratorEvents_ShowQuestionCancelEvent
    {
        public string text;
        public bool resultYes;

        public _DICubeSQLGeneratorEvents_ShowQuestionCancelEvent(string text, bool resultYes)
        {
            this.text = text;
            this.resultYes = resultYes;
        }
    }
}

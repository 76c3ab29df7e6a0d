// The AxHost class that aximp writes for the point of view ActiveX control, with its events; the control
// itself is the native client's, which is not here: GetOcx() stays null, and a call on the control then
// throws AxHost.InvalidActiveXStateException.
namespace AxEvroLix.InteropPOV
{
    using System;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// Hosts the point of view ActiveX control by this CLSID. Methods go through the _DPov
    /// interface in ocx via the Ocx helper, dispatch properties go through GetOcxProperty and
    /// SetOcxProperty by name, and events are raised through the Raise methods.
    /// </summary>
    [AxHost.Clsid("{64876153-cf80-48c6-8ec7-d56f0b18bff0}")]
    public class AxPointOfViewControl : AxHost
    {
        /// <summary>
        /// Set by AttachInterfaces; while it is null, every member throws
        /// InvalidActiveXStateException.
        /// </summary>
        private EvroLix.InteropPOV._DPov ocx;
        private AxPointOfViewControlEventMulticaster eventMulticaster;
        /// <summary>
        /// The connection made in CreateSink and dropped in DetachSink.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;

        /// <summary>
        /// The same CLSID as the attribute, without braces.
        /// </summary>
        public AxPointOfViewControl() : base("64876153-cf80-48c6-8ec7-d56f0b18bff0")
        {
        }

        /// <summary>
        /// UpdateSize, MouseMoveEvent, PovSelectionChange, PasteOlapList, DeleteDataPoint and
        /// PostSelectionChange carry event objects with public fields; BeginLayout, EndLayout and
        /// ClickEvent carry no data.
        /// </summary>
        public event _DPovEvents_UpdateSizeEventHandler UpdateSize;
        public event EventHandler BeginLayout;
        public event EventHandler EndLayout;
        /// <summary>
        /// The Event suffix keeps these apart from the MouseMove and Click events inherited from
        /// Control.
        /// </summary>
        public event _DPovEvents_MouseMoveEventHandler MouseMoveEvent;
        public event _DPovEvents_PovSelectionChangeEventHandler PovSelectionChange;
        public event _DPovEvents_PasteOlapListEventHandler PasteOlapList;
        public event _DPovEvents_DeleteDataPointEventHandler DeleteDataPoint;
        public event _DPovEvents_PostSelectionChangeEventHandler PostSelectionChange;
        public event EventHandler ClickEvent;

        // Dispatch properties of the control, reached by name.
        public virtual object AdaptOlap
        {
            // Passed and returned as an untyped object, with no conversion.
            get { return GetOcxProperty("AdaptOlap"); }
            set { SetOcxProperty("AdaptOlap", value); }
        }

        public virtual bool UpdateControl
        {
            // The result is unboxed to bool, so a control returning any other type throws
            // InvalidCastException.
            get { return (bool)GetOcxProperty("UpdateControl"); }
            set { SetOcxProperty("UpdateControl", value); }
        }

        public virtual int CalculateHeight(int lWidth, int lMode)
        {
            // Ocx(name) only checks that the control is attached and returns ocx; the name goes
            // into the exception.
            return Ocx("CalculateHeight").CalculateHeight(lWidth, lMode);
        }

        public virtual void RemoveDataPoints()
        {
            Ocx("RemoveDataPoints").RemoveDataPoints();
        }

        public virtual EvroLix.InteropPOV.DataPoints DataPoints(object item)
        {
            return Ocx("DataPoints").DataPoints(item);
        }

        public virtual void DeleteAll()
        {
            Ocx("DeleteAll").DeleteAll();
        }

        public virtual void SetSession(int lpSession)
        {
            Ocx("SetSession").SetSession(lpSession);
        }

        public virtual bool Load(string sFolderID)
        {
            return Ocx("Load").Load(sFolderID);
        }

        // The members the POV editor (169) calls.
        public new virtual int DesignMode
        {
            // Declared new because Component already has a bool DesignMode; this one reads and
            // writes the control's int property, while code reaching DesignMode through a base
            // type still gets the inherited bool.
            get { return (int)GetOcxProperty("DesignMode"); }
            set { SetOcxProperty("DesignMode", value); }
        }

        public virtual bool Dirty
        {
            // Dirty and IsPovContainerSelected have getters only, each unboxed to bool like
            // UpdateControl.
            get { return (bool)GetOcxProperty("Dirty"); }
        }

        public virtual bool UseGrid
        {
            get { return (bool)GetOcxProperty("UseGrid"); }
            set { SetOcxProperty("UseGrid", value); }
        }

        public virtual bool IsPovContainerSelected
        {
            get { return (bool)GetOcxProperty("IsPovContainerSelected"); }
        }

        public virtual bool Save(string sFolderID)
        {
            return Ocx("Save").Save(sFolderID);
        }

        /// <summary>
        /// The Add methods return whatever the control returns, typed as object; this class does
        /// not inspect it.
        /// </summary>
        public virtual object AddPovContainer()
        {
            return Ocx("AddPovContainer").AddPovContainer();
        }

        public virtual object AddPovName()
        {
            return Ocx("AddPovName").AddPovName();
        }

        public virtual object AddPovList()
        {
            return Ocx("AddPovList").AddPovList();
        }

        public virtual object AddTextObject()
        {
            return Ocx("AddTextObject").AddTextObject();
        }

        public virtual object AddGraficObject()
        {
            return Ocx("AddGraficObject").AddGraficObject();
        }

        public virtual void Copy()
        {
            Ocx("Copy").Copy();
        }

        public virtual void Paste()
        {
            Ocx("Paste").Paste();
        }

        public virtual void Delete()
        {
            Ocx("Delete").Delete();
        }

        public virtual void Cut()
        {
            Ocx("Cut").Cut();
        }

        public virtual void EndEditing()
        {
            Ocx("EndEditing").EndEditing();
        }

        public virtual int GetCurNumListObjects()
        {
            return Ocx("GetCurNumListObjects").GetCurNumListObjects();
        }

        public virtual sbyte IsPasteAvailable()
        {
            // Returned as the control's sbyte, not converted to bool.
            return Ocx("IsPasteAvailable").IsPasteAvailable();
        }

        /// <summary>
        /// The shared guard for method calls always reports MethodInvoke, with the calling member's
        /// name.
        /// </summary>
        private EvroLix.InteropPOV._DPov Ocx(string member)
        {
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException(member, AxHost.ActiveXInvokeKind.MethodInvoke);
            return ocx;
        }

        private object GetOcxProperty(string name)
        {
            // Late-bound read by name through reflection on the COM object; reports PropertyGet
            // when the control is not attached.
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException(name, AxHost.ActiveXInvokeKind.PropertyGet);
            return ocx.GetType().InvokeMember(name, BindingFlags.GetProperty, null, ocx, null);
        }

        private void SetOcxProperty(string name, object value)
        {
            if (ocx == null)
                throw new AxHost.InvalidActiveXStateException(name, AxHost.ActiveXInvokeKind.PropertySet);
            // The value goes to InvokeMember as a one-element argument array.
            ocx.GetType().InvokeMember(name, BindingFlags.SetProperty, null, ocx, new[] { value });
        }

        /// <summary>
        /// Connects eventMulticaster to the control's _DPovEvents connection point; it reads ocx,
        /// so AttachInterfaces must have run. Failures, a null ocx included, are swallowed and
        /// leave the events unraised.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                eventMulticaster = new AxPointOfViewControlEventMulticaster(this);
                cookie = new AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(EvroLix.InteropPOV._DPovEvents));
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
                // swallowed with any other disconnect failure.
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
                // A failed cast leaves ocx null, so later calls throw InvalidActiveXStateException
                // instead of failing here.
                ocx = (EvroLix.InteropPOV._DPov)GetOcx();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each Raise method invokes its event only when a handler is attached; the caller supplies
        /// both sender and event object.
        /// </summary>
        internal void RaiseOnUpdateSize(object sender, _DPovEvents_UpdateSizeEvent e)
        {
            if (UpdateSize != null) UpdateSize(sender, e);
        }

        internal void RaiseOnBeginLayout(object sender, EventArgs e)
        {
            if (BeginLayout != null) BeginLayout(sender, e);
        }

        internal void RaiseOnEndLayout(object sender, EventArgs e)
        {
            if (EndLayout != null) EndLayout(sender, e);
        }

        internal void RaiseOnMouseMoveEvent(object sender, _DPovEvents_MouseMoveEvent e)
        {
            if (MouseMoveEvent != null) MouseMoveEvent(sender, e);
        }

        internal void RaiseOnPovSelectionChange(object sender, _DPovEvents_PovSelectionChangeEvent e)
        {
            if (PovSelectionChange != null) PovSelectionChange(sender, e);
        }

        internal void RaiseOnPasteOlapList(object sender, _DPovEvents_PasteOlapListEvent e)
        {
            if (PasteOlapList != null) PasteOlapList(sender, e);
        }

        internal void RaiseOnDeleteDataPoint(object sender, _DPovEvents_DeleteDataPointEvent e)
        {
            if (DeleteDataPoint != null) DeleteDataPoint(sender, e);
        }

        internal void RaiseOnPostSelectionChange(object sender, _DPovEvents_PostSelectionChangeEvent e)
        {
            if (PostSelectionChange != null) PostSelectionChange(sender, e);
        }

        internal void RaiseOnClickEvent(object sender, EventArgs e)
        {
            if (ClickEvent != null) ClickEvent(sender, e);
        }
    }

    public delegate void _DPovEvents_UpdateSizeEventHandler(object sender, _DPovEvents_UpdateSizeEvent e);

    /// <summary>
    /// This and the event classes below expose public fields that handlers can read and change.
    /// </summary>
    public class _DPovEvents_UpdateSizeEvent
    {
        public int lWidth;
        public int lHeight;

        public _DPovEvents_UpdateSizeEvent(int lWidth, int lHeight)
        {
            this.lWidth = lWidth;
            this.lHeight = lHeight;
        }
    }

    public delegate void _DPovEvents_MouseMoveEventHandler(object sender, _DPovEvents_MouseMoveEvent e);

    public class _DPovEvents_MouseMoveEvent
    {
        public short button;
        public short shift;
        public int x;
        public int y;

        public _DPovEvents_MouseMoveEvent(short button, short shift, int x, int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

    public delegate void _DPovEvents_PovSelectionChangeEventHandler(object sender, _DPovEvents_PovSelectionChangeEvent e);

    public class _DPovEvents_PovSelectionChangeEvent
    {
        public short dataPointIndex;
        public string itemText;

        public _DPovEvents_PovSelectionChangeEvent(short dataPointIndex, string itemText)
        {
            this.dataPointIndex = dataPointIndex;
            this.itemText = itemText;
        }
    }

    public delegate void _DPovEvents_PasteOlapListEventHandler(object sender, _DPovEvents_PasteOlapListEvent e);

    /// <summary>
    /// nPos, pszDatabase and pszList are stored exactly as passed to the constructor.
    /// </summary>
    public class _DPovEvents_PasteOlapListEvent
    {
        public short nPos;
        public string pszDatabase;
        public string pszList;

        public _DPovEvents_PasteOlapListEvent(short nPos, string pszDatabase, string pszList)
        {
            this.nPos = nPos;
            this.pszDatabase = pszDatabase;
            this.pszList = pszList;
        }
    }

    public delegate void _DPovEvents_DeleteDataPointEventHandler(object sender, _DPovEvents_DeleteDataPointEvent e);

    public class _DPovEvents_DeleteDataPointEvent
    {
        public short index;

        public _DPovEvents_DeleteDataPointEvent(short index)
        {
            this.index = index;
        }
    }

    public delegate void _DPovEvents_PostSelectionChangeEventHandler(object sender, _DPovEvents_PostSelectionChangeEvent e);

    /// <summary>
    /// povIndex and itemText are stored exactly as passed to the constructor.
    /// </summary>
    public class _DPovEvents_PostSelectionChangeEvent
    {
        public short povIndex;
        public string itemText;

        public _DPovEvents_PostSelectionChangeEvent(short povIndex, string itemText)
        {
            this.povIndex = povIndex;
            this.itemText = itemText;
        }
    }
}

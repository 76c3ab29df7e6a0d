/*
 * Connects reports to a property grid and builds the rows the grid shows for them. Each wrapper
 * class subscribes to its report's Refreshed, Updated and Deleted events in its constructor.
 * Refreshed and Updated are raised again as the wrapper's own Refresh event, and Deleted makes the
 * wrapper detach itself. For ad hoc reports, IExcelAdhocReportTypeConverter builds the Name,
 * UniqueName, Path, Description and AllowWriteback rows; these rows share one permission value
 * that is read once per build. IExcelAdhocReportTypeConverterAdv adds a read-only Definition row,
 * whose XML opens in a viewer dialog through MdxEditor. TBoolean converts between bool and
 * localized true/false text.
 */
using System;
using EltaNor.ObjectModel;
using AlnoLix.ObjectModel;
using System.ComponentModel;
using System.Collections;
using EltaNor.Common.Extenders;
using System.Drawing.Design;
using EltaNor.ObjectProperties.Common;
using System.Windows.Forms;
using EltaNor.Controls;
using EltaNor.FormulaEditor;
using EltaNor;
using EltaNor.OlapObjectModel;
using EltaNor.CommonObjectModel;
using System.IO;
using EltaNor.ViewExecutor;
using EltaNor.Common;
using ZalneZa.Common.Extenders;


namespace EltaNor.ObjectProperties
{
    /// <summary>
    /// Holds the wrapped Excel report in a public field. The attribute tells the property grid to
    /// use IExcelReportTypeConverter for its rows.
    /// </summary>
    [TypeConverter(typeof(IExcelReportTypeConverter))]
    public class IExcelReportPropertiesBase
    {

        public IExcelReport IExcelReport;

        public IExcelReportPropertiesBase(IExcelReport iexcelreport)
        {
            IExcelReport = iexcelreport;
        }

    }

    /// <summary>
    /// Wrapper for a standard Excel report. It is the only report wrapper here that implements
    /// HandleModifiedProperty, so edits made through the enhanced interface are saved by the
    /// wrapper itself.
    /// </summary>
    class ExcelReportProperties : IExcelReportPropertiesBase, IEnhancedObjectProperties
    {

        /// <summary>
        /// Set by the constructor and cleared once by Detach. A Deleted event that arrives after an
        /// explicit Detach therefore does not unsubscribe a second time.
        /// </summary>
        bool _attached = false;

        // event to internally handle that the object has changed
        public event EventHandler Refresh;

        /// <summary>
        /// The report's UniqueName is the name this wrapper reports to callers.
        /// </summary>
        public string ObjectName
        {
            get
            {
                return IExcelReport.UniqueName;
            }
        }

        public bool Attached
        {
            get
            {
                return _attached;
            }
        }

        public ExcelReportProperties(IExcelReport excelReport)
            : base(excelReport)
        {

            // register for the ReportRefreshed event
            IExcelReport.Refreshed += new EventHandler<EventArgs>(OnEventReportRefreshed);
            // Updated shares the Refreshed handler, so both changes reach listeners as one Refresh
            // event.
            IExcelReport.Updated += new EventHandler<EventArgs>(OnEventReportRefreshed);
            // register for the ReportDeleted event
            IExcelReport.Deleted += new EventHandler<EventArgs>(OnEventReportDeleted);
            _attached = true;
        }

        public void Detach()
        {
            if (_attached)
            {
                // unregister for the ReportRefreshed event
                IExcelReport.Refreshed -= new EventHandler<EventArgs>(OnEventReportRefreshed);
                IExcelReport.Updated -= new EventHandler<EventArgs>(OnEventReportRefreshed);
                // unregister for the ReportDeleted event
                IExcelReport.Deleted -= new EventHandler<EventArgs>(OnEventReportDeleted);
                _attached = false;
            }
        }

        // handlers
        private void OnEventReportRefreshed(object sender, EventArgs e)
        {
            OnRefresh(EventArgs.Empty);
        }

        /// <summary>
        /// Deleting the report removes all three subscriptions and sets Attached to false, so no
        /// more Refresh events come from this report.
        /// </summary>
        private void OnEventReportDeleted(object sender, EventArgs e)
        {
            Detach();
        }

        /// <summary>
        /// Raises Refresh with this wrapper as sender. If nothing is subscribed, nothing happens.
        /// </summary>
        protected virtual void OnRefresh(EventArgs e)
        {
            if (Refresh != null)
            {
                Refresh(this, e);
            }
        }

        /// <summary>
        /// The property name is ignored. Any edit saves the whole report through Update.
        /// </summary>
        public void HandleModifiedProperty(string property)
        {
            IExcelReport.Update();
        }

    }

    /// <summary>
    /// Base class for every ad hoc report wrapper. IExcelAdhocReportTypeConverter casts
    /// context.Instance to this class to find the report, so any object it describes must derive
    /// from it.
    /// </summary>
    [TypeConverter(typeof(IExcelAdhocReportTypeConverter))]
    public class IExcelAdhocReportPropertiesBase
    {

        /// <summary>
        /// Read by the converters, the editor and the Definition row every time the grid asks for
        /// rows or values.
        /// </summary>
        public IExcelAdhocReport IExcelAdhocReport;

        public IExcelAdhocReportPropertiesBase(IExcelAdhocReport iexceladhocreport)
        {
            IExcelAdhocReport = iexceladhocreport;
        }

    }

    /// <summary>
    /// Uses the advanced converter, so the Definition row is shown in addition to the general rows.
    /// There is no HandleModifiedProperty here, because each descriptor saves its own edit by
    /// calling Update on the report.
    /// </summary>
    [TypeConverter(typeof(IExcelAdhocReportTypeConverterAdv))]
    class ExcelAdhocReportProperties : IExcelAdhocReportPropertiesBase, IObjectProperties
    {

        /// <summary>
        /// Works the same way as in the other wrappers: set when the handlers are added, cleared
        /// once when they are removed.
        /// </summary>
        bool _attached = false;

        // event to internally handle that the object has changed
        public event EventHandler Refresh;

        public string ObjectName
        {
            get
            {
                return IExcelAdhocReport.UniqueName;
            }
        }

        public bool Attached
        {
            get
            {
                return _attached;
            }
        }

        public ExcelAdhocReportProperties(IExcelAdhocReport excelAdhocReport)
            : base(excelAdhocReport)
        {

            // register for the ReportRefreshed event
            IExcelAdhocReport.Refreshed += new EventHandler<EventArgs>(OnEventReportRefreshed);
            // Refreshed and Updated both lead to one Refresh event for listeners.
            IExcelAdhocReport.Updated += new EventHandler<EventArgs>(OnEventReportRefreshed);
            // register for the ReportDeleted event
            IExcelAdhocReport.Deleted += new EventHandler<EventArgs>(OnEventReportDeleted);
            _attached = true;
        }

        public void Detach()
        {
            if (_attached)
            {
                // unregister for the ReportRefreshed event
                IExcelAdhocReport.Refreshed -= new EventHandler<EventArgs>(OnEventReportRefreshed);
                IExcelAdhocReport.Updated -= new EventHandler<EventArgs>(OnEventReportRefreshed);
                // unregister for the ReportDeleted event
                IExcelAdhocReport.Deleted -= new EventHandler<EventArgs>(OnEventReportDeleted);
                _attached = false;
            }
        }

        private void OnEventReportRefreshed(object sender, EventArgs e)
        {
            OnRefresh(EventArgs.Empty);
        }

        /// <summary>
        /// Deletion detaches the wrapper, so Attached reads false from then on.
        /// </summary>
        private void OnEventReportDeleted(object sender, EventArgs e)
        {
            Detach();
        }

        protected virtual void OnRefresh(EventArgs e)
        {
            if (Refresh != null)
            {
                Refresh(this, e);
            }
        }

    }

    /// <summary>
    /// Has the same event wiring as ExcelAdhocReportProperties and also uses the advanced
    /// converter. MdxEditor and DefinitionPropertyDescriptor check for this type by name.
    /// </summary>
    [TypeConverter(typeof(IExcelAdhocReportTypeConverterAdv))]
    class BISAdhocReportProperties : IExcelAdhocReportPropertiesBase, IObjectProperties
    {

        bool _attached = false;

        // event to internally handle that the object has changed
        public event EventHandler Refresh;

        public string ObjectName
        {
            get
            {
                return IExcelAdhocReport.UniqueName;
            }
        }

        public bool Attached
        {
            get
            {
                return _attached;
            }
        }

        /// <summary>
        /// Adds the three handlers and marks the wrapper attached. Detach undoes these steps.
        /// </summary>
        public BISAdhocReportProperties(IExcelAdhocReport excelAdhocReport)
            : base(excelAdhocReport)
        {

            // register for the ReportRefreshed event
            IExcelAdhocReport.Refreshed += new EventHandler<EventArgs>(OnEventReportRefreshed);
            IExcelAdhocReport.Updated += new EventHandler<EventArgs>(OnEventReportRefreshed);
            // register for the ReportDeleted event
            IExcelAdhocReport.Deleted += new EventHandler<EventArgs>(OnEventReportDeleted);
            _attached = true;
        }

        public void Detach()
        {
            if (_attached)
            {
                // unregister for the ReportRefreshed event
                IExcelAdhocReport.Refreshed -= new EventHandler<EventArgs>(OnEventReportRefreshed);
                IExcelAdhocReport.Updated -= new EventHandler<EventArgs>(OnEventReportRefreshed);
                // unregister for the ReportDeleted event
                IExcelAdhocReport.Deleted -= new EventHandler<EventArgs>(OnEventReportDeleted);
                _attached = false;
            }
        }

        private void OnEventReportRefreshed(object sender, EventArgs e)
        {
            OnRefresh(EventArgs.Empty);
        }

        private void OnEventReportDeleted(object sender, EventArgs e)
        {
            Detach();
        }

        protected virtual void OnRefresh(EventArgs e)
        {
            if (Refresh != null)
            {
                Refresh(this, e);
            }
        }

    }

    /// <summary>
    /// Uses the plain converter, so this wrapper shows only the general rows and no Definition row.
    /// </summary>
    [TypeConverter(typeof(IExcelAdhocReportTypeConverter))]
    class DataLinkAdhocReportProperties : IExcelAdhocReportPropertiesBase, IObjectProperties
    {

        bool _attached = false;

        // event to internally handle that the object has changed
        public event EventHandler Refresh;

        public string ObjectName
        {
            get
            {
                return IExcelAdhocReport.UniqueName;
            }
        }

        public bool Attached
        {
            get
            {
                return _attached;
            }
        }

        /// <summary>
        /// Adds the handlers exactly as the other ad hoc wrappers do.
        /// </summary>
        public DataLinkAdhocReportProperties(IExcelAdhocReport excelAdhocReport)
            : base(excelAdhocReport)
        {

            // register for the ReportRefreshed event
            IExcelAdhocReport.Refreshed += new EventHandler<EventArgs>(OnEventReportRefreshed);
            IExcelAdhocReport.Updated += new EventHandler<EventArgs>(OnEventReportRefreshed);
            // register for the ReportDeleted event
            IExcelAdhocReport.Deleted += new EventHandler<EventArgs>(OnEventReportDeleted);
            _attached = true;
        }

        public void Detach()
        {
            if (_attached)
            {
                // unregister for the ReportRefreshed event
                IExcelAdhocReport.Refreshed -= new EventHandler<EventArgs>(OnEventReportRefreshed);
                IExcelAdhocReport.Updated -= new EventHandler<EventArgs>(OnEventReportRefreshed);
                // unregister for the ReportDeleted event
                IExcelAdhocReport.Deleted -= new EventHandler<EventArgs>(OnEventReportDeleted);
                _attached = false;
            }
        }

        /// <summary>
        /// Raises Refresh for either Refreshed or Updated from the report.
        /// </summary>
        private void OnEventReportRefreshed(object sender, EventArgs e)
        {
            OnRefresh(EventArgs.Empty);
        }

        private void OnEventReportDeleted(object sender, EventArgs e)
        {
            Detach();
        }

        protected virtual void OnRefresh(EventArgs e)
        {
            if (Refresh != null)
            {
                Refresh(this, e);
            }
        }

    }

    // typeconverter customizes the list of editing items available
    public class IExcelAdhocReportTypeConverter : TypeConverter
    {

        /// <summary>
        /// The report whose rows are being built. GetProperties sets it and CachedPermission reads
        /// it, so CachedPermission only works after GetProperties has run at least once.
        /// </summary>
        IExcelAdhocReport _type;

        /// <summary>
        /// The permission stored as a boxed object, so that null can mean "not read yet" for an
        /// enum value.
        /// </summary>
        object _cachedPermission;

        /// <summary>
        /// Reads the report's Permission at most once per GetProperties call and reuses it for
        /// every IsReadOnly check of the row descriptors.
        /// </summary>
        internal virtual ObjectPermissionAccess CachedPermission
        {
            get
            {
                if (_cachedPermission == null)
                {
                    _cachedPermission = _type.Permission;
                }
                return (ObjectPermissionAccess)_cachedPermission;
            }
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Cleared so that each new build, possibly for a different report, reads the
            // permission again instead of reusing the previous one.
            _cachedPermission = null;
            // context.Instance must be an IExcelAdhocReportPropertiesBase; any other type makes
            // this cast throw InvalidCastException.
            _type = ((IExcelAdhocReportPropertiesBase)context.Instance).IExcelAdhocReport;
            // Each of the five descriptors gets this converter, for the shared permission, and the
            // report it reads and writes.
            PropertyDescriptor[] props = new ArrayList() {
                new NamePropertyDescriptor(this, _type), 				// Name
					new UniqueNamePropertyDescriptor(this, _type),		// UniqueName
					new FullPathPropertyDescriptor(this, _type),		// Path
					new DescriptionPropertyDescriptor(this, _type),		// Description
					new AllowWritebackPropertyDescriptor(this, _type)
            }.ToArray(typeof(PropertyDescriptor)) as PropertyDescriptor[];

            // A collection built from an array can still be added to.
            // IExcelAdhocReportTypeConverterAdv relies on this when it appends its row.
            return new PropertyDescriptorCollection(props);
        }


        /// <summary>
        /// Name row: shows and edits the report's localized name, and saves it immediately.
        /// </summary>
        private class NamePropertyDescriptor : SimplePropertyDescriptor
        {
            private IExcelAdhocReportTypeConverter _parent;
            private IExcelAdhocReport _type;

            public NamePropertyDescriptor(IExcelAdhocReportTypeConverter _parent, IExcelAdhocReport _type)
                : base(typeof(IExcelAdhocReportPropertiesBase), TheResources.GetString("Name_Name"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override string Description
            {
                get
                {
                    return TheResources.GetString("Description_Name");
                }
            }

            public override string Category
            {
                // Display in the GENERAL category.
                get
                {
                    return TheResources.GetString("Category_General");
                }
            }

            // well, you can't change the unique name (identification) of an instantiated report
            // ==================
            // but the localized strings can be changed (anytime)
            // in this case, the name will be also changed (the name is a localized name in all cases)
            // but this change will have an effect only 'on the display' (in the current project)
            // so, the name could be changed; the unique name should be changed also in this case;
            public override bool IsReadOnly
            {
                get
                {
                    // Reports that are not global are also locked while open. Example: a local
                    // report with Modify granted but IsOpened true is read-only, while a global
                    // report with the same permission can be edited.
                    if (_type.ReportLocation != ReportLocation.Global)
                    {
                        return _type.IsOpened || !((_parent.CachedPermission & ObjectPermissionAccess.Modify) == ObjectPermissionAccess.Modify);
                    }
                    // Modify must be set in the permission flags; otherwise the name is locked no
                    // matter where the report is stored.
                    return !((_parent.CachedPermission & ObjectPermissionAccess.Modify) == ObjectPermissionAccess.Modify);
                }
            }

            // nothing more practical...
            public override object GetValue(object component)
            {
                // Shows LocalizedName rather than UniqueName, so this row and the UniqueName row
                // can show different text.
                return _type.LocalizedName;
            }

            // by default the Name is a Localized Name
            // because we don't have a mechanism to update references, the entire
            // reposotory must be updated after the operation
            public override void SetValue(object component, object value)
            {
                // protection
                string newname = this.Converter.ConvertToString(value);
                // Empty or whitespace-only input is dropped without a message, and the current
                // name stays.
                if (String.IsNullOrEmpty(newname) ||
                    newname.Trim().Length == 0)
                {
                    return;
                }

                // repair name - filenames support ?
                char[] charArray = Path.GetInvalidFileNameChars();
                // Every character that is not allowed in a file name becomes '_'. For example,
                // "Q1/Q2" becomes "Q1_Q2".
                foreach (char _c in charArray)
                {
                    if (newname.Contains(new char[] { _c }))
                    {
                        newname = newname.Replace(_c, '_');
                    }
                }
                // If the name still starts with "&:" at this point, TrimStart removes every
                // leading '&' and ':' character, not just that two-character prefix, and a single
                // '_' is put in front.
                if (newname.StartsWith("&:"))
                {
                    newname = "_" + newname.TrimStart("&:".ToCharArray());
                }

                // localized name changes
                _type.LocalizedName = newname;

                // because we don't have a mechanism to update references, the entire
                // reposotory must be updated after the operation
                _type.Update();

                // After saving, the code goes four Parent steps up from the report's catalog to a
                // message stack. If that stack holds any messages, they are shown through the
                // application connection.
                if (_type.Parent.ReportCatalog.Parent.Parent.Parent.Parent.MessageStack.Count > 0)
                {
                    // showing message stack
                    ObjectProperties.ApplicationConnection.Parent.Messages.ShowStack();
                }
            }

        }

        /// <summary>
        /// Description row: a plain string edit, locked only when the cached permission lacks
        /// Modify.
        /// </summary>
        private class DescriptionPropertyDescriptor : SimplePropertyDescriptor
        {
            private IExcelAdhocReportTypeConverter _parent;
            private IExcelAdhocReport _type;

            public DescriptionPropertyDescriptor(IExcelAdhocReportTypeConverter _parent, IExcelAdhocReport _type)
                : base(typeof(IExcelAdhocReportPropertiesBase), TheResources.GetString("Name_Description"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override string Description
            {
                get
                {
                    return TheResources.GetString("Description_Description");
                }
            }

            public override string Category
            {
                // Display in the GENERAL category.
                get
                {
                    return TheResources.GetString("Category_General");
                }
            }

            public override bool IsReadOnly
            {
                get
                {
                    return !((_parent.CachedPermission & ObjectPermissionAccess.Modify) == ObjectPermissionAccess.Modify);
                }
            }

            // nothing more practical...
            public override object GetValue(object component)
            {
                return _type.Description;
            }

            public override void SetValue(object component, object value)
            {
                // A direct cast, so a value that is not a string throws, while null is passed
                // through. Each edit is saved at once with Update.
                _type.Description = (string)value;
                _type.Update();
            }

        }

        /// <summary>
        /// Writeback row: always read-only in the grid. It shows the report's WritebackMode,
        /// wrapped in AllowWriteback, through WritebackTypeConverter.
        /// </summary>
        private class AllowWritebackPropertyDescriptor : SimplePropertyDescriptor
        {
            private IExcelAdhocReportTypeConverter _parent;
            private IExcelAdhocReport _type;

            public AllowWritebackPropertyDescriptor(IExcelAdhocReportTypeConverter _parent, IExcelAdhocReport _type)
                : base(typeof(IExcelAdhocReportPropertiesBase), TheResources.GetString("Name_AllowWriteback"), typeof(WritebackMode))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override string Description
            {
                get
                {
                    return TheResources.GetString("Description_AllowWriteback");
                }
            }

            public override string Category
            {
                // Display in the GENERAL category.
                get
                {
                    return TheResources.GetString("Category_General");
                }
            }

            public override bool IsReadOnly
            {
                // Make it read-only.
                get
                {
                    return true;
                }
            }

            public override TypeConverter Converter
            {
                // Specifies the converter to be used (visualize its corresponding values).
                get
                {
                    // A new converter is created each time this property is read.
                    return new WritebackTypeConverter();
                }
            }

            public override object GetValue(object component)
            {
                // The enum is wrapped so WritebackTypeConverter can display it. SetValue converts
                // it back with an explicit cast from AllowWriteback.
                return new AllowWriteback(_type.WritebackMode);
            }

            // setting the value
            public override void SetValue(object component, object value)
            {
                _type.WritebackMode = (WritebackMode)(AllowWriteback)value;
                _type.Update();
            }

        }

        /// <summary>
        /// UniqueName row: can be edited only for global reports, and is then saved with the same
        /// cleanup steps as the Name row.
        /// </summary>
        private class UniqueNamePropertyDescriptor : SimplePropertyDescriptor
        {
            private IExcelAdhocReportTypeConverter _parent;
            private IExcelAdhocReport _type;

            public UniqueNamePropertyDescriptor(IExcelAdhocReportTypeConverter _parent, IExcelAdhocReport _type)
                : base(typeof(IExcelAdhocReportPropertiesBase), TheResources.GetString("Name_UniqueName"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override string Description
            {
                get
                {
                    return TheResources.GetString("Description_UniqueName");
                }
            }

            public override string Category
            {
                // Display in the GENERAL category.
                get
                {
                    return TheResources.GetString("Category_General");
                }
            }

            public override bool IsReadOnly
            {
                // Make it read-only - in the case of global reports, it can be updated.
                get
                {
                    // Only the location decides here; permission and the opened state are not
                    // checked, unlike the Name row.
                    return !(_type.ReportLocation == ReportLocation.Global);
                }
            }

            // nothing more practical...
            public override object GetValue(object component)
            {
                return _type.UniqueName;
            }

            // see above
            public override void SetValue(object component, object value)
            {
                // protection
                string newname = this.Converter.ConvertToString(value);
                // Uses the same rules as the Name row: blank input is dropped, characters not
                // allowed in file names become '_', and leading '&' and ':' characters after a
                // "&:" prefix are replaced by '_'.
                if (String.IsNullOrEmpty(newname) ||
                    newname.Trim().Length == 0)
                {
                    return;
                }

                // repair name - filenames support ?
                char[] charArray = Path.GetInvalidFileNameChars();
                foreach (char _c in charArray)
                {
                    if (newname.Contains(new char[] { _c }))
                    {
                        newname = newname.Replace(_c, '_');
                    }
                }
                if (newname.StartsWith("&:"))
                {
                    newname = "_" + newname.TrimStart("&:".ToCharArray());
                }

                // unique name changes
                _type.UniqueName = newname;

                // because we don't have a mechanism to update references, the entire
                // reposotory must be updated after the operation
                _type.Update();

                // Shows any waiting messages after the save, in the same way as the Name row.
                if (_type.Parent.ReportCatalog.Parent.Parent.Parent.Parent.MessageStack.Count > 0)
                {
                    // showing message stack
                    ObjectProperties.ApplicationConnection.Parent.Messages.ShowStack();
                }
            }

        }

        /// <summary>
        /// Path row: shows the report's UniquePath and never accepts edits, because SetValue does
        /// nothing.
        /// </summary>
        private class FullPathPropertyDescriptor : SimplePropertyDescriptor
        {
            private IExcelAdhocReportTypeConverter _parent;
            private IExcelAdhocReport _type;

            public FullPathPropertyDescriptor(IExcelAdhocReportTypeConverter _parent, IExcelAdhocReport _type)
                : base(typeof(IFolderPropertiesBase), TheResources.GetString("Name_FullPath"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override string Description
            {
                get
                {
                    return TheResources.GetString("Description_FullPath");
                }
            }

            public override string Category
            {
                // Display in the GENERAL category.
                get
                {
                    return TheResources.GetString("Category_General");
                }
            }

            public override bool IsReadOnly
            {
                // Make it read-only.
                get
                {
                    return true;
                }
            }

            // nothing more practical...
            public override object GetValue(object component)
            {
                return _type.UniquePath;
            }

            // well, you can't change the unique name (identification) of an instantiated object
            public override void SetValue(object component, object value)
            {
            }

        }

    }

    // typeconverter customizes the list of editing items available
    sealed class IExcelAdhocReportTypeConverterAdv : IExcelAdhocReportTypeConverter
    {

        /// <summary>
        /// Gets the five general rows from the base converter, which also sets the report and
        /// clears the cached permission, then appends the Definition row.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection pdBase = base.GetProperties(context, value, attributes);

            // convenience
            pdBase.Add(new DefinitionPropertyDescriptor());

            return pdBase;

        }

        /// <summary>
        /// Modal editor for the Definition row. It only displays the report definition and always
        /// leaves the grid value as it was.
        /// </summary>
        public class MdxEditor : UITypeEditor
        {
            public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
            {
                return UITypeEditorEditStyle.Modal;
            }

            // this method is the central point in resolving the problem of changing the value (mdx-query) in the grid
            // we cannot edit the property in place, even if the editor is showed
            // all that happens in this method
            public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                // Works only for the Definition row, matched by its localized display name. Any
                // other row gets its incoming value back unchanged.
                if (context.PropertyDescriptor.Name.Equals(TheResources.GetString("Name_Definition")))
                {
                    string _xml = null;
                    // Takes the definition XML from whichever of the three ad hoc wrapper types is
                    // selected. Any other instance makes the editor return null.
                    if (context.Instance is ExcelAdhocReportProperties)
                    {
                        _xml = (context.Instance as ExcelAdhocReportProperties).IExcelAdhocReport.Definition.InnerXml;
                    }
                    else if (context.Instance is DataLinkAdhocReportProperties)
                    {
                        _xml = (context.Instance as DataLinkAdhocReportProperties).IExcelAdhocReport.Definition.InnerXml;
                    }
                    else if (context.Instance is BISAdhocReportProperties)
                    {
                        _xml = (context.Instance as BISAdhocReportProperties).IExcelAdhocReport.Definition.InnerXml;
                    }
                    else
                        return null;
                    if (_xml != null)
                    {
                        // The dialog exists only for this call. It receives one XML item, with an
                        // empty ID, holding the definition text, and is shown modally over the
                        // main window.
                        using (CustomDataDialog dialog = new CustomDataDialog(ObjectProperties.ApplicationConnection))
                        {
                            CustomData customData = new CustomData();
                            customData.ID = "";
                            // setting the style
                            dialog.SetStyleXmlViewer();
                            customData.Type = CustomDataType.XML;
                            customData.Text = _xml;
                            CustomDataCollection _customDataCollection = new CustomDataCollection();
                            _customDataCollection.Add(customData);

                            dialog.CustomDataCollection = _customDataCollection;
                            dialog.ShowDialog(ObjectProperties.ApplicationConnection.Parent.MainWindow);
                        }
                    }
                }
                // Returning the incoming value means nothing new is written back, which fits the
                // read-only Definition row.
                return value;
            }

        }

        /// <summary>
        /// Definition row in the Advanced category: read-only, its value is the definition XML, and
        /// editing goes to MdxEditor.
        /// </summary>
        private class DefinitionPropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            public DefinitionPropertyDescriptor()
                : base(typeof(IExcelAdhocReportPropertiesBase), TheResources.GetString("Name_Definition"), typeof(string))
            {
            }

            public override string Description
            {
                get
                {
                    return TheResources.GetString("Description_Definition");
                }
            }

            public override string Category
            {
                // Display in the ADVANCED category.
                get
                {
                    return TheResources.GetString("Category_Advanced");
                }
            }

            public override bool IsReadOnly
            {
                // Make it read-only.
                get
                {
                    return true;
                }
            }

            public override object GetEditor(Type editorBaseType)
            {
                return new MdxEditor();
            }

            /// <summary>
            /// Reads from the component passed in, because this descriptor stores no report. Only
            /// ExcelAdhocReportProperties and BISAdhocReportProperties are recognised; any other
            /// component gives null.
            /// </summary>
            public override object GetValue(object component)
            {
                if (component is ExcelAdhocReportProperties)
                {
                    return (component as ExcelAdhocReportProperties).IExcelAdhocReport.Definition.InnerXml;
                }
                else if (component is BISAdhocReportProperties)
                {
                    return (component as BISAdhocReportProperties).IExcelAdhocReport.Definition.InnerXml;
                }
                else
                {
                    return null;
                }
            }

            /// <summary>
            /// Empty, so the definition cannot be changed through the grid.
            /// </summary>
            public override void SetValue(object component, object value)
            {
            }

        }

    }

    /// <summary>
    /// Converts between bool and the localized true/false resource strings. Implicit operators work
    /// in both directions, for both string and bool.
    /// </summary>
    sealed class TBoolean
    {
        private bool bValue;

        public TBoolean(bool bValue)
        {
            this.bValue = bValue;
        }

        /// <summary>
        /// Accepts only the exact localized true or false text. The comparison uses string Equals,
        /// which is ordinal and case-sensitive.
        /// </summary>
        public TBoolean(string sValue)
        {
            this.bValue = (bool)(TBoolean)sValue;
        }

        public static implicit operator TBoolean(string sValue)
        {
            // Any text other than the two resource strings, including the same word in a different
            // case, gives null instead of a TBoolean.
            if (sValue.Equals(TheResources.GetString("SW_Boolean_True")))
            {
                return new TBoolean(true);
            }
            else if (sValue.Equals(TheResources.GetString("SW_Boolean_False")))
            {
                return new TBoolean(false);
            }
            else
            {
                return null;
            }
        }

        public static implicit operator string(TBoolean tBoolean)
        {
            // true maps to the SW_Boolean_True resource and false maps to SW_Boolean_False.
            if (tBoolean.bValue) return TheResources.GetString("SW_Boolean_True"); else return TheResources.GetString("SW_Boolean_False");
        }

        public static implicit operator TBoolean(bool bValue)
        {
            return new TBoolean(bValue);
        }

        public static implicit operator bool(TBoolean tBoolean)
        {
            return tBoolean.bValue;
        }

    }

}

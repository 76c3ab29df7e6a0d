/*
 * Exposes a report variable to a property grid and lets the user change its name, description,
 * value, default value and persistence. ReportVariableProperties wraps the variable and, while
 * attached, forwards the variable's Refreshed and Updated events as its own Refresh event.
 * IReportVariableTypeConverter builds new descriptors on every GetProperties call, keeps the
 * current variable in _type and drops the cached permission when the variable changes. Editable
 * descriptors work out read-only state from some of: the parent's engine page, the system-variable
 * flags, the cached Modify permission and the check-out status of the parent's parent, and each
 * setter that changes the variable follows the write with Update. Content state, version and
 * caption are read-only and come from the parent's parent.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Resources;
using System.Drawing.Design;
using System.Xml.XPath;
using System.Windows.Forms;

using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.FormulaEditor;
using QuateTo.ObjectModel;
using Engine = EltaNor.ObjectModel.bridaLor.Engine;

namespace EltaNor.ObjectProperties
{
    /// <summary>
    /// The TypeConverter attribute makes the grid ask IReportVariableTypeConverter for this class's
    /// properties instead of reflecting its members.
    /// </summary>
    [TypeConverter(typeof(IReportVariableTypeConverter))]
    internal class ReportVariableProperties : IObjectProperties
    {
        private bool _attached = false;

        public IReportVariable IReportVariable;

        public ReportVariableProperties(IReportVariable variable)
        {
            IReportVariable = variable;

            // Refreshed and Updated go to the same handler, so either event raises one Refresh.
            // These subscriptions keep a reference from the variable to this wrapper until Detach
            // removes them.
            IReportVariable.Refreshed += new EventHandler<EventArgs>(OnEventVariableRefreshed);
            IReportVariable.Updated += new EventHandler<EventArgs>(OnEventVariableRefreshed);

            _attached = true;
        }

        public void Detach()
        {
            if (_attached)
            {
                // The -= uses new delegate instances, and removal still works because delegates
                // compare equal when target and method match. The _attached guard makes Detach do
                // nothing after its first call.
                IReportVariable.Refreshed -= new EventHandler<EventArgs>(OnEventVariableRefreshed);
                IReportVariable.Updated -= new EventHandler<EventArgs>(OnEventVariableRefreshed);

                _attached = false;
            }
        }

        public event EventHandler Refresh;

        public string ObjectName
        {
            get { return IReportVariable.UniqueName; }
        }

        public bool Attached
        {
            get { return _attached; }
        }

        /// <summary>
        /// Drops the variable's event args and raises Refresh with EventArgs.Empty and this wrapper
        /// as sender.
        /// </summary>
        private void OnEventVariableRefreshed(object sender, EventArgs e)
        {
            OnRefresh(EventArgs.Empty);
        }

        protected virtual void OnRefresh(EventArgs e)
        {
            if (Refresh != null)
            {
                Refresh(this, e);
            }
        }
    }
    
    public class IReportVariableTypeConverter : TypeConverter
    {
        #region Type Fields

        /// <summary>
        /// Holds the variable from the latest GetProperties call; CachedPermission reads its
        /// Permission from here.
        /// </summary>
        IReportVariable _type;
        /// <summary>
        /// Stored as object so that null can mean the permission has not been read yet, a state an
        /// ObjectPermissionAccess value cannot hold itself.
        /// </summary>
        object _cachedPermission;

        #endregion

        #region Internal Type Properties

        /// <summary>
        /// Permission is read from the variable only once per shown variable and then reused by every
        /// read-only check. A permission change after the first read is not seen until another
        /// variable is shown or a new converter is used.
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

        #endregion

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            IReportVariable variable = ((ReportVariableProperties)context.Instance).IReportVariable;
            // Comparison is by reference: a new wrapper around the same variable object keeps the
            // cache, while switching variables clears it. Example: show A (permission read), show
            // B (cleared, read for B), show A again (cleared and read again).
            if (!object.ReferenceEquals(variable, _type))
            {
                _cachedPermission = null;
            }
            _type = variable;

            ArrayList arrayList = new ArrayList();

            arrayList.Add(new NamePropertyDescriptor(this, _type));
            arrayList.Add(new DescriptionPropertyDescriptor(this, _type));
            // Value and default value take their display name from the caller, which lets
            // DefaultValuePropertyDescriptor reuse the value descriptor's constructor.
            arrayList.Add(new ValuePropertyDescriptor(this, _type, TheResources.GetString("Name_Value")));
            // Default value is listed only for variables that are not system variables.
            if (!_type.IsSystemVariable)
            {
                arrayList.Add(new DefaultValuePropertyDescriptor(this, _type, TheResources.GetString("Name_DefaultValue")));
            }
            arrayList.Add(new IsPersistentPropertyDescriptor(this, _type));
            arrayList.Add(new ContentStatePropertyDescriptor(this, _type));
            arrayList.Add(new VersionPropertyDescriptor(this, _type));
            arrayList.Add(new CaptionPropertyDescriptor(this, _type));

            PropertyDescriptor[] properties = (PropertyDescriptor[])arrayList.ToArray(typeof(PropertyDescriptor));
            return new PropertyDescriptorCollection(properties);
        }

        #region Nested Type: Property Descriptors

        /// <summary>
        /// Shows the variable's UniqueName in the general category and renames the variable when
        /// edited.
        /// </summary>
        private class NamePropertyDescriptor : SimplePropertyDescriptor
        {
            private IReportVariableTypeConverter _parent;
            private IReportVariable _type;

            public NamePropertyDescriptor(IReportVariableTypeConverter _parent, IReportVariable _type)
                : base(typeof(ReportVariableProperties), TheResources.GetString("Name_Name"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override string Description
            {
                get { return TheResources.GetString("Description_Name"); }
            }

            public override string Category
            {
                get { return TheResources.GetString("Category_General"); }
            }

            /// <summary>
            /// True when the engine of the variable's parent is on the report view page.
            /// </summary>
            private bool IsReportView
            {
                get { return _type.Parent.EngineID.Page.Equals(Engine.PageID.ReportView); }
            }

            public override bool IsReadOnly
            {
                get
                {
                    // Any one condition makes the name read-only: report view page, a system
                    // variable, a cached permission without all Modify bits, or the parent's
                    // parent not in the CheckedOutByMe state. Example: Modify granted but a
                    // different check-out state still returns true.
                    if (IsReportView || _type.IsSystemVariable ||
                        (_parent.CachedPermission & ObjectPermissionAccess.Modify) != ObjectPermissionAccess.Modify ||
                        _type.Parent.Parent.CheckStatus != CheckStatus.CheckedOutByMe
                        )
                    {
                        return true;
                    }
                    return false;
                }
            }

            public override object GetValue(object component)
            {
                return _type.UniqueName;
            }

            public override void SetValue(object component, object value)
            {
                // The new name is written and Update called only when UniqueNameValidator accepts
                // it, given the application's Messages, the value 50 and
                // UniqueNameType.VariableName; a rejected name leaves the variable unchanged.
                if (UniqueNameValidator.IsValid(ObjectProperties.ApplicationConnection.Parent.Messages, (string)value, 50, UniqueNameType.VariableName))
                {
                    _type.UniqueName = (string)value;
                    _type.Update();
                }
            }
        }

        /// <summary>
        /// Shows and edits the variable's Description in the general category.
        /// </summary>
        private class DescriptionPropertyDescriptor : SimplePropertyDescriptor
        {
            private IReportVariableTypeConverter _parent;
            private IReportVariable _type;

            public DescriptionPropertyDescriptor(IReportVariableTypeConverter _parent, IReportVariable _type)
                : base(typeof(ReportVariableProperties), TheResources.GetString("Name_Description"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override string Description
            {
                get { return TheResources.GetString("Description_Description"); }
            }

            public override string Category
            {
                get { return TheResources.GetString("Category_General"); }
            }

            private bool IsReportView
            {
                get { return _type.Parent.EngineID.Page.Equals(Engine.PageID.ReportView); }
            }

            public override bool IsReadOnly
            {
                get
                {
                    // Same test as for the name except the system-variable check, so a system
                    // variable's description stays editable when the other conditions allow it.
                    if (IsReportView || 
                        (_parent.CachedPermission & ObjectPermissionAccess.Modify) != ObjectPermissionAccess.Modify ||
                        _type.Parent.Parent.CheckStatus != CheckStatus.CheckedOutByMe
                        ) 
                    { 
                        return true; 
                    }
                    return false;
                }
            }

            public override object GetValue(object component)
            {
                return _type.Description;
            }

            public override void SetValue(object component, object value)
            {
                // The cast expects a string; Update is called after every write.
                _type.Description = (string)value;
                _type.Update();
            }
        }

        /// <summary>
        /// Shows and edits the variable's Value in the advanced category through ValueEditor.
        /// </summary>
        private class ValuePropertyDescriptor : SimplePropertyDescriptor
        {
            private IReportVariableTypeConverter _parent;
            protected IReportVariable _type;

            public ValuePropertyDescriptor(IReportVariableTypeConverter _parent, IReportVariable _type, string _name)
                : base(typeof(ReportVariableProperties), _name, typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override string Description
            {
                get { return TheResources.GetString("Description_Value"); }
            }

            public override string Category
            {
                get { return TheResources.GetString("Category_Advanced"); }
            }

            public override bool IsReadOnly
            {
                // Read-only only for system variables that are not system user variables; page,
                // permission and check-out status are not consulted here.
                get { return (_type.IsSystemVariable && !_type.IsSystemUserVariable); }
            }

            public override object GetEditor(Type editorBaseType)
            {
                // Returning null when read-only means the grid offers no edit button; otherwise a
                // new ValueEditor is returned on each request.
                if (IsReadOnly) return null;
                return new ValueEditor();
            }

            public override object GetValue(object component)
            {
                return _type.Value;
            }

            public override void SetValue(object component, object value)
            {
                _type.Value = (string)value;
                _type.Update();
            }
        }

        /// <summary>
        /// Reuses the value descriptor's constructor, category and stored variable, but reads and
        /// writes DefaultValue and applies its own read-only rule.
        /// </summary>
        private class DefaultValuePropertyDescriptor : ValuePropertyDescriptor
        {
            public DefaultValuePropertyDescriptor(IReportVariableTypeConverter _parent, IReportVariable _type, string _name)
                : base(_parent, _type, _name)
            {
            }

            public override string Description
            {
                get { return TheResources.GetString("Description_DefaultValue"); }
            }

            public override object GetEditor(Type editorBaseType)
            {
                if (IsReadOnly) return null;
                return new ValueEditor();
            }

            private bool IsReportView
            {
                get { return _type.Parent.EngineID.Page.Equals(Engine.PageID.ReportView); }
            }

            public override bool IsReadOnly
            {
                get 
                {
                    // Read-only on the report view page, for system variables that are not system
                    // user variables, or when the parent's parent is not CheckedOutByMe.
                    if (IsReportView ||
                        (_type.IsSystemVariable && !_type.IsSystemUserVariable) ||
                        !(_type.Parent.Parent.CheckStatus == CheckStatus.CheckedOutByMe)
                        )
                    {
                        return true;
                    }
                    return false;
                }
            }

            public override object GetValue(object component)
            {
                // A system variable shows an empty string in place of its default value.
                if (_type.IsSystemVariable)
                {
                    return string.Empty;
                }
                return _type.DefaultValue;
            }

            public override void SetValue(object component, object value)
            {
                // SetValue repeats the read-only test, so a write that arrives while the property
                // is read-only is ignored.
                if (!IsReadOnly)
                {
                    _type.DefaultValue = (string)value;
                    _type.Update();
                }
            }
        }

        /// <summary>
        /// Shows and edits IsPersistent as a boolean choice in the advanced category.
        /// </summary>
        private class IsPersistentPropertyDescriptor : SimplePropertyDescriptor
        {
            private IReportVariableTypeConverter _parent;
            protected IReportVariable _type;

            public IsPersistentPropertyDescriptor(IReportVariableTypeConverter _parent, IReportVariable _type)
                : base(typeof(ReportVariableProperties), TheResources.GetString("Name_IsPersistent"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override string Description
            {
                get { return TheResources.GetString("Descritpion_IsPersistent"); }
            }

            public override string Category
            {
                get { return TheResources.GetString("Category_Advanced"); }
            }

            private bool IsReportView
            {
                get { return _type.Parent.EngineID.Page.Equals(Engine.PageID.ReportView); }
            }

            public override bool IsReadOnly
            {
                get 
                {
                    // Read-only on the report view page, for any system variable, or when the
                    // parent's parent is not CheckedOutByMe.
                    if (IsReportView || 
                        _type.IsSystemVariable || 
                        !(_type.Parent.Parent.CheckStatus == CheckStatus.CheckedOutByMe)
                        )
                    {
                        return true;
                    }
                    return false;
                }
            }

            public override object GetValue(object component)
            {
                // The bool is wrapped in TBoolean so that BooleanTypeConverter, returned by
                // Converter, can display and parse it.
                return new TBoolean(_type.IsPersistent);
            }

            public override void SetValue(object component, object value)
            {
                // The double cast expects value to be a TBoolean that converts to bool, the type
                // GetValue hands out.
                _type.IsPersistent = (bool)(TBoolean)value;
                _type.Update();
            }

            public override TypeConverter Converter
            {
                get { return new BooleanTypeConverter(); }
            }
        }

        /// <summary>
        /// Shows the content state of the variable's parent's parent, wrapped in
        /// TContentObjectState and displayed through ContentObjectStateTypeConverter; read-only.
        /// </summary>
        private class ContentStatePropertyDescriptor : SimplePropertyDescriptor
        {
            private IReportVariableTypeConverter _parent;
            protected IReportVariable _type;

            public ContentStatePropertyDescriptor(IReportVariableTypeConverter _parent, IReportVariable _type)
                : base(typeof(ReportVariableProperties), Resources.Strings.Name_ContentState, typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override string Description
            {
                get { return Resources.Strings.Description_ContentState; }
            }

            public override string Category
            {
                get { return TheResources.GetString("Category_Advanced"); }
            }

            public override bool IsReadOnly
            {
                get
                {
                    return true;
                }
            }

            public override object GetValue(object component)
            {
                return new TContentObjectState(_type.Parent.Parent.ContentState);
            }

            public override void SetValue(object component, object value)
            {
            }

            public override TypeConverter Converter
            {
                get { return new ContentObjectStateTypeConverter(); }
            }
        }

        /// <summary>
        /// Shows the version of the package on the variable's parent's parent; read-only.
        /// </summary>
        private class VersionPropertyDescriptor : SimplePropertyDescriptor
        {
            private IReportVariableTypeConverter _parent;
            protected IReportVariable _type;

            public VersionPropertyDescriptor(IReportVariableTypeConverter _parent, IReportVariable _type)
                : base(typeof(ReportVariableProperties), Resources.Strings.Name_ContentVersion, typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override string Description
            {
                get { return Resources.Strings.Descritpion_ContentVersion; }
            }

            public override string Category
            {
                get { return TheResources.GetString("Category_Advanced"); }
            }

            public override bool IsReadOnly
            {
                get
                {
                    return true;
                }
            }

            public override object GetValue(object component)
            {
                // With no package the property shows an empty string instead of reading Version.
                if (_type.Parent.Parent.Package == null)
                {
                    return string.Empty;
                }
                return _type.Parent.Parent.Package.Version.ToString();
            }

            public override void SetValue(object component, object value)
            {
            }
        }

        /// <summary>
        /// Shows the caption of the package on the variable's parent's parent; read-only, and empty
        /// when there is no package.
        /// </summary>
        private class CaptionPropertyDescriptor : SimplePropertyDescriptor
        {
            private IReportVariableTypeConverter _parent;
            protected IReportVariable _type;

            public CaptionPropertyDescriptor(IReportVariableTypeConverter _parent, IReportVariable _type)
                : base(typeof(ReportVariableProperties), Resources.Strings.Name_ContentName, typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override string Description
            {
                get { return Resources.Strings.Descritpion_ContentCaption; }
            }

            public override string Category
            {
                get { return TheResources.GetString("Category_Advanced"); }
            }

            public override bool IsReadOnly
            {
                get
                {
                    return true;
                }
            }

            public override object GetValue(object component)
            {
                if (_type.Parent.Parent.Package == null)
                {
                    return string.Empty;
                }
                return _type.Parent.Parent.Package.Caption;
            }

            public override void SetValue(object component, object value)
            {
            }
        }
        #endregion

        #region Nested Type: Variable Editor

        /// <summary>
        /// Modal editor for value and default value that edits the text in the application's custom
        /// data dialog.
        /// </summary>
        public class ValueEditor : UITypeEditor
        {
            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                return System.Drawing.Design.UITypeEditorEditStyle.Modal;
            }

            public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
            {
                ReportVariableProperties obj;

                // as gives null when the grid's instance is not a ReportVariableProperties, and
                // value is then returned unchanged.
                obj = context.Instance as ReportVariableProperties;

                if (obj != null)
                {
                    using (CustomDataDialog dlg = new CustomDataDialog(ObjectProperties.ApplicationConnection))
                    {
                        // The dialog is set up as an editor with single selection and captioned
                        // with the variable's UniqueName through ObjectName.
                        dlg.SetStyleEditor(false);
                        dlg.MultipleSelection = false;
                        dlg.SetEditCaption(obj.ObjectName);


                        // One Value-typed entry with an empty ID carries the current text; the
                        // cast expects the grid to pass a string.
                        CustomData customData = new CustomData();
                        customData.ID = "";
                        customData.Type = CustomDataType.Value;
                        customData.Text = (string)value;

                        CustomDataCollection customDataCollection = new CustomDataCollection();
                        customDataCollection.Add(customData);

                        dlg.CustomDataCollection = customDataCollection;

                        dlg.ShowDialog(ObjectProperties.ApplicationConnection.Parent.MainWindow);
                        // Only an OK result takes the edited text from the first and only entry;
                        // any other result returns the original value.
                        if (dlg.DialogResult == DialogResult.OK)
                        {
                            ICustomData edited = dlg.CustomDataCollection[0];

                            value = edited.Text;
                        }
                    }
                }

                return value;
            }
        }
        #endregion
    }
}

namespace EltaNor.ObjectProperties
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing.Design;
    using AlnoLix.ObjectModel;
    using Torvodex.Olap.ObjectModel;
    using EltaNor.Common;
    using EltaNor.Controls;
    using EltaNor.FormulaEditor;
    using System.Windows.Forms;
    using EltaNor.ObjectModel;

    /// <summary>
    /// The property grid TypeConverter for String Hierarchy Collection
    /// </summary>
    public class IStringHierarchyCollectionTypeConverter : TypeConverter
    {
        private IStringHierarchyCollection _type;

        /// <summary>
        /// Implements GetPropertiesSupported
        /// </summary>
        /// <param name="context">The context</param>
        /// <returns>GetPropertiesSupported</returns>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Implements GetProperties
        /// </summary>
        /// <param name="context">The context</param>
        /// <param name="value">The value</param>
        /// <param name="attributes">The attributes</param>
        /// <returns>GetProperties</returns>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // The grid instance must be an IStringHierarchyCollectionPropertiesBase, or this cast
            // throws. The collection is passed to the count row, which reads Count live on each
            // display.
            _type = ((IStringHierarchyCollectionPropertiesBase)context.Instance).IStringHierarchyCollection;
            PropertyDescriptor[] propertyCollection = (PropertyDescriptor[])new ArrayList
            {
                new CountPropertyDescriptor(this, this._type)
            }.ToArray(typeof(PropertyDescriptor));
            PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(propertyCollection);
            return pdc;
        }

        /// <summary>
        /// Property descriptor for the count property
        /// </summary>
        private class CountPropertyDescriptor : SimplePropertyDescriptor
        {
            /// <summary>
            /// The _parent property
            /// </summary>
            private IStringHierarchyCollectionTypeConverter _parent;

            /// <summary>
            /// The _type property
            /// </summary>
            private IStringHierarchyCollection _type;

            #region Methods
            /// <summary>
            /// Initializes a new instance of the CountPropertyDescriptor class
            /// </summary>
            /// <param name="_parent">The _parent</param>
            /// <param name="_type">The _type</param>
            public CountPropertyDescriptor(IStringHierarchyCollectionTypeConverter _parent, IStringHierarchyCollection _type)
                : base(typeof(IStringHierarchyCollectionPropertiesBase), TheResources.GetString("Name_Count"), typeof(int))
            {
                this._parent = _parent;
                this._type = _type;
            }
            #endregion

            #region Implementation of abstarct members
            /// <summary>
            /// Gets a value indicating whether Description
            /// </summary>
            public override string Description
            {
                get
                {
                    return TheResources.GetString("Description_Count");
                }
            }

            /// <summary>
            /// Gets a value indicating whether Category
            /// </summary>
            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_Advanced");
                }
            }

            /// <summary>
            /// Gets a value indicating whether IsReadOnly
            /// </summary>
            public override bool IsReadOnly
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Implements GetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <returns>GetValue</returns>
            public override object GetValue(object component)
            {
                // The count is read from the collection on every call, so it follows additions and
                // removals.
                return this._type.Count;
            }

            /// <summary>
            /// Implements SetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <param name="value">The value</param>
            public override void SetValue(object component, object value)
            {
            }
            #endregion
        }
    }

    /// <summary>
    /// The EF property grid TypeConverter for report variables
    /// </summary>
    public class IVariableTypeConverter : TypeConverter
    {
        /// <summary>
        /// The _type property
        /// </summary>
        private QuateTo.ObjectModel.IVariable _type;

        /// <summary>
        /// The _cachedPermission field
        /// </summary>
        private object _cachedPermission;

        /// <summary>
        /// Gets a value indicating whether CachedPermission
        /// </summary>
        internal virtual ObjectPermissionAccess CachedPermission
        {
            get
            {
                // The permission is read from the variable only once per selected variable. It is
                // kept boxed in an object field, so null means it has not been read yet. Every
                // read-only check on the name and description then reuses that first value.
                if (this._cachedPermission == null)
                {
                    this._cachedPermission = this._type.Permission;
                }

                // The unboxing cast expects the field to hold an ObjectPermissionAccess, which the
                // assignment above always stores.
                return (ObjectPermissionAccess)this._cachedPermission;
            }
        }

        /// <summary>
        /// Implements GetPropertiesSupported
        /// </summary>
        /// <param name="context">The context</param>
        /// <returns>GetPropertiesSupported</returns>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Implements GetProperties
        /// </summary>
        /// <param name="context">The context</param>
        /// <param name="value">The value</param>
        /// <param name="attributes">The attributes</param>
        /// <returns>GetProperties</returns>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // The grid instance must be an IVariablePropertiesBase, or this cast throws. The
            // variable is stored on the converter because every descriptor and the permission
            // cache read it from here.
            this._type = ((IVariablePropertiesBase)context.Instance).IVariable;
            this._cachedPermission = null;
            ArrayList properties = new ArrayList();
            properties.Add(new NamePropertyDescriptor(this, this._type));
            properties.Add(new DescriptionPropertyDescriptor(this, this._type));
            properties.Add(new ValuePropertyDescriptor(this, this._type));

            // A default value row appears for ordinary variables and for system user variables.
            // Other system variables get no default value row at all.
            if (!this._type.IsSystemVariable || this._type.IsSystemUserVariable)
            {
                properties.Add(new DefaultValuePropertyDescriptor(this, this._type, TheResources.GetString("Name_DefaultValue")));
            }

            // Persistence, content state, version and caption are always added, after the optional
            // default value row.
            properties.Add(new IsPersistentPropertyDescriptor(this, this._type));
            properties.Add(new ContentStatePropertyDescriptor(this, this._type));
            properties.Add(new VersionPropertyDescriptor(this, this._type));
            properties.Add(new CaptionPropertyDescriptor(this, this._type));

            PropertyDescriptor[] propertyCollection = (PropertyDescriptor[])properties.ToArray(typeof(PropertyDescriptor));
            PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(propertyCollection);
            return pdc;
        }

        /// <summary>
        /// A property descriptor for the content state
        /// </summary>
        private class ContentStatePropertyDescriptor : SimplePropertyDescriptor
        {
            /// <summary>
            /// The _parent field
            /// </summary>
            private IVariableTypeConverter _parent;

            /// <summary>
            /// The _type field
            /// </summary>
            protected QuateTo.ObjectModel.IVariable _type;

            /// <summary>
            /// Initializes a new instance of the ContentStatePropertyDescriptor class
            /// </summary>
            /// <param name="_parent">The _parent</param>
            /// <param name="_type">The _type</param>
            public ContentStatePropertyDescriptor(IVariableTypeConverter _parent, QuateTo.ObjectModel.IVariable _type)
                : base(typeof(ReportVariableProperties), EltaNor.ObjectProperties.Resources.Strings.Name_ContentState, typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            /// <summary>
            /// Gets a value indicating whether Description
            /// </summary>
            public override string Description
            {
                get
                {
                    return EltaNor.ObjectProperties.Resources.Strings.Description_ContentState;
                }
            }

            /// <summary>
            /// Gets a value indicating whether Category
            /// </summary>
            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_Advanced");
                }
            }

            /// <summary>
            /// Gets a value indicating whether IsReadOnly
            /// </summary>
            public override bool IsReadOnly
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Implements GetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <returns>GetValue</returns>
            public override object GetValue(object component)
            {
                // The content state is wrapped so that ContentObjectStateTypeConverter can format
                // it for display.
                return new TContentObjectState(this._type.ContentState);
            }

            /// <summary>
            /// Implements SetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <param name="value">The value</param>
            public override void SetValue(object component, object value)
            {
            }

            /// <summary>
            /// Gets a value indicating whether Converter
            /// </summary>
            public override TypeConverter Converter
            {
                get
                {
                    // A new converter is returned on every call.
                    return new ContentObjectStateTypeConverter();
                }
            }
        }

        /// <summary>
        /// A property descriptor for the content version
        /// </summary>
        private class VersionPropertyDescriptor : SimplePropertyDescriptor
        {
            /// <summary>
            /// The _parent field
            /// </summary>
            private IVariableTypeConverter _parent;

            /// <summary>
            /// The _type field
            /// </summary>
            protected QuateTo.ObjectModel.IVariable _type;

            /// <summary>
            /// Initializes a new instance of the VersionPropertyDescriptor class
            /// </summary>
            /// <param name="_parent">The _parent</param>
            /// <param name="_type">The _type</param>
            public VersionPropertyDescriptor(IVariableTypeConverter _parent, QuateTo.ObjectModel.IVariable _type)
                : base(typeof(ReportVariableProperties), EltaNor.ObjectProperties.Resources.Strings.Name_ContentVersion, typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            /// <summary>
            /// Gets a value indicating whether Description
            /// </summary>
            public override string Description
            {
                get
                {
                    return EltaNor.ObjectProperties.Resources.Strings.Descritpion_ContentVersion;
                }
            }

            /// <summary>
            /// Gets a value indicating whether Category
            /// </summary>
            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_Advanced");
                }
            }

            /// <summary>
            /// Gets a value indicating whether IsReadOnly
            /// </summary>
            public override bool IsReadOnly
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Implements GetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <returns>GetValue</returns>
            public override object GetValue(object component)
            {
                // A variable with no package shows an empty version instead of throwing.
                return this._type.Package == null ? string.Empty : this._type.Package.Version;
            }

            /// <summary>
            /// Implements SetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <param name="value">The value</param>
            public override void SetValue(object component, object value)
            {
            }
        }

        /// <summary>
        /// A property descriptor for the content caption
        /// </summary>
        private class CaptionPropertyDescriptor : SimplePropertyDescriptor
        {
            /// <summary>
            /// The _parent field
            /// </summary>
            private IVariableTypeConverter _parent;

            /// <summary>
            /// The _type field
            /// </summary>
            protected QuateTo.ObjectModel.IVariable _type;

            /// <summary>
            /// Initializes a new instance of the CaptionPropertyDescriptor class
            /// </summary>
            /// <param name="_parent">The _parent</param>
            /// <param name="_type">The _type</param>
            public CaptionPropertyDescriptor(IVariableTypeConverter _parent, QuateTo.ObjectModel.IVariable _type)
                : base(typeof(ReportVariableProperties), EltaNor.ObjectProperties.Resources.Strings.Name_ContentName, typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            /// <summary>
            /// Gets a value indicating whether Description
            /// </summary>
            public override string Description
            {
                get
                {
                    return EltaNor.ObjectProperties.Resources.Strings.Descritpion_ContentCaption;
                }
            }

            /// <summary>
            /// Gets a value indicating whether Category
            /// </summary>
            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_Advanced");
                }
            }

            /// <summary>
            /// Gets a value indicating whether IsReadOnly
            /// </summary>
            public override bool IsReadOnly
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Implements GetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <returns>GetValue</returns>
            public override object GetValue(object component)
            {
                // A variable with no package shows an empty caption instead of throwing.
                return this._type.Package == null ? string.Empty : this._type.Package.Caption;
            }

            /// <summary>
            /// Implements SetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <param name="value">The value</param>
            public override void SetValue(object component, object value)
            {
            }
        }
        
        /// <summary>
        /// A property descriptor for the name
        /// </summary>
        private class NamePropertyDescriptor : SimplePropertyDescriptor
        {
            /// <summary>
            /// The _parent property
            /// </summary>
            private IVariableTypeConverter _parent;

            /// <summary>
            /// The _type property
            /// </summary>
            private QuateTo.ObjectModel.IVariable _type;

            /// <summary>
            /// Initializes a new instance of the NamePropertyDescriptor class
            /// </summary>
            /// <param name="_parent">The _parent</param>
            /// <param name="_type">The _type</param>
            public NamePropertyDescriptor(IVariableTypeConverter _parent, QuateTo.ObjectModel.IVariable _type)
                : base(typeof(IVariablePropertiesBase), TheResources.GetString("Name_Name"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            /// <summary>
            /// Gets a value indicating whether Description
            /// </summary>
            public override string Description
            {
                get
                {
                    return TheResources.GetString("Description_Name");
                }
            }

            /// <summary>
            /// Gets a value indicating whether Category
            /// </summary>
            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_General");
                }
            }

            /// <summary>
            /// Gets a value indicating whether IsReadOnly
            /// </summary>
            public override bool IsReadOnly
            {
                get
                {
                    // A system variable's name is never editable. Any other variable's name is
                    // editable only when the cached permission has the Modify bit, e.g. a
                    // permission holding only read access masks to 0, which is not Modify, so the
                    // name stays read-only.
                    return this._type.IsSystemVariable || (this._parent.CachedPermission & ObjectPermissionAccess.Modify) != ObjectPermissionAccess.Modify;
                }
            }

            /// <summary>
            /// Implements GetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <returns>GetValue</returns>
            public override object GetValue(object component)
            {
                return this._type.UniqueName;
            }

            /// <summary>
            /// Implements SetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <param name="value">The value</param>
            public override void SetValue(object component, object value)
            {
                // The new name must pass the unique-name check for variables, with 50 as the
                // length argument. When the check fails, the old name stays and Update is not
                // called, so nothing is written back.
                if (EltaNor.Common.UniqueNameValidator.IsValid(ObjectProperties.ApplicationConnection.Parent.Messages, (string)value, 50, UniqueNameType.VariableName))
                {
                    this._type.UniqueName = (string)value;
                    // Update runs only after the new name is assigned, so the stored object gets
                    // the validated name.
                    this._type.Update();
                }
            }
        }

        /// <summary>
        /// A property descriptor for the description
        /// </summary>
        private class DescriptionPropertyDescriptor : SimplePropertyDescriptor
        {
            /// <summary>
            /// The _parent property
            /// </summary>
            private IVariableTypeConverter _parent;

            /// <summary>
            /// The _type property
            /// </summary>
            private QuateTo.ObjectModel.IVariable _type;

            /// <summary>
            /// Initializes a new instance of the DescriptionPropertyDescriptor class
            /// </summary>
            /// <param name="_parent">The _parent</param>
            /// <param name="_type">The _type</param>
            public DescriptionPropertyDescriptor(IVariableTypeConverter _parent, QuateTo.ObjectModel.IVariable _type)
                : base(typeof(IVariablePropertiesBase), TheResources.GetString("Name_Description"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            #region Implementation of abstract members
            /// <summary>
            /// Gets a value indicating whether Description
            /// </summary>
            public override string Description
            {
                get
                {
                    return TheResources.GetString("Description_Description");
                }
            }

            /// <summary>
            /// Gets a value indicating whether Category
            /// </summary>
            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_General");
                }
            }

            /// <summary>
            /// Gets a value indicating whether IsReadOnly
            /// </summary>
            public override bool IsReadOnly
            {
                get
                {
                    // Editing the description needs the Modify bit in the cached permission.
                    // Unlike the name, this applies to system variables too.
                    return (this._parent.CachedPermission & ObjectPermissionAccess.Modify) != ObjectPermissionAccess.Modify;
                }
            }

            /// <summary>
            /// Implements GetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <returns>GetValue</returns>
            public override object GetValue(object component)
            {
                return this._type.Description;
            }

            /// <summary>
            /// Implements SetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <param name="value">The value</param>
            public override void SetValue(object component, object value)
            {
                // The grid passes a string here. Update runs right after the assignment, so the
                // change is written immediately.
                this._type.Description = (string)value;
                this._type.Update();
            }
            #endregion
        }

        /// <summary>
        /// A property descriptor for the Value
        /// </summary>
        private class ValuePropertyDescriptor : SimplePropertyDescriptor
        {
            /// <summary>
            /// The _parent property
            /// </summary>
            private IVariableTypeConverter _parent;

            /// <summary>
            /// The _type property
            /// </summary>
            private QuateTo.ObjectModel.IVariable _type;

            /// <summary>
            /// Initializes a new instance of the ValuePropertyDescriptor class
            /// </summary>
            /// <param name="_parent">The _parent</param>
            /// <param name="_type">The _type</param>
            public ValuePropertyDescriptor(IVariableTypeConverter _parent, QuateTo.ObjectModel.IVariable _type)
                : base(typeof(IVariablePropertiesBase), TheResources.GetString("Name_Value"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            /// <summary>
            /// Gets a value indicating whether Description
            /// </summary>
            public override string Description
            {
                get
                {
                    return TheResources.GetString("Description_Value");
                }
            }

            /// <summary>
            /// Gets a value indicating whether Category
            /// </summary>
            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_Advanced");
                }
            }

            /// <summary>
            /// Gets a value indicating whether IsReadOnly
            /// </summary>
            public override bool IsReadOnly
            {
                get
                {
                    // Only system variables that are not system user variables are locked.
                    // Ordinary and system user variables can have their value edited.
                    return this._type.IsSystemVariable && !this._type.IsSystemUserVariable;
                }
            }

            /// <summary>
            /// Implements GetEditor
            /// </summary>
            /// <param name="editorBaseType">The editorBaseType</param>
            /// <returns>GetEditor</returns>
            public override object GetEditor(Type editorBaseType)
            {
                // A read-only value gets no editor, so the grid shows no dialog button for locked
                // system variables.
                if (this.IsReadOnly)
                {
                    return null;
                }
                else
                {
                    return new ValueEditor();
                }
            }

            /// <summary>
            /// Implements GetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <returns>GetValue</returns>
            public override object GetValue(object component)
            {
                return this._type.Value;
            }

            /// <summary>
            /// Implements SetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <param name="value">The value</param>
            public override void SetValue(object component, object value)
            {
                // The value arrives as a string from the grid or from the value dialog, and is
                // stored and updated at once.
                this._type.Value = (string)value;
                this._type.Update();
            }
        }

        /// <summary>
        /// A property descriptor for the DefaultValue
        /// </summary>
        private class DefaultValuePropertyDescriptor : SimplePropertyDescriptor
        {
            /// <summary>
            /// The _type property
            /// </summary>
            private QuateTo.ObjectModel.IVariable _type;

            /// <summary>
            /// The _parent property
            /// </summary>
            private IVariableTypeConverter _parent;

            /// <summary>
            /// Initializes a new instance of the DefaultValuePropertyDescriptor class
            /// </summary>
            /// <param name="_parent">The _parent</param>
            /// <param name="_type">The _type</param>
            /// <param name="_name">The _name</param>
            public DefaultValuePropertyDescriptor(IVariableTypeConverter _parent, QuateTo.ObjectModel.IVariable _type, string _name)
                : base(typeof(VariableProperties), _name, typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            /// <summary>
            /// Gets a value indicating whether Description
            /// </summary>
            public override string Description
            {
                get
                {
                    return TheResources.GetString("Description_DefaultValue");
                }
            }

            /// <summary>
            /// Gets a value indicating whether Category
            /// </summary>
            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_Advanced");
                }
            }

            /// <summary>
            /// Gets a value indicating whether IsReadOnly
            /// </summary>
            public override bool IsReadOnly
            {
                get
                {
                    // This follows the same rule as the value row. Pure system variables are
                    // locked, while system user variables and ordinary variables stay editable.
                    return this._type.IsSystemVariable && !this._type.IsSystemUserVariable;
                }
            }

            /// <summary>
            /// Implements GetEditor
            /// </summary>
            /// <param name="editorBaseType">The editorBaseType</param>
            /// <returns>GetEditor</returns>
            public override object GetEditor(Type editorBaseType)
            {
                if (this.IsReadOnly)
                {
                    return null;
                }
                else
                {
                    return new ValueEditor();
                }
            }

            /// <summary>
            /// Implements GetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <returns>GetValue</returns>
            public override object GetValue(object component)
            {
                // When read-only, an empty string is shown instead of the variable's default
                // value.
                if (this.IsReadOnly)
                {
                    return string.Empty;
                }

                return this._type.DefaultValue;
            }

            /// <summary>
            /// Implements SetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <param name="value">The value</param>
            public override void SetValue(object component, object value)
            {
                // Writes are ignored for locked variables even if a caller skips the grid's
                // read-only check, so Update is never called for them.
                if (!this.IsReadOnly)
                {
                    this._type.DefaultValue = (string)value;
                    this._type.Update();
                }
            }
        }

        /// <summary>
        /// A property descriptor for the persistence flag
        /// </summary>
        private class IsPersistentPropertyDescriptor : SimplePropertyDescriptor
        {
            /// <summary>
            /// The _parent field
            /// </summary>
            private IVariableTypeConverter _parent;

            /// <summary>
            /// The _type field
            /// </summary>
            protected QuateTo.ObjectModel.IVariable _type;

            /// <summary>
            /// Initializes a new instance of the IsPersistentPropertyDescriptor class
            /// </summary>
            /// <param name="_parent">The _parent</param>
            /// <param name="_type">The _type</param>
            public IsPersistentPropertyDescriptor(IVariableTypeConverter _parent, QuateTo.ObjectModel.IVariable _type)
                : base(typeof(VariableProperties), TheResources.GetString("Name_IsPersistent"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            /// <summary>
            /// Gets a value indicating whether Description
            /// </summary>
            public override string Description
            {
                get
                {
                    return TheResources.GetString("Descritpion_IsPersistent");
                }
            }

            /// <summary>
            /// Gets a value indicating whether Category
            /// </summary>
            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_Advanced");
                }
            }

            /// <summary>
            /// Gets a value indicating whether IsReadOnly
            /// </summary>
            public override bool IsReadOnly
            {
                get
                {
                    // Every system variable has a fixed persistence flag, including system user
                    // variables.
                    return this._type.IsSystemVariable;
                }
            }

            /// <summary>
            /// Implements GetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <returns>GetValue</returns>
            public override object GetValue(object component)
            {
                // The flag is wrapped in TBoolean so the boolean converter below controls how it
                // is shown and parsed.
                return new TBoolean(this._type.IsPersistent);
            }

            /// <summary>
            /// Implements SetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <param name="value">The value</param>
            public override void SetValue(object component, object value)
            {
                // The incoming value must be a TBoolean, which is cast to bool before storing. Any
                // other type throws here.
                this._type.IsPersistent = (bool)(TBoolean)value;
                this._type.Update();
            }

            /// <summary>
            /// Gets a value indicating whether Converter
            /// </summary>
            public override TypeConverter Converter
            {
                get
                {
                    return new BooleanTypeConverter();
                }
            }
        }

        /// <summary>
        /// The Value Editor
        /// </summary>
        public class ValueEditor : UITypeEditor
        {
            /// <summary>
            /// Get the UITypeEditorEditStyle
            /// </summary>
            /// <param name="context">The context</param>
            /// <returns>The ui type editor edit style</returns>
            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                return UITypeEditorEditStyle.Modal;
            }

            /// <summary>
            /// Edit the value
            /// </summary>
            /// <param name="context">The context</param>
            /// <param name="provider">The provider</param>
            /// <param name="value">The value</param>
            /// <returns>The object of the edited value</returns>
            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                // The dialog opens only when the grid instance is a VariableProperties. For
                // anything else, the value comes back unchanged.
                VariableProperties variableProperties = context.Instance as VariableProperties;

                if (variableProperties != null)
                {
                    // The dialog is disposed when this block ends, whichever button closes it.
                    using (CustomDataDialog dialog = new CustomDataDialog(ObjectProperties.ApplicationConnection))
                    {
                        // The dialog is set up for editing one variable entry, with its caption
                        // taken from the object name.
                        dialog.SetStyleEditor(false);
                        dialog.MultipleSelection = false;
                        dialog.SetEditCaption(variableProperties.ObjectName);
                        CustomData data = new CustomData();
                        // One variable entry is built from the current text and given to the
                        // dialog as a single-item collection. The result is later read back from
                        // index 0.
                        data.ID = "";
                        data.Type = CustomDataType.Variable;
                        data.Text = (string)value;
                        CustomDataCollection datas = new CustomDataCollection();
                        datas.Add(data);
                        dialog.CustomDataCollection = datas;
                        // Only OK replaces the value. Cancel or closing the dialog returns the
                        // original value, so the grid makes no change.
                        if (dialog.ShowDialog(ObjectProperties.ApplicationConnection.Parent.MainWindow) == DialogResult.OK)
                        {
                            // The dialog's collection is expected to still hold the one entry that
                            // was passed in above.
                            ICustomData variable = dialog.CustomDataCollection[0];
                            value = variable.Text;
                        }
                    }
                }

                return value;
            }
        }        
    }

    /// <summary>
    /// The EF property grid TypeConverter for database alias
    /// </summary>
    public class IDatabaseAliasTypeConverter : TypeConverter
    {
        /// <summary>
        /// The _type property
        /// </summary>
        private IDatabaseAlias _type;

        /// <summary>
        /// The _cachedPermission field
        /// </summary>
        private object _cachedPermission;

        /// <summary>
        /// Gets a value indicating whether CachedPermission
        /// </summary>
        internal virtual ObjectPermissionAccess CachedPermission
        {
            get
            {
                // The permission is read from the alias once per selected alias and then
                // reused by the name and description read-only checks. Null in the object field
                // means it has not been read yet.
                if (this._cachedPermission == null)
                {
                    this._cachedPermission = this._type.Permission;
                }

                return (ObjectPermissionAccess)this._cachedPermission;
            }
        }

        /// <summary>
        /// Implements GetPropertiesSupported
        /// </summary>
        /// <param name="context">The context</param>
        /// <returns>GetPropertiesSupported</returns>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Implements GetProperties
        /// </summary>
        /// <param name="context">The context</param>
        /// <param name="value">The value</param>
        /// <param name="attributes">The attributes</param>
        /// <returns>GetProperties</returns>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // The grid instance must be an IDatabaseAliasPropertiesBase, or this cast throws.
            this._type = ((IDatabaseAliasPropertiesBase)context.Instance).IDatabaseAlias;
            this._cachedPermission = null;
            PropertyDescriptor[] propertyCollection = (PropertyDescriptor[])new ArrayList
            {
                // This order sets the row order: name, description, connection state and database
                // name.
                new NamePropertyDescriptor(this, this._type),
                new DescriptionPropertyDescriptor(this, this._type),
                new ConnectedPropertyDescriptor(this, this._type),
                new DatabaseNamePropertyDescriptor(this, this._type)
            }.ToArray(typeof(PropertyDescriptor));
            PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(propertyCollection);
            return pdc;
        }

        /// <summary>
        /// A property descriptor for the name
        /// </summary>
        private class NamePropertyDescriptor : SimplePropertyDescriptor
        {
            /// <summary>
            /// The _parent property
            /// </summary>
            private IDatabaseAliasTypeConverter _parent;

            /// <summary>
            /// The _type property
            /// </summary>
            private IDatabaseAlias _type;

            /// <summary>
            /// Initializes a new instance of the NamePropertyDescriptor class
            /// </summary>
            /// <param name="_parent">The _parent</param>
            /// <param name="_type">The _type</param>
            public NamePropertyDescriptor(IDatabaseAliasTypeConverter _parent, IDatabaseAlias _type)
                : base(typeof(IDatabaseAliasPropertiesBase), TheResources.GetString("Name_Name"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            /// <summary>
            /// Gets a value indicating whether Description
            /// </summary>
            public override string Description
            {
                get
                {
                    return TheResources.GetString("Description_Name");
                }
            }

            /// <summary>
            /// Gets a value indicating whether Category
            /// </summary>
            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_General");
                }
            }

            /// <summary>
            /// Gets a value indicating whether IsReadOnly
            /// </summary>
            public override bool IsReadOnly
            {
                get
                {
                    // The alias name is editable only when the cached permission has the Modify
                    // bit.
                    return (this._parent.CachedPermission & ObjectPermissionAccess.Modify) != ObjectPermissionAccess.Modify;
                }
            }

            /// <summary>
            /// Implements GetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <returns>GetValue</returns>
            public override object GetValue(object component)
            {
                return this._type.UniqueName;
            }

            /// <summary>
            /// Implements SetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <param name="value">The value</param>
            public override void SetValue(object component, object value)
            {
                // The new name is assigned and updated as given, with no unique-name check.
                this._type.UniqueName = (string)value;
                this._type.Update();
            }
        }

        /// <summary>
        /// A property descriptor for the description
        /// </summary>
        private class DescriptionPropertyDescriptor : SimplePropertyDescriptor
        {
            /// <summary>
            /// The _parent property
            /// </summary>
            private IDatabaseAliasTypeConverter _parent;

            /// <summary>
            /// The _type property
            /// </summary>
            private IDatabaseAlias _type;

            /// <summary>
            /// Initializes a new instance of the DescriptionPropertyDescriptor class
            /// </summary>
            /// <param name="_parent">The _parent</param>
            /// <param name="_type">The _type</param>
            public DescriptionPropertyDescriptor(IDatabaseAliasTypeConverter _parent, IDatabaseAlias _type)
                : base(typeof(IDatabaseAliasPropertiesBase), TheResources.GetString("Name_Description"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            #region Implementation of abstract members
            /// <summary>
            /// Gets a value indicating whether Description
            /// </summary>
            public override string Description
            {
                get
                {
                    return TheResources.GetString("Description_Description");
                }
            }

            /// <summary>
            /// Gets a value indicating whether Category
            /// </summary>
            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_General");
                }
            }

            /// <summary>
            /// Gets a value indicating whether IsReadOnly
            /// </summary>
            public override bool IsReadOnly
            {
                get
                {
                    // The description is editable only with the Modify bit, the same rule as the
                    // name.
                    return (this._parent.CachedPermission & ObjectPermissionAccess.Modify) != ObjectPermissionAccess.Modify;
                }
            }

            /// <summary>
            /// Implements GetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <returns>GetValue</returns>
            public override object GetValue(object component)
            {
                return this._type.Description;
            }

            /// <summary>
            /// Implements SetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <param name="value">The value</param>
            public override void SetValue(object component, object value)
            {
                this._type.Description = (string)value;
                this._type.Update();
            }
            #endregion
        }

        /// <summary>
        /// A property descriptor for the Database Connected
        /// </summary>
        private class ConnectedPropertyDescriptor : SimplePropertyDescriptor
        {
            /// <summary>
            /// The _parent property
            /// </summary>
            private IDatabaseAliasTypeConverter _parent;

            /// <summary>
            /// The _type property
            /// </summary>
            private IDatabaseAlias _type;

            /// <summary>
            /// Initializes a new instance of the ConnectedPropertyDescriptor class
            /// </summary>
            /// <param name="_parent">the parent</param>
            /// <param name="_type">the type</param>
            public ConnectedPropertyDescriptor(IDatabaseAliasTypeConverter _parent, IDatabaseAlias _type)
                : base(typeof(IDatabaseAliasPropertiesBase), TheResources.GetString("Name_DBConnected"), typeof(bool))
            {
                this._parent = _parent;
                this._type = _type;
            }

            /// <summary>
            /// Gets a value indicating whether Description
            /// </summary>
            public override string Description
            {
                get
                {
                    return TheResources.GetString("Description_DBConnected");
                }
            }

            /// <summary>
            /// Gets a value indicating whether Category
            /// </summary>
            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_Advanced");
                }
            }

            /// <summary>
            /// Gets a value indicating whether IsReadOnly
            /// </summary>
            public override bool IsReadOnly
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Implements GetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <returns>GetValue</returns>
            public override object GetValue(object component)
            {
                // The connection state is shown as a bool and cannot be changed from the grid.
                return this._type.Connected;
            }

            /// <summary>
            /// Implements SetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <param name="value">The value</param>
            public override void SetValue(object component, object value)
            {
            }
        }

        /// <summary>
        /// A property descriptor for DatabaseName
        /// </summary>
        private class DatabaseNamePropertyDescriptor : SimplePropertyDescriptor
        {
            /// <summary>
            /// The _parent property
            /// </summary>
            private IDatabaseAliasTypeConverter _parent;

            /// <summary>
            /// The _type property
            /// </summary>
            private IDatabaseAlias _type;

            /// <summary>
            /// Initializes a new instance of the DatabaseNamePropertyDescriptor class
            /// </summary>
            /// <param name="_parent">the parent</param>
            /// <param name="_type">the type</param>
            public DatabaseNamePropertyDescriptor(IDatabaseAliasTypeConverter _parent, IDatabaseAlias _type)
                : base(typeof(IDatabaseAliasPropertiesBase), TheResources.GetString("Name_DatabaseName"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            /// <summary>
            /// Gets a value indicating whether Description
            /// </summary>
            public override string Description
            {
                get
                {
                    return TheResources.GetString("Description_DatabaseName");
                }
            }

            /// <summary>
            /// Gets a value indicating whether Category
            /// </summary>
            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_Advanced");
                }
            }

            /// <summary>
            /// Gets a value indicating whether IsReadOnly
            /// </summary>
            public override bool IsReadOnly
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Implements GetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <returns>GetValue</returns>
            public override object GetValue(object component)
            {
                return this._type.DatabaseName;
            }

            /// <summary>
            /// Implements SetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <param name="value">The value</param>
            public override void SetValue(object component, object value)
            {
            }
        }
    }

    /// <summary>
    /// The property grid TypeConverter for Dimension Collection
    /// </summary>
    public class IDimensionCollectionTypeConverter : TypeConverter
    {
        /// <summary>
        /// The _type property
        /// </summary>
        private IDimensions _type;

        /// <summary>
        /// Implements GetPropertiesSupported
        /// </summary>
        /// <param name="context">The context</param>
        /// <returns>GetPropertiesSupported</returns>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Implements GetProperties
        /// </summary>
        /// <param name="context">The context</param>
        /// <param name="value">The value</param>
        /// <param name="attributes">The attributes</param>
        /// <returns>GetProperties</returns>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // The grid instance must be an IDimensionCollectionPropertiesBase, or this cast
            // throws.
            this._type = ((IDimensionCollectionPropertiesBase)context.Instance).IDimensions;
            PropertyDescriptor[] propertyCollection = (PropertyDescriptor[])new ArrayList
            {
                new CountPropertyDescriptor(this, this._type)
            }.ToArray(typeof(PropertyDescriptor));
            PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(propertyCollection);
            return pdc;
        }

        /// <summary>
        /// Property descriptor for the count property
        /// </summary>
        private class CountPropertyDescriptor : SimplePropertyDescriptor
        {
            /// <summary>
            /// The _parent property
            /// </summary>
            private IDimensionCollectionTypeConverter _parent;

            /// <summary>
            /// The _type property
            /// </summary>
            private IDimensions _type;

            /// <summary>
            /// Initializes a new instance of the CountPropertyDescriptor class
            /// </summary>
            /// <param name="_parent">The _parent</param>
            /// <param name="_type">The _type</param>
            public CountPropertyDescriptor(IDimensionCollectionTypeConverter _parent, IDimensions _type)
                : base(typeof(IDimensionCollectionPropertiesBase), TheResources.GetString("Name_Count"), typeof(int))
            {
                this._parent = _parent;
                this._type = _type;
            }

            #region Implementation of abstarct members
            /// <summary>
            /// Gets a value indicating whether Description
            /// </summary>
            public override string Description
            {
                get
                {
                    return TheResources.GetString("Description_Count");
                }
            }

            /// <summary>
            /// Gets a value indicating whether Category
            /// </summary>
            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_Advanced");
                }
            }

            /// <summary>
            /// Gets a value indicating whether IsReadOnly
            /// </summary>
            public override bool IsReadOnly
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Implements GetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <returns>GetValue</returns>
            public override object GetValue(object component)
            {
                // The count is read live from the dimensions on every call.
                return this._type.Count;
            }

            /// <summary>
            /// Implements SetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <param name="value">The value</param>
            public override void SetValue(object component, object value)
            {
            }
            #endregion
        }
    }

    /// <summary>
    /// The property grid TypeConverter for Dimension
    /// </summary>
    public class IDimensionTypeConverter : TypeConverter
    {
        /// <summary>
        /// The _type property
        /// </summary>
        private IDimension _type;

        /// <summary>
        /// Implements GetPropertiesSupported
        /// </summary>
        /// <param name="context">The context</param>
        /// <returns>GetPropertiesSupported</returns>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Implements GetProperties
        /// </summary>
        /// <param name="context">The context</param>
        /// <param name="value">The value</param>
        /// <param name="attributes">The attributes</param>
        /// <returns>GetProperties</returns>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // The grid instance must be an IDimensionPropertiesBase, or this cast throws. Every
            // dimension row is read-only.
            this._type = ((IDimensionPropertiesBase)context.Instance).IDimension;
            PropertyDescriptor[] propertyCollection = (PropertyDescriptor[])new ArrayList
            {
                new NamePropertyDescriptor(this, this._type),
                new DescriptionPropertyDescriptor(this, this._type),
                new IDPropertyDescriptor(this, this._type),
                new DefaultMemberNamePropertyDescriptor(this, this._type),
                new DefaultMemberUniqueNamePropertyDescriptor(this, this._type),
                new CardinalityPropertyDescriptor(this, this._type)
            }.ToArray(typeof(PropertyDescriptor));
            PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(propertyCollection);
            return pdc;
        }

        /// <summary>
        /// Property descriptor for Name
        /// </summary>
        private class NamePropertyDescriptor : SimplePropertyDescriptor
        {
            /// <summary>
            /// The _parent property
            /// </summary>
            private IDimensionTypeConverter _parent;

            /// <summary>
            /// The _type property
            /// </summary>
            private IDimension _type;

            /// <summary>
            /// Initializes a new instance of the NamePropertyDescriptor class
            /// </summary>
            /// <param name="_parent">The _parent</param>
            /// <param name="_type">The _type</param>
            public NamePropertyDescriptor(IDimensionTypeConverter _parent, IDimension _type)
                : base(typeof(IDimensionPropertiesBase), TheResources.GetString("Name_Name"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            #region Implementation of abstarct members
            /// <summary>
            /// Gets a value indicating whether Description
            /// </summary>
            public override string Description
            {
                get
                {
                    return TheResources.GetString("Description_Name");
                }
            }

            /// <summary>
            /// Gets a value indicating whether Category
            /// </summary>
            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_General");
                }
            }

            /// <summary>
            /// Gets a value indicating whether IsReadOnly
            /// </summary>
            public override bool IsReadOnly
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Implements GetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <returns>GetValue</returns>
            public override object GetValue(object component)
            {
                // The Name row shows DisplayName, not the unique name. The unique name appears in
                // the ID row.
                return this._type.DisplayName;
            }

            /// <summary>
            /// Implements SetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <param name="value">The value</param>
            public override void SetValue(object component, object value)
            {
            }
            #endregion
        }

        /// <summary>
        /// Property descriptor for the Description
        /// </summary>
        private class DescriptionPropertyDescriptor : SimplePropertyDescriptor
        {
            /// <summary>
            /// The _parent property
            /// </summary>
            private IDimensionTypeConverter _parent;

            /// <summary>
            /// The _type property
            /// </summary>
            private IDimension _type;

            /// <summary>
            /// Initializes a new instance of the DescriptionPropertyDescriptor class
            /// </summary>
            /// <param name="_parent">The _parent</param>
            /// <param name="_type">The _type</param>
            public DescriptionPropertyDescriptor(IDimensionTypeConverter _parent, IDimension _type)
                : base(typeof(IDimensionPropertiesBase), TheResources.GetString("Name_Description"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            #region Implementation of abstarct members
            /// <summary>
            /// Gets a value indicating whether Description
            /// </summary>
            public override string Description
            {
                get
                {
                    return TheResources.GetString("Description_Description");
                }
            }

            /// <summary>
            /// Gets a value indicating whether Category
            /// </summary>
            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_General");
                }
            }

            /// <summary>
            /// Gets a value indicating whether IsReadOnly
            /// </summary>
            public override bool IsReadOnly
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Implements GetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <returns>GetValue</returns>
            public override object GetValue(object component)
            {
                return this._type.Description;
            }

            /// <summary>
            /// Implements SetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <param name="value">The value</param>
            public override void SetValue(object component, object value)
            {
            }
            #endregion
        }

        /// <summary>
        /// Property descriptor for ID
        /// </summary>
        private class IDPropertyDescriptor : SimplePropertyDescriptor
        {
            /// <summary>
            /// The _parent property
            /// </summary>
            private IDimensionTypeConverter _parent;

            /// <summary>
            /// The _type property
            /// </summary>
            private IDimension _type;
            
            /// <summary>
            /// Initializes a new instance of the IDPropertyDescriptor class
            /// </summary>
            /// <param name="_parent">The _parent</param>
            /// <param name="_type">The _type</param>
            public IDPropertyDescriptor(IDimensionTypeConverter _parent, IDimension _type)
                : base(typeof(IDimensionPropertiesBase), TheResources.GetString("Name_ID"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            #region Implementation of abstarct members
            /// <summary>
            /// Gets a value indicating whether Description
            /// </summary>
            public override string Description
            {
                get
                {
                    return TheResources.GetString("Description_ID");
                }
            }

            /// <summary>
            /// Gets a value indicating whether Category
            /// </summary>
            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_General");
                }
            }

            /// <summary>
            /// Gets a value indicating whether IsReadOnly
            /// </summary>
            public override bool IsReadOnly
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Implements GetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <returns>GetValue</returns>
            public override object GetValue(object component)
            {
                // The ID row shows the dimension's UniqueName.
                return this._type.UniqueName;
            }

            /// <summary>
            /// Implements SetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <param name="value">The value</param>
            public override void SetValue(object component, object value)
            {
            }
            #endregion
        }

        /// <summary>
        /// Property descriptor for Default Member Name
        /// </summary>
        private class DefaultMemberNamePropertyDescriptor : SimplePropertyDescriptor
        {
            /// <summary>
            /// The _parent property
            /// </summary>
            private IDimensionTypeConverter _parent;

            /// <summary>
            /// The _type property
            /// </summary>
            private IDimension _type;

            /// <summary>
            /// Initializes a new instance of the DefaultMemberNamePropertyDescriptor class
            /// </summary>
            /// <param name="_parent">The _parent</param>
            /// <param name="_type">The _type</param>
            public DefaultMemberNamePropertyDescriptor(IDimensionTypeConverter _parent, IDimension _type)
                : base(typeof(IDimensionPropertiesBase), TheResources.GetString("Name_DefaultMemberName"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            /// <summary>
            /// Gets a value indicating whether Description
            /// </summary>
            public override string Description
            {
                get
                {
                    // This row reuses the general name description text.
                    return TheResources.GetString("Description_Name");
                }
            }

            /// <summary>
            /// Gets a value indicating whether Category
            /// </summary>
            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_Advanced");
                }
            }

            /// <summary>
            /// Gets a value indicating whether IsReadOnly
            /// </summary>
            public override bool IsReadOnly
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Implements GetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <returns>GetValue</returns>
            public override object GetValue(object component)
            {
                return this._type.DefaultMemberName;
            }

            /// <summary>
            /// Implements SetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <param name="value">The value</param>
            public override void SetValue(object component, object value)
            {
            }
        }

        /// <summary>
        /// Property descriptor for Default Member Unique Name
        /// </summary>
        private class DefaultMemberUniqueNamePropertyDescriptor : SimplePropertyDescriptor
        {
            /// <summary>
            /// The _parent property
            /// </summary>
            private IDimensionTypeConverter _parent;

            /// <summary>
            /// The _type property
            /// </summary>
            private IDimension _type;

            /// <summary>
            /// Initializes a new instance of the DefaultMemberUniqueNamePropertyDescriptor class
            /// </summary>
            /// <param name="_parent">The _parent</param>
            /// <param name="_type">The _type</param>
            public DefaultMemberUniqueNamePropertyDescriptor(IDimensionTypeConverter _parent, IDimension _type)
                : base(typeof(IDimensionPropertiesBase), TheResources.GetString("Name_DefaultMemberUniqueName"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            /// <summary>
            /// Gets a value indicating whether Description
            /// </summary>
            public override string Description
            {
                get
                {
                    // This row reuses the ID description text.
                    return TheResources.GetString("Description_ID");
                }
            }

            /// <summary>
            /// Gets a value indicating whether Category
            /// </summary>
            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_Advanced");
                }
            }

            /// <summary>
            /// Gets a value indicating whether IsReadOnly
            /// </summary>
            public override bool IsReadOnly
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Implements GetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <returns>GetValue</returns>
            public override object GetValue(object component)
            {
                return this._type.DefaultMemberUniqueName;
            }

            /// <summary>
            /// Implements SetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <param name="value">The value</param>
            public override void SetValue(object component, object value)
            {
            }
        }

        /// <summary>
        /// Property descriptor for Cardinality
        /// </summary>
        private class CardinalityPropertyDescriptor : SimplePropertyDescriptor
        {
            /// <summary>
            /// The _parent property
            /// </summary>
            private IDimensionTypeConverter _parent;

            /// <summary>
            /// The _type property
            /// </summary>
            private IDimension _type;

            /// <summary>
            /// Initializes a new instance of the CardinalityPropertyDescriptor class
            /// </summary>
            /// <param name="_parent">The _parent</param>
            /// <param name="_type">The _type</param>
            public CardinalityPropertyDescriptor(IDimensionTypeConverter _parent, IDimension _type)
                : base(typeof(IDimensionPropertiesBase), TheResources.GetString("Name_Cardinality"), typeof(long))
            {
                this._parent = _parent;
                this._type = _type;
            }

            /// <summary>
            /// Gets a value indicating whether Description
            /// </summary>
            public override string Description
            {
                get
                {
                    return TheResources.GetString("Description_Cardinality");
                }
            }

            /// <summary>
            /// Gets a value indicating whether Category
            /// </summary>
            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_Advanced");
                }
            }

            /// <summary>
            /// Gets a value indicating whether IsReadOnly
            /// </summary>
            public override bool IsReadOnly
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Implements GetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <returns>GetValue</returns>
            public override object GetValue(object component)
            {
                // The cardinality row is declared as long, so the value is shown with that type.
                return this._type.Cardinality;
            }

            /// <summary>
            /// Implements SetValue
            /// </summary>
            /// <param name="component">The component</param>
            /// <param name="value">The value</param>
            public override void SetValue(object component, object value)
            {
            }
        }
    }
}

/*
 * Supplies the property-grid view of an Excel report. On each properties request, a type converter
 * takes the report from the inspected IExcelReportPropertiesBase instance and hands it to five
 * descriptors: name, unique name, full path, description and writeback mode. The descriptors read
 * and write that report directly and call Update after each write, and the two name setters then
 * show any queued messages. Read-only checks share one permission value, which the converter reads
 * lazily from the report and clears on every GetProperties call. AllowWriteback converts between
 * WritebackMode and its localized display text so the writeback setting can be shown and picked as
 * text.
 */
using System;
using System.IO;
using System.Collections;
using Microsoft.Win32;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using EltaNor;
using EltaNor.Common.Extenders;
using EltaNor.ObjectModel;
using EltaNor.ObjectProperties.Common;
using ZalneZa.Common.Extenders;


namespace EltaNor.ObjectProperties
{
    /// <summary>
    /// Wraps a WritebackMode so it converts implicitly to and from both the enum and its localized
    /// display text, with one resource key per recognized mode.
    /// </summary>
    internal sealed class AllowWriteback
    {
        private WritebackMode eValue;

        public AllowWriteback(WritebackMode eValue)
        {
            this.eValue = eValue;
        }
        /// <summary>
        /// Compares sValue with each localized text using exact, case-sensitive Equals. Text that
        /// matches none leaves eValue at the enum's default value instead of failing. A null sValue
        /// throws, because Equals is called on it.
        /// </summary>
        public AllowWriteback(string sValue)
        {
            if (sValue.Equals(TheResources.GetString("AllowWritebackType_Default")))
            {
                eValue = WritebackMode.Default;
            }
            else if (sValue.Equals(TheResources.GetString("AllowWritebackType_TrueWithoutSpreading")))
            {
                eValue = WritebackMode.Enabled;
            }
            else if (sValue.Equals(TheResources.GetString("AllowWritebackType_False")))
            {
                eValue = WritebackMode.Disabled;
            }
        }

        public static implicit operator AllowWriteback(string sValue)
        {
            return new AllowWriteback(sValue);
        }
        /// <summary>
        /// Inverse of the string constructor for the three known modes; any other mode yields an
        /// empty string. A null wrapper throws, because the cast to WritebackMode reads its field.
        /// </summary>
        public static implicit operator string(AllowWriteback value)
        {
            switch ((WritebackMode)value)
            {
                case WritebackMode.Default: return TheResources.GetString("AllowWritebackType_Default");
                case WritebackMode.Enabled: return TheResources.GetString("AllowWritebackType_TrueWithoutSpreading");
                case WritebackMode.Disabled: return TheResources.GetString("AllowWritebackType_False");
                default: return "";
            }
        }
        public static implicit operator AllowWriteback(WritebackMode value)
        {
            return new AllowWriteback(value);
        }
        public static implicit operator WritebackMode(AllowWriteback value)
        {
            return value.eValue;
        }
        public WritebackMode GetWritebackType()
        {
            return eValue;
        }
    }

    public class IExcelReportTypeConverter : TypeConverter
    {
        /// <summary>
        /// Replaced on every GetProperties call; descriptors built earlier keep the report they
        /// were given but still read permission through this converter.
        /// </summary>
        private IExcelReport _type;
        private object _cachedPermission;
        /// <summary>
        /// Reads the report's Permission at most once per GetProperties call; the boxed field uses
        /// null as "not read yet". Every Modify-based read-only check goes through here.
        /// </summary>
        internal virtual AlnoLix.ObjectModel.ObjectPermissionAccess CachedPermission
        {
            get
            {
                if (_cachedPermission == null)
                {
                    _cachedPermission = _type.Permission;
                }
                return (AlnoLix.ObjectModel.ObjectPermissionAccess)_cachedPermission;
            }
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Clearing the cache makes the next read-only check fetch the permission of the report
            // assigned on the next line, not the previously shown one; the fetch is lazy, so
            // clearing before assigning causes no stale read.
            _cachedPermission = null;
            // context.Instance must be an IExcelReportPropertiesBase; a null context or another
            // instance type throws here.
            _type = ((IExcelReportPropertiesBase)context.Instance).IExcelReport;

            // The collection receives the descriptors in this array order: Name, UniqueName,
            // FullPath, Description, AllowWriteback. The ArrayList round trip returns the same
            // five in the same order.
            PropertyDescriptor[] orderedProperties = new ArrayList(new PropertyDescriptor[] {
				new NamePropertyDescriptor(this, _type),
                new UniqueNamePropertyDescriptor(this,_type),
				new FullPathPropertyDescriptor(this,_type),
				new DescriptionPropertyDescriptor(this, _type),
                new AllowWritebackPropertyDescriptor(this, _type)
			}).ToArray(typeof(PropertyDescriptor)) as PropertyDescriptor[];

            return new PropertyDescriptorCollection(orderedProperties);
        }

        #region Property Descriptors

        /// <summary>
        /// Edits the report's localized name. Ad hoc library reports get a TextsEditor and no
        /// file-name cleanup; reports elsewhere have their new name made file-name-safe.
        /// </summary>
        private class NamePropertyDescriptor : SimplePropertyDescriptor
        {
            IExcelReportTypeConverter _parent;
            private IExcelReport _type;

            public NamePropertyDescriptor(IExcelReportTypeConverter _parent, IExcelReport _type)
              : base(typeof(IExcelReportPropertiesBase), TheResources.GetString("Name_Name"), typeof(string))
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
                get
                {
                    return TheResources.GetString("Category_General");
                }
            }

            public override object GetEditor(Type editorBaseType)
            {
                // The TextsEditor is seeded with Name, not the LocalizedName that GetValue shows;
                // other locations fall back to the base editor lookup.
                if (_type.ReportLocation == ReportLocation.AdHocLibrary)
                {
                    VirtualString staticString = new VirtualString()
                    {
                        LocalizableValue = _type.Name
                    };
                    return new TextsEditor(ObjectProperties.ApplicationConnection, staticString, EditedStringProperty.Name);
                }
                else
                {
                    return base.GetEditor(editorBaseType);
                }
            }

            public override bool IsReadOnly
            {
                get
                {
                    // The Modify test requires every bit of the Modify flag to be present in the
                    // permission, so a partial match still counts as read-only. Ad hoc library
                    // reports ignore IsOpened; other reports are also read-only while opened.
                    if (_type.ReportLocation == ReportLocation.AdHocLibrary)
                    {
                        return (((int)_parent.CachedPermission & (int)AlnoLix.ObjectModel.ObjectPermissionAccess.Modify) != (int)AlnoLix.ObjectModel.ObjectPermissionAccess.Modify);
                    }
                    return (_type.IsOpened || (((int)_parent.CachedPermission & (int)AlnoLix.ObjectModel.ObjectPermissionAccess.Modify) != (int)AlnoLix.ObjectModel.ObjectPermissionAccess.Modify));
                }
            }

            public override object GetValue(object component)
            {
                return _type.LocalizedName;
            }

            public override void SetValue(object component, object value)
            {
                string newName = this.Converter.ConvertToString(value);
                // Empty or whitespace-only input is dropped silently, so the name is unchanged and
                // Update is not called.
                if (string.IsNullOrEmpty(newName) || newName.Trim().Length == 0)
                {
                    return;
                }

                // Each character that is invalid in a file name becomes an underscore, e.g. "a/b"
                // becomes "a_b".
                if (_type.ReportLocation != ReportLocation.AdHocLibrary)
                {
                    //check invalid folder name here
                    char[] invalidChars = Path.GetInvalidFileNameChars();
                    foreach (char invalidChar in invalidChars)
                    {
                        if (newName.Contains(new char[] { invalidChar }))
                        {
                            newName = newName.Replace(invalidChar, '_');
                        }
                    }
                    // TrimStart strips every leading '&' and ':' in any mix, not only the first
                    // two characters: "&:&:Sales" becomes "Sales" and then "_Sales".
                    if (newName.StartsWith("&:"))
                    {
                        newName = "_" + newName.TrimStart("&:".ToCharArray());
                    }
                }
                _type.LocalizedName = newName;
                _type.Update();
                // After Update, any messages queued on the object at the end of this parent chain
                // are shown; each link is dereferenced without a null check, so all of them must
                // exist.
                if (_type.Parent.ReportCatalog.Parent.Parent.Parent.Parent.MessageStack.Count > 0)
                {
                    ObjectProperties.ApplicationConnection.Parent.Messages.ShowStack();
                }
            }
        }

        /// <summary>
        /// Edits the report's plain description; read-only unless the cached permission contains
        /// the full Modify flag.
        /// </summary>
        private class DescriptionPropertyDescriptor : SimplePropertyDescriptor
        {
            IExcelReportTypeConverter _parent;
            private IExcelReport _type;

            public DescriptionPropertyDescriptor(IExcelReportTypeConverter _parent, IExcelReport _type)
              : base(typeof(IExcelReportPropertiesBase), TheResources.GetString("Name_Description"), typeof(string))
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
                get
                {
                    return TheResources.GetString("Category_General");
                }
            }

            public override bool IsReadOnly
            {
                get
                {
                    return (((int)_parent.CachedPermission & (int)AlnoLix.ObjectModel.ObjectPermissionAccess.Modify) != (int)AlnoLix.ObjectModel.ObjectPermissionAccess.Modify);
                }
            }

            public override object GetValue(object component)
            {
                return _type.Description;
            }

            public override void SetValue(object component, object value)
            {
                // A direct cast, so any non-string value throws InvalidCastException; null passes
                // through.
                _type.Description = (string)value;
                _type.Update();
            }

            public override object GetEditor(Type editorBaseType)
            {
                if (_type.ReportLocation == ReportLocation.AdHocLibrary)
                {
                    // Ad hoc library reports get an editor holding both the localized and the
                    // plain description.
                    VirtualString stringEditor = new VirtualString()
                    {
                        LocalizableValue = _type.LocalizedDescription,
                        SimpleValue = _type.Description
                    };
                    // When the editor asks for the localized value and the report has none, the
                    // description is assigned to itself so its setter runs again, and
                    // LocalizedDescription is read back afterwards. The handler uses this
                    // descriptor's report, not the converter's current one.
                    stringEditor.LocalizableValueNeeded += new EventHandler<EventArgs>(
                        delegate(object sender, EventArgs args)
                        {
                            if (_type.LocalizedDescription == null)
                            {
                                _type.Description = _type.Description;
                            }
                            stringEditor.LocalizableValue = _type.LocalizedDescription;
                        }
                    );
                    return new TextsEditor(ObjectProperties.ApplicationConnection, stringEditor, EditedStringProperty.Description);
                }
                else
                {
                    return base.GetEditor(editorBaseType);
                }
            }
        }
        /// <summary>
        /// Exposes the report's WritebackMode through AllowWriteback wrappers. Unlike the other
        /// descriptors, it does not consult CachedPermission for its read-only state.
        /// </summary>
        private class AllowWritebackPropertyDescriptor : SimplePropertyDescriptor
        {
            IExcelReportTypeConverter _parent;
            private IExcelReport _type;

            public AllowWritebackPropertyDescriptor(IExcelReportTypeConverter _parent, IExcelReport _type)
              : base(typeof(IExcelReportPropertiesBase), TheResources.GetString("Name_AllowWriteback"), typeof(WritebackMode))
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
                get
                {
                    return TheResources.GetString("Category_General");
                }
            }
            public override TypeConverter Converter
            {
                get
                {
                    // A new WritebackTypeConverter is created on every access of this property.
                    return new WritebackTypeConverter();
                }
            }
            public override object GetValue(object component)
            {
                // Returns the wrapper rather than the enum itself; SetValue expects the same
                // wrapper type back.
                return new AllowWriteback(_type.WritebackMode);
            }
            public override void SetValue(object component, object value)
            {
                // Casting object to AllowWriteback is a reference cast, not a user-defined
                // conversion, so value must already be an AllowWriteback; a string or boxed
                // WritebackMode throws InvalidCastException. The implicit conversion then unwraps
                // it to the enum.
                _type.WritebackMode = (AllowWriteback)value;
                _type.Update();
            }
        }
        /// <summary>
        /// Edits the report's unique name and declares IExcelAdhocReportPropertiesBase as its
        /// component type. Only ad hoc library reports can edit it, and it has no permission check.
        /// </summary>
        private class UniqueNamePropertyDescriptor : SimplePropertyDescriptor
        {
            IExcelReportTypeConverter _parent;
            private IExcelReport _type;

            public UniqueNamePropertyDescriptor(IExcelReportTypeConverter _parent, IExcelReport _type)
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
                get
                {
                    return TheResources.GetString("Category_General");
                }
            }

            public override bool IsReadOnly
            {
                get
                {
                    return (_type.ReportLocation != ReportLocation.AdHocLibrary);
                }
            }

            public override object GetValue(object component)
            {
                return _type.UniqueName;
            }

            public override void SetValue(object component, object value)
            {
                // Unlike the Name setter, this one cleans the text for every report location:
                // invalid file-name characters become '_' and a leading '&'/':' run becomes one
                // '_'.
                string newName = this.Converter.ConvertToString(value);
                if (string.IsNullOrEmpty(newName) || newName.Trim().Length == 0)
                {
                    return;
                }

                //check invalid folder name here
                char[] invalidChars = Path.GetInvalidFileNameChars();
                foreach (char invalidChar in invalidChars)
                {
                    if (newName.Contains(new char[] { invalidChar }))
                    {
                        newName = newName.Replace(invalidChar, '_');
                    }
                }
                if (newName.StartsWith("&:"))
                {
                    newName = "_" + newName.TrimStart("&:".ToCharArray());
                }
                _type.UniqueName = newName;
                _type.Update();
                if (_type.Parent.ReportCatalog.Parent.Parent.Parent.Parent.MessageStack.Count > 0)
                {
                    ObjectProperties.ApplicationConnection.Parent.Messages.ShowStack();
                }
            }

        }

        /// <summary>
        /// Shows the report's UniquePath; it is always read-only and SetValue ignores writes.
        /// </summary>
        private class FullPathPropertyDescriptor : SimplePropertyDescriptor
        {
            IExcelReportTypeConverter _parent;
            private IExcelReport _type;

            public FullPathPropertyDescriptor(IExcelReportTypeConverter _parent, IExcelReport _type)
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
                get
                {
                    return TheResources.GetString("Category_General");
                }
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
                return _type.UniquePath;
            }

            public override void SetValue(object component, object value)
            {
            }
        }
        #endregion
    }
}

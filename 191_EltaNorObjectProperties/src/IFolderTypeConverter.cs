/*
 * Supplies the property-grid view of a folder. On each GetProperties call, a type converter takes
 * the folder from the inspected IFolderPropertiesBase instance and builds four descriptors: name,
 * unique name, full path and description. Each descriptor reads and writes that folder directly
 * and calls Update after a write, and the name setters then show any queued messages. Every
 * descriptor is read-only for a folder without a parent, and Name and Description also require the
 * Modify permission, which is read through CachedPermission and cleared on each GetProperties
 * call. A custom built-in folder whose real folder is not built-in gets a TextsEditor for its name
 * and description.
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
    public class IFolderTypeConverter : TypeConverter
    {
        /// <summary>
        /// Replaced on every GetProperties call; descriptors already built keep the folder they
        /// were given.
        /// </summary>
        private IFolder _type;
        private object _cachedPermission;
        /// <summary>
        /// Reads the folder's permission once and reuses it for every IsReadOnly check. The field
        /// is boxed so that null can mean "not read yet". It is filled from whichever folder _type
        /// held at the first read after the latest GetProperties call.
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
            // Here the folder is assigned before the cache is cleared; because the permission is
            // read lazily on the next read-only check, that read still uses the new folder.
            _type = ((IFolderPropertiesBase)context.Instance).IFolder;
            _cachedPermission = null;

            // Four descriptors in fixed order (Name, UniqueName, FullPath, Description); the
            // ArrayList round trip keeps that order, and there is no writeback entry.
            PropertyDescriptor[] orderedProperties = new ArrayList(new PropertyDescriptor[] {
				new NamePropertyDescriptor(this, _type),
                new UniqueNamePropertyDescriptor(this,_type),
				new FullPathPropertyDescriptor(this,_type),
				new DescriptionPropertyDescriptor(this, _type),
			}).ToArray(typeof(PropertyDescriptor)) as PropertyDescriptor[];

            return new PropertyDescriptorCollection(orderedProperties);
        }

        #region Property Descriptors

        /// <summary>
        /// Edits the folder's localized name; read-only for parentless folders and for permissions
        /// missing any Modify bit.
        /// </summary>
        private class NamePropertyDescriptor : SimplePropertyDescriptor
        {
            IFolderTypeConverter _parent;
            private IFolder _type;

            public NamePropertyDescriptor(IFolderTypeConverter _parent, IFolder _type)
              : base(typeof(IFolderPropertiesBase), TheResources.GetString("Name_Name"), typeof(string))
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

            public override bool IsReadOnly
            {
                get
                {
                    // A folder with no parent is reported read-only before the permission is
                    // consulted, so its Permission is not read here.
                    if (_type.Parent == null)
                    {
                        return true;
                    }
                    return (((int)_parent.CachedPermission & (int)AlnoLix.ObjectModel.ObjectPermissionAccess.Modify) != (int)AlnoLix.ObjectModel.ObjectPermissionAccess.Modify);
                }
            }

            public override object GetValue(object component)
            {
                return _type.LocalizedName;
            }

            public override void SetValue(object component, object value)
            {
                // Empty or whitespace-only text is ignored: no rename, no Update and no message
                // display.
                string newName = this.Converter.ConvertToString(value);
                if (string.IsNullOrEmpty(newName) || newName.Trim().Length == 0)
                {
                    return;
                }

                //check invalid folder name here
                if (_type.FolderType != FolderTypeEnum.CustomBuiltIn)
                {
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
                }
                _type.LocalizedName = newName;
                _type.Update();
                // Messages queued on the object at the end of this parent chain are shown after
                // the update; each link is dereferenced without a check.
                if (_type.Parent.ReportCatalog.Parent.Parent.Parent.Parent.MessageStack.Count > 0)
                {
                    ObjectProperties.ApplicationConnection.Parent.Messages.ShowStack();
                }
            }

            public override object GetEditor(Type editorBaseType)
            {
                // The TextsEditor is used only when both conditions hold; other folder types, and
                // custom built-in folders whose real folder is built in, use the base editor. It
                // is seeded with Name, not the LocalizedName shown by GetValue.
                if (_type.FolderType == FolderTypeEnum.CustomBuiltIn && !_type.RealFolder.IsBuiltIn)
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
        }

        private class DescriptionPropertyDescriptor : SimplePropertyDescriptor
        {
            IFolderTypeConverter _parent;
            private IFolder _type;

            public DescriptionPropertyDescriptor(IFolderTypeConverter _parent, IFolder _type)
              : base(typeof(IFolderPropertiesBase), TheResources.GetString("Name_Description"), typeof(string))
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
                    // Short-circuit order matters: a parentless or hidden-captions folder is
                    // read-only without its permission being read; otherwise the full Modify flag
                    // is required.
                    return _type.Parent == null || _type.FolderType == FolderTypeEnum.HiddenCaptionsFolder ||
                        (((int)_parent.CachedPermission & (int)AlnoLix.ObjectModel.ObjectPermissionAccess.Modify) != (int)AlnoLix.ObjectModel.ObjectPermissionAccess.Modify);
                }
            }

            public override object GetValue(object component)
            {
                return _type.Description;
            }

            public override void SetValue(object component, object value)
            {
                // A direct cast, so a non-string value throws InvalidCastException; the folder is
                // updated immediately after.
                _type.Description = (string)value;
                _type.Update();
            }

            public override object GetEditor(Type editorBaseType)
            {
                if (_type.FolderType == FolderTypeEnum.CustomBuiltIn && !_type.RealFolder.IsBuiltIn)
                {
                    VirtualString staticString = new VirtualString()
                    {
                        LocalizableValue = _type.LocalizedDescription,
                        SimpleValue = _type.Description
                    };
                    // If the folder has no localized description yet, Description is reassigned to
                    // itself so its setter runs before LocalizedDescription is copied into the
                    // editor.
                    staticString.LocalizableValueNeeded += new EventHandler<EventArgs>(
                        delegate(object sender, EventArgs args)
                        {
                            if (_type.LocalizedDescription == null)
                            {
                                _type.Description = _type.Description;
                            }
                            staticString.LocalizableValue = _type.LocalizedDescription;
                        }
                    );
                    return new TextsEditor(ObjectProperties.ApplicationConnection, staticString, EditedStringProperty.Description);
                }
                else
                {
                    return base.GetEditor(editorBaseType);
                }
            }
        }

        /// <summary>
        /// Edits the folder's unique name. It needs only a parent to be editable; no permission
        /// check is made.
        /// </summary>
        private class UniqueNamePropertyDescriptor : SimplePropertyDescriptor
        {
            IFolderTypeConverter _parent;
            private IFolder _type;

            public UniqueNamePropertyDescriptor(IFolderTypeConverter _parent, IFolder _type)
              : base(typeof(IFolderPropertiesBase), TheResources.GetString("Name_UniqueName"), typeof(string))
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
                    if (_type.Parent == null)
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
                // Unlike the Name setter, cleanup runs for every folder type, custom built-in ones
                // included: invalid file-name characters become '_' and a leading '&'/':' run
                // becomes one '_'.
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
        /// Shows the folder's UniquePath; it is always read-only and writes are discarded.
        /// </summary>
        private class FullPathPropertyDescriptor : SimplePropertyDescriptor
        {
            IFolderTypeConverter _parent;
            private IFolder _type;

            public FullPathPropertyDescriptor(IFolderTypeConverter _parent, IFolder _type)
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

/*
 * Adapts an IFolder for a property pane: each public property carries a PropertyAttribute with
 * resource keys for its label, description and category, and reads from or writes to the wrapped
 * folder. Name and Description are exposed as VirtualString objects built in the constructor, and
 * their setters only persist the folder and notify through HandleModifiedProperty. UniqueName
 * writes directly to the folder, updates it and raises FireChanged with the new value. IsReadOnly
 * and IsEnabled tell the pane when editing is allowed.
 */
using System;
using System.ComponentModel;
using AlnoLix.ObjectModel;
using EltaNor.ObjectProperties.Common;
using EltaNor.ObjectProperties.Common.TypeConverters;
using EltaNor.ObjectModel.bridaLor;

// ReSharper disable CheckNamespace
namespace EltaNor.ObjectProperties.ReportCatalog
// ReSharper restore CheckNamespace
{
    public class Folder : PropertiesPaneItem, IChangeable, IPropertyStateResolver
    {
        private readonly IFolder _folder;
        private readonly VirtualString _description;
        private readonly VirtualString _name;

        public Folder(IFolder folder)
        {
            _folder = folder;

            // The name wrapper starts from the folder's Name; the description wrapper holds both
            // the plain and the localized description and may be empty.
            _name = new VirtualString() { LocalizableValue = _folder.Name };
            _description = new VirtualString() { ValueCanBeEmpty = true, LocalizableValue = _folder.LocalizedDescription, SimpleValue = _folder.Description };
            // When the description wrapper needs its localizable value, the handler reassigns the
            // folder's Description to itself if LocalizedDescription is null, and then copies
            // LocalizedDescription into the wrapper.
            _description.LocalizableValueNeeded +=
                (e, i) =>
                {
                    if (_folder.LocalizedDescription == null)
                        _folder.Description = _folder.Description;
                    _description.LocalizableValue = _folder.LocalizedDescription;
                };
        }

        public override string ObjectName
        {
            get { return _folder.LocalizedName; }
        }

        public override bool IsReadOnly
        {
            // Read-only unless the Modify permission bit is present and the folder is checked out
            // by the current user; lacking either one makes it read-only.
            get { return (_folder.Permission & ObjectPermissionAccess.Modify) != ObjectPermissionAccess.Modify || _folder.CheckStatus != CheckStatus.CheckedOutByMe; }
        }


        [Property(PropertyType = PropertiesTypes.Name, AskForEnabled = true, Category = "Category_General",
                  Name = "Name_Name", Description = "Description_Name", EditorType = EditorType.TextsEditor, EditedStringProperty = EditedStringProperty.Name)]
        public VirtualString Name
        {
            get { return _name; }
            // The assigned value is not stored; a non-null assignment only triggers Update and a
            // change notification, and null is ignored.
            set
            {
                if (value != null)
                {
                    HandleModifiedProperty("Name");
                }
            }
        }

        [Property(PropertyType = PropertiesTypes.Description, AskForEnabled = true, Category = "Category_General",
          Name = "Name_Description", Description = "Description_Description", EditorType = EditorType.TextsEditor, EditedStringProperty = EditedStringProperty.Description)]
        public VirtualString Description
        {
            get
            {
                // Loads the wrapper's localizable value on first read when the folder already has
                // a localized description.
                if (_description.LocalizableValue == null && _folder.LocalizedDescription != null)
                {
                    _description.EnsureLocalizableValue();
                }
                return _description;
            }
            set
            {
                if (value != null)
                {
                    HandleModifiedProperty("Description");
                }
            }
        }

        [Property(AskForEnabled = true, Category = "Category_General",
                  Name = "Name_UniqueName", Description = "Description_UniqueName")]
        public string UniqueName
        {
            get { return _folder.UniqueName; }
            set
            {
                // String.Compare is case-sensitive, so a change of letter case alone still counts;
                // an equal value skips Update and the notification.
                if (String.Compare(_folder.UniqueName, value) != 0)
                {
                    _folder.UniqueName = value;
                    _folder.Update();
                    FireChanged("UniqueName", value);
                }
            }
        }

        [Property(TypeConverter = typeof(EnumTypeConverter), Category = "Category_General",
          Name = "Name_FolderType", Description = "Description_FolderType")]
        public FolderType Type
        {
            get { return _folder.Type; }
        }

        [Property(Category = "Category_Advanced", Name = "Name_CheckedOutBy", Description = "Description_CheckedOutBy")]
        public string CheckedOutBy
        {
            get { return _folder.CheckedOutBy; }
        }

        [Property(Category = "Category_Advanced", Name = "Name_Id", Description = "Description_Id")]
        public Guid Id
        {
            get
            {
                return _folder.ID;
            }
        }

        [Property(Category = "Category_Advanced",
                  Name = "Name_IsRootFolder", Description = "Description_IsRootFolder")]
        public bool IsRootFolder
        {
            get
            {
                return _folder.IsRootFolder;
            }
        }

        [Property(Category = "Category_Advanced",
                  Name = "Name_IsBuiltIn", Description = "Description_IsBuiltIn")]
        public bool IsBuiltIn
        {
            get
            {
                return _folder.IsBuiltIn;
            }
        }

        [Property(Category = "Category_Advanced",
                  Name = "Name_Position", Description = "Description_Position")]
        public float Position
        {
            get { return _folder.Position; }
        }

        [Property(TypeConverter = typeof(EnumTypeConverter), Category = "Category_Advanced",
          Name = "Name_ContentState", Description = "Description_ContentState")]
        public QuateTo.ObjectModel.ContentObjectState ContentState
        {
            get { return _folder.ContentState; }
        }

        [Property(Category = "Category_Advanced", Name = "Name_ContentVersion", Description = "Descritpion_ContentVersion")]
        public string ContentVersion
        {
            get
            {
                // Without a package, the version shows as an empty string; ContentCaption below
                // follows the same rule.
                if (_folder.Package == null)
                {
                    return string.Empty;
                }
                else
                {
                    return _folder.Package.Version.ToString();
                }
            }
        }

        [Property(Category = "Category_Advanced", Name = "Name_ContentName", Description = "Descritpion_ContentCaption")]
        public string ContentCaption
        {
            get
            {
                if (_folder.Package == null)
                {
                    return string.Empty;
                }
                else
                {
                    return _folder.Package.Caption;
                }
            }
        }

        /// <summary>
        /// Name and Description, whose attributes set AskForEnabled, are editable only for folders
        /// that are not built in; every other property type reports enabled.
        /// </summary>
        public bool IsEnabled(PropertiesTypes propertyType)
        {
            switch (propertyType)
            {
                case PropertiesTypes.Name:
                case PropertiesTypes.Description:
                    return !_folder.IsBuiltIn;
                default:
                    return true;
            }
        }

        public bool IsVisible(PropertiesTypes propertyType)
        {
            // Every property is visible.
            return true;
        }

        /// <summary>
        /// Persists the folder first, then notifies listeners with the property name and an empty
        /// value.
        /// </summary>
        public override void HandleModifiedProperty(string property)
        {
            _folder.Update();
            FireChanged(property, string.Empty);
        }
    }
}

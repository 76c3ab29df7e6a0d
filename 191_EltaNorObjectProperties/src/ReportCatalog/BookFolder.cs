/*
 * Properties-pane item for a book folder in the report catalog. The folder's name and description
 * are held in VirtualString wrappers, and the members marked with Property attributes are what the
 * pane shows. The Name and Description setters never replace their wrappers; a non-null value only
 * triggers HandleModifiedProperty. That saves the folder with Update and reports the change
 * through FireChanged. The item is read-only unless the user has Modify permission and has the
 * folder checked out.
 */
using System;
using AlnoLix.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectProperties.Common;

namespace EltaNor.ObjectProperties.ReportCatalog
{
    /// <summary>
    /// Pane wrapper for a folder of books; each accepted edit is saved with Update and reported
    /// through FireChanged, as for the folders of reports.
    /// </summary>
    class BookFolder : PropertiesPaneItem, IChangeable
    {
        private readonly IBookFolder _folder;
        private readonly VirtualString _description;
        private readonly VirtualString _name;

        public BookFolder(IBookFolder folder)
        {
            _folder = folder;
            _name = new VirtualString { LocalizableValue = _folder.Name };
            // The description may be empty, and its wrapper holds both the localized and the
            // simple value of the folder.
            _description = new VirtualString { ValueCanBeEmpty = true, LocalizableValue = _folder.LocalizedDescription, SimpleValue = _folder.Description };
            // When the folder has no localized description yet, Description is assigned to itself
            // before LocalizedDescription is read again. The wrapper then takes whatever localized
            // value the folder holds after that assignment, which may still be null.
            _description.LocalizableValueNeeded += (e, i) =>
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
            // Both conditions must hold for editing. For example, a folder with Modify permission
            // that is checked out by someone else stays read-only.
            get { return (_folder.Permission & ObjectPermissionAccess.Modify) != ObjectPermissionAccess.Modify || _folder.CheckStatus != CheckStatus.CheckedOutByMe; }
        }

        [Property(Category = "Category_General", Name = "Name_Name",
            Description = "Description_Name", EditorType = EditorType.TextsEditor,
            EditedStringProperty = EditedStringProperty.Name)]
        public VirtualString Name
        {
            get { return _name; }
            set
            {
                // The incoming value is not stored; only a non-null value triggers the save, and a
                // null value is ignored.
                if (value != null)
                    HandleModifiedProperty("Name");
            }
        }

        [Property(Category = "Category_General", Name = "Name_Description",
            Description = "Description_Description", EditorType = EditorType.TextsEditor,
            EditedStringProperty = EditedStringProperty.Description)]
        public VirtualString Description
        {
            get
            {
                // The localizable value is only ensured when the folder has a localized
                // description that the wrapper has not loaded yet.
                if (_description.LocalizableValue == null && _folder.LocalizedDescription != null)
                    _description.EnsureLocalizableValue();
                return _description;
            }
            set
            {
                if (value != null)
                    HandleModifiedProperty("Description");
            }
        }

        [Property(Category = "Category_General", Name = "Name_UniqueName",
            Description = "Description_UniqueName")]
        public string UniqueName
        {
            get { return _folder.UniqueName; }
        }

        [Property(Category = "Category_Advanced", Name = "Name_CheckedOutBy",
            Description = "Description_CheckedOutBy")]
        public string CheckedOutBy
        {
            get { return _folder.CheckedOutBy; }
        }

        [Property(Category = "Category_Advanced", Name = "Name_Id",
            Description = "Description_Id")]
        public Guid Id
        {
            get { return _folder.ID; }
        }

        [Property(Category = "Category_Advanced", Name = "Name_IsRootFolder",
            Description = "Description_IsRootFolder")]
        public bool IsRootFolder
        {
            get { return _folder.IsRootFolder; }
        }

        [Property(Category = "Category_Advanced", Name = "Name_IsBuiltIn",
            Description = "Description_IsBuiltIn")]
        public bool IsBuiltIn
        {
            get { return _folder.IsBuiltIn; }
        }

        [Property(Category = "Category_Advanced", Name = "Name_Position",
            Description = "Description_Position")]
        public float Position
        {
            get { return _folder.Position; }
        }

        /// <summary>
        /// Every accepted edit saves the whole folder at once with Update, and only then raises
        /// FireChanged with the property name and an empty string.
        /// </summary>
        public override void HandleModifiedProperty(string property)
        {
            _folder.Update();
            FireChanged(property, string.Empty);
        }
    }
}

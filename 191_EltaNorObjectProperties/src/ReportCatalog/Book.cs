/*
 * Presents one report-catalog book in a properties pane: name and description are edited as
 * VirtualString values, several book fields are shown read-only, and UniqueName is edited
 * directly. Each edit that goes through HandleModifiedProperty or the UniqueName setter saves the
 * book with Update and then raises FireChanged.
 */
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectProperties.Common;
using System;

namespace EltaNor.ObjectProperties.ReportCatalog
{
    class Book : PropertiesPaneItem, IChangeable
    {
        private readonly IBook _book;
        private readonly VirtualString _description;
        private readonly VirtualString _name;

        public Book(IBook book)
        {
            _book = book;
            _name = new VirtualString { LocalizableValue = _book.Name };
            _description = new VirtualString
            {
                ValueCanBeEmpty = true,
                LocalizableValue = _book.LocalizedDescription,
                SimpleValue = _book.Description
            };
            // When the editor needs a localizable value and the book has no localized description
            // yet, the plain description is first written back to the book, then whatever
            // LocalizedDescription holds is taken.
            _description.LocalizableValueNeeded += (e, i) =>
            {
                if (_book.LocalizedDescription == null)
                {
                    _book.Description = _book.Description;
                }
                _description.LocalizableValue = _book.LocalizedDescription;
            };
        }

        [Property(Category = "Category_General", Name = "Name_Name",
            Description = "Description_Name", EditorType = EditorType.TextsEditor,
            EditedStringProperty = EditedStringProperty.Name)]
        public VirtualString Name
        {
            get
            {
                return _name;
            }
            // The assigned object is not stored; any non-null assignment saves the book and fires
            // a change with an empty value, and null does nothing.
            set
            {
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
                // The localizable value is filled here only when it is still missing while the
                // book already has a localized description.
                if (_description.LocalizableValue == null && _book.LocalizedDescription != null)
                    _description.EnsureLocalizableValue();
                return _description;
            }
            set
            {
                if (value != null)
                    HandleModifiedProperty("Description");
            }
        }

        public override string ObjectName
        {
            get { return _book.LocalizedName; }
        }

        public override bool IsReadOnly
        {
            get
            {
                // Read-only unless bit 1 of Permission is set and the book is Available; for
                // example Permission 2 gives 2 & 1 = 0, so it is read-only whatever the status.
                return ((int)_book.Permission & 1) != 1 || (_book.CheckStatus != AlnoLix.ObjectModel.CheckStatus.Available);
            }
        }

        [Property(Category = "Category_Advanced", Name = "Name_CheckedOutBy",
            Description = "Description_CheckedOutBy")]
        public string CheckedOutBy
        {
            get { return _book.CheckedOutBy; }
        }

        [Property(Category = "Category_Advanced", Name = "Name_Id",
            Description = "Description_Id")]
        public Guid Id
        {
            get { return _book.ID; }
        }

        [Property(Category = "Category_Advanced", Name = "Name_Position",
            Description = "Description_Position")]
        public float Position
        {
            get { return _book.Position; }
        }

        [Property(Category = "Category_General", Name = "Name_UniqueName",
            Description = "Description_UniqueName")]
        public string UniqueName
        {
            get { return _book.UniqueName; }
            set
            {
                // The comparison is case-sensitive, so a change of letter case alone still saves;
                // an equal value skips both Update and the notification.
                if (String.Compare(_book.UniqueName, value) != 0)
                {
                    _book.UniqueName = value;
                    _book.Update();
                    FireChanged("UniqueName", value);
                }
            }
        }

        public override void HandleModifiedProperty(string property)
        {
            _book.Update();
            FireChanged(property, string.Empty);
        }
    }
}

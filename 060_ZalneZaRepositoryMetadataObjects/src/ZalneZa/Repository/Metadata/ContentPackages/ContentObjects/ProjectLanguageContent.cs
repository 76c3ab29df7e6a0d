/*
 * Converts one project language to and from a ProjectLanguage element of a content package and
 * applies it to a project. One constructor copies a live language for export; the other reads the
 * element for import. In both, Name carries the language's culture, not a display name. On import,
 * FindObject and CreateNewObject find or add the target language under Parent by that culture.
 * ImportToObject then writes Value and the content properties through the nested adapter.
 */
using System.Linq;
using ZalneZa.Repository.Metadata.ContentPackages.ContentObjects;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Utils;

namespace ZalneZa.Repository.Metadata.ContentPackages.ContentObjects
{
    internal sealed class ProjectLanguageContent : ContentObjectBase<ProjectLanguage>
    {
        public string Value { get; private set; }
        public bool IsLoaded { get; private set; }
        public Project Parent { get; private set; }

        public override Common.Metadata.ObjectDescriptor ContentObjectType
        {
            get { return Common.Metadata.ObjectDescriptors.ProjectLanguage; }
        }

        public ProjectLanguageContent(ProjectLanguage language, ProjectContentPackage contentPackage)
            : base(contentPackage)
        {
            // Parent comes from the language itself, so FindObject and CreateNewObject search the
            // project the language belongs to.
            Parent = language.Project;
            Id = language.Id;
            Name = language.Culture;
            Value = language.Value;
            IsLoaded = true;
        }
        /// <summary>
        /// Reads the same attribute and element names that ExportToXml writes, so an exported
        /// element loads back with the same Id, culture and Value. Id and Value are read as
        /// required and Name through ReadNameAttribute.
        /// </summary>
        public ProjectLanguageContent(ProjectContentPackageLoader xmlLoader, Project project, ProjectContentPackage contentPackage)
            : base(contentPackage)
        {
            Parent = project;
            Name = xmlLoader.ReadNameAttribute("Name", ContentObjectType);
            Id = xmlLoader.ReadRequiredAttribute<ObjectId>("Id");
            Value = xmlLoader.ReadRequiredElement<string>("Value");

            IsLoaded = true;
        }

        protected override void ExportToXml(ProjectContentPackageBuilder xmlBuilder)
        {
            xmlBuilder.BeginElement("ProjectLanguage");
            xmlBuilder.AddAttribute("Id", Id);
            xmlBuilder.AddAttribute("Name", Name);
            xmlBuilder.AddElement("Value", Value);
            xmlBuilder.EndElement();
        }

        protected override void ImportToObject(IContentObject<ProjectLanguage> language)
        {
            // The language is checked out before Value changes. The adapter's Update saves only
            // when the object is checked out, new or inserted.
            Checkout(language.DataObject);

            language.DataObject.Value = Value;

            SetContentProperties(language, true);
            language.Update();
        }

        protected override IContentObject<Objects.ProjectLanguage> CreateNewObject()
        {
            var result = new ProjectLanguageContentObject(
                Parent.ProjectLanguages.Add(Name));
            return result;
        }
        
        protected override IContentObject<ProjectLanguage> FindObject(string name)
        {
            // The culture comparison is ordinal and case-sensitive, so "de-DE" does not match
            // "de-de". The first match wins, and null means no language with that culture exists
            // yet.
            var existingProjectLanguage = Parent.ProjectLanguages.FirstOrDefault(projectLanguage => projectLanguage.Culture == name);
            if (existingProjectLanguage == null)
            {
                return null;
            }

            return new ProjectLanguageContentObject(existingProjectLanguage);
        }

        /// <summary>
        /// Adapts a ProjectLanguage to the content-object interface by mapping Name to Culture and
        /// the content id, state and protection flag to the matching data properties.
        /// </summary>
        private class ProjectLanguageContentObject : ContentObjectDataBase<ProjectLanguage>, IContentObject<ProjectLanguage>
        {
            public ProjectLanguageContentObject(ProjectLanguage dataObject) : base(dataObject)
            {
            }

            public string Name
            {
                get { return DataObject.Culture; }
                set { DataObject.Culture = value; }
            }

            public ObjectId ContentId
            {
                get { return DataObject.ProjectContentID; }
                set { DataObject.ProjectContentID = value; }
            }

            public bool IsContentProtected
            {
                get { return DataObject.IsProjectContentProtected; }
                set { DataObject.IsProjectContentProtected = value; }
            }

            public ProjectContentState ContentState
            {
                get { return DataObject.ProjectContentState; }
                set { DataObject.ProjectContentState = value; }
            }

            /// <summary>
            /// Create returns false, while overwrite and skip return true for every language.
            /// </summary>
            public bool CheckCreatePermission()
            {
                return false;
            }

            public bool CheckOverwritePermission()
            {
                return true;
            }

            public bool CheckSkipPermission()
            {
                return true;
            }

            public override void Update()
            {
                if (DataObject.IsCheckedout || DataObject.IsNew || DataObject.IsInserted)
                {
                    DataObject.UpdateRecursive();
                }
            }

            public override void Commit()
            {
                if (DataObject.IsCheckedout || DataObject.IsNew || DataObject.IsInserted)
                {
                    DataObject.CheckinRecursive();
                }
            }

            public override void Rollback()
            {
                // The checkout is undone only while the data object is still valid.
                if (DataObject.IsValid)
                {
                    DataObject.UndoCheckoutRecursive();
                }
            }
        }
    }
}

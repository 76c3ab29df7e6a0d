using System;
using System.Linq;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Extenders;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects.Initializer {
    /// <summary>
    /// Base type for pluggable metadata object initializers which are used for various scenarios to populate project with data.
    /// </summary>
    /// <typeparam name="T">Specific metadata object type derived from base <see cref="DataObjectBase"/> type.</typeparam>
    public abstract class ObjectInitializer<T> : IObjectInitializer where T : DataObjectBase {
        /// <summary>
        /// Cached on first read of DefaultLanguage; later changes to the project's languages are
        /// not picked up.
        /// </summary>
        private ProjectLanguage _defaultLanguage;
        private T _baseObject;
        /// <summary>
        /// Records every object saved through CheckinObject, in save order.
        /// </summary>
        private readonly List<DataObjectBase> _initializedObjects = new List<DataObjectBase>();
        
        protected ObjectInitializer(T baseObject) {
            _baseObject = baseObject;
        }

        /// <summary>
        /// Gets a collection of newly created objects.
        /// </summary>
        public IEnumerable<DataObjectBase> InitializedObjects {
            get { return _initializedObjects; }
        }
        
        /// <summary>
        /// Gets a reference to base object that will be used as parent of newly created objects.
        /// </summary>
        protected T BaseObject {
            get { return _baseObject; }
        }

        /// <summary>
        /// Gets the project object from <see cref="BaseObject"/>.
        /// </summary>
        protected abstract Project Project { get; }

        /// <summary>
        /// Gets default application language which is primary language or <see cref="Project.DefaultLanguage"/> if project supports multilingual content.
        /// </summary>
        protected ProjectLanguage DefaultLanguage {
            get { return _defaultLanguage ?? (_defaultLanguage = CreateOrGetDefaultLanguage()); }
        }

        /// <summary>
        /// Gets current user identity.
        /// </summary>
        protected ZalneZa.Repository.Contracts.DataContracts.UserDescriptor CurrentUser {
            get {return Project.CurrentUser;}
        }

        /// <summary>
        /// Saves the object by checking in or updating it.
        /// </summary>
        /// <param name="dataObject">The object to be saved.</param>
        protected void CheckinObject(DataObjectBase dataObject) {
            // Once the base object is inserted, objects are saved by update instead of check-in.
            if (BaseObject.IsInserted) {
                dataObject.Update(true);
            } else {
                dataObject.Checkin(true);    
            }
            _initializedObjects.Add(dataObject);
        }

        /// <summary>
        /// Creates a new instance of <see cref="ProjectSharedString"/> type to be included in the project.
        /// </summary>
        /// <param name="name">The name of the shared string record.</param>
        /// <param name="type">Item type of the newly created shared string.</param>
        /// <param name="text">Text used to calculate unique name for the shared string object.</param>
        /// <returns>The unsaved <see cref="ProjectSharedString"/> object.</returns>
        protected ProjectSharedString CreateSharedString(string name, EProjectSharedStringType type, string text) {            

            ProjectSharedString sharedString;
            // The repository setting is changed temporarily and always restored in finally, even
            // if creation fails.
            var currentUniqueNameCreation = BaseObject.Repository.CreateUniqueNames;
            try {
                BaseObject.Repository.CreateUniqueNames = true;

                sharedString = Project.ProjectSharedStrings.Add(type.Id(), text, DefaultLanguage);
                sharedString.UName = name;
                sharedString.Name = name;
                // The shared string is saved before its values are added, so they can reference a
                // saved parent.
                UpdateExternalObject(Project, sharedString);

                // Guarantees a primary-language value even when the default language differs, for
                // example a project default of another culture.
                EnsurePrimaryLanguageValueExists(sharedString, text);

                // Every value of the string, including ones created by Add, is saved after the
                // primary value is ensured.
                foreach (var value in sharedString.ProjectSharedStringValues) {
                    UpdateExternalObject(sharedString, value);
                }
            } finally {
                BaseObject.Repository.CreateUniqueNames = currentUniqueNameCreation;
            }
            
            return sharedString;
        }

        /// <summary>
        /// Gets an existing primary <see cref="ProjectLanguage"/> from <see cref="Project"/> or creates one.
        /// </summary>
        /// <param name="setAsDefault">Specifies if the given primary language has to be set as the default language.</param>
        /// <returns>A <see cref="ProjectLanguage"/> which represents a primary language.</returns>
        protected ProjectLanguage CreateOrGetPrimaryLanguage(bool setAsDefault) {
            var primaryCulture = Languages.Primary;
            // Matches an existing language either by English name or by culture name, so either
            // form prevents a duplicate.
            var primaryLanguage = Project.ProjectLanguages.FirstOrDefault(
                                    lang => lang.Name == primaryCulture.EnglishName || lang.Culture == primaryCulture.Name);

            if (primaryLanguage == null) {
                primaryLanguage = Project.ProjectLanguages.Add(primaryCulture);
                // The default flag is set before the setting is saved; an existing language keeps
                // its current flag.
                primaryLanguage.ProjectLanguageSetting.IsDefault = setAsDefault;
                // The setting is saved before the language itself.
                UpdateExternalObject(Project, primaryLanguage.ProjectLanguageSetting);
                UpdateExternalObject(Project, primaryLanguage);
            }

            return primaryLanguage;
        }

        private ProjectLanguage CreateOrGetDefaultLanguage() {
            if (Project.HasSingleDefaultLanguage) {
                // Existing single default is reused; the primary language is never made default
                // here.
                return Project.DefaultLanguage; // if we set default language here, it might confuse the user, we should only initialize the default language when translations are exported to language files.
            }

            return CreateOrGetPrimaryLanguage(false);
        }

        private void EnsurePrimaryLanguageValueExists(ProjectSharedString sharedString, string text) {
            var primaryLanguage = CreateOrGetPrimaryLanguage(false);  // never set primary languager as default, because this might confuse the user.
            // Adds the primary value only when no value exists for that language, so repeated
            // calls do not duplicate it.
            if (sharedString.ProjectSharedStringValues.All(
                            value => value.ProjectLanguageID != primaryLanguage.Id)) {

                var stringValue = sharedString.ProjectSharedStringValues.Add();
                stringValue.ProjectLanguage = primaryLanguage;
                stringValue.Content = text;
            }
        }

        private void UpdateExternalObject(DataObjectBase parent, DataObjectBase externalObject) {
            // Objects under an inserted parent are updated; otherwise checked in.
            if (parent.IsInserted) {
                externalObject.Update(true);
                return;
            }
            externalObject.Checkin(true);
        }

        /// <summary>
        /// Generic data type used by initializers to maintain initializer item data.
        /// </summary>
        protected class InitializerData<TData> {
            public String UniqueName { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
            public TData Type { get; set; }
            public Int32 ChildOrder { get; set; }
        }

        public abstract void Initialize();
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Объект DashboardTheme.
    /// </summary>
    /// <remarks>Этот класс не должен создается напрямую. Только через IRepository.Factory.</remarks>
    public class DashboardTheme : DataObjectBase
    {
        /// <summary>
        /// Объектное описание класса DashboardTheme.
        /// </summary>
        public static readonly ObjectDescriptorClasses.DashboardTheme ObjectType = ObjectDescriptors.DashboardTheme;

        #region Constructors

        /// <summary>
        /// Use the repository factory; the constructor is not meant for direct calls.
        /// </summary>
        protected internal DashboardTheme()
        {
        }

        #endregion

        /// <summary>
        /// Значение свойства "mnemonic" используется в качестве идентификационного имени.
        /// </summary>
        public override string IdentificationName
        {
            get
            {
                // The Name property serves as the identification name.
                return GetValue<string>(ObjectType.Properties.Name);
            }
        }

        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }
        #region Internal
        /// <summary>
        /// Initial capacity of 10, with 1 for lazily loaded data.
        /// </summary>
        internal override int InitialCapacity
        {
            get
            {
                return 10;
            }
        }

        internal override int InitialLazyCapacity
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Names are made unique within the scope on creation.
        /// </summary>
        protected override bool MakeNameUnique
        {
            get { return true; }
        }
        #endregion

        #region Internal methods
        /// <summary>
        /// Dropping the raw data makes the next access reload it.
        /// </summary>
        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        /// <summary>
        /// The theme has no child collections to invalidate; History is built on each access and
        /// holds no cached state here.
        /// </summary>
        internal override void InvalidateCollections
            (bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        /// <summary>
        /// Помечает "невалидными" все "ленивые" параметры объекта, не содержащие измененных данных.
        /// В основном метод используется, чтобы освободить память, занятую "ленивыми" 
        /// неизмененными параметрами непосредственно дочерних (относительно данного) объектов.
        /// Вызов этого метода следует после обновления родительского объекта, который приводит
        /// к получению актуальных данных непосредственно дочерних (относительно данного) объектов,
        /// но не этого (который на момент обновления может не существовать).
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        /// <summary>
        /// A theme owns no child objects, so the notice is only unwrapped and nothing is added.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        /// <summary>
        /// Добавляет дочерний объект к коллекции объектов.
        /// </summary>
        /// <param name="dataObject">Добавляемый объект.</param>
        /// <param name="initializeCollection">True, если коллекция инициализируется выборкой из базы данных.</param>
        /// <returns>True, если объект был успешно добавлен в коллекцию.</returns>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            dataObject.GetObjectType();

            return false;
        }

        /// <summary>
        /// Only valid objects that are new or checked out are saved; anything else counts as
        /// success without a server call.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
                if (IsCheckedout || IsNew)
                    if (!UpdateData(throwException, immediateCheckin))
                        return false;

            return true;
        }

        /// <summary>
        /// A null parent is treated as a match. Otherwise the parent must be the catalog whose id
        /// is stored for this user.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null) return true;

            if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDDashboardCatalog))
                return true;



            return false;
        }

        /// <summary>
        /// Moves the theme under the catalog whose id is now stored, so the catalog must be set
        /// before this call.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDDashboardCatalog));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

        #endregion

        #region Child collections
        /// <summary>
        /// A collection of this history.
        /// </summary>
        public DashboardThemeHistories History
        {
            get
            {
                // A new history collection is created on every access, so callers should keep the
                // result instead of reading the property repeatedly.
                return Repository.Factory.CreateDashboardThemeHistories(Repository, this);
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Catalog.
        /// </summary>
        /// <value>
        /// The property is NOT nullable.
        /// </value>
        /// <remarks>
        /// Description: .
        /// </remarks>
        public ObjectId IDDashboardCatalog
        { 
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDDashboardCatalog);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDDashboardCatalog, value, "IDDashboardCatalog");
                SetValue<ObjectId>(ObjectType.Properties.IDDashboardCatalog, value);
                // The parent change is applied straight after storing the new catalog id, so the
                // object is moved at once.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Catalog object.
        /// </summary>
        /// <value>
        /// The property is NOT nullable. DashboardCatalog object expected.
        /// </value>
        /// <remarks>
        /// Description: .
        /// </remarks>
        [Browsable(false)]
        public DashboardCatalog DashboardCatalog
        { 
            get
            { 
                return Objects.DashboardCatalogs.GetOrSelect(Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDDashboardCatalog), true);
            }
        }

        /// <summary>
        /// Parent theme.
        /// </summary>
        /// <value>
        /// The property is nullable.
        /// </value>
        /// <remarks>
        /// Description: Parent theme (if not inherited - NULL).
        /// </remarks>
        public ObjectId DashboardParentThemeID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDDashboardParentTheme);
            }
            internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDDashboardParentTheme, value);
            }
        }

        /// <summary>
        /// Parent theme.
        /// </summary>
        /// <value>
        /// The property is nullable. DashboardTheme object expected.
        /// </value>
        /// <remarks>
        /// Description: Parent theme (if not inherited - NULL).
        /// </remarks>
        [Browsable(false)]
        public DashboardTheme DashboardParentTheme
        { 
            get
            { 
                // An empty parent id means the theme is not inherited; the lookup then returns
                // null.
                return Objects.DashboardThemes.GetOrSelect(Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDDashboardParentTheme), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDDashboardParentTheme, value, "DashboardParentTheme");
                // Assigning null clears the parent theme.
                var v = value != null ? value.Id : null;
                SetValue<ObjectId>(ObjectType.Properties.IDDashboardParentTheme, v);
            }
        }

        /// <summary>
        /// Name.
        /// </summary>
        /// <value>
        /// The property is NOT nullable.
        /// </value>
        /// <remarks>
        /// Description: .
        /// </remarks>
        public string Name
        { 
            get
            {
                return GetValue<string>(ObjectType.Properties.Name);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue<String>(ObjectType.Properties.Name, value);
            }
        }

        /// <summary>
        /// Localizable name.
        /// </summary>
        /// <value>
        /// The property is NOT nullable.
        /// </value>
        /// <remarks>
        /// Description: .
        /// </remarks>
        public ObjectId NameProjectSharedStringID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDNameProjectSharedString);
            }
            internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDNameProjectSharedString, value);
            }
        }

        /// <summary>
        /// Localizable name.
        /// </summary>
        /// <value>
        /// The property is NOT nullable. ProjectSharedString object expected.
        /// </value>
        /// <remarks>
        /// Description: .
        /// </remarks>
        [Browsable(false)]
        public ProjectSharedString NameProjectSharedString
        { 
            // The localizable name is required, so an empty id throws here instead of returning
            // null.
            get
            {
                var id = GetValue<ObjectId>(ObjectType.Properties.IDNameProjectSharedString);
                if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "NameProjectSharedString");
                
                return Objects.ProjectSharedStrings.GetOrSelect(Repository, id, true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDNameProjectSharedString, value, "NameProjectSharedString");
                // Null is not mapped to an empty id here, unlike the optional references; a null
                // value fails at value.Id unless validation rejects it first.
                SetValue<ObjectId>(ObjectType.Properties.IDNameProjectSharedString, value.Id);
            }
        }

        /// <summary>
        /// Note.
        /// </summary>
        /// <value>
        /// The property is nullable.
        /// </value>
        /// <remarks>
        /// Description: .
        /// </remarks>
        public ObjectId DescProjectSharedStringID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDDescProjectSharedString);
            }
            internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDDescProjectSharedString, value);
            }
        }

        /// <summary>
        /// Note.
        /// </summary>
        /// <value>
        /// The property is nullable. ProjectSharedString object expected.
        /// </value>
        /// <remarks>
        /// Description: .
        /// </remarks>
        [Browsable(false)]
        public ProjectSharedString DescProjectSharedString
        { 
            get
            { 
                return Objects.ProjectSharedStrings.GetOrSelect(Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDDescProjectSharedString), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDDescProjectSharedString, value, "DescProjectSharedString");
                var v = value != null ? value.Id : null;
                SetValue<ObjectId>(ObjectType.Properties.IDDescProjectSharedString, v);
            }
        }

        /// <summary>
        /// Configuration definition.
        /// </summary>
        /// <value>
        /// The property is NOT nullable.
        /// </value>
        /// <remarks>
        /// Description: .
        /// </remarks>
        public ObjectId XMLConfigurationDefinitionID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDXMLConfigurationDefinition);
            }
            internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDXMLConfigurationDefinition, value);
            }
        }

        /// <summary>
        /// Configuration definition.
        /// </summary>
        /// <value>
        /// The property is NOT nullable. XMLType object expected.
        /// </value>
        /// <remarks>
        /// Description: .
        /// </remarks>
        [Browsable(false)]
        public XMLType XMLConfigurationDefinition
        { 
            get
            { 
                return XMLTypes.GetOrSelect(Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDXMLConfigurationDefinition), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDXMLConfigurationDefinition, value, "XMLConfigurationDefinition");
                var v = value != null ? value.Id : null;
                SetValue<ObjectId>(ObjectType.Properties.IDXMLConfigurationDefinition, v);
            }
        }

        /// <summary>
        /// Объект хранения контента.
        /// </summary>
        /// <value>
        /// The property is nullable.
        /// </value>
        /// <remarks>
        /// Description: Объект хранения контента.
        /// </remarks>
        public ObjectId ProjectContentID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
            }
            internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, value);
            }
        }

        /// <summary>
        /// Объект хранения контента.
        /// </summary>
        /// <value>
        /// The property is nullable. ProjectContent object expected.
        /// </value>
        /// <remarks>
        /// Description: Объект хранения контента.
        /// </remarks>
        [Browsable(false)]
        public ProjectContent ProjectContent
        { 
            get
            { 
                return Objects.ProjectContents.GetOrSelect(Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                var v = value != null ? value.Id : null;
                SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, v);
            }
        }

        /// <summary>
        /// Состояние присоединяемого контента.
        /// </summary>
        /// <value>
        /// The property is NOT nullable.
        /// </value>
        /// <remarks>
        /// Description: .
        /// </remarks>
        public ProjectContentState ProjectContentState
        { 
            get
            {
                // Stored as an integer and cast back to the enum; values outside the enum pass
                // through unchanged.
                return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                SetValue<Int32>(ObjectType.Properties.ProjectContentState, (int)value);
            }
        }

        /// <summary>
        /// IsProjectContentProtected.
        /// </summary>
        /// <value>
        /// The property is NOT nullable.
        /// </value>
        /// <remarks>
        /// Description: Пометка того, что присоединенный контент, заблокирован от изменения.
        /// </remarks>
        public bool IsProjectContentProtected
        { 
            get
            {
                return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                SetValue<Boolean>(ObjectType.Properties.IsProjectContentProtected, value);
            }
        }

        /// <summary>
        /// Configuration.
        /// </summary>
        /// <value>
        /// The property is nullable.
        /// </value>
        /// <remarks>
        /// Description: .
        /// </remarks>
        public string XMLConfiguration
        { 
            get
            {
                return GetValue<string>(ObjectType.Properties.XMLConfiguration);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.XMLConfiguration, value, "XMLConfiguration");
                SetValue<String>(ObjectType.Properties.XMLConfiguration, value);
            }
        }
        #endregion

        #region Content object setting

        internal override ContentObjectSetting ContentSetting
        {
            get
            {
                // A new setting object is built on each read from the current content, state and
                // protection flag.
                return new ContentObjectSetting(ProjectContent, ProjectContentState,
                    IsProjectContentProtected);
            }
        }

        #endregion

        
        /// <summary>
        /// Defaults for a new theme: an empty name, content state 0 and unprotected content. The
        /// other columns stay as supplied.
        /// </summary>
        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
            data[ObjectType.Properties.Name.Index] = string.Empty;
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }


    }
}

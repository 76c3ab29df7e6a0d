using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Представляет прошлое значение объекта DashboardTheme.
    /// </summary>
    /// <remarks>Этот класс не должен создается напрямую. Только через IRepository.Factory.</remarks>
    public class DashboardThemeHistory: HistoryBase
    {
        /// <summary>
        /// History entries are read-only snapshots of a theme; they are created by the factory.
        /// </summary>
        internal DashboardThemeHistory(DataObjectBase parent): base(parent)
        {
        }

        #region Properties
        /// <summary>
        /// Catalog.
        /// Не может быть пустым.
        /// </summary>
        public ObjectId IDDashboardCatalog
        {
            get
            {
                // OnAccess runs before every read so the snapshot data is available before RawData
                // is read.
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardTheme.Properties.IDDashboardCatalog);
            }
        }

        /// <summary>
        /// Parent theme (if not inherited - NULL).
        /// Может быть пустым.
        /// </summary>
        public ObjectId IDDashboardParentTheme
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardTheme.Properties.IDDashboardParentTheme);
            }
        }

        /// <summary>
        /// Name.
        /// Не может быть пустым.
        /// </summary>
        public string Name
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.DashboardTheme.Properties.Name);
            }
        }

        /// <summary>
        /// Localizable name.
        /// Не может быть пустым.
        /// </summary>
        public ObjectId IDNameProjectSharedString
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardTheme.Properties.IDNameProjectSharedString);
            }
        }

        /// <summary>
        /// Note.
        /// Может быть пустым.
        /// </summary>
        public ObjectId IDDescProjectSharedString
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardTheme.Properties.IDDescProjectSharedString);
            }
        }

        /// <summary>
        /// Configuration definition.
        /// Не может быть пустым.
        /// </summary>
        public ObjectId IDXMLConfigurationDefinition
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardTheme.Properties.IDXMLConfigurationDefinition);
            }
        }

        /// <summary>
        /// Объект хранения контента.
        /// Может быть пустым.
        /// </summary>
        public ObjectId IDProjectContent
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardTheme.Properties.IDProjectContent);
            }
        }

        /// <summary>
        /// Состояние присоединяемого контента.
        /// Не может быть пустым.
        /// </summary>
        public int ProjectContentState
        {
            get
            {
                OnAccess();
                // Returned as the raw integer, not the ProjectContentState enum that
                // DashboardTheme exposes.
                return RawData.GetValue<int>(ObjectDescriptors.DashboardTheme.Properties.ProjectContentState);
            }
        }

        /// <summary>
        /// Пометка того, что присоединенный контент, заблокирован от изменения.
        /// Не может быть пустым.
        /// </summary>
        public bool IsProjectContentProtected
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(ObjectDescriptors.DashboardTheme.Properties.IsProjectContentProtected);
            }
        }

        /// <summary>
        /// Configuration.
        /// Может быть пустым.
        /// </summary>
        public string XMLConfiguration
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.DashboardTheme.Properties.XMLConfiguration);
            }
        }
        #endregion
    }
}

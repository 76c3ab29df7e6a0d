/*
 * Wraps a data object and answers content-package questions from a snapshot of its ContentSetting
 * taken at construction. When the object has no setting, the answers are false, null or Unknown.
 * Recheck refreshes the object and takes a new snapshot, while the permission check reads the
 * object's metadata directly.
 */
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.ContentPackages
{
    public class ContentObjectConfiguration
    {
        private DataObjectBase _dataObject;
        /// <summary>
        /// Snapshot of dataObject.ContentSetting that may be null; only Recheck replaces it, so
        /// later changes on the object stay unseen until Recheck is called.
        /// </summary>
        private ContentObjectSetting _contentSettings;

        public ContentObjectConfiguration(DataObjectBase dataObject)
        {
            _dataObject = dataObject;
            _contentSettings = dataObject.ContentSetting;
        }

        public bool IsPartOfContent
        {
            get
            {
                if (_contentSettings == null)
                {
                    return false;
                }
                return _contentSettings.ProjectContent != null;
            }
        }

        public bool HasContentProtection
        {
            get
            {
                if (_contentSettings == null)
                {
                    return false;
                }
                return _contentSettings.IsProtected;
            }
        }

        public bool HasTotalControl
        {
            // Not based on the snapshot, so this reflects the metadata's current answer without
            // needing Recheck.
            get { return _dataObject.Metadata.HasPermission(PermissionID.RepositoryPermission.TotalControl); }
        }

        public ProjectContent ProjectContent
        {
            get
            {
                if (_contentSettings == null)
                {
                    return null;
                }
                return _contentSettings.ProjectContent;
            }
        }

        public ProjectContentState ProjectContentState
        {
            get
            {
                if (_contentSettings == null)
                {
                    return ProjectContentState.Unknown;
                }
                return _contentSettings.ProjectContentState;
            }
        }

        public void Recheck()
        {
            _dataObject.Refresh();
            _contentSettings = _dataObject.ContentSetting;
        }
    }
}

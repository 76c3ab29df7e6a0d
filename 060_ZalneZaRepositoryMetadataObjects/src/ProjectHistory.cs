namespace ZalneZa.Repository.Metadata.Objects {
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Metadata.Objects.View;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Common.Validation;
    using ZalneZa.Common;
    using System.Security.Cryptography;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// History class for object type Project.
    /// </summary>
    /// <remarks>
    /// This class is generated from the repository
    /// </remarks>
    public class ProjectHistory : HistoryBase {
    
    	/// <summary>
    	/// Built only from inside this assembly, normally through the history collection, which
    	/// hands in the object whose history is read.
    	/// </summary>
    	internal ProjectHistory(DataObjectBase parent)
            : base(parent) {}

        /// <summary>
        /// Gets the value of the Name property associated with the current history item.
        /// </summary>
        public string Name {
            get {
                // Every getter calls OnAccess before reading RawData, so that any work HistoryBase
                // does on access happens before the value is read.
                OnAccess();
                // The value is read by the Project descriptor's Name property, not by position, so
                // reordering the properties here has no effect.
                return RawData.GetValue<string>(ObjectDescriptors.Project.Properties.Name);
            }
        }

        /// <summary>
        /// Gets the value of the Description property associated with the current history item.
        /// </summary>
        public string Description {
            get {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.Project.Properties.Description);
            }
        }

        /// <summary>
        /// Gets the value of the UpgradeVersion property associated with the current history item.
        /// </summary>
        public int UpgradeVersion {
            get {
                OnAccess();
                // GetValue<int> returns a value type, so a stored value must convert to int; a
                // history row is typed, not a nullable view.
                return RawData.GetValue<int>(ObjectDescriptors.Project.Properties.UpgradeVersion);
            }
        }

        /// <summary>
        /// Gets the value of the ProjectStatusTypeID property associated with the current history item.
        /// </summary>
        public ObjectId IDProjectStatusType {
            get {
                OnAccess();
                // The property name differs from the descriptor comment (ProjectStatusTypeID); the
                // code reads IDProjectStatusType.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.Project.Properties.IDProjectStatusType);
            }
        }
    }
}

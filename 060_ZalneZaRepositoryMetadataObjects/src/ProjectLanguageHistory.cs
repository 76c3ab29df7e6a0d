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
    /// History class for object type ProjectLanguage.
    /// </summary>
    /// <remarks>
    /// This class is generated from the repository
    /// </remarks>
    public class ProjectLanguageHistory : HistoryBase {
    
    	/// <summary>
    	/// Built only from inside this assembly; the parent is the ProjectLanguage record whose
    	/// past states are exposed.
    	/// </summary>
    	internal ProjectLanguageHistory(DataObjectBase parent)
            : base(parent) {}

        /// <summary>
        /// Gets the value of the Name property associated with the current history item.
        /// </summary>
        public string Name {
            get {
                // OnAccess runs before each read, matching every other getter in this class; keep
                // that order when adding properties.
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ProjectLanguage.Properties.Name);
            }
        }

        /// <summary>
        /// Gets the value of the Description property associated with the current history item.
        /// </summary>
        public string Description {
            get {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ProjectLanguage.Properties.Description);
            }
        }

        /// <summary>
        /// Gets the value of the IDProject property associated with the current history item.
        /// </summary>
        public ObjectId IDProject {
            get {
                OnAccess();
                // IDProject links this language row to its project; it is read as an ObjectId, so
                // any null handling is left to ObjectId and GetValue.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectLanguage.Properties.IDProject);
            }
        }

        /// <summary>
        /// Gets the value of the Culture property associated with the current history item.
        /// </summary>
        public string Culture {
            get {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ProjectLanguage.Properties.Culture);
            }
        }

        /// <summary>
        /// Gets the value of the Value property associated with the current history item.
        /// </summary>
        public string Value {
            get {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ProjectLanguage.Properties.Value);
            }
        }

        /// <summary>
        /// Gets the value of the IDProjectLanguageSetting property associated with the current history item.
        /// </summary>
        public ObjectId IDProjectLanguageSetting {
            get {
                OnAccess();
                // All descriptors read here come from ObjectDescriptors.ProjectLanguage; using
                // another type's descriptor would read the wrong slot.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectLanguage.Properties.IDProjectLanguageSetting);
            }
        }

        /// <summary>
        /// Gets the value of the ProjectContentState property associated with the current history item.
        /// </summary>
        public int ProjectContentState {
            get {
                OnAccess();
                // ProjectContentState is a plain int here, with no mapping to named states in this
                // class.
                return RawData.GetValue<int>(ObjectDescriptors.ProjectLanguage.Properties.ProjectContentState);
            }
        }

        /// <summary>
        /// Gets the value of the IDProjectContent property associated with the current history item.
        /// </summary>
        public ObjectId IDProjectContent {
            get {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectLanguage.Properties.IDProjectContent);
            }
        }

        /// <summary>
        /// Gets the value of the IsProjectContentProtected property associated with the current history item.
        /// </summary>
        public bool IsProjectContentProtected {
            get {
                OnAccess();
                // IsProjectContentProtected reads a bool value type, so the stored value must
                // convert to bool.
                return RawData.GetValue<bool>(ObjectDescriptors.ProjectLanguage.Properties.IsProjectContentProtected);
            }
        }
    }
}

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
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// History class for object type ProjectList.
    /// </summary>
    /// <remarks>
    /// This class is generated from the repository
    /// </remarks>
    public class ProjectListHistory : HistoryBase {
    
    	/// <summary>
    	/// Built only from inside this assembly; the parent is the ProjectList record whose history
    	/// is read.
    	/// </summary>
    	internal ProjectListHistory(DataObjectBase parent)
            : base(parent) {}

        /// <summary>
        /// Gets the value of the ProjectListTypeID property associated with the current history item.
        /// </summary>
        public ObjectId IDProjectListType {
            // The property name differs from the descriptor comment (ProjectListTypeID); the code
            // reads IDProjectListType.
            get {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectList.Properties.IDProjectListType);
            }
        }

        /// <summary>
        /// Gets the value of the Name property associated with the current history item.
        /// </summary>
        public string Name {
            get {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ProjectList.Properties.Name);
            }
        }

        /// <summary>
        /// Gets the value of the Description property associated with the current history item.
        /// </summary>
        public string Description {
            get {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ProjectList.Properties.Description);
            }
        }

        /// <summary>
        /// Gets the value of the IsGlobal property associated with the current history item.
        /// </summary>
        public bool IsGlobal {
            get {
                OnAccess();
                // IsGlobal reads a bool value type from the history row.
                return RawData.GetValue<bool>(ObjectDescriptors.ProjectList.Properties.IsGlobal);
            }
        }

        /// <summary>
        /// Gets the value of the IDProject property associated with the current history item.
        /// </summary>
        public ObjectId IDProject {
            get {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectList.Properties.IDProject);
            }
        }

        /// <summary>
        /// Gets the value of the IDXMLDefinition property associated with the current history item.
        /// </summary>
        public ObjectId IDXMLDefinition {
            get {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectList.Properties.IDXMLDefinition);
            }
        }

        /// <summary>
        /// Gets the value of the OwnerID property associated with the current history item.
        /// </summary>
        public string OwnerID {
            // OwnerID is a string here, while ProjectLists.GetObjectsWithOwnerID takes an ObjectId
            // and filters by its text form.
            get {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ProjectList.Properties.OwnerID);
            }
        }

        /// <summary>
        /// Gets the value of the IDXMLObjectDefinition property associated with the current history item.
        /// </summary>
        public ObjectId IDXMLObjectDefinition {
            get {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectList.Properties.IDXMLObjectDefinition);
            }
        }

        /// <summary>
        /// Gets the value of the OldName property associated with the current history item.
        /// </summary>
        public string OldName {
            get {
                OnAccess();
                // OldName is returned as stored, with no fallback to Name.
                return RawData.GetValue<string>(ObjectDescriptors.ProjectList.Properties.OldName);
            }
        }

        /// <summary>
        /// Gets the value of the IDStringHierarchy property associated with the current history item.
        /// </summary>
        public ObjectId IDStringHierarchy {
            get {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectList.Properties.IDStringHierarchy);
            }
        }

        /// <summary>
        /// Gets the value of the IDProjectContent property associated with the current history item.
        /// </summary>
        public ObjectId IDProjectContent {
            get {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectList.Properties.IDProjectContent);
            }
        }

        /// <summary>
        /// Gets the value of the ProjectContentState property associated with the current history item.
        /// </summary>
        public int ProjectContentState {
            get {
                OnAccess();
                return RawData.GetValue<int>(ObjectDescriptors.ProjectList.Properties.ProjectContentState);
            }
        }

        /// <summary>
        /// Gets the value of the IsProjectContentProtected property associated with the current history item.
        /// </summary>
        public bool IsProjectContentProtected {
            get {
                OnAccess();
                return RawData.GetValue<bool>(ObjectDescriptors.ProjectList.Properties.IsProjectContentProtected);
            }
        }

        /// <summary>
        /// Gets the value of the Stream property associated with the current history item.
        /// </summary>
        public byte[] Stream {
            get {
                OnAccess();
                // Stream returns the byte array given back by GetValue; whether it is a copy is up
                // to RawData.
                return RawData.GetValue<byte[]>(ObjectDescriptors.ProjectList.Properties.Stream);
            }
        }

        /// <summary>
        /// Gets the value of the XML property associated with the current history item.
        /// </summary>
        public string XML {
            get {
                OnAccess();
                // XML and XMLObjectRef are plain strings; they are not parsed here.
                return RawData.GetValue<string>(ObjectDescriptors.ProjectList.Properties.XML);
            }
        }

        /// <summary>
        /// Gets the value of the XMLObjectRef property associated with the current history item.
        /// </summary>
        public string XMLObjectRef {
            get {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ProjectList.Properties.XMLObjectRef);
            }
        }
    }
}

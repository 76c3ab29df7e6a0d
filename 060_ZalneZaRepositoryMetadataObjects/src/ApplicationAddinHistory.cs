namespace ZalneZa.Repository.Metadata.Objects {
    using ZalneZa.Common;
    using ZalneZa.Repository.Common.Metadata;

    /// <summary>
    /// Application Analytics history of ApplicationAddin instance.
    /// </summary>
    public class ApplicationAddinHistory : HistoryBase {
        /// <summary>
        /// Initializes a new instance of the ZalneZa.Repository.Metadata.Objects.ApplicationAddinHistory class.
        /// </summary>
        internal ApplicationAddinHistory(DataObjectBase parent) : base(parent) {
        }

        /// <summary>
        /// Gets IDProject of this ApplicationAddin version.
        /// </summary>
        public ObjectId IDProject {
            get {
                // Each property read triggers the history row load on first access, so
                // constructing the object never touches the store.
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationAddin.Properties.IDProject);
            }
        }

        /// <summary>
        /// Gets Name of this ApplicationAddin version.
        /// </summary>
        public string Name {
            get {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationAddin.Properties.Name);
            }
        }

        /// <summary>
        /// Gets RuntimeVersion of this ApplicationAddin version.
        /// </summary>
        public int RuntimeVersion {
            get {
                OnAccess();
                return RawData.GetValue<int>(ObjectDescriptors.ApplicationAddin.Properties.RuntimeVersion);
            }
        }

        /// <summary>
        /// Gets MetadataXml of this ApplicationAddin version.
        /// </summary>
        public string MetadataXml {
            get {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationAddin.Properties.MetadataXml);
            }
        }

        /// <summary>
        /// Gets Hash of this ApplicationAddin version.
        /// </summary>
        public string Hash {
            get {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationAddin.Properties.Hash);
            }
        }

        /// <summary>
        /// Gets IDProjectContent of this ApplicationAddin version.
        /// </summary>
        public ObjectId IDProjectContent {
            get {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationAddin.Properties.IDProjectContent);
            }
        }

        /// <summary>
        /// Gets ProjectContentState of this ApplicationAddin version.
        /// </summary>
        public int ProjectContentState {
            get {
                OnAccess();
                return RawData.GetValue<int>(ObjectDescriptors.ApplicationAddin.Properties.ProjectContentState);
            }
        }

        /// <summary>
        /// Gets IsProjectContentProtected of this ApplicationAddin version.
        /// </summary>
        public bool IsProjectContentProtected {
            get {
                OnAccess();
                return RawData.GetValue<bool>(ObjectDescriptors.ApplicationAddin.Properties.IsProjectContentProtected);
            }
        }

        /// <summary>
        /// Gets Package of this ApplicationAddin version.
        /// </summary>
        public byte[] Package {
            get {
                OnAccess();
                // The byte array comes straight from the raw history data; whether callers get a
                // shared array or a copy depends on GetValue.
                return RawData.GetValue<byte[]>(ObjectDescriptors.ApplicationAddin.Properties.Package);
            }
        }
    }
}

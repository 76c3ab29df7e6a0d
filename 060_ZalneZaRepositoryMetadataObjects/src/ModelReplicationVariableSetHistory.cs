/*
 * Exposes one history entry of a ModelReplicationVariableSet as five read-only getters, each
 * calling OnAccess and then reading one value from RawData through a private descriptor. These
 * descriptors repeat the name, index, flag and length of the public ones on
 * ModelReplicationVariableSet (Name at index 1 through IDModel at 5), so a change on either side
 * should be made on both. With no setters, values come only from data the base class holds.
 * ModelReplicationVariableSetHistories obtains instances through the repository factory in
 * CreateHistory.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Provides history functionality for ModelReplicationVariableSet objects
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class ModelReplicationVariableSetHistory : HistoryBase
    {
        #region Constructors

        /// <summary>
        /// The parent is the object whose history this entry describes; it is handed to HistoryBase
        /// unchanged.
        /// </summary>
        internal ModelReplicationVariableSetHistory(DataObjectBase parent) : base(parent)
        { }
        #endregion

        #region Attributes
        #region Property Name
        /// <summary>
        /// PropertyDescriptor for properties
        /// </summary>
        private static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 50);
        /// <summary>
        /// Value of Name
        /// </summary>
        public string Name
        {
            get
            {
                // OnAccess runs before every RawData read in this class, and any new getter should
                // keep that order.
                OnAccess();
                return RawData.GetValue<string>(NameProperty);
            }
        }
        #endregion
        #region Property Description
        /// <summary>
        /// PropertyDescriptor for properties
        /// </summary>
        private static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);
        /// <summary>
        /// Value of Description
        /// </summary>
        public string Description
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(DescriptionProperty);
            }
        }
        #endregion
        #region Property UseExternalFile
        /// <summary>
        /// PropertyDescriptor for properties
        /// </summary>
        private static readonly PropertyDescriptor UseExternalFileProperty = new PropertyDescriptor("UseExternalFile", 3, false, 0);
        /// <summary>
        /// Value of UseExternalFile
        /// </summary>
        public bool UseExternalFile
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(UseExternalFileProperty);
            }
        }
        #endregion
        #region Property ExternalFilename
        /// <summary>
        /// PropertyDescriptor for properties
        /// </summary>
        private static readonly PropertyDescriptor ExternalFilenameProperty = new PropertyDescriptor("ExternalFilename", 4, true, 255);
        /// <summary>
        /// Value of ExternalFilename
        /// </summary>
        public string ExternalFilename
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ExternalFilenameProperty);
            }
        }
        #endregion
        #region Property IDModel
        /// <summary>
        /// PropertyDescriptor for properties
        /// </summary>
        private static readonly PropertyDescriptor IDModelProperty = new PropertyDescriptor("IDModel", 5, false, 0);
        /// <summary>
        /// Value of IDModel
        /// </summary>
        public ObjectId IDModel
        {
            get
            {
                OnAccess();
                // Only the raw ObjectId is returned; unlike ModelReplicationVariableSet, this
                // class has no Model property that resolves it, so callers must look the model up
                // themselves, for example through Models.GetOrSelect.
                return RawData.GetValue<ObjectId>(IDModelProperty);
            }
        }
        #endregion
        #endregion
    }
}

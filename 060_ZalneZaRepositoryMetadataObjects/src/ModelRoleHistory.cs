#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Repository.Common;

    /// <summary>
    /// A read-only snapshot of an earlier version of a role. The descriptor layout mirrors
    /// ModelRole.
    /// </summary>
    public class ModelRoleHistory : HistoryBase
    {
        #region Folio Definition
        /// <summary>
        /// The indexes 1 to 7 must match those in ModelRole, because history rows share the same
        /// layout.
        /// </summary>
        private static readonly PropertyDescriptor IDProjectOrModelProperty = new PropertyDescriptor("IDProjectOrModel", 1, false, 0);
        private static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);
        private static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);
        private static readonly PropertyDescriptor ChildOrderProperty = new PropertyDescriptor("ChildOrder", 4, true, 0);
        private static readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 5, true, 0);
        private static readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 6, false, 0);
        private static readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 7, false, 0);
        #endregion

        internal ModelRoleHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        #region Properties

        /// <summary>
        /// Gets the IDProjectOrModel
        /// </summary>
        /// <value>
        /// Specified in : 
        /// The value of this property uniquely identifies the owner of this ModelRole.
        /// </value>
        public ObjectId IDProjectOrModel
        {
            get
            {
                // OnAccess is called before every read so that the history row has been fetched.
                OnAccess();
                return RawData.GetValue<ObjectId>(IDProjectOrModelProperty);
            }
        }
        /// <summary>
        /// Gets the Name
        /// </summary>
        /// <value>
        /// Specified in : 
        /// The property value represents the function name of the ModelRole (and uniquely identifies it when combined with its ModelRole ID).
        /// </value>
        public string Name
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(NameProperty);
            }
        }
        /// <summary>
        /// Gets the Description
        /// </summary>
        /// <value>
        /// Specified in : 
        /// The value of this property is used to describe the ModelRole.
        /// </value>
        public string Description
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(DescriptionProperty);
            }
        }
        /// <summary>
        /// Gets the ChildOrder
        /// </summary>
        /// <value>
        /// Specified in : 
        /// The value of this property is used to sort the ModelRoles.
        /// </value>
        public double? ChildOrder
        {
            get
            {
                OnAccess();
                return RawData.GetValue<double?>(ChildOrderProperty);
            }
        }
        /// <summary>
        /// Gets the IDProjectContent
        /// </summary>
        /// <value>
        /// Specified in : 
        /// Contains, if null, the Project Content (Delivery Unit) data.
        /// If Info ID of Project Content is empty, the object is created in the specified Project.
        /// </value>
        public ObjectId IDProjectContent
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(IDProjectContentProperty);
            }
        }
        /// <summary>
        /// Gets the ProjectContentState
        /// </summary>
        /// <value>
        /// Specified in : 
        /// Contains, in the case of using Project Content, the ProjectContentState of the object contained in it.
        /// </value>
        public int ProjectContentState
        {
            get
            {
                OnAccess();
                // The state is returned as a raw int, not as the ProjectContentState enum used on
                // the live role.
                return RawData.GetValue<int>(ProjectContentStateProperty);
            }
        }
        /// <summary>
        /// Gets the IsProjectContentProtected
        /// </summary>
        /// <value>
        /// Specified in : 
        /// Contains, in the case of using Project Content, the IsProjectContentProtected of the object contained in it.
        /// </value>
        public bool IsProjectContentProtected
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(IsProjectContentProtectedProperty);
            }
        }
        #endregion
    }
}

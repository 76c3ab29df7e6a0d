using System.Security.Principal;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// This class represents a collection of history records of ORM object ProjectTaskUser.
    /// </summary>
    public class ProjectTaskUserHistories
        : HistoryCollectionBase<ProjectTaskUserHistory>
    {
        #region Constructors
        /// <inheritdoc />
        protected override ProjectTaskUserHistory CreateHistory()
        {
            return Repository.Factory.CreateProjectTaskUserHistory(Repository, Parent);
        }
        #endregion Constructors
    }

    /// <summary>
    /// This class represents the history record of an ORM object ProjectTaskUser.
    /// </summary>
    public class ProjectTaskUserHistory
        : HistoryBase
    {
        #region Constructors

        #region Internal constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectTaskUserHistory"/> class.
        /// </summary>
        /// <param name="parent">The parent/owner of this object (which can eventually be null).</param>
        internal ProjectTaskUserHistory(DataObjectBase parent)
            : base(parent)
		{ }

        #endregion Internal constructors

        #endregion Constructors

        #region Properties
	
		#region Public properties

        /// <summary>
        /// Gets the Unique user identifier of ProjectTask.
        /// </summary>
        public ObjectId IDProjectTask
        {
            get { OnAccess(); 
				// The task id as recorded in this history entry.
				return RawData.GetValue<ObjectId>(IDProjectTaskProperty); 
            }
        }

        /// <summary>
        /// Gets the Unique user identifier of AuthorizationObject.
        /// </summary>
        public ObjectId IDAuthorizationObject
        {
            get { OnAccess(); 
				// OnAccess loads the record before the raw read.
				return RawData.GetValue<ObjectId>(IDAuthorizationObjectProperty); 
            }
        }

		#endregion Public properties
	
		#region Properties metadata

        #region Property IDProjectTaskProperty

        /// <summary>
        /// Unique user identifier of ProjectTask
        /// </summary>
        private static readonly PropertyDescriptor IDProjectTaskProperty =
            new PropertyDescriptor("IDProjectTask", 1, false, 0);

        #endregion Property IDProjectTaskProperty

        #region Property IDAuthorizationObjectProperty

        /// <summary>
        /// Unique user identifier of AuthorizationObject
        /// </summary>
        private static readonly PropertyDescriptor IDAuthorizationObjectProperty =
            new PropertyDescriptor("IDAuthorizationObject", 2, false, 0);

        #endregion Property IDAuthorizationObjectProperty

        #endregion Properties metadata

        #endregion Properties		
	}

}

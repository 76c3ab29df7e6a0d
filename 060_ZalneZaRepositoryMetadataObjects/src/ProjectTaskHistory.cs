using System;
using System.Security.Principal;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// This class represents a collection of history records of ORM object ProjectTask.
    /// </summary>
    public class ProjectTaskHistories
        : HistoryCollectionBase<ProjectTaskHistory>
    {
        #region Constructors

        /// <inheritdoc />
        protected override ProjectTaskHistory CreateHistory()
        {
            // The history record is tied to the same parent object as its collection.
            return Repository.Factory.CreateProjectTaskHistory(Repository, Parent);
        }
        #endregion Constructors
    }

    /// <summary>
    /// This class represents the history record of an ORM object ProjectTask.
    /// </summary>
    public class ProjectTaskHistory
        : HistoryBase
    {
        #region Constructors

        #region Internal constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectTaskHistory"/> class.
        /// </summary>
        /// <param name="parent">The parent/owner of this object (which can eventually be null).</param>
        internal ProjectTaskHistory(DataObjectBase parent)
            : base(parent)
		{ }

        #endregion Internal constructors

        #endregion Constructors

        #region Properties
	
		#region Public properties

        /// <summary>
        /// Gets the Name.
        /// </summary>
        public string Name
        {
            // OnAccess runs before every read so the record is loaded before raw data is used.
            get { OnAccess(); 
				return RawData.GetValue<string>(NameProperty); 
            }
        }

        /// <summary>
        /// Gets the Description.
        /// </summary>
        public string Description
        {
            get { OnAccess(); 
				return RawData.GetValue<string>(DescriptionProperty); 
            }
        }

        /// <summary>
        /// Gets the Unique identifier of the Project.
        /// </summary>
        public ObjectId IDProject
        {
            get { OnAccess(); 
				// The project id as it was in this history record, which may differ from the live
				// task.
				return RawData.GetValue<ObjectId>(IDProjectProperty);
            }
        }

        /// <summary>
        /// Gets the First run of task.
        /// </summary>
        public DateTime Starttime
        {
            get { OnAccess(); 
				return RawData.GetValue<DateTime>(StarttimeProperty); 
            }
        }

        /// <summary>
        /// Gets the After n days.
        /// </summary>
        public int? Periodical
        {
            get { OnAccess(); 
				return RawData.GetValue<int?>(PeriodicalProperty); 
            }
        }

        /// <summary>
        /// Gets the On weekdays.
        /// </summary>
        public string DayOfWeek
        {
            get { OnAccess(); 
				return RawData.GetValue<string>(DayOfWeekProperty); 
            }
        }

        /// <summary>
        /// Gets XML definition of tasks. Unique identifier of individual package in XMLTypes.
        /// </summary>
        public ObjectId IDXMLDefinition
        {
            get { OnAccess(); 
				// Here the XML column has index 8, while the live task declares it at index 16;
				// each class reads by its own descriptor.
				return RawData.GetValue<ObjectId>(IDXMLDefinitionProperty); 
            }
        }

		/// <summary>
		/// Gets the XML.
		/// </summary>
		public string XML
		{
			get { OnAccess(); 
				// Can hold up to 1073741823 characters, per its descriptor.
				return RawData.GetValue<string>(XMLProperty); 
            }
		}

		#endregion Public properties
	
		#region Properties metadata

        #region Property NameProperty

        /// <summary>
        /// Name
        /// </summary>
        private static readonly PropertyDescriptor NameProperty =
            new PropertyDescriptor("Name", 1, false, 50);

        #endregion Property NameProperty

        #region Property DescriptionProperty

        /// <summary>
        /// Rozpis
        /// </summary>
        private static readonly PropertyDescriptor DescriptionProperty =
            new PropertyDescriptor("Description", 2, true, 200);

        #endregion Property DescriptionProperty

        #region Property IDProjectProperty

        /// <summary>
        /// Unique identifier of Project
        /// </summary>
        private static readonly PropertyDescriptor IDProjectProperty =
            new PropertyDescriptor("IDProject", 3, false, 0);

        #endregion Property IDProjectProperty

        #region Property StarttimeProperty

        /// <summary>
        /// Date of first run of task.
        /// </summary>
        private static readonly PropertyDescriptor StarttimeProperty =
            new PropertyDescriptor("Starttime", 4, false, 0);

        #endregion Property StarttimeProperty

        #region Property PeriodicalProperty

        /// <summary>
        /// After n days.
        /// </summary>
        private static readonly PropertyDescriptor PeriodicalProperty =
            new PropertyDescriptor("Periodical", 5, true, 0);

        #endregion Property PeriodicalProperty

        #region Property DayOfWeekProperty

        /// <summary>
        /// On weekdays in week - list of numbers starts from Sunday.
        /// </summary>
        private static readonly PropertyDescriptor DayOfWeekProperty =
            new PropertyDescriptor("DayOfWeek", 6, true, 8);

        #endregion Property DayOfWeekProperty

		#region Property XMLDefinitionIDProperty

		/// <summary>
		/// XML definition or tasks id.
		/// </summary>
		private static readonly PropertyDescriptor IDXMLDefinitionProperty =
			new PropertyDescriptor("IDXMLDefinition", 7, true, 0);

		#endregion Property XMLDefinitionProperty

        #region Property XMLProperty

        /// <summary>
        /// XML
        /// </summary>
        private static readonly PropertyDescriptor XMLProperty =
            new PropertyDescriptor("XML", 8, true, 1073741823);

        #endregion Property XMLProperty

        #endregion Properties metadata

        #endregion Properties		
	}

}

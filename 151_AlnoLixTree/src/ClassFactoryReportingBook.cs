using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Data;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using AlnoLix.Tools;
using ServerAPI = AlnoLix.ServerAPI;


namespace AlnoLix.Tree
// GENERATOR VERSION: 10.0.0.45
{
	#region ---------------------- History Object ----------------------
	/// <summary>
	/// History object class for ReportingBookUserSettingHistory.
	/// </summary>
	public class ReportingBookUserSettingHistory : HistoryBase
	{
		/// <summary>
		/// The row's primary key. It is filled only by RefreshMember, and every getter below loads
		/// the row first, so callers never see the default Guid of an unloaded object.
		/// </summary>
		private Guid m_ID;

		private Guid m_IDFolderReport;

		private Guid m_IDAuthorizationUser;

		private Guid m_IDSetting;

		private string m_Value = null;
		
		/// <summary>
		/// History rows are read-only snapshots. They take only a parent and no ReadOnly flag, and
		/// no setter is offered.
		/// </summary>
		internal ReportingBookUserSettingHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		/// <summary>
		/// Copies one history row into the fields. Columns allowed to be NULL are checked for
		/// DBNull before conversion. ID, IDFolderReport and IDSetting are converted directly, so
		/// the row must carry a value in each of them.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDFolderReport = DWConvertion.ToGuid(dr["IDFolderReport"]);
			// A NULL user becomes Guid.Empty, so callers must treat Guid.Empty as "no user" and
			// not as a real key.
			if(! (dr["IDAuthorizationUser"] is System.DBNull))
			{
				m_IDAuthorizationUser = DWConvertion.ToGuid(dr["IDAuthorizationUser"]);
			}
			else
			{
				m_IDAuthorizationUser = Guid.Empty;
			}
			m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
			// A NULL value stays null rather than becoming an empty string, so callers can tell a
			// missing value from an empty one.
			if(! (dr["Value"] is System.DBNull))
			{
				m_Value = (string)dr["Value"];
			}
			else
			{
				m_Value = null;
			}
			
		}

		public Guid ID 
		{
			get
			{
				// Each getter loads the whole row the first time any member is read. After that,
				// Loaded keeps later reads from going back to the database.
				if(!this.Loaded)
				{
					GetMembers();
				}
				return m_ID;
			}
		}


		public Guid IDFolderReport 
		{
			get
			{
				if(!this.Loaded)
				{
					GetMembers();
				}
				return m_IDFolderReport;
			}
		}


		public Guid IDAuthorizationUser 
		{
			get
			{
				if(!this.Loaded)
				{
					GetMembers();
				}
				return m_IDAuthorizationUser;
			}
		}


		public Guid IDSetting 
		{
			get
			{
				if(!this.Loaded)
				{
					GetMembers();
				}
				return m_IDSetting;
			}
		}


		public string Value 
		{
			get
			{
				if(!this.Loaded)
				{
					GetMembers();
				}
				return m_Value;
			}
		}
	}
	#endregion //History object class ReportingBookUserSettingHistory


	#region ---------------------- History Object ----------------------
	/// <summary>
	/// History object class for ReportingBookFolderHistory.
	/// </summary>
	public class ReportingBookFolderHistory : HistoryBase
	{
		/// <summary>
		/// The fields follow the same load rule as above. The history object is filled only through
		/// RefreshMember, which is reached via GetMembers.
		/// </summary>
		private Guid m_ID;

		private Guid m_IDReportingParentBookFolder;

		private Guid m_IDReporting;

		private Guid m_IDProjectNameSharedString;

		private string m_Description = null;

		private double m_ChildOrder;

		private Guid m_IDReportingBookFolderType;

		private string m_Name = null;

		private Guid m_IDProjectDescSharedString;
		
		internal ReportingBookFolderHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		/// <summary>
		/// Only some columns are nullable. ID, IDReporting, ChildOrder and
		/// IDReportingBookFolderType are converted without a DBNull check, so a NULL in any of them
		/// fails the load.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			// A folder with no parent gets Guid.Empty, which marks it as a top-level folder in the
			// book's tree.
			if(! (dr["IDReportingParentBookFolder"] is System.DBNull))
			{
				m_IDReportingParentBookFolder = DWConvertion.ToGuid(dr["IDReportingParentBookFolder"]);
			}
			else
			{
				m_IDReportingParentBookFolder = Guid.Empty;
			}
			m_IDReporting = DWConvertion.ToGuid(dr["IDReporting"]);
			// Both shared-string links map NULL to Guid.Empty. Description and Name map NULL to
			// null, so each kind of field has its own "absent" value.
			if(! (dr["IDProjectNameSharedString"] is System.DBNull))
			{
				m_IDProjectNameSharedString = DWConvertion.ToGuid(dr["IDProjectNameSharedString"]);
			}
			else
			{
				m_IDProjectNameSharedString = Guid.Empty;
			}
			if(! (dr["Description"] is System.DBNull))
			{
				m_Description = (string)dr["Description"];
			}
			else
			{
				m_Description = null;
			}
			m_ChildOrder = Convert.ToDouble(dr["ChildOrder"]);
			m_IDReportingBookFolderType = DWConvertion.ToGuid(dr["IDReportingBookFolderType"]);
			if(! (dr["Name"] is System.DBNull))
			{
				m_Name = (string)dr["Name"];
			}
			else
			{
				m_Name = null;
			}
			if(! (dr["IDProjectDescSharedString"] is System.DBNull))
			{
				m_IDProjectDescSharedString = DWConvertion.ToGuid(dr["IDProjectDescSharedString"]);
			}
			else
			{
				m_IDProjectDescSharedString = Guid.Empty;
			}
			
		}

		public Guid ID 
		{
			get
			{
				if(!this.Loaded)
				{
					GetMembers();
				}
				return m_ID;
			}
		}


		public Guid IDReportingParentBookFolder 
		{
			get
			{
				if(!this.Loaded)
				{
					GetMembers();
				}
				return m_IDReportingParentBookFolder;
			}
		}


		public Guid IDReporting 
		{
			get
			{
				if(!this.Loaded)
				{
					GetMembers();
				}
				return m_IDReporting;
			}
		}


		public Guid IDProjectNameSharedString 
		{
			get
			{
				if(!this.Loaded)
				{
					GetMembers();
				}
				return m_IDProjectNameSharedString;
			}
		}


		public string Description 
		{
			get
			{
				if(!this.Loaded)
				{
					GetMembers();
				}
				return m_Description;
			}
		}


		public double ChildOrder 
		{
			get
			{
				if(!this.Loaded)
				{
					GetMembers();
				}
				return m_ChildOrder;
			}
		}


		public Guid IDReportingBookFolderType 
		{
			get
			{
				if(!this.Loaded)
				{
					GetMembers();
				}
				return m_IDReportingBookFolderType;
			}
		}


		public string Name 
		{
			get
			{
				if(!this.Loaded)
				{
					GetMembers();
				}
				return m_Name;
			}
		}


		public Guid IDProjectDescSharedString 
		{
			get
			{
				if(!this.Loaded)
				{
					GetMembers();
				}
				return m_IDProjectDescSharedString;
			}
		}
	}
	#endregion //History object class ReportingBookFolderHistory


	#region --------------------- ClassFactoryReportingBook ------------------------
	/// <summary>
	/// Contains all Create-methods for all classes in the package ReportingBook.
	/// </summary>
	public class ClassFactoryReportingBook
	{
		// The constructor for ClassFactoryReportingBook.
		protected internal ClassFactoryReportingBook() { }

		/// <summary>
		/// Method to create the class ReportingBook.
		/// </summary>
		/// <param name="Parent">The parent of the new object.</param>
		/// <param name="idIDReportingBookType">The primary key for parent objet collection ReportingBookTypes.</param>
		/// <param name="ReadOnly">True, if the created object should be read-only.</param>
		/// <returns>The newly created object.</returns>
		protected internal virtual ReportingBook CreateReportingBook(DataCollectionBase Parent, Guid idIDReportingBookType, bool ReadOnly)
		{
			// The base factory builds the object from Parent and ReadOnly alone. The type key is
			// part of the signature so that an override can choose a subclass by type.
			return new ReportingBook(Parent, ReadOnly);
		}

		/// <summary>
		/// Method to create the class ReportingBooks.
		/// </summary>
		/// <param name="Parent">The parent of the new object.</param>
		/// <param name="ReadOnly">True, if the created object should be read-only.</param>
		/// <returns>The newly created object.</returns>
		protected internal virtual ReportingBooks CreateReportingBooks(DataObjectBase Parent, bool ReadOnly)
		{
			return new ReportingBooks(Parent, ReadOnly);
		}

		/// <summary>
		/// Method to create the class ReportingBookHistory.
		/// </summary>
		/// <param name="Parent">The parent-object.</param>
		protected internal virtual ReportingBookHistory CreateReportingBookHistory(DataObjectBase Parent)
		{
			// The history parent is a DataObjectBase, meaning the object whose history is listed,
			// not a collection.
			return new ReportingBookHistory(Parent);
		}

		/// <summary>
		/// Method to create the collection class ReportingBookHistories.
		/// </summary>
		protected internal virtual ReportingBookHistories CreateReportingBookHistories()
		{
			// The collections are created empty and without a parent. The caller fills and
			// attaches them.
			return new ReportingBookHistories();
		}

		/// <summary>
		/// Method to create the class ReportingBookFolder.
		/// </summary>
		/// <param name="Parent">The parent of the new object.</param>
		/// <param name="idIDReportingBookFolderType">The primary key for parent objet collection ReportingBookFolderTypes.</param>
		/// <param name="ReadOnly">True, if the created object should be read-only.</param>
		/// <returns>The newly created object.</returns>
		protected internal virtual ReportingBookFolder CreateReportingBookFolder(DataCollectionBase Parent, Guid idIDReportingBookFolderType, bool ReadOnly)
		{
			// Here too, the folder type key is passed through only for the benefit of overrides.
			return new ReportingBookFolder(Parent, ReadOnly);
		}

		/// <summary>
		/// Method to create the class ReportingBookFolders.
		/// </summary>
		/// <param name="Parent">The parent of the new object.</param>
		/// <param name="ReadOnly">True, if the created object should be read-only.</param>
		/// <returns>The newly created object.</returns>
		protected internal virtual ReportingBookFolders CreateReportingBookFolders(DataObjectBase Parent, bool ReadOnly)
		{
			return new ReportingBookFolders(Parent, ReadOnly);
		}

		/// <summary>
		/// Method to create the class ReportingBookFolderHistory.
		/// </summary>
		/// <param name="Parent">The parent-object.</param>
		protected internal virtual ReportingBookFolderHistory CreateReportingBookFolderHistory(DataObjectBase Parent)
		{
			return new ReportingBookFolderHistory(Parent);
		}

		/// <summary>
		/// Method to create the collection class ReportingBookFolderHistories.
		/// </summary>
		protected internal virtual ReportingBookFolderHistories CreateReportingBookFolderHistories()
		{
			return new ReportingBookFolderHistories();
		}

		/// <summary>
		/// Method to create the class ReportingBookReport.
		/// </summary>
		/// <param name="Parent">The parent of the new object.</param>
		/// <param name="idIDReportingBookReportType">The primary key for parent objet collection ReportingBookReportTypes.</param>
		/// <param name="ReadOnly">True, if the created object should be read-only.</param>
		/// <returns>The newly created object.</returns>
		protected internal virtual ReportingBookReport CreateReportingBookReport(DataCollectionBase Parent, Guid idIDReportingBookReportType, bool ReadOnly)
		{
			// Only book, folder and report creation receive a type key. The other Create methods
			// take Parent and ReadOnly only.
			return new ReportingBookReport(Parent, ReadOnly);
		}

		/// <summary>
		/// Method to create the class ReportingBookReports.
		/// </summary>
		/// <param name="Parent">The parent of the new object.</param>
		/// <param name="ReadOnly">True, if the created object should be read-only.</param>
		/// <returns>The newly created object.</returns>
		protected internal virtual ReportingBookReports CreateReportingBookReports(DataObjectBase Parent, bool ReadOnly)
		{
			return new ReportingBookReports(Parent, ReadOnly);
		}

		/// <summary>
		/// Method to create the class ReportingBookReportHistory.
		/// </summary>
		/// <param name="Parent">The parent-object.</param>
		protected internal virtual ReportingBookReportHistory CreateReportingBookReportHistory(DataObjectBase Parent)
		{
			return new ReportingBookReportHistory(Parent);
		}

		/// <summary>
		/// Method to create the collection class ReportingBookReportHistories.
		/// </summary>
		protected internal virtual ReportingBookReportHistories CreateReportingBookReportHistories()
		{
			return new ReportingBookReportHistories();
		}

		/// <summary>
		/// Method to create the class ReportingBookReportAction.
		/// </summary>
		/// <param name="Parent">The parent of the new object.</param>
		/// <param name="ReadOnly">True, if the created object should be read-only.</param>
		/// <returns>The newly created object.</returns>
		protected internal virtual ReportingBookReportAction CreateReportingBookReportAction(DataCollectionBase Parent, bool ReadOnly)
		{
			// All Create methods are virtual so that a derived factory can return derived classes.
			// Callers should create objects through the factory rather than with new.
			return new ReportingBookReportAction(Parent, ReadOnly);
		}

		/// <summary>
		/// Method to create the class ReportingBookReportActions.
		/// </summary>
		/// <param name="Parent">The parent of the new object.</param>
		/// <param name="ReadOnly">True, if the created object should be read-only.</param>
		/// <returns>The newly created object.</returns>
		protected internal virtual ReportingBookReportActions CreateReportingBookReportActions(DataObjectBase Parent, bool ReadOnly)
		{
			return new ReportingBookReportActions(Parent, ReadOnly);
		}

		/// <summary>
		/// Method to create the class ReportingBookReportActionHistory.
		/// </summary>
		/// <param name="Parent">The parent-object.</param>
		protected internal virtual ReportingBookReportActionHistory CreateReportingBookReportActionHistory(DataObjectBase Parent)
		{
			return new ReportingBookReportActionHistory(Parent);
		}

		/// <summary>
		/// Method to create the collection class ReportingBookReportActionHistories.
		/// </summary>
		protected internal virtual ReportingBookReportActionHistories CreateReportingBookReportActionHistories()
		{
			return new ReportingBookReportActionHistories();
		}

		/// <summary>
		/// Method to create the class ReportingBookReportType.
		/// </summary>
		/// <param name="Parent">The parent of the new object.</param>
		/// <param name="ReadOnly">True, if the created object should be read-only.</param>
		/// <returns>The newly created object.</returns>
		protected internal virtual ReportingBookReportType CreateReportingBookReportType(DataCollectionBase Parent, bool ReadOnly)
		{
			return new ReportingBookReportType(Parent, ReadOnly);
		}

		/// <summary>
		/// Method to create the class ReportingBookReportTypes.
		/// </summary>
		/// <param name="Parent">The parent of the new object.</param>
		/// <param name="ReadOnly">True, if the created object should be read-only.</param>
		/// <returns>The newly created object.</returns>
		protected internal virtual ReportingBookReportTypes CreateReportingBookReportTypes(DataObjectBase Parent, bool ReadOnly)
		{
			return new ReportingBookReportTypes(Parent, ReadOnly);
		}

		/// <summary>
		/// Method to create the class ReportingBookType.
		/// </summary>
		/// <param name="Parent">The parent of the new object.</param>
		/// <param name="ReadOnly">True, if the created object should be read-only.</param>
		/// <returns>The newly created object.</returns>
		protected internal virtual ReportingBookType CreateReportingBookType(DataCollectionBase Parent, bool ReadOnly)
		{
			return new ReportingBookType(Parent, ReadOnly);
		}

		/// <summary>
		/// Method to create the class ReportingBookTypes.
		/// </summary>
		/// <param name="Parent">The parent of the new object.</param>
		/// <param name="ReadOnly">True, if the created object should be read-only.</param>
		/// <returns>The newly created object.</returns>
		protected internal virtual ReportingBookTypes CreateReportingBookTypes(DataObjectBase Parent, bool ReadOnly)
		{
			return new ReportingBookTypes(Parent, ReadOnly);
		}

		/// <summary>
		/// Method to create the class ReportingSchedule.
		/// </summary>
		/// <param name="Parent">The parent of the new object.</param>
		/// <param name="ReadOnly">True, if the created object should be read-only.</param>
		/// <returns>The newly created object.</returns>
		protected internal virtual ReportingSchedule CreateReportingSchedule(DataCollectionBase Parent, bool ReadOnly)
		{
			return new ReportingSchedule(Parent, ReadOnly);
		}

		/// <summary>
		/// Method to create the class ReportingSchedules.
		/// </summary>
		/// <param name="Parent">The parent of the new object.</param>
		/// <param name="ReadOnly">True, if the created object should be read-only.</param>
		/// <returns>The newly created object.</returns>
		protected internal virtual ReportingSchedules CreateReportingSchedules(DataObjectBase Parent, bool ReadOnly)
		{
			return new ReportingSchedules(Parent, ReadOnly);
		}

		/// <summary>
		/// Method to create the class ReportingScheduleHistory.
		/// </summary>
		/// <param name="Parent">The parent-object.</param>
		protected internal virtual ReportingScheduleHistory CreateReportingScheduleHistory(DataObjectBase Parent)
		{
			return new ReportingScheduleHistory(Parent);
		}

		/// <summary>
		/// Method to create the collection class ReportingScheduleHistories.
		/// </summary>
		protected internal virtual ReportingScheduleHistories CreateReportingScheduleHistories()
		{
			return new ReportingScheduleHistories();
		}

		/// <summary>
		/// Method to create the class ReportingScheduleActivity.
		/// </summary>
		/// <param name="Parent">The parent of the new object.</param>
		/// <param name="ReadOnly">True, if the created object should be read-only.</param>
		/// <returns>The newly created object.</returns>
		protected internal virtual ReportingScheduleActivity CreateReportingScheduleActivity(DataCollectionBase Parent, bool ReadOnly)
		{
			return new ReportingScheduleActivity(Parent, ReadOnly);
		}

		/// <summary>
		/// Method to create the class ReportingScheduleActivitys.
		/// </summary>
		/// <param name="Parent">The parent of the new object.</param>
		/// <param name="ReadOnly">True, if the created object should be read-only.</param>
		/// <returns>The newly created object.</returns>
		protected internal virtual ReportingScheduleActivitys CreateReportingScheduleActivitys(DataObjectBase Parent, bool ReadOnly)
		{
			return new ReportingScheduleActivitys(Parent, ReadOnly);
		}

		/// <summary>
		/// Method to create the class ReportingScheduleActivityHistory.
		/// </summary>
		/// <param name="Parent">The parent-object.</param>
		protected internal virtual ReportingScheduleActivityHistory CreateReportingScheduleActivityHistory(DataObjectBase Parent)
		{
			return new ReportingScheduleActivityHistory(Parent);
		}

		/// <summary>
		/// Method to create the collection class ReportingScheduleActivityHistories.
		/// </summary>
		protected internal virtual ReportingScheduleActivityHistories CreateReportingScheduleActivityHistories()
		{
			return new ReportingScheduleActivityHistories();
		}

		/// <summary>
		/// Method to create the class ReportingScheduleDeliveryType.
		/// </summary>
		/// <param name="Parent">The parent of the new object.</param>
		/// <param name="ReadOnly">True, if the created object should be read-only.</param>
		/// <returns>The newly created object.</returns>
		protected internal virtual ReportingScheduleDeliveryType CreateReportingScheduleDeliveryType(DataCollectionBase Parent, bool ReadOnly)
		{
			return new ReportingScheduleDeliveryType(Parent, ReadOnly);
		}

		/// <summary>
		/// Method to create the class ReportingScheduleDeliveryTypes.
		/// </summary>
		/// <param name="Parent">The parent of the new object.</param>
		/// <param name="ReadOnly">True, if the created object should be read-only.</param>
		/// <returns>The newly created object.</returns>
		protected internal virtual ReportingScheduleDeliveryTypes CreateReportingScheduleDeliveryTypes(DataObjectBase Parent, bool ReadOnly)
		{
			return new ReportingScheduleDeliveryTypes(Parent, ReadOnly);
		}

		/// <summary>
		/// Method to create the class ReportingScheduleFormatType.
		/// </summary>
		/// <param name="Parent">The parent of the new object.</param>
		/// <param name="ReadOnly">True, if the created object should be read-only.</param>
		/// <returns>The newly created object.</returns>
		protected internal virtual ReportingScheduleFormatType CreateReportingScheduleFormatType(DataCollectionBase Parent, bool ReadOnly)
		{
			return new ReportingScheduleFormatType(Parent, ReadOnly);
		}

		/// <summary>
		/// Method to create the class ReportingScheduleFormatTypes.
		/// </summary>
		/// <param name="Parent">The parent of the new object.</param>
		/// <param name="ReadOnly">True, if the created object should be read-only.</param>
		/// <returns>The newly created object.</returns>
		protected internal virtual ReportingScheduleFormatTypes CreateReportingScheduleFormatTypes(DataObjectBase Parent, bool ReadOnly)
		{
			return new ReportingScheduleFormatTypes(Parent, ReadOnly);
		}

		/// <summary>
		/// Method to create the class ReportingScheduleResultType.
		/// </summary>
		/// <param name="Parent">The parent of the new object.</param>
		/// <param name="ReadOnly">True, if the created object should be read-only.</param>
		/// <returns>The newly created object.</returns>
		protected internal virtual ReportingScheduleResultType CreateReportingScheduleResultType(DataCollectionBase Parent, bool ReadOnly)
		{
			return new ReportingScheduleResultType(Parent, ReadOnly);
		}

		/// <summary>
		/// Method to create the class ReportingScheduleResultTypes.
		/// </summary>
		/// <param name="Parent">The parent of the new object.</param>
		/// <param name="ReadOnly">True, if the created object should be read-only.</param>
		/// <returns>The newly created object.</returns>
		protected internal virtual ReportingScheduleResultTypes CreateReportingScheduleResultTypes(DataObjectBase Parent, bool ReadOnly)
		{
			return new ReportingScheduleResultTypes(Parent, ReadOnly);
		}
	}
	#endregion
}

	using System;
	using System.Data;
	using AlnoLix.Tools;

	#region Ancestor Info
	// ---------<ancestor>---------
	// ---AlnoLix.Tree.ReportingPOV---
	// ---------</ancestor>---------
	#endregion

	namespace AlnoLix.Tree
	{
		/// <summary>
		/// Handles the History of POV in a report <br/>
		/// which represents the following table schema : <br/>
		/// <b>VIEW</b> <i>vReportingPOVEx</i> based on <b>TABLE</b> <i>ReportingPOV</i> <br/>
		/// 1) Attribute (column) <i>ID</i> of type <i>UniqueIdentifier</i><br/>
		/// 2) Attribute (column) <i>Name</i> of type <i>String</i><br/>
		/// 3) Attribute (column) <i>Description</i> of type <i>String</i><br/>
		/// 4) Attribute (column) <i>IDProjectSharedString</i> of type <i>UniqueIdentifier</i><br/>
		/// 5) Attribute (column) <i>IDReportingFolder</i> of type <i>UniqueIdentifier</i><br/>
		/// 6) Attribute (column) <i>ChildOrder</i> of type <i>Double</i><br/>
		/// 7) Object of collection <i>ReportingPOVEntry_Collection</i> of type <i>ReportingPOVEntry</i><br/>
		/// </summary>
		public class ReportingPOVHistory : HistoryBase
		{
			#region Members

			private Guid m_ID;

			private string m_Name;

			private string m_Description;

			private Guid m_IDProjectSharedString;

			private Guid m_IDReportingFolder;

			private double m_ChildOrder;

			#endregion

			#region Constructor	

			/// <summary>
			/// build a ReportingPOVHistory
			/// </summary>
			/// <param name="Parent">the Parent of this ReportingPOVHistory</param>
			internal ReportingPOVHistory(DataObjectBase Parent)
				: base(Parent)
			{
			}
			#endregion

			#region Methods

			/// <summary>
			/// Fills the fields from one stored row. ID, IDProjectSharedString, IDReportingFolder
			/// and ChildOrder are read without a DBNull check and must be present; only Name and
			/// Description may be NULL, becoming null.
			/// </summary>
			internal override void RefreshMember(DataRow dr)
			{
				//attribute ID
				m_ID = dr["ID"].ToGuid();

				//attribute Name
				if (!(dr["Name"] is System.DBNull))
				{
					m_Name = (string)dr["Name"];
				}
				else
				{
					// A NULL name is kept as null, not an empty string.
					m_Name = null;
				}

				//attribute Description
				if (!(dr["Description"] is System.DBNull))
				{
					m_Description = (string)dr["Description"];
				}
				else
				{
					m_Description = null;
				}

				//attribute IDProjectSharedString
				m_IDProjectSharedString = dr["IDProjectSharedString"].ToGuid();

				//attribute IDReportingFolder
				m_IDReportingFolder = dr["IDReportingFolder"].ToGuid();

				//attribute ChildOrder
				m_ChildOrder = Convert.ToDouble(dr["ChildOrder"]);
			}
			#endregion

			#region Properties
			// READ ONLY MEMBERS DEFINITION
			/// <summary>
			/// Handle the data of the member ID (column : ID ) in history.<br/>
			/// </summary>
			public Guid ID
			{
				get
				{
					// Lazy load: the first access of any property fills all fields from the stored
					// row at once.
					if (!Loaded)
					{
						GetMembers();
					}
					return m_ID;
				}
			}
			/// <summary>
			/// Handle the data of the member Name (column : Name ) in history.<br/>
			/// </summary>
			public string Name
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_Name;
				}
			}
			/// <summary>
			/// Handle the data of the member Description (column : Description ) in history.<br/>
			/// </summary>
			public string Description
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_Description;
				}
			}
			/// <summary>
			/// Handle the data of the member IDProjectSharedString (column : IDProjectSharedString ) in history.<br/>
			/// </summary>
			public Guid IDProjectSharedString
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_IDProjectSharedString;
				}
			}
			/// <summary>
			/// Handle the data of the member IDReportingFolder (column : IDReportingFolder ) in history.<br/>
			/// </summary>
			public Guid IDReportingFolder
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_IDReportingFolder;
				}
			}
			/// <summary>
			/// Handle the data of the member ChildOrder (column : ChildOrder ) in history.<br/>
			/// </summary>
			public double ChildOrder
			{
				get
				{
					if (!Loaded)
					{
						GetMembers();
					}
					return m_ChildOrder;
				}
			}
			#endregion

			#region Operators
			#endregion
		}
	}

using System;
using System.Data;

using ZalneZa.Common.Application;

using AlnoLix;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Read-only history record of one SQL list. Name must be non-null in the row; Description and
	/// IDProjectCommand may be null.
	/// </summary>
	public class ModelSQLListHistory: HistoryBase
	{


		#region Member Variablen


		private System.Guid m_ID;

		private System.Guid m_IDModel;

		private string m_Name;

		private string m_Description;

		private System.Guid m_IDProjectCommand;

		#endregion


		#region Constructor


		///<summary>
		///Constructor of the history base class. As parent it will have the data object which the user
		///wants the history to get from.
		///</summary>
		///<param name="Parent">The data object of its history is to be extracted from.</param>
		internal ModelSQLListHistory(DataObjectBase Parent): base(Parent)
		{
		}

		#endregion


		#region Methods


		///<summary>
		///Internal method to refresh properties of object instance with data.
		///</summary>
		///<param name="dr">Data row.</param>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDModel = DWConvertion.ToGuid(dr["IDModel"]);
			// This is a direct cast with no DBNull check, so a null Name in a history row throws
			// here.
			m_Name = (string)dr["Name"];
			if (!(dr["Description"] is DBNull))
			{
				m_Description = (string)dr["Description"];
			}
			else
			{
				m_Description = null;
			}
			if (!(dr["IDProjectCommand"] is DBNull))
			{
				m_IDProjectCommand = DWConvertion.ToGuid(dr["IDProjectCommand"]);
			}
			else
			{
				// A null command reference becomes Guid.Empty, which matches how a missing foreign
				// key is shown elsewhere.
				m_IDProjectCommand = System.Guid.Empty;
			}
		}

		#endregion


		#region Properties Historiedaten


		///<summary>
		///ID
		///</summary>
		public System.Guid ID
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_ID;
			}
		}


		///<summary>
		///IDModel
		///</summary>
		public System.Guid IDModel
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDModel;
			}
		}


		///<summary>
		///Name
		///</summary>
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


		///<summary>
		///Description
		///</summary>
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


		///<summary>
		///IDProjectCommand
		///</summary>
		public System.Guid IDProjectCommand
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDProjectCommand;
			}
		}


		#endregion

	}

}

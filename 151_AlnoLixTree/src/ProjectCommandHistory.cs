/*
 * Holds one command history record of a project: its name, optional description and command text,
 * whether it has a result, and the source and target database provider ids. RefreshMember copies a
 * DataRow into the fields. Every property getter calls the inherited GetMembers first while Loaded
 * is false, then returns the stored field.
 */
using System;
using System.Data;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	#region Class

	public class ProjectCommandHistory : HistoryBase
	{
		#region Field

		private Guid m_ID;
		private Guid m_IDProject;
		private string m_Name;
		private string m_Description;
		private string m_CommandStatement;
		private bool m_HasResult;
		private Guid m_IDSourceDatabaseProvider;
		private Guid m_IDTargetDatabaseProvider;

		#endregion

		#region Constructor

		internal ProjectCommandHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		#endregion

		#region RefreshMember

		/// <summary>
		/// Name is cast without a DBNull check, so a DBNull Name throws InvalidCastException.
		/// Description and CommandStatement become null when the column is DBNull, and the two
		/// provider columns become Guid.Empty.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDProject = DWConvertion.ToGuid(dr["IDProject"]);
			m_Name = (string) dr["Name"];
			if (dr["Description"] is DBNull)
			{
				m_Description = null;
			}
			else
			{
				m_Description = (string) dr["Description"];
			}
			if (dr["CommandStatement"] is DBNull)
			{
				m_CommandStatement = null;
			}
			else
			{
				m_CommandStatement = (string) dr["CommandStatement"];
			}
			m_HasResult = DWConvertion.ToBoolean(dr["HasResult"]);
			if (dr["IDSourceDatabaseProvider"] is DBNull)
			{
				m_IDSourceDatabaseProvider = Guid.Empty;
			}
			else
			{
				m_IDSourceDatabaseProvider = DWConvertion.ToGuid(dr["IDSourceDatabaseProvider"]);
			}
			if (dr["IDTargetDatabaseProvider"] is DBNull)
			{
				m_IDTargetDatabaseProvider = Guid.Empty;
			}
			else
			{
				m_IDTargetDatabaseProvider = DWConvertion.ToGuid(dr["IDTargetDatabaseProvider"]);
			}
		}

		#endregion

		#region Properties

		public Guid ID
		{
			get
			{
				// Each getter repeats this Loaded check, so GetMembers is skipped only once Loaded
				// is true.
				if (!Loaded)
				{
					GetMembers();
				}
				return m_ID;
			}
		}

		public Guid IDProject
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDProject;
			}
		}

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

		public string CommandStatement
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_CommandStatement;
			}
		}

		public bool HasResult
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_HasResult;
			}
		}

		public Guid IDSourceDatabaseProvider
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDSourceDatabaseProvider;
			}
		}

		public Guid IDTargetDatabaseProvider
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDTargetDatabaseProvider;
			}
		}

		#endregion
	}

	#endregion
}

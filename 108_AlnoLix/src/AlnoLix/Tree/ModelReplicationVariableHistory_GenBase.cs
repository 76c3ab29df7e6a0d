/*
 * Read-only view of one ModelReplicationVariableHistory row, built on HistoryBase. RefreshMember
 * fills the fields from a DataRow. While Loaded is false, each getter first calls GetMembers, so
 * the values are fetched on the first read. There are no setters.
 */
using System;
using System.Data;
using System.ComponentModel;

using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Security;
using AlnoLix.ServerAPI.Service;

namespace AlnoLix.Tree
{
	/// <summary> 
	/// database object that represents a single ModelReplicationVariableHistory
	/// </summary>
	public partial class ModelReplicationVariableHistory : HistoryBase
	{
		#region Attribute

		// class attributes
		private Guid m_ID;
		private Guid m_IDReplicationVariableSet;
		private string m_Name;
		private string m_Description;
		private string m_Value;

		#endregion Attribute
		internal ModelReplicationVariableHistory(DataObjectBase Parent)
			: base(Parent)
		{
		}

		internal override void RefreshMember(DataRow dr)
		{
			// ID and IDReplicationVariableSet go through DWConvertion.ToGuid on the raw value.
			// Name is cast directly, while Description and Value map DBNull to null.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDReplicationVariableSet = DWConvertion.ToGuid(dr["IDReplicationVariableSet"]);
			m_Name = (string)dr["Name"];

			if (!(dr["Description"] is DBNull))
				m_Description = (string)dr["Description"];
			else
				m_Description = null;

			if (!(dr["Value"] is DBNull))
				m_Value = (string)dr["Value"];
			else
				m_Value = null;

		}


		/// <summary> 
		/// internal id (normaly a guid)
		/// </summary>
		public Guid ID
		{
			get
			{
				// Every getter repeats this check before reading its field.
				if (!Loaded)
					GetMembers();

				return m_ID;
			}
		}

		public Guid IDReplicationVariableSet
		{
			get
			{
				if (!Loaded)
					GetMembers();

				return m_IDReplicationVariableSet;
			}
		}

		public string Name
		{
			get
			{
				if (!Loaded)
					GetMembers();

				return m_Name;
			}
		}

		public string Description
		{
			get
			{
				if (!Loaded)
					GetMembers();

				return m_Description;
			}
		}

		public string Value
		{
			get
			{
				if (!Loaded)
					GetMembers();

				return m_Value;
			}
		}

	}
}

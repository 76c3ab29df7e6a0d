/*
 * A read-only history record of a replication row. RefreshMember copies nine columns into fields,
 * and every getter calls GetMembers while Loaded is false, so the first read of any property loads
 * them all. The nullable text columns map DBNull to null, and IDLastReplicationVariableSet maps
 * DBNull to Guid.Empty. Name and UseExternalFile are converted without a DBNull check.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using ZalneZa.Common.Data;
using ZalneZa.Common.Application;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	public class ModelReplicationHistory : HistoryBase
	{
		private Guid         m_ID;
		private Guid         m_IDModel;
		private string       m_Name;
		private string       m_Description;
		private bool         m_UseExternalFile;
		private string       m_ExternalFilename;
		private Guid         m_IDLastReplicationVariableSet;
		private string       m_LastVariableInit;
		private string       m_LastParmeterFilename;

		internal ModelReplicationHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		/// <summary>
		/// A DBNull Name makes the string cast throw InvalidCastException. The column name
		/// "LastParmeterFilename" is spelled this way both here and in the property, so both must
		/// change together.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDModel = DWConvertion.ToGuid(dr["IDModel"]);
			m_Name = (string)dr["Name"];
			if (!(dr["Description"] is System.DBNull)) m_Description = (string)dr["Description"]; else m_Description = null;
			m_UseExternalFile = DWConvertion.ToBoolean(dr["UseExternalFile"]);
			if (!(dr["ExternalFilename"] is System.DBNull)) m_ExternalFilename = (string)dr["ExternalFilename"]; else m_ExternalFilename = null;
			if (!(dr["IDLastReplicationVariableSet"] is System.DBNull)) m_IDLastReplicationVariableSet = DWConvertion.ToGuid(dr["IDLastReplicationVariableSet"]); else m_IDLastReplicationVariableSet = Guid.Empty;
			if (!(dr["LastVariableInit"] is System.DBNull)) m_LastVariableInit = (string)dr["LastVariableInit"]; else m_LastVariableInit = null;
			if (!(dr["LastParmeterFilename"] is System.DBNull)) m_LastParmeterFilename = (string)dr["LastParmeterFilename"]; else m_LastParmeterFilename = null;
		}

		public Guid ID
		{
			get
			{
                // The first read of any property loads every field through GetMembers; later reads
                // return the stored values.
                if (!Loaded) GetMembers();
				return m_ID;
			}

		}
		public Guid IDModel
		{
			get
			{
                if (!Loaded) GetMembers();
				return m_IDModel;
			}

		}
		public string Name
		{
			get
			{
                if (!Loaded) GetMembers();
				return m_Name;
			}

		}
		public string Description
		{
			get
			{
                if (!Loaded) GetMembers();
				return m_Description;
			}

		}
		public bool UseExternalFile
		{
			get
			{
                if (!Loaded) GetMembers();
				return m_UseExternalFile;
			}

		}
		public string ExternalFilename
		{
			get
			{
                if (!Loaded) GetMembers();
				return m_ExternalFilename;
			}

		}
		public Guid IDLastReplicationVariableSet
		{
			get
			{
                if (!Loaded) GetMembers();
				return m_IDLastReplicationVariableSet;
			}

		}
		public string LastVariableInit
		{
			get
			{
                if (!Loaded) GetMembers();
				return m_LastVariableInit;
			}

		}
		public string LastParmeterFilename
		{
			get
			{
                if (!Loaded) GetMembers();
				return m_LastParmeterFilename;
			}

		}
	}
}

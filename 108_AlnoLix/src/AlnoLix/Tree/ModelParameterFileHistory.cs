/*
 * A read-only history record of a parameter-file row. RefreshMember copies the columns into
 * fields, and every getter first calls GetMembers while Loaded is false, so the first read of any
 * property fills all of them. Description, IDProjectCommand and ExternalFilename map DBNull to
 * null or Guid.Empty. Name and UseExternalFile are converted without a DBNull check.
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
	public class ModelParameterFileHistory : HistoryBase
	{
		private Guid         m_ID;
		private Guid         m_IDModel;
		private string       m_Name;
		private string       m_Description;
		private Guid         m_IDProjectCommand;
		private bool         m_UseExternalFile;
		private string       m_ExternalFilename;

		internal ModelParameterFileHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		/// <summary>
		/// A DBNull Name makes the string cast throw InvalidCastException. A DBNull
		/// IDProjectCommand becomes Guid.Empty, so callers cannot tell "no command" apart from an
		/// empty Guid.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDModel = DWConvertion.ToGuid(dr["IDModel"]);
			m_Name = (string)dr["Name"];
			if (!(dr["Description"] is System.DBNull)) m_Description = (string)dr["Description"]; else m_Description = null;
			if (!(dr["IDProjectCommand"] is System.DBNull)) m_IDProjectCommand = DWConvertion.ToGuid(dr["IDProjectCommand"]); else m_IDProjectCommand = Guid.Empty;
			m_UseExternalFile = DWConvertion.ToBoolean(dr["UseExternalFile"]);
			if (!(dr["ExternalFilename"] is System.DBNull)) m_ExternalFilename = (string)dr["ExternalFilename"]; else m_ExternalFilename = null;
		}

		public Guid ID
		{
			get
			{
                // Each getter follows this pattern: the first read triggers GetMembers, and later
                // reads return the stored field.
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
		public Guid IDProjectCommand
		{
			get
			{
                if (!Loaded) GetMembers();
				return m_IDProjectCommand;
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
	}
}

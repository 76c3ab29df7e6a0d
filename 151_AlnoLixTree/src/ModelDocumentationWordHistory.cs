/*
 * Holds the values of one history record of a model documentation word entry, filled from a
 * DataRow by RefreshMember. Every property getter calls GetMembers while Loaded is false and only
 * then returns its field, so the first property read can cause loading. Until RefreshMember has
 * run, the fields keep their defaults of Guid.Empty and null.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{	
    /// <summary>
    /// Spiegelt einen Datensatz der Tabelle ModelDocumentationWord in der DWC-Modelldatenbank 
    /// und enthält Methoden, Member und Eigenschaften für die History des Datensatzes.
    /// </summary>
	public class ModelDocumentationWordHistory:HistoryBase
	{
		private Guid m_ID = Guid.Empty;
		private Guid m_IDModel = Guid.Empty;
		private string m_Name = null;
		private string m_Description = null;
		private string m_DestinationFilename = null;
		private string m_Templatename = null;
		private string m_Columnsize = null;
		private string m_Header = null;
		private Guid m_IDProjectCommand = Guid.Empty;
		private Guid m_IDModelSQLList = Guid.Empty;

		internal ModelDocumentationWordHistory(DataObjectBase Parent):base(Parent)
		{
		}
		internal override void RefreshMember(DataRow dr)
		{
			// ID and IDModel are required columns and are converted without a DBNull check.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDModel = DWConvertion.ToGuid(dr["IDModel"]);
			// Name is cast without a DBNull check, so a row with NULL in Name throws
			// InvalidCastException here, after ID and IDModel have already been overwritten.
			m_Name = (string)dr["Name"];
			// Every optional text column maps DBNull to null, so text from an earlier row is
			// cleared rather than kept when this history is refreshed again.
			if (!(dr["Description"] is DBNull))
				m_Description = (string)dr["Description"];
			else
				m_Description = null;
			if (!(dr["DestinationFilename"] is DBNull))
				m_DestinationFilename = (string)dr["DestinationFilename"];
			else
				m_DestinationFilename = null;
			if (!(dr["Templatename"] is DBNull))
				m_Templatename = (string)dr["Templatename"];
			else
				m_Templatename = null;
			if (!(dr["Columnsize"] is DBNull))
				m_Columnsize = (string)dr["Columnsize"];
			else
				m_Columnsize = null;
			if (!(dr["Header"] is DBNull))
				m_Header = (string)dr["Header"];
			else
				m_Header = null;
			// Optional reference columns map DBNull to Guid.Empty, so Guid.Empty in
			// IDProjectCommand or IDModelSQLList means the row had no link.
			if (!(dr["IDProjectCommand"] is DBNull))
				m_IDProjectCommand = DWConvertion.ToGuid(dr["IDProjectCommand"]);
			else
				m_IDProjectCommand = Guid.Empty;
			if (!(dr["IDModelSQLList"] is DBNull))
				m_IDModelSQLList = DWConvertion.ToGuid(dr["IDModelSQLList"]);
			else
				m_IDModelSQLList = Guid.Empty;
		}
		/// <summary>Spiegelt die Spalte ID der Datenbanktabelle wider</summary>
		public Guid ID
		{
			get
            {
                // Every getter here follows the same lazy pattern: the Loaded check runs before
                // each read, and once Loaded is true the field is returned directly.
                if (!Loaded)
                    GetMembers();
                return m_ID;
            }
		}
		/// <summary>Spiegelt die Spalte IDModel der Datenbanktabelle wider</summary>
		public Guid IDModel
		{
			get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDModel;
            }
		}
		/// <summary>Spiegelt die Spalte Name der Datenbanktabelle wider</summary>
		public string Name
		{
			get
            {
                if (!Loaded)
                    GetMembers();
                // Unlike the other strings, Name is never set to null by RefreshMember. It is null
                // only until a row has been read.
                return m_Name;
            }
		}
		/// <summary>Spiegelt die Spalte Description der Datenbanktabelle wider</summary>
		public string Description
		{
			get
            {
                if (!Loaded)
                    GetMembers();
                return m_Description;
            }
		}
		/// <summary>Spiegelt die Spalte DestinationFilename der Datenbanktabelle wider</summary>
		public string DestinationFilename
		{
			get
            {
                if (!Loaded)
                    GetMembers();
                return m_DestinationFilename;
            }
		}
		/// <summary>Spiegelt die Spalte Templatename der Datenbanktabelle wider</summary>
		public string Templatename
		{
			get
            {
                if (!Loaded)
                    GetMembers();
                return m_Templatename;
            }
		}
		/// <summary>Spiegelt die Spalte Columnsize der Datenbanktabelle wider</summary>
		public string Columnsize
		{
			get
            {
                if (!Loaded)
                    GetMembers();
                return m_Columnsize;
            }
		}
		/// <summary>Spiegelt die Spalte Header der Datenbanktabelle wider</summary>
		public string Header
		{
			get
            {
                if (!Loaded)
                    GetMembers();
                return m_Header;
            }
		}
		/// <summary>Spiegelt die Spalte IDProjectCommand der Datenbanktabelle wider</summary>
		public Guid IDProjectCommand
		{
			get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDProjectCommand;
            }
		}
		/// <summary>Spiegelt die Spalte IDModelSQLList der Datenbanktabelle wider</summary>
		public Guid IDModelSQLList
		{
			get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDModelSQLList;
            }
		}
	}
}

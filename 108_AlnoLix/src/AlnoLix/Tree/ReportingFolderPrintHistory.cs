/*
 * Holds one history record of a reporting folder print: its key, the folder key, name,
 * description, and two layout texts with the keys of their definitions. RefreshMember copies a
 * DataRow into the fields and turns database nulls into null for the texts and Guid.Empty for the
 * definition keys. Each property calls GetMembers while Loaded is false and then returns its
 * field.
 */
using System;
using System.Data;
using System.Data.Common;

using ZalneZa.Common;
using AlnoLix.Tools;

using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <summary>
	/// History of Class ReportingFolderPrint
	/// </summary>
	public class ReportingFolderPrintHistory : HistoryBase
	{

		/// <summary>
		/// Defaults stand until RefreshMember runs: empty Guids and null strings.
		/// </summary>
		private System.Guid		m_ID                             = System.Guid.Empty;
		private System.Guid		m_IDReportingFolder              = System.Guid.Empty;
		private string			m_Name                           = null;
		private string			m_Description                    = null;
		private string			m_XMLPrintLayout                 = null;
		private System.Guid		m_IDXMLPrintLayoutDefinition     = System.Guid.Empty;
		private string			m_XMLPageLayout                  = null;
		private System.Guid		m_IDXMLPageLayoutDefinition      = System.Guid.Empty;

		internal ReportingFolderPrintHistory(DataObjectBase Parent) : base(Parent)
		{			
		}

		/// <summary>
		/// ID, IDReportingFolder and Name are read without a DBNull check. Name is cast directly,
		/// so a null Name in the row raises an InvalidCastException.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID		= DWConvertion.ToGuid( dr["ID"] );
			m_IDReportingFolder		= DWConvertion.ToGuid( dr["IDReportingFolder"] );
			m_Name		= (string)dr["Name"];

			// Each optional column is tested for DBNull before the cast. A null text becomes null
			// and a null definition key becomes Guid.Empty, so callers cannot tell a missing key
			// from an empty one.
			if( !(dr["Description"] is System.DBNull ) )
			{
				m_Description		= (string)dr["Description"];
			}
			else
			{
				m_Description		= null;
			}
	
			if( !(dr["XMLPrintLayout"] is System.DBNull ) )
			{
				m_XMLPrintLayout		= (string)dr["XMLPrintLayout"];
			}
			else
			{
				m_XMLPrintLayout		= null;
			}

			if( !(dr["IDXMLPrintLayoutDefinition"] is System.DBNull ) )
			{
				m_IDXMLPrintLayoutDefinition		= DWConvertion.ToGuid( dr["IDXMLPrintLayoutDefinition"] );
			}
			else
			{
				m_IDXMLPrintLayoutDefinition		= System.Guid.Empty;
			}
			if( !(dr["XMLPageLayout"] is System.DBNull ) )
			{
				m_XMLPageLayout		= (string)dr["XMLPageLayout"];
			}
			else
			{
				m_XMLPageLayout		= null;
			}

			if( !(dr["IDXMLPageLayoutDefinition"] is System.DBNull ) )
			{
				m_IDXMLPageLayoutDefinition		= DWConvertion.ToGuid( dr["IDXMLPageLayoutDefinition"] );
			}
			else
			{
				m_IDXMLPageLayoutDefinition		= System.Guid.Empty;
			}

		}

		/// <summary>
		/// Every getter follows this pattern: while Loaded is false it calls GetMembers first, then
		/// returns the field.
		/// </summary>
		public System.Guid	ID
		{	get	
			{
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_ID;
            }
		}
		public System.Guid	IDReportingFolder
		{	get	
			{
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDReportingFolder;
            }
		}
		public string	Name
		{	get	
			{
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_Name;
            }
		}
		public string	Description
		{	get	
			{
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_Description;
            }
		}
		public string	XMLPrintLayout
		{	get	
			{
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_XMLPrintLayout;
            }
		}
		public System.Guid	IDXMLPrintLayoutDefinition
		{	get	
			{
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDXMLPrintLayoutDefinition;
            }
		}
		public string	XMLPageLayout
		{	get	
			{
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_XMLPageLayout;
            }
		}
		public System.Guid	IDXMLPageLayoutDefinition
		{	get	
			{
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDXMLPageLayoutDefinition;
            }
		}
	}
}

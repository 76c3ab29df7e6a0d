/*
 * Holds one stored version of a project calculation. RefreshMember copies the ID, project, alias,
 * name, description, XML definition, XML text, owner and previous name from a history row into
 * fields. Each property returns its field after calling the base GetMembers while Loaded is false.
 */
using AlnoLix.Resource;
using AlnoLix.Tools;
using System;
using System.Data;
using AlnoLix.Replication;
using AlnoLix.Tree;

namespace AlnoLix.Tree
{
	#region ProjectCalculationHistory
	/// <summary>
    /// Define object version (history)
	/// </summary>
    public class ProjectCalculationHistory : HistoryBase
	{
		#region Members

		private Guid		m_ID;
		private Guid		m_IDProject;
		private Guid		m_IDProjectAlias;
		private String		m_Name;
		private String		m_Description;
		private Guid		m_IDXMLDefinition;
		private String		m_XML;
		private String		m_OwnerID;
        /// <summary>
        /// The previous name column; null when the row holds DBNull.
        /// </summary>
        private string      m_OldName;

		#endregion

        #region Constructors

        internal ProjectCalculationHistory(DataObjectBase Parent)
			: base(Parent)
		{
		}

        #endregion

        #region Methods

        internal override void RefreshMember(DataRow dr)
		{
            m_ID			= DWConvertion.ToGuid(dr["ID"]);
			m_IDProject		= DWConvertion.ToGuid(dr["IDProject"]);
			m_IDProjectAlias	= DWConvertion.ToGuid(dr["IDProjectAlias"]);
			// Name is cast with no DBNull check, so a null Name column throws
			// InvalidCastException, unlike the optional columns below.
			m_Name			= (String)dr["Name"];
		
			// Optional text columns map DBNull to a null string, so callers must handle a null
			// Description, XML, OwnerID and OldName.
			if(!(dr["Description"] is DBNull))
			{
				m_Description	= (String)dr["Description"];
			}
			else
			{
				m_Description	= null;
			}
		
			// A DBNull definition id becomes Guid.Empty rather than an exception, so Guid.Empty
			// stands for a null column.
			if(!(dr["IDXMLDefinition"] is DBNull))
			{
				m_IDXMLDefinition	= DWConvertion.ToGuid(dr["IDXMLDefinition"]);
			}
			else
			{
				m_IDXMLDefinition	= Guid.Empty;
			}
		
			if(!(dr["XML"] is DBNull))
			{
				m_XML	= (String)dr["XML"];
			}
			else
			{
				m_XML	= null;
			}
		
			if(!(dr["OwnerID"] is DBNull))
			{
				m_OwnerID	= (String)dr["OwnerID"];
			}
			else
			{
				m_OwnerID	= null;
			}

			if (!(dr["OldName"] is DBNull))
			{
				m_OldName = (String)dr["OldName"];
			}
			else
			{
				m_OldName = null;
			}
		}

		#endregion

		#region Properties

		public Guid ID
		{
			get {
				// Lazy read, as in every property below: GetMembers runs first while Loaded is
				// false.
				if (!Loaded)
				{
					GetMembers();
				}
				return m_ID;
			}
		}


		public Guid IDProject
		{
			get{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDProject;
			}
		}


		public Guid IDProjectAlias
		{
			get{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDProjectAlias;
			}
		}


		public String Name
		{
			get{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_Name;
			}
		}


		public String Description
		{
			get{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_Description;
			}
		}


		public Guid IDXMLDefinition
		{
			get{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDXMLDefinition;
			}
		}


		public String XML
		{
			get{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_XML;
			}
		}


		public String OwnerID
		{
			get{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_OwnerID;
			}
		}

		public String OldName
		{
			get {
				if (!Loaded)
				{
					GetMembers();
				}
				return m_OldName;
			}
		}

		#endregion
	}
	#endregion
}

/*
 * Holds the columns of one history row (ids, name, description, XML text and a content state)
 * copied from a DataRow by RefreshMember. Every public property first calls the inherited
 * GetMembers when Loaded is false, then returns the matching private field.
 */
using System.Data ;
using AlnoLix.ServerAPI ;
using AlnoLix.Tools ;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for ProjectStringHierarchyHistory.
	/// </summary>
	public class ProjectStringHierarchyHistory : HistoryBase
	{
		private System.Guid				m_ID;

		private System.Guid				m_IDProject;

		private string				m_Name;

		private string				m_Description;

		private string				m_XML;

		private System.Guid				m_IDXMLDefinition;
		
		private System.Guid				m_IDProjectContent;

		private int				m_ProjectContentState;

		internal ProjectStringHierarchyHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		/// <summary>
		/// When the row holds DBNull, Description and XML become null, and IDXMLDefinition and
		/// IDProjectContent become Guid.Empty. ID, IDProject, Name and ProjectContentState are read
		/// without a DBNull check.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr) 
		{
			m_ID  = DWConvertion.ToGuid(dr["ID"]);
			m_IDProject  = DWConvertion.ToGuid(dr["IDProject"]);
			m_Name  = (string)dr["Name"];
			if (!(dr["Description"] is System.DBNull))
			{
				m_Description  = (string)dr["Description"];
			}
			else
				m_Description = null;
			if (!(dr["XML"] is System.DBNull))
			{
				m_XML  = (string)dr["XML"];
			}
			else
				m_XML = null;
			if (!(dr["IDXMLDefinition"] is System.DBNull))
			{
				m_IDXMLDefinition  = DWConvertion.ToGuid(dr["IDXMLDefinition"]);
			}
			else
				m_IDXMLDefinition = System.Guid.Empty;
			if (!(dr["IDProjectContent"] is System.DBNull))
			{
				m_IDProjectContent  = DWConvertion.ToGuid(dr["IDProjectContent"]);
			}
			else
				m_IDProjectContent = System.Guid.Empty;
			// Convert.ToInt32 accepts any numeric column type, so a stored short or long value of
			// 2 yields 2.
			m_ProjectContentState  = System.Convert.ToInt32(dr["ProjectContentState"]);
		}

		/// <summary>
		/// Every property here follows the same pattern: it loads through GetMembers on first
		/// access and then returns the cached field.
		/// </summary>
		public System.Guid ID
		{
			get 
			{
				if (!Loaded) 
				{
					this.GetMembers(); 
				}
				return this.m_ID;
			}
		}

		public System.Guid IDProject
		{
			get 
			{
				if (!Loaded) 
				{
					this.GetMembers(); 
				}
				return this.m_IDProject;
			}
		}

		public string Name
		{
			get 
			{
				if (!Loaded) 
				{
					this.GetMembers(); 
				}
				return this.m_Name;
			}
		}

		public string Description
		{
			get 
			{
				if (!Loaded) 
				{
					this.GetMembers(); 
				}
				return this.m_Description;
			}
		}

		public string XML
		{
			get 
			{
				if (!Loaded) 
				{
					this.GetMembers(); 
				}
				return this.m_XML;
			}
		}

		public System.Guid IDXMLDefinition
		{
			get 
			{
				if (!Loaded) 
				{
					this.GetMembers(); 
				}
				return this.m_IDXMLDefinition;
			}
		}

		public System.Guid IDProjectContent
		{
			get 
			{
				if (!Loaded) 
				{
					this.GetMembers(); 
				}
				return this.m_IDProjectContent;
			}
		}

		public int ProjectContentState
		{
			get 
			{
				if (!Loaded) 
				{
					this.GetMembers(); 
				}
				return this.m_ProjectContentState;
			}
		}
	}
}

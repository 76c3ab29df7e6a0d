/*
 * Holds one historical row of an SSO provider record. RefreshMember copies the row's columns into
 * private fields. Each public getter calls the inherited GetMembers whenever Loaded is false, then
 * returns its field. Only Parameter is checked for DBNull, and it maps to null.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Data;
    using System.IO;
    using System.Data.SqlTypes;
    using AlnoLix.ServerAPI;
    using AlnoLix.Tools;
    using AlnoLix.LogAPI;


	public class SsoProviderHistory : HistoryBase
	{
		#region Private

		private Guid m_ID;
		private Guid m_SSOType;
		private String m_Path;
		private String m_Version;
		private Byte[] m_Assembly;
		private String m_Parameter;
		private Byte[] m_Information;

		#endregion


		#region Protected Methods

		internal SsoProviderHistory(DataObjectBase Parent) : base(Parent)
		{
		}
		
		/// <summary>
		/// Columns are read by name, so a row that lacks any of them makes the indexer throw. A
		/// DBNull in Path, Version, Assembly or Information makes the direct cast throw
		/// InvalidCastException.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
		
		m_ID = DWConvertion.ToGuid(dr["ID"]);
		
		m_SSOType = DWConvertion.ToGuid(dr["SSOType"]);
		
		m_Path = (String)dr["Path"];
		
		m_Version = (String)dr["Version"];
		
		m_Assembly = (Byte[])dr["Assembly"];
		
		if (!(dr["Parameter"] is DBNull))
		{
		m_Parameter = (String)dr["Parameter"];
		}
		else 
		{
		m_Parameter = null;
		}
		
		m_Information = (Byte[])dr["Information"];

		}

		#endregion


		#region Public Properties

		public Guid ID
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_ID;
			}
		}

		public Guid SSOType
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_SSOType;
			}
		}

		public String Path
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_Path;
			}
		}

		public String Version
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_Version;
			}
		}

		/// <summary>
		/// Returns the stored array itself, not a copy, so a caller that changes its bytes changes
		/// what later reads see.
		/// </summary>
		public Byte[] Assembly
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_Assembly;
			}
		}

		public String Parameter
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_Parameter;
			}
		}

		public Byte[] Information
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_Information;
			}
		}
		#endregion

	}
}

/*
 * Holds one historical version of a permission, read from a DataRow by RefreshMember, and a
 * collection type that creates such entries through the root's factory. Getters call GetMembers
 * when Loaded is false, so values appear only after the first read triggers the load. The
 * Properties getter pairs the entry with a properties history for the same parent and stamp
 * version.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Data;
    #region Using
    #endregion Using

	public class PermissionHistory : HistoryBase
	{
		#region Variable Declaration
		private Guid m_ID;
		private Guid m_Type;
		private string m_Name;
		private string m_Description;
		private string m_XMLDefinition;
		/// <summary>
		/// Guid.Empty when the IDXMLDefinition column is DBNull, just as XMLDefinition and
		/// Description become null.
		/// </summary>
		private Guid m_IDXMLDefinition;
		#endregion Variable Declaration

		internal PermissionHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		#region Properties

		/// <summary>
		/// Builds a new PropertiesHistory on every read and initialises it with this entry's parent
		/// and StampVersion, so it describes the properties as of the same version; callers should
		/// keep the result rather than read it again.
		/// </summary>
		public PropertiesHistory Properties
		{
			get
			{
				PropertiesHistory obj = new PropertiesHistory(this.Root());
				obj.Init(this.Parent(), this.StampVersion);
				return obj;
			}
		}

		#endregion Properties

		#region Methods
		// This method will be called during the Refresh of the object
		internal override void RefreshMember(DataRow dr)
		{
			// ID
			m_ID = Tools.DWConvertion.ToGuid(dr["ID"]);
			// Type
			m_Type = Tools.DWConvertion.ToGuid(dr["Type"]);
			// Name
			m_Name = (string)dr["Name"];
			// Description
			if (!(dr["Description"] is DBNull))
				m_Description = (string)dr["Description"];
			else
				m_Description = null;
			// XMLDefinition
			if (!(dr["XMLDefinition"] is DBNull))
				m_XMLDefinition = (string)dr["XMLDefinition"];
			else
				m_XMLDefinition = null;
			// IDXMLDefinition
			if (!(dr["IDXMLDefinition"] is DBNull))
				m_IDXMLDefinition = Tools.DWConvertion.ToGuid(dr["IDXMLDefinition"]);
			else
				m_IDXMLDefinition = Guid.Empty;
		}
		#endregion Methods

		#region Historical Information
		public Guid ID
		{
			get
			{
				if (!this.Loaded) this.GetMembers();
				return m_ID;
			}
		}

		public Guid Type
		{
			get
			{
				if (!this.Loaded) this.GetMembers();
				return m_Type;
			}
		}

		public string Name
		{
			get
			{
				if (!this.Loaded) this.GetMembers();
				return m_Name;
			}
		}

		public string Description
		{
			get
			{
				if (!this.Loaded) this.GetMembers();
				return m_Description;
			}
		}

		public string XMLDefinition
		{
			get
			{
				if (!this.Loaded) this.GetMembers();
				return m_XMLDefinition;
			}
		}

		public Guid IDXMLDefinition
		{
			get
			{
				if (!this.Loaded) this.GetMembers();
				return m_IDXMLDefinition;
			}
		}
		#endregion Historical Information

	}

	public class PermissionHistories : HistoryCollectionBase<PermissionHistory>
	{
		protected override PermissionHistory CreateHistory()
		{
			return this.Root.Factory.CreatePermissionHistory(this.Root, this.Parent);
		}
	}
}

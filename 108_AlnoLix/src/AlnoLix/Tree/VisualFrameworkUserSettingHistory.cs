using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using System;

// automatically generated on 20.06.2013 12:32:35
namespace AlnoLix.Tree
{
	/// <summary>
	/// Class VisualFrameworkUserSettingHistory.
	/// @version Framework Version
	/// @stereotype history
	/// </summary>
	public class VisualFrameworkUserSettingHistory : HistoryBase
	{
		
		/// <summary>
		/// Every member stays at its default until GetMembers loads the row.
		/// </summary>
		private Guid m_ID = Guid.Empty;
		private Guid m_IDProjectOrModel = Guid.Empty;
		private Guid m_IDAuthorizationObject = Guid.Empty;
		private Guid m_IDSetting = Guid.Empty;
		private string m_Value;

                /// <summary>
		/// Initializes a new instance of the <see cref="VisualFrameworkUserSettingHistory"/> class.
		/// </summary>
		/// <param name="Parent">The parent.</param>
		internal VisualFrameworkUserSettingHistory(DataObjectBase Parent) : base(Parent){}

		#region Internal Methods

		/// <summary>
		/// Refreshes the member.
		/// </summary>
		/// <param name="dr">The dr.</param>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			// ID, IDProjectOrModel and IDSetting must be non-null in the row.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
			// A nullable column; DBNull maps to Guid.Empty, so Empty here means that no
			// authorization object is set.
			if (!(dr["IDAuthorizationObject"] is DBNull)) 
				{
					m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
				} 
			else 
				{
					m_IDAuthorizationObject = Guid.Empty ;
				} 
			m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
			// DBNull maps to null rather than an empty string.
			if (!(dr["Value"] is DBNull)) 
				{
					m_Value = (string)dr["Value"] ;
				} 
			else 
				{
					m_Value = null ;
				} 
		}

		#endregion Internal Properties and Methods
	
		#region Members Property

                /// <summary>
                /// Gets the ID.
                /// </summary>
                /// <value>The ID.</value>
		public Guid ID
		{
			get
			{
				// The first read of any member loads the whole row.
				if (!Loaded) { GetMembers(); }
				return m_ID;
			}
		}
				
		/// <summary>
                /// Gets the IDProjectOrModel.
		/// </summary>
                /// <value>The IDProjectOrModel.</value>
		public Guid IDProjectOrModel
		{
			get
			{
				if (!Loaded) { GetMembers(); }
				return m_IDProjectOrModel;
			}
		}
				
		/// <summary>
                /// Gets the IDAuthorizationObject.
		/// </summary>
                /// <value>The IDAuthorizationObject.</value>
		public Guid IDAuthorizationObject
		{
			get
			{
				if (!Loaded) { GetMembers(); }
				return m_IDAuthorizationObject;
			}
		}
				
		/// <summary>
                /// Gets the IDSetting.
		/// </summary>
                /// <value>The IDSetting.</value>
		public Guid IDSetting
		{
			get
			{
				if (!Loaded) { GetMembers(); }
				return m_IDSetting;
			}
		}
				
		/// <summary>
                /// Gets the Value.
		/// </summary>
                /// <value>The Value.</value>
		public string Value
		{
			get
			{
				if (!Loaded) { GetMembers(); }
				return m_Value;
			}
		}

		#endregion Members Property		
			
		
	}
}

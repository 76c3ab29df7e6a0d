/*
 * Holds one historical record of a database provider type read from a DataRow. RefreshMember
 * copies the ID, IDProject, IDDatabaseProvider, Name, Caption and Description columns into private
 * fields. Each public getter first calls GetMembers when Loaded is false and then returns its
 * field.
 */
using System;
using System.Data;
using AlnoLix.Tools;
using ZalneZa.Common.Log;
using ZalneZa.Common.Application;
using System.Windows.Forms;
using System.Reflection;
namespace AlnoLix.Tree
{
    public class DatabaseProviderTypeHistory : HistoryBase
    {
        internal DatabaseProviderTypeHistory(DataObjectBase Parent)
            : base(Parent)
        {}
        
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // members
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDProject = DWConvertion.ToGuid(dr["IDProject"]);
            m_IDDatabaseProvider = DWConvertion.ToGuid(dr["IDDatabaseProvider"]);
            // Name and Caption are cast without a DBNull check and throw InvalidCastException on a
            // null column; only Description below maps DBNull to null.
            m_Name = (string)dr["Name"];
            m_Caption = (string)dr["Caption"];
            if (!(dr["Description"] is System.DBNull))
                m_Description = (string)dr["Description"];
            else
                m_Description = null;
        }
        private Guid m_ID;
        private Guid m_IDProject;
        private Guid m_IDDatabaseProvider;
        private string m_Name;
        private string m_Caption;
        private string m_Description;
        

        #region Publicly accessible members

        #region Members 

        
		public Guid ID
		{
			get 
			{
				if (!this.Loaded)
					this.GetMembers();
				return m_ID;
			}
		}
        
		public Guid IDProject
		{
			get 
			{
				if (!this.Loaded)
					this.GetMembers();
				return m_IDProject;
			}
		}
        
		public Guid IDDatabaseProvider
		{
			get 
			{
				if (!this.Loaded)
					this.GetMembers();
				return m_IDDatabaseProvider;
			}
		}
        
		public string Name
		{
			get 
			{
				if (!this.Loaded)
					this.GetMembers();
				return m_Name;
			}
		}
        
		public string Caption
		{
			get 
			{
				if (!this.Loaded)
					this.GetMembers();
				return m_Caption;
			}
		}
        
		public string Description
		{
			get 
			{
				// Description is the only member here that can come back null, which happens when
				// its column held DBNull.
				if (!this.Loaded)
					this.GetMembers();
				return m_Description;
			}
		}
        #endregion

        #endregion
    }
}

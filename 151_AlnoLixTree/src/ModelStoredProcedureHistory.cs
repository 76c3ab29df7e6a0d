/*
 * Holds one historical snapshot of a row with four Guid columns and two string columns.
 * RefreshMember copies the row into the fields. Each read-only getter calls the base GetMembers
 * first when Loaded is false, then returns the stored field.
 */
using System;
using System.Data;
using Tree = AlnoLix.Tree;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ModelStoredProcedureHistory : HistoryBase
	{
		/* manually edited starts */
		/* properties from the referenced Object MUST be rendered in the member collection or DataTable
		 * or in the childcollections */
		/* manually edited ends */
		 private System.Guid m_ID;
		 private System.Guid m_IDModel;
		 private string m_Name;
		 private string m_Description;
		 private System.Guid m_IDStatement;
		 private System.Guid m_IDProtocolStatement;

		 internal ModelStoredProcedureHistory (DataObjectBase Parent):base(Parent)
		{
		}

		/// <summary>
		/// ID and IDModel go to ToGuid with no DBNull check. Name is cast to string, so a DBNull
		/// there throws InvalidCastException. Description maps DBNull to null, and IDStatement and
		/// IDProtocolStatement map DBNull to Guid.Empty.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			this.m_ID = DWConvertion.ToGuid(dr["ID"]);
			this.m_IDModel = DWConvertion.ToGuid(dr["IDModel"]);
			this.m_Name = (string)dr["Name"];
			if(!(dr["Description"] is System.DBNull)) m_Description = (string)dr["Description"];
			else m_Description=null;
			// Guid.Empty is what IDStatement and IDProtocolStatement return when their columns
			// held DBNull.
			if (!(dr["IDStatement"] is System.DBNull)) this.m_IDStatement = DWConvertion.ToGuid(dr["IDStatement"]);
			else m_IDStatement = System.Guid.Empty;
			if (!(dr["IDProtocolStatement"] is System.DBNull)) this.m_IDProtocolStatement = DWConvertion.ToGuid(dr["IDProtocolStatement"]);
			else m_IDProtocolStatement = System.Guid.Empty;
		}
        public System.Guid ID
        {
            get
            {
                // Every getter repeats this guard, so the first read of any property can make the
                // base class load the members.
                if (!Loaded)
                    this.GetMembers();
                return this.m_ID;
            }
        }
        public System.Guid IDModel
        {
            get
            {
                if (!Loaded)
                    this.GetMembers();
                return this.m_IDModel;
            }
        }
        public string Name
        {
            get
            {
                if (!Loaded)
                    this.GetMembers();
                return this.m_Name;
            }
        }
        public string Description
        {
            get
            {
                if (!Loaded)
                    this.GetMembers();
                return this.m_Description;
            }
        }

        public System.Guid IDStatement
        {
            get
            {
                if (!Loaded)
                    this.GetMembers();
                return this.m_IDStatement;
            }
        }
        public System.Guid IDProtocolStatement
        {
            get
            {
                if (!Loaded)
                    this.GetMembers();
                return this.m_IDProtocolStatement;
            }
        }
	}
}

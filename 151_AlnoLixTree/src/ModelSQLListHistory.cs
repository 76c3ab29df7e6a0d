/*
 * Holds one history row for a model SQL list. RefreshMember copies the ID, model ID, name,
 * description and project-command ID out of a DataRow into private fields. Each public getter
 * first calls the base class's GetMembers when Loaded is false, then returns the field. There are
 * no setters, and the fields are private, so within this class the values change only through
 * RefreshMember.
 */
using System;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerLibrary;


namespace AlnoLix.Tree
{
	public class ModelSQLListHistory: HistoryBase
	{
		private Guid m_ID;
		private Guid m_IDModel;
		private string m_Name;
		private string m_Description;
		private Guid m_IDProjectCommand;

		/// <summary>
		/// The parent is handed to HistoryBase; this class adds no construction logic.
		/// </summary>
		internal ModelSQLListHistory(DataObjectBase Parent): base(Parent)
		{
		}

		/// <summary>
		/// Name is cast directly, so a DBNull there throws InvalidCastException. The two optional
		/// columns map DBNull to null and Guid.Empty, so callers test for those values rather than
		/// for DBNull.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			this.m_ID = DWConvertion.ToGuid(dr["ID"]);
			this.m_IDModel = DWConvertion.ToGuid(dr["IDModel"]);
			this.m_Name = (string) dr["Name"];
			if (!(dr["Description"] is DBNull))
			{
				this.m_Description = (string) dr["Description"];
			}
			else
			{
				this.m_Description = null;
			}
			if (!(dr["IDProjectCommand"] is DBNull))
			{
				this.m_IDProjectCommand = DWConvertion.ToGuid(dr["IDProjectCommand"]);
			}
			else
			{
				this.m_IDProjectCommand = Guid.Empty;
			}
		}

		public Guid ID
		{
            get
            {
                if (((!(this.Loaded))))
                {
                    this.GetMembers();
                }

                return this.m_ID;
            }
		}
		public Guid IDModel
		{
            get
            {
                if (((!(this.Loaded))))
                {
                    this.GetMembers();
                }

                return this.m_IDModel;
            }
		}
		public string Name
		{
            get
            {
                if (((!(this.Loaded))))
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
                if (((!(this.Loaded))))
                {
                    this.GetMembers();
                }

                return this.m_Description;
            }
        }
		public Guid IDProjectCommand
		{
            get
            {
                if (((!(this.Loaded))))
                {
                    this.GetMembers();
                }

                return this.m_IDProjectCommand;
            }
		}
	}
}

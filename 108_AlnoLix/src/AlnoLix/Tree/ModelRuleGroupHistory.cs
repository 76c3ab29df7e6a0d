/*
 * Read-only snapshot of one historical version of a model rule group, filled from a DataRow by
 * RefreshMember and exposed through getters. Each getter checks Loaded and calls GetMembers when
 * it is false, so no field is returned before that load has run; there are no setters.
 */
namespace AlnoLix.Tree
{
    using AlnoLix.ModelProjectAPI;
    using AlnoLix.SecurityAPI;
    using AlnoLix.Tools;
    using AlnoLix.Utilities;
    using System;
    using System.Data;

	public class ModelRuleGroupHistory : HistoryBase
	{
		#region Variable Declaration
        private Guid m_ID;
        private Guid m_IDModel;
        private string m_Name;
        private string m_Description;
        /// <summary>
        /// A DBNull Ordinal column is stored with SetNull rather than as a number, so readers must
        /// check the IntValue for null instead of reading zero.
        /// </summary>
        private IntValue m_Ordinal = new IntValue(IntValue.DefaultValue, false);
        /// <summary>
        /// Guid.Empty stands for a DBNull IDParentRuleGroup column, in the same way that a DBNull
        /// Description becomes null.
        /// </summary>
        private Guid m_IDParentRuleGroup;
		#endregion Variable Declaration

		internal ModelRuleGroupHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		#region Properties

		#endregion Properties

		#region Methods
		// This method will be called during the Refresh of the object
		internal override void RefreshMember(DataRow dr)
		{
			// ID
			m_ID = Tools.DWConvertion.ToGuid(dr["ID"]);
			// IDModel
			m_IDModel = Tools.DWConvertion.ToGuid(dr["IDModel"]);
			// Name
			m_Name = (string)dr["Name"];
			// Description
			if (!(dr["Description"] is DBNull))
				m_Description = (string)dr["Description"];
			else
				m_Description = null;
			// Ordinal
			if (!(dr["Ordinal"] is DBNull))
				m_Ordinal.Value = Convert.ToInt32(dr["Ordinal"]);
			else
				m_Ordinal.SetNull();
			// IDParentRuleGroup
			if (!(dr["IDParentRuleGroup"] is DBNull))
				m_IDParentRuleGroup = Tools.DWConvertion.ToGuid(dr["IDParentRuleGroup"]);
			else
				m_IDParentRuleGroup = Guid.Empty;
		}
		#endregion Methods

		#region Historical Information
        /// <summary>
        /// Like every getter below, this loads the historical row on first access, and later reads
        /// return the cached field.
        /// </summary>
        public Guid ID
        {
            get
            {
                if (!this.Loaded) this.GetMembers();
                return m_ID;
            }
        }

        public Guid IDModel
        {
            get
            {
                if (!this.Loaded) this.GetMembers();
                return m_IDModel;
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

        public IntValue Ordinal
        {
            get
            {
                if (!this.Loaded) this.GetMembers();
                return m_Ordinal;
            }
        }

        public Guid IDParentRuleGroup
        {
            get
            {
                if (!this.Loaded) this.GetMembers();
                return m_IDParentRuleGroup;
            }
        }
		#endregion Historical Information

	}
}

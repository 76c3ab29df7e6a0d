/*
 * Holds one historical snapshot of a replication item's fields. RefreshMember copies the values of
 * one DataRow into the private fields, and each public property checks the inherited Loaded flag
 * and calls the inherited GetMembers before returning its field. Reading any property while Loaded
 * is false therefore triggers a load first. Description and Operation come back as null when their
 * column holds DBNull.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ModelReplicationItemHistory: HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDModelReplication;
        private Guid m_IDReplicationItemType;
        private String m_Name;
        private String m_Description;
        private Int32 m_Ordinal;
        private String m_Operation;



        #region inicializacion

        //---constructor
        internal ModelReplicationItemHistory(DataObjectBase Parent): base(Parent)		{}

        /// <summary>
        /// The row must contain the columns ID, IDModelReplication, IDReplicationItemType, Name,
        /// Description, Ordinal and Operation. The three ID columns are converted with
        /// DWConvertion.ToGuid and Ordinal with Convert.ToInt32.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDModelReplication = DWConvertion.ToGuid(dr["IDModelReplication"]);
            m_IDReplicationItemType = DWConvertion.ToGuid(dr["IDReplicationItemType"]);
            // Name is cast straight to String with no DBNull check, unlike Description and
            // Operation.
            m_Name = (String)dr["Name"];
            // DBNull is mapped to null, so callers never receive DBNull.Value from Description.
            if (!(dr["Description"] is System.DBNull)) { m_Description = (String)dr["Description"]; } else { m_Description = null; }
            m_Ordinal = Convert.ToInt32(dr["Ordinal"]);
            if (!(dr["Operation"] is System.DBNull)) { m_Operation = (String)dr["Operation"]; } else { m_Operation = null; }
        }

        #endregion inicializacion

        #region Propiedades

        public Guid ID
        {
            get
            {
                // Once Loaded is true, this check is skipped and the cached field is returned
                // without calling GetMembers again.
                if (!this.Loaded) { this.GetMembers(); }
                return m_ID;
            }
        }
        public Guid IDModelReplication
        {
            get
            {
                if (!this.Loaded) { this.GetMembers(); }
                return m_IDModelReplication;
            }
        }
        public Guid IDReplicationItemType
        {
            get
            {
                if (!this.Loaded) { this.GetMembers(); }
                return m_IDReplicationItemType;
            }
        }
        public String Name
        {
            get
            {
                if (!this.Loaded) { this.GetMembers(); }
                return m_Name;
            }
        }
        public String Description
        {
            get
            {
                if (!this.Loaded) { this.GetMembers(); }
                return m_Description;
            }
        }
        public Int32 Ordinal
        {
            get
            {
                if (!this.Loaded) { this.GetMembers(); }
                return m_Ordinal;
            }
        }
        public String Operation
        {
            get
            {
                if (!this.Loaded) { this.GetMembers(); }
                return m_Operation;
            }
        }



        #endregion Propiedades





    }
}

/*
 * Holds one history record of a model script parameter. RefreshMember copies its ID, owning script
 * ID, name, description and value from a data row. Each property getter calls GetMembers while
 * Loaded is false, then returns the stored field.
 */
using System;
using System.Data.Common;
using System.Data ;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    [Serializable()]
    public class ModelScriptParameterHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDModelScript;
        private string m_Name;
        private string m_Description;
        private string m_Value;

        #region Constructor/Destructor
        /// <summary>
        /// Internal, so only code in this assembly can create it; the parent data object goes
        /// straight to the HistoryBase constructor.
        /// </summary>
        internal ModelScriptParameterHistory(DataObjectBase Parent) : base(Parent) { }

        #endregion

        #region Init

        #region RefreshMember
        /// <summary>
        ///  Used to refresh the Object with the State stored in the stamp
        /// </summary>

        internal override void RefreshMember(System.Data.DataRow dr){

            
            this.m_ID =  DWConvertion.ToGuid(dr["ID"]);
            this.m_IDModelScript =  DWConvertion.ToGuid(dr["IDModelScript"]);
            // Name is cast directly, so a DBNull in this column throws InvalidCastException,
            // unlike the two optional columns below.
            this.m_Name = (string)dr["Name"];

            // Description and Value are optional: a DBNull in the row becomes a null string.
            if (!(dr["Description"] is System.DBNull))
                m_Description = (string)dr["Description"];
            else m_Description = null;

            if (!(dr["Value"] is System.DBNull))
                m_Value = (string)dr["Value"];
            else m_Value = null;
        }
        #endregion

        #endregion




        #region Getters/Setters

        #region ID

        public Guid ID
        {
            get
            {
                // The same load-on-first-read check guards every getter below, so reads before
                // loading still return filled values.
                if (!this.Loaded) GetMembers();
                return m_ID;
            }
        }
        #endregion

        #region IDModelScript

        public Guid IDModelScript
        {
            get
            {
                if (!this.Loaded) GetMembers();
                return m_IDModelScript;
            }
        }
        #endregion

        #region Name

        public string Name
        {
            get
            {
                if (!this.Loaded) GetMembers();
                return m_Name;
            }
        }
        #endregion


        #region Description
        public string Description
        {
            get
            {
                if (!this.Loaded) GetMembers();
                return m_Description;
            }
        }
        #endregion

        #region Value
        public string Value
        {
            get
            {
                if (!this.Loaded) GetMembers();
                return m_Value;
            }
        }
        #endregion


         #endregion
   }
}

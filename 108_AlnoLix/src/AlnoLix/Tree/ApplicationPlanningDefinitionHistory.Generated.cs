/*
 * Read-only history snapshot of an application planning definition: its id, the planning id, the
 * name, an optional description, the XML text and an optional XML definition id. RefreshMember
 * copies these from a DataRow, and every getter calls GetMembers first while Loaded is false.
 */
using ZalneZa.Common;
using AlnoLix.Tools;
using System.Data;
using System;
using AlnoLix.Client;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree {
    #region ApplicationPlanningDefinitionHistory
    public class ApplicationPlanningDefinitionHistory : HistoryBase {
        private Guid m_ID;
        private Guid m_IDApplicationPlanning;
        private string m_Name;
        private string m_Description;
        private string m_XML;
        private Guid m_IDXMLDefinition;

        internal ApplicationPlanningDefinitionHistory(DataObjectBase Parent) : base(Parent) { }



        /// <summary>
        /// Name and XML are cast straight to string, so a DBNull in either column throws
        /// InvalidCastException. Description falls back to null and IDXMLDefinition to Guid.Empty
        /// when they are DBNull.
        /// </summary>
        internal override void RefreshMember(DataRow dr) {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDApplicationPlanning = DWConvertion.ToGuid(dr["IDApplicationPlanning"]);
            m_Name = (string)(dr["Name"]);
            if (dr["Description"] is DBNull) m_Description = null; else m_Description = ((string)(dr["Description"]));
            m_XML = (string)(dr["XML"]);
            if (dr["IDXMLDefinition"] is DBNull) m_IDXMLDefinition = Guid.Empty; else m_IDXMLDefinition = DWConvertion.ToGuid(dr["IDXMLDefinition"]);
        }


        public System.Guid ID {
            get {
                if (!Loaded) { GetMembers(); }
                return m_ID;
            }
        }

        public System.Guid IDApplicationPlanning {
            get {
                if (!Loaded) { GetMembers(); }
                return m_IDApplicationPlanning;
            }
        }

        public string Name {
            get {
                if (!Loaded) { GetMembers(); }
                return m_Name;
            }
        }

        public string Description {
            get {
                if (!Loaded) { GetMembers(); }
                return m_Description;
            }
        }

        /// <summary>
        /// Returns the XML text as it was read from the row; nothing here parses it.
        /// </summary>
        public string XML {
            get {
                if (!Loaded) { GetMembers(); }
                return m_XML;
            }
        }

        public System.Guid IDXMLDefinition {
            get {
                if (!Loaded) { GetMembers(); }
                return m_IDXMLDefinition;
            }
        }

    }
    #endregion ApplicationPlanningDefinitionHistory

}

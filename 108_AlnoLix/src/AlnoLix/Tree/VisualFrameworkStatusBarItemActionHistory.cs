/*
 * A history record holding three GUIDs taken from a data row. RefreshMember copies the ID,
 * IDVisualFrameworkAction and IDVFStatusBarItem columns into private fields. Each public getter
 * first calls GetMembers while Loaded is false, so the values are fetched through the base class
 * on first read, not in the constructor.
 */
using System;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    /**
     *  VisualFrameworkStatusBarItemActionHistory
     */
    public class VisualFrameworkStatusBarItemActionHistory : HistoryBase
    {
        // initialize member variables
        private Guid m_ID = Guid.Empty;
        /// <summary>
        /// Both reference IDs stay Guid.Empty until RefreshMember runs.
        /// </summary>
        private Guid m_IDVisualFrameworkAction = Guid.Empty;
        private Guid m_IDVFStatusBarItem = Guid.Empty;
        
        /// <summary>
        /// default constructor
        /// </summary>
        /// <param name="Parent">the collection which contains this object</param>
        internal VisualFrameworkStatusBarItemActionHistory(DataObjectBase Parent)
            :
            base(Parent)
        {
        }
        
        /// <summary>
        /// Column names must match the history row exactly; the raw cell object is handed to
        /// DWConvertion.ToGuid without a ToString call.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[ "ID"]);
            m_IDVisualFrameworkAction = DWConvertion.ToGuid(dr[ "IDVisualFrameworkAction"]);
            m_IDVFStatusBarItem = DWConvertion.ToGuid(dr[ "IDVFStatusBarItem"]);
        }
        
        /// <summary>
        /// Gets the ID member
        /// </summary>
        public Guid ID
        {
             get
            {
                // Until Loaded turns true, every read of any of the three properties calls
                // GetMembers again.
                if (this.Loaded == false) {
                    this.GetMembers();
                }
                return m_ID;
            }
        }
        /// <summary>
        /// Gets the IDVisualFrameworkAction member
        /// </summary>
        public Guid IDVisualFrameworkAction
        {
             get
            {
                if (this.Loaded == false) {
                    this.GetMembers();
                }
                return m_IDVisualFrameworkAction;
            }
        }
        /// <summary>
        /// Gets the IDVFStatusBarItem member
        /// </summary>
        public Guid IDVFStatusBarItem
        {
             get
            {
                if (this.Loaded == false) {
                    this.GetMembers();
                }
                return m_IDVFStatusBarItem;
            }
        }

    }
}

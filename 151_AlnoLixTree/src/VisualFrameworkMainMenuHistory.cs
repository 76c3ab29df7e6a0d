/*
 * Keeps a read-only snapshot of three Guid columns from one history row of a main menu entry: its
 * ID, IDVisualFramework and IDVisualFrameworkMenu. RefreshMember copies them from a DataRow. Each
 * public getter first calls the base GetMembers while Loaded is false, then returns the stored
 * field. There are no setters, so the values change only through RefreshMember.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>HistoryObject for VisualFrameworkMainMenuHistory holding the old states.</summary>
	public class VisualFrameworkMainMenuHistory : HistoryBase
	{

        /// <summary>
        /// All three fields stay Guid.Empty until RefreshMember has run.
        /// </summary>
        private Guid m_ID = Guid.Empty;
        private Guid m_IDVisualFramework = Guid.Empty;
        private Guid m_IDVisualFrameworkMenu = Guid.Empty;


        /// <summary>Constructor</summary>
        /// <param name="Parent">The Object holding the history collection.</param>
        internal VisualFrameworkMainMenuHistory(DataObjectBase Parent) : base(Parent)
        {
        }

        internal override void RefreshMember(DataRow dr)
        {
            // The raw cell object goes straight to DWConvertion.ToGuid, with no DBNull test before
            // it.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDVisualFramework = DWConvertion.ToGuid(dr["IDVisualFramework"]);
            m_IDVisualFrameworkMenu = DWConvertion.ToGuid(dr["IDVisualFrameworkMenu"]);
         }


        #region Field Properties


        /// <summary>Field ID</summary>
        public Guid ID
        {
            get
            {
                // Loading waits for the first read of any field; once Loaded is true, the stored
                // value is returned with no further call.
                if (!Loaded)
                {
                    GetMembers();
                }

                return m_ID;
            }
        }



        /// <summary>Field IDVisualFramework</summary>
        public Guid IDVisualFramework
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }

                return m_IDVisualFramework;
            }
        }



        /// <summary>Field IDVisualFrameworkMenu</summary>
        public Guid IDVisualFrameworkMenu
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }

                return m_IDVisualFrameworkMenu;
            }
        }



        #endregion Field Properties
    }
}

/*
 * Holds one pick-list entry that represents a tree node: a display name, a unique name, three free
 * attributes, a level, a flag, selection and expansion state, and its own and its parent's index.
 * All members are plain get/set pairs with no checks. Callers alone decide what the level, flag
 * and indices mean and keep them consistent. Setting Index or ParentIndex does not look up or link
 * any other item.
 */
using System;


namespace EvroLix.WebServices
{
    /// <summary>
    /// The PickListItem Object represents a TreeNode
    /// </summary>
    public class PickListItem
    {
        #region Variables


        #region private

        private string m_DisplayName;

        private string m_UniqueName;

        private string m_Attribut1;

        private string m_Attribut2;

        private string m_Attribut3;

        private int m_Level;

        private int m_Flag;

        private bool m_Selected;

        private bool m_Expanded;

        /// <summary>
        /// Index and ParentIndex are stored as given. Nothing here checks that ParentIndex points
        /// at an existing item or differs from Index.
        /// </summary>
        private int m_Index;

        private int m_ParentIndex;
        #endregion


        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="displayname">Pick list element</param>
        public PickListItem(string displayname)
        {
            m_DisplayName = displayname;
            m_UniqueName = "";
            m_Attribut1 = "";
            m_Attribut2 = "";
            m_Attribut3 = "";
            m_Level = 0;
            m_Flag = 0;
            m_Selected = false;
            m_Expanded = false;
            m_Index = 0;
            m_ParentIndex = 0;
        }

        #region Properties

        /// <summary>
        /// DisplayName
        /// </summary>
        public string DisplayName
        {
            get { return m_DisplayName; }
            set { m_DisplayName = value; }
        }

        /// <summary>
        /// UniqueName
        /// </summary>
        public string UniqueName
        {
            get { return m_UniqueName; }
            set { m_UniqueName = value; }
        }

        /// <summary>
        /// Attribut1
        /// </summary>
        public string Attribut1
        {
            get { return m_Attribut1; }
            set { m_Attribut1 = value; }
        }

        /// <summary>
        /// Attribut2
        /// </summary>
        public string Attribut2
        {
            get { return m_Attribut2; }
            set { m_Attribut2 = value; }
        }

        /// <summary>
        /// Attribut3
        /// </summary>
        public string Attribut3
        {
            get { return m_Attribut3; }
            set { m_Attribut3 = value; }
        }

        /// <summary>
        /// Level
        /// </summary>
        public int Level
        {
            get { return m_Level; }
            set { m_Level = value; }
        }

        /// <summary>
        /// Flag
        /// </summary>
        public int Flag
        {
            get { return m_Flag; }
            set { m_Flag = value; }
        }

        /// <summary>
        /// Selected
        /// </summary>
        public bool Selected
        {
            get { return m_Selected; }
            set { m_Selected = value; }
        }

        /// <summary>
        /// Expanded
        /// </summary>
        public bool Expanded
        {
            get { return m_Expanded; }
            set { m_Expanded = value; }
        }


        /// <summary>
        /// Index
        /// </summary>
        public int Index
        {
            set { m_Index = value; }
            get { return m_Index; }
        }

        /// <summary>
        /// ParentIndex
        /// </summary>
        public int ParentIndex
        {
            set { m_ParentIndex = value; }
            get { return m_ParentIndex; }
        }

        #endregion
    }
}

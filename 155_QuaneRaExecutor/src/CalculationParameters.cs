/*
 * Plain mutable parameter holders with no logic of their own. CalculationParameters gathers the
 * options a member calculation or expansion request carries, such as the parent to expand,
 * drilled-down and pick-list members, level count, search pattern and inversion.
 * FixDrillPathParameters gathers the drilled-down members and a collapsed member for adjusting a
 * drill path. Every property only reads or writes its backing field, so callers set what they need
 * and leave the rest at its default.
 */
using System.Collections.Generic;

namespace QuaneRa.Executor
{
    /// <summary>
    /// Every field starts at its type default (false, null or 0) except FixVariables, which starts
    /// true. A reader must therefore treat null arrays, a null ParentToExpand and a LevelsToExpand
    /// of 0 as simply unset.
    /// </summary>
    public class CalculationParameters
    {
        private bool m_bRootMembers;
        /// <summary>
        /// Initialized to true, so a fresh instance reports FixVariables as true unless a caller
        /// explicitly sets it to false.
        /// </summary>
        private bool m_bFixVariables = true;
        private string m_strParent;
        private string[] m_strDrilledDownMembers;
        private string m_strRollUpMember;
        private string[] m_strPickListMembers;
        private int m_iLevels;
        private int m_iSearchBy;
        private string m_sPattern;

        private bool m_bNot;
        private bool m_bGetLevelForAlea;
        private bool m_bIgnoreDataFilters;
        private string m_strExpandedMemberDrillPath;
        private AdditionalOperation m_AdditionalOperation;
        private System.Collections.Generic.List<string> m_ValidatedMembers;
        private bool m_bHasCalculations;
        private bool m_supressEmptyMembers;

        public bool SupressEmptyMembers
        {
            get { return m_supressEmptyMembers; }
            set { m_supressEmptyMembers = value; }
        }

        public bool RootMembers
        {
            get { return m_bRootMembers; }
            set { m_bRootMembers = value; }
        }
        public string ParentToExpand
        {
            get { return m_strParent; }
            set { m_strParent = value; }
        }
        /// <summary>
        /// The getter returns the stored array reference itself, so element changes made through it
        /// are seen by every other holder of this instance.
        /// </summary>
        public string[] DrilledDownMembers
        {
            get { return m_strDrilledDownMembers; }
            set { m_strDrilledDownMembers = value; }
        }
        public bool FixVariables
        {
            get { return m_bFixVariables; }
            set { m_bFixVariables = value; }
        }
        public bool HasCalculations
        {
            get { return m_bHasCalculations; }
            set { m_bHasCalculations = value; }
        }
        public string RollUpMember
        {
            get { return m_strRollUpMember; }
            set { m_strRollUpMember = value; }
        }
        public string[] PickListMembers
        {
            get { return m_strPickListMembers; }
            set { m_strPickListMembers = value; }
        }
        public int LevelsToExpand
        {
            get { return m_iLevels; }
            set { m_iLevels = value; }
        }
        public int SearchBy
        {
            get { return m_iSearchBy; }
            set { m_iSearchBy = value; }
        }
        public string SearchPattern
        {
            get { return m_sPattern; }
            set { m_sPattern = value; }
        }
        public bool InvertedSearch
        {
            get { return m_bNot; }
            set { m_bNot = value; }
        }
        public bool GetLevelForAlea
        {
            get { return m_bGetLevelForAlea; }
            set { m_bGetLevelForAlea = value; }
        }
        public bool IgnoreDataFilters
        {
            get { return m_bIgnoreDataFilters; }
            set { m_bIgnoreDataFilters = value; }
        }
        public string ExpandedMemberDrillPath
        {
            get { return m_strExpandedMemberDrillPath; }
            set { m_strExpandedMemberDrillPath = value; }
        }
        public AdditionalOperation AdditionalOperation
        {
            get { return m_AdditionalOperation; }
            set { m_AdditionalOperation = value; }
        }

        /// <summary>
        /// Null until assigned. The list is stored and returned by reference, so members added
        /// through the getter land in this object's own list.
        /// </summary>
        public List<string> ValidatedMembers
        {
            get { return m_ValidatedMembers; }
            set { m_ValidatedMembers = value; }
        }
    }

    /// <summary>
    /// Same plain pattern as above: three independent values defaulting to null, null and false.
    /// Nothing checks that CollapsedMember appears in DrilledDownMembers.
    /// </summary>
    public class FixDrillPathParameters
    {
        private string[] m_strDrilledDownMembers;
        private string m_strCollapsedMember;
        private bool m_bOnlyRemoveChildrenOfCollapsedMember;

        public string[] DrilledDownMembers
        {
            get { return m_strDrilledDownMembers; }
            set { m_strDrilledDownMembers = value; }
        }
        public string CollapsedMember
        {
            get { return m_strCollapsedMember; }
            set { m_strCollapsedMember = value; }
        }
        public bool OnlyRemoveChildrenOfCollapsedMember
        {
            get { return m_bOnlyRemoveChildrenOfCollapsedMember; }
            set { m_bOnlyRemoveChildrenOfCollapsedMember = value; }
        }
    } 
}

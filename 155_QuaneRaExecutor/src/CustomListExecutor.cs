/*
 * Picks the starting members for a list over a custom hierarchy. The base class then filters,
 * sorts and trims them. The result is either every member of the hierarchy or only the direct
 * children of one member named in the list's structure selection. The member collection is read
 * fresh from the hierarchy on each call.
 */
using System;
using System.Collections.Generic;

using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseObjectModel.Custom;
using EltaNor.Common;
using AlnoLix.Tools;

namespace QuaneRa.Executor
{
    using ListObjectModel;

    internal sealed class CustomListExecutor : CustomListExecutorBase, IListExecutor
    {
        private ICustomHierarchy m_hierarchy;

        public CustomListExecutor(IObjectModelRoot root, ICustomHierarchy hierarchy, IListExecutorCallback callback) : base(root, callback)
        {
            m_hierarchy = hierarchy;
        }

        /// <summary>
        /// Only the first selection entry is checked. When it is a Children entry, a member is kept
        /// only when its parent matches the requested name. Otherwise every member is returned in
        /// collection order.
        /// </summary>
        protected override MemberBaseCollection DoStructureSelection(CustomListModel listModel)
        {
            IMembers mems = m_hierarchy.MembersCollection;
            MemberBaseCollection resMems = new MemberBaseCollection();

            bool isChildrenNeeded = false;
            string memberToExpand = "";

            if (listModel.StructureSelection != null
                && listModel.StructureSelection.Enable.Value
                && listModel.StructureSelection.Selections.Count > 0
                && listModel.StructureSelection.Selections[0] is Children)
            {
                isChildrenNeeded = true;
                // The name is lowercased so that the string fallback below is case-insensitive.
                memberToExpand = (listModel.StructureSelection.Selections[0] as Children).MemberUName.Value.ToLowerInvariant();
            }

            Guid memToExpandId = Guid.Empty;
            // When the name resolves to a member, parents are matched by ID. When it does not,
            // each parent's lowercased unique name is compared as text.
            IMember m = mems[memberToExpand];
            if (m != null)
            {
                memToExpandId = m.ID;
            }

            IMember parent = null;
            foreach (IMember member in mems)
            {
                if (isChildrenNeeded)
                {
                    parent = member.Parent;
                    // Members with no parent are never children, so they are dropped whenever a
                    // Children selection is active.
                    if (parent != null)
                    {
                        if (memToExpandId != Guid.Empty)
                        {
                            if (parent.ID == memToExpandId)
                            {
                                resMems.Add(member);
                            }
                        }
                        else
                        {
                            if (parent.UniqueName.ToLowerInvariant() == memberToExpand)
                            {
                                resMems.Add(member);
                            }
                        }
                    }
                }
                else
                {
                    resMems.Add(member);
                }
            }
            return resMems;
        }
    }
}

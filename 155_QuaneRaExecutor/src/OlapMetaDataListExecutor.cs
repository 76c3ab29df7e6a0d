/*
 * Supplies the starting members for lists over an OLAP metadata tree rooted at a given member. The
 * base class then handles filtering, sorting and trimming. A Children selection yields the direct
 * children of the member found by name. Without one, the result is the descendants the root
 * returns. The name is passed as given, with no lowercasing.
 */
using System.Collections.Generic;

using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseObjectModel.Custom;
using EltaNor.Common;
using AlnoLix.Tools;

namespace QuaneRa.Executor
{
    using ListObjectModel;

    internal sealed class OlapMetaDataListExecutor : CustomListExecutorBase, IListExecutor
    {
        private IOlapMetaDataMember rootMember;

        public OlapMetaDataListExecutor(IObjectModelRoot root, IOlapMetaDataMember rootMember, IListExecutorCallback callback)
            : base(root, callback)
        {
            this.rootMember = rootMember;
        }

        protected override MemberBaseCollection DoStructureSelection(CustomListModel listModel)
        {
            MemberBaseCollection resMems = new MemberBaseCollection();

            bool isChildrenNeeded = false;
            IOlapMetaDataMember memberToExpand = null;

            if (listModel.StructureSelection != null
                && listModel.StructureSelection.Enable.Value
                && listModel.StructureSelection.Selections.Count > 0
                && listModel.StructureSelection.Selections[0] is Children)
            {
                isChildrenNeeded = true;
                string memberExpandName = (listModel.StructureSelection.Selections[0] as Children).MemberUName.Value;
                // Only the first selection entry is consulted, and its name is passed to
                // FindMember unchanged.
                memberToExpand = rootMember.FindMember(memberExpandName);
            }

            if (isChildrenNeeded)
            {
                // A name that FindMember cannot resolve produces an empty collection, not the full
                // member set.
                if (memberToExpand != null)
                {
                    foreach (IOlapMetaDataMember member in memberToExpand.Children)
                    {
                        resMems.Add(member);
                    }
                }
            }
            else
            {
                // Without a Children selection, every member GetDescendants(true) returns is added
                // in the order it yields them.
                foreach (IOlapMetaDataMember member in rootMember.GetDescendants(true))
                {
                    resMems.Add(member);
                }
            } 

            return resMems;
        }
    }
}

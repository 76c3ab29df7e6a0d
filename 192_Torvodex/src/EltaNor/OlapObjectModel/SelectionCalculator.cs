/*
 * Turns a list's member rows and a set of selections into the ordered list of members those
 * selections pick. CalculateMembers clears the shared dictionaries and reads the rows once. Each
 * Member, Level and Range selection tests the current row, and when a Children or Descendants
 * selection is present every row is also recorded in a child-to-parent tree. Those two kinds are
 * resolved against the tree after the reader closes. Matches land in membersCache with the row
 * index where each was first found, and the result is those members sorted by that index. The
 * dictionaries are instance fields reused by each call, so calls on one instance must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvodex.Olap.ObjectModel;
using EltaNor.DatabaseObjectModel;
using QuaneRa.Executor.ListObjectModel;

namespace EltaNor.OlapObjectModel
{
    public class SelectionCalculator
    {
        /// <summary>
        /// Hashes on UniqueName alone and leaves equality to IndexedUniqueName.Equals through the
        /// default comparer, so branches treats two entries with the same unique name as one key
        /// whatever their Index or Caption.
        /// </summary>
        public class IndexedUniqueNameEqUniqueName : EqualityComparer<IndexedUniqueName>
        {
            public override int GetHashCode(IndexedUniqueName member)
            {
                return member.UniqueName.GetHashCode();
            }

            public override bool Equals(IndexedUniqueName member1, IndexedUniqueName member2)
            {
                return EqualityComparer<IndexedUniqueName>.Default.Equals(member1, member2);
            }
        }

        /// <summary>
        /// Pairs a member with the row index where it was read; Index -1 marks a member known only
        /// as an ancestor and not yet read as a row. Equality compares unique names only,
        /// case-sensitively; object.Equals and GetHashCode are not overridden, which is why the
        /// dictionary needs the separate comparer.
        /// </summary>
        public class IndexedUniqueName : IEquatable<IndexedUniqueName>
        {
            int index;
            SimpleMember name;
            public IndexedUniqueName(int index, string uniqueName, string caption)
            {
                this.index = index;
                this.name = new SimpleMember(uniqueName, caption);
            }
            /// <summary>
            /// Index and Caption are settable because UpdateMemberIndex fills them in on an
            /// existing branches key once its row is read; the key is still found afterwards
            /// because its hash rests only on UniqueName.
            /// </summary>
            public int Index { get { return index; } set { index = value; } }
            public string UniqueName { get { return name.UniqueName; } }
            public string Caption { get { return name.Caption; } set { name.Caption = value; } }
            public SimpleMember Name { get { return name; } set { name = value; } }
            public bool Equals(IndexedUniqueName other)
            {
                return string.Compare(this.name.UniqueName, other.name.UniqueName, false) == 0;
            }
        }
        /// <summary>
        /// The list given to the last Calculate call; GetParent and ProcessLevel read its hierarchy
        /// when it is an IOlapList.
        /// </summary>
        Torvodex.Olap.ObjectModel.IList list;
        /// <summary>
        /// Members chosen so far, each with the row index where it was first added; AddToCache
        /// never overwrites, and the final result is sorted by this index. The
        /// ParameterValueEqUniqueName comparer decides which members count as duplicates.
        /// </summary>
        Dictionary<SimpleMember, int> membersCache = new Dictionary<SimpleMember, int>(new ParameterValueEqUniqueName());
        /// <summary>
        /// Ranges whose From member has been read but whose To member has not, each with the rows
        /// collected since; an entry is removed once its range closes.
        /// </summary>
        Dictionary<QuaneRa.Executor.ListObjectModel.RangeBase, System.Collections.Generic.List<IndexedUniqueName>> ranges = new Dictionary<QuaneRa.Executor.ListObjectModel.RangeBase, System.Collections.Generic.List<IndexedUniqueName>>();
        /// <summary>
        /// For an open RangeOnLevel, the level unique name of its From row; only rows on that level
        /// are collected into the range.
        /// </summary>
        Dictionary<QuaneRa.Executor.ListObjectModel.RangeBase, string> levels = new Dictionary<QuaneRa.Executor.ListObjectModel.RangeBase, string>();
        /// <summary>
        /// Child-to-parent tree for Children and Descendants selections. A parent value is the very
        /// object stored as its key wherever GetChild or the path walk finds one, so a later Index
        /// change made by UpdateMemberIndex is seen through every link to it. Above the topmost
        /// ancestor the chain ends at an object with an empty unique name that is not itself a key.
        /// </summary>
        Dictionary<IndexedUniqueName, IndexedUniqueName> branches = new Dictionary<IndexedUniqueName, IndexedUniqueName>(new IndexedUniqueNameEqUniqueName());

        /// <summary>
        /// Stores list and appends every one of its rows to members with no filtering; members is
        /// only added to, and stays unchanged when list is null or Calculate returns no reader.
        /// </summary>
        public void CalculateAllMembers(Torvodex.Olap.ObjectModel.IList list, ref System.Collections.Generic.List<SimpleMember> members)
        {
            IMemberDataReader reader = null;
            if (list != null)
            {
                this.list = list;
                reader = list.Calculate(false);
                if (reader != null)
                {
                    while (reader.Read())
                    {
                        members.Add(new SimpleMember(reader.MEMBER_UNIQUE_NAME, reader.MEMBER_CAPTION));
                    }
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Replaces members with the selected members in row order; members is left as it was when
        /// list is null or Calculate returns no reader.
        /// </summary>
        public void CalculateMembers(Torvodex.Olap.ObjectModel.IList list, QuaneRa.Executor.ListObjectModel.StructureSelection selections, ref System.Collections.Generic.List<SimpleMember> members)
        {
            IMemberDataReader reader = null;
            if (list != null)
            {
                this.list = list;
                reader = list.Calculate(false);
                if (reader != null)
                {
                    // Member and Range selections are removed from this clone once they are
                    // satisfied, which lets the scan stop early.
                    StructureSelection currentSelection = selections.Clone() as StructureSelection;

                    // Clears the state left by an earlier call so its matches, open ranges and
                    // tree do not leak into this one.
                    InitializeManager();

                    int rowIndex = 0;
                    while (reader.Read())
                    {
                        // rowIndex is post-incremented, so the first row gets index 0.
                        // ProcessSelections returns false once the clone has no selections left,
                        // which ends the read. Level, Children, Descendants, Function, Set and
                        // Parameter selections are never removed, so any one of them keeps the
                        // scan going to the last row.
                        if (!ProcessSelections(rowIndex++, reader, currentSelection))
                        {
                            break;
                        }
                    }
                    reader.Close();
                    // Children and Descendants are resolved only after every row is in branches,
                    // since a child row can come before its parent row.
                    if (branches.Count > 0)
                    {
                        foreach (QuaneRa.Executor.ListObjectModel.Selection selection in currentSelection.Selections)
                        {
                            switch (selection.SelectionType)
                            {
                                case SelectionType.Children:
                                    ProcessChildren(new IndexedUniqueName(-1, selection.UniqueName, selection.UniqueName.Caption));
                                    break;
                                case SelectionType.Descendants:
                                    ProcessDescendants(new IndexedUniqueName(-1, selection.UniqueName, selection.UniqueName.Caption));
                                    break;
                            }
                        }
                    }
                    // Example: a cache holding B at 2, A at 0 and C at 5 yields the list A, B, C.
                    members = new System.Collections.Generic.List<SimpleMember>();
                    foreach (KeyValuePair<SimpleMember, int> item in membersCache.OrderBy(key => key.Value))
                    {
                        members.Add(item.Key);
                    }
                }
            }
        }

        #region CalculateMembers management

        /// <summary>
        /// The Count checks only skip Clear on empty dictionaries; afterwards all four are empty.
        /// </summary>
        private void InitializeManager()
        {
            if (membersCache.Count > 0)
            {
                membersCache.Clear();
            }
            if (ranges.Count > 0)
            {
                ranges.Clear();
            }
            if (levels.Count > 0)
            {
                levels.Clear();
            }
            if (branches.Count > 0)
            {
                branches.Clear();
            }
        }

        /// <summary>
        /// Tests one row against every remaining selection and returns whether any selections
        /// remain. Satisfied selections are gathered and removed after the loop so that Selections
        /// is not changed while it is being enumerated. Function, Set and Parameter selections are
        /// ignored here.
        /// </summary>
        private bool ProcessSelections(int index, IMemberDataReader reader, QuaneRa.Executor.ListObjectModel.StructureSelection structure)
        {
            List<QuaneRa.Executor.ListObjectModel.Selection> selectionsToRemove = new List<QuaneRa.Executor.ListObjectModel.Selection>();
            bool bBranchesRequired = false;
            foreach (QuaneRa.Executor.ListObjectModel.Selection selection in structure.Selections)
            {
                switch (selection.SelectionType)
                {
                    case SelectionType.Member:
                        if (ProcessMember(index, reader, (selection as MemberSelection).UniqueName.Value))
                        {
                            selectionsToRemove.Add(selection);
                        }
                        break;
                    case SelectionType.Level:
                        ProcessLevel(index, reader, (selection as LevelSelection).UniqueName.Value);
                        break;
                    case SelectionType.RangeOnLevel:
                    case SelectionType.Range:
                        if (ProcessRange(index, reader, selection as QuaneRa.Executor.ListObjectModel.RangeBase))
                        {
                            selectionsToRemove.Add(selection);
                        }
                        break;
                    case SelectionType.Children:
                    case SelectionType.Descendants:
                        // Only a flag is set, so the row enters branches once however many
                        // Children or Descendants selections there are.
                        bBranchesRequired = true;
                        break;
                    case SelectionType.Function:
                        break;
                    case SelectionType.Set:
                        break;
                    case SelectionType.Parameter:
                        break;
                }
            }
            if (bBranchesRequired)
            {
                AddBranch(index, reader);
            }
            foreach(QuaneRa.Executor.ListObjectModel.Selection selection in selectionsToRemove)
            {
                structure.Selections.Remove(selection);
            }
            if (structure.Selections.Count <= 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds every row-backed member whose nearest row-backed ancestor has the parent's unique
        /// name, compared case-insensitively. Ancestors at Index -1 are skipped over, so a child
        /// matches only when the selected member was itself read as a row. Example: rows A at 0 and
        /// A.B at 1 give the link A.B to A with A's Index 0, so A.B is added at index 1.
        /// </summary>
        private void ProcessChildren(IndexedUniqueName parent)
        {
            foreach (IndexedUniqueName branch in branches.Keys)
            {
                if (branch.Index != -1)
                {
                    IndexedUniqueName idxUniqueName = GetFirstExistingParent(branch);
                    if (idxUniqueName != null && string.Compare(parent.UniqueName, idxUniqueName.UniqueName, true) == 0)
                    {
                        AddToCache(branch.Index, branch.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Walks up from child until it reaches a parent whose Index is not -1 and returns that
        /// parent; returns null once the walk reaches an object that is not a key, such as the
        /// empty-named top.
        /// </summary>
        private IndexedUniqueName GetFirstExistingParent(IndexedUniqueName child)
        {
            if(branches.ContainsKey(child))
            {
                if (branches[child].Index == -1)
                {
                    return GetFirstExistingParent(branches[child]);
                }
                return branches[child];
            }
            return null;
        }

        /// <summary>
        /// Adds every row-backed member that has the parent's unique name anywhere above it; the
        /// parent itself is not added because IsAncestor starts from a member's parent link.
        /// </summary>
        private void ProcessDescendants(IndexedUniqueName parent)
        {
            foreach (IndexedUniqueName branch in branches.Keys)
            {
                if (branch.Index != -1 && IsAncestor(branch, parent.UniqueName))
                {
                    AddToCache(branch.Index, branch.Name);
                }
            }
        }
        
        /// <summary>
        /// Compares each ancestor case-insensitively, moving one link up per call, and returns
        /// false at the first object that is not a key in branches.
        /// </summary>
        private bool IsAncestor(IndexedUniqueName child, string parentUniqueName)
        {
            if(branches.ContainsKey(child))
            {
                return string.Compare(branches[child].UniqueName, parentUniqueName, true) == 0 || IsAncestor(branches[child], parentUniqueName);
            }
            return false;
        }

        /// <summary>
        /// Records the current row under its parent. When the member is already a key, having been
        /// added earlier as someone's ancestor, its Index and Caption are filled in instead; a
        /// member read twice keeps its first index, because UpdateMemberIndex only changes entries
        /// still at -1.
        /// </summary>
        private void AddBranch(int index, IMemberDataReader reader)
        {
            IndexedUniqueName parentIdxUniqueName = GetParent(reader);
            IndexedUniqueName childIndexUniqueName = new IndexedUniqueName(index, reader.MEMBER_UNIQUE_NAME, reader.MEMBER_CAPTION);
            if (!branches.ContainsKey(childIndexUniqueName))
            {
                branches.Add(childIndexUniqueName, parentIdxUniqueName);
            }
            else
            {
                UpdateMemberIndex(index, childIndexUniqueName.UniqueName, childIndexUniqueName.Caption);
            }
        }

        /// <summary>
        /// Returns the parent object that the current row is linked to. If the reader's parent name
        /// is already a key, that key object is returned. Otherwise the hierarchy's ascendant path
        /// for the member is added link by link under an empty-named top, existing keys are reused,
        /// and the object for the last name in the path is returned. Without an IOlapList,
        /// hierarchy or path, a fresh -1 object named after the parent comes back and is not added
        /// to branches.
        /// </summary>
        private IndexedUniqueName GetParent(IMemberDataReader reader)
        {
            IndexedUniqueName parentIdxUniqueName = new IndexedUniqueName(-1, reader.PARENT_UNIQUE_NAME, reader.PARENT_UNIQUE_NAME);
            if (!branches.ContainsKey(parentIdxUniqueName))
            {
                Torvodex.Olap.ObjectModel.IOlapList olapList = list as Torvodex.Olap.ObjectModel.IOlapList;
                if (olapList != null && olapList.Hierarchy != null)
                {
                    IAscendants asc = olapList.Hierarchy.GetAscendants(new string[1] { reader.MEMBER_UNIQUE_NAME });
                    if (asc != null)
                    {
                        System.Collections.Generic.List<string> path = asc.GetPath(reader.MEMBER_UNIQUE_NAME, false);
                        if (path != null)
                        {
                            // Top of the chain: the first path name is linked to this object,
                            // whose empty unique name is never added as a key.
                            parentIdxUniqueName = new IndexedUniqueName(-1, "", "");
                            foreach (string uuName in path)
                            {
                                IndexedUniqueName child = new IndexedUniqueName(-1, uuName, uuName);
                                if (!branches.ContainsKey(child))
                                {
                                    branches.Add(child, parentIdxUniqueName);
                                    parentIdxUniqueName = child;
                                }
                                else
                                {
                                    // An existing key is reused rather than replaced, so its
                                    // current parent link and any Index already set are kept.
                                    parentIdxUniqueName = this.GetChild(child.UniqueName, branches);
                                }
                            }
                            return parentIdxUniqueName;
                        }
                    }
                }
            }
            else
            {
                parentIdxUniqueName = this.GetChild(reader.PARENT_UNIQUE_NAME, branches);
            }
            return parentIdxUniqueName;
        }

        /// <summary>
        /// Scans the keys for a case-sensitive unique-name match so the caller gets the stored
        /// object rather than an equal copy; when none matches, a new -1 object with an empty name
        /// is returned.
        /// </summary>
        private IndexedUniqueName GetChild<TValue>(string uniqueName, Dictionary<IndexedUniqueName, TValue> dictionary)
        {
            foreach (IndexedUniqueName item in dictionary.Keys)
            {
                if (string.Compare(item.UniqueName, uniqueName, false) == 0)
                {
                    return item;
                }
            }
            return new IndexedUniqueName(-1, "", "");
        }

        /// <summary>
        /// Changes the stored key object itself, so every parent link that references it sees the
        /// new Index; the dictionary still finds the key because its hash depends only on
        /// UniqueName. Only the first matching entry still at -1 is changed.
        /// </summary>
        private void UpdateMemberIndex(int index, string memberUniqueName, string memberCaption)
        {
            foreach (IndexedUniqueName branch in branches.Keys)
            {
                if (string.Compare(branch.UniqueName, memberUniqueName, false) == 0 && branch.Index == -1)
                {
                    IndexedUniqueName matchedUniqueName = branch;
                    matchedUniqueName.Index = index;
                    matchedUniqueName.Caption = memberCaption;
                    break;
                }
            }
        }

        /// <summary>
        /// The first write wins: a member picked by several selections keeps the row index where it
        /// was first added.
        /// </summary>
        private void AddToCache(int index, SimpleMember name)
        {
            if (!membersCache.ContainsKey(name))
            {
                membersCache.Add(name, index);
            }
        }

        /// <summary>
        /// Returns true on a case-insensitive match so the caller drops the selection; later rows
        /// with the same name are not tested against it.
        /// </summary>
        private bool ProcessMember(int index, IMemberDataReader reader, string selectionUniqueName)
        {
            if (string.Compare(reader.MEMBER_UNIQUE_NAME, selectionUniqueName, true) == 0)
            {
                AddToCache(index, new SimpleMember(reader.MEMBER_UNIQUE_NAME, reader.MEMBER_CAPTION));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Looks up the selection's level number in the hierarchy and adds the row when its
        /// LEVEL_NUMBER equals it. Does nothing when list is not an IOlapList or has no hierarchy
        /// or levels.
        /// </summary>
        private void ProcessLevel(int index, IMemberDataReader reader, string selectionUniqueName)
        {
            Torvodex.Olap.ObjectModel.IOlapList olapList = list as Torvodex.Olap.ObjectModel.IOlapList;
            if (olapList != null && olapList.Hierarchy != null && olapList.Hierarchy.Levels != null)
            {
                int nLevel = olapList.Hierarchy.Levels[selectionUniqueName].Number;
                if (reader.LEVEL_NUMBER == nLevel)
                {
                    AddToCache(index, new SimpleMember(reader.MEMBER_UNIQUE_NAME, reader.MEMBER_CAPTION));
                }
            }
        }

        /// <summary>
        /// Routes the row by its place in the range: the From member opens it, the To member closes
        /// it, and any other row is added if the range is open. The return value tells the caller
        /// whether to remove the selection.
        /// </summary>
        private bool ProcessRange(int index, IMemberDataReader reader, QuaneRa.Executor.ListObjectModel.RangeBase range)
        {
            if (string.Compare(reader.MEMBER_UNIQUE_NAME, range.From.MemberUName.Value, true) == 0)
            {
                return AddRange(range, index, reader);
            }
            else if (string.Compare(reader.MEMBER_UNIQUE_NAME, range.To.MemberUName.Value, true) == 0)
            {
                return AddIndexedUniqueNameToRange(range, new IndexedUniqueName(index, reader.MEMBER_UNIQUE_NAME, reader.MEMBER_CAPTION), reader, true);
            }
            return AddIndexedUniqueNameToRange(range, new IndexedUniqueName(index, reader.MEMBER_UNIQUE_NAME, reader.MEMBER_CAPTION), reader, false);
        }

        /// <summary>
        /// Opens the range on its From row and, for RangeOnLevel, records that row's level. When
        /// From and To name the same member, compared case-insensitively, the range closes on this
        /// same row holding just that member.
        /// </summary>
        private bool AddRange(QuaneRa.Executor.ListObjectModel.RangeBase range, int index, IMemberDataReader reader)
        {
            if (!ranges.ContainsKey(range))
            {
                ranges.Add(range, new System.Collections.Generic.List<IndexedUniqueName>());
                if (range.SelectionType == SelectionType.RangeOnLevel && !levels.ContainsKey(range))
                {
                    levels.Add(range, reader.LEVEL_UNIQUE_NAME);
                }
            }
            if (string.Compare(range.From.MemberUName.Value, range.To.MemberUName.Value, true) == 0)
            {
                return AddIndexedUniqueNameToRange(range, new IndexedUniqueName(index, reader.MEMBER_UNIQUE_NAME, reader.MEMBER_CAPTION), reader, true);
            }
            return AddIndexedUniqueNameToRange(range, new IndexedUniqueName(index, reader.MEMBER_UNIQUE_NAME, reader.MEMBER_CAPTION), reader, false);
        }

        /// <summary>
        /// Returns bLastOne whether or not the range was open, so a To row read before its From row
        /// removes the selection with nothing collected. On closing, the collected rows go to the
        /// cache with their own row indices and the range's entries are dropped. Example: rows X at
        /// 0, Y at 1 and Z at 2 with a Range from X to Z collect all three and add them at 0, 1 and
        /// 2.
        /// </summary>
        private bool AddIndexedUniqueNameToRange(QuaneRa.Executor.ListObjectModel.RangeBase range, IndexedUniqueName idxUniqueName, IMemberDataReader reader, bool bLastOne)
        {
            if (ranges.ContainsKey(range))
            {
                switch (range.SelectionType)
                {
                    case SelectionType.RangeOnLevel:
                        // Rows on other levels are skipped, the To row included, but the range
                        // still closes when the To row arrives.
                        if (levels.ContainsKey(range) && string.Compare(levels[range], reader.LEVEL_UNIQUE_NAME, true) == 0)
                        {
                            ranges[range].Add(idxUniqueName);
                        }
                        break;
                    case SelectionType.Range:
                        ranges[range].Add(idxUniqueName);
                        break;
                }
                if (bLastOne)
                {
                    foreach (IndexedUniqueName idxUName in ranges[range])
                    {
                        AddToCache(idxUName.Index, idxUName.Name);
                    }
                    ranges.Remove(range);
                    if (range.SelectionType == SelectionType.RangeOnLevel)
                    {
                        levels.Remove(range);
                    }
                }
            }
            return bLastOne;
        }

        #endregion
    }
}

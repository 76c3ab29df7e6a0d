/*
 * Works out which members of a calculated list satisfy a set of structure selections, and returns
 * their unique names in the order the reader produced them. CalculateMembers reads the list's rows
 * one by one and hands each to ProcessSelections. ProcessSelections matches members, levels and
 * ranges against a cloned selection set and drops selections once they are fully satisfied.
 * Matches go into membersCache, keyed by unique name, with the row index at which each was first
 * seen. While a Children or Descendants selection is present, every row is also recorded in a
 * child-to-parent tree, which is walked after reading ends to add the matching children or
 * descendants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuaneRa.Executor.ListObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.DatabaseObjectModel;

namespace EltaNor.Forms
{
    public class SelectionManager
    {
        /// <summary>
        /// Set on every CalculateMembers call with a non-null list. GetParent and ProcessLevel cast
        /// it to IOlapList to reach the hierarchy, and skip that work when the cast fails or the
        /// hierarchy is null.
        /// </summary>
        private IList list;
        /// <summary>
        /// Maps a matched member unique name to the row index at which it was first cached; that
        /// row index later fixes the output order. Keys are compared with the default
        /// case-sensitive string comparer.
        /// </summary>
        private readonly Dictionary<String, Int32> membersCache = new Dictionary<String, Int32>();
        /// <summary>
        /// Lets branches be keyed by unique name alone. The hash comes from UniqueName and equality
        /// goes through IndexedUniqueName.Equals, so two instances with the same name but different
        /// Index values are the same key. Without this comparer the dictionary would fall back to
        /// reference hashing, because IndexedUniqueName does not override GetHashCode.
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
        /// Pairs a member name with the reader row it came from; Index -1 marks a node known only
        /// as an ancestor or placeholder, not yet read as a row. It is a mutable class, so an
        /// instance stored both as a key and as another entry's parent value is shared, and an
        /// update to its Index is seen through both.
        /// </summary>
        public class IndexedUniqueName : IEquatable<IndexedUniqueName>
        {
            public IndexedUniqueName(Int32 index, String uniqueName)
            {
                Index = index;
                UniqueName = uniqueName;
            }

            public Int32 Index;
            public String UniqueName;

            /// <summary>
            /// Compares names case-sensitively and ignores Index; object.Equals is not overridden,
            /// so only generic equality uses this.
            /// </summary>
            public bool Equals(IndexedUniqueName other)
            {
                return String.Compare(UniqueName, other.UniqueName, false) == 0;
            }
        }

        /// <summary>
        /// Holds child-to-parent links for rows read while a Children or Descendants selection
        /// exists, plus any ancestors taken from the hierarchy path. A parent value is normally the
        /// same object as that parent's own key, so walking up the chain means repeated lookups of
        /// the value just returned.
        /// </summary>
        private readonly Dictionary<IndexedUniqueName, IndexedUniqueName> branches;
        /// <summary>
        /// Holds the members collected for each range that has met its From member but not yet its
        /// To member; an entry is created at From and removed once To is read.
        /// </summary>
        private readonly Dictionary<RangeBase, List<IndexedUniqueName>> ranges = new Dictionary<RangeBase, List<IndexedUniqueName>>();
        /// <summary>
        /// For level ranges only, holds the level unique name of the From member; later rows join
        /// the range only when their level name matches.
        /// </summary>
        private readonly Dictionary<RangeBase, String> levels = new Dictionary<RangeBase, String>();

        public SelectionManager()
        {
            var comparer = new IndexedUniqueNameEqUniqueName();
            branches = new Dictionary<IndexedUniqueName, IndexedUniqueName>(comparer);
        }

        /// <summary>
        /// Does nothing, and leaves members unchanged, when list is null or Calculate returns no
        /// reader; otherwise members is replaced with a new list.
        /// </summary>
        public void CalculateMembers(IList list, StructureSelection selections, ref List<String> members)
        {
            IMemberDataReader reader = null;

            if (list != null)
            {
                this.list = list;

                reader = list.Calculate(false);

                if (reader != null)
                {
                    // ProcessSelections removes satisfied selections from this copy as rows are
                    // read.
                    var structure = selections.Clone() as StructureSelection;

                    InitializeManager();
                    var index = 0;
                    while (reader.Read())
                    {
                        // Once ProcessSelections reports that no selections remain, the reader is
                        // closed and the remaining rows are skipped. Level, caption, color,
                        // children and descendants selections are never removed, so any one of
                        // them keeps the loop running to the last row.
                        if (ProcessSelections(index++, reader, structure) == false)
                        {
                            reader.Close();
                            break;
                        }
                    }

                    // Branches exist only if a Children or Descendants selection was present, and
                    // such selections are never removed from the clone, so they are still here to
                    // be resolved against the full tree. The parent index -1 is unused, because
                    // only its name is compared.
                    if (branches.Count > 0)
                    {
                        foreach (var selection in structure.Selections)
                        {
                            switch (selection.SelectionType)
                            {
                                case SelectionType.MemberSelection:
                                    break;
                                case SelectionType.LevelSelection:
                                    break;
                                case SelectionType.Children:
                                    ProcessChildren(new IndexedUniqueName(-1, selection.UniqueName));
                                    break;
                                case SelectionType.Descendants:
                                    ProcessDescendants(new IndexedUniqueName(-1, selection.UniqueName));
                                    break;
                                case SelectionType.CaptionRange:
                                    break;
                                case SelectionType.ColorRange:
                                    break;
                                case SelectionType.MemberRange:
                                    break;
                                case SelectionType.LevelRange:
                                    break;
                            }
                        }
                    }

                    // Cache order is not insertion order, so entries are sorted by row index: a
                    // member matched at row 7, followed later by a range flushed with rows 3 to 6,
                    // comes out as rows 3, 4, 5, 6, 7.
                    members = new List<string>();
                    foreach (var item in membersCache.OrderBy(key => key.Value))
                    {
                        members.Add(item.Key);
                    }
                }
            }
        }
        /// <summary>
        /// Clears state left by an earlier call, so matches and branches from a previous list do
        /// not carry into this one.
        /// </summary>
        private void InitializeManager()
        {
            if (membersCache.Count > 0) membersCache.Clear();
            if (ranges.Count > 0) ranges.Clear();
            if (levels.Count > 0) levels.Clear();
            if (branches.Count > 0) branches.Clear();
        }
        /// <summary>
        /// Tests one reader row against every selection still in the structure and returns false
        /// when none remain, which stops reading. Member and range selections are removed once
        /// satisfied: a member selection by its one matching row, a range by reading its To member.
        /// </summary>
        private bool ProcessSelections(Int32 index, IMemberDataReader reader, StructureSelection structure)
        {
            List<Selection> selections = new List<Selection>();
            var parentInserted = false;

            foreach (var selection in structure.Selections)
            {
                switch (selection.SelectionType)
                {
                    case SelectionType.MemberSelection:
                        if (ProcessMember(index, reader.MEMBER_UNIQUE_NAME, (selection as MemberSelection).UniqueName.Value))
                            selections.Add(selection);
                        break;

                    case SelectionType.LevelSelection:
                        ProcessLevel(index, reader, (selection as LevelSelection).UniqueName.Value);
                        break;

                    // These need the whole tree, so here the row is only recorded as a branch, and
                    // the selection stays in the structure.
                    case SelectionType.Children:
                    case SelectionType.Descendants:
                        parentInserted = true;
                        break;

                    // These are not evaluated and never removed.
                    case SelectionType.CaptionRange:
                    case SelectionType.ColorRange:
                        break;

                    case SelectionType.MemberRange:
                        if (ProcessRange(index, reader, selection as RangeBase))
                            selections.Add(selection);
                        break;

                    case SelectionType.LevelRange:
                        if (ProcessRange(index, reader, selection as RangeBase))
                            selections.Add(selection);
                        break;
                }
            }
            if (parentInserted) AddBranch(index, reader);

            // Removal waits until the loop ends, because the collection cannot change while it is
            // being enumerated.
            foreach (var item in selections)
            {
                structure.Selections.Remove(item);
            }

            if (structure.Selections.Count <= 0) return false;
            return true;
        }
        /// <summary>
        /// Adds each read row whose nearest read ancestor has the given name. Example: with rows A
        /// (0), B under A (1) and C under B (2), Children of A adds B, whose nearest read ancestor
        /// is A, and skips C, whose nearest is B. Placeholder keys (Index -1) are never added, and
        /// the named member itself is not added here.
        /// </summary>
        private void ProcessChildren(IndexedUniqueName parent)
        {
            foreach (var item in branches.Keys)
            {
                if (item.Index != -1)
                {
                    var noIndexParent = GetFirstExistingParent(item);
                    if (noIndexParent != null)
                    {
                        if (String.Compare(parent.UniqueName, noIndexParent.UniqueName, true) == 0)
                        {
                            AddToCache(item.Index, item.UniqueName);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Walks up the parent links, passing over placeholders with Index -1, and returns the
        /// first ancestor that was read as a row. Returns null when the child has no entry, or when
        /// the walk reaches a placeholder with no entry of its own, such as the empty-named root.
        /// </summary>
        private IndexedUniqueName GetFirstExistingParent(IndexedUniqueName child)
        {
            if (branches.ContainsKey(child))
            {
                if (branches[child].Index == -1)
                {
                    return GetFirstExistingParent(branches[child]);
                }
                else
                {
                    return branches[child];
                }
            }
            return null;
        }
        /// <summary>
        /// Adds each read row that has the given name anywhere in its ancestor chain. With rows A
        /// (0), B under A (1) and C under B (2), Descendants of A adds both B and C, because C's
        /// chain is B and then A.
        /// </summary>
        private void ProcessDescendants(IndexedUniqueName parent)
        {
            foreach (var item in branches.Keys)
            {
                if (item.Index != -1)
                {
                    if (IsAncestor(item, parent.UniqueName) == true)
                    {
                        AddToCache(item.Index, item.UniqueName);
                    }
                }
            }
        }
        /// <summary>
        /// Recurses upward through branches, comparing each parent's name case-insensitively. It
        /// returns false at the first node without an entry, so an ancestor not recorded in
        /// branches is still compared but not walked past.
        /// </summary>
        private bool IsAncestor(IndexedUniqueName child, String parentUniqueName)
        {
            if (branches.ContainsKey(child))
            {
                return String.Compare(branches[child].UniqueName, parentUniqueName, true) == 0 || IsAncestor(branches[child], parentUniqueName);
            }
            return false;
        }
        /// <summary>
        /// Records the current row as a child of its parent. If the name is already a key added
        /// earlier as a path placeholder, that existing key takes this row's index instead of a new
        /// entry being made; a key that already has a row index keeps it.
        /// </summary>
        private void AddBranch(Int32 index, IMemberDataReader reader)
        {
            var parent = GetParent(reader);

            var child = new IndexedUniqueName(index, reader.MEMBER_UNIQUE_NAME);

            if (!branches.ContainsKey(child))
            {
                branches.Add(child, parent);
            }
            else
            {
                UpdateMemberIndex(index, child.UniqueName);
            }
        }
        /// <summary>
        /// Returns the object to store as the row's parent. A parent already in branches is
        /// returned as its existing key, so later index updates reach it. Otherwise, with an OLAP
        /// hierarchy, the member's ascendant path is inserted as a chain of placeholders under an
        /// empty-named root and the last path node is returned. Without a hierarchy or path, a
        /// standalone placeholder with the parent's name is returned and is not added to branches.
        /// </summary>
        private IndexedUniqueName GetParent(IMemberDataReader reader)
        {
            var parent = new IndexedUniqueName(-1, reader.PARENT_UNIQUE_NAME);

            if (!branches.ContainsKey(parent))
            {
                var olapList = list as IOlapList;
                if (olapList != null && olapList.Hierarchy != null)
                {
                    var ascendants = olapList.Hierarchy.GetAscendants(new[] { reader.MEMBER_UNIQUE_NAME });
                    if (ascendants != null)
                    {
                        var path = ascendants.GetPath(reader.MEMBER_UNIQUE_NAME, false);
                        if (path != null)
                        {
                            // This empty-named root tops the chain; it is never a key, so upward
                            // walks end there.
                            parent = new IndexedUniqueName(-1, "");

                            foreach (var item in path)
                            {
                                var child = new IndexedUniqueName(-1, item);

                                if (!branches.ContainsKey(child))
                                {
                                    branches.Add(child, parent);
                                    parent = child;
                                }
                                else
                                {
                                    // Reuses the stored key, so the chain links to the shared
                                    // object rather than a separate one with the same name.
                                    parent = GetChild(child.UniqueName, branches);
                                }
                            }
                            return parent;
                        }
                    }
                }
            }
            else
            {
                parent = GetChild(reader.PARENT_UNIQUE_NAME, branches);
            }
            return parent;
        }
        /// <summary>
        /// Does a linear search for the stored key with this name, using the same case-sensitive
        /// comparison as the dictionary; a fresh placeholder with an empty name is returned when
        /// nothing matches.
        /// </summary>
        private IndexedUniqueName GetChild<TValue>(String uniqueName, Dictionary<IndexedUniqueName, TValue> dictionary)
        {
            foreach (var item in dictionary.Keys)
            {
                if (String.Compare(item.UniqueName, uniqueName, false) == 0)
                {
                    return item;
                }
            }
            return new IndexedUniqueName(-1, "");
        }
        /// <summary>
        /// Because IndexedUniqueName is a class, setting Index on the stored key also updates every
        /// parent value that refers to it, and since the hash depends only on the name, the key
        /// stays findable. Only a placeholder (Index -1) is changed, and only the first match.
        /// </summary>
        private void UpdateMemberIndex(Int32 index, String memberUniqueName)
        {
            foreach (var item in branches.Keys)
            {
                if (String.Compare(item.UniqueName, memberUniqueName, false) == 0 && item.Index == -1)
                {
                    var child = item;
                    child.Index = index;
                    break;
                }
            }
        }
        /// <summary>
        /// Keeps the first index seen for a name, so later matches of the same name do not move it
        /// in the output order.
        /// </summary>
        private void AddToCache(Int32 index, String uniqueName)
        {
            if (!membersCache.ContainsKey(uniqueName))
                membersCache.Add(uniqueName, index);
        }
        /// <summary>
        /// Matches the row against one member selection case-insensitively; the reader's spelling
        /// of the name is what gets cached.
        /// </summary>
        private bool ProcessMember(Int32 index, String memberUniqueName, String selectionUniqueName)
        {
            if (String.Compare(memberUniqueName, selectionUniqueName, true) == 0)
            {
                AddToCache(index, memberUniqueName);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Caches the row when its level number equals the number of the selected level. The
        /// selection is never reported satisfied, so every row is checked. Nothing happens when the
        /// list has no hierarchy or levels.
        /// </summary>
        private void ProcessLevel(Int32 index, IMemberDataReader reader, String selectionUniqueName)
        {
            var olapList = list as IOlapList;
            if (olapList != null && olapList.Hierarchy != null && olapList.Hierarchy.Levels != null)
            {
                var level = olapList.Hierarchy.Levels[selectionUniqueName].Number;
                if (reader.LEVEL_NUMBER == level) AddToCache(index, reader.MEMBER_UNIQUE_NAME);
            }
        }
        /// <summary>
        /// Chooses how the row affects the range: the From member opens it, the To member closes
        /// it, and any other row is added only if the range is already open. Returns true only when
        /// this row closes the range. The To check runs only when the row is not the From member,
        /// so a range whose From and To are the same is handled inside AddRange.
        /// </summary>
        private bool ProcessRange(Int32 index, IMemberDataReader reader, RangeBase range)
        {
            if (String.Compare(reader.MEMBER_UNIQUE_NAME, range.From.MemberUName.Value, true) == 0)
            {
                return AddRange(range, index, reader);
            }
            else if (String.Compare(reader.MEMBER_UNIQUE_NAME, range.To.MemberUName.Value, true) == 0)
            {
                return AddIndexedUniqueNameToRange(range, new IndexedUniqueName(index, reader.MEMBER_UNIQUE_NAME), reader, true);
            }
            else
            {
                return AddIndexedUniqueNameToRange(range, new IndexedUniqueName(index, reader.MEMBER_UNIQUE_NAME), reader, false);
            }
        }
        /// <summary>
        /// Opens the range on its From member, remembering that member's level for level ranges,
        /// and then adds the From row itself. When From and To name the same member, the range
        /// closes on this same row.
        /// </summary>
        private bool AddRange(RangeBase range, Int32 index, IMemberDataReader reader)
        {
            if (!ranges.ContainsKey(range))
            {
                ranges.Add(range, new List<IndexedUniqueName>());
                if (range.SelectionType == SelectionType.LevelRange)
                {
                    if (!levels.ContainsKey(range))
                    {
                        levels.Add(range, reader.LEVEL_UNIQUE_NAME);
                    }
                }
            }

            if (String.Compare(range.From.MemberUName.Value, range.To.MemberUName.Value, true) == 0)
            {
                return AddIndexedUniqueNameToRange(range, new IndexedUniqueName(index, reader.MEMBER_UNIQUE_NAME), reader, true);
            }
            else
            {
                return AddIndexedUniqueNameToRange(range, new IndexedUniqueName(index, reader.MEMBER_UNIQUE_NAME), reader, false);
            }
        }
        /// <summary>
        /// Adds the row to an open range: every row for a member range, and only rows on the From
        /// member's level for a level range. When bLastOne is true, the collected rows are cached
        /// with their own row indexes and the range is discarded. Example: a member range with From
        /// at row 3 and To at row 6 caches rows 3, 4, 5 and 6. The result is bLastOne even if the
        /// range was never opened, so a To member read before its From ends the selection with
        /// nothing cached.
        /// </summary>
        private bool AddIndexedUniqueNameToRange(RangeBase range, IndexedUniqueName idxUniqueName, IMemberDataReader reader, bool bLastOne)
        {
            if (ranges.ContainsKey(range))
            {
                switch (range.SelectionType)
                {
                    case SelectionType.MemberRange:
                        ranges[range].Add(idxUniqueName);
                        break;

                    case SelectionType.LevelRange:
                        if (levels.ContainsKey(range) && String.Compare(levels[range], reader.LEVEL_UNIQUE_NAME, true) == 0)
                        {
                            ranges[range].Add(idxUniqueName);
                        }
                        break;
                }
                if (bLastOne)
                {
                    foreach (var item in ranges[range])
                    {
                        AddToCache(item.Index, item.UniqueName);
                    }
                    ranges.Remove(range);
                    if (range.SelectionType == SelectionType.LevelRange) levels.Remove(range);
                }
            }
            return bLastOne;
        }
    }
}

/*
 * Edits the structure selection of the ServerListModel held by an IServerOlapList. It adds the
 * operations that need the list's calculated hierarchy: collapse, keep, roll up, expand all and
 * expand to. Each operation changes selections through the base class helpers, which set the dirty
 * flag, and then calls Update. Update clears that flag in the base class and then pushes the
 * change to the wrapped list. Hierarchy and Levels are re-read from the list on every access, so
 * no hierarchy state is cached between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.DatabaseObjectModel;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.OlapObjectModel
{
    /// <summary>
    /// ServerListModelEditor is an helper class that allows you to interact with the ServerListModel.
    /// It allows you to build a list of elements.
    /// </summary>
    public class ServerListModelEditor : ServerListModelEditorLite
    {
        /// <summary>
        /// Supplies the model, the calculated hierarchy and the current members, and receives every
        /// Update.
        /// </summary>
        private readonly IServerOlapList _list;

        /// <summary>
        /// Constructs a new ServerListModelEditor with some preconditions
        /// </summary>
        /// <param name="olapList">Cannot be null.
        /// Hierarchy needs to be initialized.
        /// Levels needs to be initialized and contains at least one level</param>
        public ServerListModelEditor(IServerOlapList olapList)
        {
            // Only the null check is enforced here; the hierarchy and level preconditions in the
            // summary are not checked.
            if (olapList == null) throw new ArgumentNullException();
            _list = olapList;
        }

        /// <summary>
        /// Deletes the element from the olap list.
        /// </summary>
        /// <param name="elementUniqueName">cannot be null</param>
        public bool Collapse(string elementUniqueName)
        {
            if (string.IsNullOrEmpty(elementUniqueName)) throw new ArgumentNullException();
            // With no selections at all, collapsing is treated as a caller error rather than a
            // no-op.
            if (Empty) throw new ArgumentNullException();

            // Returns false without touching the model when no calculated hierarchy is available.
            if (Hierarchy == null) return false;
            InternalCollapse(elementUniqueName);
            // Dirty covers every change since the last Update, including changes left pending by
            // ExpandTo with suspendUpdate, so those are pushed here as well.
            if (Dirty)
            {
                Update();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Deletes all the elements but the chosen one
        /// </summary>
        /// <param name="elementsUniqueNames">Cannot be null or empty</param>
        public void KeepElements(string[] elementsUniqueNames)
        {
            if (elementsUniqueNames == null || elementsUniqueNames.Length == 0) throw new ArgumentNullException();

            // The whole selection is dropped first, so only the listed elements survive. If an
            // entry later throws, the model stays cleared and partly refilled, and Update is not
            // called.
            ClearStructureSelection();
            foreach(string elementUniqueName in elementsUniqueNames)
            {
                if (string.IsNullOrEmpty(elementUniqueName)) throw new ArgumentNullException();
                // There is no duplicate check here, unlike InternalSelectElement, so a name
                // repeated in the array yields repeated member selections.
                MemberSelection selectionToAdd = new MemberSelection { MemberUName = CreateTypedElement(elementUniqueName) };
                AddSelection(selectionToAdd);
            }
            Update();
        }

        /// <summary>
        /// Selects the root level.
        /// </summary>
        /// <returns>True if ok</returns>
        public bool SelectRootLevel()
        {
            // Levels is null when there is no hierarchy or it has no levels, so the index below is
            // safe after this check.
            if (Levels == null) return false;

            ClearStructureSelection();
            // The first level is treated as the root; SelectLevel clears the selection again, adds
            // the level and calls Update.
            SelectLevel(Levels[0].UniqueName);
            return true;
        }

        /// <summary>
        /// Deletes all the elements but the default element
        /// </summary>
        /// <returns>True if ok</returns>
        public bool SelectDefaultElement()
        {
            if (Hierarchy == null || string.IsNullOrEmpty(Hierarchy.DefaultMemberUniqueName)) return false;
            // Reuses KeepElements, so the default member becomes the only selection and the change
            // is pushed.
            KeepElements(new[] { Hierarchy.DefaultMemberUniqueName });
            return true;
        }

        /// <summary>
        /// Rolls up 
        /// </summary>
        /// <returns>True if ok</returns>
        public bool RollUp(string elementUniqueName)
        {
            if (string.IsNullOrEmpty(elementUniqueName)) throw new ArgumentNullException();

            if (Hierarchy == null) return false;
            // An empty result means there is nothing above to roll up to, and the list falls back
            // to the root level.
            string elementUniqueNameS = Hierarchy.GetGetParentOfParentOfMember(elementUniqueName);

            if (string.IsNullOrEmpty(elementUniqueNameS)) return SelectRootLevel();

            // DrillDown clears the selection and then expands this member. Since no Children
            // selection remains after the clear, one is always added and Update runs.
            DrillDown(elementUniqueNameS);
            return true;
        }

        /// <summary>
        /// Expands all
        /// </summary>
        /// <returns>True if ok</returns>
        public bool ExpandAll(string elementUniqueName)
        {
            if (string.IsNullOrEmpty(elementUniqueName)) throw new ArgumentNullException();

            if (Hierarchy == null) return false;

            // Each returned name gets a Children selection unless one already exists.
            List<string> expandCandidates = Hierarchy.GetDescendantsOfExpandedMember(elementUniqueName);

            if (expandCandidates == null || expandCandidates.Count == 0) return false;

            foreach (string expandableUniqueName in expandCandidates)
                InternalExpand(expandableUniqueName);

            // Update runs and true is returned even if every candidate was already expanded.
            Update();
            return true;
        }

        /// <summary>
        /// Checks if it's possible to rollup
        /// </summary>
        /// <returns>True if ok</returns>
        public bool CanRollUp(string elementUniqueName)
        {
            if (string.IsNullOrEmpty(elementUniqueName)) throw new ArgumentNullException();

            // A hierarchy without levels is reported as not able to roll up.
            if (Hierarchy == null || Levels == null) return false;
            IAscendants ascendants = Hierarchy.GetAscendants(new[] { elementUniqueName });
            if (ascendants == null) return false;
            // The element can roll up only when it has a non-empty ascendant path.
            List<string> list = ascendants.GetPath(elementUniqueName, false);
            if (list == null) return false;

            return list.Count > 0;
        }

        public bool ExpandTo(string[] elementsToExpandUniqueNames, bool suspendUpdate)
        {
            if (Hierarchy == null) return false;

            if (elementsToExpandUniqueNames == null || elementsToExpandUniqueNames.Length == 0) return false;

            // Resolves the requested names into member data for the hierarchy; a null reader means
            // they could not be resolved.
            IMemberDataReader imdr = Hierarchy.GetMembers(new List<string>(elementsToExpandUniqueNames));
            if (imdr == null) return false;
            MemberDataCollection memberDataCollection = new MemberDataCollection();
            memberDataCollection.AddRange(imdr, true);


            IMemberDataReader imdr2;
            try
            {
                // Calculates the members currently in the list. Any exception is swallowed and
                // reported as false with no change made.
                imdr2 = _list.Calculate(false);
            }
            catch (Exception)
            {
                return false;
            }
            if (imdr2 == null) return false;
            MemberDataCollection listElements = new MemberDataCollection();
            listElements.AddRange(imdr2, true);
            return ExpandTo(listElements, memberDataCollection, suspendUpdate);
        }

        /// <param name="listElements">Array with all the elements in the listObject.</param>
        /// <param name="elementsExpandTo">Array with all the MUNs of elements that will be deselected.</param>
        /// <param name="suspendUpdate"></param>
        public bool ExpandTo(MemberDataCollection listElements, MemberDataCollection elementsExpandTo, bool suspendUpdate)
        {
            if (Hierarchy == null) return false;
            if (listElements == null || elementsExpandTo == null) return false;

            // Fetches the ascendants of all target members in one call, with duplicate names
            // removed.
            IAscendants ascendants = Hierarchy.GetAscendants(GetMembersUniqueNames(elementsExpandTo, true));
            if (ascendants == null) return false;

            // Sorts the caller's collection in place by unique name, which fixes the order in
            // which targets are handled below.
            elementsExpandTo.Sort(new MemberDataComparer(MemberDataComparer.CompareBy.UniqueName));

            bool changedList = false;
            foreach (MemberData elementData in elementsExpandTo)
            {
                // Targets already visible in the list need no work.
                if (!listElements.Contains(elementData))
                {

                    // the order of the list returned is from most ancestor to the current element
                    List<string> list = ascendants.GetPath(elementData.UniqueName, false);


                    // we will check if one of my ascendant is in the list
                    bool foundInList = false;
                    // Walks the path from its last entry toward the most distant ancestor, so the
                    // first match is the closest ancestor already in the list.
                    for (int i = list.Count - 1; i >= 0; i--)
                    {
                        if (listElements.Contains(list[i]))
                        {
                            // Expands every path entry from the end back to the matched ancestor.
                            // For example, with path [A, B, C] and only A listed, i stops at 0 and
                            // C, B and A each get a Children selection, which exposes the target.
                            for (int j = list.Count - 1; j >= i; j--)
                            {
                                // The inner loop always runs at least once because j starts at
                                // Count-1 and i is at most that, so a matched ancestor always sets
                                // this flag.
                                foundInList = true;
                                // I need to expand this element. expand from the ascendant to the parent.
                                if (InternalExpand(list[j]))
                                    changedList = true;
                            }
                            break;
                        }
                    }

                    // With no visible ancestor, the target is selected directly. It is also added
                    // to listElements so that later targets below it can expand from it.
                    if (!foundInList)
                    { // no dependency found for this element, add it as a new element
                        if (InternalSelectElement(elementData.UniqueName))
                            changedList = true;
                        listElements.Add(elementData);
                    }
                }
            }

            // suspendUpdate lets a caller batch several calls. The change then stays Dirty until a
            // later Update, while the return value still reports it.
            if (changedList && !suspendUpdate)
            {
                Update();
            }
            return changedList;
        }

        /// <summary>
        /// Keeps the first occurrence of each name in input order. The Contains check is
        /// case-sensitive and quadratic in the member count.
        /// </summary>
        private static string[] GetMembersUniqueNames(IList<MemberData> members, bool removeDuplicates )
        {
            List<string> memberUniqueNames = new List<string>();
            for (int i = 0; i < members.Count; i++)
            {
                if (!removeDuplicates || !memberUniqueNames.Contains(members[i].UniqueName))
                    memberUniqueNames.Add(members[i].UniqueName);
            }
            return memberUniqueNames.ToArray();
        }

        /// <summary>
        /// Member and Descendants selections are grouped by unique name and level selections by
        /// level number. The collapsed element's own Member selection is skipped so that it
        /// survives.
        /// </summary>
        private void InternalCollapse(string elementUniqueName)
        {
            Dictionary<string, List<Selection>> elementsUniqueNamesToDelete = new Dictionary<string, List<Selection>>();
            Dictionary<int, List<Selection>> levelsToDelete = new Dictionary<int, List<Selection>>();
            List<string> expandableUniqueNames = new List<string>();

            ILevel literalLevel;

            foreach (Selection selection in GetFilteredSelections(SelectionType.Member, SelectionType.Level, SelectionType.Descendants))
            {
                if (selection.SelectionType == SelectionType.Member && string.Compare(selection.UniqueName.Value, elementUniqueName, true) == 0)
                    continue;

                switch (selection.SelectionType)
                {
                    case SelectionType.Member:
                    case SelectionType.Descendants:
                        if (!elementsUniqueNamesToDelete.ContainsKey(selection.UniqueName.Value))
                            elementsUniqueNamesToDelete.Add(selection.UniqueName.Value, new List<Selection>());
                        elementsUniqueNamesToDelete[selection.UniqueName.Value].Add(selection);
                        expandableUniqueNames.Add(selection.UniqueName.Value);
                        break;
                    case SelectionType.Level:
                        // Level selections whose name the hierarchy does not resolve are ignored
                        // and neither removed nor expanded.
                        literalLevel = Hierarchy.Levels[selection.UniqueName.Value];
                        if (literalLevel != null)
                        {
                            if (!levelsToDelete.ContainsKey(literalLevel.Number))
                                levelsToDelete.Add(literalLevel.Number, new List<Selection>());
                            levelsToDelete[literalLevel.Number].Add(selection);
                            // A selected level is passed to the descendant query as the set of all
                            // members of that level.
                            expandableUniqueNames.Add(string.Format("{0}.AllMembers", selection.UniqueName.Value));
                        }
                        break;
                }
            }

            Dictionary<int, List<string>> levelToMembersAlreadySelected = new Dictionary<int, List<string>>();

            // The reader is disposed when the loop ends.
            using (IMemberDataReader descendantsOfCollapsedMember = Hierarchy.GetDescendantsOfCollapsedMember(elementUniqueName, expandableUniqueNames))
            {
                if (descendantsOfCollapsedMember != null)
                {
                    while (descendantsOfCollapsedMember.Read())
                    {
                        // A returned descendant loses every Member or Descendants selection that
                        // named it.
                        if (elementsUniqueNamesToDelete.ContainsKey(descendantsOfCollapsedMember.MEMBER_UNIQUE_NAME))
                            RemoveSelections(elementsUniqueNamesToDelete[descendantsOfCollapsedMember.MEMBER_UNIQUE_NAME]);

                        // If the collapsed element itself sits on a selected level, that level
                        // selection is kept.
                        if (string.Compare(elementUniqueName, descendantsOfCollapsedMember.MEMBER_UNIQUE_NAME, true) == 0 && levelsToDelete.ContainsKey(descendantsOfCollapsedMember.LEVEL_NUMBER))
                        {
                            levelsToDelete.Remove(descendantsOfCollapsedMember.LEVEL_NUMBER);
                        }
                        else if (levelsToDelete.ContainsKey(descendantsOfCollapsedMember.LEVEL_NUMBER))
                        {
                            // The full member list of an affected level is loaded once and then
                            // reduced by each descendant found on that level.
                            if (!levelToMembersAlreadySelected.ContainsKey(descendantsOfCollapsedMember.LEVEL_NUMBER))
                            {
                                List<string> list = new List<string>();
                                using (IMemberDataReader members = Hierarchy.Levels[descendantsOfCollapsedMember.LEVEL_NUMBER].Members)
                                {
                                    while (members != null && members.Read())
                                        list.Add(members.MEMBER_UNIQUE_NAME);
                                }

                                levelToMembersAlreadySelected.Add(descendantsOfCollapsedMember.LEVEL_NUMBER, list);
                            }
                            levelToMembersAlreadySelected[descendantsOfCollapsedMember.LEVEL_NUMBER].Remove(descendantsOfCollapsedMember.MEMBER_UNIQUE_NAME);
                        }
                    }
                }
            }

            // Each selected level is replaced by member selections for its remaining members, so
            // the collapsed element's descendants drop out of the list.
            foreach (int levelToAddNumber in levelToMembersAlreadySelected.Keys)
            {
                foreach (string memberUniqueName in levelToMembersAlreadySelected[levelToAddNumber])
                {
                    // The name is assigned directly, without the caption lookup that
                    // CreateTypedElement performs.
                    MemberSelection selectionToAdd = new MemberSelection { MemberUName = memberUniqueName };
                    AddSelection(selectionToAdd);
                }
                RemoveSelections(levelsToDelete[levelToAddNumber]);
            }
        }

        private IHierarchy Hierarchy
        {
            // Recomputed on every access; methods that read it several times query the list each
            // time.
            get { return _list.GetCalcedHierarchy(); }
        }

        private ILevels Levels
        {
            get
            {
                // Returns null rather than an empty collection, so callers only need a null check
                // before indexing.
                if (Hierarchy == null) return null;
                if (Hierarchy.Levels == null) return null;
                if (Hierarchy.Levels.Count == 0) return null;
                return Hierarchy.Levels;
            }
        }

        /// <summary>
        /// Check if the structure selection is enabled
        /// </summary>
        public bool IsStructureSelectionEnabled
        {
            // True when no set or structure selection exists; it is false only when a selection is
            // explicitly disabled.
            get { return (ListModel.SimpleSet == null || ListModel.SimpleSet.StructureSelection == null || ListModel.SimpleSet.StructureSelection.Enable); }
        }

        /// <summary>
        /// Number of selections that the user made (not the number of elements selected). It return 0 if there are no selections.
        /// </summary>
        public int SelectionsCount
        {
            get
            {
                if (ListModel.SimpleSet == null) return 0;
                if (ListModel.SimpleSet.StructureSelection == null) return 0;
                if (ListModel.SimpleSet.StructureSelection.Selections == null) return 0;

                return ListModel.SimpleSet.StructureSelection.Selections.Count;
            }
        }

        /// <summary>
        /// Saves the changes made on the list
        /// </summary>
        protected override void Update()
        {
            // The base call clears the dirty flag before the wrapped list is updated.
            base.Update();
            _list.Update();
        }

        protected override ServerListModel ListModel
        {
            // Every base class selection access goes through this property, so all edits apply to
            // the wrapped list's model.
            get { return _list.Model as ServerListModel; }
        }

        /// <summary>
        /// Creates a new element with the given caption
        /// </summary>
        /// <param name="elementUniqueName">Cannot be null or empty</param>
        protected override TypedString CreateTypedElement(string elementUniqueName)
        {
            TypedString epsilon = new TypedString();
            epsilon.Value = elementUniqueName;
            // The caption is set only when a hierarchy is available and it returns a non-empty
            // caption; otherwise only the name is stored.
            if (Hierarchy != null)
            {
                string caption = Hierarchy.GetMemberCaption(elementUniqueName);
                if (!string.IsNullOrEmpty(caption))
                    epsilon.Caption = caption;
            }
            return epsilon;
        }

        /// <summary>
        /// Creates a new level with the given display name
        /// </summary>
        /// <param name="levelUniqueName">Cannot be null or empty</param>
        protected override TypedString CreateTypedLevel(string levelUniqueName)
        {
            TypedString epsilon = new TypedString();
            epsilon.Value = levelUniqueName;
            if (Levels != null)
            {
                // The level is looked up by unique name, and its display name becomes the caption.
                ILevel level = Levels[levelUniqueName];
                if (level != null)
                    epsilon.Caption = level.DisplayName;
            }
            return epsilon;
        }
    }
}

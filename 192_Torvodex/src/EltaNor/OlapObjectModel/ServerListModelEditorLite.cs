/*
 * Edits the list of structure selections inside a ServerListModel: member, level, children,
 * parent, siblings, descendants and named set selections. Public methods build a selection through
 * the overridable Create helpers, add it with AddSelection and then call Update. The Does…Exist
 * checks, which compare names without regard to case, stop most duplicates from being added. A
 * dirty flag records changes since the last Update. Derived editors can supply the model, the
 * typed names and the update step by overriding ListModel, the Create methods and Update.
 */
using System;
using System.Collections.Generic;
using QuaneRa.Executor.ListObjectModel;

namespace EltaNor.OlapObjectModel
{
    public class ServerListModelEditorLite
    {
        /// <summary>
        /// Only set by the public constructor; the protected one leaves it null, so a derived class
        /// must override ListModel.
        /// </summary>
        private readonly ServerListModel _serverListModel;
        /// <summary>
        /// Set by AddSelection and RemoveSelections and cleared by Update.
        /// </summary>
        private bool _dirty;

        protected ServerListModelEditorLite()
        {}

        public ServerListModelEditorLite(ServerListModel serverListModel)
        {
            if (serverListModel == null) throw new ArgumentNullException();
            _serverListModel = serverListModel;
        }

        public bool AddDescendants(string elementUniqueName, string levelUniqueName, DescendantsFlag flag)
        {
            if (string.IsNullOrEmpty(elementUniqueName) || string.IsNullOrEmpty(levelUniqueName)) throw new ArgumentNullException();

            // A selection with the same element, level and flag already present leaves the model
            // unchanged and skips Update.
            if (DoesDescendantsSelectionExist(elementUniqueName, levelUniqueName, flag)) return false;

            Descendants selectionToAdd = new Descendants
                                             {
                                                 MemberUName = CreateTypedElement(elementUniqueName),
                                                 LevelUName = CreateTypedLevel(levelUniqueName),
                                                 Flag = (TypedDescendantsFlag) flag
                                             };
            AddSelection(selectionToAdd);
            Update();

            return true;
        }

        public void ClearStructureSelection()
        {
            // Drops the whole StructureSelection object. It neither marks the model dirty nor
            // calls Update, so callers add the new selections and then update.
            if (ListModel.SimpleSet != null)
                ListModel.SimpleSet.StructureSelection = null;
        }

        public bool Expand(string elementUniqueName)
        {
            if (string.IsNullOrEmpty(elementUniqueName)) throw new ArgumentNullException();

            bool val = InternalExpand(elementUniqueName);
            // Update runs only when a new Children selection was actually added.
            if (val) Update();

            return val;
        }

        public bool SelectLevel(string levelUniqueName)
        {
            if (string.IsNullOrEmpty(levelUniqueName)) throw new ArgumentNullException();

            // A level selection replaces everything, and the method always returns true.
            ClearStructureSelection();
            LevelSelection selectionToAdd = new LevelSelection {LevelUName = CreateTypedLevel(levelUniqueName)};
            AddSelection(selectionToAdd);
            Update();

            return true;
        }

        public bool DeselectLevel(string levelUniqueName)
        {
            if (string.IsNullOrEmpty(levelUniqueName)) throw new ArgumentNullException();
            // As in Collapse, an empty model is reported as an argument error.
            if (Empty) throw new ArgumentNullException();

            List<Selection> selectionsToRemove = new List<Selection>();
            // Matches are collected first because the selections are yielded lazily from the list
            // being changed.
            foreach (LevelSelection selection in GetFilteredSelections<LevelSelection>())
            {
                if (string.Compare(selection.UniqueName.Value, levelUniqueName, true) == 0)
                    selectionsToRemove.Add(selection);
            }

            if (selectionsToRemove.Count > 0)
            {
                RemoveSelections(selectionsToRemove);
                Update();
                return true;
            }
            return false;
        }

        public void DrillDown(string elementUniqueName)
        {
            if (string.IsNullOrEmpty(elementUniqueName)) throw new ArgumentNullException();

            // After the clear no Children selection exists, so Expand always adds one and updates.
            ClearStructureSelection();
            Expand(elementUniqueName);
        }

        public bool SelectElement(string elementUniqueName)
        {
            // False means the element was already selected. An empty name throws inside
            // InternalSelectElement.
            if (!InternalSelectElement(elementUniqueName)) return false;
            Update();
            return true;
        }

        public bool SelectParent(string elementUniqueName)
        {
            if (string.IsNullOrEmpty(elementUniqueName)) throw new ArgumentNullException();

            if (DoesParentSelectionExist(elementUniqueName)) return false;

            Parent selectionToAdd = new Parent ();
            selectionToAdd.MemberUName = CreateTypedElement(elementUniqueName);
            AddSelection(selectionToAdd);
            Update();

            return true;
        }

        public bool SelectSiblings(string elementUniqueName)
        {
            if (string.IsNullOrEmpty(elementUniqueName)) throw new ArgumentNullException();

            if (DoesSibilingsSelectionExist(elementUniqueName)) return false;

            Siblings selectionToAdd = new Siblings();
            selectionToAdd.MemberUName = CreateTypedElement(elementUniqueName);
            AddSelection(selectionToAdd);
            Update();

            return true;
        }

        public bool DoesDescendantsSelectionExist(string elementUniqueName, string levelUniqueName, DescendantsFlag flag)
        {
            // Each existence check returns false on an empty model and otherwise scans selections
            // of one runtime type.
            if (Empty) return false;

            foreach (Descendants selection in GetFilteredSelections<Descendants>())
            {
                if (string.Compare(selection.MemberUName.Value, elementUniqueName, true) == 0 &&
                    string.Compare(selection.LevelUName.Value, levelUniqueName, true) == 0 &&
                    selection.Flag == (TypedDescendantsFlag) flag)
                    return true;
            }

            return false;
        }

        public bool DoesLevelSelectionExist(string levelUniqueName)
        {
            if (Empty) return false;

            foreach (LevelSelection selection in GetFilteredSelections<LevelSelection>())
            {
                if (string.Compare(selection.LevelUName.Value, levelUniqueName, true) == 0)
                    return true;
            }

            return false;
        }

        public bool DoesElementSelectionExist(string elementUniqueName)
        {
            if (Empty) return false;

            foreach (Member selection in GetFilteredSelections<Member>())
            {
                if (string.Compare(selection.MemberUName.Value, elementUniqueName, true) == 0)
                    return true;
            }

            return false;
        }

        public bool DoesChildrenSelectionExist(string elementUniqueName)
        {
            if (Empty) return false;

            foreach (Children selection in GetFilteredSelections<Children>())
            {
                if (string.Compare(selection.MemberUName.Value, elementUniqueName, true) == 0)
                    return true;
            }

            return false;
        }


        public bool DoesParentSelectionExist(string elementUniqueName)
        {
            if (Empty) return false;

            foreach (Parent selection in GetFilteredSelections<Parent>())
            {
                if (string.Compare(selection.MemberUName.Value, elementUniqueName, true) == 0)
                    return true;
            }

            return false;
        }

        public bool DoesSibilingsSelectionExist(string elementUniqueName)
        {
            if (Empty) return false;

            foreach (Siblings selection in GetFilteredSelections<Siblings>())
            {
                if (string.Compare(selection.MemberUName.Value, elementUniqueName, true) == 0)
                    return true;
            }

            return false;
        }

        public bool SelectNamedSet(string setUniqueName)
        {
            if (string.IsNullOrEmpty(setUniqueName)) throw new ArgumentNullException();

            // Like SelectLevel, this replaces the whole selection with a single entry.
            ClearStructureSelection();
            SetSelection selectionToAdd = new SetSelection { SetUName = CreateTypedSet(setUniqueName) };
            AddSelection(selectionToAdd);
            Update();

            return true;
        }


        #region Private part
        /// <summary>
        /// Only clears the dirty flag here; overrides call this and then push the change.
        /// </summary>
        protected virtual void Update()
        {
            _dirty = false;
        }

        /// <summary>
        /// The base versions store just the name, without a caption.
        /// </summary>
        protected virtual TypedString CreateTypedElement(string elementUniqueName)
        {
            return new TypedString {Value = elementUniqueName};
        }

        protected virtual TypedString CreateTypedLevel(string levelUniqueName)
        {
            return new TypedString {Value = levelUniqueName};
        }

        protected virtual TypedString CreateTypedSet(string setUniqueName)
        {
            return new TypedString { Value = setUniqueName };
        }

        protected virtual ServerListModel ListModel
        {
            get { return _serverListModel; }
        }

        protected IEnumerable<Selection> GetSelections()
        {
            // Returns an empty list when any container is missing, so callers can always enumerate
            // the result.
            if (Empty) return new List<Selection>();
            return ListModel.SimpleSet.StructureSelection.Selections;
        }

        /// <summary>
        /// Lazily filters by runtime type; the collection must not be changed while this is being
        /// enumerated.
        /// </summary>
        protected IEnumerable<T> GetFilteredSelections<T>() where T : class
        {
            foreach (Selection selection in GetSelections())
            {
                T selectionDowncasted = selection as T;
                if (selectionDowncasted != null)
                    yield return selectionDowncasted;
            }
        }

        /// <summary>
        /// A selection is yielded once for each matching entry in the argument, so a type listed
        /// twice yields its selections twice.
        /// </summary>
        protected IEnumerable<Selection> GetFilteredSelections(params SelectionType[] selectionsTypes)
        {
            foreach (Selection selection in GetSelections())
            {
                foreach (SelectionType selectionType in selectionsTypes)
                { 
                   if (selection.SelectionType == selectionType)
                        yield return selection;
                }
            }
        }

        protected bool InternalSelectElement(string elementUniqueName)
        {
            if (string.IsNullOrEmpty(elementUniqueName)) throw new ArgumentNullException();

            // Duplicate member selections are refused, and the names are compared without regard
            // to case.
            if (DoesElementSelectionExist(elementUniqueName)) return false;

            MemberSelection selectionToAdd = new MemberSelection { MemberUName = CreateTypedElement(elementUniqueName) };
            AddSelection(selectionToAdd);

            return true;
        }

        protected bool InternalExpand(string elementUniqueName)
        {
            if (string.IsNullOrEmpty(elementUniqueName)) throw new ArgumentNullException();

            // An element already expanded is not expanded again, which is what lets Expand and
            // ExpandTo report whether anything changed.
            if (DoesChildrenSelectionExist(elementUniqueName)) return false;

            Children selectionToAdd = new Children { MemberUName = CreateTypedElement(elementUniqueName) };
            AddSelection(selectionToAdd);

            return true;
        }

        protected void AddSelection(Selection selectionToAdd)
        {
            // Creates any missing containers first, so adding works even on an empty model.
            CreateSelections();
            ListModel.SimpleSet.StructureSelection.Selections.Add(selectionToAdd);
            _dirty = true;
        }

        protected void RemoveSelections(IEnumerable<Selection> selectionsToRemove)
        {
            // Assumes the containers exist. The model is marked dirty even if nothing in the
            // argument was present.
            foreach (Selection selectionToRemove in selectionsToRemove)
                ListModel.SimpleSet.StructureSelection.Selections.Remove(selectionToRemove);
            _dirty = true;
        }

        protected bool Empty
        {
            // A present but empty selection list does not count as Empty.
            get { return (ListModel.SimpleSet == null || ListModel.SimpleSet.StructureSelection == null || ListModel.SimpleSet.StructureSelection.Selections == null); }
        }

        protected bool Dirty
        {
            get { return _dirty; }
        }

        private void CreateSelections()
        {
            // Only missing parts are created; existing ones and their contents are kept.
            if (ListModel.SimpleSet == null) ListModel.SimpleSet = new Set();
            if (ListModel.SimpleSet.StructureSelection == null) ListModel.SimpleSet.StructureSelection = new StructureSelection();
            if (ListModel.SimpleSet.StructureSelection.Selections == null) ListModel.SimpleSet.StructureSelection.Selections = new GenericList<Selection>();
        }

        #endregion
    }
}

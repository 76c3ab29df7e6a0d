/*
 * Presents an element browser tree as serialized strings. Most properties forward straight to one
 * ElementBrowserDocument. The member queries walk that document's tree nodes, turn them into
 * Member objects and return the result of Save; GetLevels does the same with the list's hierarchy
 * levels. Two event handlers keep a calculation-error flag in step with the document, and
 * GetAllMembers checks that flag. FillMember fixes a level baseline the first time it runs, so
 * later results use levels relative to that first view of the root.
 */
using Torvodex.Olap.ObjectModel;
using AlnoLix.ObjectModel;
using AlnoLix.Tools;
using EltaNor.Common;
using EltaNor.Forms;
using System;
using System.Collections;
using System.ComponentModel;
using QuateTo.Controls;
using EltaNor.Controls;
using EltaNor.ObjectModel;
using QuaneRaControls;
using EvroLix.WSDataProvider.PropertyBags.ElementBrowser;
using System.Windows.Forms;
using EltaNor.CommonObjectModel;
using System.Collections.Generic;
using QuateTo.Tools;
using EltaNor.FormulaEditor;

namespace EvroLix.Forms
{
    public class WebMemberBrowser
    {
        /// <summary>
        /// Created and initialized in the constructor and never replaced, so the forwarding
        /// properties below never see null.
        /// </summary>
        private ElementBrowserDocument _browserDocument;
        /// <summary>
        /// -1 means there is no baseline yet. When ZeroBaseLevelIndentation is true, FillMember
        /// sets it once to the smallest level among the root's children; nothing in this class
        /// resets it.
        /// </summary>
        private int _levelOfRootNode = -1;
        /// <summary>
        /// When false the baseline stays -1, and FillMember reports node.Level + 1; for example,
        /// level 2 becomes 3.
        /// </summary>
        private bool _zeroBaseLevelIndentation = true;
        /// <summary>
        /// Set by the document's CalculationError event and cleared by LoadElementsEvent; while it
        /// is set, GetAllMembers returns only the dummy node.
        /// </summary>
        private bool _calculationErrorOccurred;

        public bool CalculationErrorOccurred
        {
            get { return _calculationErrorOccurred; }
        }

        public bool ZeroBaseLevelIndentation
        {
            set { _zeroBaseLevelIndentation = value; }
            get { return _zeroBaseLevelIndentation; }
        }

        /// <summary>
        /// This property and the ones after it keep no local copy, so a read always returns what
        /// the document currently holds.
        /// </summary>
        public string MDXStatement
        {
            set { _browserDocument.MDXStatement = value; }
            get { return _browserDocument.MDXStatement; }
        }

        public ICOSConnection CommonObjectStore
        {
            set { _browserDocument.CommonObjectStore = value; }
            get { return _browserDocument.CommonObjectStore; }
        }

        public IProject Project
        {
            set { _browserDocument.Project = value; }
            get { return _browserDocument.Project; }
        }

        public IReportCatalog ReportCatalog
        {
            set { _browserDocument.ReportCatalog = value; }
            get { return _browserDocument.ReportCatalog; }
        }

        public IFolder Folder
        {
            set { _browserDocument.Folder = value; }
            get { return _browserDocument.Folder; }
        }

        public IDatabaseAlias DatabaseAlias
        {
            set { _browserDocument.DatabaseAlias = value; }
            get { return _browserDocument.DatabaseAlias; }
        }

        public ICube Cube
        {
            set { _browserDocument.Cube = value; }
            get { return _browserDocument.Cube; }
        }

        public IDimension Dimension
        {
            set { _browserDocument.Dimension = value; }
            get { return _browserDocument.Dimension; }
        }

        public IHierarchyBase Hierarchy
        {
            set { _browserDocument.Hierarchy = value; }
            get { return _browserDocument.Hierarchy; }
        }

        public ILevel Level
        {
            set { _browserDocument.Level = value; }
            get { return _browserDocument.Level; }
        }

        public Torvodex.Olap.ObjectModel.IList List
        {
            set { _browserDocument.List = value; }
            get { return _browserDocument.List; }
        }

        public ArrayList SelectedElements
        {
            set { _browserDocument.SelectedElements = value; }
            get { return _browserDocument.SelectedElements; }
        }

        public string ColumnCaptionName
        {
            set { _browserDocument.ColumnCaptionName = value; }
            get { return _browserDocument.ColumnCaptionName; }
        }

        public ArrayList ForbiddenElements
        {
            set { _browserDocument.ForbiddenElements = value; }
            get { return _browserDocument.ForbiddenElements; }
        }

        public bool ShowSubFolders
        {
            set { _browserDocument.ShowSubFolders = value; }
            get { return _browserDocument.ShowSubFolders; }
        }

        public bool ShowExcelReports
        {
            set { _browserDocument.ShowExcelReports = value; }
            get { return _browserDocument.ShowExcelReports; }
        }

        public bool ShowExcelAdHocReports
        {
            set { _browserDocument.ShowExcelAdHocReports = value; }
            get { return _browserDocument.ShowExcelAdHocReports; }
        }

        public bool ShowUniqueNames
        {
            set { _browserDocument.ShowUniqueNames = value; }
            get { return _browserDocument.ShowUniqueNames; }
        }

        public bool ShowCheckBoxes
        {
            set { _browserDocument.ShowCheckBoxes = value; }
            get { return _browserDocument.ShowCheckBoxes; }
        }

        public bool MultipleSelection
        {
            set { _browserDocument.MultipleSelection = value; }
            get { return _browserDocument.MultipleSelection; }
        }

        public bool CoupleCheckBoxesAndSingleSelection
        {
            set { _browserDocument.CoupleCheckBoxesAndSingleSelection = value; }
            get { return _browserDocument.CoupleCheckBoxesAndSingleSelection; }
        }

        public bool InitiallyExpandToSelectedMembers
        {
            set { _browserDocument.InitiallyExpandToSelectedMembers = value; }
            get { return _browserDocument.InitiallyExpandToSelectedMembers; }
        }

        public bool SearchViaRegularExpression
        {
            set { _browserDocument.SearchViaRegularExpression = value; }
            get { return _browserDocument.SearchViaRegularExpression; }
        }

        public bool BlockExpandCollapse
        {
            set { _browserDocument.BlockExpandCollapse = value; }
            get { return _browserDocument.BlockExpandCollapse; }
        }

        public bool OneElementHasToBeSelected
        {
            set { _browserDocument.OneElementHasToBeSelected = value; }
            get { return _browserDocument.OneElementHasToBeSelected; }
        }


        /// <summary>
        /// The document is initialized with the type and connection before the handlers are
        /// attached, so an error raised during Initalize itself does not set the flag.
        /// </summary>
        public WebMemberBrowser(IApplicationConnection connection, BrowserType type)
        {
            _browserDocument = new ElementBrowserDocument();
            _browserDocument.Initalize(type, connection);
            _browserDocument.CalculationError += new EventHandler(browserDocument_CalculationError);
            _browserDocument.LoadElementsEvent += new EventHandler(_browserDocument_LoadElementsEvent);

            _levelOfRootNode = -1;
            _zeroBaseLevelIndentation = true;
        }

        private void browserDocument_CalculationError(Object sender, EventArgs e)
        {
            _calculationErrorOccurred = true;
        }

        private void _browserDocument_LoadElementsEvent(Object sender, EventArgs e)
        {
            _calculationErrorOccurred = false;
        }

        /// <summary>
        /// Finds the tree node by NodeID, lets the document open it and appends a Member for each
        /// child to node.Children. The object passed in is therefore changed before it is
        /// serialized. The tree node is marked Opened even when no children come back. A null node
        /// or an unknown NodeID returns a serialized dummy node.
        /// </summary>
        public string BranchOpening(Member node)
        {
            if (node != null)
            {

                ITreeNode parent = _browserDocument.FindNode(node.NodeID);
                if (parent != null)
                {
                    ITreeNode branch = _browserDocument.BranchOpening(parent);
                    if (branch != null)
                        if (branch.HasChildren == true)
                            foreach (ITreeNode child in branch.GetChilds(false))
                                node.Children.Add(FillMember(child));


                    parent.Opened = true;
                    return node.Save();
                }
            }
            return Member.GetDummyNode().Save();
        }

        public void CloseBranch(Member node)
        {
            // There is no null check here, so node must not be null; an unknown NodeID leaves the
            // tree unchanged.
            ITreeNode parent = _browserDocument.FindNode(node.NodeID);
            if (parent != null)
            {
                _browserDocument.CloseBranch(parent);
                parent.Opened = false;
            }
        }

        public string GetAllMembers()
        {
            // An error flag, a missing root or a root without children all yield the empty dummy.
            // Because returnVisibleChildern is false, hidden nodes are skipped together with their
            // whole subtree.
            Member members = Member.GetDummyNode();
            if (_calculationErrorOccurred == false)
            {
                ITreeNode root = _browserDocument.MembersDocument.RootNode;
                if (root != null)
                    if (root.HasChildren == true)
                    {
                        GetAllMembersRecursive(members, root, false);
                        return members.Save();
                    }
            }
            return members.Save();
        }

        public string GetLevels()
        {
            // Only an IOlapList with a calculated hierarchy produces levels; otherwise the result
            // is an empty string rather than a serialized empty Levels.
            IOlapList olapList = _browserDocument.List as IOlapList;
            if (olapList != null)
            {
                IHierarchy hierarchy = olapList.GetCalcedHierarchy();
                if (hierarchy != null)
                {
                    Levels levels = new Levels();
                    Level level;
                    foreach(ILevel l in hierarchy.Levels)
                    {
                        level = new Level();
                        level.Caption = l.DisplayName;
                        level.Cardinality = (int)l.Cardinality;
                        level.LevelNumber = l.Number;
                        level.UniqueName = l.UniqueName;
                        levels.Items.Add(level);
                    }
                    return levels.Save();
                }
            }
            return string.Empty;
        }


        /// <summary>
        /// A visible child becomes a Member under the current parent, and its own children are
        /// placed beneath it. A hidden child is dropped with its subtree unless
        /// returnVisibleChildern is true; in that case its visible descendants attach to the
        /// current parent. Example: dummy, hidden A, visible B gives dummy with child B when the
        /// flag is true, and an empty dummy when it is false.
        /// </summary>
        private void GetAllMembersRecursive(Member members, ITreeNode node, bool returnVisibleChildern)
        {
            Member member;
            foreach (ITreeNode child in node.GetChilds(false))
            {
                if (child.Visible == true)
                {
                    member = FillMember(child);
                    members.Children.Add(member);
                    if (child.HasChildren == true)
                        GetAllMembersRecursive(member, child, returnVisibleChildern);
                }
                else if (returnVisibleChildern == true)
                    GetAllMembersRecursive(members, child, returnVisibleChildern);
            }
        }

        public void ClearSelection()
        {
            _browserDocument.ClearSelection();
        }

        public string FindNext(string searchText)
        {
            // The document moves to the match first; then the whole tree is read again with hidden
            // nodes flattened. Unlike GetAllMembers, this ignores the error flag.
            Member members = Member.GetDummyNode();
            _browserDocument.FindNext(searchText);
            ITreeNode root = _browserDocument.MembersDocument.RootNode;
            if (root != null)
                if (root.HasChildren == true)
                {
                    GetAllMembersRecursive(members, root, true);
                    return members.Save();
                }
            return members.Save();
        }

        public string FindPrevious(string searchText)
        {
            // Same flow as FindNext, using the document's FindPrevious.
            Member members = Member.GetDummyNode();
            _browserDocument.FindPrevious(searchText);
            ITreeNode root = _browserDocument.MembersDocument.RootNode;
            if (root != null)
                if (root.HasChildren == true)
                {
                    GetAllMembersRecursive(members, root, true);
                    return members.Save();
                }
            return members.Save();
        }

        public string FindAll(string searchText, bool findInPreviousResult)
        {
            Member members = Member.GetDummyNode();
            // Null or empty text returns the empty dummy without calling the document.
            if (searchText != null && searchText != "")
            {

                // Members are read from the node that FindAll returns, not from
                // MembersDocument.RootNode.
                ITreeNode root = _browserDocument.FindAll(searchText, findInPreviousResult);
                if (root != null)
                {
                    GetAllMembersRecursive(members, root, true);
                    return members.Save();
                }
            }
            return members.Save();
        }

        public void Refresh()
        {
            // Makes the same call as ShowAll.
            _browserDocument.ShowAll();
        }

        public void ShowAll()
        {
            _browserDocument.ShowAll();
        }

        public void MarkSelectedMembers(ITreeNode parentNode)
        {
            _browserDocument.MarkSelectedMembers(parentNode);
        }

        public void RemoveSelectedMembers(ITreeNode parentNode)
        {
            _browserDocument.RemoveSelectedMembers(parentNode);
        }

        public void SelectAll()
        {
            _browserDocument.SelectAll();
        }

        /// <summary>
        /// Level is made relative to the baseline, while ParentLevel below keeps the parent's raw
        /// tree level.
        /// </summary>
        private Member FillMember(ITreeNode node)
        {

            // Example: root children at levels 2 and 3 give a baseline of 2, so a node at level 3
            // gets Member.Level 1. With no children the baseline stays -1.
            if (_zeroBaseLevelIndentation && _levelOfRootNode == -1)
            {
                ITreeNode root = _browserDocument.MembersDocument.RootNode;
                if (root != null)
                    foreach (ITreeNode child in root.GetChilds(false))
                    {
                        // The first child sets the value; later children can only lower it.
                        if (_levelOfRootNode == -1)
                            _levelOfRootNode = child.Level;
                        else _levelOfRootNode = Math.Min(_levelOfRootNode, child.Level);
                    }
            }

            Member member = new Member();
            member.Caption = _browserDocument.GetCaption(node);
            member.UniqueName = _browserDocument.GetUniqueName(node);
            member.Level = node.Level - _levelOfRootNode;
            member.NodeID = node.ID;
            member.Expanded = node.Opened;
            member.HasChildren = node.IsParent;
            member.Selected = node.Active;
            // The nearest visible ancestor becomes the parent, so hidden wrapper nodes never
            // appear as ParentNodeID.
            ITreeNode tn = node.Parent as ITreeNode;
            if (tn != null)
            {
                // Pomin niewidzialne wierzcholki (ROOTy)...
                // Za tym tree view ustawia odpowiedni ConnectingLine
                for( ; tn != null && tn.Visible == false; tn = tn.Parent as ITreeNode) ;
            }

            // A member with no visible ancestor, or with one whose ID is 0, counts as top level
            // and gets -1 and an empty unique name.
            if (tn != null && tn.ID != 0)
            {
                member.ParentNodeID = tn.ID;
                member.ParentLevel = tn.Level;
                member.ParentUniqueName = _browserDocument.GetUniqueName(tn);
            }
            else
            {
                member.ParentNodeID = -1;
                member.ParentLevel = -1;
                member.ParentUniqueName = String.Empty;
            }

            return member;
        }
    }
}

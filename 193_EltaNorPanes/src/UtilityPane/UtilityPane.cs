/*
 * A docked pane that shows a tree of utility items for one report engine: string hierarchies,
 * global variables, and the report variables and report objects of that engine's current page. The
 * constructor builds the document and view, subscribes to page and report changes of the engine
 * and to engine add and remove events, then fills the tree root; Dispose detaches those handlers.
 * Page or report changes run through the two Fill methods, which reload or clear the
 * report-variable and report-object nodes. Clipboard calls are forwarded to the pane object behind
 * the active selected tree node.
 */
using System;
using ListControls = QuaneRaControls;
using Olap = Torvodex.Olap;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using AlnoLix.ObjectModel;
using QuateTo.Controls;

using EltaNor.Common;
using EltaNor.Controls;

using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel.bridaLor.Engine;

namespace EltaNor.Panes.UtilityPane
{
	public class UtilityPane : Pane
	{
		private UtilityPaneView view;
        private UtilityPaneDocument document;
        /// <summary>
        /// Root child created hidden in InsertItems, reloaded by FillReportVariables and disposed
        /// in Dispose.
        /// </summary>
        private ReportVariables reportVariables;
        /// <summary>
        /// Root child created hidden in InsertItems, reloaded by FillReportObjects and disposed in
        /// Dispose.
        /// </summary>
        private ReportObjects reportObjects;
        /// <summary>
        /// The single engine this pane follows; compared in OnEngineAdded and OnEngineRemoved and
        /// used to look the engine context up again in the Fill methods and Dispose.
        /// </summary>
        private EngineID engineID;
        private IEngines engines;

        public UtilityPane(IApplicationConnection connection, EngineID _engineid)
            : base(connection.Parent)
        {
            // The document is created first because both the view and the engines lookup below
            // read from it.
            document = new UtilityPaneDocument(this, connection);

            view = new UtilityPaneView(this, document);

            engineID = _engineid;
            engines = document.ApplicationConnection.ReportCatalog.RealReporting.Engines;

            // The engine may not exist yet; if it is missing here, OnEngineAdded attaches the same
            // handlers once an engine with this ID is added.
            IEngineContext engine = engines.FindEngineContext(_engineid);
            if (engine != null)
            {
                engine.OnPageChanged += OnEnginePageChanged;
                engine.OnReportChanged += OnEngineReportChanged;
            }
            engines.OnEngineAdded += OnEngineAdded;
            engines.OnEngineRemoved += OnEngineRemoved;

            Dock = DockStyle.Fill;
            Controls.Add(view);

            // Runs after the view is added, so the tree is filled into an already docked control.
            InsertItems();
        }

        public override PaneView PaneView
		{
			get 
			{ 
				return view; 
			}
		}

        protected override void Dispose(bool disposing)
        {
            // Detaches the handlers attached by the constructor or OnEngineAdded, finding the
            // engine again by ID; if the engine is already gone, OnEngineRemoved has detached
            // them.
            engines.OnEngineAdded -= OnEngineAdded;
            engines.OnEngineRemoved -= OnEngineRemoved;
            IEngineContext engine = engines.FindEngineContext(engineID);
            if (engine != null)
            {
                engine.OnPageChanged -= OnEnginePageChanged;
                engine.OnReportChanged -= OnEngineReportChanged;
            }
            engines = null;

            if (reportObjects != null)
                reportObjects.Dispose();
            reportObjects = null;

            if (reportVariables != null)
                reportVariables.Dispose();
            reportVariables = null;

            base.Dispose(disposing);
        }

        public EngineID Engine
        {
            get { return engineID; }
        }

        /// <summary>
        /// Adds root children in this order: string hierarchies, global variables, then report
        /// variables and report objects, both hidden at first. An exception is reported through the
        /// application messages, and any children added before it stay in the tree.
        /// </summary>
        public void InsertItems()
		{
			try
			{
                ListControls.ITreeNode root = document.RootNode;
                root.AddChild(new StringHierarchies(this.document, this.document.ApplicationConnection.OlapSubSystem.StringHierarchies));
                root.AddChild(new Variables(this.document, this.document.ApplicationConnection.CommonSubSystem.Variables));

                // Created with no variable source; FillReportVariables supplies one later.
                this.reportVariables = new ReportVariables(this.document, null);
                root.AddChild(this.reportVariables);
                this.reportVariables.TreeNode.Visible = false;

                this.reportObjects = new ReportObjects(this.document);
                root.AddChild(this.reportObjects);
                this.reportObjects.TreeNode.Visible = false;
            }
			catch (Exception exc)
			{
				document.ApplicationContext.Messages.Error(exc);
			}
		}

        /// <summary>
        /// Accepts only a list whose Type equals exactly the String and Global flags together; any
        /// other combination throws NotSupportedException. Variable lists are looked up under the
        /// VariableLists root child, other lists through their hierarchy under the string-hierarchy
        /// node, opening each level before searching its children.
        /// </summary>
        public void SelectGlobalStringList(Olap.ObjectModel.IList list)
        {
            if (list.Type != (Olap.ObjectModel.ListType.String | Olap.ObjectModel.ListType.Global))
                throw new NotSupportedException();

            Olap.ObjectModel.IGlobalStringList globalList = (Olap.ObjectModel.IGlobalStringList)list;

            PaneObjectBase paneObject = null;
            ListControls.ITreeNode root = document.RootNode;
            // Only the first root child whose provider is VariableLists is searched.
            if (globalList.IsVariable)
            {
                foreach (ListControls.ITreeNode treeNode in root.GetChilds(false))
                {
                    if (treeNode.Provider is VariableLists)
                    {
                        paneObject = treeNode.Provider as PaneObjectBase;
                        paneObject.TreeNode.Opened = true;
                        paneObject = paneObject.FindChildByInternalObject(globalList);
                        break;
                    }
                }
            }
            else
            {
                foreach (ListControls.ITreeNode treeNode in root.GetChilds(false))
                {
                    // Matches the root child by reference to the subsystem's StringHierarchies
                    // object.
                    if (treeNode.UserData == document.ApplicationConnection.OlapSubSystem.StringHierarchies)
                    {
                        paneObject = treeNode.Provider as PaneObjectBase;
                        if (paneObject != null)
                        {
                            Olap.ObjectModel.IStringHierarchy hierarchy = null;
                            try
                            {
                                // If reading the hierarchy throws, the method returns without
                                // selecting anything.
                                hierarchy = globalList.Hierarchy;
                            }
                            catch (Exception)
                            {
                                return;
                            }

                            if (hierarchy != null)
                            {
                                paneObject.TreeNode.Opened = true;
                                paneObject = paneObject.FindChildByInternalObject(hierarchy);
                                if (paneObject != null)
                                {
                                    paneObject.TreeNode.Opened = true;
                                    paneObject = paneObject.FindChildByInternalObject(globalList);
                                    if (paneObject != null)
                                    {
                                        paneObject.TreeNode.Opened = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Whatever paneObject holds is selected: the list's node, or the string-hierarchy root
            // itself when the list has no hierarchy; it is null when a lookup along the path
            // failed, and then nothing happens.
            if (paneObject != null)
            {
                document.SelectNode(paneObject.TreeNode.ID);
                document.EnsureNodeVisible(paneObject.TreeNode.ID);
            }
        }

        /// <summary>
        /// Opens the report-objects node, then selects and scrolls to the first child whose
        /// UserData is the same reference as reportObject; with no match nothing is selected.
        /// </summary>
        public void SelectReportObject(IReportObject reportObject)
        {
            reportObjects.TreeNode.Opened = true;
            foreach (ListControls.ITreeNode child in reportObjects.TreeNode.GetChilds(false))
            {
                if (child.UserData == reportObject)
                {
                    document.SelectNode(child.ID);
                    document.EnsureNodeVisible(child.ID);
                    break;
                }
            }
        }

        /// <summary>
        /// Does nothing unless the license is Developer or EndUser. The guid is only tested for
        /// emptiness: a non-empty value loads the variables of the engine's actual page, Guid.Empty
        /// clears them. A missing engine leaves the node unchanged, and errors go to the
        /// application messages.
        /// </summary>
        public void FillReportVariables(Guid guid)
        {
            if (ApplicationContext.License == LicenseMode.Developer || ApplicationContext.License == LicenseMode.EndUser)
            {
                try
                {
                    IEngineContext engine = engines.FindEngineContext(this.engineID);
                    if (engine != null)
                    {
                        IReport report = engine.ActualReport as IReport;
                        if (guid != Guid.Empty)
                        {
                            // The page is read from the engine at call time, so the variables
                            // always follow the engine's current page.
                            PageID pageId = engine.ActualPage;
                            IReportContext enginePage = engine[pageId];
                            reportVariables.SetReportVariables(enginePage.ReportVariables);
                        }
                        else
                        {
                            reportVariables.SetReportVariables(null);
                        }
                    }
                }
                catch (Exception exc)
                {
                    ApplicationContext.Messages.Error(exc);
                }
            }
        }

        /// <summary>
        /// Same steps as FillReportVariables, applied to the report-objects node.
        /// </summary>
        public void FillReportObjects(Guid guid)
        {
            if (ApplicationContext.License == LicenseMode.Developer || ApplicationContext.License == LicenseMode.EndUser)
            {
                try
                {
                    IEngineContext engine = engines.FindEngineContext(this.engineID);
                    if (engine != null)
                    {
                        IReport report = engine.ActualReport as IReport;
                        if (guid != Guid.Empty)
                        {
                            PageID pageId = engine.ActualPage;
                            IReportContext enginePage = engine[pageId];
                            reportObjects.SetReportObjects(enginePage.ReportObjects);
                        }
                        else
                        {
                            reportObjects.SetReportObjects(null);
                        }
                    }
                }
                catch (Exception exc)
                {
                    ApplicationContext.Messages.Error(exc);
                }
            }
        }

        /// <summary>
        /// Passes the actual report's ID, or Guid.Empty when no report is loaded, so both nodes are
        /// refilled or cleared together.
        /// </summary>
        private void OnEngineReportChanged(object sender, ReportChangedEventArgs args)
        {
            if (args.Engine.ActualReport != null)
            {
                FillReportVariables(args.Engine.ActualReport.ID);
                FillReportObjects(args.Engine.ActualReport.ID);
            }
            else
            {
                FillReportVariables(Guid.Empty);
                FillReportObjects(Guid.Empty);
            }
            
        }

        /// <summary>
        /// Same handling as a report change, since a new page brings its own variables and objects.
        /// </summary>
        private void OnEnginePageChanged(object sender, PageChangedEventArgs args)
        {
            if (args.Engine.ActualReport != null)
            {
                FillReportVariables(args.Engine.ActualReport.ID);
                FillReportObjects(args.Engine.ActualReport.ID);
            }
            else
            {
                FillReportVariables(Guid.Empty);
                FillReportObjects(Guid.Empty);
            }
        }

        /// <summary>
        /// Only an engine whose ID equals this pane's engineID gets the handlers.
        /// </summary>
        private void OnEngineAdded(object sender, EngineAddedEventArgs args)
        {
            if (args.Engine.ID.Equals(this.engineID))
            {
                args.Engine.OnPageChanged += OnEnginePageChanged;
                args.Engine.OnReportChanged += OnEngineReportChanged;
            }
        }

        /// <summary>
        /// Detaches from a matching engine as it is removed, so a later Dispose finds no engine and
        /// skips detaching.
        /// </summary>
        private void OnEngineRemoved(object sender, EngineRemovedEventArgs args)
        {
            if (args.Engine.ID.Equals(this.engineID))
            {
                args.Engine.OnPageChanged -= OnEnginePageChanged;
                args.Engine.OnReportChanged -= OnEngineReportChanged;
            }
        }

        public override void Deselect()
        {
            // Clears the selection by passing node ID -1.
            document.SelectNode(-1);
        }

        /// <summary>
        /// Iterates document.RootNode directly rather than through GetChilds(false); every root
        /// child whose provider is a PaneObjectBase is refreshed.
        /// </summary>
        public void RefreshAll()
		{
			foreach (ListControls.ITreeNode rootNode in document.RootNode)
			{
				PaneObjectBase employee = rootNode.Provider as PaneObjectBase;

				if (employee != null)
					employee.Refresh();
			}
		}

		/// <summary>
		/// Refreshes only the first root child whose provider is Variables, then stops.
		/// </summary>
		public void DoRefreshGlobalVariables()
		{
			foreach (ListControls.ITreeNode rootNode in document.RootNode.GetChilds(false))
			{
				Variables globalVariables = rootNode.Provider as Variables;
				if (globalVariables != null)
				{
					globalVariables.Refresh();
					break;
				}
			}
		}

        /// <summary>
        /// Refreshes only the first root child whose provider is StringHierarchies, then stops.
        /// </summary>
        public void DoRefreshCustomHierarchies()
        {
            foreach (ListControls.ITreeNode rootNode in document.RootNode.GetChilds(false))
            {
                StringHierarchies root = rootNode.Provider as StringHierarchies;
                if (root != null)
                {
                    root.Refresh();
                    break;
                }
            }
        }

		/// <summary>
		/// The Can checks and the Do actions below all act on GetActiveNode; with no active node
		/// the checks return false and the actions do nothing.
		/// </summary>
		public override bool CanCopyActiveNode()
		{
			PaneObjectBase paneObject = this.GetActiveNode();
			return paneObject != null && paneObject.CanCopy;
		}

		public override bool CanCutActiveNode()
		{
			PaneObjectBase paneObject = this.GetActiveNode();
			return paneObject != null && paneObject.CanCut;
		}

		public override bool CanPasteOnActiveNode()
		{
			PaneObjectBase paneObject = this.GetActiveNode();
			return paneObject != null && paneObject.CanPaste;
		}

		public override void DoCopyActiveNode()
		{
			PaneObjectBase paneObject = this.GetActiveNode();
			if (paneObject != null)
				paneObject.Copy();
		}

		public override void DoCutActiveNode()
		{
			PaneObjectBase paneObject = this.GetActiveNode();
			if (paneObject != null)
				paneObject.Cut();
		}

		public override void DoPasteOnActiveNode()
		{
			PaneObjectBase paneObject = this.GetActiveNode();
			if (paneObject != null)
				paneObject.Paste();
		}

		/// <summary>
		/// Returns the provider of the first selected node marked Active. Null results when the
		/// selection is null or empty, when no node is active, or when that first active node's
		/// provider is not a PaneObjectBase, since later active nodes are not tried.
		/// </summary>
		private PaneObjectBase GetActiveNode()
		{
			ListControls.ITreeNodeCollection selectedNodes = document.GetSelection();
			if (selectedNodes == null || selectedNodes.Count <= 0)
				return null;

			foreach (ListControls.ITreeNode treeNode in selectedNodes)
			{
				if (treeNode.Active)
					return treeNode.Provider as PaneObjectBase;
			}
			return null;
		}
	}
}

/*
 * Object-explorer pane that shows the session's report catalog as a tree. It gives typed access to
 * the data of the selected node and offers selection and check-out, passing most of the work to a
 * ReportPaneDocument and a ReportPaneView made by the factory overrides. The constructor hands the
 * session to the document, adds a ReportCatalog node under the root, and refreshes the view
 * whenever the connection's language changes.
 */
using System.Windows.Forms;

using QuateTo.Controls;
using QuateTo.ObjectModel;
using QuateTo.Tools;
using QuaneRaControls;
using EvroLix.Application;
using EvroLix.Forms;
using EltaNor.ObjectModel;
using EltaNor.Panes;
using EltaNor.OlapObjectModel;
using PaneResources = EltaNor.Panes.Resources;
using EvroLix.Panes.ReportPane.Nodes;
using OvResources=EvroLix.Panes.Resources;

using ReportObject=EltaNor.ObjectModel.bridaLor.IReportBase;
using IReportCatalog=EltaNor.ObjectModel.bridaLor.IReportCatalog;
using IFolder=EltaNor.ObjectModel.bridaLor.IFolder;
using IBook=EltaNor.ObjectModel.bridaLor.IBook;
using IBookFolder=EltaNor.ObjectModel.bridaLor.IBookFolder;
using EvroLix.InteropPOV;


namespace EvroLix.Panes.ReportPane
{
    /// <summary>
    /// Matches the signature of ReportPaneDocument.Select so that the call can be queued through
    /// Control.BeginInvoke.
    /// </summary>
    delegate bool ReportSelectionExecutor(ReportObject report);

	/// <summary>
	/// Represent the ReportPane of the object explorer panel
	/// </summary>
	public class ReportPane : Pane<ReportPaneCommands> 
	{
		#region Constructor
		OVPanes panes;
		/// <summary>
		/// Constructor
		/// </summary>
        /// <param name="parent"></param>
        public ReportPane(OVPanes parent) : base( parent.Session.Application.Context )  
        {
            // The cast assumes the document is a ReportPaneDocument, which CreateDocument returns.
            panes = parent;
            ((ReportPaneDocument)this.document).Session = this.panes.Session;
            document.RootNode.AddChild( new ReportCatalog( panes.Session ) );
            // Any language change redraws the view through ForceUpdate.
            panes.Session.Connection.Connection.CommonSubSystem.LanguageChanged += delegate(object sender, LanguageEventArgs e)
            {
                this.ForceUpdate();
            };
        }
        #endregion
        #region Toolbar visibility
        public bool  ShowToolbar
        {
            get { return view.ToolbarVisible; }
            set { view.ToolbarVisible = value; }
        }
        #endregion
        #region Public items
        public OVPanes Panes
        { get { return panes; }}

        #endregion
        #region Api
        //---------------------------------------------------------------------
        public ReportPaneObjectType SelectedObjectType
        {
            // Converts the base class's node type value to the pane's own enum.
            get { return (ReportPaneObjectType)GetSelectedNodeType(); }
        }
        //---------------------------------------------------------------------
        public IReportCatalog SelectedReportCatalog
        {
            get
            {
                // Each Selected property asks the base for the selected node's data as one
                // interface type; RawSelection does the same with no type filter.
                return GetSelectedNodeData<EltaNor.ObjectModel.bridaLor.IReportCatalog>();
            }
        }
        //---------------------------------------------------------------------
        public IFolder SelectedFolder
        {
            get
            {
                return GetSelectedNodeData<EltaNor.ObjectModel.bridaLor.IFolder>();
            }
        }
        //---------------------------------------------------------------------
        public ReportObject SelectedReport
        {
            get
            {
                return GetSelectedNodeData<EltaNor.ObjectModel.bridaLor.IReportBase>();
            }
        }
        //---------------------------------------------------------------------
        public IBookFolder SelectedBookFolder
		{
            get { return GetSelectedNodeData<EltaNor.ObjectModel.bridaLor.IBookFolder>(); }
		}
		//---------------------------------------------------------------------
        public IBook SelectedBook
		{
			get
			{
                return GetSelectedNodeData<EltaNor.ObjectModel.bridaLor.IBook>();
            }
        }
        //---------------------------------------------------------------------
        public object RawSelection
        {
            get
            {
                return GetSelectedNodeData<object>();
            }
        }
		//---------------------------------------------------------------------
		public void SelectRoot( bool expand )
		{
			// Takes the root's first child, which the constructor fills with the catalog node.
			ITreeNode root = document.RootNode[0];
			if( expand )
			    root.Opened = true;
			document.SelectNode( root.ID, true, 0 );
		}
		//---------------------------------------------------------------------
        public bool Select(IFolder folder)
		{
            // Both Select overloads hand off to the document and return its result.
            return Document.Select( folder );
		}
		//---------------------------------------------------------------------
        public bool Select(ReportObject report)
		{
			return this.Document.Select( report );
		}
		//---------------------------------------------------------------------
        public void SelectLazy(ReportObject report)
        {
            // BeginInvoke posts the selection to the view's message queue, so it runs after the
            // current message is handled, and its bool result is dropped.
            this.view.BeginInvoke( new ReportSelectionExecutor( this.Document.Select ), report );
        }
        //---------------------------------------------------------------------

        public bool CheckOutCurrentReport()
        {
            ReportObject report = SelectedReport;
            // Returns false when no report is selected or when the check-out result is anything
            // other than Okay.
            if( report == null ) return false;

            EvroLix.Panes.ReportPane.Nodes.ReportBase node = GetSelectedNode<EvroLix.Panes.ReportPane.Nodes.ReportBase>();

            EvroLix.Application.ActionResult result;
            result = Document.CheckOut( report, true, true );
            if( result == EvroLix.Application.ActionResult.Okay )
			{
				// Refreshes the selected tree node after a check-out succeeds, so it shows the new
				// state.
				node.Refresh();
				return true;
			}
            return false;
        }
        //---------------------------------------------------------------------

        internal void ForceUpdate()
        {
            // Redraws the view; the language-change handler calls this.
            view.Refresh();
        }
        #endregion

        #region Pane overrides
        internal ReportPaneDocument Document
        {
            // Because of "as", this is null if the document is some other type.
            get { return this.document as ReportPaneDocument; }
        }

        /// <summary>
        /// Factory override that the Pane base uses to create the document this pane works with.
        /// </summary>
        protected override PaneDocument<ReportPaneCommands> CreateDocument()
        {
            return new ReportPaneDocument( this );
        }

        protected override PaneView<ReportPaneCommands> CreateView()
        {
            return new ReportPaneView( this );
        }

        #endregion
    }
}

using System;

using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using OlapModel = EltaNor.DatabaseObjectModel.Olap;
using EltaNor.Forms.Settings;
using EltaNor.ViewExecutor.ViewObjectModel;


namespace EltaNor.Panes.AdHocPane
{
	/// <summary>
	/// Document for the ad-hoc pane: holds one cube at the root and the view generated from it.
	/// </summary>
	public class AdHocPaneDocument : BaseListViewDocument
	{
		#region Fields

		private ICube _cube;
		private View _view;
		internal PostEventQueueAdHocPaneDocument _postEventQueue;

		#endregion

		#region Constructors
		/// <summary>
		/// Starts with no view, so GenerateView will build a default one for this cube.
		/// </summary>
		public AdHocPaneDocument(Pane parent, ICube cube) : this(parent, (View)null)
		{
			Cube = cube;
		}

		public AdHocPaneDocument(Pane parent, View view) : 
			base(parent, DocDataMode.Events, 0)
		{
            _postEventQueue = new PostEventQueueAdHocPaneDocument(this);

			AllowNodeDraggingOut = true;
			AllowNodeDraggingIn = true;
			AllowNodeAdding = true;
			AllowNodeEdit = true;
			AllowNodeDeleting = true;
			AddNodeAsChild = true;
			AddNodeAndEdit = true;
			// Pending sort order keeps nodes in the order they are added.
			SortingOrder = SortOrder.Pending;
			_view = view;
		}
		#endregion

		#region Public interface

		public ICube Cube
		{
            get
            {
                return _cube;
            }

            set
            {
		        // remove all the nodes of the previous cube
                RemoveAll();
                _cube = value;

                if (_cube != null)
		        {
                    // add the new cube as the first node to the the tree.
                    RootNode.AddChild(new AdHocPaneCube(this, _cube)).ExpandChildren(0);
		        }

                if (RootNode.ChildCount > 0)
                {
                    // Index 1 is passed when the root has any child, so the new cube's node is
                    // selected.
                    SelectNode(1);
                }
            }
        }

		public void GenerateView(IDimension rowAxisDimension,
			IDimension columnAxisDimension,
			IHierarchy rowAxisHierarchy,
			IHierarchy columnAxisHierarchy,
			int UseAllAsSlices)
		{
			// An existing view, whether passed in or generated earlier, is never replaced; the
			// axis arguments are then ignored.
			if (_view == null)
			{
				//
				// If the cube is a native one then the All member dimension is
				// (by default) never used as slice, so we correct it silently 
				// here.
				// 
				if (_cube.Parent.Type == DatabaseAliasType.Native && UseAllAsSlices == 1)
				{
					UseAllAsSlices = 0;
				}

				OlapModel.ICube cube = null;
				OlapModel.IDimension rowDimension = null;
				OlapModel.IDimension columnDimension = null;
				OlapModel.IHierarchy rowHierarchy = null;
				OlapModel.IHierarchy columnHierarchy = null;

				// The pane's cube and axis objects are mapped to the database model types through
				// IServiceProvider; a null axis argument stays null and is passed on as such.
				cube = (OlapModel.ICube)((System.IServiceProvider)_cube).GetService(typeof(OlapModel.ICube));
				
				if (rowAxisDimension != null)
				{
					rowDimension = (OlapModel.IDimension)((System.IServiceProvider)rowAxisDimension).GetService(typeof(OlapModel.IDimension));
				}

				if (columnAxisDimension != null)
				{
					columnDimension = (OlapModel.IDimension)((System.IServiceProvider)columnAxisDimension).GetService(typeof(OlapModel.IDimension));
				}

				if (rowAxisHierarchy != null)
				{
					rowHierarchy = (OlapModel.IHierarchy)((System.IServiceProvider)rowAxisHierarchy).GetService(typeof(OlapModel.IHierarchy));
				}

				if (columnAxisHierarchy != null)
				{
					columnHierarchy = (OlapModel.IHierarchy)((System.IServiceProvider)columnAxisHierarchy).GetService(typeof(OlapModel.IHierarchy));
				}

				_view = View.GetDefaultView(_cube.Parent.UniqueName, 
											cube, 
											rowDimension, 
											columnDimension, 
											rowHierarchy, 
											columnHierarchy, 
											UseAllAsSlices);
			}
		}

		public View AdhocView
		{
			get { return _view; }
		}

		/// <summary>
		/// Gets or sets the parent pane.
		/// </summary>
		internal Pane ParentPane
		{
			get
			{
				return base.ParentPane;
			}

			set
			{
				SwitchParentPane(value);
			}
		}

		public override void SetPaneOptions()
		{
			// The tree visibility is updated only when the settings dialog is confirmed with OK.
			using (SimpleSettingsForm settings = new SimpleSettingsForm(ApplicationConnection))
			{
				if (settings.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					// hide the calulations if not selected
					foreach (ITreeNode treeNode in GetNodes<ICalculations>(RootNode))
					{
						// Comparing to true also treats a null setting as hidden.
						treeNode.Visible = (ApplicationConnection.ReportCatalog.UserSettings.ShowCalculationsInOlapPane == true);
					}

					// hide the levels if not selected
					foreach (ITreeNode treeNode in GetNodes<ILevel>(RootNode))
					{
						treeNode.Visible = (ApplicationConnection.ReportCatalog.UserSettings.ShowLevelsInOlapPane == true);
					}

					// hide the sets merged with the ones belonging to the measure if not selected
					foreach (ITreeNode treeNode in GetNodes<ISets>(RootNode))
					{
						ISets sets = treeNode.UserData as ISets;

						if (sets != null)
						{
							// Check if the dim has any sets...
							// this is needed since you can't redefine a dimension
							// to be hidden, instead you must redefine the entire 
							// tree already built.
							treeNode.Visible = (ApplicationConnection.ReportCatalog.UserSettings.ShowSetsInOlapPane == true && sets.Count > 0);
						}
					}
				}
			}
		}
		#endregion

	}
}

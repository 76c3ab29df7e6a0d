/*
 * Tree node for a cube in the database pane. Opening the branch adds a measures child, except for
 * unmanaged aliases using the SSAS OLE DB driver, and one child per dimension. Commands go to the
 * base first; the rest are handled here, mostly by forwarding a PaneCommandEventArgs to the parent
 * pane. Context menu and toolbar are built once and cached, but in the Viewer application the
 * default ad hoc items are re-evaluated each time the menu is enumerated. In the Viewer, adding a
 * node or double-clicking opens a new ad hoc report.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using QuateTo.Tools;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.DatabaseInterfaces;
using EltaNor.Panes.DatabasePane.Plain;
using EltaNor.Panes.Events;
using EltaNor.ViewExecutor.ViewObjectModel;
using EltaNor.OlapObjectModel;


namespace EltaNor.Panes.DatabasePane
{
    internal class Cube : PaneObjectBase
	{
        #region Fields

        private ICube _cube;

        #endregion

        #region Constructors

        public Cube(PaneObjectBase parentPaneObject, ICube cube) : base(parentPaneObject)
		{
            _cube = cube;
        }

        #endregion

        #region Properties

        public override object Object
        {
            get { return _cube; }
        }

        public override string Name
        {
            get { return _cube.DisplayName; }
        }

        public override string Description
        {
			get { return _cube.Description; }
        }

        #endregion

        #region Overridden methods

        /// <summary>
        /// Cubes sort by display name, case-sensitively in the UI culture, and always before an
        /// UnassignedDimensions node (-1); comparing with any other node type throws.
        /// </summary>
        public override int CompareTo(PaneObjectBase paneObjectBase)
        {
            if (paneObjectBase is Cube)
            {
				return String.Compare(Name, 
									  paneObjectBase.Name, 
									  false, 
									  Thread.CurrentThread.CurrentUICulture);
            }
			else if (paneObjectBase is UnassignedDimensions)
			{
				return -1;
			}

            throw new NotImplementedException();
        }

		public override string ClipboardName
		{
			get { return _cube.UniqueName; }
		}

		protected override int GetNodeIconIndex(IconType icon)
		{
			return (int)Images.Cube;
		}

		protected override bool OnBranchOpening()
		{
			IDatabaseAlias databaseAlias = _cube.Parent;

			// Measures are skipped only when both parts hold: an unmanaged alias with a different
			// driver, or a managed SSAS OLE DB alias, still gets the measures node.
			if (!(databaseAlias.Type == DatabaseAliasType.Unmanaged && databaseAlias.Driver == ProviderDriver.SsasOleDb))
			{
				AddChild(new Measures(this, _cube.Measures));
			}

			foreach (IDimension dim in _cube.Dimensions)
			{
				AddChild(new Dimension(this, dim));
			}

			return true;
		}

		/// <summary>
		/// Handles the events from the context menu.
		/// </summary>
		protected override bool OnCommand(CommandIndexes cmdID, int position)
		{
			// A command already handled by the base stops here and reports true.
			if (base.OnCommand(cmdID, position) == true)
			{
				return true;
			}

			switch (cmdID)
			{
                case CommandIndexes.Refresh:
				    // Lists and cube are reloaded before the node's own Refresh is called.
				    RefreshInternal();
                    Refresh();
				    break;

			    case CommandIndexes.Properties:
				    // Properties and SetDefaultAdHoc forward the node's UserData, while the
				    // new-report commands below forward the cube object itself.
				    Document.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.NodeProperties, m_treeNode.UserData));
				    break;

                case CommandIndexes.SetDefaultAdHoc:
                    Document.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.SetDefaultAdHoc, m_treeNode.UserData));
                    break;

                case CommandIndexes.DeleteDefaultAdHoc:
				{
					// On Yes, and only when the cube has settings, the default view is cleared and
					// persisted through Update; No or missing settings leave it unchanged.
					string questionText = Resources.Strings.DeleteDefaultReport;
					QuestionResult questionResult = ApplicationContext.Messages.Question(QuestionButtons.YesNo, questionText);
					if (questionResult == QuestionResult.Yes)
					{
						if (_cube.Settings != null)
						{
							_cube.Settings.DefaultView = null;
							_cube.Settings.Update();
						}
					}
					break;
				}

				case CommandIndexes.NewAdhocReport:
					Document.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.NewAdhocReport, _cube));
					break;

				case CommandIndexes.NewAleaAdhocReport:
					Document.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.NewAleaAdhocReport, _cube));
					break;

			    default:
				    return false;
			}
			
			return true;
        }

		protected override bool RefreshInternal()
		{
			// The &= operator does not short-circuit, so the cube refresh runs even when the list
			// refresh fails; the result is true only if both return true.
			bool result = Connection.OlapSubSystem.Lists.Refresh();
			result &= _cube.Refresh();

			return result;
        }

		protected override bool OnNodeAdding(out ITreeItemData itemData, out ITreeNodeExt2 parent)
		{
            // Both outputs are set first because out parameters must be assigned before the early
            // return.
            itemData = null;
            parent = null;

			// In the Viewer no node is added: a new ad hoc report is requested instead and false
			// is returned.
			if (ApplicationContext.ApplicationInfo.Type == ApplicationType.Viewer)
			{
				OnCommand(CommandIndexes.NewAdhocReport, 0);
				return false;
			}

			return base.OnNodeAdding(out itemData, out parent);
        }

		protected override QuaneRaControls.ListViewCommands OnNodeDoubleClick()
		{
			// The Viewer opens a new report on double-click, but the base handling still runs and
			// its result is returned.
			if (ApplicationContext.ApplicationInfo.Type == ApplicationType.Viewer)
			{
				OnCommand(CommandIndexes.NewAdhocReport , 0);
			}

			return base.OnNodeDoubleClick();
		}
        #endregion

        #region Overridden properties
        protected override IEnumerator ContextMenuItems
        {
            get
            {
                // The menu items are created only once; later calls reuse the cached container and
                // only adjust visibility below.
                if (_contextMenuItems == null)
                {
                    MenuBuilder mb = new MenuBuilder();
                    _contextMenuItems = mb.CreateContainer();

                    if (ApplicationContext.ApplicationInfo.Type == ApplicationType.Viewer)
                    {
                        mb.BeginSubMenu(EltaNor.Panes.Resources.Strings.MI_New);
                        mb.AddItem(EltaNor.Panes.Resources.Strings.MI_NewAdhocReport,
                            CommandIndexes.NewAdhocReport, (int)Images.Report);
                        ToolStripMenuItem miNewAleaAdHoc = mb.AddItem(EltaNor.Panes.Resources.Strings.MI_NewAleaAdhocReport,
                            CommandIndexes.NewAleaAdhocReport, (int)Images.AlgoAddInCube);
                        mb.EndSubMenu();

						// The Alea item stays visible only when the parent pane is a
						// PlainDatabasePane started with Alea and the alias provider is unmanaged;
						// the toolbar uses the same test.
						if (!(Document.ParentPane is PlainDatabasePane && ((PlainDatabasePane)Document.ParentPane).StartedWithAlea
							&& _cube.Parent.Provider.Type == DatabaseAliasType.Unmanaged))
						{
							miNewAleaAdHoc.Visible = false;
						}
                    }

                    mb.AddItem(Resources.Strings.MI_Copy, ListViewCommands.Copy, Images.Copy, Keys.Control | Keys.C);
                    mb.AddItem(Resources.Strings.MI_Refresh, CommandIndexes.Refresh, Images.Refresh, Keys.F5);

                    if (ApplicationContext.ApplicationInfo.Type == ApplicationType.Viewer)
                    {
                        mb.AddSeparator();
                        mb.AddItem(Resources.Strings.MI_SetDefaultAdHoc, CommandIndexes.SetDefaultAdHoc);
                        mb.AddItem(Resources.Strings.MI_DeleteDefaultAdHoc, CommandIndexes.DeleteDefaultAdHoc);
                    }
                }

                // Re-evaluated on every enumeration, so the state of the cube settings and of the
                // pane's current ad hoc cube at that moment is shown.
                if (ApplicationContext.ApplicationInfo.Type == ApplicationType.Viewer)
                {
                    ToolStripMenuItem tsmiSetDefaultAdHoc = null;

					// Bitmask test: the default ad hoc items are shown only when the alias
					// permission includes the Modify bit; otherwise both are hidden.
					if ((_cube.Parent.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Modify) == AlnoLix.ObjectModel.ObjectPermissionAccess.Modify)
					{
                        // Check configurations and update accordingly to the selected node.
                        tsmiSetDefaultAdHoc = GetContextMenuItem(CommandIndexes.SetDefaultAdHoc);
                        PaneCancelEventArgs cep = new PaneCancelEventArgs(_cube);
                        // The parent pane may set Cancel on these args, which disables Set as
                        // default ad hoc.
                        Document.ParentPane.OnGetCurrentAdHocCube(this, cep);
                        tsmiSetDefaultAdHoc.Visible = true;
                        tsmiSetDefaultAdHoc.Enabled = !cep.Cancel;

                        tsmiSetDefaultAdHoc = GetContextMenuItem(CommandIndexes.DeleteDefaultAdHoc);
                        tsmiSetDefaultAdHoc.Visible = true;
                        // Delete is enabled only when settings exist and a default view is stored
                        // in them.
                        tsmiSetDefaultAdHoc.Enabled = (_cube.Settings != null)
                            && (_cube.Settings.DefaultView != null);
                    }
                    else
                    {
                        tsmiSetDefaultAdHoc = GetContextMenuItem(CommandIndexes.SetDefaultAdHoc);
                        tsmiSetDefaultAdHoc.Visible = false;

                        tsmiSetDefaultAdHoc = GetContextMenuItem(CommandIndexes.DeleteDefaultAdHoc);
                        tsmiSetDefaultAdHoc.Visible = false;
                    }
                }

                return _contextMenuItems.GetEnumerator();
            }
        }

		protected override IEnumerator ToolbarItems
		{
			get
			{
				// Built once; in the Viewer a new-report button, an optional Alea button and a
				// separator come before the default items every node gets.
				if (_toolbarItems == null)
				{
					ToolbarBuilder tb = new ToolbarBuilder();

					_toolbarItems = tb.CreateContainer();

					if (ApplicationContext.ApplicationInfo.Type == ApplicationType.Viewer)
					{
						tb.AddButton(CommandIndexes.NewAdhocReport, 
									 (int)Images.Report, 
									 Resources.Strings.TI_NewAdhocReport);

						if (Document.ParentPane is PlainDatabasePane && ((PlainDatabasePane)Document.ParentPane).StartedWithAlea
							&& _cube.Parent.Provider.Type == DatabaseAliasType.Unmanaged)
						{
							tb.AddButton(CommandIndexes.NewAleaAdhocReport, 
										 (int)Images.AlgoAddInCube, 
										 Resources.Strings.TI_NewAleaAdhocReport);
						}

						tb.AddSeparator();
					}

					PaneObjectBase.AddDefaultToolbarItems(tb, true);
				}

				return _toolbarItems.GetEnumerator();
			}
        }


        /// <summary>
        /// Copy is always allowed, which matches the unconditional Copy menu item; ClipboardName
        /// supplies the cube's unique name.
        /// </summary>
        protected internal override bool CanCopy
        {
            get 
            { 
                return true; 
            }
        }

        #endregion
    }
}

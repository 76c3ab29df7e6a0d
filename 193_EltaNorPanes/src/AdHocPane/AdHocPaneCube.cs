/*
 * Tree node that presents a cube at the top of the ad hoc pane, built straight from a pane
 * document instead of from a parent node. The base receives no parent object, so the document,
 * application context and connection are all read from the stored document. Expanding the node
 * adds a measures child and then one child per dimension of the cube. Commands go to the base
 * first; Refresh and Properties are handled here only when the base does not handle them.
 */
using System;
using System.ComponentModel;
using System.Threading;

using QuateTo.Controls;
using QuateTo.Tools;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Panes.DatabasePane;
using EltaNor.ViewExecutor.ViewObjectModel;


namespace EltaNor.Panes.AdHocPane
{
	internal sealed class AdHocPaneCube : Cube
    {
        #region Fields

		private PaneDocument _paneDocument;
        private ICube _cube;

        #endregion

        #region Constructors

        /// <summary>
        /// The null parent means the node cannot reach its document through a parent, which is why
        /// the protected document-related properties below are overridden.
        /// </summary>
        public AdHocPaneCube(PaneDocument adhocPaneDocument, ICube cube) : base(null, cube)
        {
			_paneDocument = adhocPaneDocument;
            _cube = cube;
        }
        #endregion

        #region Overridden properties

        public override object Object
        {
            get { return _cube; }
        }

        #endregion

        #region Protected properties

        protected override PaneDocument Document
        {
			get { return _paneDocument; }
        }

        protected override IApplicationContext ApplicationContext
        {
            get { return _paneDocument.ApplicationContext; }
        }

        protected override IApplicationConnection Connection
        {
            get { return _paneDocument.ApplicationConnection; }
        }
        #endregion

        #region Overridden methods

        public override string Name
        {
            get { return _cube.DisplayName; }
        }

        public override string Description
        {
			get { return _cube.Description; }
        }

        /// <summary>
        /// Only other DatabasePane.Cube nodes (this class included) compare, by display name,
        /// case-sensitively in the UI culture, so "Sales" and "sales" are not equal; any other node
        /// type throws.
        /// </summary>
        public override int CompareTo(PaneObjectBase paneObjectBase)
        {
            if (paneObjectBase is EltaNor.Panes.DatabasePane.Cube)
            {
				return String.Compare(Name, 
									  paneObjectBase.Name, 
									  false, 
									  Thread.CurrentThread.CurrentUICulture);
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

		/// <summary>
		/// Unlike the database pane cube, the measures node is added for every alias type, and
		/// always ahead of the dimensions.
		/// </summary>
		protected override bool OnBranchOpening()
        {
            AddChild(new EltaNor.Panes.DatabasePane.Measures(this, _cube.Measures));

            foreach (IDimension dim in _cube.Dimensions)
            {
                AddChild(new EltaNor.Panes.DatabasePane.Dimension(this, dim));
            }

            return true;
        }

		protected override bool OnCommand(CommandIndexes cmdID, int position)
		{
			// A command handled by the base is not processed again here.
			if (base.OnCommand(cmdID, position) == true)
			{
				return true;
			}

			switch (cmdID)
			{

				case CommandIndexes.Refresh:
                    // Dimensions are refreshed before the cube itself, and the node's own Refresh
                    // runs last.
                    _cube.Dimensions.Refresh();
                    _cube.Refresh();
					Refresh();
					break;

				case CommandIndexes.Properties:
					// Properties forwards the node's UserData to the parent pane rather than
					// handling the command here.
					Document.ParentPane.OnCommand(this, new EltaNor.Panes.Events.PaneCommandEventArgs(EltaNor.Panes.Events.PaneCommand.NodeProperties, m_treeNode.UserData));
					break;

				default:
					return false;
			}

			return true;
		}

		#endregion

    }
}

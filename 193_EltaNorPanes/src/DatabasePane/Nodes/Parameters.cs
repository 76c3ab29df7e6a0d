/*
 * Shows an export service's parameter collection as one tree node with a fixed localized label for
 * its name, clipboard name and text data. The child count comes directly from the collection, and
 * opening the branch adds one Parameter child per entry. The Properties command is forwarded to
 * the parent pane, and the node's visibility follows the ShowBisParametersInOlapPane setting. The
 * context menu is empty and the toolbar holds the default items.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Panes.Resources;
using EltaNor.Panes.Events;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.Panes.DatabasePane.Nodes
{
	///<summary>
	///</summary>
	internal sealed class Parameters : PaneObjectBase
	{
		#region Fields (1) 

		/// <summary>
		/// The wrapped collection is fixed at construction; it serves both the child count and the
		/// child nodes.
		/// </summary>
		private readonly IExportServiceParameters _parameters;

		#endregion Fields 

		#region Constructors (1) 

		/// <summary>
		/// 
		/// </summary>
		public Parameters(

			PaneObjectBase parentPaneObject,
			IExportServiceParameters parameters)
			: base(parentPaneObject)
		{
			_parameters = parameters;
		}

		#endregion Constructors 

		#region Properties (9) 

		/// <summary>
		/// 
		/// </summary>
		public override object Object
		{
			get
			{
				return _parameters;
			}
		}

		///<summary>
		///</summary>
		public override string Name
		{
			get
			{
				return Strings.Parameters;
			}
		}

		///<summary>
		///</summary>
		///<param name="icon"></param>
		///<returns></returns>
		protected override int GetNodeIconIndex(
			IconType icon
			)
		{
			// Unselected and Hover use the plain icon, Selected and DropSelected use the expanded
			// icon, and any other state throws.
			switch (icon)
			{
				case IconType.Unselected:
				case IconType.Hover:
				{
					return (int)Images.BISParameters;
				}
				case IconType.Selected:
				case IconType.DropSelected:
				{
					return (int)Images.BISParametersExpanded;
				}
				default:
				{
					throw new ArgumentOutOfRangeException("icon");
				}
			}
		}

		///<summary>
		///</summary>
		///<param name="paneObjectBase"></param>
		///<returns></returns>
		public override int CompareTo(PaneObjectBase paneObjectBase)
		{
            // This node sorts after a Columns node and ahead of everything else, including another
            // Parameters node.
            if (paneObjectBase is Columns)
            {
                return 1;
            }

			return -1;
        }

		/// <summary>
		/// 
		/// </summary>
		public override string ClipboardName
		{
			get
			{
				return Strings.Parameters;
			}
		}

		///<summary>
		///</summary>
		///<param name="format"></param>
		///<param name="autoConvert"></param>
		///<returns></returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public override object GetData(
			string format,
			bool autoConvert
			)
		{
			// Text requests return the localized label rather than any parameter content; every
			// other format goes to the base class.
			if (format == DataFormats.UnicodeText
				|| format == DataFormats.Text)
			{
				return Strings.Parameters;
			}

			return base.GetData(format, autoConvert);
		}

		///<summary>
		///</summary>
		///<returns></returns>
		protected override int OnGetChildCount()
		{
			// The count is read from the collection's Count, not from child nodes, so it does not
			// depend on OnBranchOpening having run.
			return _parameters.Count;
		}

        ///<summary>
        ///</summary>
        ///<param name="cmdID"></param>
        ///<param name="position"></param>
        ///<returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Called only.")]
        protected override bool OnCommand(
            CommandIndexes cmdID,
            int position
            )
        {
            // let base class handle these
            if (base.OnCommand(cmdID, position))
            {
                return true;
            }

            // Properties sends a NodeProperties command with the tree node's UserData to the
            // parent pane; unhandled commands return false.
            switch (cmdID)
            {
                case CommandIndexes.Properties:
                {
                    Document.ParentPane.OnCommand(
                        this,
                        new PaneCommandEventArgs(
                        PaneCommand.NodeProperties,
                        m_treeNode.UserData));

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Populates the menu we show to the user when he/she
        /// right clicks somewhere in our parent pane
        /// </summary>
        protected override System.Collections.IEnumerator ContextMenuItems
        {
            get
            {
                // The container is created once and cached, but no items are added, so the menu is
                // empty.
                if (null == this._contextMenuItems)
                {
                    MenuBuilder mb = new MenuBuilder();
                    this._contextMenuItems = mb.CreateContainer();
                }

                return this._contextMenuItems.GetEnumerator();
            }
        }

        protected override System.Collections.IEnumerator ToolbarItems
		{
			get
			{
				if (null == this._toolbarItems)
				{
					ToolbarBuilder toolbarBuilder = new ToolbarBuilder();
					this._toolbarItems = toolbarBuilder.CreateContainer();

					AddDefaultToolbarItems(toolbarBuilder, true);
				}

				return this._toolbarItems.GetEnumerator();
			}
		}

		/// <summary>
		/// Adds a child node for each parameter
		/// </summary>
		/// <returns>Always true</returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", MessageId = "EltaNor.Pane.DatabasePane.Nodes.Parameters.OnBranchOpening()")]
		protected override bool OnBranchOpening()
		{
			// Children are added in the collection's enumeration order, one Parameter node for
			// each entry.
			foreach (IExportServiceParameter parameter in _parameters)
			{
                AddChild(new Parameter(this, parameter));
			}

			return true;
		}

        /// <summary>
        /// Indicates if the node associated with this PaneObject should
        /// be visible or not
        /// </summary>
        protected override void OnSetTreeNode(ITreeNodeExt2 treeNode)
        {
            base.OnSetTreeNode(treeNode);
            // Visibility is applied after the base set-up and hides the node when
            // ShowBisParametersInOlapPane is off.
            treeNode.Visible = Connection.ReportCatalog.UserSettings.ShowBisParametersInOlapPane;
        }

		#endregion Methods 
	}
}

/*
 * Wraps an OLAP level as a node in the database pane tree and supplies its name, description,
 * icon, sort order and clipboard or drag data. When the branch opens, the level's member
 * properties of type Property become child nodes. The Refresh command reloads the member
 * properties and the level, then refreshes the node. GetData returns the level's unique name for
 * text formats, a pipe-joined path from database alias down to level for UniqueListPath, and an
 * encoded, separator-joined ancestor path for the pane drag-and-drop format. Node visibility
 * follows a user setting that is applied when the tree node is attached.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using DataFormats = System.Windows.Forms.DataFormats;
using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using QuaneRaControls;
using EltaNor.Controls;
using EltaNor.Common;
using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseObjectModel.Olap;
using EltaNor.Panes.Resources;
using EltaNor.Panes.Events;
using Torvodex.Olap.ObjectModel;
using ILevel = Torvodex.Olap.ObjectModel.ILevel;
using IHierarchy = Torvodex.Olap.ObjectModel.IHierarchy;
using IDimension = Torvodex.Olap.ObjectModel.IDimension;
using ICube = Torvodex.Olap.ObjectModel.ICube;
using IMemberProperty = Torvodex.Olap.ObjectModel.IMemberProperty;

namespace EltaNor.Panes.DatabasePane
{
	///<summary>
	///</summary>
	internal sealed class Level : PaneObjectBase
	{
		#region Fields (1) 

		/// <summary>
		/// The wrapped level, assigned once in the constructor; every name, description, icon,
		/// refresh and data format reads from it.
		/// </summary>
		private ILevel _level;

		#endregion Fields 

		#region Constructors (1) 

		///<summary>
		///</summary>
		public Level(

			PaneObjectBase parentPaneObject,
			ILevel level)
			: base(parentPaneObject)
		{
			_level = level;
		}

		#endregion Constructors 

		#region Properties (13) 

		/// <summary>
		/// 
		/// </summary>
		public override object Object
		{
			get
			{
				return _level;
			}
		}

		///<summary>
		///</summary>
		public override string Name
		{
			get
			{
				return _level.DisplayName;
			}
		}

		///<summary>
		///</summary>
		public override string Description
		{
			get
			{
				return _level.Description;
			}
		}

		///<summary>
		///</summary>
		///<param name="paneObjectBase"></param>
		///<returns></returns>
		public override int CompareTo(PaneObjectBase paneObjectBase)
		{
			// Two levels sort by their Number, so a level numbered 1 comes before one numbered 2
			// among siblings.
			if (paneObjectBase is Level)
			{
				return _level.Number.CompareTo(((Level)paneObjectBase)._level.Number);
			}
			else if (paneObjectBase is List)
			{
				// A level sorts ahead of lists, calculations, named sets and hierarchy display
				// folders.
				return -1;
			}
			else if (paneObjectBase is Panes.DatabasePane.Calculations)
			{
				return -1;
			}
			else if (paneObjectBase is Panes.DatabasePane.NamedSets)
			{
				return -1;
			}
            else if (paneObjectBase is Panes.DatabasePane.HierarchyDisplayFolder)
            {
                return -1;
            }
			// Any other node type reaching this comparison throws, so a new sibling node type
			// needs its own branch here.
			throw new NotImplementedException();
		}

		/// <summary>
		/// 
		/// </summary>
		public override string ClipboardName
		{
			get
			{
				return _level.UniqueName;
			}
		}

		///<summary>
		///</summary>
		///<param name="format"></param>
		///<returns></returns>
		public override bool GetDataPresent(
			string format
			)
		{
			return GetDataPresent(format, false);
		}

		///<summary>
		///</summary>
		///<param name="format"></param>
		///<param name="autoConvert"></param>
		///<returns></returns>
		public override bool GetDataPresent(
			string format,
			bool autoConvert
			)
		{
            // Outside plugin mode the drag-and-drop format is reported as present. In plugin mode
            // that format is not in the list below, so the answer comes from the base class.
            if (ApplicationContext.ApplicationInfo.Type != ApplicationType.Plugin
                    && format == CustomDataFormats.PaneDaDDataFormat)
                return true;

			// The text formats and the two custom formats are always available for a level.
			if (format == DataFormats.UnicodeText
				|| format == DataFormats.Text
				|| format == CustomDataFormats.LevelUniqueName
                || format == CustomDataFormats.UniqueListPath)
			{
				return true;
			}

			// Any other format is left to the base class to decide.
			return base.GetDataPresent(format, autoConvert);
		}

		///<summary>
		///</summary>
		///<returns></returns>
		public override string[] GetFormats()
		{
			return GetFormats(false);
		}

		///<summary>
		///</summary>
		///<param name="autoConvert"></param>
		///<returns></returns>
		public override string[] GetFormats(
			bool autoConvert
			)
		{
			// The base formats come first, followed by the three custom formats. The
			// StringCollection is then copied into an array of exactly its Count.
			StringCollection formats = new StringCollection();

			formats.AddRange(
				base.GetFormats(autoConvert));

			formats.Add(
				CustomDataFormats.LevelUniqueName);
            formats.Add(
                CustomDataFormats.UniqueListPath);
            formats.Add(
			    CustomDataFormats.PaneDaDDataFormat);

			string[] result = new string[formats.Count];
			formats.CopyTo(result, 0);
			return result;
		}

		///<summary>
		///</summary>
		///<param name="format"></param>
		///<returns></returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public override object GetData(
			string format
			)
		{
			return GetData(format, false);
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
			// Text and LevelUniqueName requests return the level's unique name before the base
			// class is asked, so the base cannot change what these formats return.
			if (format == DataFormats.UnicodeText
				|| format == DataFormats.Text
				|| format == CustomDataFormats.LevelUniqueName)
			{
				return _level.UniqueName;
			}

			// The base class gets the next chance. If it returns a non-null value, that value wins
			// over the path formats built below.
			object obj = base.GetData(format, autoConvert);
			if (obj != null)
			{
				return obj;
			}

			// The Parent chain is walked from hierarchy to dimension to cube to database alias.
			// With alias ID 3, cube [Sales], dimension [Time], hierarchy [Time].[Year] and level
			// [Time].[Year].[Year], the result is
			// "3|[Sales]|[Time]|[Time].[Year]|[Time].[Year].[Year]|<<LEVEL>>".
			if (format == CustomDataFormats.UniqueListPath)
			{
                IHierarchy hierarchy = _level.Parent;
                IDimension dimension = hierarchy.Parent;
                ICube cube = dimension.Parent;
                IDatabaseAlias databaseAlias = cube.Parent;

				System.Text.StringBuilder path = new System.Text.StringBuilder();

                path.Append(databaseAlias.ID);
                path.Append('|');
                path.Append(cube.UniqueName);
                path.Append('|');
                path.Append(dimension.UniqueName);
                path.Append('|');
                path.Append(hierarchy.UniqueName);
                path.Append('|');
                path.Append(_level.UniqueName);
                path.Append('|');
                path.Append("<<LEVEL>>");

				return path.ToString();
			}
			else if (format == CustomDataFormats.PaneDaDDataFormat)
			{
				// This format starts from the fourth ancestor's UniqueName rather than an ID, uses
				// PaneDaDDataFormatSeparator between the parts and adds no trailing marker. The
				// joined string is then passed through CustomDataFormats.Encode.
				System.Text.StringBuilder path = new System.Text.StringBuilder();

				path.Append(_level.Parent.Parent.Parent.Parent.UniqueName);
				path.Append(CustomDataFormats.PaneDaDDataFormatSeparator);
				path.Append(_level.Parent.Parent.Parent.UniqueName);
				path.Append(CustomDataFormats.PaneDaDDataFormatSeparator);
				path.Append(_level.Parent.Parent.UniqueName);
				path.Append(CustomDataFormats.PaneDaDDataFormatSeparator);
				path.Append(_level.Parent.UniqueName);
				path.Append(CustomDataFormats.PaneDaDDataFormatSeparator);
				path.Append(_level.UniqueName);

				return CustomDataFormats.Encode(path.ToString());
			}

			// Unrecognised formats return null.
			return null;
		}

        /// <summary>
        /// Can be copied
        /// </summary>
		protected internal override bool CanCopy
        {
            // Returning true makes this node eligible for the Copy command offered in its context
            // menu.
            get { return true; }
        }

		#endregion Properties 

		#region Methods (9) 

		// Protected Methods (9) 

		///<summary>
		///</summary>
		///<param name="icon"></param>
		///<returns></returns>
		protected override int GetNodeIconIndex(
			IconType icon
			)
		{
			// The icon depends only on the level itself; the requested icon state is not used.
			return (int)ImagesHelper.GetLevelImage(_level);
		}

		///<summary>
		///</summary>
		///<returns></returns>
		protected override bool OnBranchOpening()
		{
            // Only member properties whose PropertyType is Property become child nodes; properties
            // of any other type are skipped.
            foreach (IMemberProperty property in _level.MemberProperties)
            {
                if (property.PropertyType == MemberPropertyType.Property)
                {
                    AddChild(new MemberProperty(this, property));
				}
			}

			return true;
		}

		[SuppressMessage("Microsoft.Design", "CA1502:AvoidExcessiveComplexity")]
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

			// These cases run only when the base class did not handle the command. Refresh first
			// reloads the model through RefreshInternal and then refreshes the node. Properties
			// forwards a NodeProperties command carrying the tree node's UserData to the parent
			// pane. Any other command returns false.
			switch (cmdID)
			{
				case CommandIndexes.Refresh:
				{
					RefreshInternal();
					Refresh();
					return true;
				}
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

		///<summary>
		///</summary>
		///<returns></returns>
		protected override bool RefreshInternal()
		{
			// Both refreshes always run, because the compound assignment evaluates the level
			// refresh even after a failure. The result is true only if both calls succeed.
			bool result = _level.MemberProperties.Refresh();
			result &= _level.Refresh();

			return result;
		}

		#endregion Methods 

		/// <summary>
		/// Populates the menu we show to the user when he/she
		/// right clicks somewhere in our parent pane
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Still only very low.")]
		protected override System.Collections.IEnumerator ContextMenuItems
		{
			get
			{
				// The menu is built once and cached in _contextMenuItems, and later calls
				// enumerate the same container. It holds Copy on Ctrl+C and Refresh on F5.
				if (null == this._contextMenuItems)
				{
					MenuBuilder mb = new MenuBuilder();
					this._contextMenuItems = mb.CreateContainer();

                    //---- major shortcut
                    mb.AddItem(Strings.MI_Copy, ListViewCommands.Copy,
                        Images.Copy, Keys.Control | Keys.C);

                    mb.AddItem(Strings.MI_Refresh, CommandIndexes.Refresh,
                        Images.Refresh, Keys.F5);
				}

				return this._contextMenuItems.GetEnumerator();
			}
		}

		/// <summary>
		/// Indicates if the node associated with this PaneObject should
		/// be visible or not
		/// </summary>
		protected override void OnSetTreeNode(ITreeNodeExt2 treeNode)
		{
			base.OnSetTreeNode(treeNode);
			// The base set-up runs first. Visibility is then taken from ShowLevelsInOlapPane, so
			// levels are hidden when that setting is off.
			treeNode.Visible = Connection.ReportCatalog.UserSettings.ShowLevelsInOlapPane;
		}

		protected override System.Collections.IEnumerator ToolbarItems
		{
			get
			{
				// The toolbar is built once and cached the same way, and it holds only the default
				// items.
				if (null == this._toolbarItems)
				{
					ToolbarBuilder toolbarBuilder = new ToolbarBuilder();
					this._toolbarItems = toolbarBuilder.CreateContainer();

					AddDefaultToolbarItems(toolbarBuilder, true);
				}

				return this._toolbarItems.GetEnumerator();
			}
		}
	}
}

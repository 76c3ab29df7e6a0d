/*
 * Shows one named set of a cube as a leaf node in the database pane and lets it be copied or
 * dragged. Its name and description come from the wrapped set. As a data object it offers the text
 * formats, a named-set format and a pane drag-and-drop string. That string is built from the cube
 * three pane levels up and the cube's database alias. Refresh and Properties commands are handled
 * after the base class declines them. The context menu and toolbar are built on first use and
 * kept.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Text;
using System.Collections.Specialized;
using System.Threading;

using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using AlnoLix.ObjectModel;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Panes.Resources;
using EltaNor.Panes.Events;

namespace EltaNor.Panes.DatabasePane
{
	internal sealed class Set : PaneObjectBase
	{
		/// <summary>
		/// The wrapped set. Every property below reads through it, and the constructor stores it
		/// without a null check.
		/// </summary>
		private ISet _set = null;
		//------------------------------------------------------------------
		public Set(PaneObjectBase parentPaneObject, ISet set)
			: base(parentPaneObject)
		{
			_set = set;			
		}
		//------------------------------------------------------------------
		#region PaneObjectBase Members
		public override object Object
		{
			get { return _set; }
		}

		public override string Name
		{
			get { return _set.DisplayName; }
		}

		public override string Description
		{
			get { return _set.Description; }
		}

		/// <summary>
		/// The drag-and-drop format is claimed only when the application is not a console. Unicode
		/// text, text and the named-set format are claimed in every case. Any other format is
		/// answered by the base class.
		/// </summary>
		public override bool GetDataPresent(string format, bool autoConvert)
		{
			if (this.ApplicationContext.ApplicationInfo.Type != ApplicationType.Console && format == CustomDataFormats.PaneDaDDataFormat)
			{
				return true;
			}
			else if (format == DataFormats.UnicodeText || format == DataFormats.Text || format == CustomDataFormats.NamedSet)
			{
				return true;
			}
			return base.GetDataPresent(format, autoConvert);
		}

		public override string[] GetFormats()
		{
			return GetFormats(false);
		}

		/// <summary>
		/// The base formats come first, followed by the named-set and drag-and-drop formats. The
		/// StringCollection is then copied into a plain array.
		/// </summary>
		public override string[] GetFormats(bool autoConvert)
		{
			StringCollection formats = new StringCollection();
			formats.AddRange(base.GetFormats(autoConvert));
			formats.Add(CustomDataFormats.NamedSet);
			formats.Add(CustomDataFormats.PaneDaDDataFormat);
			string[] arr = new string[formats.Count];
			formats.CopyTo(arr, 0);
			return arr;
		}

		public override object GetData(string format)
		{
			return GetData(format, false);
		}

		/// <summary>
		/// Whatever the base class returns for the format wins when it is non-null. Only the
		/// drag-and-drop format is built here. It is five parts joined by the separator, in this
		/// order: alias unique name, cube unique name, dimension, hierarchy, set unique name. The
		/// joined string is then passed through CustomDataFormats.Encode.
		/// </summary>
		public override object GetData(string format, bool autoConvert)
		{
			object obj = base.GetData(format, autoConvert);
			if (obj != null)
			{
				return obj;
			}
			else if (format == CustomDataFormats.PaneDaDDataFormat)
			{
				// The cube is the pane object three levels above this node. The cube's Parent
				// supplies the database alias that leads the string.
				ICube cube = ParentPaneObject.ParentPaneObject.ParentPaneObject.Object as ICube;
				IDatabaseAlias databaseAlias = cube.Parent;
				StringBuilder sb = new StringBuilder();
				sb.Append(databaseAlias.UniqueName);
				sb.Append(CustomDataFormats.PaneDaDDataFormatSeparator);
				sb.Append(cube.UniqueName);
				sb.Append(CustomDataFormats.PaneDaDDataFormatSeparator);
				sb.Append(_set.DimensionUniqueName);
				sb.Append(CustomDataFormats.PaneDaDDataFormatSeparator);
				sb.Append(_set.HierarchyUniqueName);
				sb.Append(CustomDataFormats.PaneDaDDataFormatSeparator);
				sb.Append(this._set.UniqueName);
				return CustomDataFormats.Encode(sb.ToString());
			}
			// No other format is produced here.
			return null;
		}

		protected internal override bool CanCopy
		{
			get { return true; }
		}

		public override string ClipboardName
		{
			get { return this._set.UniqueName; }
		}

		/// <summary>
		/// Sets sort by display name, case-sensitive, in the current UI culture. Comparing with any
		/// other pane object type throws.
		/// </summary>
		public override int CompareTo(PaneObjectBase paneObjectBase)
		{
			if (paneObjectBase is Set)
			{
				return String.Compare(
					this.Name,
					paneObjectBase.Name,
					false,
					Thread.CurrentThread.CurrentUICulture);
			}
			throw new NotImplementedException();
		}

		protected override int GetNodeIconIndex(IconType icon)
		{
			return (int)Images.SetOfMembers;
		}

		/// <summary>
		/// A set is a leaf node, so it never reports children.
		/// </summary>
		protected override int OnGetChildCount()
		{
			return 0;
		}

		/// <summary>
		/// The base class gets the first chance at every command. Properties forwards a
		/// NodeProperties command with this node's user data to the parent pane. Any command not
		/// handled returns false.
		/// </summary>
		protected override bool OnCommand(CommandIndexes cmdID, int position)
		{
			if (base.OnCommand(cmdID, position))
			{
				return true;
			}
			switch (cmdID)
			{
				case CommandIndexes.Refresh:
					Refresh();
					return true;

				case CommandIndexes.Properties:
					Document.ParentPane.OnCommand(
						this, 
						new PaneCommandEventArgs(PaneCommand.NodeProperties, m_treeNode.UserData));
					return true;
			}
			return false;
		}

		/// <summary>
		/// Reloading is delegated entirely to the wrapped set; its result is returned as is.
		/// </summary>
		protected override bool RefreshInternal()
		{
				return _set.Refresh();
		}
		#endregion

		#region PaneObjectBase Members
		/// <summary>
		/// The menu is built once and cached in _contextMenuItems, so later calls reuse the same
		/// items. It holds Copy (Ctrl+C) and Refresh (F5).
		/// </summary>
		protected override IEnumerator ContextMenuItems
		{
			get
			{
				if (this._contextMenuItems == null)
				{
					MenuBuilder mb = new MenuBuilder();
					this._contextMenuItems = mb.CreateContainer();

					mb.AddItem(Strings.MI_Copy, ListViewCommands.Copy, Images.Copy,
						Keys.C | Keys.Control);
					mb.AddItem(Strings.MI_Refresh, CommandIndexes.Refresh,
						Images.Refresh, Keys.F5);
				}

				return _contextMenuItems.GetEnumerator();
			}
		}
		#endregion

		#region PaneObjectBase members
		/// <summary>
		/// Cached the same way as the context menu, and filled with the default toolbar items with
		/// object properties included.
		/// </summary>
		protected override IEnumerator ToolbarItems
		{
			get
			{
				if (this._toolbarItems == null)
				{
					ToolbarBuilder tb = new ToolbarBuilder();
					this._toolbarItems = tb.CreateContainer();

					AddDefaultToolbarItems(tb, true);
				}

				return _toolbarItems.GetEnumerator();
			}
		}
		#endregion
	}
}

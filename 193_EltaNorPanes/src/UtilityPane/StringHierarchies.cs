/*
 * Presents a collection of string hierarchies as a branch node of the utility pane tree, whose
 * children are one node per hierarchy followed by a variable lists node. Each user action reaches
 * the class through overrides of its base. Menu, toolbar and keyboard commands arrive through
 * OnCommand. New nodes arrive through OnNodeAdding, and clipboard or file transfers go through the
 * shared copy/paste manager as XML under the StringHierarchies data format. Most changes end by
 * calling RefreshInternal to reload the lists and hierarchies from the connection, then Refresh to
 * rebuild the tree. Creating, importing and pasting are gated on the collection's Insert
 * permission flag.
 */
using System;
using ListViewCommands = QuaneRaControls.ListViewCommands;
using QuateTo.Tools.Xml;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;

using ListControls=QuaneRaControls;

using Common=EltaNor.Common;
using Controls=EltaNor.Controls;
using CommonControls=QuateTo.Controls;
using DWCore=AlnoLix;
using Forms=EltaNor.Forms;
using ObjectModel=EltaNor.ObjectModel;

using Images=EltaNor.Common.Images;
using Events = EltaNor.Panes.Events;

using IStringHierarchy=Torvodex.Olap.ObjectModel.IStringHierarchy;
using IStringHierarchyCollection=Torvodex.Olap.ObjectModel.IStringHierarchyCollection;

using Olap = Torvodex.Olap;
using System.Linq;
using EltaNor.Controls;

namespace EltaNor.Panes.UtilityPane
{
	internal sealed class StringHierarchies : UtilityPaneObjectBase
	{
		/// <summary>
		/// Owning document; supplies the connection, application context, parent pane and tree
		/// selection used by every override below.
		/// </summary>
		private PaneDocument _paneDocument;
		/// <summary>
		/// Collection this node shows and edits; it is also the value exposed through Object.
		/// </summary>
		private IStringHierarchyCollection _stringHierarchies;

		#region Construction / Destruction

		public StringHierarchies(PaneDocument document, IStringHierarchyCollection stringHierarchies) : base(null)
		{
			_paneDocument	 = document;
			_stringHierarchies = stringHierarchies;
		}

		#endregion // Construction / Destruction

		#region Properties

		public override object Object { get { return _stringHierarchies; }}

		protected override Common.IApplicationConnection Connection { get { return _paneDocument.ApplicationConnection; }}
		protected override PaneDocument					 Document   { get { return _paneDocument; }}
		protected override Common.IApplicationContext	 ApplicationContext { get { return _paneDocument.ApplicationConnection.Parent; }}

		public override string Name { get { return Resources.Strings.Name_CustomHierarchies; }}
		public override string Description { get { return Resources.Strings.Description_CustomHierarchies; }}

		#endregion // Properties
		#region Methods (Public, overrides)

		/// <summary>
		/// Sorts this node ahead of Variables, ReportVariables and ReportObjects siblings, and
		/// compares two StringHierarchies nodes by name under the current UI culture; any other
		/// sibling type throws NotSupportedException.
		/// </summary>
		public override int CompareTo(PaneObjectBase paneObjectBase)
		{
			if (paneObjectBase is StringHierarchies) return String.Compare(Name, paneObjectBase.Name, false, System.Threading.Thread.CurrentThread.CurrentUICulture);
            if (paneObjectBase is Variables) return -1;
            if (paneObjectBase is ReportVariables) return -1;
            if (paneObjectBase is ReportObjects) return -1;
			throw new NotSupportedException();
		}


		#endregion // Methods (Public, overrides)

		#region Methods (Protected, overrides)

		protected override int GetNodeIconIndex(ListControls.IconType icon)
		{
			// Returns the same index whatever icon type is requested.
			return 292;
		}

		/// <summary>
		/// Children are created only when the branch opens: hierarchies in name order first, then
		/// the single VariableLists node as the last child.
		/// </summary>
		protected override bool OnBranchOpening()
		{
			foreach (IStringHierarchy sh in _stringHierarchies.SortedByName)
			{
				AddChild(new StringHierarchy(this, sh));
			}

			AddChild(new VariableLists(this, Document.ApplicationConnection.OlapSubSystem.VariableLists));

			return true;
		}

		protected override bool OnCommand(CommandIndexes cmdID, int position)
		{
			// The base class gets the first chance at the command; only commands it leaves
			// unhandled reach the switch.
			if (base.OnCommand(cmdID, position)) return true;

			switch (cmdID)
			{
			case CommandIndexes.Refresh:
				// Data is reloaded before the tree is rebuilt, so Refresh sees the current
				// collection.
				RefreshInternal();
				Refresh();
				return true;

			case CommandIndexes.Properties:
				Document.ParentPane.OnCommand(this, new Events.PaneCommandEventArgs(Events.PaneCommand.NodeProperties, m_treeNode.UserData));
				return true;

			case CommandIndexes.Import:
				// Returns true even when the dialog is cancelled, so the command counts as handled
				// either way.
				using (OpenFileDialog importEDFFileDialog = new OpenFileDialog())
				{
					importEDFFileDialog.SupportMultiDottedExtensions = true;
					importEDFFileDialog.Filter						 = String.Format("{0} (*.hierarchy)|*.hierarchy| {1} (*.*)|*.*", Resources.Strings.FileDesc_StringHierarchy, Resources.Strings.FileDesc_AllFiles);
					importEDFFileDialog.Title						 = Resources.Strings.TI_ImportStringHierarchy;
					importEDFFileDialog.RestoreDirectory			 = true;

					if (DialogResult.OK == importEDFFileDialog.ShowDialog(ApplicationContext.MainWindow))
					{
						string		 xml;
						// Reads the whole file into memory as text before any parsing starts.
						using (StreamReader fileReader = File.OpenText(importEDFFileDialog.FileName))
						{
							xml = fileReader.ReadToEnd();
						}

						QuateTo.Tools.Xml.XmlLoader	    xmlLoader	 = new QuateTo.Tools.Xml.XmlLoader(xml, true);
						Common.ContextObjectIDManager	idManager	 = new Common.ContextObjectIDManager(true);

						// Only a root element named CustomHierarchyExport is pasted; any other
						// root is silently ignored, but the tree is still refreshed below.
						if (xmlLoader.NodeName.CompareTo("CustomHierarchyExport") == 0)
						{
							xmlLoader.SelectElement("StringHierarchy");
							
							_stringHierarchies.Paste(xmlLoader, true);
						}

						RefreshInternal();
						Refresh();
					}
				}
				return true;
			}

			return false;
		}

		/// <summary>
		/// Import and Paste differ only in where the XML comes from, the supplied data object or
		/// the clipboard; both end in the private Paste(string).
		/// </summary>
		protected internal override void Import(IDataObject data)
		{
			Paste(_copyPasteManager.Import(data, PanesDataFormats.StringHierarchies));
		}

		protected internal override void Paste()
		{
			Paste(_copyPasteManager.Paste(PanesDataFormats.StringHierarchies));
		}

		protected internal override bool CanImport
		{
            get
            {
                // The Insert bit must be set in the permission flags. For example, flags holding
                // Insert plus other bits still pass, while flags without Insert give false.
                return (_stringHierarchies.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert;
            }
		}

		private void Paste(string xml)
		{
			// Null or empty XML, such as an empty clipboard, does nothing.
			if (!String.IsNullOrEmpty(xml))
			{
				QuateTo.Tools.Xml.XmlLoader             xmlLoader   = new QuateTo.Tools.Xml.XmlLoader(xml, false);
				Common.ContextObjectIDManager idMapper   = new Common.ContextObjectIDManager(true);
				// The two handlers let the paste ask the parent pane to refresh global variables
				// and string hierarchies.
				IEnumerable<IStringHierarchy> stringHierarchies = _copyPasteManager.PasteStringHierarchies(idMapper, xmlLoader, new EventHandler(Document.ParentPane.OnRefreshGlobalVariables), new EventHandler(Document.ParentPane.OnRefreshStringHierarchies), ApplicationContext);

				// The lambda accepts everything, so this only tests that at least one hierarchy
				// was pasted.
				if (stringHierarchies.Any(hierarchy => true))
				{
					RefreshInternal();
					Refresh();

					// The tree must be rebuilt first so the node for the first pasted hierarchy
					// exists and can be found and selected.
					PaneObjectBase newObject = FindChildByInternalObject(stringHierarchies.First());
					Document.SelectNode(newObject.TreeNode.ID);
					Document.EnsureSelectionVisible();
				}
			}
		}

		protected internal override System.Windows.Forms.IDataObject Copy()
		{
			QuateTo.Tools.Xml.XmlBuilder xmlBuilder = new QuateTo.Tools.Xml.XmlBuilder("Clipboard");

			// The predicate accepts every hierarchy, so the whole collection is copied under a
			// Clipboard root; Export below builds the same XML and differs only in its final call.
			_copyPasteManager.CopyStringHierarchies(xmlBuilder, hierarchy => true, Connection.OlapSubSystem, Connection.CommonSubSystem);
			return _copyPasteManager.Copy(xmlBuilder.Result, PanesDataFormats.StringHierarchies);
		}

		protected override IDataObject OnNodeCopying()
		{
			return Copy();
		}

		protected override bool OnDataPasting()
		{
			Paste();
			// The paste is done here in full, and false is reported back to the caller.
			return false;
		}

		/// <summary>
		/// Lists are refreshed before hierarchies, and both calls always run because &amp;= does
		/// not short-circuit. The result is true only if both return true; for example, false from
		/// Lists and true from hierarchies gives false.
		/// </summary>
		protected override bool RefreshInternal()
		{
			bool ret;
			ret  = Connection.OlapSubSystem.Lists.Refresh();
			ret &= _stringHierarchies.Refresh();
			return ret;
		}

		protected override bool OnNodeAdding(out ListControls.ITreeItemData itemData, out ListControls.ITreeNodeExt2 parent)
		{
			// Both out parameters are set up front so that every exit, including the early
			// permission return, leaves them assigned.
			itemData = null;
			parent	 = null; // items that we are just adding can have no flag

			// Without the Insert flag no node is added and false is returned.
			if ((_stringHierarchies.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) != AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) return false;

			try
			{
				StringHierarchy stringHierarchy = new StringHierarchy(this, Forms.HierarchyBuilderForm.CreateStringHierarchy(_stringHierarchies, Connection.Project));
				// Marks the node as newly created so it can be told apart from loaded hierarchies.
				stringHierarchy._justAdded = true;
				itemData						 = AddChild(stringHierarchy);
				return true;
			}
			catch (Exception exception)
			{
				// If creation fails, the project is reloaded before the exception is rethrown, so
				// state is resynced after a partial change.
				Connection.Project.Refresh();

				throw exception;
			}
		}

		protected override bool OnIsNodeNameReadOnly()
		{
			// Names cannot be edited in place on this node.
			return true;
		}

		protected override bool OnValidateNodeNameAndChangeIt(int columnID, string name)
		{
			return Common.UniqueNameValidator.IsValid(ApplicationContext.Messages, name, 50, Common.UniqueNameType.StringHierarchy);
		}

		protected override IEnumerator ContextMenuItems
		{
			get
			{
				// The menu is built once and cached; New and Import take their enabled state from
				// the permission at build time only.
				if (_contextMenuItems == null)
				{
					CommonControls.MenuBuilder menuBuilder = new CommonControls.MenuBuilder();
					_contextMenuItems = menuBuilder.CreateContainer();

					menuBuilder.BeginSubMenu(Resources.Strings.MI_New);
					menuBuilder.AddItem(Resources.Strings.MI_StringHierarchy, ListViewCommands.NewObjectIterated, Images.BIG_STRINGHIERARCHY, GetNewItemShortcut()).Enabled = ((_stringHierarchies.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert);
					menuBuilder.EndSubMenu();

					menuBuilder.AddSeparator();
					menuBuilder.AddItem(Resources.Strings.MI_Import, CommandIndexes.Import).Enabled = ((_stringHierarchies.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert);

					menuBuilder.AddSeparator();
					menuBuilder.AddItem(Resources.Strings.MI_Copy, ListViewCommands.NodeCopy, Images.BMP_COPY, Keys.C | Keys.Control);
					menuBuilder.AddItem(Resources.Strings.MI_Paste, ListViewCommands.NodePaste, Images.BMP_PASTE, Keys.V | Keys.Control);

					menuBuilder.AddSeparator();
					menuBuilder.AddItem(Resources.Strings.MI_Refresh, CommandIndexes.Refresh, Images.BMP_REFRESH, Keys.F5);
				}

				// Copy and Paste states are recomputed on every request, because clipboard
				// contents and permission can change between openings.
				GetContextMenuItem(ListViewCommands.NodeCopy).Enabled  = CanCopy;
				GetContextMenuItem(ListViewCommands.NodePaste).Enabled = CanPaste;

				return _contextMenuItems.GetEnumerator();
			}
		}

		protected override IEnumerator ToolbarItems
		{
			get
			{
				// As with the context menu, the toolbar is built once and the New button's enabled
				// state is fixed at that time.
				if (_toolbarItems == null)
				{
					ZalneZa.Common.UserInterface.Controls.ToolbarBuilder	builder	= new ZalneZa.Common.UserInterface.Controls.ToolbarBuilder();
					_toolbarItems							= builder.CreateContainer();

					builder.AddButton(ListViewCommands.NewObjectIterated, (int)Images.BIG_STRINGHIERARCHY, Resources.Strings.TI_StringHierarchy).Enabled		 = ((_stringHierarchies.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert);
					builder.AddSeparator();
					AddCopyPasteToToolbar(builder, new ListViewCommands[] {ListViewCommands.NodeCopy, ListViewCommands.NodePaste});

					AddDefaultToolbarItems(builder, false);
				}
				//CanCopy && CanPaste can be canged dynamically
				FixCopyPasteToolbar();
				return _toolbarItems.GetEnumerator();
			}
		}

		#endregion // Methods (Protected, overrides)

		#region Methods (Public, overrides - ITreeNode)
		protected internal override bool CanExport
		{
			get 
			{
                AlnoLix.ObjectModel.CollectionPermissionAccess permission = _stringHierarchies.Permission;
				// The result is always true, whatever the permission value.
				return true;
			}
		}

		protected internal override bool CanCopy
		{
			get 
			{
                AlnoLix.ObjectModel.CollectionPermissionAccess permission = _stringHierarchies.Permission;
				return true;
			}
		}

		protected internal override bool CanPaste
		{
			get 
			{
                // Paste needs both the Insert flag and clipboard data in the StringHierarchies
                // format.
                return (((_stringHierarchies.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) &&
						_copyPasteManager.CanPaste(PanesDataFormats.StringHierarchies));
			}
		}

		protected internal override IDataObject Export()
		{
			QuateTo.Tools.Xml.XmlBuilder xmlBuilder = new QuateTo.Tools.Xml.XmlBuilder("Clipboard");

			_copyPasteManager.CopyStringHierarchies(xmlBuilder, sh => true, Connection.OlapSubSystem, Connection.CommonSubSystem);
			return _copyPasteManager.Export(xmlBuilder.Result, PanesDataFormats.StringHierarchies);
		}
		#endregion Methods (Public, overrides - ITreeNode)
	}
}

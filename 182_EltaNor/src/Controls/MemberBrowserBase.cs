using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

using EltaNor.Common;
using EltaNor.DatabaseObjectModel;
using EltaNor.ObjectModel;
using EltaNor.OlapObjectModel;
using Torvodex.Olap.ObjectModel;
using IHierarchyBase = Torvodex.Olap.ObjectModel.IHierarchyBase;
using QuaneRaControls;
using AlnoLix.ObjectModel;

namespace EltaNor.Controls
{
	#region Public Types

	/// <summary>
	/// Abstract tree control that forwards most work to a single MemberBrowserDocument it owns.
	/// Subclasses supply column refresh, hidden-column persistence and scrolling to a first visible
	/// node.
	/// </summary>
	public abstract class MemberBrowserBase : Control
	{
		#region Private Fields

		#region Properties fields

		IApplicationContext _appContext;

		bool _checkboxSelectionMode;

		MemberBrowserDocument _document;

		#endregion

		#region Other fields

		/// <summary>
		/// Cached until OnActiveItemChanged or OnSelectionChanged clears it.
		/// </summary>
		MemberBrowserDocumentBase.Member _activeMember;
		/// <summary>
		/// Cached result for the SelectedMembers* properties. It is dropped on selection change,
		/// checkbox-mode change and Reload, but not by Clear.
		/// </summary>
		List<MemberBrowserDocumentBase.Member> _selectedMembers;

		// Filtering
		bool _filterMode = false;
		string[] _itemFilter;
		/// <summary>
		/// Index 0 means matching on the item name, as described for SetItemFilter.
		/// </summary>
		int _filterAttributeIdx = 0;

		#endregion

		#endregion

		#region Public Events

		public event EventHandler CheckboxSelectionModeChanged;
		public event EventHandler ActiveItemChanged;
		public event EventHandler SelectionChanged;
		public event EventHandler FilterModeChanged;
		public event EventHandler<MemberCheckedEventArgs> CheckStateChanged;
		public event EventHandler<MemberBrowserCancelEventArgs> NodeExpanding;
		public event EventHandler<MemberBrowserCancelEventArgs> NodeCollapsing;

		#endregion

		#region Constructors

		public MemberBrowserBase()
		{
			// The document lives as long as the control, and Document and InternalDocument return
			// this same instance.
			_document = new MemberBrowserDocument();
		}

		#endregion

		#region Public Properties

		#region Behavioral Properties

		[Browsable(false)]
		public IApplicationContext ApplicationContext
		{
			get { return _appContext; }
			set
			{
				_appContext = value;
				// A null context clears both the evaluator and the parser on the document.
				_document.FormulaEvaluator = _appContext != null ? _appContext.FormulaEvaluator : null;
				_document.FormulaParser = _appContext != null ? _appContext.FormulaParser : null;
			}
		}

		[Browsable(false)]
		public MemberBrowserDocument Document
		{
			get { return _document; }
		}

		[Browsable(false)]
		protected MemberBrowserDocument InternalDocument
		{
			get { return _document; }
		}

		[Browsable(false)]
		public CustomNodesPosition CustomNodesPosition
		{
			get { return _document.CustomNodesPosition; }
			set { _document.CustomNodesPosition = value; }
		}

		[Browsable(false)]
		public ICustomNodesSupport CustomNodesSupport
		{
			get { return _document.CustomNodesSupport; }
			set { _document.CustomNodesSupport = value; }

		}

		/// <summary>
		/// If this value is true then we are clearing the browser by setting Hierarchy,Level... property to Null in HealthCheck module.
		/// </summary>
		[Browsable(false)]
		protected bool DataToNull { get; set; }

		/// <summary>
		/// If is true this mean that Process.ReportList==null and in the document we store Process.List
		/// </summary>
		[Browsable(false)]
		public bool ChangedList { get; set; }
		/// <summary>
		/// If is true  mean we are in RefreshProcess/ If the user/Customer press the "Refresh" button buton we want to refresh all the columns
		/// </summary>
		[Browsable(false)]
		public bool DiscardChanges { get; set; }

		/// <summary>
		/// This properties is used to restore the columns state after a Refresh for the elements with same Unique Data(Level,Hierarchy,MdxStatement or List)
		/// </summary>
		[Browsable(false)]
		protected string UniqueDataId { get; set; }

		/// <summary>
		/// Used to mark that in check selection mode
		/// to select first "checked element in the tree"
		/// if current "selected item" is "checked element in the tree" will be applyed
		/// check/selection restoring logic
		/// </summary>
		[Browsable(false)]
		public bool SelectFirstCheckedElement { get; set; }

		[Browsable(false)]
		public bool CheckboxSelectionMode
		{
			get { return _checkboxSelectionMode; }

			set
			{
				// The event is raised only on a real change, so setting the same value again
				// neither deselects nor notifies.
				bool oldValue = _checkboxSelectionMode;

				_checkboxSelectionMode = value;

				if (_checkboxSelectionMode != oldValue)
				{
					OnCheckboxSelectionModeChanged(EventArgs.Empty);
				}
			}
		}

		[Browsable(false)]
		public bool IsFilterMode
		{
			get { return _filterMode; }
		}

		[Browsable(false)]
		public string[] ItemFilter
		{
			get { return _itemFilter; }
			set { _itemFilter = value; }
		}

		#endregion

		#region Member Collection Properties

		[Browsable(false)]
		public IHierarchyBase Hierarchy
		{
			get { return _document.Hierarchy; }
			set {
				// Computed before the assignment because it compares the old source with the new
				// one. It is true only when a source existed and is being cleared.
				this.DataToNull = _document.Hierarchy != null && value == null;

				_document.Hierarchy = value;

				// On null the previous UniqueDataId is kept, so column state can still be saved
				// against the source that was removed.
				if (_document.Hierarchy != null)
					UniqueDataId = _document.Hierarchy.UniqueName;

				// Every source change clears the tree and leaves filter mode.
				this.Clear();
			}
		}

		[Browsable(false)]
		public IList List
		{
			get { return _document.List; }
			set {
				this.DataToNull = _document.List != null && value == null;

				// ChangedList is only ever set here, never reset to false.
				if (_document.List == null)
					ChangedList = true;

				_document.List = value;

				if (_document.List != null)
				{
					UniqueDataId = _document.List.UniqueName;

					//This is used to not store the settings for hidden columns if the user delete list
					_document.List.Deleted += List_Deleted;
				}

				this.Clear();
			}
		}

		[Browsable(false)]
		public ILevel Level
		{
			get { return _document.Level; }
			set {
				this.DataToNull = _document.Level != null && value == null;

				_document.Level = value;

				if (_document.Level != null)
					UniqueDataId = _document.Level.UniqueName;

				this.Clear();
			}
		}

		[Browsable(false)]
		public ICube Cube
		{
			get { return _document.Cube; }
			set {
				this.DataToNull = _document.Cube != null && value == null;

				_document.Cube = value;

				if (_document.Cube != null)
					UniqueDataId = _document.Cube.UniqueName;

				this.Clear();
			}
		}

		[Browsable(false)]
		public string MdxStatement
		{
			get { return _document.MDXStatement; }
			set
			{
				// Unlike the other sources, this leaves DataToNull and UniqueDataId unchanged.
				_document.MDXStatement = value;
				this.Clear();
			}
		}

		#endregion

		#region Active And Selected Members

		[Browsable(false)]
		public MemberBrowserDocumentBase.Member ActiveMember
		{
			get
			{
				if (_activeMember == null)
					_activeMember = _document.GetActiveMember();

				return _activeMember;
			}
		}

		[Browsable(false)]
		public string ActiveMemberName
		{
			get
			{
				if (_activeMember == null)
					_activeMember = _document.GetActiveMember();

				return _activeMember == null ? null : _activeMember.Name;
			}
		}

		[Browsable(false)]
		public string ActiveMemberUniqueName
		{
			get
			{
				if (_activeMember == null)
					_activeMember = _document.GetActiveMember();

				return _activeMember == null ? null : _activeMember.UniqueName;
			}
		}

		[Browsable(false)]
		public string[] ActiveMembers
		{
			get
			{
				// Always reads selection, not check state, whatever the checkbox mode.
				List<MemberBrowserDocumentBase.Member> members = _document.GetSelectedMembers();

				string[] activeMembers = new string[members.Count];

				for(int i =0;i<members.Count;i++)
				 {
				    activeMembers[i] = members[i].UniqueName;
				}

				return activeMembers;
			}

			set
			{
				// The setter replaces the selection: everything is deselected first, and names
				// that are not found are ignored.
				_document.DeselectAll();

				IList<ITreeNode> nodes = _document.FindNodes(value);

				foreach (ITreeNode node in nodes)
				{
					node.Selected = true;
				}
			}
		}

		[Browsable(false)]
		public List<MemberBrowserDocumentBase.Member> SelectedMembers
		{
			get
			{

				// Holds the checked members in checkbox mode and the selected members otherwise.
				// The mode switch clears the cache, so it never mixes the two.
				if (_selectedMembers == null)
					_selectedMembers = _checkboxSelectionMode
						? _document.GetCheckedMembers()
						: _document.GetSelectedMembers();

				return _selectedMembers;
			}
		}

		/// <summary>
		/// Bypasses the cache and the checkbox mode and always reads the live selection.
		/// </summary>
		public List<string> GetReallySelectedMembers()
		{
		    List<string> selectedMembers = new List<string>();

            foreach (MemberBrowserDocumentBase.Member member in _document.GetSelectedMembers())
            {
                selectedMembers.Add(member.UniqueName);
            }

		    return selectedMembers;
		}

        public List<string> GetReallyCheckedMembers()
        {
            List<string> checkedMembers = new List<string>();

            // Lazily checked names come first, then those checked in the tree. Duplicates are not
            // removed.
            MemberBrowserDocumentBase.ItemsToCheck lazilyCheckedMembers = _document.GetLazilyCheckedMembers();
            checkedMembers.AddRange(lazilyCheckedMembers.UniqueNames);

            foreach (MemberBrowserDocumentBase.Member member in _document.GetCheckedMembers())
            {
                checkedMembers.Add(member.UniqueName);
            }

            return checkedMembers;
        }

		[Browsable(false)]
		public string[] SelectedMembersUniqueNames
		{
			get
			{
				if (_selectedMembers == null)
					_selectedMembers = _checkboxSelectionMode
						? _document.GetCheckedMembers()
						: _document.GetSelectedMembers();

				string[] selectedMembersUniqueNames = new string[_selectedMembers.Count];

				for (int i = 0; i < _selectedMembers.Count; i++)
				{
					selectedMembersUniqueNames[i] = _selectedMembers[i].UniqueName;
				}

				return selectedMembersUniqueNames;
			}
		}

		[Browsable(false)]
		public string[] SelectedMembersNames
		{
			get
			{
				if (_selectedMembers == null)
					_selectedMembers = _checkboxSelectionMode
						? _document.GetCheckedMembers()
						: _document.GetSelectedMembers();

				string[] selectedMembersUniqueNames = new string[_selectedMembers.Count];

				for (int i = 0; i < _selectedMembers.Count; i++)
				{
					selectedMembersUniqueNames[i] = _selectedMembers[i].Name;
				}

				return selectedMembersUniqueNames;
			}
		}

		[Browsable(false)]
		public MemberBrowserExtraItems ActiveExtraItem
		{
			get { return _document.GetActiveExtraItem(); }
		}

		#endregion

		[Browsable(false)]
		public string FirstMember
		{
			get
			{
				MemberBrowserDocumentBase.Member member = _document.GetFirstMember();
				return member == null ? null : member.UniqueName;
			}
		} 
			#endregion

		#region Protected Properties

		// None

		#endregion

		#region Public Methods

		/// <summary>
		/// Retrieves an array of checked members. Member contains only the information about UniqueName.<br/>
		/// Checked members are members visible in the tree that are checked in the tree.
		/// </summary>
		/// <returns></returns>
		public MemberData[] GetCheckedMembers() { return GetMemberDataArray(_document.GetCheckedMembers()); }

		/// <summary>
		/// Retrieves a list of checked members. List contains only the unique memeber names.
		/// </summary>
		/// <returns></returns>
		public List<string> GetCheckedMembers(bool includeLazilyCheckedMembers)
		{
			// Tree-checked names come first, lazy ones last, which is the reverse of
			// GetReallyCheckedMembers. A null from the document yields no entries.
			var result = new List<string>();
			var checkedMembers = _document.GetCheckedMembers();
			if(checkedMembers != null)
				foreach(var m in checkedMembers)
					result.Add(m.UniqueName);

			if(includeLazilyCheckedMembers)
			{
				var lazyMembers = _document.GetLazilyCheckedMembers();
				if(lazyMembers != null)
					foreach(var m in lazyMembers)
						result.Add(m.UniqueName);
			}
			return result;
		}

		/// <summary>
		/// Retrieves client data (checked members outside of the tree).
		/// </summary>
		/// <returns></returns>
		public MemberBrowserDocumentBase.ItemsToCheck GetLazilyCheckedMembers()
		{
			return _document.GetLazilyCheckedMembers();
		}

		/// <summary>
		/// Gets first member in the tree.
		/// </summary>
		/// <returns>
		/// <i>MemberData</i> of the first member in the tree. If <i>MemberData</i> is <c>null</c> it means
		/// that there is no node in the tree.
		/// </returns>
		public MemberData GetFirstMember()
		{
			MemberBrowserDocumentBase.Member member = _document.GetFirstMember();
			return member == null ? null : member.ConvertToMemberData();
		}

		/// <summary>
		/// Gets active member from the tree.
		/// Active member is the member that has input focus.
		/// </summary>
		/// <returns>
		/// <i>MemberData</i> of the active member. If <i>MemberData</i> is <c>null</c> it means
		/// that there is no active member in the tree.
		/// </returns>
		public MemberData GetActiveMember()
		{
			MemberBrowserDocumentBase.Member member = _document.GetActiveMember();
			return member == null ? null : member.ConvertToMemberData();
		}

		/// <summary>
		/// Retrieves an array of selected members. Member contains only the information about UniqueName.<br/>
		/// Selected members are members visible in the tree that are selected in the tree.
		/// </summary>
		/// <returns></returns>
		public MemberData[] GetSelectedMembers() { return GetMemberDataArray(_document.GetSelectedMembers()); }

		/// <summary>
		/// Retrieves an array of all visible members from the tree. Member contains only the information about UniqueName.<br/>
		/// All visible members are members visible in the tree.
		/// </summary>
		/// <returns></returns>
		public MemberData[] GetAllVisibleMembers() { return GetMemberDataArray(_document.GetAllVisibleMembers()); }

		/// <summary>
		/// Checks the passed members
		/// </summary>
		/// <param name="members">Members to check</param>
		public void CheckMembers(MemberData[] members)
		{
			// A null or empty array does nothing.
			if (members == null || members.Length == 0)
			{
				return;
			}

			IList<ITreeNode> nodes = _document.FindNodes(GetMembersUniqueNames(members));

			foreach (ITreeNode node in nodes)
			{
				_document.CheckNode(node, true, false);
			}
		}

		/// <summary>
		/// Selects the passed members
		/// </summary>
		/// <param name="members">Members to select</param>
		public void SelectMembers(MemberData[] members)
		{
			if (members == null || members.Length == 0)
			{
				return;
			}

			IList<ITreeNode> nodes = _document.FindNodes(GetMembersUniqueNames(members));

			// SelectNodes is called only when at least one node matched.
			if ((null != nodes) && (nodes.Count > 0))
			{
				_document.SelectNodes(nodes, true);
			}
		}

		/// <summary>
		/// Activates first visible node in the tree.
		/// First visible node becomes the first visible node in the visible view
		/// (meaning that the tree is scrolled to that node).
		/// </summary>
		/// <returns></returns>
		public bool ActivateFirstVisibleMember()
		{
			return ActivateFirstVisibleMember(true);
		}

		/// <summary>
		/// Activates first visible node in the tree.
		/// First visible node becomes the first visible node in the visible view
		/// (meaning that the tree is scrolled to that node), if ensureVisibility parameter is true.
		/// </summary>
		/// <returns></returns>
		/// <param name="ensureVisibility"></param>
		public bool ActivateFirstVisibleMember(bool ensureVisibility)
		{
			// Walks the document nodes in order and skips non-member nodes and hidden ones.
			// Returns false when none qualify.
			foreach (ITreeNode node in _document.Nodes)
			{
				if ((node.UserData is MemberBrowserDocumentBase.Member) && (node.Visible))
				{
					_document.ActivateNode(node);

                    if (ensureVisibility)
                    {
                        SetFirstVisibleNode(node);
                    }

					return true;
				}
			}

			return false;
		}

        /// <summary>
        /// Activates first checked visible node in the tree.
        /// First visible node becomes the first visible node in the visible view
        /// (meaning that the tree is scrolled to that node).
        /// </summary>
        /// <returns></returns>
        public bool ActivateFirstCheckedMember()
        {
            return ActivateFirstCheckedMember(true);
        }

        /// <summary>
        /// Activates first checked visible node in the tree.
        /// First visible node becomes the first visible node in the visible view
        /// (meaning that the tree is scrolled to that node), if ensureVisibility parameter is true.
        /// </summary>
        /// <returns></returns>
        /// <param name="ensureVisibility"></param>
        public bool ActivateFirstCheckedMember(bool ensureVisibility)
        {
            foreach (ITreeNode node in _document.Nodes)
            {
                // The same walk, additionally requiring the Checked state.
                if ((node.UserData is MemberBrowserDocumentBase.Member) && (node.Visible) && (node.CheckState == CheckboxState.Checked))
                {
                    _document.ActivateNode(node);

                    if (ensureVisibility)
                    {
                        SetFirstVisibleNode(node);
                    }

                    return true;
                }
            }

            return false;
        }

		/// <summary>
		/// Activates member in the tree
		/// First visible node becomes the first visible node in the visible view
		/// (meaning that the tree is scrolled to that node) if ensureVisibility is true
		/// </summary>
		/// <param name="member">Member to activate</param>
		/// <returns></returns>
		public bool ActivateMember(MemberData member)
		{
			return ActivateMember(member, true);
		}

        /// <summary>
        /// Activates member in the tree
        /// First visible node becomes the first visible node in the visible view
        /// (meaning that the tree is scrolled to that node) if ensureVisibility is true
        /// </summary>
        /// <param name="member">Member to activate</param>
        /// <returns></returns>
		public bool ActivateMember(MemberData member, bool ensureVisibility)
		{
			if (member == null)
			{
				// No match also returns false.
				return false;
			}

			IList<ITreeNode> nodes = _document.FindNodes(new string[] { member.UniqueName });

			// if there is more than one match do nothing
			if ((null != nodes) && (nodes.Count == 1))
			{
				_document.ActivateNode(nodes[0]);

                if (ensureVisibility)
                {
                    SetFirstVisibleNode(nodes[0]);
                }
				
				return true;
			}

			return false;
		}

		private void SelectNode(ITreeNode node, bool select, bool ensureVisibility = false)
		{
			// Nodes with a disabled checkbox fall back to plain selection even in checkbox mode.
			// ensureVisibility only takes effect on the check path.
			if (_checkboxSelectionMode && !node.CheckBoxDisabled)
			{
			    _document.CheckNode(node, select, false, ensureVisibility);
			}
			else
			{
				_document.SelectNode(node, select);
			}
		}

		private void SelectNode(ITreeNode node, bool select, bool readOnly, bool ensureVisibility = false)
		{
			// Unlike the overload above, this checks the node even when its checkbox is disabled.
			if (_checkboxSelectionMode)
			{
			    _document.CheckNode(node, select, readOnly, ensureVisibility);
			}
			else
			{
				_document.SelectNode(node, select);
			}
		}

        /// <summary>
        /// Selects items in the tree
        /// </summary>
        /// <param name="uniqueNames">unique names of the items</param>
        public void SelectItems(String[] uniqueNames)
        {
            // Only the first found node may be scrolled into view, and only when
            // SelectFirstCheckedElement is set. With 3 matches, node 0 gets ensureVisibility and
            // nodes 1 and 2 do not.
            bool makeVisible = true;

            IList<ITreeNode> nodes = _document.FindNodes(uniqueNames);
            foreach (ITreeNode node in nodes)
            {
                SelectNode(node, true, makeVisible && SelectFirstCheckedElement);

                if (makeVisible)
                {
                    makeVisible = false;
                }
            }
        }

		/// <summary>
		/// Selects items in the tree
		/// </summary>
		/// <param name="uniqueNames">unique names of the items</param>
		public void SelectItems(String[] uniqueNames, bool readOnly)
		{
		    bool makeVisible = true;

			IList<ITreeNode> nodes = _document.FindNodes(uniqueNames);
			foreach (ITreeNode node in nodes)
			{
			    SelectNode(node, true, readOnly, makeVisible && SelectFirstCheckedElement);

			    if (makeVisible)
			    {
			        makeVisible = false;
			    }
			}
		}

		/// <summary>
		/// Deselects items in the tree
		/// </summary>
		/// <param name="uniqueNames">unique names of the items</param>
		public void DeselectItems(String[] uniqueNames)
		{
			// Only nodes currently visible are deselected. Every name is then also removed from
			// the lazy list, so members not yet loaded will not come back checked.
			List<ITreeNode> nodes = new List<ITreeNode>(uniqueNames.Length);
            _document.FindVisibleNodes(uniqueNames, nodes);

			foreach (ITreeNode node in nodes)
			{
				SelectNode(node, false);
			}

			foreach (string itemToDeselect in uniqueNames)
			{
				_document.RemoveLazilyCheckedItem(itemToDeselect);
			}
		}

		/// <summary>
		/// Select items in the tree
		/// </summary>
		/// <param name="uniqueNames">unique names of the items</param>
		/// <param name="readOnly"></param>
		public void SelectItemsWithNoExpand(String[] uniqueNames, bool readOnly)
		{
		    MemberBrowserDocumentBase.ItemsToCheck items = new MemberBrowserDocumentBase.ItemsToCheck();

		    foreach (string name in uniqueNames)
			{
				items.Add( new MemberBrowserDocumentBase.ItemToCheck(name, readOnly));
			}

            SelectItemsWithNoExpand(items);
		}

        /// <summary>
        /// Selects items in the tree
        /// </summary>
        /// <param name="items">unique names of the items</param>
        public void SelectItemsWithNoExpand(MemberBrowserDocumentBase.ItemsToCheck items)
        {
            // Found nodes are checked or selected and then removed from items. Whatever remains
            // becomes the lazy list, replacing the previous one rather than merging with it. For
            // example, 5 names with 2 found leaves 3 stored lazily. The caller's collection is
            // changed and kept by reference.
            List<ITreeNode> nodes = new List<ITreeNode>(items.Count);
            Collection<string> visibleItemsToCheck = new Collection<string>();
            _document.FindVisibleNodes(items.UniqueNames, nodes, visibleItemsToCheck);

            foreach (ITreeNode node in nodes)
            {
                MemberBrowserDocumentBase.Member member = node.UserData as MemberBrowserDocumentBase.Member;
                if (member != null)
                {
                    MemberBrowserDocumentBase.ItemToCheck itemToCheck = items.Find(member.UniqueName);

                    if (itemToCheck != null)
                    {
                        SelectNode(node, true, itemToCheck.ReadOnly, false);
                        items.Remove(itemToCheck);
                    }
                }
            }

            _document.ItemsToCheckLazily = items;
        }

		#region For Selecting/Checking All items

		/// <summary>
		/// Select all child nodes of the parent node
		/// </summary>
		/// <param name="parentNode"></param>
		private void SelectAll(ITreeNode parentNode)
		{
			// Children are walked only when the document reports the branch as entered. Hidden
			// children are not selected, but their descendants are still visited. The branch is
			// opened up to the root even when entering fails.
			if (_document.EnterBranch(parentNode))
			{
				foreach (ITreeNode node in parentNode.GetChilds(false))
				{
					if (node.Visible)
					{
						SelectNode(node, true);
					}

					if (node.IsParent)
					{
						SelectAll(node);
					}
				}
			}

			parentNode.OpenToRoot(true, true);
		}

		/// <summary>
		/// Selects all items in the tree
		/// </summary>
		public void SelectAllItems()
		{
			foreach (ITreeNode node in _document.RootNodes)
			{
				if (node.Visible)
				{
					SelectNode(node, true, false);
				}

				SelectAll(node);
			}
		}

		/// <summary>
		/// Deselect all items in the tree
		/// </summary>
		public void DeselectAllItems()
		{
			// Only visible nodes are deselected. The lazy check list is left untouched.
			foreach (ITreeNode node in _document.Nodes)
			{
				if (node.Visible)
				{
					SelectNode(node, false, false);
				}
			}
		}

		#endregion

		#region Filtering Tree Items

		/// <summary>
		/// Sets the filterable text in the browser control.
		/// This function must be called before calling either <b>FindAllItems()</b>
		/// or <b>FindNextItem()</b>.
		/// </summary>
		/// <param name="filter">
		/// Filter to be used for searching items. Use semi-colon (;) for multiple filters.<br>
		/// Not specifying a semi-colon means that the string will be treated as a complete filter value.
		/// </param>
		public void SetItemFilter(string filter)
		{
			// A null or empty filter disables FindAllItems, FindNextItem and FindPreviousItem. It
			// does not leave filter mode.
			if (string.IsNullOrEmpty(filter))
			{
				_itemFilter = null;
				return;
			}

			_itemFilter = MemberBrowserDocumentBase.ParseFilterText(filter, ';');
		}

		/// <summary>
		/// Sets the filterable text in the browser control.
		/// This function must be called before calling either <b>FindAllItems()</b>
		/// or <b>FindNextItem()</b>.
		/// </summary>
		/// <param name="filter">
		/// Filter to be used for searching items. Use semi-colon (;) for multiple filters.<br>
		/// Not specifying a semi-colon means that the string will be treated as a complete filter value.
		/// </param>
		/// <param name="attributeName">
		/// Pass null to scan against tree item name otherwise pass custom attribute name to scan against.
		/// </param>
		public void SetItemFilter(string filter, string attributeName)
		{
			// The attribute index persists for later searches even if the filter is then cleared.
			// An index of zero or below falls back to the item name.
			int index = _document.GetAttributeIndex(attributeName);
			_filterAttributeIdx = (index > 0 ? index : 0);

			SetItemFilter(filter);
		}

		/// <summary>
		/// Scan the tree and only make those nodes visible that matches the filter.<br>
		/// It is to be noted that this function can be called only after calling <b>SetItemFilter()</b>.
		/// </summary>
		public void FindAllItems()
		{
			if (_itemFilter == null)
			{
				return;
			}

			// FilterModeChanged fires only when entering filter mode. Filtering again while
			// already filtered raises no event.
			bool oldValue = _filterMode;

			_filterMode = true;
			_document.FilterNodes(_itemFilter, _filterAttributeIdx);

			if (_filterMode != oldValue)
			{
				OnFilterModeChanged(EventArgs.Empty);
			}

		}

		public void FindNextItem()
		{
			if (_itemFilter == null)
			{
				return;
			}

			// Found nodes are always selected, never checked, even in checkbox mode.
			ITreeNode foundNode = _document.FindNextNode(_itemFilter, _filterAttributeIdx);

			if (foundNode != null)
			{
				_document.SelectNode(foundNode, true);
			}
		}

		public void FindPreviousItem()
		{
			if (_itemFilter == null)
			{
				return;
			}

			ITreeNode foundNode = _document.FindPreviousNode(_itemFilter, _filterAttributeIdx);

			if (foundNode != null)
			{
				_document.SelectNode(foundNode, true); 
			}
		}

		public void ClearFilter()
		{
			// The document filter is cleared first. The event fires only if filter mode was on.
			_document.ClearFilter();

			bool oldValue = _filterMode;

			_filterMode = false;

			if (_filterMode != oldValue)
			{
				OnFilterModeChanged(EventArgs.Empty);
			}
		}
		#endregion

		#region HiddenColumnState

		public abstract void AllowColumnsState(TypesOfView uniqueOwner);

		#region Allow to Restore the Hidden Columns State
		public void  HiddenColumnsStateSave()
		{
			// DataToNull stays true after this call.
			DataToNull = true;

			//This is used to not store the settings for hidden columns if the user delete list
			SaveHiddenColumnsState();
		}
		#endregion

		#endregion

		public abstract bool SetFirstVisibleMember(MemberData member);

		public abstract void SetFirstVisibleNode(ITreeNode node);

		#endregion

		#region Protected Methods

		protected virtual void EnterBranch(ITreeNode node)
		{
			// The previous cursor is restored even if loading the branch throws.
			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				InternalDocument.EnterBranch(node);                
			}
			finally
			{
				Cursor.Current = oldCursor;
			}
		}

		public virtual void Reload()
		{
			// The cached selection refers to nodes that are about to be rebuilt.
			_selectedMembers = null;

			// Columns are snapshotted after clearing but before reloading. They are refreshed
			// after the reload, and only then is the saved hidden state applied.
			_document.Clear();

			// save information about all columns
			RefreshColumns(true);

			// reload 
			_document.Reload();

			// refresh columns
			RefreshColumns(false);

			//Change the hide columns state with the always state
			HideColumns();

			// Reload leaves filter mode and notifies only if it was on.
			if (_filterMode)
			{
				_filterMode = false;
				OnFilterModeChanged(EventArgs.Empty);
			}
		}

		public virtual void Clear()
		{
			_document.Clear();

			// The event fires only when filter mode was actually on.
			if (_filterMode)
			{
				_filterMode = false;
				OnFilterModeChanged(EventArgs.Empty);
			}
		}
		#endregion

		#region Methods to Implement / Extend

		protected abstract void RefreshColumns(bool delete);

		protected abstract void SaveHiddenColumnsState();

		protected abstract void HideColumns();
		
		#endregion

		#region Event Handlers

		/// <summary>
		/// Raises the <see cref="CheckboxSelectionModeChanged"/> event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnCheckboxSelectionModeChanged(EventArgs e)
		{
			_selectedMembers = null;

			// Leaving checkbox mode clears the selection. Entering it keeps the current selection.
			if (!_checkboxSelectionMode)
			{
				_document.DeselectAll();
			}

			if (CheckboxSelectionModeChanged != null)
			{
				CheckboxSelectionModeChanged(this, e);
			}
		}

		/// <summary>
		/// Handles the ActiveMemberChanged event of the member selection control.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnActiveItemChanged(EventArgs e)
		{
			// The next ActiveMember read fetches a fresh value from the document.
			_activeMember = null;

			if (ActiveItemChanged != null)
			{
				ActiveItemChanged(this, e);
			}
		}

		protected virtual void OnSelectionChanged(EventArgs e)
		{
			_selectedMembers = null;
			_activeMember = null;

			if (SelectionChanged != null)
			{
				SelectionChanged(this, e);
			}
		}

		protected virtual void OnCheckStateChanged(ListControlEventArgs e)
		{
			// Nodes without member data, such as custom or extra items, raise no
			// CheckStateChanged.
			if (e.Node == null)
				return;

			if (e.Node.UserData == null)
				return;

			var member = e.Node.UserData as MemberBrowserDocumentBase.Member;

			if (member == null)
				return;

			// In single-check mode, checking a member drops all pending lazy checks so they cannot
			// add a second checked member later. This happens before listeners are notified.
			if ((Document.CheckboxSelectionMode == SelectionMode.One) &&
				(e.Node.CheckState == QuaneRaControls.CheckboxState.Checked))
			{
				if (Document.ItemsToCheckLazily != null
				    && Document.ItemsToCheckLazily.Count > 0)
				{
					Document.ItemsToCheckLazily = null;
				}
			}

			if (CheckStateChanged != null)
			{
				CheckStateChanged(this, new MemberCheckedEventArgs(
					                        member.ConvertToMemberData(),
					                        e.Node.CheckState == QuaneRaControls.CheckboxState.Checked));
			}
		}
			
		protected virtual void OnFilterModeChanged(EventArgs e)
		{
			if (FilterModeChanged != null)
			{
				FilterModeChanged(this, e);
			}
		}

		protected virtual void OnNodeExpanding(MemberBrowserCancelEventArgs e)
		{
			if (NodeExpanding != null)
			{
				NodeExpanding(this, e);
			}
		}

		protected virtual void OnNodeCollapsing(MemberBrowserCancelEventArgs e)
		{
			if (NodeCollapsing != null)
			{
				NodeCollapsing(this, e);
			}
		}

		/// <summary>
		/// Allow to delete the settings for hidden columns if the list is deleted
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void List_Deleted(object sender, EventArgs e)
		{
			// Hide settings are removed only while DiscardChanges is set.
			if(DiscardChanges) 
				RemoveHideSettings();
		}

		protected abstract void RemoveHideSettings();

		/// <summary>
		/// members and each of its elements must not be null. The output order matches the input.
		/// </summary>
		protected static string[] GetMembersUniqueNames(MemberData[] members)
		{
			string[] membersUniqueNames = new string[members.Length];

			for (int i = 0; i < members.Length; i++)
			{
				membersUniqueNames[i] = members[i].UniqueName;
			}

			return membersUniqueNames;
		}

		private static MemberData[] GetMemberDataArray(ICollection<MemberBrowserDocumentBase.Member> checkedMembers)
		{
			// Null in gives null out, and an empty collection gives an empty array.
			if (checkedMembers == null) { return null; }

			MemberData[] ret = new MemberData[checkedMembers.Count];
			int count = 0;

			foreach (MemberBrowserDocumentBase.Member member in checkedMembers)
			{
				ret[count++] = member.ConvertToMemberData();
			}

			return ret;
		}

		#endregion

		#region enums
		public enum TypesOfView
		{
			ElementPreviewPane, ElementPreviewForm, ElementPreviewClientForm, PickSelectionForm,
			// The views the client forms (186) open.
			List, Hierarchy
		}
		#endregion

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The control owns the document and disposes it only on explicit disposal.
				_document.Dispose();
			}

			base.Dispose(disposing);
		}
		#endregion

	}

	#endregion Public Types

}

/*
 * A user control that edits a string-based list through four collapsible panels: structure,
 * filter, sorting and advanced settings. Each panel wraps an editor control, and all of them share
 * one StringDataManager that holds the selected list. Events from the manager call UpdateControls,
 * which enables the panels and sets their check boxes from the list's current settings, and list
 * changes are passed on through ListChanged. Ticking a panel's check box sets the matching
 * editor's enable flag. The _updating flag stops those handlers from reacting while UpdateControls
 * itself sets the check states.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using QuateTo.Tools;
using QuateTo.Controls;
using EltaNor.Common;
using EltaNor.CollapsiblePanels;
using Torvodex.Olap.ObjectModel;
using AlnoLix.ObjectModel;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.Controls;
using EltaNor.Controls.DesignerCommon;

namespace QuaneRa.Designers
{
	/// <summary>
	/// Represents the designer for list based on strings.
	/// </summary>
	public sealed class StringListDesigner : UserControl, IListDesigner
	{
		/// <summary>
		/// ShowPanel casts its int argument to this enum, so 0 opens Structure, 1 Filter, 2 Sorting
		/// and 3 Advanced.
		/// </summary>
		public enum PanelType
		{
			Structure,
			Filter,
			Sorting,
			Advanced,
		}

		private CollapsiblePanelContainer _containerPanels;
		private CollapsiblePanel _panelStructure;
		private StructureSimpleControl _controlStructure;
		private CollapsiblePanel _panelFilter;
		private FilterControl _controlFilter;
		private CollapsiblePanel _panelSorting;
		private SortingControl _controlSorting;
		private CollapsiblePanel _panelAdvanced;
		private ListPropertiesControl _controlProperties;
		private IList _list;
		/// <summary>
		/// Shared by every editor control and by the static DataDialogs helper, so they all see the
		/// same list.
		/// </summary>
		private StringDataManager _dataManager;
		/// <summary>
		/// True only while UpdateControls runs, so OnPanelPanelCheckStateChanged ignores the
		/// check-state changes that UpdateControls makes itself.
		/// </summary>
		private bool _updating;

		/// <summary>
		/// Creates new instance of StringListDesigner.
		/// </summary>
		/// <param name="connection">Reporting connection.</param>
		public StringListDesigner(IApplicationConnection connection)
		{
			_dataManager = new StringDataManager(connection);
			_dataManager.ListSet += new ListSetEventHandler(OnDataManagerListSet);
			_dataManager.ListSetFailed += new ListSetFailedEventHandler(OnDataManagerListSetFailed);
			_dataManager.ListChanged += new ListEventHandler(OnDataManagerListChanged);
			// SelectList assigns this again, so the dialogs point at this designer's manager after
			// each selection.
			QuaneRa.Designers.Helpers.DataDialogs.DataManager = _dataManager;

			// The editors must exist before InitializeComponent, which adds them to the panels;
			// creating them later would add null controls.
			_controlStructure = new StructureSimpleControl(_dataManager);
			_controlSorting = new SortingControl(_dataManager);
			_controlFilter = new FilterControl(_dataManager);

			_controlProperties = new ListPropertiesControl(_dataManager);

			InitializeComponent();

			// InitializeComponent sets TitleImageList to null, so the shared image list has to be
			// assigned after it.
			ImageList listImageList = ImageManager.Singleton.ImageList;

			_panelStructure.TitleImageList = listImageList;
			_panelFilter.TitleImageList = listImageList;
			_panelSorting.TitleImageList = listImageList;
			_panelAdvanced.TitleImageList = listImageList;

			_list = null;
			_updating = false;

			string checkBoxText = Resources.Strings.PANEL_COMBOBOX_TEXT_ENABLED;

			// These resource strings replace the fixed titles that InitializeComponent set.
			_panelStructure.TitleText = Resources.Strings.CAPTION_STRUCTURE_SELECTION_PANEL;
			_panelFilter.TitleText = Resources.Strings.CAPTION_FILTER_PANEL;
			_panelSorting.TitleText = Resources.Strings.CAPTION_SORTING_PANEL;
			_panelAdvanced.TitleText = Resources.Strings.CAPTION_ADVANCED_PANEL;

			// The advanced panel gets no check-box text because InitializeComponent sets
			// ShowCheckBox to false for it.
			_panelStructure.CheckBoxText = checkBoxText;
			_panelFilter.CheckBoxText = checkBoxText;
			_panelSorting.CheckBoxText = checkBoxText;

			// The structure panel starts expanded, and the other panels stay collapsed.
			_panelStructure.PanelExpandState = PanelExpandState.Expanded;
			_panelStructure.PanelCheckStateChanged += new EventHandler<CollapsiblePanelEventArgs>(OnPanelPanelCheckStateChanged);
			_panelFilter.PanelCheckStateChanged += new EventHandler<CollapsiblePanelEventArgs>(OnPanelPanelCheckStateChanged);
			_panelSorting.PanelCheckStateChanged += new EventHandler<CollapsiblePanelEventArgs>(OnPanelPanelCheckStateChanged);

			UpdateControls();
		}

		#region Windows Forms Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._containerPanels = new CollapsiblePanelContainer();
			this._panelStructure = new CollapsiblePanel();
			this._panelFilter = new CollapsiblePanel();
			this._panelSorting = new CollapsiblePanel();
			this._panelAdvanced = new CollapsiblePanel();
			this._containerPanels.SuspendLayout();
			this._panelStructure.SuspendLayout();
			this._panelFilter.SuspendLayout();
			this._panelSorting.SuspendLayout();
			this._panelAdvanced.SuspendLayout();
			this.SuspendLayout();
			//
			// _containerPanels
			//
			this._containerPanels.ActionOnAllCollapsed = CollapsiblePanelContainer.ActionOnAllCollapsedType.None;
			this._containerPanels.AutoCollapse = true;
			this._containerPanels.AutoScrollMargin = new Size(0, 2);
			this._containerPanels.BackColor = SystemColors.Control;
			this._containerPanels.BottomBorder = 2;
			this._containerPanels.Controls.Add(this._panelStructure);
			this._containerPanels.Controls.Add(this._panelFilter);
			this._containerPanels.Controls.Add(this._panelSorting);
			this._containerPanels.Controls.Add(this._panelAdvanced);
			this._containerPanels.Cursor = Cursors.Default;
			this._containerPanels.Dock = DockStyle.Fill;
			this._containerPanels.LeftBorder = 2;
			this._containerPanels.Location = new Point(0, 28);
			this._containerPanels.MaximizePanelsOnExpand = false;
			this._containerPanels.Name = "_containerPanels";
			this._containerPanels.PanelSpacing = 2;
			this._containerPanels.ResizeProportionalToCurrentSize = true;
			this._containerPanels.RightBorder = 2;
			this._containerPanels.Size = new Size(472, 481);
			this._containerPanels.TabIndex = 0;
			this._containerPanels.TopBorder = 0;
			this._containerPanels.UseTotalClientAreaToDisplayPanels = true;
			//
			// _panelStructure
			//
			this._panelStructure.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
							| AnchorStyles.Right);
			this._panelStructure.BorderColor = SystemColors.ControlDark;
			this._panelStructure.BorderStyle = BorderStyle.FixedSingle;
			this._panelStructure.CheckBoxText = null;
			this._panelStructure.Controls.Add(this._controlStructure);
			this._panelStructure.Location = new Point(2, 22);
			this._panelStructure.MinimalPanelHeight = 18;
			this._panelStructure.Name = "_panelStructure";
			this._panelStructure.PanelCheckState = PanelCheckState.Unchecked;
			this._panelStructure.PanelExpandState = PanelExpandState.Collapsed;
			this._panelStructure.PanelType = EltaNor.CollapsiblePanels.PanelType.FullCollapse;
			this._panelStructure.Resizable = true;
			this._panelStructure.ShowCheckBox = true;
			this._panelStructure.Size = new Size(468, 20);
			this._panelStructure.TabIndex = 1;
			this._panelStructure.TitleCollapsedBackgroundEndColour = SystemColors.Control;
			this._panelStructure.TitleCollapsedBackgroundStartColour = SystemColors.Control;
			this._panelStructure.TitleCollapsedTextColour = SystemColors.ControlDarkDark;
			this._panelStructure.TitleExpandedBackgroundEndColour = SystemColors.ActiveCaption;
			this._panelStructure.TitleExpandedBackgroundStartColour = SystemColors.ActiveCaption;
			this._panelStructure.TitleExpandedTextColour = Color.White;
			this._panelStructure.ImagesExpandCollapse = new int[] {
        325,
        288,
        324,
        289};
			this._panelStructure.TitleFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this._panelStructure.TitleImageIndex = 230;
			this._panelStructure.TitleImageList = null;
			this._panelStructure.TitleText = "Structure Selection";
			//
			// _controlStructure
			//
			this._controlStructure.Dock = DockStyle.Fill;
			this._controlStructure.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this._controlStructure.Location = new Point(0, 18);
			this._controlStructure.MinimalSize = new Size(0, 0);
			this._controlStructure.Name = "_controlStructure";
			this._controlStructure.Size = new Size(466, 0);
			this._controlStructure.TabIndex = 1;
			//
			// _panelFilter
			//
			this._panelFilter.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
							| AnchorStyles.Right);
			this._panelFilter.BorderColor = SystemColors.ControlDark;
			this._panelFilter.BorderStyle = BorderStyle.FixedSingle;
			this._panelFilter.CheckBoxText = null;
			this._panelFilter.Controls.Add(this._controlFilter);
			this._panelFilter.Location = new Point(2, 22);
			this._panelFilter.MinimalPanelHeight = 18;
			this._panelFilter.Name = "_panelFilter";
			this._panelFilter.PanelCheckState = PanelCheckState.Unchecked;
			this._panelFilter.PanelExpandState = PanelExpandState.Collapsed;
			this._panelFilter.PanelType = EltaNor.CollapsiblePanels.PanelType.FullCollapse;
			this._panelFilter.Resizable = true;
			this._panelFilter.ShowCheckBox = true;
			this._panelFilter.Size = new Size(468, 20);
			this._panelFilter.TabIndex = 1;
			this._panelFilter.TitleCollapsedBackgroundEndColour = SystemColors.Control;
			this._panelFilter.TitleCollapsedBackgroundStartColour = SystemColors.Control;
			this._panelFilter.TitleCollapsedTextColour = SystemColors.ControlDarkDark;
			this._panelFilter.TitleExpandedBackgroundEndColour = SystemColors.ActiveCaption;
			this._panelFilter.TitleExpandedBackgroundStartColour = SystemColors.ActiveCaption;
			this._panelFilter.TitleExpandedTextColour = Color.White;
			this._panelFilter.ImagesExpandCollapse = new int[] {
        325,
        288,
        324,
        289};
			this._panelFilter.TitleFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this._panelFilter.TitleImageIndex = 36;
			this._panelFilter.TitleImageList = null;
			this._panelFilter.TitleText = "Filter";
			//
			// _controlFilter
			//
			this._controlFilter.Dock = DockStyle.Fill;
			this._controlFilter.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this._controlFilter.Location = new Point(0, 18);
			this._controlFilter.MinimalSize = new Size(0, 0);
			this._controlFilter.Name = "_controlFilter";
			this._controlFilter.Size = new Size(466, 0);
			this._controlFilter.TabIndex = 1;
			//
			// _panelSorting
			//
			this._panelSorting.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
							| AnchorStyles.Right);
			this._panelSorting.BorderColor = SystemColors.ControlDark;
			this._panelSorting.BorderStyle = BorderStyle.FixedSingle;
			this._panelSorting.CheckBoxText = null;
			this._panelSorting.Controls.Add(this._controlSorting);
			this._panelSorting.Location = new Point(2, 44);
			this._panelSorting.MinimalPanelHeight = 18;
			this._panelSorting.Name = "_panelSorting";
			this._panelSorting.PanelCheckState = PanelCheckState.Unchecked;
			this._panelSorting.PanelExpandState = PanelExpandState.Collapsed;
			this._panelSorting.PanelType = EltaNor.CollapsiblePanels.PanelType.FullCollapse;
			this._panelSorting.Resizable = true;
			this._panelSorting.ShowCheckBox = true;
			this._panelSorting.Size = new Size(468, 20);
			this._panelSorting.TabIndex = 2;
			this._panelSorting.TitleCollapsedBackgroundEndColour = SystemColors.Control;
			this._panelSorting.TitleCollapsedBackgroundStartColour = SystemColors.Control;
			this._panelSorting.TitleCollapsedTextColour = SystemColors.ControlDarkDark;
			this._panelSorting.TitleExpandedBackgroundEndColour = SystemColors.ActiveCaption;
			this._panelSorting.TitleExpandedBackgroundStartColour = SystemColors.ActiveCaption;
			this._panelSorting.TitleExpandedTextColour = Color.White;
			this._panelSorting.ImagesExpandCollapse = new int[] {
        325,
        288,
        324,
        289};
			this._panelSorting.TitleFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this._panelSorting.TitleImageIndex = 431;
			this._panelSorting.TitleImageList = null;
			this._panelSorting.TitleText = "Sorting";
			//
			// _controlSorting
			//
			this._controlSorting.Dock = DockStyle.Fill;
			this._controlSorting.Location = new Point(0, 18);
			this._controlSorting.MinimalSize = new Size(0, 0);
			this._controlSorting.Name = "_controlSorting";
			this._controlSorting.Size = new Size(466, 0);
			this._controlSorting.TabIndex = 1;
			//
			// _panelAdvanced
			//
			this._panelAdvanced.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
							| AnchorStyles.Right);
			this._panelAdvanced.BorderColor = SystemColors.ControlDark;
			this._panelAdvanced.BorderStyle = BorderStyle.FixedSingle;
			this._panelAdvanced.CheckBoxText = null;
			this._panelAdvanced.Controls.Add(this._controlProperties);
			this._panelAdvanced.Location = new Point(2, 88);
			this._panelAdvanced.MinimalPanelHeight = 18;
			this._panelAdvanced.Name = "_panelAdvanced";
			this._panelAdvanced.PanelCheckState = PanelCheckState.Unchecked;
			this._panelAdvanced.PanelExpandState = PanelExpandState.Collapsed;
			this._panelAdvanced.PanelType = EltaNor.CollapsiblePanels.PanelType.FullCollapse;
			this._panelAdvanced.Resizable = true;
			this._panelAdvanced.ShowCheckBox = false;
			this._panelAdvanced.Size = new Size(468, 20);
			this._panelAdvanced.TabIndex = 11;
			this._panelAdvanced.TitleCollapsedBackgroundEndColour = SystemColors.Control;
			this._panelAdvanced.TitleCollapsedBackgroundStartColour = SystemColors.Control;
			this._panelAdvanced.TitleCollapsedTextColour = SystemColors.ControlDarkDark;
			this._panelAdvanced.TitleExpandedBackgroundEndColour = SystemColors.ActiveCaption;
			this._panelAdvanced.TitleExpandedBackgroundStartColour = SystemColors.ActiveCaption;
			this._panelAdvanced.TitleExpandedTextColour = Color.White;
			this._panelAdvanced.ImagesExpandCollapse = new int[] {
        325,
        288,
        324,
        289};
			this._panelAdvanced.TitleFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this._panelAdvanced.TitleImageIndex = 71;
			this._panelAdvanced.TitleImageList = null;
			this._panelAdvanced.TitleText = "Advanced";
			//
			// _controlProperties
			//
			this._controlProperties.Dock = DockStyle.Fill;
			this._controlProperties.Location = new Point(0, 18);
			this._controlProperties.MinimumSize = new Size(0, 0);
			this._controlProperties.Name = "_controlProperties";
			this._controlProperties.Size = new Size(466, 0);
			this._controlProperties.TabIndex = 1;
			//
			// ListDesigner
			//
			this.AutoScroll = true;
			this.Controls.Add(this._containerPanels);
			this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.Name = "ListDesigner";
			this.Size = new Size(472, 509);
			this._containerPanels.ResumeLayout(false);
			this._panelStructure.ResumeLayout(false);
			this._panelFilter.ResumeLayout(false);
			this._panelSorting.ResumeLayout(false);
			this._panelAdvanced.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		#region IListDesigner Members

		public ListDesignerContainer.Buttons Buttons
		{
			get { return ListDesignerContainer.Buttons.All; }
		}

		public IApplicationConnection Connection
		{
			set
			{
				_dataManager.ApplicationConnection = value;
			}
		}

		public bool Dirty
		{
			get { return _dataManager.Dirty; }
		}

		public bool HasErrors
		{
			get { return _dataManager.HasErrors; }
		}

		public bool DeselectList()
		{
			return SelectList(null);
		}

		public bool SelectList(IList newList)
		{
			try
			{
				// The chained assignment stores the new list in both the field and the manager
				// before the context and model are set.
				_dataManager.List = _list = newList;
				if (_list == null)
				{
					_dataManager.ListContext = null;
					_dataManager.CustomListModel = null;
				}
				else
				{
					_dataManager.ListContext = _list.ContextObject;
					// A model that is not a StringListModel gives a null CustomListModel.
					_dataManager.CustomListModel = _list.Model as StringListModel;
				}
				// A newly selected list counts as unchanged, even though setting the context and
				// model may have marked it dirty.
				_dataManager.Dirty = false;
				QuaneRa.Designers.Helpers.DataDialogs.DataManager = _dataManager;
			}
			catch (Exception e)
			{
				// After a failure, _list may already hold the new list, even though false is
				// returned.
				_dataManager.ApplicationContext.Messages.Error(Resources.Strings.ERROR_SHOWING_LIST + " " + Resources.Strings.ERROR_DETAILS, e);
				return false;
			}
			return true;
		}

		public bool SaveList()
		{
			bool result = false;
			try
			{
				// With no list selected, this throws and the exception is caught, so the error is
				// shown and the method returns false. Dirty is cleared only after a successful
				// update.
				result = _list.Update();
				if (result == true)
				{
					_dataManager.Dirty = false;
				}
			}
			catch (Exception e)
			{
				_dataManager.ApplicationContext.Messages.Error(Resources.Strings.ERROR_SAVING_LIST + " " + Resources.Strings.ERROR_DETAILS, e);
			}
			return result;
		}

		public bool ShowHelp()
		{
			// Help opens for the first expanded panel in top-to-bottom order. If no panel is
			// expanded, nothing opens, but the method still returns true.
			if (_panelStructure.PanelExpandState == PanelExpandState.Expanded)
				_dataManager.ApplicationContext.ApplicationHelp.Open(HelpIDs.HID_LISTDESIGNER_STRUCTUREBAR);
			else if (_panelFilter.PanelExpandState == PanelExpandState.Expanded)
				_dataManager.ApplicationContext.ApplicationHelp.Open(HelpIDs.HID_LISTDESIGNER_FILTERBAR);
			else if (_panelSorting.PanelExpandState == PanelExpandState.Expanded)
				_dataManager.ApplicationContext.ApplicationHelp.Open(HelpIDs.HID_LISTDESIGNER_SORTINGBAR);
			else if (_panelAdvanced.PanelExpandState == PanelExpandState.Expanded)
				_dataManager.ApplicationContext.ApplicationHelp.Open(HelpIDs.HID_LISTDESIGNER_ADVANCEDBAR);
			return true;
		}

		public void ShowPanel(int panel)
		{
			// Values outside 0 to 3 match no case, and nothing happens.
			switch ((PanelType)panel)
			{
				case PanelType.Structure:
					_panelStructure.PanelExpandState = PanelExpandState.Expanded;
					break;
				case PanelType.Filter:
					_panelFilter.PanelExpandState = PanelExpandState.Expanded;
					break;
				case PanelType.Sorting:
					_panelSorting.PanelExpandState = PanelExpandState.Expanded;
					break;
				case PanelType.Advanced:
					_panelAdvanced.PanelExpandState = PanelExpandState.Expanded;
					break;
			}
		}

		public bool ReadOnly { get; set; }

		public bool HasList
		{
			get { return _list != null; }
		}

		public event ListEventHandler ListChanged;

		public event CustomDataEventHandler NeedCustomData;

		#endregion

		private void UpdateControls()
		{
			// False when either the manager or its string hierarchy is missing. This disables the
			// structure, filter and sorting panels.
			bool hierarchyExists = !(_dataManager == null || _dataManager.StringHierarchy == null);
			_updating = true;
			StructureSelection structure = _dataManager.GetStructure(false);
			_panelStructure.Enabled = !ReadOnly && hierarchyExists;
			// For example, a structure whose Enable is true, with ReadOnly false, gives Checked. A
			// missing structure or ReadOnly gives Disabled.
			_panelStructure.PanelCheckState = (structure == null || this.ReadOnly ? PanelCheckState.Disabled :
				((bool)structure.Enable ? PanelCheckState.Checked : PanelCheckState.Unchecked));
			ComplexFilter filter = _dataManager.GetFilter(false);
			_panelFilter.Enabled = !ReadOnly && hierarchyExists;
			_panelFilter.PanelCheckState = (filter == null || this.ReadOnly ? PanelCheckState.Disabled :
				((bool)filter.Enable ? PanelCheckState.Checked : PanelCheckState.Unchecked));
			Sorting sorting = _dataManager.GetSorting(false);
			_panelSorting.Enabled = !ReadOnly && hierarchyExists;
			_panelSorting.PanelCheckState = (sorting == null || this.ReadOnly ? PanelCheckState.Disabled :
				((bool)sorting.Enable ? PanelCheckState.Checked : PanelCheckState.Unchecked));
			// The advanced panel depends on whether a list exists, not on the hierarchy. When a
			// list has no hierarchy, it is expanded because it is the only panel that can be used.
			_panelAdvanced.Enabled = !ReadOnly && HasList;
			if (!hierarchyExists && HasList)
				_panelAdvanced.PanelExpandState = PanelExpandState.Expanded;
			_updating = false;
		}

		private void OnDataManagerListSet(object sender, EventArgs e)
		{
			UpdateControls();
		}

		private void OnDataManagerListSetFailed(object sender, ErrorEventArgs e)
		{
			_dataManager.ApplicationContext.Messages.Error(Resources.Strings.ERROR_LIST_INITIALIZATION_FAILED, e.Exception);
			UpdateControls();
		}

		private void OnDataManagerListChanged(object sender, ListEventArgs e)
		{
			UpdateControls();
			// Raised again with this designer as the sender and the stored list, instead of the
			// manager's own arguments.
			if (ListChanged != null)
				ListChanged(this, new ListEventArgs(_list));
		}

		private void OnControlNeedCustomData(object sender, CustomDataEventArgs e)
		{
			if (NeedCustomData != null)
				NeedCustomData(this, e);
		}

		private void OnPanelPanelCheckStateChanged(object sender, CollapsiblePanelEventArgs e)
		{
			// Skips check-state changes made by UpdateControls, so loading a list does not write
			// enable flags back into it.
			if (_updating)
				return;
			bool isChecked = e.GetPanel.PanelCheckState == PanelCheckState.Checked;
			// Only three panels are handled. The advanced panel has no check box.
			if (e.GetPanel == _panelStructure)
				_controlStructure.EnableStructure = isChecked;
			else if (e.GetPanel == _panelFilter)
				_controlFilter.EnableFilter = isChecked;
			else if (e.GetPanel == _panelSorting)
				_controlSorting.EnableSorting = isChecked;
		}
	}
}

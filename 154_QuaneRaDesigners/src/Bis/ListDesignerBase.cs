using System.Collections.Generic;
using System.Windows.Forms;

using EltaNor.ObjectModel;
using EltaNor.CommonObjectModel;
using EltaNor.Common;
using EltaNor.DatabaseObjectModel;
using QuateTo.Tools;
using EltaNor.Controls;

namespace QuaneRa.Designers.Bis
{
	public partial class ListDesignerBase : UserControl
	{
		/// <summary>
		/// Stacks the columns, parameters, sorting and advanced panels in one collapsible
		/// container, each holding its editing control.
		/// </summary>
		public ListDesignerBase()
		{
			InitializeComponent();

			// Must run after InitializeComponent, which leaves TitleImageList null and sets other
			// title indices; these lines replace both for every panel, so the designer values
			// never reach the screen.
			_panelColumns.TitleImageList = ImageManager.Singleton.ImageList;
			// Title indices are positions in the shared ImageManager list, so they shift if that
			// list is reordered.
			_panelColumns.TitleImageIndex = 291;

			// Parameters
			_panelParameters.TitleImageList = ImageManager.Singleton.ImageList;
			_panelParameters.TitleImageIndex = 396;

			// Advanced
			_panelAdvanced.TitleImageList = ImageManager.Singleton.ImageList;
			_panelAdvanced.TitleImageIndex = 71;

			// Sorting
			_panelSorting.TitleImageList = ImageManager.Singleton.ImageList;
			_panelSorting.TitleImageIndex = 431;
		}

		#region Properties

		/// <summary>
		/// The main Control that contains all panels for this query/schema designer
		/// </summary>
		public EltaNor.CollapsiblePanels.CollapsiblePanelContainer ContainerControl
		{
			get
			{
				// Callers get the live container, so changes they make to it affect this designer
				// directly.
				return _containerPanels;
			}
		}

		/// <summary>
		/// The columns control
		/// </summary>
		public ColumnsUserControl ColumnsControl
		{
			get
			{
				// Returns the same instance the columns panel hosts, not a copy.
				return _columnsUserControl;
			}
		}

		/// <summary>
		/// The columns panel
		/// </summary>
		public EltaNor.CollapsiblePanels.CollapsiblePanel ColumnsPanel
		{
			get
			{
				return _panelColumns;
			}
		}

		/// <summary>
		/// The parameters control
		/// </summary>
		public ParametersUserControl ParametersControl
		{
			get
			{
				return _parametersUserControl;
			}
		}

		/// <summary>
		/// The parameters panel
		/// </summary>
		public EltaNor.CollapsiblePanels.CollapsiblePanel ParametersPanel
		{
			get
			{
				return _panelParameters;
			}
		}

		/// <summary>
		/// The Advanced control
		/// </summary>
		public AdvancedUserControl AdvancedControl
		{
			get
			{
				return _advancedUserControl;
			}
		}

		/// <summary>
		/// The Advanced panel
		/// </summary>
		public EltaNor.CollapsiblePanels.CollapsiblePanel AdvancedPanel
		{
			get
			{
				return _panelAdvanced;
			}
		}

		/// <summary>
		/// The Sorting control
		/// </summary>
		public SortingUserControl SortingControl
		{
			get
			{
				return _sortingUserControl;
			}
		}

		/// <summary>
		/// The Sorting panel
		/// </summary>
		public EltaNor.CollapsiblePanels.CollapsiblePanel SortingPanel
		{
			get
			{
				return _panelSorting;
			}
		}
		#endregion
	}
}

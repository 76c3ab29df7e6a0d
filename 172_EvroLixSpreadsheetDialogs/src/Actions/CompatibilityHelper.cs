using System.Collections.Generic;
using EltaNor.ObjectModel.bridaLor;

namespace EvroLix.SpreadsheetDialogs.Actions
{
	/// <summary>
	/// Which action modes (the events that trigger an action) and action types the holder of an action list offers:
	/// a cell, a button, a list view or the report itself. Every action type but ColumnBundling (which no action list makes) is offered; the first mode and Jump are the
	/// defaults of a new action.
	/// </summary>
	internal class CompatibilityHelper
	{
		private readonly List<ActionModes> _modes = new List<ActionModes>();
		private readonly List<ActionTypes> _types = new List<ActionTypes>();

		public CompatibilityHelper(ActionHolders holder, ReportType reportType)
		{
			switch (holder)
			{
				case ActionHolders.Cell:
					_modes.AddRange(new[] { ActionModes.Hyperlink, ActionModes.HyperlinkLPopup, ActionModes.HyperlinkRPopup,
						ActionModes.RPopup, ActionModes.Drag, ActionModes.Drop, ActionModes.CellEdited, ActionModes.Chart });
					break;
				case ActionHolders.Button:
					_modes.Add(ActionModes.ButtonClick);
					break;
				case ActionHolders.Listview:
					_modes.AddRange(new[] { ActionModes.SelChange, ActionModes.RPopup });
					break;
				case ActionHolders.Report:
					_modes.AddRange(new[] { ActionModes.OnReportLoaded, ActionModes.DialogOk, ActionModes.DialogCancel, ActionModes.WhenPrinted });
					break;
			}
			foreach (ActionTypes type in System.Enum.GetValues(typeof(ActionTypes)))
			{
				if (type != ActionTypes.Undefined && type != ActionTypes.ColumnBundling)
					_types.Add(type);
			}
		}

		public ActionModes DefaultMode
		{
			get { return _modes.Count > 0 ? _modes[0] : ActionModes.Undefined; }
		}

		public ActionTypes DefaultType
		{
			get { return ActionTypes.Jump; }
		}

		public List<ActionModes> GetAvailableModes()
		{
			return _modes;
		}

		public List<ActionTypes> GetAvailableTypes()
		{
			return _types;
		}

		public int GetTypeIndex(ActionTypes type)
		{
			return _types.IndexOf(type);
		}
	}
}

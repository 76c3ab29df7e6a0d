/*
 * Keeps the ordered list of actions attached to one spreadsheet cell, given by row and column, and
 * tracks whether the list or its actions changed. The engine context is found through the
 * application connection on each access, and it supplies the default source report when the list
 * is built. CreateAction builds an action bound to this list but does not store it, so callers
 * must add it with AddAction or InsertAction. Each add, each insert and each successful remove
 * sets the modified flag. Serialize writes the cell position followed by each action's XML, and
 * Deserialize rebuilds a list from that text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using EvroLix.ObjectModel.Actions;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel.bridaLor.Engine;

using QuateTo.Tools.Xml;
namespace EvroLix.SpreadsheetDialogs.Actions {
	public class ActionsList {
		private IReportBase _src;
		private int _cellRow;
		private int _cellColumn;
		private bool _isModified;
		private string _objectName;
		private ActionHolders _holder;
		private List<IAction> _actions;
		private IApplicationConnection _appConnection;
		private CompatibilityHelper _compatHelper;
		private EngineContextID _engine;

		public ActionsList(IApplicationConnection appConnection, EngineContextID engine, ActionHolders holder) {
			_appConnection = appConnection;
			_engine = engine;
			_holder = holder;

			// Row and column start at -1, which IsValid treats as an unset cell.
			_cellColumn = -1;
			_cellRow = -1;
			_isModified = false;
			_objectName = string.Empty;
			_actions = new List<IAction>();
			// The found engine context and its ActualReport are dereferenced here and on the next
			// line, so both must exist when the list is built.
			_src = this.EngineContext.ActualReport;

			_compatHelper = new CompatibilityHelper(holder, this.Source.Type);
		}

		public IReportBase Source {
			get {
				return _src;
			}
			set {
				_src = value;
			}
		}

		public EngineContextID Engine {
			get {
				return _engine;
			}
		}

		public IEngineContext EngineContext {
			get {
				// The context is looked up on every access and not cached, so callers get whatever
				// the catalog holds for this engine at that moment.
				var engCtx = _appConnection.ReportCatalog.RealReporting.Engines.FindEngineContext(_engine.Engine);

				return engCtx;
			}
		}

		public int CellRow {
			get {				
				return _cellRow;
			}
			set {
				_cellRow = value;
			}
		}

		public int CellColumn {
			get {
				return _cellColumn;
			}
			set {
				_cellColumn = value;
			}
		}

		public bool IsModified {
			get {
				return _isModified;
			}
			set {
				_isModified = value;
				// Only clearing propagates: setting false resets the flag on every action, while
				// setting true changes only the list's own flag.
				if (!value) {
					foreach (var action in _actions) {
						action.IsModified = false;
					}
				}
			}
		}

		public int Count {
			get { return _actions.Count; }
		}

		public bool IsValid {
			get {
				// The checks run in order and stop at the first failure; an empty action list
				// passes the final loop.
				if (_cellColumn < 0 || _cellRow < 0) {
					return false;
				}

				if (_appConnection == null) {
					return false;
				}

				if (_src == null) {
					return false;
				}

				foreach (IAction action in _actions) {
					if (!action.IsValid) {
						return false;
					}
				}
				return true;
			}
		}

		public ActionHolders Holder {
			get {
				return _holder;
			}
			set {
				_holder = value;
			}
		}

		public string ObjectName {
			get {
				return _objectName;
			}
			set {
				_objectName = value;
			}
		}

		internal CompatibilityHelper CompatHelper {
			get {
				return _compatHelper;
			}
		}

		public void AddAction(IAction action) {
			_actions.Add(action);
			_isModified = true;
		}

		public void InsertAction(int index, IAction action) {
			_actions.Insert(index, action);
			_isModified = true;
		}

		public bool RemoveAction(IAction action) {
			// An action that is not in the list gets -1 from IndexOf, which RemoveActionAt rejects
			// by returning false.
			return RemoveActionAt(IndexOf(action));
		}

		public bool RemoveActionAt(int index) {
			if (index < 0 || index >= _actions.Count) {
				return false;
			}

			_actions.RemoveAt(index);
			_isModified = true;

			return true;
		}

		public ReadOnlyCollection<IAction> GetActions() {
			// The wrapper reads the live list, so later adds and removes show through it, but
			// callers cannot change the list by way of it.
			return new ReadOnlyCollection<IAction>(_actions);
		}

		public int IndexOf(IAction item) {
			var i = 0;
			foreach (var action in _actions) {
				// Matches by reference identity, so a separate action that Equals an item is not
				// found.
				if (object.ReferenceEquals(action, item)) {
					return i;
				}
				i++;
			}
			return -1;
		}

		public IAction CreateAction(ActionTypes type) {
			return CreateAction(type, null, null);
		}

		public IAction CreateAction(ActionTypes type, IReportBase report) {
			return CreateAction(type, report, null);
		}

		public IAction CreateAction(ActionTypes type, IReportBase report, string formula) {
			IAction newAction = null;
			switch (type) {
				case ActionTypes.Jump:
					// A null or empty formula makes the jump target a report, the given one or
					// else Source; otherwise the formula is used.
					if (string.IsNullOrEmpty(formula)) {
						newAction = new Jump(_appConnection, this, (report != null) ? report : Source);
					} else {
						newAction = new Jump(_appConnection, this, formula);
					}
					break;
				case ActionTypes.SetParameters:
					newAction = new SetParameters(_appConnection, this);
					break;
				case ActionTypes.RecalcReport:
					newAction = new RecalcReport(_appConnection, this, (report != null) ? report : Source);
					break;
				case ActionTypes.SelectMember:
					newAction = new SelectMember(_appConnection, this);
					break;
				case ActionTypes.ExportReport:
					newAction = new ExportReport(_appConnection, this);
					break;
				case ActionTypes.BatchPrint:
					newAction = new BatchPrint(_appConnection, this);
					break;
				case ActionTypes.OpenDialog:
					newAction = new OpenDialog(_appConnection, this);
					break;
				case ActionTypes.CloseDialog:
					newAction = new CloseDialog(_appConnection, this);
					break;
				case ActionTypes.DeliverReportBook:
					newAction = new DeliverReportBook(_appConnection, this);
					break;
				// These types and any unlisted value return null, so callers must check the
				// result.
				case ActionTypes.Undefined:
				case ActionTypes.ColumnBundling:
				case ActionTypes.LazyUser:
				default:
					break;
			}

			return newAction;
		}

		#region XML Serialization

		private static int _xmlVersion = 1;

		public string Serialize() {
			// Passes the static version value 1 along with the root element name.
			var builder = new QuateTo.Tools.Xml.XmlBuilder(XMLActionList.ActionsDefinition, _xmlVersion);

			builder.BeginElement(XMLActionList.Cell);
			builder.AddAttribute<int>(XMLActionList.Row, _cellRow);
			builder.AddAttribute<int>(XMLActionList.Column, _cellColumn);
			builder.EndElement();

			builder.BeginElement(XMLActionList.Actions);

			foreach (IAction action in _actions) {
				action.WriteXml(builder);
			}

			builder.EndElement();

			return builder.Result;
		}

		public static ActionsList Deserialize(IApplicationConnection appConnection,  EngineContextID engine, string xmlStr, ActionHolders holder) {
			// Null or empty text yields null and not an empty list.
			if (string.IsNullOrEmpty(xmlStr)) {
				return null;
			}

			var loader = new QuateTo.Tools.Xml.XmlLoader(xmlStr, true);

			loader.SelectElement(XMLActionList.Cell);
			int row, col;
			loader.ReadAttribute<int>(XMLActionList.Row, out row);
			loader.ReadAttribute<int>(XMLActionList.Column, out col);

			loader.UnselectElement();

			var newList = new ActionsList(appConnection, engine, holder);
			newList._cellRow = row;
			newList._cellColumn = col;
			newList._src = newList.EngineContext.ActualReport;
			// The actions element is optional; without it the list comes back with no actions.
			if (loader.SelectElement(XMLActionList.Actions)) {
				loader.ForEachChildElement(() => {
					// AddAction sets the modified flag, so a list loaded with at least one action
					// reports IsModified as true until a caller clears it.
					newList.AddAction(Action.Deserialize(newList, loader));
				});
				loader.UnselectElement();
			}

			return newList;
		}

		#endregion

		#region Equality

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		/// <summary>
		/// Equality covers the source report, the cell position, the connection and the actions,
		/// compared pairwise in order with their own Equals; holder, object name and modified state
		/// are ignored.
		/// </summary>
		public override bool Equals(object obj) {
			if (obj == null) {
				return false;
			}

			if (GetType() != obj.GetType()) {
				return false;
			}

			var right = (ActionsList)obj;

			if (!_src.Equals(right._src)) {
				return false;
			}

			if (_cellRow != right._cellRow) {
				return false;
			}

			if (_cellColumn != right._cellColumn) {
				return false;
			}

			if (!_appConnection.Equals(right._appConnection)) {
				return false;
			}

			if (_actions.Count != right._actions.Count) {
				return false;
			}

			for (int i = 0; i < _actions.Count; i++) {
				if (!_actions[i].Equals(right._actions[i])) {
					return false;
				}
			}

			return true;
		}

		public static bool Equals(ActionsList left, ActionsList right) {
			// Two null references compare equal; a null and a non-null compare unequal.
			if (left == null) {
				return right == null;
			}
			return left.Equals(right);
		}

		#endregion
	}
}

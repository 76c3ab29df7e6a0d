/*
 * Adds a one-row filter strip above a parent ListViewTree, with one filter cell per parent column.
 * Each column has a FilterDefinition, which says how an item is tested against a FilterValue, and
 * a current predicate in _filters. Editing a cell or using a button cell replaces that column's
 * predicate, and PerformFiltering then hides each parent node whose T user data fails any
 * predicate. Column widths and visibility follow the parent through SynchronizeColumns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuateTo.Controls;
using QuaneRaControls;

namespace SolviTix.Repository.LogAnalyzer
{
  internal class FilterControl<T> : ICustomControl
  {
    #region Fields : Instances

    private ListViewTree _parent;
    private ListViewTree _view;
    private ListDocTree _document;

    /// <summary>
    /// Keyed by column ID; the constructor fills it with pass-all definitions, which the Add*Filter
    /// methods replace.
    /// </summary>
    private Dictionary<int, FilterDefinition> _filterDefinitions;
    /// <summary>
    /// Indexed by column ID rather than keyed, so the IDs must equal their positions in the
    /// parent's column order; a node stays visible only when every entry passes.
    /// </summary>
    private List<Func<T, bool>> _filters;
    /// <summary>
    /// The single row whose cells are the text boxes, combo boxes or buttons that users edit.
    /// </summary>
    private ITreeNodeExt2 _node;

    #endregion Fields : Instances

    #region Events

    /// <summary>
    /// Raised after each filtering pass, once node visibility has been set.
    /// </summary>
    public event EventHandler<EventArgs> FilterChanged;

    #endregion Events

    #region Constructor

    public FilterControl(ListViewTree parent)
    {
      _parent = parent;

      _document = new ListDocTree();
      _document.NodeEditMode = EditMode.ColumnEdit;
      _document.AllowSubControls = true;
      _document.GenerateColumnID = false;

      _view = new ListViewTree();
      _view.UsedDocument = _document;
      _view.Header = false;
      _view.Caption = false;
      _view.BorderStyle = BorderStyle.None;
      _view.FitLastColumn = true;
      _view.HorizontalScrollBar = false;

      //EventHandler
      _view.NodeEdited += new EventHandler<ListControlTreeEventArgs>(OnNodeEdited);
      _view.ButtonSubControlClick += new EventHandler<ListControlTreeEventArgs>(OnButtonSubControlClick);

      //CreateColumns
      _filterDefinitions = new Dictionary<int, FilterDefinition>();
      _filters = new List<Func<T, bool>>();
      // The filter view mirrors each parent column; the parent's root column becomes the view's
      // root column instead of being added.
      foreach (IColumnNode column in _parent.Columns)
      {
        _document.AddDataColumn(column.ID);
        if (column.ID == _parent.RootColumnID)
        {
          _view.RootColumnID = _parent.RootColumnID;
          _view.GetColumn(column.ID).Width = column.Width;
        }
        else
        {
          _view.Columns.AddColumn(column.ID, column.Width);
        }
        _filterDefinitions.Add(column.ID, new FilterDefinition());
        // A pass-all default means a column with no configured filter never hides anything.
        _filters.Add(t => true);
      }

      //FilterRow
      this._node = (_document.RootNode.AddChild(string.Empty)) as ITreeNodeExt2;
      _node.BackgroundStyle = SystemBrushes.MenuBar;
      _node.ItemColor = SystemColors.MenuText;

      // Registering as the parent's custom control lets the parent use the ICustomControl members
      // below for height, child controls, resizing and painting.
      _parent.AttachCustomControl(this);
      _parent.ColumnSized += new EventHandler<ListControlBoxEventArgs>(OnParentColumnSized);
    }

    #endregion Constructor

    #region Methods

    public void AddTextFilter(int idColumn, Func<T, FilterValue, bool> filter)
    {
      _node.SetColumnType(idColumn, ColumnType.EditBox);
      _node.SetColumnText(idColumn, String.Empty);

      _filterDefinitions[idColumn] = new FilterDefinition(filter);
    }

    public void AddComboFilter<V>(int idColumn, Func<T, FilterValue, bool> filter, IEnumerable<V> values)
    {
      // The parameterless FilterValue is the "all" entry; Union appends it after the listed values
      // and drops duplicates by FilterValue equality.
      List<FilterValue> allValue = new List<FilterValue> { new FilterValue() };

      _node.SetColumnType(idColumn, ColumnType.ComboBox);
      _node.SetComboItems(idColumn,
        values.Select(v => new FilterValue(v)).Union(allValue).ToList());
      // Starts on the no-filtering entry, and the column's predicate is reset to pass-all to match.
      _node.SetComboSelectedItem(idColumn, allValue[0]);
      _filters[idColumn] = t => true;

      _filterDefinitions[idColumn] = new FilterDefinition(filter);
    }

    public void AddCustomFilter(int idColumn, Func<T, FilterValue, bool> filter, Func<FilterValue, FilterValue> editor)
    {
      _node.SetColumnType(idColumn, ColumnType.Button);
      _node.SetColumnText(idColumn, String.Empty);

      // Only custom filters get an editor, so only their button cells react in EditFilter.
      _filterDefinitions[idColumn] = new FilterDefinition(filter, editor);
    }

    /// <summary>
    /// Called on each parent ColumnSized event so the filter cells stay aligned with the columns
    /// below them.
    /// </summary>
    public void SynchronizeColumns()
    {
      foreach (IColumnNode column in this._parent.Columns)
      {
        IColumnNode columnInFilter = this._view.Columns.GetColumn(column.ID);
        columnInFilter.Visible = column.Visible;
        columnInFilter.Width = column.Width;
      }
    }

    #endregion Methods

    #region Implements : ICustomControl

    bool ICustomControl.Visible { get { return _view.Visible; } }

    /// <summary>
    /// The strip is exactly one row high, matching its single filter row.
    /// </summary>
    int ICustomControl.Height { get { return this._view.RowHeight; } }

    ICollection ICustomControl.Controls { get { return new List<Control> { _view }; } }

    void ICustomControl.OnResize(System.Drawing.Size size) { this._view.Size = size; }

    void ICustomControl.OnPaint(System.Drawing.Graphics g) { this._view.Refresh(); }

    #endregion Implements : ICustomControl

    #region Events : Implementation

    private void OnParentColumnSized(object sender, ListControlBoxEventArgs e) { SynchronizeColumns(); }

    private void OnButtonSubControlClick(object sender, ListControlTreeEventArgs e)
    {
      // The editor receives the cell's current text; a null result, from a missing editor or a
      // cancelled edit, leaves the filter unchanged.
      FilterValue value = _filterDefinitions[e.CurrentColumnID].EditFilter((e.Node as ITreeNodeExt2).GetColumnText(e.CurrentColumnID));
      if (value == null) { return; }

      //Execute filter
      _filters[e.CurrentColumnID] = data => { return true; };
      // Because the predicate was first reset to pass-all, choosing the "all" value simply clears
      // this column's filter.
      if (!value.IsAllValue)
      {
        _filters[e.CurrentColumnID] = _filterDefinitions[e.CurrentColumnID].GetExecutor(value);
      }
      PerformFiltering();
    }

    private void OnNodeEdited(object sender, ListControlTreeEventArgs e)
    {
      ITreeNodeExt2 node = (e.Node as ITreeNodeExt2);

      // Resetting first means an empty text box or the "all" combo entry leaves the column
      // unfiltered; for example, clearing a text cell to "" shows every row again.
      _filters[e.CurrentColumnID] = data => { return true; };
      switch (node.GetColumnType(e.CurrentColumnID))
      {
        case ColumnType.EditBox:
          string value = node.GetColumnText(e.CurrentColumnID);
          if (!String.IsNullOrEmpty(value))
          {
            _filters[e.CurrentColumnID] = _filterDefinitions[e.CurrentColumnID].GetExecutor(new FilterValue(value));
          }
          break;
        case ColumnType.ComboBox:
          // Combo items are the FilterValues supplied by AddComboFilter, so the cast yields one of
          // them.
          FilterValue selection = node.GetComboSelectedItem(e.CurrentColumnID) as FilterValue;
          if (!selection.IsAllValue)
          {
            _filters[e.CurrentColumnID] = _filterDefinitions[e.CurrentColumnID].GetExecutor(selection);
          }
          break;
      }
      PerformFiltering();
    }

    #endregion Events : Implementation

    #region Auxiliary

    private void PerformFiltering()
    {
      UIHelper.WithWaitCursor(delegate
      {
        try
        {
          // Redraws are suspended while visibility changes; the finally block turns updates back
          // on even if a predicate throws.
          _parent.UsedDocument.Update = false;
          foreach (ITreeNode node in _parent.UsedDocument.RootNode.GetChilds(true))
          {
            // Nodes whose user data is not a T keep their current visibility.
            if (node.UserData != null && node.UserData is T)
            {
              // With three columns, where two predicates pass and a text filter fails, the node is
              // hidden.
              node.Visible = _filters.TrueForAll(f => f((T)node.UserData));
            }
          }
          if (FilterChanged != null) { FilterChanged(this, EventArgs.Empty); }
        }
        finally
        {
          _parent.UsedDocument.Update = true;
        }
      });
    }

    #endregion Auxiliary

    #region Classes

    private class FilterDefinition
    {
      private Func<T, FilterValue, bool> _filter;
      private Func<FilterValue, FilterValue> _editor;

      /// <summary>
      /// The pass-all default backs every column that has no configured filter.
      /// </summary>
      public FilterDefinition() { _filter = (data, filterSelection) => { return true; }; }

      public FilterDefinition(Func<T, FilterValue, bool> filter) { _filter = filter; }

      public FilterDefinition(Func<T, FilterValue, bool> filter, Func<FilterValue, FilterValue> editor)
      {
        _filter = filter;
        _editor = editor;
      }

      public FilterValue EditFilter(string currentValue)
      {
        if (_editor == null) { return null; }
        return _editor(new FilterValue(currentValue));
      }

      /// <summary>
      /// The closure captures value, so the predicate stays fixed to the selection made when it was
      /// built.
      /// </summary>
      public Func<T, bool> GetExecutor(FilterValue value)
      {
        return data => { return _filter(data, value); };
      }
    }

    #endregion Classes
  }

}

/*
 * Models one listview column as a node in a tree of columns. Each node holds a TreeColumn record
 * with its width, sortability, header settings and item settings. The property setters write into
 * that record and mark the owning container dirty so it redraws. New child columns are made only
 * by the AddColumn overloads, and all of them go through CreateChild, which checks the ID with the
 * view, attaches a new TreeColumn, registers the node with the base class and binds the node's
 * style to the column data. A visibility change also marks the display order dirty and makes the
 * view recompute its scroll bars.
 */
using System;
using System.Drawing;
using QuaneRaControls.NodeStyles;
using System.Windows.Forms;

namespace QuaneRaControls
{
  /// <summary>
  /// Represents a node in the <see cref="ListDocBox"/> model corresponding to a single listview column.
  /// </summary>
  internal class ColumnNode : Node, IColumnNode
  {
    #region Constructors

    /// <summary>
    /// Column data stays null here and only CreateChild assigns it. Every column property below
    /// reads it, so a node built with this constructor alone has no column settings.
    /// </summary>
    public ColumnNode(ListViewBox view, ColumnNode parent, int id)
      : base(view, parent, id)
    {
      _view = view;

      // default values
      _columnData = null;
      _adaptedWidth  = 0;
      // The style starts as a wrapper over the shared empty style. CreateChild later points it at
      // an adapter over the column data.
      _style = new NodeStyle(AbstractNodeStyle.Empty);
    }

    #endregion

    #region Public overrides

    public override Boolean Visible
    {
      get { return base.Visible; }
      set
      {
        // Work happens only on a real change. The order flag is raised before the base flag
        // changes, and the scroll bars are recomputed after it, so the view measures the new
        // visibility.
        if (base.Visible != value)
        {
          Container.DirtyOrder = true;
          base.Visible = value;
          _view.UpdateScrollBars();
        }
      }
    }

    #endregion

    #region IColumnNode implemantation

    /// <summary>
    /// The child columns, typed as column nodes.
    /// </summary>
    public new ColumnNode[] GetChilds(bool recursive)
    {
      var childs = new System.Collections.Generic.List<ColumnNode>();
      // Each child returned by the base call is cast. A child that is not a ColumnNode raises
      // InvalidCastException instead of being skipped.
      foreach (INode node in base.GetChilds(recursive))
        childs.Add((ColumnNode)node);
      return childs.ToArray();
    }

    public int Width
    {
      get { return _columnData.Width; }
      set
      {
        // The setters in this region compare first and mark the container dirty only when the
        // stored value changes, so assigning the current value causes no redraw.
        if (_columnData.Width != value)
        {
          _columnData.Width = value;
          Container.Dirty = true;
        }
      }
    }
    public bool AutoFitToText
    {
      set
      {
        // This property has a setter only. Assigning false does nothing, and a width the view
        // reports as zero or negative leaves the current width alone. For example, a measured 80
        // against a stored 60 stores 80 and marks the container dirty.
        if (value)
        {
          int width = _view.GetAutoColumnWidth(this);
          if (width > 0 && _columnData.Width != width)
          {
            _columnData.Width = width;
            Container.Dirty = true;
          }
        }
      }
    }

    public bool IsSortable
    {
      get { return _columnData.IsSortable; }
      set
      {
        if (_columnData.IsSortable != value)
        {
          _columnData.IsSortable = value;
          Container.Dirty = true;
        }
      }
    }
    public bool IsSizable
    {
      get { return _columnData.IsSizable; }
      set
      {
        if (_columnData.IsSizable != value)
        {
          _columnData.IsSizable = value;
          Container.Dirty = true;
        }
      }
    }

    public string HeaderText
    {
      get { return _columnData.HeaderText; }
      set
      {
        if (_columnData.HeaderText != value)
        {
          _columnData.HeaderText = value;
          Container.Dirty = true;
        }
      }
    }
    public System.Drawing.Font HeaderFont
    {
      get { return _columnData.HeaderFont; }
      set
      {
        if (_columnData.HeaderFont != value)
        {
          _columnData.HeaderFont = value;
          Container.Dirty = true;
        }
      }
    }
    public Color HeaderColor
    {
      get { return _columnData.HeaderColor; }
      set
      {
        if (_columnData.HeaderColor != value)
        {
          _columnData.HeaderColor = value;
          Container.Dirty = true;
        }
      }
    }
    public int HeaderIcon
    {
      get { return _columnData.HeaderIcon; }
      set
      {
        if (_columnData.HeaderIcon != value)
        {
          _columnData.HeaderIcon = value;
          Container.Dirty = true;
        }
      }
    }

    public System.Drawing.Font ItemFont
    {
      get { return _columnData.ItemFont; }
      set
      {
        if (_columnData.ItemFont != value)
        {
          _columnData.ItemFont = value;
          Container.Dirty = true;
        }
      }
    }
    public Color ItemColor
    {
      get 
      { 
        return _columnData.ItemBrush != null
          ? _columnData.ItemBrush.Color
          : Color.Empty; 
      }
      set
      {
        // Color.Empty drops the brush, and the getter then reports Color.Empty. Any other color
        // reuses an existing brush by changing its Color, and a new SolidBrush is made only when
        // none exists.
        if (value == Color.Empty) 
          _columnData.ItemBrush = null;
        else if (_columnData.ItemBrush == null) 
          _columnData.ItemBrush = new System.Drawing.SolidBrush(value);
        else 
          _columnData.ItemBrush.Color = value;

        // Unlike the other setters, this one marks the container dirty even when the color is
        // unchanged.
        Container.Dirty = true;
      }
    }
    public HorizontalAlignment ItemAlignment
    {
      get { return _columnData.ItemAlignment; }
      set
      {
        if (_columnData.ItemAlignment != value)
        {
          _columnData.ItemAlignment = value;
          Container.Dirty = true;
        }
      }
    }

    public IColumnNode this[int index]
    {
      get 
      {
        // Valid indexes run from 0 to Children.Count - 1, so with three children index 3 throws. A
        // child that is not an IColumnNode comes back as null.
        if (index < 0 || index > Children.Count - 1)
          throw new System.ArgumentOutOfRangeException("index", string.Format("Value {0} is not in children-count range: [0,{1}]", index, Children.Count));

        return Children[index] as IColumnNode; 
      }
    }

    public IColumnNode AddColumn(int docColumnId)
    {
      // When the view disallows sub-columns, only a node at level 0 may add children and deeper
      // nodes throw. The same guard opens every overload.
      if (!_view.AllowSubColumns && Level > 0)
        throw new System.InvalidOperationException();

      return CreateChild(docColumnId);
    }
    public IColumnNode AddColumn(int docColumnId, bool columnIsParent)
    {
      if (!_view.AllowSubColumns && Level > 0)
        throw new System.InvalidOperationException();

      var node = CreateChild(docColumnId);

      // Clearing bitParentAuto makes the parent state explicit. bitParent is set only when
      // columnIsParent is true, and it is not cleared otherwise.
      node.SetFlag(NodeStateBits.bitParentAuto, false);
      if (columnIsParent)
        node.SetFlag(NodeStateBits.bitParent, true);

      return node;
    }

    public IColumnNode AddColumn(int docColumnId, string text)
    {
      if (!_view.AllowSubColumns && Level > 0)
        throw new System.InvalidOperationException();

      var  node = CreateChild(docColumnId);
      // The header text is written straight into the new column's data, bypassing the HeaderText
      // setter, so no dirty flag is raised here.
      node._columnData.HeaderText = text;
      return node;
    }
    public IColumnNode AddColumn(int docColumnId, string text, bool columnIsParent)
    {
      if (!_view.AllowSubColumns && Level > 0)
        throw new System.InvalidOperationException();

      var node = CreateChild(docColumnId);
      node._columnData.HeaderText = text;

      node.SetFlag(NodeStateBits.bitParentAuto, false);
      if (columnIsParent)
        node.SetFlag(NodeStateBits.bitParent, true);

      return node;
    }
    public IColumnNode AddColumn(int docColumnId, int width)
    {
      if (!_view.AllowSubColumns && Level > 0)
        throw new System.InvalidOperationException();

      var  node = CreateChild(docColumnId);
      node._columnData.Width = width;
      return node;
    }
    public IColumnNode AddColumn(int docColumnId, string text, int width)
    {
      if (!_view.AllowSubColumns && Level > 0)
        throw new System.InvalidOperationException();

      var  node = CreateChild(docColumnId);
      node._columnData.HeaderText = text;
      node._columnData.Width = width;
      return node;
    }

    public IColumnNode GetColumn(int columnId)
    {
      // The lookup is by child ID through the base GetChild, and a result that is not a column
      // comes back as null.
      return GetChild(columnId) as IColumnNode;
    }
    public IColumnNode GetColumn(string headerText)
    {
      if (string.IsNullOrEmpty(headerText))
        throw new ArgumentNullException();

      // Only direct children are searched, and the first header that String.CompareTo finds equal
      // wins. With duplicate headers, the later columns are never returned.
      foreach (ColumnNode node in Children)
        if (node._columnData.HeaderText.CompareTo(headerText) == 0)
          return node;

      return null;
    }

    public void RemoveColumn(int id)
    {
      // The root column's ID, read from the container, can never be removed. Any other ID goes to
      // RemoveChildByID with false.
      if (id == ((ListViewBox)Container).RootColumnID)
        throw new System.InvalidOperationException("ListViewBox: Root column cannot be removed from the columns collection.");

      RemoveChildByID(id, false);
    }
    public void RemoveColumn(string headerText)
    {
      if (string.IsNullOrEmpty(headerText))
        throw new ArgumentNullException();

      foreach (ColumnNode node in Children)
        if (node._columnData.HeaderText.CompareTo(headerText) == 0)
        {
          if (node.ID == ((ListViewBox)Container).RootColumnID)
            throw new System.InvalidOperationException("ListViewBox: Root column cannot be removed from the columns collection.");                

          // Exclude runs before the node leaves Children. The loop exits straight after, because a
          // foreach cannot continue over a collection it has just changed, so only the first
          // matching header is removed.
          node.Exclude(false);
          Children.Remove(node);
          break;
        }
    }

    #endregion

    #region Private utilities

    private ColumnNode CreateChild(int nodeId)
    {
      // The view must accept the ID as a column ID; otherwise ArgumentOutOfRangeException is
      // thrown before any node is built.
      if (!_view.IsColumnIDValid(nodeId))
        throw new System.ArgumentOutOfRangeException();

      ColumnNode  child = new ColumnNode(_view, this, nodeId);
      // Each child gets its own TreeColumn carrying the same ID.
      child._columnData = new TreeColumn(_view, -1, nodeId);

      CreateChild(child);
      // ID is assigned after the base registration, so the node ends up with the requested column
      // ID whatever the base call set.
      child.ID = nodeId;

      // The style is pointed at an adapter over this child's column data, replacing the empty
      // style set in the constructor.
      child._style.SetStyle(new TreeColumnStyleAdapter(child._columnData));

      // SetExtMembers runs last, once the ID, the column data and the style are all in place.
      child.SetExtMembers();

      return child;
    }
    #endregion

    internal TreeColumn    ColumnData { get { return _columnData; } }
    internal int           AdaptedWidth { get { return _adaptedWidth; } set { _adaptedWidth = value; } }
    internal NodeStyle     Style { get { return _style; } }

    #region Data

    private readonly ListViewBox    _view;
    private readonly NodeStyle      _style;
    private TreeColumn              _columnData;

    private int                     _adaptedWidth;
    #endregion
  }
}

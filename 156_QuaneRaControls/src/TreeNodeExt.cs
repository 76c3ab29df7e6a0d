/*
 * Extends tree nodes with per-column text and per-view state. Column texts live in the item data,
 * reached as ITreeItemColumnData. A BitArray parallel to the document's ColumnIDs marks which
 * columns a node reads from its parent instead of from itself, and reads follow those flags up the
 * tree. Node state bits are kept in one slot per registered view when the document names a view to
 * draw, and the base flags are used otherwise. SetExtMembers allocates both arrays, and the
 * document keeps them in step through AddColumn, RemoveColumn, AddNodeFlags and RemoveNodeFlags.
 */
#region Using directives

using System;
using System.Collections;

#endregion

namespace QuaneRaControls
{
  /// <summary>
  /// Implements the extended node class for the TreeView controls.
  /// </summary>
  internal class TreeNodeExt : TreeNode, ITreeNodeExt
  {
    #region Constructors

    /// <summary>
    /// Both constructors leave the column data and both flag arrays null, and SetExtMembers fills
    /// them.
    /// </summary>
    public TreeNodeExt(ListDocBox document, TreeNodeExt parent) 
      : base(document, parent)
    { 
      // default values
      _document       = document;
      _columnData     = null;
      _registerFlags  = null;
      _inheritFlags   = null;
    }

    public TreeNodeExt(ListDocBox document) 
      : base(document)
    { 
      // default values
      _document       = document;
      _columnData     = null;
      _registerFlags  = null;
      _inheritFlags   = null;
    }

    #endregion

    #region Properties

    protected ITreeItemColumnData  ColumnData
    {
      get { return _columnData; }
    }

    protected NodeStateBits[] RegisterFlags
    {
      get { return _registerFlags; }
    }

    protected BitArray InheritFlags
    {
      get { return _inheritFlags; }
    }

    #endregion

    #region ITreeNodeExt implementation

    public new ITreeNodeExt  Parent
    {
      get { return (ITreeNodeExt)base.Parent; }
    }

    public override void MoveNode(INode newParent, int position)
    {
      if (newParent == null)
        throw new ArgumentNullException();

      // Before moving, a node under a parent with a positive ID drops all inheritance, so its
      // columns no longer read through the old parent.
      if (Parent.ID > 0)
        SetColumnInheritation(false);

      base.MoveNode(newParent, position);
    }

    public int ColumnCount
    { 
      get { return _document.ColumnCount; }
    }

    public string GetColumnText(int columnId)
    {
      // Column 0 is the item's own text rather than an entry in ColumnIDs.
      if (columnId == 0)
        return ItemData.GetText();

      if (!_document.ColumnIDs.Contains(columnId))
        throw new ArgumentOutOfRangeException();

      // The flags are indexed by position in ColumnIDs, not by ID. An inherited column recurses to
      // the parent, so a chain of inheriting nodes resolves at the first ancestor whose flag is
      // clear.
      if (_inheritFlags[_document.ColumnIDs.IndexOf(columnId)])
        return this.Parent.GetColumnText(columnId);

      return _columnData[columnId];
    }

    public virtual void SetColumnText(int columnId, string text)
    {
      // Texts can be written only in internal data mode; external mode throws.
      if (_document.DataMode == DocDataMode.External)
        throw new System.InvalidOperationException();

      if (columnId == 0)
        ((TreeItem)ItemData).Name = text;
      else
      {
        if (!_document.ColumnIDs.Contains(columnId))
          throw new System.ArgumentOutOfRangeException();

        // Writing a column's text ends inheritance for that column.
        _inheritFlags.Set(_document.ColumnIDs.IndexOf(columnId), false);
        ((TreeItemExt)_columnData).SetColumnText(columnId, text);
      }

      // When the changed column is the sort column and sorting is on, the siblings are re-sorted
      // through the parent and the display order is marked dirty.
      if (_document.SortColumnID == columnId && _document.SortingOrder != SortOrder.None)
      {
        ((Node)Parent).SortChildNodes(false, true);
        Container.DirtyOrder = true;
      }

      Container.Dirty = true; // visual changes
    }

    public string[] GetColumnsText()
    {
      // The result follows ColumnIDs order, and inherited entries are read through the parent.
      string[]  sa = new string[_document.ColumnCount];

      int  index = 0;
      foreach (int id in _document.ColumnIDs)
      {
        if (_inheritFlags[index]) 
          sa[index] = Parent.GetColumnText(id);
        else
          sa[index] = _columnData[id];
        ++index;
      }

      return sa;
    }

    public virtual void SetColumnsText(string[] texts)
    {
      if (_document.DataMode == DocDataMode.External)
        throw new System.InvalidOperationException();

      // The array must hold exactly one text per column. The flags are cleared before writing, so
      // every column then holds its own text.
      if (texts.GetLength(0) != _document.ColumnCount)
        throw new System.InvalidOperationException();

      _inheritFlags.SetAll(false);

      SetTexts(texts);

      Container.Dirty = true; // visual changes
    }

    public bool InheritFromParent(int id)
    {
      if (!_document.ColumnIDs.Contains(id))
        throw new System.ArgumentOutOfRangeException();

      return _inheritFlags.Get(_document.ColumnIDs.IndexOf(id));
    }

    public void SetColumnInheritation(bool inherit)
    {
      if (_document.DataMode == DocDataMode.Internal)
      {
        if (inherit)
        { // copy all data from parent
          // Turning inheritance on copies every column from the parent's data.
          foreach (int id in _document.ColumnIDs)
            ((TreeItemExt)_columnData).ColumnFromParent(id, ((TreeNodeExt)Parent)._columnData as TreeItemExt);
        }
        else
        { // reset inherited data
          // Turning it off touches only the columns flagged as inherited. The index walks
          // ColumnIDs in step with the flag positions.
          int  index = 0;
          foreach (int id in _document.ColumnIDs)
            if (_inheritFlags[index++])
              ((TreeItemExt)_columnData).InheritColumn(id, ((TreeNodeExt)Parent)._columnData as TreeItemExt);
        }
      }

      // The flags are updated in both data modes; only the data copying is limited to internal
      // mode.
      _inheritFlags.SetAll(inherit);

      Container.Dirty = true; // visual changes
    }
    public void SetColumnInheritation(int id, bool inherit)
    { 
      if (!_document.ColumnIDs.Contains(id))
        throw new System.ArgumentOutOfRangeException();

      if (_document.DataMode == DocDataMode.Internal)
      {
        if (inherit) // copy all data from parent
          ((TreeItemExt)_columnData).ColumnFromParent(id, ((TreeNodeExt)Parent)._columnData as TreeItemExt);
        else // reset inherited data
          ((TreeItemExt)_columnData).InheritColumn(id, ((TreeNodeExt)Parent)._columnData as TreeItemExt);
      }

      _inheritFlags.Set(_document.ColumnIDs.IndexOf(id), inherit);

      Container.Dirty = true; // visual changes
    }

    public ITreeNodeExt AddChild(string name, bool inheritAll)
    {
      // The local named parent holds the newly created child. Its flags are set to inheritAll, and
      // its columns are either copied from this node or created empty.
      TreeNodeExt  parent = (TreeNodeExt)AddChild(name);

      parent._inheritFlags.SetAll(inheritAll);

      TreeItemExt  childData = (TreeItemExt)parent._columnData;
      if (inheritAll)
      {
        foreach (int id in _document.ColumnIDs)
          childData.ColumnFromParent(id, (TreeItemExt)_columnData);
      }
      else
        childData.CreateColumns(_document.ColumnIDs);

      return parent;
    }

    public ITreeNodeExt AddChild(string name, string[] columnsText)
    {
      // The text array must match ColumnCount, or ArgumentOutOfRangeException is thrown. SetTexts
      // may then re-sort the siblings.
      if (columnsText.GetLength(0) != _document.ColumnCount)
        throw new ArgumentOutOfRangeException();

      TreeNodeExt  parent = (TreeNodeExt)AddChild(name);
      parent.SetTexts(columnsText);

      return parent;
    }
    public ITreeNodeExt AddChild(string name, string[] columnsText, bool[] inheritation)
    {
      if (columnsText.GetLength(0) != _document.ColumnCount ||
          inheritation.GetLength(0) != _document.ColumnCount)
        throw new ArgumentOutOfRangeException();

      TreeNodeExt  parent = (TreeNodeExt)AddChild(name);

      parent.SetTexts(columnsText);

      for (int index = 0; index < _document.ColumnCount; ++index)
      {
        // The flag is stored on the new child, and an inherited column is copied into the
        // child's data from this node.
        parent._inheritFlags[index] = inheritation[index];
        if (inheritation[index])
          ((TreeItemExt)parent._columnData).ColumnFromParent((int)_document.ColumnIDs[index], (TreeItemExt)_columnData);
        else
          ((TreeItemExt)parent._columnData).AddColumn((int)_document.ColumnIDs[index]);
      }

      return parent;
    }

    public ITreeNodeExt AddChild(string name, string[] columnsText, bool addAsParent, int level)
    {
      if (columnsText.GetLength(0) != _document.ColumnCount)
        throw new ArgumentOutOfRangeException();

      TreeNodeExt  parent = (TreeNodeExt)base.AddChild(name, addAsParent, level);
      parent.SetTexts(columnsText);

      return parent;
    }
    public ITreeNodeExt AddChild(string name, string[] columnsText, bool addAsParent, int level, object userData)
    {
      if (columnsText.GetLength(0) != _document.ColumnCount)
        throw new ArgumentOutOfRangeException();

      TreeNodeExt  parent = (TreeNodeExt)AddChild(name, addAsParent, level, userData);
      parent.SetTexts(columnsText);

      return parent;
    }
    public ITreeNodeExt AddChild(string name, string[] columnsText, string tooltipText, bool addAsParent, int level)
    {
      if (columnsText.GetLength(0) != _document.ColumnCount)
        throw new ArgumentOutOfRangeException();

      TreeNodeExt  parent = (TreeNodeExt)base.AddChild(name, tooltipText, addAsParent, level);
      parent.SetTexts(columnsText);

      return parent;
    }

    public ITreeNodeExt AddChild(string name, string[] columnsText, int[] icons, bool iconCheckBox)
    {
      if (columnsText.GetLength(0) != _document.ColumnCount)
        throw new ArgumentOutOfRangeException();

      TreeNodeExt  parent = (TreeNodeExt)AddChild(name, icons, iconCheckBox);
      parent.SetTexts(columnsText);

      return parent;
    }
    public ITreeNodeExt AddChild(string name, string[] columnsText, int[] icons, bool iconCheckBox, bool addAsParent, int level)
    {
      if (columnsText.GetLength(0) != _document.ColumnCount)
        throw new ArgumentOutOfRangeException();

      TreeNodeExt  parent = (TreeNodeExt)AddChild(name, icons, iconCheckBox, addAsParent, level);
      parent.SetTexts(columnsText);

      return parent;
    }

    #endregion

    #region Internal utilitites

    public override int CompareTo(object obj)
    {
      TreeNodeExt  other = obj as TreeNodeExt;
      if (other == null)
        throw new System.InvalidOperationException();

      int  rslt;

      // A SortColumnID of -1 sorts by the item data; otherwise nodes sort by the sort column's
      // text, which may come from an ancestor. Descending order negates the result: comparing "a"
      // to "b" gives a negative value, which becomes positive.
      if (_document.SortColumnID == -1)
        rslt = ItemData.CompareTo(other.ItemData);
      else
        rslt = GetColumnText(_document.SortColumnID).CompareTo(other.GetColumnText(_document.SortColumnID));

      if (_document.SortingOrder == SortOrder.Descending)
        rslt = 0 - rslt;

      return rslt;
    }

    protected override bool GetFlag(NodeStateBits flag)
    {
      // A ViewIndexForDraw of -1 means no view is being drawn, so the base flags apply; otherwise
      // each view has its own state bits.
      if (_document.ViewIndexForDraw == -1)
        return base.GetFlag(flag);

      return ((_registerFlags[_document.ViewIndexForDraw] & flag) != 0);
    }
    protected override void SetFlag(NodeStateBits flag, bool value)
    {
      if (_document.ViewIndexForDraw == -1)
        base.SetFlag(flag, value);

      else if (value)
        _registerFlags[_document.ViewIndexForDraw] |= flag;
      else
        _registerFlags[_document.ViewIndexForDraw] &= ~flag;
    }

    protected override Node CreateChild(Node child)
    {
      if (child == null)
        child = new TreeNodeExt(_document, this);

      return base.CreateChild(child);
    }
    protected override TreeNode CreateItem(string name, TreeNode child, TreeItem item)
    {
      if (child == null)
        child = new TreeNodeExt(_document, this);

      // New items are TreeItemExt objects sized to the current column count, so they can carry
      // column texts.
      if (item == null)
        item = new TreeItemExt(name, _document.ColumnCount);

      return base.CreateItem(name, child, item);
    }

    protected override void ChangeProvider(ITreeItemData data)
    {
      base.ChangeProvider(data);

      // With at least one column, the item data must implement ITreeItemColumnData or
      // InvalidOperationException is thrown. With no columns, _columnData is left as it was.
      if (_document.ColumnCount > 0)
      {
        _columnData = ItemData as ITreeItemColumnData;
        if (_columnData == null)
          throw new System.InvalidOperationException();
      }
    }
    protected override void SetExtMembers()
    {
      if (_document.ColumnCount > 0)
      {
        _columnData = ItemData as ITreeItemColumnData;
        if (_columnData == null)
          throw new System.InvalidOperationException();
      }

      // There is one flag slot per registered view and one inheritance bit per column, and all
      // inheritance bits start cleared.
      _registerFlags = new NodeStateBits[_document.RegisteredViewCount];
      _inheritFlags  = new System.Collections.BitArray(_document.ColumnCount, false);

      // When no data view is set, every slot starts expanded and visible; otherwise every slot
      // starts only visible.
      NodeStateBits  stateFlags = _document.ViewIndexForData == -1 ? 
        NodeStateBits.bitExpanded | NodeStateBits.bitVisible : NodeStateBits.bitVisible;
      // Every registered view's slot starts with these flags.
      for (int index = 0; index < _document.RegisteredViewCount; ++index)
        _registerFlags[index] = stateFlags;

      if (_document.ViewIndexForData != -1)
        _registerFlags[_document.ViewIndexForData] |= NodeStateBits.bitVisible;

      // The base setup runs after this class's arrays exist.
      base.SetExtMembers();
    }

    protected virtual void SetTexts(string[] texts)
    {
      TreeItemExt  childData = (TreeItemExt)_columnData;

      int  index = 0;
      foreach (int id in _document.ColumnIDs)
        childData.SetColumnText(id, texts[index++]);
      
      // Any active sorting re-sorts the siblings after the texts are written, not only a change to
      // the sort column.
      if (_document.SortingOrder != SortOrder.None)
      {
        ((Node)Parent).SortChildNodes(false, true);
        Container.DirtyOrder = true;
      }
    }

    protected override void Clone(Node node)
    {
      // In internal mode, a node without item data gets a new TreeItemExt named after the source
      // node's text, with columns created for every ID. The source data is then cloned into it
      // before the base clone runs.
      if (_document.DataMode == DocDataMode.Internal && ItemData == null)
      {
        TreeItemExt  sourceData = (TreeItemExt)((TreeNodeExt)node).ItemData;

        TreeItemExt  destData = new TreeItemExt(((TreeNodeExt)node).Text, _document.ColumnCount);
        destData.CreateColumns(_document.ColumnIDs);

        this.ItemData = sourceData.Clone(destData);
      }

      base.Clone(node);
    }
    #endregion
    #region Modification support

    /// <summary>
    /// Sets data structures for new tree column (called from the tree document only). 
    /// </summary>
    /// 
    /// <param name="columnId">ID of the added column.</param>
    internal void AddColumn(int columnId)
    {
      if (_columnData == null)
        throw new System.InvalidOperationException();

      if (_document.DataMode == DocDataMode.Internal)
        ((TreeItemExt)_columnData).AddColumn(columnId);

      // The bit array grows by one cleared bit at its end, so positions stay aligned only if the
      // new column is last in ColumnIDs.
      _inheritFlags.Length++;
    }
    /// <summary>
    /// Removes data structures for the specified tree column
    /// </summary>
    /// 
    /// <param name="columnId">ID of the column.</param>
    internal void RemoveColumn(int columnId, int index)
    {
      if (_document.DataMode == DocDataMode.Internal)
        ((TreeItemExt)_columnData).RemoveColumn(columnId);

      // The bits after index move down one place before the array shrinks. With ColumnCount 3 and
      // flags [T,F,T], removing index 0 leaves [F,T].
      for (int index2 = index + 1; index2 < _document.ColumnCount; ++index2)
        _inheritFlags.Set(index2 - 1, _inheritFlags[index2]);
      _inheritFlags.Length--;
    }

    /// <summary>
    /// Updates the visibility flags for a newly registered view.
    /// </summary>
    /// <param name="copyId">Index of the view whose flags are copied, -1 for the current flags or -2 for defaults.</param>
    internal void AddNodeFlags(int copyId)
    {
      // The document must already count the new view. The old slots are copied and the last slot
      // is filled: copyId -2 gives bitParentAuto and bitVisible, -1 gives the node's current
      // flags, and any other value copies that view's slot.
      NodeStateBits[]  newFlags = new NodeStateBits[_document.RegisteredViewCount];
      _registerFlags.CopyTo(newFlags, 0);
      if (copyId == -2)
        newFlags[_document.RegisteredViewCount - 1] = NodeStateBits.bitParentAuto | NodeStateBits.bitVisible;
      else if (copyId == -1)
        newFlags[_document.RegisteredViewCount - 1] = GetFlags();
      else
        newFlags[_document.RegisteredViewCount - 1] = newFlags[copyId];
      _registerFlags = newFlags;
    }
    internal void RemoveNodeFlags(int columnId)
    {
      // The document must already count one view fewer. Slots before columnId keep their place and
      // later ones move down by one, so removing columnId 1 from [a,b,c] gives [a,c].
      NodeStateBits[]  newFlags = new NodeStateBits[_document.RegisteredViewCount];
      for (int index = 0; index < _document.RegisteredViewCount; ++index)
      {
        if (index < columnId)
          newFlags[index] = _registerFlags[index];
        else if (index >= columnId)
          newFlags[index] = _registerFlags[index + 1];
      }
      _registerFlags = newFlags;
    }
    #endregion

    #region Private

    private readonly ListDocBox        _document;
    private ITreeItemColumnData   _columnData;
    private NodeStateBits[]       _registerFlags;
    private BitArray              _inheritFlags;

    #endregion
  }
}

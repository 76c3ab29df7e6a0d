/*
 * Lets outside code connect a context-browser document to its list view, read the current
 * selection, select items from code and receive selection events. Attach creates one observer over
 * the base list-view document, subscribes to its branch-opening and selection events, and installs
 * it as the document's event sink. Detach removes the sink and unsubscribes. Selection-changing
 * notifications become cancelable ContextBrowserCancelEventArgs, and their Cancel flag is passed
 * back so handlers can veto the change.
 */
using System;
using System.Collections.Generic;

using QuaneRaControls;
using EltaNor.Common;

namespace EltaNor.Controls
{
  /// <summary>
  /// This class provides access to the document wrapper to be connected outside the
  /// class itself.
  /// </summary>
  public class ContextBrowserExternalDocument : ContextBrowserDocument
  {
    /// <summary>
    /// Non-null exactly between Attach and Detach, which is what IsAttached reports.
    /// </summary>
    private ListDocObserver _observer;
    private object _tag;

    public ContextBrowserExternalDocument()
      : base(true, false)
    {
    }
    
    public ContextBrowserExternalDocument(bool allowVisualSelect)
      : base(allowVisualSelect, false)
    {
    }

    public event EventHandler<ContextBrowserCancelEventArgs> SelectionChanging;
    public event EventHandler<EventArgs> SelectionChanged;

    public bool IsAttached
    { 
      get 
      { 
        return _observer != null; 
      }
    }

    public IContextObject SelectedItem 
    { 
      get 
      {
        ContextBrowserDocumentBase.NodeData rootData = GetActiveItem() as ContextBrowserDocumentBase.NodeData;
        // Filters on a bitwise match: for example, mode 6 and ItemType 1 give 6 & 1 = 0, so the
        // property returns null even for a non-folder node.
        if (rootData == null || rootData.IsFolder || (SelectionStructureMode & rootData.ItemType) == 0)
          return null;

        return rootData.ContextObject;
      }
    }

    public List<IContextObject> SelectedItems
    {
      get 
      {
        List<ContextBrowserDocumentBase.NodeData> nodeList = GetSelectedItems();
        // The capacity is only an upper bound, since folders and non-matching item types are
        // skipped.
        List<IContextObject> objects = new List<IContextObject>(nodeList.Count);

        foreach (ContextBrowserDocumentBase.NodeData data in nodeList)
          if (!data.IsFolder && (SelectionStructureMode & data.ItemType) != 0)
            objects.Add(data.ContextObject);

        return objects;   
      }
    }

    public object SelectedCustomItem
    {
      get
      {
        ContextBrowserDocumentBase.NodeDataBase dataBase = GetActiveItem();
        if (dataBase == null)
          return null;

        // Only custom node data yields a value; other node kinds and custom folders return null.
        ContextBrowserDocumentBase.CustomNodeData data = dataBase as ContextBrowserDocumentBase.CustomNodeData;
        if (data == null || data.IsFolder)
          return  null;

        return data.UserData;   
      }
    }

    public object Tag
    {
      get { return _tag; }
      set { _tag = value; }
    }

    public void Attach()
    {
      // Reusing an existing observer keeps repeated Attach calls from subscribing the handlers
      // twice.
      if (_observer == null)
      {
        _observer = new ListDocObserver(base.ListViewDocument);
        _observer.BranchOpeningEvent += OnEventBranchOpening;
        _observer.SelectionChangingEvent += OnEventSelectionChanging;
        _observer.SelectionChangedEvent += OnEventSelectionChanged;
      }

      // Runs outside the if, so calling Attach again reinstalls the same observer as the sink.
      base.ListViewDocument.Events = _observer; 
    }

    public virtual void Detach()
    {
      // The sink is cleared before unsubscribing, so the list view stops delivering events first.
      base.ListViewDocument.Events = null;
      if (_observer != null)
      {
        _observer.SelectionChangedEvent -= OnEventSelectionChanged;
        _observer.SelectionChangingEvent -= OnEventSelectionChanging;
        _observer.BranchOpeningEvent -= OnEventBranchOpening;
        _observer = null;
      }
    }

    public bool SelectItem(IContextObject contextObject)
    {
      ITreeNode node = FindNode(contextObject);
      if (node == null)
        return false;

      // Opens the node's ancestors so that selecting and scrolling can reach a collapsed node.
      node.OpenToRoot(true, false);
      ListViewDocument.SelectNode(node.ID);
      ListViewDocument.EnsureSelectionVisible();
      return true;
    }

    public bool SelectCustomItem(int index)
    {
      // A null list or an out-of-range index returns false instead of throwing.
      if (CustomDataList == null || index < 0 || index >= CustomDataList.Count)
        return false;

      ITreeNode node = FindCustomNode(CustomDataList[index]);
      if (node == null)
        return false;

      node.OpenToRoot(true, false);
      ListViewDocument.SelectNode(node.ID);
      ListViewDocument.EnsureSelectionVisible();
      return true;
    }

    public bool SelectCustomItem(object customData)
    {
      ITreeNode node = FindCustomNode(customData);
      if (node == null)
        return false;

      node.OpenToRoot(true, false);
      ListViewDocument.SelectNode(node.ID);
      ListViewDocument.EnsureSelectionVisible();
      return true;
    }

    protected virtual void OnSelectionChanging(ContextBrowserCancelEventArgs e)
    {
      if (SelectionChanging != null)
        SelectionChanging(this, e);
    }

    protected virtual void OnSelectionChanged(EventArgs e)
    {
      if (SelectionChanged != null)
        SelectionChanged(this, e);
    }

    private void OnEventBranchOpening(object sender, ListDocObserverEventArgs e)
    {
      ITreeNode node = e.Node;
      if (node == null)
        return;

      // Only nodes that carry user data are passed to EnterBranch.
      if (node.UserData != null)
        EnterBranch(node);
    }

    private void OnEventSelectionChanging(object sender, ListDocObserverEventArgs e)
    {
      if (e.Node == null)
        return;

      ContextBrowserDocumentBase.NodeData rootData = e.Node.UserData as ContextBrowserDocumentBase.NodeData;
      // Nodes without NodeData, such as custom nodes, never raise SelectionChanging and cannot be
      // vetoed here.
      if (rootData == null)
        return;

      ContextBrowserCancelEventArgs args = new ContextBrowserCancelEventArgs(rootData);
      args.Cancel = false;
      OnSelectionChanging(args);
      // Copies the handlers' veto back to the observer's args so the list view can refuse the
      // change.
      e.Cancel = args.Cancel;
    }

    private void OnEventSelectionChanged(object sender, ListDocObserverEventArgs e)
    {
      OnSelectionChanged(EventArgs.Empty);
    }
  }
}

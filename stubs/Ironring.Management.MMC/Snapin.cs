// Stand-in for the MMC host's managed snap-in library (Ironring.Management.MMC): the members the
// admin snap-in (138) calls, doing the console's part in memory. A host program (stubs/AdminConsole.Host)
// plays MMC: it creates the snap-in, expands and selects scope nodes and runs their menu items.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Ironring.Management.MMC
{
    public delegate void NodeNotificationHandler(object sender, NodeEventArgs args);
    public delegate void MenuCommandHandler(object sender, BaseNode arg);
    public delegate void OnBeforeSnapinClose();

    /// <summary>The help topics a snap-in hands the console (MMC's ISnapinHelp2).</summary>
    public interface ISnapinHelp2
    {
        int GetHelpTopic(out IntPtr chmFilePath);
        int GetLinkedTopics(out IntPtr chkFiles);
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(BaseNode node) { Node = node; }
        public BaseNode Node { get; private set; }
    }

    /// <summary>An image list whose Add answers the index of the added image.</summary>
    public class ImageList
    {
        private readonly List<Image> m_images = new List<Image>();

        public int Add(Image image)
        {
            m_images.Add(image);
            return m_images.Count - 1;
        }

        public int Add(Icon icon)
        {
            return Add(icon == null ? null : icon.ToBitmap());
        }

        public int Count { get { return m_images.Count; } }
        public Image this[int index] { get { return m_images[index]; } }
    }

    /// <summary>
    /// The snap-in: its root scope node, its tree images and the current scope node. Selecting a
    /// node deselects and hides the one before, and shows the new one (creating a form node's
    /// control on its first show).
    /// </summary>
    public class SnapinBase
    {
        private BaseNode m_rootNode;
        private readonly ImageList m_images = new ImageList();
        private int m_lastScopeItem;

        public event OnBeforeSnapinClose BeforeSnapinClose;

        public BaseNode RootNode
        {
            get
            {
                if (m_rootNode == null)
                    m_rootNode = new BaseNode(this);
                return m_rootNode;
            }
            set
            {
                m_rootNode = value;
                m_rootNode.AssignScopeItem();
            }
        }

        public ImageList Images { get { return m_images; } }
        public BaseNode CurrentScopeNode { get; private set; }
        /// <summary>The console's cursor while the snap-in works.</summary>
        public Cursor Cursor { get; set; }

        public void SelectScopeNode(BaseNode node)
        {
            BaseNode previous = CurrentScopeNode;
            if (previous != null && previous != node)
            {
                previous.Raise(previous.OnHideEvent);
                previous.Raise(previous.OnDeselectScopeEvent);
            }
            CurrentScopeNode = node;
            node.Raise(node.OnSelectScopeEvent);
            FormNode form = node as FormNode;
            if (form != null)
                form.CreateControl();
            node.Raise(node.OnShowEvent);
        }

        /// <summary>MMC's help viewer: the console here has none, so the topic is written out.</summary>
        public void ShowHelp(string topic)
        {
            Console.WriteLine("Help: " + topic);
        }

        /// <summary>The console closes the snap-in.</summary>
        public void Close()
        {
            if (BeforeSnapinClose != null)
                BeforeSnapinClose();
        }

        internal int NextScopeItem()
        {
            return ++m_lastScopeItem;
        }
    }

    /// <summary>
    /// A scope node. Children added before the node is in the console tree are inserted when it
    /// expands; HScopeItem is non-zero while the node is in the tree.
    /// </summary>
    public class BaseNode
    {
        private readonly List<BaseNode> m_children = new List<BaseNode>();
        private readonly List<MenuItem> m_topMenuItems = new List<MenuItem>();
        private readonly List<MenuItem> m_taskMenuItems = new List<MenuItem>();
        private readonly List<MenuItem> m_viewMenuItems = new List<MenuItem>();
        private bool m_expanded;

        public static ImageList DefaultResultPaneImages { get; set; }

        public NodeNotificationHandler OnSelectScopeEvent;
        public NodeNotificationHandler OnDeselectScopeEvent;
        public NodeNotificationHandler OnExpandEvent;
        public NodeNotificationHandler OnShowEvent;
        public NodeNotificationHandler OnHideEvent;
        public NodeNotificationHandler OnDblClickEvent;
        public NodeNotificationHandler OnContextHelpEvent;

        public BaseNode(SnapinBase snapin)
        {
            Snapin = snapin;
            DisplayName = string.Empty;
            ResultPaneImages = new ImageList();
        }

        public SnapinBase Snapin { get; private set; }
        public string DisplayName { get; set; }
        public object Tag { get; set; }
        public bool SortChildrenAlphabetically { get; set; }
        public int ClosedImageIndex { get; set; }
        public int OpenImageIndex { get; set; }
        public int SmallImageIndex { get; set; }
        public int LargeImageIndex { get; set; }
        public ImageList ResultPaneImages { get; private set; }
        public int HScopeItem { get; private set; }
        public BaseNode ParentNode { get; private set; }

        public List<BaseNode> Children
        {
            get
            {
                List<BaseNode> children = new List<BaseNode>(m_children);
                if (SortChildrenAlphabetically)
                    children.Sort((a, b) => string.Compare(a.DisplayName, b.DisplayName, StringComparison.CurrentCultureIgnoreCase));
                return children;
            }
        }

        public IEnumerable<BaseNode> ChildrenCollection { get { return Children; } }
        public IList<MenuItem> TopMenuItems { get { return m_topMenuItems; } }
        public IList<MenuItem> TaskMenuItems { get { return m_taskMenuItems; } }
        public IList<MenuItem> ViewMenuItems { get { return m_viewMenuItems; } }

        /// <summary>
        /// Adds the node to this node's children once; its parent in the console stays the node it was
        /// first added or inserted under.
        /// </summary>
        public void AddChild(BaseNode child)
        {
            if (m_children.Contains(child))
                return;
            if (child.ParentNode == null)
                child.ParentNode = this;
            m_children.Add(child);
            if (m_expanded && HScopeItem != 0)
                child.AssignScopeItem();
        }

        /// <summary>Inserts this node under the parent in the running console.</summary>
        public void Insert(BaseNode parent)
        {
            parent.AddChild(this);
        }

        /// <summary>Inserts this node under the parent and, when asked, selects it.</summary>
        public void Insert(BaseNode parent, bool select)
        {
            Insert(parent);
            if (select)
                Snapin.SelectScopeNode(this);
        }

        public void Remove(bool keepChildren)
        {
            if (ParentNode != null)
                ParentNode.m_children.Remove(this);
            ParentNode = null;
            ClearScopeItems();
        }

        public void RemoveChildren()
        {
            foreach (BaseNode child in m_children)
                child.ClearScopeItems();
            m_children.Clear();
        }

        /// <summary>The console expands the node: it asks for its children and shows them.</summary>
        public void Expand()
        {
            if (m_expanded)
                return;
            Raise(OnExpandEvent);
            m_expanded = true;
            if (HScopeItem != 0)
                foreach (BaseNode child in m_children)
                    child.AssignScopeItem();
        }

        public void AddTopMenuItem(MenuItem item)
        {
            m_topMenuItems.Add(item);
        }

        public void AddTaskMenuItem(MenuItem item)
        {
            m_taskMenuItems.Add(item);
        }

        public void AddViewMenuItem(MenuItem item)
        {
            m_viewMenuItems.Add(item);
        }

        /// <summary>The console's double click on the node in the result pane.</summary>
        public void DoubleClick()
        {
            Raise(OnDblClickEvent);
        }

        internal void Raise(NodeNotificationHandler handler)
        {
            if (handler != null)
                handler(this, new NodeEventArgs(this));
        }

        internal void AssignScopeItem()
        {
            if (HScopeItem == 0)
                HScopeItem = Snapin.NextScopeItem();
        }

        private void ClearScopeItems()
        {
            HScopeItem = 0;
            m_expanded = false;
            foreach (BaseNode child in m_children)
                child.ClearScopeItems();
        }
    }

    /// <summary>A scope node whose result pane is a Windows Forms control of ControlType.</summary>
    public class FormNode : BaseNode
    {
        public FormNode(SnapinBase snapin) : base(snapin) { }

        public FormNode(SnapinBase snapin, string displayName) : base(snapin)
        {
            DisplayName = displayName;
        }

        public Type ControlType { get; set; }
        public Control UserControl { get; private set; }

        /// <summary>Each show of the node gets a new view control, as a console creates the result view it shows.</summary>
        internal void CreateControl()
        {
            if (ControlType == null)
                return;
            if (UserControl != null)
                UserControl.Dispose();
            UserControl = (Control)Activator.CreateInstance(ControlType);
        }
    }

    /// <summary>A context menu item of a scope node.</summary>
    public class MenuItem
    {
        public event MenuCommandHandler Handler;
        /// <summary>Raised before the menu shows the item, so its state can be set.</summary>
        public event EventHandler Popup;

        public MenuItem()
        {
            Enabled = true;
            Visible = true;
            Name = string.Empty;
        }

        public MenuItem(string name, string statusBarText, MenuCommandHandler handler) : this()
        {
            Name = name;
            StatusBarText = statusBarText;
            if (handler != null)
                Handler += handler;
        }

        public static MenuItem CreateSeparator()
        {
            return new MenuItem { Separator = true };
        }

        public string Name { get; set; }
        public string StatusBarText { get; set; }
        public int CommandId { get; set; }
        public bool Enabled { get; set; }
        public bool Visible { get; set; }
        public bool Separator { get; set; }

        /// <summary>The console shows the item's menu (Popup), then runs the item for the node.</summary>
        public void PerformClick(BaseNode node)
        {
            if (Popup != null)
                Popup(this, EventArgs.Empty);
            if (Enabled && Handler != null)
                Handler(this, node);
        }
    }

    /// <summary>The snap-in's About information (MMC's ISnapinAbout).</summary>
    public class About
    {
        public string Description { get; set; }
        public string Provider { get; set; }
        public string Version { get; set; }
        public Icon MainIcon { get; private set; }
        public Icon SmallOpenIcon { get; private set; }
        public Icon SmallClosedIcon { get; private set; }
        public Icon LargeIcon { get; private set; }
        public void SetMainIcon(Icon icon) { MainIcon = icon; }
        public void SetSmallOpenIcon(Icon icon) { SmallOpenIcon = icon; }
        public void SetSmallClosedIcon(Icon icon) { SmallClosedIcon = icon; }
        public void SetLargeIcon(Icon icon) { LargeIcon = icon; }
    }

    /// <summary>Names the environment type of a snap-in class.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SnapinInAttribute : Attribute
    {
        public SnapinInAttribute(Type environmentType) { EnvironmentType = environmentType; }
        public Type EnvironmentType { get; private set; }
    }

    /// <summary>Names the snap-in an About class describes.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class AboutSnapinAttribute : Attribute
    {
        public AboutSnapinAttribute(Type snapinType) { SnapinType = snapinType; }
        public Type SnapinType { get; private set; }
    }

    /// <summary>Marks a method the console offers as a command.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class GuiCommandAttribute : Attribute { }
}

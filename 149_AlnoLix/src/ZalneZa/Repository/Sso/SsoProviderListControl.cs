using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Repository.SsoApi;
using QuaneRaControls;

namespace ZalneZa.Repository.Sso
{
    /// <summary>
    /// ISsoProviderListControl implementation
    /// </summary>
    internal class SsoProviderListControl : ISsoProviderListControl
    {
        #region Variables

        private ListDocBase _document;

        private ListViewBase _view;

        #endregion


        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public SsoProviderListControl(ISsoProviderListControlEvents events)
        {
            _document = new ListDocBase();
            _view = new ListViewBase();
            // The view shows this document, so nodes added to the document appear in the control.
            _view.UsedDocument = _document;

            // Without a listener no handlers are attached, so expansion, selection and double
            // clicks go unreported.
            if (events != null)
            {
                _view.BranchOpening += (sender, args) => events.NodeExpanding(args.Node.ID, args.Node.UserData, args.Node.ChildCount);
                _view.SelectionChanged += (sender, args) => events.NodeSelected(args.Node.ID, args.Node.UserData);
                _view.NodeDoubleClicked += (sender, args) => events.NodeDoubleClicked(args.Node.ID, args.Node.UserData);
            }
        }

        #endregion


        #region ISsoProviderListControl

        /// <summary>
        /// Vrací kontrol
        /// </summary>
        public System.Windows.Forms.Control Control { get { return _view; } }

        /// <summary>
        /// Nadpis kontrolu
        /// </summary>
        public string Caption
        {
            // While the caption is hidden, null is returned even if older caption text is still
            // stored.
            get { return _view.Caption ? _view.CaptionText : null; }
            set
            {
                // Null or empty text only hides the caption and leaves the previous CaptionText in
                // place.
                if (string.IsNullOrEmpty(value))
                {
                    _view.Caption = false;
                }
                else
                {
                    _view.Caption = true;
                    _view.CaptionText = value;
                }
            }
        }


        /// <summary>
        /// Režim výběru
        /// </summary>
        public System.Windows.Forms.SelectionMode SelectionMode
        {
            get { return _view.SelectionMode; }
            set { _view.SelectionMode = value; }
        }

        /// <summary>
        /// Jednoduchý režim (bez odsazení)
        /// </summary>
        public bool SimpleMode
        {
            set
            {
                _view.TreeLinesForRootItem = !value;
                // Simple mode uses a fixed initial indent of 3. Turning it off copies the current
                // Indent value.
                _view.InitialIndent = value ? 3 : _view.Indent;
            }
        }


        /// <summary>
        /// Rychlé vyhledávání
        /// </summary>
        public bool QuickSearch
        {
            get { return _view.QuickSearch.Enabled; }
            set
            {
                _view.QuickSearch.Enabled = value;
                // The search options are set only when it is enabled. Disabling leaves them as
                // they were.
                if (value)
                {
                    _view.QuickSearch.SubtreeOnly = true;
                    _view.QuickSearch.WrapAround = true;
                }
            }
        }


        /// <summary>
        /// Ikonky
        /// </summary>
        public System.Windows.Forms.ImageList Icons
        {
            get { return _view.IconImageList; }
            set { _view.IconImageList = value; }
        }


        /// <summary>
        /// Aktualizovat
        /// </summary>
        public bool Update
        {
            get { return _document.Update; }
            set { _document.Update = value; }
        }


        /// <summary>
        /// Seřazeno
        /// </summary>
        public bool Sorted
        {
            get { return _document.SortingOrder != SortOrder.None; }
            // True maps to ascending order. A descending order set elsewhere also reads back as
            // true.
            set { _document.SortingOrder = value ? SortOrder.Ascending : SortOrder.None; }
        }


        /// <summary>
        /// Počet uzlů (včetně potomků)
        /// </summary>
        public int NodeCount { get { return _document.Count; } }


        /// <summary>
        /// Přidá uzel
        /// </summary>
        /// <param name="idParent">ID rodičovského uzlu</param>
        /// <param name="name">Název uzlu</param>
        public int AddNode(int idParent, string name)
        {
            // A parent ID of -1 means the hidden root, so the node is added at the top level. For
            // an unknown ID nothing is added and -1 is returned, which callers must check before
            // using the result as a node ID.
            ITreeNode parent = idParent == -1 ? _document.RootNode : _document.GetNode(idParent);
            return parent != null ? parent.AddChild(name).ID : -1;
        }

        /// <summary>
        /// Přidá uzel
        /// </summary>
        /// <param name="idParent">ID rodičovského uzlu</param>
        /// <param name="name">Název uzlu</param>
        /// <param name="isParent">Je uzel rodič?</param>
        public int AddNode(int idParent, string name, bool isParent)
        {
            ITreeNode parent = idParent == -1 ? _document.RootNode : _document.GetNode(idParent);
            // The child level is always one more than its parent's, so top-level nodes get the
            // root's level plus one.
            return parent != null ? parent.AddChild(name, isParent, parent.Level + 1).ID : -1;
        }

        /// <summary>
        /// Přidá uzel
        /// </summary>
        /// <param name="idParent">ID rodičovského uzlu</param>
        /// <param name="name">Název uzlu</param>
        /// <param name="userData">Aplikační data</param>
        public int AddNode(int idParent, string name, object userData)
        {
            ITreeNode parent = idParent == -1 ? _document.RootNode : _document.GetNode(idParent);
            return parent != null ? parent.AddChild(name, false, parent.Level + 1, userData).ID : -1;
        }

        /// <summary>
        /// Přidá uzel
        /// </summary>
        /// <param name="idParent">ID rodičovského uzlu</param>
        /// <param name="name">Název uzlu</param>
        /// <param name="isParent">Je uzel rodič?</param>
        /// <param name="userData">Aplikační data</param>
        public int AddNode(int idParent, string name, bool isParent, object userData)
        {
            ITreeNode parent = idParent == -1 ? _document.RootNode : _document.GetNode(idParent);
            return parent != null ? parent.AddChild(name, isParent, parent.Level + 1, userData).ID : -1;
        }

        /// <summary>
        /// Přidá uzel
        /// </summary>
        /// <param name="idParent">ID rodičovského uzlu</param>
        /// <param name="name">Název uzlu</param>
        /// <param name="isParent">Je uzel rodič?</param>
        /// <param name="userData">Aplikační data</param>
        /// <param name="tooltip">Nápověda uzlu</param>
        /// <param name="icon">Index ikony uzlu</param>
        public int AddNode(int idParent, string name, bool isParent, string tooltip, int icon, object userData)
        {
            ITreeNode parent = idParent == -1 ? _document.RootNode : _document.GetNode(idParent);
            if (parent != null)
            {
                // The variable that held the parent now holds the new child, so the tooltip, icons
                // and returned ID all belong to the added node.
                parent = parent.AddChild(name, isParent, parent.Level + 1, userData);
                parent.ToolTip = tooltip;
                // One index goes into all four icon slots, so the node looks the same whether it
                // is closed, opened or highlighted.
                parent.StandardIcon = parent.OpenedIcon = parent.HighlightIcon = parent.OpenedHighlightIcon = icon;
                return parent.ID;
            }

            return -1;
        }


        /// <summary>
        /// Odstraní uzel
        /// </summary>
        /// <param name="id">ID uzlu</param>
        public void RemoveNode(int id)
        {
            _document.RemoveNode(id, true);
        }

        /// <summary>
        /// Odstraní uzel
        /// </summary>
        /// <param name="userData">Aplikační data</param>
        public void RemoveNode(object userData)
        {
            if (userData == null)
            {
                return;
            }

            // This is a linear search through every descendant, compared with Equals on the given
            // object. Only the first match is removed, so with duplicate user data the later nodes
            // stay.
            ITreeNode node = _document.RootNode.GetChilds(true).Cast<ITreeNode>().FirstOrDefault(n => userData.Equals(n.UserData));
            if (node != null)
            {
                _document.RemoveNode(node.ID, true);
            }
        }


        /// <summary>
        /// Odstraní všechny uzly
        /// </summary>
        public void RemoveAll()
        {
            _document.RemoveAll();
        }


        /// <summary>
        /// Seznam uzlů
        /// </summary>
        public IEnumerable<object> Nodes
        {
            // The sequence is lazy and walks the tree again on each enumeration. Adding or
            // removing nodes while enumerating it is not supported.
            get { return _document.RootNode.GetChilds(true).Cast<ITreeNode>().Select(n => n.UserData); }
        }

        /// <summary>
        /// Seznam vybraných uzlů
        /// </summary>
        public IEnumerable<object> Selection
        {
            // The result is also lazy, so it reflects the selection at the time it is enumerated,
            // not when the property was read.
            get { return _document.GetSelection().Cast<ITreeNode>().Select(n => n.UserData); }
        }

        /// <summary>
        /// Vybere první uzel
        /// </summary>
        public bool SelectFirst()
        {
            // Count includes descendants, so a non-zero count means the root has at least one
            // child to index below.
            if (_document.Count == 0)
            {
                return false;
            }

            // Index 0 is the first top-level node in the current order, which depends on the
            // Sorted setting.
            return _document.SelectNode(_document.RootNode[0].ID, true, 0) != null;
        }

        /// <summary>
        /// Vybere uzel
        /// </summary>
        /// <param name="id">ID načítacího uzlu</param>
        /// <returns>True když došlo k výběru</returns>
        public bool Select(int id)
        {
            // Returns true only when SelectNode gives back a node. An unknown ID yields false.
            return _document.SelectNode(id, true, 0) != null;
        }

        /// <summary>
        /// Vrací zda seznam obsahuje uzel
        /// </summary>
        /// <param name="userData">Aplikační data</param>
        public bool Contains(object userData)
        {
            // A null argument never matches, even when nodes hold null user data.
            if (userData == null)
            {
                return false;
            }

            ITreeNode node = _document.RootNode.GetChilds(true).Cast<ITreeNode>().FirstOrDefault(n => userData.Equals(n.UserData));
            return node != null;
        }

        #endregion
    }
}

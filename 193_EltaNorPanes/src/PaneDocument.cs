/*
 * Keeps the parent pane and the current application connection for a tree document, and wraps
 * login and logout around that connection. Connect shows a login form only when no connection is
 * held, and stores what the form returns. Disconnect asks the connection to log out and clears it
 * only if that succeeds. IsConnected just checks the stored connection, which the store node's
 * login and logout handlers also set directly. ApplicationContext is read through the parent pane,
 * which subclasses can swap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using QuateTo.Controls;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.DatabaseObjectModel.Olap;
using EltaNor.Forms;
using EltaNor.Forms.Settings;
using EltaNor.Panes.AdHocPane;
using EltaNor.Panes.DatabasePane;
using EltaNor.Panes.DatabasePane.Plain;
using EltaNor.Panes.Events;
using EltaNor.Panes.Resources;
using EltaNor.ViewExecutor.ViewObjectModel;


namespace EltaNor.Panes
{
    public abstract class PaneDocument : ListDocTree
    {
        #region Fields

        private Pane _parentPane;
        private IApplicationConnection _connection;

        #endregion

        #region Properties

        internal Pane ParentPane
        {
            get { return _parentPane; }
        }

        public IApplicationContext ApplicationContext
        {
            get
            {
                if (_parentPane == null)
                {
                    // A document built with, or switched to, a null parent pane has no context, so
                    // this throws instead of returning null.
                    throw new InvalidOperationException();
                }

                return _parentPane.ApplicationContext;
            }
        }

        public IApplicationConnection ApplicationConnection
        {
            get
            {
                return _connection;
            }

            set
            {
                // No logout happens here. Assigning null just forgets the connection, unlike
                // Disconnect.
                _connection = value;
            }
        }

        public bool IsConnected
        {
            get { return (_connection != null); }
        }

        #endregion

        #region Constructors

        public PaneDocument(Pane parentPane)
            : base(DocDataMode.Events, 0)
        {
            _parentPane = parentPane;
        }

        protected PaneDocument(Pane parentPane, DocDataMode mode, int columnCount)
            : base(mode, columnCount)
        {
            _parentPane = parentPane;
        }

        #endregion

        #region Public Methods

        protected void SwitchParentPane(Pane parentPane)
        {
            _parentPane = parentPane;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                //
                // Make sure that the items are disposed of if they are added to more
                // than one pane
                //
                foreach (ITreeNode treeNode in RootNode.GetChilds(true))
                {
                    // Nodes whose provider is any other type are skipped.
                    if (treeNode.Provider is PaneObjectBase)
                    {
                        (treeNode.Provider as PaneObjectBase).HandsOfNodeEvents();
                    }
                }
            }
        }

        /// <summary>
        /// Method used to call the dialog box that alters the current pane's 
        /// options, overridden by derived panes.
        /// </summary>
        public virtual void SetPaneOptions()
        {
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Iterates lazily. A node whose UserData is a T is yielded and its own children are not
        /// searched; other nodes are searched recursively. For A (a T) holding B (a T), only A is
        /// returned.
        /// </summary>
        protected static IEnumerable<ITreeNode> GetNodes<T>(INode parent)
        {
            INodeCollection nodes = parent.GetChilds(false);

            foreach (ITreeNode node in nodes)
            {
                if (node.UserData is T)
                {
                    yield return node;
                }
                else
                {
                    if (node.HasChildren)
                    {
                        foreach (ITreeNode children in GetNodes<T>(node))
                        {
                            yield return children;
                        }
                    }
                }
            }
        }

        #endregion

        #region Connect/Disconnect

        public bool Connect(bool expandLoginOptions)
        {
            if (_connection != null)
            {
                // An existing connection is kept and no form is shown, so false here means nothing
                // changed.
                return false;
            }

            using (var form = new ReportingLoginForm(_parentPane.ApplicationContext))
            {
                // The flag is passed inverted and then as is, so Connect(false) calls Login(true,
                // false). A null result leaves _connection null, and Connect returns false.
                _connection = form.Login(!expandLoginOptions, expandLoginOptions);
                if (_connection != null)
                {
                    return true;
                }
            }

            return false;
        }

        public bool Disconnect()
        {
            if (_connection == null)
            {
                return false;
            }

            // If Logout returns false, the connection stays stored and IsConnected remains true.
            if (!_connection.Logout())
            {
                return false;
            }

            _connection = null;
            return true;
        }
        #endregion
    }
}

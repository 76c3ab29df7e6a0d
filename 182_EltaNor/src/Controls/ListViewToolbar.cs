using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;

using QuaneRaControls;
using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;

namespace EltaNor.Controls
{
    /// <summary>
    /// Attempts to consolidate the thousand nearly-identical implementations
    /// of toolbars that they come built with. 
    /// </summary>
    /// <typeparam name="T">type of the button enum that the toolbar keeps order</typeparam>
    public class ListViewToolbar<T> : IListViewToolbar where T : struct
    {
        /// <summary>
        /// The handler receives each routed command as a T, and its result is returned from
        /// OnCommand.
        /// </summary>
        public ListViewToolbar(Func<T, bool> handler)
        {
            Builder = new ToolbarBuilder();
            _buttons = Builder.CreateContainer();
            _commandHandler = handler;
        }

        public ToolbarBuilder Builder { get; private set; }

        /// <summary>
        /// The button with this tag must exist. GetButton returns null otherwise and setting the
        /// property throws.
        /// </summary>
        public void EnableButton(T id, bool enable)
        {
            GetButton(id).Enabled = enable;
        }

        public void CheckButton(T id, bool check)
        {
            GetButton(id).Checked = check;
        }

        public void ShowButton(T id, bool show)
        {
            GetButton(id).Visible = show;
        }

        /// <summary>
        /// ListViewCommands values are matched by their int value against the same Tag values as T,
        /// so both enums share one range of tag numbers.
        /// </summary>
        public void EnableButton(ListViewCommands id, bool enable)
        {
            GetButton(id).Enabled = enable;
        }

        public void CheckButton(ListViewCommands id, bool check)
        {
            GetButton(id).Checked = check;
        }

        public void ShowButton(ListViewCommands id, bool show)
        {
            GetButton(id).Visible = show;
        }

        /// <summary>
        /// Returns null rather than an empty enumerator when there is no container.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            if(_buttons == null)
            {
                return null;
            }
            return _buttons.GetEnumerator();
        }

        /// <summary>
        /// command routing
        /// </summary>
        /// <param name="itemCmd"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        public bool OnCommand(int itemCmd, int position)
        {
            // Negative command IDs are not routed and report false.
            if(itemCmd < 0)
            {
                return false;
            }
            // Enum.Parse accepts any number, even one not defined in T. For example 42 becomes
            // (T)42. A T that is not an enum throws ArgumentException.
            return _commandHandler((T)Enum.Parse(typeof(T), itemCmd.ToString()));
        }

        #region Dummy Implementations
        // shallow implementations demanded by the toolbar interface

        /// <summary>
        /// This property is required by the <see cref="QuaneRaControls.IListViewToolbar"/> inteface
        /// </summary>
        public ControlPart ControlPart
        {
            set {}
        }

        /// <summary>
        /// This property is required by the <see cref="QuaneRaControls.IListViewToolbar"/> inteface
        /// </summary>
        public ITreeNodeCollection Nodes
        {
            set{}
        }

        /// <summary>
        /// This property is required by the <see cref="QuaneRaControls.IListViewToolbar"/> inteface
        /// </summary>
        public int ColumnID
        {
            set {}
        }

        /// <summary>
        /// This property is required by the <see cref="QuaneRaControls.IListViewToolbar"/> inteface
        /// </summary>
        public bool RouteCommand
        {
            // Always false.
            get {return false;}
        }

        #endregion

        private System.Collections.Generic.List<ToolStripItem> _buttons;

        // a delegate to contain the implementation of how to handle a command when it comes
        private Func<T, bool> _commandHandler; 

        // usage of Linq FirstOrDefault over the buttons list by default
        private ToolStripButton GetButton(object id)
        {
            // Each Tag must be a boxed int, or an enum with int underlying type, or the unboxing
            // throws. When tags repeat, the first button wins.
            return _buttons
                .OfType<ToolStripButton>()
                .FirstOrDefault(button => (int)button.Tag == (int)id);
        }
    }
}

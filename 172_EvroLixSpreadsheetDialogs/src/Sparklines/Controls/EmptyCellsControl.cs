using System;
using System.Windows.Forms;
using EvroLix.SpreadsheetDialogs.Common;
using EvroLix.SpreadsheetDialogs.Sparklines.Model;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Controls
{
    /// <summary>
    /// Empty cell control is a dialog containing options on how to display empty cells.
    /// </summary>
    public partial class EmptyCellsControl : DropDownControl
    {
        /// <summary>
        /// Initializes a new instance of <see cref="EmptyCellsControl"/>.
        /// </summary>
        public EmptyCellsControl()
        {
            // Handlers are attached after InitializeComponent so the designer's initial check of
            // the Gap button raises no event.
            InitializeComponent();
            // The radio buttons share one container, so switching options fires CheckedChanged
            // twice: once for the button being cleared and once for the one being checked.
            // Subscribers therefore see two events per change.
            radioButtonGap.CheckedChanged += OnDisplayEmptyCellsChanged;
            radioButtonSpan.CheckedChanged += OnDisplayEmptyCellsChanged;
            radioButtonZero.CheckedChanged += OnDisplayEmptyCellsChanged;
            checkBoxDisplayHidden.CheckedChanged += OnDisplayHiddenChanged;
        }

        /// <summary>
        /// Gets or sets the empty cell saving directive.
        /// </summary>
        /// <value>
        /// An option representing the selection on how the spark line should display the empty cells.
        /// </value>
        public DisplayEmptyCellsAs DisplayEmptyCellsAs
        {
            get
            {
                if (radioButtonGap.Checked)
                    return DisplayEmptyCellsAs.Gap;
                if (radioButtonSpan.Checked)
                    return DisplayEmptyCellsAs.Span;
                if (radioButtonZero.Checked)
                    return DisplayEmptyCellsAs.Zero;
                
                // Default value is gap
                return DisplayEmptyCellsAs.Gap;
            }
            set
            {
                // A value outside the three known options leaves the current selection unchanged.
                // Setting the value already selected raises no event, while any other value raises
                // DisplayEmptyCellsChanged as if the user had clicked.
                switch (value)
                {
                    case DisplayEmptyCellsAs.Gap:
                        radioButtonGap.Checked = true;
                        break;
                    case DisplayEmptyCellsAs.Span:
                        radioButtonSpan.Checked = true;
                        break;
                    case DisplayEmptyCellsAs.Zero:
                        radioButtonZero.Checked = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether to display data in hidden rows and columns.
        /// </summary>
        /// <value>
        /// A <see cref="Boolean"/> value specifying whether to display data in hidden rows and columns.
        /// <value>true</value> for displaying them as well, otherwise <value>false</value>.
        /// </value>
        public bool DisplayHidden
        {
            get { return checkBoxDisplayHidden.Checked; }
            // DisplayHiddenChanged is raised only when the value actually differs.
            set { checkBoxDisplayHidden.Checked = value; }
        }

        /// <summary>
        /// Gets or sets whether the empty cell display option "Span" is enabled.
        /// </summary>
        /// <value>
        /// <value>true</value> if the radioButton for "span" is enabled, otherwise
        /// <value>false</value>.
        /// </value>
        public bool SpanEnabled
        {
            get { return radioButtonSpan.Enabled; }
            // Disabling does not clear the check, so a Span selection made earlier is still
            // returned by DisplayEmptyCellsAs.
            set { radioButtonSpan.Enabled = value; }
        }


        /// <summary>
        /// Occurs when one of the empty cells display options changes.
        /// </summary>
        /// <remarks>This event is raised when one of the radio buttons generates the CheckedChanged event.</remarks>
        public event EventHandler<EventArgs> DisplayEmptyCellsChanged;

        /// <summary>
        /// Occurs when hidden rows and columns are set to display or to hide.
        /// </summary>
        public event EventHandler<EventArgs> DisplayHiddenChanged;

        /// <summary>
        /// Raises the <see cref="DisplayEmptyCellsChanged"/> event.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected virtual void OnDisplayEmptyCellsChanged(object sender, EventArgs e)
        {
            // The local copy keeps a handler removed after the null check from being invoked as
            // null.
            EventHandler<EventArgs> handler = DisplayEmptyCellsChanged;
            if (handler != null)
            {
                // The sender is the child control that changed, not this panel.
                handler(sender, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="DisplayHiddenChanged"/> event.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected virtual void OnDisplayHiddenChanged(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = DisplayHiddenChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
    }
}

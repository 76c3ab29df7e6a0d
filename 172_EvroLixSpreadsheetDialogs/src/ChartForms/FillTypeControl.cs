/*
 * Lets the user pick one chart fill kind from six radio buttons in a group box and reports it as
 * an InteriorDefinitionType. A user click runs the matching CheckedChanged handler, which records
 * the kind in defType and raises Changed with a FillTypeEventArgs carrying it. Setting Type goes
 * the other way: it unhooks the handlers, stores the value, checks the matching button and rehooks
 * them. That way a change made in code updates the buttons without raising Changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;

namespace EvroLix.SpreadsheetDialogs.ChartForms
{
    public partial class FillTypeControl : UserControl
    {
        /// <summary>
        /// Raised only from the radio-button handlers, with this control as sender and a
        /// FillTypeEventArgs holding the new kind; setting Type does not raise it.
        /// </summary>
        public event ChangedEventHandler Changed;

        /// <summary>
        /// Current fill kind, written both by the Type setter and by whichever handler sees its
        /// button become checked.
        /// </summary>
        public InteriorDefinitionType defType;

        public FillTypeControl()
        {
            InitializeComponent();
        }

        public InteriorDefinitionType Type
        {
            get
            {
                return this.defType;
            }
            set
            {
                // Unhooking first matters: checking a button unchecks its sibling in the group
                // box, and with the handlers attached the newly checked one would raise Changed.
                this.DetachEvents();
                this.defType = value;
                // A value with no matching case leaves the current button checked while defType
                // still takes the new value.
                this.CheckOutRadioButton(value);
                this.AttachEvents();
            }
        }

        /// <summary>
        /// Must remove exactly the handlers AttachEvents adds, or the next AttachEvents would leave
        /// one subscribed twice and Changed would be raised twice per click.
        /// </summary>
        private void DetachEvents()
        {
            this.rbFillImage.CheckedChanged -= new System.EventHandler(this.rbFillImage_CheckedChanged);
            this.rbFillPattern.CheckedChanged -= new System.EventHandler(this.rbFillPatern_CheckedChanged);
            this.rbFillGradient.CheckedChanged -= new System.EventHandler(this.rbFillGradient_CheckedChanged);
            this.rbFillNo.CheckedChanged -= new System.EventHandler(this.rbFillNo_CheckedChanged);
            this.rbFillSolid.CheckedChanged -= new System.EventHandler(this.rbFillSolid_CheckedChanged);
            this.rbFillAutomatic.CheckedChanged -= new System.EventHandler(this.rbFillAutomatic_CheckedChanged);
        }

        private void AttachEvents()
        {
            this.rbFillImage.CheckedChanged += new System.EventHandler(this.rbFillImage_CheckedChanged);
            this.rbFillPattern.CheckedChanged += new System.EventHandler(this.rbFillPatern_CheckedChanged);
            this.rbFillGradient.CheckedChanged += new System.EventHandler(this.rbFillGradient_CheckedChanged);
            this.rbFillNo.CheckedChanged += new System.EventHandler(this.rbFillNo_CheckedChanged);
            this.rbFillSolid.CheckedChanged += new System.EventHandler(this.rbFillSolid_CheckedChanged);
            this.rbFillAutomatic.CheckedChanged += new System.EventHandler(this.rbFillAutomatic_CheckedChanged);
        }

        /// <summary>
        /// Checking one button clears the previously checked one, because all six share the same
        /// group box.
        /// </summary>
        private void CheckOutRadioButton(InteriorDefinitionType type)
        {
            switch (type)
            {
                case InteriorDefinitionType.Automatic:
                    this.rbFillAutomatic.Checked = true;
                    break;
                case InteriorDefinitionType.Solid:
                    this.rbFillSolid.Checked = true;
                    break;
                case InteriorDefinitionType.None:
                    this.rbFillNo.Checked = true;
                    break;
                case InteriorDefinitionType.Gradient:
                    this.rbFillGradient.Checked = true;
                    break;
                case InteriorDefinitionType.Pattern:
                    this.rbFillPattern.Checked = true;
                    break;
                case InteriorDefinitionType.Image:
                    this.rbFillImage.Checked = true;
                    break;
            }
        }

        private void rbFillAutomatic_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged also fires on the button being unchecked, so this test lets only the
            // newly selected button update defType and raise Changed; one click raises Changed
            // once.
            if (this.rbFillAutomatic.Checked)
            {
                this.defType = InteriorDefinitionType.Automatic;
                // The null test skips the raise when nothing has subscribed.
                if (Changed != null)
                    Changed(this, new FillTypeEventArgs(InteriorDefinitionType.Automatic));
            }
        }

        private void rbFillSolid_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbFillSolid.Checked)
            {
                this.defType = InteriorDefinitionType.Solid;
                if (Changed != null)
                    Changed(this, new FillTypeEventArgs(InteriorDefinitionType.Solid));
            }
        }

        private void rbFillNo_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbFillNo.Checked)
            {
                this.defType = InteriorDefinitionType.None;
                if (Changed != null)
                    Changed(this, new FillTypeEventArgs(InteriorDefinitionType.None));
            }
        }

        private void rbFillGradient_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbFillGradient.Checked)
            {
                this.defType = InteriorDefinitionType.Gradient;
                if (Changed != null)
                    Changed(this, new FillTypeEventArgs(InteriorDefinitionType.Gradient));
            }
        }

        private void rbFillPatern_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbFillPattern.Checked)
            {
                this.defType = InteriorDefinitionType.Pattern;
                if (Changed != null)
                    Changed(this, new FillTypeEventArgs(InteriorDefinitionType.Pattern));
            }
        }

        private void rbFillImage_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbFillImage.Checked)
            {
                this.defType = InteriorDefinitionType.Image;
                if (Changed != null)
                    Changed(this, new FillTypeEventArgs(InteriorDefinitionType.Image));
            }
        }
    }

    /// <summary>
    /// Immutable carrier of the chosen fill kind, handed to Changed subscribers.
    /// </summary>
    public class FillTypeEventArgs : EventArgs
    {
        private readonly InteriorDefinitionType type;
        public FillTypeEventArgs(InteriorDefinitionType type)
        {
            this.type = type;
        }

        public InteriorDefinitionType Type
        {
            get { return this.type; }
        }

    }
}

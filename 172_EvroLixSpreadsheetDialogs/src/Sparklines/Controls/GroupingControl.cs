/*
 * Drop-down panel whose four radio buttons pick how sparklines are grouped: horizontally,
 * vertically, both ways, or not at all. The direction lives in a single field. The property setter
 * moves the matching button, and the button click handlers update the field. Both paths raise
 * GroupingDirectionChanged only when the value actually changes. Pressing Up or Down turns
 * CanAutoHide off until it is set again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EvroLix.SpreadsheetDialogs.Common;
using EvroLix.SpreadsheetDialogs.Sparklines.Model;
using EltaNor.Controls;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Controls
{
    public class GroupingControl : DropDownControl
    {
        /// <summary>
        /// Win32 key-down message number, checked in ProcessKeyPreview.
        /// </summary>
        private const int WM_KEYDOWN = 0x100;
        
        private GroupingDirection _direction;
        public event EventHandler<EventArgs> GroupingDirectionChanged;
        /// <summary>
        /// Backs CanAutoHide; it is cleared by Up or Down key presses and restored only through the
        /// setter.
        /// </summary>
        private bool _canHide = true;
        private IContainer components;
        private RadioButton radioButtonHorizontal;
        private RadioButton radioButtonVertical;
        private RadioButton radioButtonBidirectional;
        private RadioButton radioButtonUngroup;
        private Label labelGroupAll;
        private Label labelGroupHorizontally;
        private Label labelGroupVertically;
        private Label labelUngroup;
        public GroupingControl()
        {
            InitializeComponent();

            // Each button shows an image from the shared image manager, and ActiveImage returns
            // the one for the current direction.
            radioButtonHorizontal.Image = ImageManager.Singleton.GetImage(EltaNor.Common.Images.Group);
            radioButtonVertical.Image = ImageManager.Singleton.GetImage(EltaNor.Common.Images.SparklineGroupVertical);
            radioButtonBidirectional.Image = ImageManager.Singleton.GetImage(EltaNor.Common.Images.SparklineGroupBoth);
            radioButtonUngroup.Image = ImageManager.Singleton.GetImage(EltaNor.Common.Images.Ungroup);

            // Click drives the field rather than CheckedChanged, so the setter's own Checked
            // assignments do not re-enter these handlers and the event is raised once.
            radioButtonHorizontal.Click += radioButtonHorizontal_Click;
            radioButtonVertical.Click += radioButtonVertical_Click;
            radioButtonBidirectional.Click += radioButtonBidirectional_Click;
            radioButtonUngroup.Click += radioButtonUngroup_Click;
        }

        /// <summary>
        /// Gets or sets the grouping direction.
        /// </summary>
        public GroupingDirection GroupingDirection
        {
            get 
            {
                return _direction;
            }
            set 
            {
                // Assigning the value already held does nothing, including the field's initial
                // default value, so in that case no button gets checked and no event is raised.
                if (_direction != value)
                {
                    _direction = value;
                    // The buttons share one container and are mutually exclusive, so checking one
                    // clears the previous choice.
                    switch (_direction)
                    {
                        case GroupingDirection.Horizontal:
                            radioButtonHorizontal.Checked = true;
                            break;
                        case GroupingDirection.Vertical:
                            radioButtonVertical.Checked = true;
                            break;
                        case GroupingDirection.Bidirectional:
                            radioButtonBidirectional.Checked = true;
                            break;
                        case GroupingDirection.None:
                            radioButtonUngroup.Checked = true;
                            break;
                    }
                    OnGroupingDirectionChanged();
                }
            }
        }

        void radioButtonBidirectional_Click(object sender, EventArgs e)
        {
            // The clicked button has already checked itself, so only the field and the event need
            // updating; clicking the current choice again raises nothing.
            if (_direction != GroupingDirection.Bidirectional)
            {
                _direction = GroupingDirection.Bidirectional;
                OnGroupingDirectionChanged();
            }
        }

        void radioButtonVertical_Click(object sender, EventArgs e)
        {
            if (_direction != GroupingDirection.Vertical)
            {
                _direction = GroupingDirection.Vertical;
                OnGroupingDirectionChanged();
            }
        }

        void radioButtonHorizontal_Click(object sender, EventArgs e)
        {
            if (_direction != GroupingDirection.Horizontal)
            {
                _direction = GroupingDirection.Horizontal;
                OnGroupingDirectionChanged(); 
            }
        }

        void radioButtonUngroup_Click(object sender, EventArgs e)
        {
            if (_direction != GroupingDirection.None)
            {
                _direction = GroupingDirection.None;
                OnGroupingDirectionChanged();
            }
        }

        /// <summary>
        /// Gets current image of the selected grouping direction.
        /// </summary>
        public Image ActiveImage
        {
            get
            {
                return ActiveButton.Image;
            }
        }

        protected RadioButton ActiveButton
        {
            get
            {
                // Returns null for any direction outside the four listed cases.
                switch (_direction)
                {
                    case GroupingDirection.Horizontal: return radioButtonHorizontal;
                    case GroupingDirection.Vertical: return radioButtonVertical;
                    case GroupingDirection.Bidirectional: return radioButtonBidirectional;
                    case GroupingDirection.None: return radioButtonUngroup;
                    default:
                        return null;
                }
            }
        }
        protected virtual void OnGroupingDirectionChanged()
        {
            // Raised after the field holds the new value, so subscribers can read
            // GroupingDirection or ActiveImage.
            if (GroupingDirectionChanged != null)
                GroupingDirectionChanged(this, EventArgs.Empty);
        }
        public override bool CanDeactivate
        {
            get
            {
                return true;
            }
        }
        public override bool CanAutoHide
        {
            get
            {
                return _canHide;
            }
            set
            {
                _canHide = value;
            }
        }
        public override bool HideBySpace
        {
            get
            {
                return true;
            }
        }

        protected override bool ProcessKeyPreview(ref Message m)
        {
            if (m.Msg == WM_KEYDOWN)
            {
                // Masks WParam to its low 16 bits to get the virtual key code; casting through
                // long reads the pointer-sized value in both 32- and 64-bit processes.
                Keys keyData = (Keys)(((int)((long)m.WParam)) & 0xFFFF); 
                // Up or Down turns auto-hide off until CanAutoHide is set again, and the message
                // is still passed on to the base class.
                if (keyData == Keys.Up || keyData == Keys.Down)
                    _canHide = false;
            }
            return base.ProcessKeyPreview(ref m);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupingControl));
            this.radioButtonHorizontal = new System.Windows.Forms.RadioButton();
            this.radioButtonVertical = new System.Windows.Forms.RadioButton();
            this.radioButtonBidirectional = new System.Windows.Forms.RadioButton();
            this.radioButtonUngroup = new System.Windows.Forms.RadioButton();
            this.labelGroupAll = new System.Windows.Forms.Label();
            this.labelGroupHorizontally = new System.Windows.Forms.Label();
            this.labelGroupVertically = new System.Windows.Forms.Label();
            this.labelUngroup = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // radioButtonHorizontal
            // 
            resources.ApplyResources(this.radioButtonHorizontal, "radioButtonHorizontal");
            this.radioButtonHorizontal.Name = "radioButtonHorizontal";
            this.radioButtonHorizontal.TabStop = true;
            this.radioButtonHorizontal.UseVisualStyleBackColor = true;
            // 
            // radioButtonVertical
            // 
            resources.ApplyResources(this.radioButtonVertical, "radioButtonVertical");
            this.radioButtonVertical.Name = "radioButtonVertical";
            this.radioButtonVertical.TabStop = true;
            this.radioButtonVertical.UseVisualStyleBackColor = true;
            // 
            // radioButtonBidirectional
            // 
            resources.ApplyResources(this.radioButtonBidirectional, "radioButtonBidirectional");
            this.radioButtonBidirectional.Name = "radioButtonBidirectional";
            this.radioButtonBidirectional.TabStop = true;
            this.radioButtonBidirectional.UseVisualStyleBackColor = true;
            // 
            // radioButtonUngroup
            // 
            resources.ApplyResources(this.radioButtonUngroup, "radioButtonUngroup");
            this.radioButtonUngroup.Name = "radioButtonUngroup";
            this.radioButtonUngroup.TabStop = true;
            this.radioButtonUngroup.UseVisualStyleBackColor = true;
            // 
            // labelGroupAll
            // 
            resources.ApplyResources(this.labelGroupAll, "labelGroupAll");
            this.labelGroupAll.Name = "labelGroupAll";
            // 
            // labelGroupHorizontally
            // 
            resources.ApplyResources(this.labelGroupHorizontally, "labelGroupHorizontally");
            this.labelGroupHorizontally.Name = "labelGroupHorizontally";
            // 
            // labelGroupVertically
            // 
            resources.ApplyResources(this.labelGroupVertically, "labelGroupVertically");
            this.labelGroupVertically.Name = "labelGroupVertically";
            // 
            // labelUngroup
            // 
            resources.ApplyResources(this.labelUngroup, "labelUngroup");
            this.labelUngroup.Name = "labelUngroup";
            // 
            // GroupingControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.labelUngroup);
            this.Controls.Add(this.labelGroupVertically);
            this.Controls.Add(this.labelGroupHorizontally);
            this.Controls.Add(this.labelGroupAll);
            this.Controls.Add(this.radioButtonUngroup);
            this.Controls.Add(this.radioButtonBidirectional);
            this.Controls.Add(this.radioButtonVertical);
            this.Controls.Add(this.radioButtonHorizontal);
            this.Name = "GroupingControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}

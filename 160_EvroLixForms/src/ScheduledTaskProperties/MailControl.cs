/*
 * Shows five labelled text boxes, one per row of a two-column table, and exposes their text as the
 * To, Cc, Bcc, Subject and Message properties. The boxes are kept in an array indexed by the
 * FieldTypes value, so the enum order sets both the table row and the array slot. Any edit in any
 * box raises Changed.
 */
using System;
using System.Windows.Forms;

namespace EvroLix.Forms.ScheduledTaskProperties
{
    /// <summary>
    /// The fields of an e-mail: addresses, subject and message.
    /// </summary>
    internal class MailControl : UserControl
    {
        /// <summary>
        /// The values 0 to 4 index _fields, pick the table row, and are repeated as fixed numbers
        /// in the properties below.
        /// </summary>
        public enum FieldTypes
        {
            To,
            Cc,
            Bcc,
            Subject,
            Message
        }

        private readonly TextBox[] _fields = new TextBox[5];

        public event EventHandler Changed;

        public MailControl()
        {
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 5 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            // Enum.GetValues returns the values in ascending order, so the rows fill top to bottom
            // from To to Message.
            foreach (FieldTypes type in Enum.GetValues(typeof(FieldTypes)))
            {
                TextBox box = new TextBox { Dock = DockStyle.Fill, Name = "text" + type };
                if (type == FieldTypes.Message)
                {
                    box.Multiline = true;
                    box.Height = 80;
                    box.ScrollBars = ScrollBars.Vertical;
                }
                // Setting a property such as To also fires TextChanged, so code that fills the
                // fields raises Changed just as typing does.
                box.TextChanged += (s, e) => { if (Changed != null) Changed(this, EventArgs.Empty); };
                _fields[(int)type] = box;
                table.Controls.Add(new Label { Text = type + ":", AutoSize = true, Anchor = AnchorStyles.Left }, 0, (int)type);
                table.Controls.Add(box, 1, (int)type);
            }
            Controls.Add(table);
        }

        /// <summary>
        /// Slots 0 to 4 must match FieldTypes.To through Message; reordering the enum without
        /// changing these would read and write the wrong boxes.
        /// </summary>
        public string To { get { return _fields[0].Text; } set { _fields[0].Text = value; } }
        public string Cc { get { return _fields[1].Text; } set { _fields[1].Text = value; } }
        public string Bcc { get { return _fields[2].Text; } set { _fields[2].Text = value; } }
        public string Subject { get { return _fields[3].Text; } set { _fields[3].Text = value; } }
        public string Message { get { return _fields[4].Text; } set { _fields[4].Text = value; } }

        /// <summary>
        /// An enum value outside 0 to 4 throws IndexOutOfRangeException.
        /// </summary>
        public Control GetControl(FieldTypes type)
        {
            return _fields[(int)type];
        }

        /// <summary>
        /// The address fields are disabled while the addresses come from elsewhere.
        /// </summary>
        public void ChangeAdressesEnableState(bool enabled)
        {
            // Only the three address boxes change; Subject and Message stay editable.
            _fields[0].Enabled = _fields[1].Enabled = _fields[2].Enabled = enabled;
        }
    }
}

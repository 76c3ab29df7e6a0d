/*
 * Hosts a ListViewCombo with a label and exposes the combo to callers. Through ICustomControl a
 * host gives the control its size, always sees it as visible, and gets the whole control back as
 * its only child control.
 */
using System.Collections;
using System.Windows.Forms;
using Torvodex.Olap.ObjectModel;
using QuaneRaControls;

namespace QuaneRa.Designers.Bis
{
    public partial class MdmHierarchySelector : UserControl, ICustomControl
    {
        #region Constructor

        public MdmHierarchySelector()
        {
            InitializeComponent();
        }

        #endregion

        #region Public properties

        public ListViewCombo ListViewCombo
        {
            get { return lvHierarchies; }
        }

        #endregion

        #region ICustomControl implementation

        /// <summary>
        /// The host sets the size directly; the docked layout comes from the resources.
        /// </summary>
        void ICustomControl.OnResize(System.Drawing.Size size)
        {
            this.Size = size;
        }

        void ICustomControl.OnPaint(System.Drawing.Graphics g)
        {
        }

        bool ICustomControl.Visible
        {
            get { return true; }
        }

        int ICustomControl.Height
        {
            get { return Height; }
        }

        ICollection ICustomControl.Controls
        {
            // The host receives this whole control as its single child.
            get { return new Control[] { this }; }
        }

        #endregion
    }
}

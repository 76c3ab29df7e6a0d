namespace EltaNor.Forms.InsertElements
{
    using EltaNor.Common;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// What the caller hands to the Insert Elements form: the dropped data, the dialog's place and the
    /// options it offers; the form and its manager write back the place and options they settle on.
    /// </summary>
    public class InsertElementsInfo
    {
        public IApplicationContext AppContext { get; set; }

        /// <summary>The data object the elements were taken from.</summary>
        public IDataObject Data { get; set; }

        /// <summary>The dialog's center on the way in, its top-left on the way out.</summary>
        public Point Location { get; set; }

        public bool ShowOlapBrowser { get; set; }

        public bool UseNameItem { get; set; }

        public string[] Attributes { get; set; }

        public bool DirectionOptionEnabled { get; set; }

        public bool InsertNameOptionEnabled { get; set; }
    }
}

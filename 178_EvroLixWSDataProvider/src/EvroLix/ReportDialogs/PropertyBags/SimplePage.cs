/*
 * Holds the settings for one simple page in the report dialogs, serialized by XmlSerializer under
 * the PropertyBags namespace. Two flags choose the page's content: a specific report, the folder
 * name, or a fixed text. Font and alignments apply to the text cases, and each constructor sets
 * one such combination.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Xml.Serialization;

namespace EvroLix.ReportDialogs.PropertyBags {
    [XmlRoot(Namespace="PropertyBags")]
    public class SimplePage {
        private Identifier m_refReport;
        /// <summary>
        /// Both flags default to true, so a page built with the parameterless constructor points at
        /// a specific report, which stays null until SpecificReport is set.
        /// </summary>
        private bool m_blnUseSpecificReport = true;
        private bool m_blnUseFolderName = true;
        private string m_strPageText = "";
        private Font m_refFont;
        private HorizontalAlignment m_enumHorizontalAlignment;
        /// <summary>
        /// Horizontal alignment starts at the enum's zero value, while vertical alignment is
        /// explicitly centred.
        /// </summary>
        private VerticalAlignment m_enumVerticalAlignment = VerticalAlignment.Center;

        public SimplePage() {
        }

        /// <summary>
        /// Leaves UseFolderName, text, font and alignments at their field defaults.
        /// </summary>
        public SimplePage(Identifier reportIdentifier) {
            m_blnUseSpecificReport = true;
            m_refReport = reportIdentifier;
        }

        public SimplePage(Font font, HorizontalAlignment horizontalAlignment, VerticalAlignment verticalAlignment) {
            m_blnUseSpecificReport = false;
            m_refReport = null;
            m_blnUseFolderName = true;
            m_refFont = font;
            m_enumHorizontalAlignment = horizontalAlignment;
            m_enumVerticalAlignment = verticalAlignment;
        }

        /// <summary>
        /// Turns off both flags so that PageText, not the folder name, supplies the content.
        /// </summary>
        public SimplePage(string pageText, Font font, HorizontalAlignment horizontalAlignment, VerticalAlignment verticalAlignment) {
            m_blnUseSpecificReport = false;
            m_refReport = null;
            m_blnUseFolderName = false;
            m_strPageText = pageText;
            m_refFont = font;
            m_enumHorizontalAlignment = horizontalAlignment;
            m_enumVerticalAlignment = verticalAlignment;
        }

        /// <summary>
        /// The setters are independent: changing a flag does not clear SpecificReport or PageText,
        /// so readers should check the flags before using those values.
        /// </summary>
        public bool UseSpecificReport {
            get { return m_blnUseSpecificReport; }
            set { m_blnUseSpecificReport = value; }
        }

        public Identifier SpecificReport {
            get { return m_refReport; }
            set { m_refReport = value; }
        }

        public bool UseFolderName {
            get { return m_blnUseFolderName; }
            set { m_blnUseFolderName = value; }
        }

        public string PageText {
            get { return m_strPageText; }
            set { m_strPageText = value; }
        }

        public Font Font {
            get { return m_refFont; }
            set { m_refFont = value; }
        }

        public HorizontalAlignment HorizontalAlignment {
            get { return m_enumHorizontalAlignment; }
            set { m_enumHorizontalAlignment = value; }
        }

        public VerticalAlignment VerticalAlignment {
            get { return m_enumVerticalAlignment; }
            set { m_enumVerticalAlignment = value; }
        }
    }
}

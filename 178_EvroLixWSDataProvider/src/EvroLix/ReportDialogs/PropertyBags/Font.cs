/*
 * Plain property bag for a font choice: a name identifier, the available style and size
 * identifiers, the chosen style and size, and strikeout and underline flags, with no logic of its
 * own.
 */
using System.Collections.Generic;
using System.Drawing;

namespace EvroLix.ReportDialogs.PropertyBags
{
    public class Font
    {
        Identifier m_refFontNameIdentifier = null;

        /// <summary>
        /// Both lists start empty but have public setters, so a caller may replace them, including
        /// with null.
        /// </summary>
        List<Identifier> m_listStyleCollection = new List<Identifier>();
        List<Identifier> m_listSizeCollection = new List<Identifier>();
        /// <summary>
        /// The selected style and size are not checked against Styles or Sizes, and they stay null
        /// until set.
        /// </summary>
        Identifier m_refSelectedStyle;
        Identifier m_refSelectedSize;

        bool m_blnStrikout = false;
        bool m_blnUnderline = false;
        
        public Font()
        {

        }

        public Identifier Identifier
        {
            get {return m_refFontNameIdentifier;}
            set {m_refFontNameIdentifier = value;}
        }

        public List<Identifier> Styles
        {
            get{ return m_listStyleCollection;}
            set{ m_listStyleCollection=value;}
        }
        
        public List<Identifier> Sizes
        {
            get{ return m_listSizeCollection;}
            set{ m_listSizeCollection=value;}
        }

        public Identifier SelectedStyle
        {
            get {return m_refSelectedStyle;}
            set{m_refSelectedStyle = value;}
        }

        public Identifier SelectedSize
        {
            get {return m_refSelectedSize;}
            set{m_refSelectedSize = value;}
        }

        public bool Strikout
        {
            get{ return m_blnStrikout;}
            set{m_blnStrikout = value;}
        }

        public bool Underline
        {
            get{ return m_blnUnderline;}
            set{ m_blnUnderline=value;}
        }

    }
}

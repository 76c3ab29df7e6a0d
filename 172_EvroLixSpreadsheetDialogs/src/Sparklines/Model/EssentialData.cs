using System;
using System.Xml;
using System.Xml.Serialization;
using EvroLix.Forms.Colors;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Model
{
    /// <summary>
    /// The class that defines common properties to all sparkline objects.
    /// </summary>
    [Serializable]
    public class EssentialData
    {
        // instance variables

        //the color property
        private ColorIndex _color;

        //the display property
        private bool _display;
        
        //support serialization
        public EssentialData()
            : this(new ColorIndex())
        { }

        /// <summary>
        /// Constructs an instance of the new essential data with the 
        /// default display value.
        /// </summary>
        public EssentialData(ColorIndex color)
            : this(color, false)
        { }

        /// <summary>
        /// Constructs an instance of the new essential data.
        /// </summary>
        /// <param name="color">The color index.</param>
        /// <param name="display">Whether the sparkline is displayed.</param>
        public EssentialData(ColorIndex color, bool display)
        {
            _color = color;
            _display = display;
        }

        #region properties
        /// <summary>
        /// Gets/sets the color index.
        /// </summary>
        [XmlElement("Color")]
        public ColorIndex Color
        {
            get { return _color; }
            // XmlSerializer calls this setter on load after the parameterless constructor has run,
            // so XML without a Color element keeps the new ColorIndex() default.
            set { _color = value; }
        }

        /// <summary>
        /// Gets/sets the flag that controls the display of the sparkline
        /// </summary>
        [XmlAttribute("display")]
        public bool Display
        {
            get { return _display; }
            // Saved XML keys this flag by the attribute name "display". If that name changes,
            // files written earlier no longer set the flag, and it stays false.
            set { _display = value; }
        }
        #endregion
    }
}

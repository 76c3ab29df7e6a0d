/*
 * Defines settings objects for a view that XmlSerializer can read and write: general presentation
 * options, colored exception ranges for a measure, a formatting type, and subtotal switches. Each
 * class derives from ViewFireEvents and keeps its state in private fields behind plain get/set
 * properties, with no checks or logic between them. Simple values are mapped to XML attributes and
 * Color values to child elements. XmlSerializer builds each object through its public
 * parameterless constructor before applying what the document holds, so constructor values act as
 * the defaults for anything a document omits.
 */
#region using statements

using System;
using System.Xml.Serialization;
using System.ComponentModel;

#endregion

namespace EltaNor.ViewExecutor.ViewObjectModel
{
    #region Presentation

    #region ViewObjectModel

    /// <summary>
    /// No member here carries DefaultValue, so XmlSerializer writes every attribute and both color
    /// elements each time, even when they still hold the constructor values.
    /// </summary>
    public class Presentation : ViewFireEvents
    {
        #region Private variables

        /// <summary>
        /// These flags are not set in the constructor and start false, so a document without the
        /// matching attribute reads back as false.
        /// </summary>
        private bool transposed;
        private bool visualTotals;
        private ResultType resultType;
        /// <summary>
        /// Subtotal foreground and background colors; the constructor creates both, but the setters
        /// store whatever they are given, null included.
        /// </summary>
        private Color fColorSubTotals;
        private Color bColorSubTotals;
        private bool multipleItemSlicers;

        #endregion

        // Constructor
        public Presentation()
        {
            // A document that omits the ResultType attribute leaves this value in place after
            // deserialization.
            resultType = ResultType.Result;
            fColorSubTotals = new Color();
            bColorSubTotals = new Color();

            // Default subtotal color strings; a Presentation written without changes serializes
            // these values in its two color elements.
            bColorSubTotals.Value = "FFFFFF";
            fColorSubTotals.Value = "00FF00";
        }

        #region Public Methods

        /// <summary>
        /// Transposed
        /// </summary>

        [XmlAttribute("Transposed")]
        public bool Transposed
        {
            get { return transposed; }
            set { transposed = value; }
        }

        /// <summary>
        /// VisualTotals
        /// </summary>

        [XmlAttribute("VisualTotals")]
        public bool VisualTotals
        {
            get { return visualTotals; }
            set { visualTotals = value; }
        }

        /// <summary>
        /// ResultType
        /// </summary>
        [XmlAttribute("ResultType")]
        public ResultType ResultType
        {
            get { return resultType; }
            set { resultType = value; }
        }

        /// <summary>
        /// FColorSubTotals
        /// </summary>
        [XmlElement("FColorSubTotals")]
        public Color FColorSubTotals
        {
            get { return fColorSubTotals; }
            set { fColorSubTotals = value; }
        }

        /// <summary>
        /// BColorSubTotals
        /// </summary>
        [XmlElement("BColorSubTotals")]
        public Color BColorSubTotals
        {
            get { return bColorSubTotals; }
            set { bColorSubTotals = value; }
        }

        /// <summary>
        /// MultipleItemSlicers
        /// </summary>
        [XmlAttribute("MultipleItemSlicers")]
        public bool MultipleItemSlicers
        {
            get { return multipleItemSlicers; }
            set { multipleItemSlicers = value; }
        }

        #endregion
    }
    #endregion

    #region ExceptionRange
    /// <summary>
    /// One conditional color rule for a measure: two numeric bounds, a comparison operator, and
    /// begin and end colors for both foreground and background, plus two enums that qualify the
    /// bounds and the colors.
    /// </summary>
    public class ExceptionRange : ViewFireEvents
    {
        #region Private Variables
        /// <summary>
        /// Both bounds start at 0.0, and the setters store any double without comparing one bound
        /// to the other.
        /// </summary>
        private double lBound;
        private double uBound;

        private Color fColorBegin;
        private Color bColorBegin;
        private Color fColorEnd;
        private Color bColorEnd;

        private String measure;
        /// <summary>
        /// Condition, valueType and colorType are never set in the constructor, so each starts at
        /// its enum's zero value.
        /// </summary>
        private QuaneRa.Executor.ListObjectModel.ComparisonOperator condition;

        private BoundaryType valueType;
        private ColorType colorType;

        #endregion


        #region Public Methods
        /// <summary>
        /// LBound
        /// </summary>
        [XmlAttribute("LBound")]
        public double LBound
        {
            set { lBound = value; }
            get { return lBound; }
        }

        /// <summary>
        /// UBound
        /// </summary>
        [XmlAttribute("UBound")]
        public double UBound
        {

            set { uBound = value; }
            get { return uBound; }
        }

        /// <summary>
        /// FColorBegin
        /// </summary>
        [XmlElement("FColorBegin")]
        public Color FColorBegin
        {
            set { fColorBegin = value; }
            get { return fColorBegin; }
        }

        /// <summary>
        /// BColorBegin
        /// </summary>
        [XmlElement("BColorBegin")]

        public Color BColorBegin
        {
            set { bColorBegin = value; }
            get { return bColorBegin; }
        }

        /// <summary>
        /// FColorEnd
        /// </summary>
        [XmlElement("FColorEnd")]
        public Color FColorEnd
        {
            set { fColorEnd = value; }
            get { return fColorEnd; }
        }

        /// <summary>
        /// BColorEnd
        /// </summary>
        [XmlElement("BColorEnd")]
        public Color BColorEnd
        {
            set { bColorEnd = value; }
            get { return bColorEnd; }
        }
        /// <summary>
        /// Measure
        /// </summary>
        [XmlAttribute("Measure")]
        public string Measure
        {
            set { measure = value; }
            get { return measure; }
        }
        /// <summary>
        /// Condition
        /// </summary>
        [XmlAttribute("Condition")]
        public QuaneRa.Executor.ListObjectModel.ComparisonOperator Condition
        {
            set { condition = value; }
            get { return condition; }
        }

        /// <summary>
        /// ValueType
        /// </summary>
        [XmlAttribute("ValueType")]
        public BoundaryType ValueType
        {
            set { valueType = value; }
            get { return valueType; }
        }

        /// <summary>
        /// ColorType
        /// </summary>
        [XmlAttribute("ColorType")]
        public ColorType ColorType
        {
            set { colorType = value; }
            get { return colorType; }
        }



        #endregion

        #region Constructor
        /// <summary>
        /// Creating all four colors up front means a range read from XML that lacks a color element
        /// still exposes a non-null Color for it.
        /// </summary>
        public ExceptionRange()
        {
            fColorBegin = new Color();
            bColorBegin = new Color();
            fColorEnd = new Color();
            bColorEnd = new Color();
            // XmlSerializer leaves a null string attribute out of the XML, so a range with no
            // Measure writes no Measure attribute and reads back as null.
            measure = null;            
        }
        #endregion

    }
    #endregion

    #region Formatting
    /// <summary>
    /// Has only the implicit constructor, so Type starts at the enum's zero value until a caller or
    /// document sets it.
    /// </summary>
    public class Formatting : ViewFireEvents
    {
        #region Private Variables
        
        private FormattingType type;

        #endregion

        #region Public Methods
        /// <summary>
        /// Type
        /// </summary>
        [XmlAttribute("Type")]
        public FormattingType Type
        {
            set { type = value; }
            get { return type; }
        }       

        #endregion

    }
    #endregion

    #region SubTotals
    /// <summary>
    /// One switch for subtotals as a whole and one per aggregate; Enable starts true and every
    /// aggregate starts false.
    /// </summary>
    public class SubTotals : ViewFireEvents
    {
        #region Private Variables

        private bool enable;
        private bool sum;
        private bool count;
        private bool avg;
        private bool variance;
        private bool stddev;
        private bool min;
        private bool max;

        #endregion

        #region Public Methods
        /// <summary>
        /// Enable
        /// </summary>
        [XmlElement("Enable"), DefaultValue(true)]
        public bool Enable
        {
            // With DefaultValue(true), XmlSerializer writes the Enable element only when it
            // differs from true; for example Enable = false produces an Enable element, while
            // Enable = true is omitted and restored as true by the constructor on reading.
            get { return enable; }
            set { enable = value; }
        }

        /// <summary>
        /// Sum
        /// </summary>
        [XmlElement("Sum"), DefaultValue(false)]
        public bool Sum
        {
            get { return sum; }
            set { sum = value; }
        }
        /// <summary>
        /// Count
        /// </summary>
        [XmlElement("Count"), DefaultValue(false)]
        public bool Count
        {
            get { return count; }
            set { count = value; }
        }
        /// <summary>
        /// Avg
        /// </summary>
        [XmlElement("Avg"), DefaultValue(false)]
        public bool Avg
        {
            get { return avg; }
            set { avg = value; }
        }
        /// <summary>
        /// Variance
        /// </summary>
        [XmlElement("Variance"), DefaultValue(false)]
        public bool Variance
        {
            get { return variance; }
            set { variance = value; }
        }        
        /// <summary>
        /// StDev
        /// </summary>
        [XmlElement("Stddev"), DefaultValue(false)]
        public bool Stddev
        {
            get { return stddev; }
            set { stddev = value; }
        }
        /// <summary>
        /// Min
        /// </summary>
        [XmlElement("Min"), DefaultValue(false)]
        public bool Min
        {
            get { return min; }
            set { min = value; }
        }
        /// <summary>
        /// Max
        /// </summary>
        [XmlElement("Max"), DefaultValue(false)]
        public bool Max
        {
            get { return max; }
            set { max = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Each assignment matches the property's DefaultValue, which keeps round trips exact: an
        /// omitted element must come back as the same value it had when it was skipped. The stddev
        /// field is not assigned here but starts false, which also matches its DefaultValue.
        /// </summary>
        public SubTotals()
        {
            enable = true;
            sum = false;
            count = false;
            avg = false;

            max = false;
            min = false;
            variance = false;
        }
        #endregion

    }
    #endregion

    #endregion
}

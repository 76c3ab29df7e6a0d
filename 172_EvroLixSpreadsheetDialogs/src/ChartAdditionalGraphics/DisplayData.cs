namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics
{
    using EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model;

    /// <summary>
    /// Holds one extra chart graphic entry: a condition with its custom value, the computed value,
    /// and the pixel position used when drawing it over the graph.
    /// </summary>
    public class DisplayData
    {
        /// <summary>
        /// Member ID of the display data object
        /// </summary>
        private int _id;

        /// <summary>
        /// Member condition
        /// </summary>
        private ConditionType _conditionType;

        /// <summary>
        /// Member Value
        /// </summary>
        private double _customValue;

        /// <summary>
        /// Member Value double
        /// </summary>
        private double _value;

        /// <summary>
        /// Member to indicate the y Position on the over graph while drawing
        /// </summary>
        private int _yPosition;

        /// <summary>
        /// Member to indicate the X position on the over graph while drawing
        /// </summary>
        private int _xPosition;

        /// <summary>
        /// Plain stored value with no validation; duplicate IDs are not rejected here.
        /// </summary>
        public int ID
        {
            get
            {
                return _id;
            }

            set
            {
                _id = value;
            }
        }

        public ConditionType ConditionType
        {
            get
            {
                return _conditionType;
            }

            set
            {
                _conditionType = value;
            }
        }

        /// <summary>
        /// The value supplied with the condition, kept apart from Value so the two can differ.
        /// </summary>
        public double CustomValue
        {
            get
            {
                return _customValue;
            }

            set
            {
                _customValue = value;
            }
        }

        /// <summary>
        /// Starts at 0 when the three-argument constructor is used, so a zero here may mean not yet
        /// computed.
        /// </summary>
        public double Value
        {
            get
            {
                return _value;
            }

            set
            {
                _value = value;
            }
        }

        /// <summary>
        /// Pixel coordinate on the graph; stays 0 until set, so an unplaced item draws at the
        /// origin.
        /// </summary>
        public int YPosition
        {
            get
            {
                return _yPosition;
            }

            set
            {
                _yPosition = value;
            }
        }

        public int XPosition
        {
            get
            {
                return _xPosition;
            }

            set
            {
                _xPosition = value;
            }
        }

        /// <summary>
        /// Member Constructor of display Data
        /// </summary>
        /// <param name="id">Argument to get the ID of display data object</param>
        /// <param name="conditionType">Argument to get the Condition type</param>
        /// <param name="val">Argument to get the Custom value</param>
        public DisplayData(int id, ConditionType conditionType, double val)
        {
            _id = id;
            _conditionType = conditionType;
            _customValue = val;
            // Value and position are left at 0 until computed later for drawing.
            _value = 0;
            _xPosition = 0;
            _yPosition = 0;
        }

        /// <summary>
        /// Member Constructor of display Data
        /// </summary>
        /// <param name="id">Argument to get the ID of display data object</param>
        /// <param name="conditionType">Argument to get the Condition type</param>
        /// <param name="customVal">Argument to get the Custom value</param>
        /// <param name="val">Argument to get the double value</param>
        /// <param name="xPos">Argument to get the Axis position on X axis </param>
        /// <param name="yPos">Argument to get the Axis position on Y axis</param>
        public DisplayData(int id, ConditionType conditionType, double customVal, double val, int xPos, int yPos)
        {
            _id = id;
            _conditionType = conditionType;
            _value = 0;
            _customValue = customVal;
            // This assignment replaces the zero written two lines above, so Value ends up equal to
            // val.
            _value = val;
            _xPosition = xPos;
            _yPosition = yPos;
        }
    }
}

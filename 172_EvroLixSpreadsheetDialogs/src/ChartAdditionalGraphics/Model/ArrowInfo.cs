namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model
{
	using System;
    using System.Xml.Serialization;
    using EvroLix.Forms.Colors;

	/// <summary>
	/// Raised by ArrowInfo with the changed instance as sender.
	/// </summary>
	public delegate void ChangedHandler(Object sender);
	/// <remarks>
	/// When using this class - set the IsDirty property to true
    /// only for non-default styles. Then unless you have assigned
    /// new values to particular properties - you need to change only
    /// the style
    /// </remarks>
	public class ArrowInfo
	{
		#region Fields

		/// <summary>
		/// Set by every property change, so IsDirty tells whether the defaults were overridden.
		/// </summary>
		private bool _isDirty;
		private bool _useGradient;
		private bool _drawBehind;
		private ColorIndex _positive;
		private ColorIndex _constant;
		private ColorIndex _negative;
		private int _width;
		private int _size;
		private ArrowStyle _style;

		#endregion Fields

		#region Constructors

        /// <summary>
        /// Creates a new instance of the <c>ArrowInfo</c> class
        /// </summary>
		public ArrowInfo()
		{
			this._isDirty = false;
            this._drawBehind = true;
            this._positive = new ColorIndex(System.Drawing.Color.Green);
            this._constant = new ColorIndex(System.Drawing.Color.Blue);
            this._negative = new ColorIndex(System.Drawing.Color.Red);
            this._style = ArrowStyle.normal;
			this._size = 1;
			this._width = 20;
		}
		#endregion Constructors

		#region Events

        /// <summary>
        /// Occurs when a setting of the arrow changes.
        /// </summary>
		public event ChangedHandler Changed;
        /// <summary>
        /// Marks the instance as changed and raises the <see cref="Changed"/> event.
        /// </summary>
        private void OnObjectChanged()
        {
        // Dirty is set before listeners run so handlers already see IsDirty as true.
        this._isDirty = true;
        if (Changed != null)
            Changed(this);
        }
		#endregion Events

		#region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the component was changed.
        /// </summary>
		[XmlIgnore]
        public bool IsDirty
        {
            get { return this._isDirty; }
            set { this._isDirty = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use gradient color.
        /// </summary>
		[XmlAttribute("gradient")]
        public bool UseGradient
        {
            get { return this._useGradient; }
            set
            {
                // Setters fire Changed only on a real change; assigning the same value leaves
                // IsDirty untouched.
                if (this._useGradient != value)
                {
                    this._useGradient = value; this.OnObjectChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to draw arrow behind graph.
        /// </summary>
		[XmlAttribute("behind")]
        public bool DrawBehind
        {
            get { return this._drawBehind; }
            set
            {
                if (this._drawBehind != value)
                {
                    this._drawBehind = value; this.OnObjectChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the positive color of the control.
        /// </summary>
		public ColorIndex Positive
        {
            get { return this._positive; }
            set
            {
                // Colours compare with !=, so a different ColorIndex instance counts as a change
                // even if it holds the same colour.
                if (this._positive != value)
                {
                    this._positive = value; this.OnObjectChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the constant color of the control.
        /// </summary>
		public ColorIndex Constant
        {
            get { return this._constant; }
            set
            {
                if (this._constant != value)
                {
                    this._constant = value; this.OnObjectChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the negative color of the control.
        /// </summary>
		public ColorIndex Negative
        {
            get { return this._negative; }
            set
            {
                if (this._negative != value)
                {
                    this._negative = value; this.OnObjectChanged();
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the width of the control.
        /// </summary>
		[XmlAttribute("width")]
        public int Width
        {
            get { return this._width; }
            set
            {
                if (this._width != value)
                {
                    this._width = value; this.OnObjectChanged();
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the size of the control.
        /// </summary>
		[XmlAttribute("size")]
        public int Size
        {
            get { return this._size; }
            set
            {
                if (this._size != value)
                {
                    this._size = value; this.OnObjectChanged();
                }
            }
        }
		
        /// <summary>
        /// Gets or sets the style of the control.
        /// </summary>
		[XmlAttribute("style")]
        public ArrowStyle Style
        {
            get { return this._style; }
            set
            {
                if (this._style != value)
                {
                    this._style = value; this.OnObjectChanged();
                }
            }
        }		
        #endregion Properties

        #region Public methods

        /// <summary>
        /// Copies the specified <c>ArrowInfo</c> instance to the current instance.
        /// </summary>
        /// <param name="copied">The <c>ArrowInfo</c> instance to be copied.</param>
        /// <returns>The current <c>ArrowInfo</c> instance to provide the new settings list.</returns>
        public ArrowInfo Copy(ArrowInfo copied)
        {
            // Fields are assigned directly, bypassing the setters, so no Changed event fires per
            // property.
            this._isDirty = copied._isDirty;
            this._drawBehind = copied._drawBehind;                
            this._style = copied._style;
            this._size = copied._size;
            this._width = copied._width;
            this._useGradient = copied._useGradient;
            // Colours are copied into the existing ColorIndex objects rather than replaced, so
            // references held elsewhere see the new values.
            this._positive.CopyFrom(copied._positive);
            this._constant.CopyFrom(copied._constant);
            this._negative.CopyFrom(copied._negative);
			// One Changed event is raised only when the copied settings were dirty; copying a
			// clean source stays silent.
			if (this._isDirty)
			{
				this.OnObjectChanged();
			}
            // Returning this lets the call be chained.
            return this;
        }

        #endregion Public methods
    }
}

using System;
using System.Drawing;
using System.Xml.Serialization;

using Torvodex.Olap.ObjectModel;
using EvroLix.Forms.Colors;
using QuateTo.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;

namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model
{
    /// <summary>
    /// This class define the label for the AreaInfo object
    /// </summary>
    public class LabelInfo
    {
        /// <summary>
        /// Delegate used to indicate that a Label was changed
        /// </summary>
        public event ChangedHandler Changed;

        #region Private Members
        //our parent AdditionalGraphicsInfo
        private AdditionalGraphicsInfo _graphicsInfo;
        //indicate if label was changed
        private bool _isDirty;
        /// <summary>
        /// Whether the label is drawn at all. It starts false, so a new label stays hidden until it
        /// is switched on.
        /// </summary>
        private bool _enabled;
        //font used to draw label
        private Font _font;
        //color used to draw the label text
        private ColorIndex _forecolor;
        //color used to draw background
        private ColorIndex _backgroundColor;
        //color used to draw border
        private ColorIndex _borderColor;
        //Width of border
        private int _borderwidth;
        //Indicate what is going to be shown
        private LabelType _labelType;
        //static text guid
        Guid _textGuid;
        //custom text value
        private string _customTextValue;
        //variable guid
        Guid _variableGuid;
        //Variable context object ID
        ContextObjectID _variableContextObjectID;
        //custom variable value
        private string _customVariableValue;
        //Border type of the label
        private BorderType _borderType;
        #endregion

        #region Public Properties

        #region upenabled
        /// <summary>
        /// Parent AdditionalGraphicsObject
        /// </summary>
        [XmlIgnore]
        public AdditionalGraphicsInfo GraphicsInfo
        {
            //get the parent
            get { return _graphicsInfo; }
            //set the parent
            set { _graphicsInfo = value; } 
        }
        
        /// <summary>
        /// Indicate if we have label informations
        /// </summary>
        [XmlIgnore]
        public bool IsDirty 
        {
            // True once any setter fires OnObjectChanged. It is never cleared here, so callers
            // reset it after they save.
            get { return _isDirty; }
            set { _isDirty = value; }
        }
        
        /// <summary>
        /// Indicate if the label is enabled
        /// </summary>
        [XmlAttribute("enabled")]
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    OnObjectChanged();
                }
            }
        }
        #endregion

        #region Font
        /// <summary>
        /// Font used to draw label as string, used just in the serialization
        /// </summary>
        [XmlAttribute("font")]
        public string FontStr
        {
            // This string form is what goes into the XML attribute. The Font property itself is
            // ignored by the serializer.
            get
            {
                //Call a method in the FontSerializer to serialize font to string
                return FontSerializer.FontToString(_font);
            }
            // This setter skips OnObjectChanged, so loading a font from XML never marks the label
            // dirty or raises Changed.
            set
            {
                //Call a method in the FontSerializer to deserialize string to font
                _font = FontSerializer.StringToFont(value);
            }
        }
        /// <summary>
        /// Font used to draw the label
        /// </summary>
        [XmlIgnore]
        public Font Font
        {
            get { return _font; }
            set
            {
                // This is a reference comparison, so a new Font with equal settings still counts
                // as a change.
                if (_font != value)
                {
                    _font = value;
                    OnObjectChanged();
                }
            }
        }
        #endregion

        #region Colors
        /// <summary>
        /// Forecolor of the label
        /// </summary>
        public ColorIndex Forecolor
        {
            get { return _forecolor; }
            set
            {
                // This compares the ColorIndex with !=, which may be reference or value equality
                // depending on the type.
                if (_forecolor != value)
                {
                    _forecolor = value;
                    OnObjectChanged();
                }
            }
        }
        /// <summary>
        /// Background Color of the label
        /// </summary>
        public ColorIndex BackgroundColor
        {
            get { return _backgroundColor; }
            set
            {
                if (_backgroundColor != value)
                {
                    _backgroundColor = value;
                    OnObjectChanged();
                }
            }
        }
        /// <summary>
        /// Border Color of the label
        /// </summary>
        public ColorIndex BorderColor
        {
            get { return _borderColor; }
            set
            {
                if (_borderColor != value)
                {
                    _borderColor = value;
                    OnObjectChanged();
                }

            }
        }

        /// <summary>
        /// Width of the border
        /// </summary>
        [XmlAttribute("borderwidth")]
        public int BorderWidth
        {
            get { return _borderwidth; }
            set
            {
                if (_borderwidth != value)
                {
                    _borderwidth = value;
                    OnObjectChanged();
                }
            }
        }
        #endregion

        #region Label Type and Selection
        /// <summary>
        /// Specifies what value is shown on the label
        /// </summary>
        public LabelType LabelType
        {
            get { return _labelType; }
            set
            {
                // Setting LabelType directly leaves both guids as they are. The TextGuid and
                // VariableGuid setters change it as a side effect.
                if (_labelType != value)
                {
                    _labelType = value;
                    OnObjectChanged();
                }
            }
        }
        #endregion
        #region Text
        /// <summary>
        /// To load or Save just the Text_ID
        /// </summary>
        [XmlAttribute("Text_ID")]
        public Guid TextGuid
        {
            get
            {
                return _textGuid;
            }
            // The label type switches to customString even when the guid is unchanged.
            // Deserializing Text_ID therefore overrides any LabelType that was read earlier.
            set
            {
                //Set type of the label to indicate we are saving a custom text.
                _labelType = LabelType.customString;
                // Text and variable exclude each other: setting a new text guid clears the
                // variable guid.
                if (_textGuid != value)
                {
                    _textGuid = value;
                    _variableGuid = Guid.Empty;
                    OnObjectChanged();
                }
            }
        }
        /// <summary>
        /// To load or save the custom text value.
        /// </summary>
        [XmlAttribute("CustomTextValue")]
        public string CustomTextValue
        {
            get
            {
                return _customTextValue;
            }
            set
            {
                _customTextValue = value;
            }
        }
        #endregion
        #region Variable
        /// <summary>
        /// To load or Save just the Variable_ID
        /// </summary>
        [XmlAttribute("Variable_ID")]
        public Guid VariableGuid
        {
            get
            {
                return _variableGuid;
            }
            // Like TextGuid, this forces LabelType to variable before the equality check.
            // Attribute order in the XML decides which type survives.
            set
            {
                //Set type of the label to indicate we are saving a custom variable.
                _labelType = LabelType.variable;
                if (_variableGuid != value)
                {
                    _variableGuid = value;
                    _textGuid = Guid.Empty;
                    // The context ID is rebuilt from the new guid before Changed fires, so
                    // handlers see a consistent pair.
                    GenerateObjectContextIDFromVariableID();
                    OnObjectChanged();
                }
            }
        }

        /// <summary>
        /// VariableContextObject ID as a string.
        /// </summary>
        [XmlElement("VariableContextObjectID")]
        public string VarCtxObjIDForSerialization
        {
            // Reading through the property regenerates the ID when it no longer matches the
            // variable guid, so the stored value follows the guid.
            get
            {
                return VariableContextObjectID.ToString();
            }
            set
            {
                // This is stored raw with no regeneration. The getter replaces it if its ID
                // differs from _variableGuid.
                _variableContextObjectID = new ContextObjectID(value);
            }
        }

        /// <summary>
        /// VariableContextObject ID of the variable.
        /// </summary>
        [XmlIgnore]
        public ContextObjectID VariableContextObjectID
        {
            get
            {
                // The cached ID is recomputed lazily whenever the variable guid has changed.
                // Without a parent it becomes Empty.
                if (_variableContextObjectID.ID != _variableGuid)
                {
                    GenerateObjectContextIDFromVariableID();
                }
                return _variableContextObjectID;
            }
            set
            {
                //Set type of the label to indicate we are saving a custom variable.
                _labelType = LabelType.variable;
                if (_variableContextObjectID != value)
                {
                    _variableContextObjectID = value;
                    // Clears the text guid to keep text and variable exclusive. _variableGuid
                    // follows the assigned ID, so the next get keeps it.
                    _variableGuid = value.ID;
                    _textGuid = Guid.Empty;
                    OnObjectChanged();
                }
            }
        }

        /// <summary>
        /// To load or save the custom variable value.
        /// </summary>
        [XmlAttribute("CustomVariableValue")]
        public string CustomVariableValue
        {
            get
            {
                return _customVariableValue;
            }
            set
            {
                _customVariableValue = value;
            }
        }
        #endregion

        #region Type
        #region BorderType
        /// <summary>
        /// Border Type of the label
        /// </summary>
        public BorderType BorderType
        {
            get { return _borderType; }
            set
            {
                if (_borderType != value)
                {
                    _borderType = value;
                    OnObjectChanged();
                }
            }
        }
        #endregion
        #endregion
        #endregion

        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public LabelInfo()
            :this(null)
        {
        }

        /// <summary>
        /// Constructor that initialize the parent.
        /// </summary>
        /// <param name="graphicsInfo">Parent AdditionalGraphicsInfo</param>
        public LabelInfo(AdditionalGraphicsInfo graphicsInfo)
        {
            //Initialize parent
            _graphicsInfo = graphicsInfo;
            // The empty guids mark "nothing selected". GenerateObjectContextIDFromVariableID
            // treats an empty variable guid as having no context.
            _textGuid = Guid.Empty;
            _variableGuid = Guid.Empty;
            _variableContextObjectID = ContextObjectID.Empty;
            //Set the default font
            _font = new Font("Arial", 10);
            //At the begining we don't have modifications to sava.
            _isDirty = false;
            // New labels start disabled and clean. Defaults set in this constructor bypass
            // OnObjectChanged.
            _enabled = false;
            //Set border width
            _borderwidth = 1;
            //Set fore color defaults
            _forecolor = new ColorIndex(System.Drawing.SystemColors.WindowText);
            // Each colour gets its own ColorIndex instance because Copy later writes into them in
            // place with CopyFrom.
            _borderColor = new ColorIndex(System.Drawing.SystemColors.WindowText);
            _backgroundColor = new ColorIndex(System.Drawing.Color.White);
            //Set default border type
            _borderType = BorderType.oval;
            //Set the default label to draw
            _labelType = LabelType.averageIncrease;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Copy the information to this object
        /// </summary>
        /// <param name="labelInfo">field copied to this LabelInfo</param>
        /// <returns>This object</returns>
        public LabelInfo Copy(LabelInfo labelInfo)
        {
            //Copy values to this object
            _graphicsInfo = labelInfo._graphicsInfo;
            // The Font reference is shared with the source, not cloned, so disposing it in one
            // label affects both.
            _font = labelInfo._font;
            _isDirty = labelInfo._isDirty;
            _enabled = labelInfo._enabled;
            _borderwidth = labelInfo._borderwidth;
            _borderType = labelInfo._borderType;
            _labelType = labelInfo._labelType;
            _textGuid = labelInfo._textGuid;
            _customTextValue = labelInfo._customTextValue;
            _variableGuid = labelInfo._variableGuid;
            _customVariableValue = labelInfo._customVariableValue;
            // This copies the cached context ID as it is. The getter regenerates it if the
            // parent's lookup gives a different guid.
            _variableContextObjectID = labelInfo._variableContextObjectID;
            //Copy values to this object from de of the same type on the object
            _forecolor.CopyFrom(labelInfo._forecolor);
            _borderColor.CopyFrom(labelInfo._borderColor);
            _backgroundColor.CopyFrom(labelInfo._backgroundColor);
            //Check if the values copied indicate changes
            if (_isDirty)
            {
                //Indicate changes
                OnObjectChanged();
            }

            return this;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// method that will call delegate
        /// </summary>
        private void OnObjectChanged()
        {
            //Indicate Label was changed
            _isDirty = true;

            //Check if the delegate is assigned
            if (Changed != null)
            {
                //call event
                Changed(this);
            }
        }
        #region Context Generation
        /// <summary>
        /// Method to create variable contextObjectID.
        /// </summary>
        public void GenerateObjectContextIDFromVariableID()
        {
            // With no parent or no variable there is nothing to resolve, so the context ID is
            // Empty.
            if (_graphicsInfo == null || _variableGuid == Guid.Empty)
            {
                _variableContextObjectID = ContextObjectID.Empty;
                return;
            }

            // Without a connection or engine context, no variable list can be searched.
            if (_graphicsInfo.AppConnection == null ||
                _graphicsInfo.EngineContext == null)
            {
                _variableContextObjectID = ContextObjectID.Empty;
                return;
            }
            //Can't do anything without variableID and everyone has to have a real variable.
            //Calculate the type of variable.
            //First check Common ones.
            foreach (IVariable variable in _graphicsInfo.AppConnection.CommonSubSystem.Variables)
            {
                if (_variableGuid == variable.ID)
                {
                    _variableContextObjectID = new ContextObjectID(ContextObjectType.Variable, _variableGuid);
                    return;
                }
            }

            // FindReportContext may return null. In that case report variables are skipped and the
            // spreadsheet type is used.
            IReportContext context = _graphicsInfo.AppConnection.ReportCatalog.RealReporting.Engines.FindReportContext(_graphicsInfo.EngineContext);
            if (context != null)
            {
                //If it wasn't a common one it could be a ReportVariable
                foreach (IVariableBase variable in context.ReportVariables)
                {
                    if (_variableGuid == variable.ID)
                    {
                        _variableContextObjectID = new ContextObjectID(ContextObjectType.ReportVariable, _variableGuid);
                        return;
                    }
                }
            }

            //If it's no common nor report variable it can only be a spreadsheet one.
            _variableContextObjectID = new ContextObjectID(ContextObjectType.ReportVariable, _variableGuid);
        }
        #endregion
        #endregion
    }
}

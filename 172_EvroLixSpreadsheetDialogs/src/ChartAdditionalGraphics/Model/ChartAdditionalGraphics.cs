/*
 * Keeps the settings of extra lines drawn on a chart, one LineGraphicsItemInfo per line, in a
 * collection that XmlSerializer can read and write. Each item raises Changed when one of its
 * settings takes a different value, and also when its label reports a change. The collection
 * listens to every item it holds and passes these on as its own Changed, marking itself dirty.
 * Items take the collection's color table when they are added, and GraphicsInfo and IsDirty set on
 * the collection are pushed down to every item. After the list is replaced through
 * ItemsForSerialization, BindEvents must be called before item changes reach the collection.
 */
using System;
using System.Collections.Generic;
using EvroLix.Forms.Colors;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using QuateTo.ObjectModel;
using EltaNor.ObjectModel.bridaLor.Engine;
using EltaNor.Common;
namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model {
    public class LineGraphicsItemsInfoCollection {
        public event ChangedHandler Changed;

        private IColorTable _colorTable;

        private AdditionalGraphicsInfo _graphicsInfo;

        private bool _isDirty;

        /// <summary>
        /// Items in list order; the collection subscribes its changed handler to each item it adds
        /// through Add or the indexer.
        /// </summary>
        private List<LineGraphicsItemInfo> _lineGraphicsItems;

        [XmlIgnore]
        public AdditionalGraphicsInfo GraphicsInfo {
            get {
                return _graphicsInfo;
            }
            set {
                // The same reference goes to every item, and each item passes it on to its label.
                _graphicsInfo = value;
                foreach (LineGraphicsItemInfo item in _lineGraphicsItems) {
                    item.GraphicsInfo = value;
                }
            }
        }

        [XmlIgnore]
        public bool IsDirty {
            get {
                return _isDirty;
            }
            set {
                // Setting the flag here also overwrites each item's flag, so one call resets dirty
                // state for the collection and all its items at once.
                _isDirty = value;

                foreach (LineGraphicsItemInfo item in _lineGraphicsItems) {
                    item.IsDirty = value;
                }
            }
        }

        [XmlIgnore]
        public LineGraphicsItemInfo this[int index] {
            get {
                // An out-of-range index yields null instead of throwing.
                if (index < 0 || index >= _lineGraphicsItems.Count)
                    return null;
                return _lineGraphicsItems[index];
            }
            set {
                // An out-of-range index appends the item and gives it the collection's color
                // table; the next lines read it back at index, so appending expects index to equal
                // the previous Count, which Copy keeps by filling an empty list from 0 upward.
                if(index < 0 || index >= _lineGraphicsItems.Count) {
                    value.ColorTable = _colorTable;                    
                    _lineGraphicsItems.Add(value);
                    _lineGraphicsItems[index].Changed += new ChangedHandler(changed);
                } else {
                    // Replacing moves the subscription from the old item to the new one; null
                    // entries get no handler, and the replacement keeps whatever ColorTable it
                    // already had.
                    if(_lineGraphicsItems[index] != null)
                        _lineGraphicsItems[index].Changed -= new ChangedHandler(changed);
                    _lineGraphicsItems[index] = value;
                    if(_lineGraphicsItems[index] != null)
                        _lineGraphicsItems[index].Changed += new ChangedHandler(changed);
                }
            }
        }

        [XmlElement("Items")]
        public List<LineGraphicsItemInfo> ItemsForSerialization {
            get {
                return _lineGraphicsItems;
            }
            set {
                _lineGraphicsItems = value;
            }
        }

        /// <summary>
        /// Parameterless form that XmlSerializer needs; it leaves the graphics info and color table
        /// null.
        /// </summary>
        public LineGraphicsItemsInfoCollection() : this(null, null) {
        }

        public LineGraphicsItemsInfoCollection(AdditionalGraphicsInfo graphicsInfo, IColorTable table) {
            _colorTable = table;
            _graphicsInfo = graphicsInfo;
            _isDirty = false;
            // Starts empty with room for 32 items; the list grows past that as needed.
            _lineGraphicsItems = new List<LineGraphicsItemInfo>(32);
        }

        public void Add(LineGraphicsItemInfo item) {
            // The collection's color table replaces any table the item had.
            item.ColorTable = _colorTable;
            _lineGraphicsItems.Add(item);
            item.Changed += new ChangedHandler(changed);

            // Reports the change without setting the collection's dirty flag; only the item
            // handler sets it.
            OnObjectChanged();
        }

        public void Remove(LineGraphicsItemInfo item) {
            // A new delegate for the same method on the same object removes the earlier
            // subscription, since delegates compare by target and method.
            item.Changed -= new ChangedHandler(changed);
            // If the item is not in the list, nothing is removed but Changed is still raised.
            _lineGraphicsItems.Remove(item);

            OnObjectChanged();
        }

        public void RemoveAt(int index) {
            // A bad index throws ArgumentOutOfRangeException here, before anything is detached or
            // removed.
            _lineGraphicsItems[index].Changed -= new ChangedHandler(changed);
            _lineGraphicsItems.RemoveAt(index);

            OnObjectChanged();
        }

        public void Clear() {
            // Handlers are detached first so cleared items that live on no longer notify this
            // collection.
            UnbindEvents();
            _lineGraphicsItems.Clear();
            OnObjectChanged();
        }

        public int Count {
            get {
                return _lineGraphicsItems.Count;
            }
        }

        /// <summary>
        /// Rebuilds every item as a new LineGraphicsItemInfo, while the graphics info reference is
        /// shared. With three source items the loop creates items 0, 1 and 2, each copied from its
        /// source and appended through the indexer, which ties it to this collection's handler and
        /// color table.
        /// </summary>
        public LineGraphicsItemsInfoCollection Copy(LineGraphicsItemsInfoCollection copied) {
            _isDirty = copied._isDirty;
            _lineGraphicsItems.Clear();
            _graphicsInfo = copied._graphicsInfo;

            for (int i = 0; i < copied._lineGraphicsItems.Count; i++) {
                LineGraphicsItemInfo item = new LineGraphicsItemInfo(_graphicsInfo, _colorTable);
                // item.Copy sets the source item's color table, but the indexer append on the next
                // line replaces it with this collection's table.
                item.Copy(copied._lineGraphicsItems[i]);
                this[i] = item;
            }

            // New items are not yet subscribed when item.Copy raises their Changed, so the
            // collection reports at most once, here, and only when the source collection was
            // dirty.
            if (_isDirty)
                OnObjectChanged();
            return this;
        }

        private void OnObjectChanged() {
            if (Changed != null)
                Changed(this);
        }

        /// <summary>
        /// Handler for every item's Changed: any item change marks the whole collection dirty and
        /// re-raises Changed with the collection as sender.
        /// </summary>
        private void changed(object sender) {
            _isDirty = true;
            OnObjectChanged();
        }

        /// <summary>
        /// Each call adds one more subscription per item, so calling it on items already bound
        /// makes every item change reach the collection twice.
        /// </summary>
        public void BindEvents() {
            foreach (LineGraphicsItemInfo item in _lineGraphicsItems) {
                item.Changed += new ChangedHandler(changed);
            }
        }

        public void UnbindEvents() {
            foreach (LineGraphicsItemInfo item in _lineGraphicsItems) {
                item.Changed -= new ChangedHandler(changed);
            }
        }
    }

    public class LineGraphicsItemInfo {
        public event ChangedHandler Changed;

        private AdditionalGraphicsInfo _graphicsInfo;

        private bool _isDirty;

        private bool _enabled;

        private int _id;

        private LabelInfo _label;

        private string _formula;

        private ConditionType _condition;
        private int _difference;
        private double _customvalue;
        private Guid _variableID;
        /// <summary>
        /// Changed only through LastVaraiableValue, which raises no Changed; Copy leaves it
        /// untouched.
        /// </summary>
        private double _lastVariableValue;

        private ColorIndex _color;
        [XmlIgnore] public IColorTable ColorTable { get; set; }

        private int _width;
        private DashStyle _linetype;

        [XmlIgnore]
        public AdditionalGraphicsInfo GraphicsInfo {
            get {
                return _graphicsInfo;
            }
            set {
                _graphicsInfo = value;
                // The label gets the same graphics info, so the item and its label share one
                // reference.
                if (_label != null) {
                    _label.GraphicsInfo = value;
                }
            }
        }

        [XmlIgnore]
        public bool IsDirty {
            get {
                return _isDirty;
            }
            set {
                _isDirty = value;
            }
        }

        [XmlAttribute("enabled")]
        public bool Enabled {
            get {
                return _enabled;
            }
            set {
                // Like the other serialized setters, an equal value is ignored and a different one
                // marks the item dirty and raises Changed.
                if (_enabled != value) {
                    _enabled = value;
                    OnObjectChanged();
                }
            }
        }

        [XmlAttribute("id")]
        public int Id {
            get {
                return _id;
            }
            set {
                if (_id != value) {
                    _id = value;
                    OnObjectChanged();
                }
            }
        }

        public LabelInfo Label {
            get {
                return _label;
            }
            set {
                // Swapping labels moves the subscription to the new label but raises no Changed; a
                // null label leaves the item with no label events.
                if (_label != value) {
                    if (_label != null) {
                        _label.Changed -= new ChangedHandler(changed);
                    }
                    _label = value;
                    if (_label != null) {
                        _label.Changed += new ChangedHandler(changed);
                    }
                }
            }
        }

        [XmlAttribute("formula")]
        public string Formula {
            get {
                return _formula;
            }
            set {
                if (_formula != value) {
                    _formula = value;
                    OnObjectChanged();
                }
            }
        }

        [XmlAttribute("condition")]
        public ConditionType Condition {
            get {
                return _condition;
            }
            set {
                if (_condition != value) {
                    _condition = value;
                    OnObjectChanged();
                }
            }
        }

        [XmlAttribute("difference")]
        public int Difference {
            get {
                return _difference;
            }
            set {
                if (_difference != value) {
                    _difference = value;
                    OnObjectChanged();
                }
            }
        }

        [XmlAttribute("customvalue")]
        public double CustomValue {
            get {
                return _customvalue;
            }
            set {
                if (_customvalue != value) {
                    _customvalue = value;
                    OnObjectChanged();
                }
            }
        }

        [XmlIgnore]
        public Guid VariableIDGuid {
            get {
                return _variableID;
            }
        }

        [XmlAttribute("variable")]
        public string VariableID {
            get {
                return _variableID.ToString();
            }
            set {
                // new Guid throws on null or on text not in a GUID format, so a malformed variable
                // attribute fails deserialization; this setter marks nothing dirty.
                _variableID = new Guid(value);
            }
        }

        /// <summary>
        /// Without XmlIgnore this public read-write property is written by XmlSerializer too;
        /// setting it raises no Changed.
        /// </summary>
        public double LastVaraiableValue {
            get {
                return _lastVariableValue;
            }
            set {
                _lastVariableValue = value;
            }
        }

        public ColorIndex Color {
            get {
                return _color;
            }
            set {
                if (_color != value) {
                    _color = value;
                    OnObjectChanged();
                }
            }
        }

        [XmlAttribute("width")]
        public int Width {
            get {
                return _width;
            }
            set {
                if (_width != value) {
                    _width = value;
                    OnObjectChanged();
                }
            }
        }

        [XmlAttribute("linetype")]
        public DashStyle LineType {
            get {
                return _linetype;
            }
            set {
                if (_linetype != value) {
                    _linetype = value;
                    OnObjectChanged();
                }
            }
        }

        public LineGraphicsItemInfo() : this(null, null) {
        }

        /// <summary>
        /// Defaults are enabled, id -1, difference -1, blue, a solid line of width 1, undefined
        /// condition, no formula and an empty variable id, with a new label already subscribed to
        /// changed.
        /// </summary>
        public LineGraphicsItemInfo(AdditionalGraphicsInfo graphicsInfo, IColorTable table) {
            _graphicsInfo = graphicsInfo;
            _isDirty = false;

            _enabled = true;
            _id = -1;

            _color = new ColorIndex(System.Drawing.Color.Blue);
            ColorTable = table;

            _condition = ConditionType.undefined;
            _customvalue = 0.0;
            _lastVariableValue = 0.0;
            _difference = -1;

            _formula = null;
            _linetype = DashStyle.Solid;
            _width = 1;

            _label = new LabelInfo(graphicsInfo);
            _label.Changed += new ChangedHandler(changed);

            _variableID = Guid.Empty;
        }

        /// <summary>
        /// Copies field by field without the setters, so no per-field Changed fires; the color goes
        /// into this item's own ColorIndex, color table and graphics info references are shared,
        /// and the label is copied into the existing label, which keeps its subscription.
        /// </summary>
        public LineGraphicsItemInfo Copy(LineGraphicsItemInfo copied) {
            _graphicsInfo = copied._graphicsInfo;
            _isDirty = copied._isDirty;

            _enabled = copied._enabled;
            _id = copied._id;
            _condition = copied._condition;
            _customvalue = copied._customvalue;
            _difference = copied._difference;
            _formula = copied._formula;
            _linetype = copied._linetype;
            _width = copied._width;

            // Goes through the string form, so the Guid is parsed back from its ToString text.
            this.VariableID = copied.VariableID;

            _color.CopyFrom(copied._color);
            ColorTable = copied.ColorTable;
            _label.Copy(copied._label);

            if (_isDirty)
                OnObjectChanged();

            return this;
        }

        /// <summary>
        /// Looks first among the connection's common variables, then among the variables of the
        /// report context found for engineContext; the first ID match wins, so a common variable
        /// hides a report variable with the same ID. Null comes back when there is no connection,
        /// no such context or no match.
        /// </summary>
        public IVariableBase GetVariable(IApplicationConnection appConnection, EngineContextID engineContext) {
            if (appConnection == null)
                return null;

            foreach (IVariableBase variable in appConnection.CommonSubSystem.Variables) {
                if (variable.ID == _variableID)
                    return variable;
            }
            EltaNor.ObjectModel.bridaLor.IReportContext engine = appConnection.ReportCatalog.RealReporting.Engines.FindReportContext(engineContext);
            if (engine != null) {
                foreach (IVariableBase variable in engine.ReportVariables) {
                    if (variable.ID == _variableID)
                        return variable;
                }
            }
            return null;
        }

        /// <summary>
        /// Label handler: a label change counts as a change of this item.
        /// </summary>
        private void changed(object sender) {
            _isDirty = true;
            OnObjectChanged();
        }

        private void OnObjectChanged() {
            // Every notification marks the item dirty first, so IsDirty is true whenever Changed
            // has fired since it was last cleared.
            _isDirty = true;
            if (Changed != null)
                Changed(this);
        }

        /// <summary>
        /// The constructor and Label setter already subscribe, so calling this on such an item
        /// makes each label change fire twice.
        /// </summary>
        public void BindEvents() {
            if (_label != null) {
                _label.Changed += new ChangedHandler(changed);
            }
        }

        public void UnbindEvents() {
            if (_label != null) {
                _label.Changed -= new ChangedHandler(changed);
            }
        }
    }
}

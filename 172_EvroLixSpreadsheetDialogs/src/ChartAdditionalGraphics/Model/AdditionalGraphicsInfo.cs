/*
 * Holds the chart's additional graphics: one global trend and a collection of line items,
 * serializable to and from XML files or strings. Changed events from both children go to the
 * private changed handler, which marks the object dirty and raises this object's own Changed.
 * Deserialization first gives the children a back-reference to this object, then binds events.
 * GetVariableIDsForUpdate gathers the labels that are tied to a variable object. The connection
 * and engine context are only stored and exposed internally.
 */
using System;
using System.Collections.Generic;


using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using EvroLix.Forms.Colors;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor.Engine;

namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model
{
    public class AdditionalGraphicsInfo
    {
        /// <summary>
        /// Backing delegate for Changed; the accessors below update it with a compare-exchange
        /// loop.
        /// </summary>
        private ChangedHandler onChanged = null;

        private IApplicationConnection _appConnection;

        private EngineContextID _engineContext;

        private bool _isDirty;
        private int _version;

        private GlobalTrendInfo _trend;

        private LineGraphicsItemsInfoCollection _lineItems;

        public event ChangedHandler Changed
        {
            add
            {
                // The loop reads the current delegate, builds the combined one, and swaps it in
                // only if the field still holds what was read. Otherwise it retries with the value
                // another thread stored.
                ChangedHandler h = onChanged;
                ChangedHandler n = null;
                do
                {
                    n = h;
                    ChangedHandler v = (ChangedHandler)Delegate.Combine(n, value);
                    h = System.Threading.Interlocked.CompareExchange(ref onChanged, v, n);
                } while (h != (object)n);
            }
            remove
            {
                ChangedHandler h = onChanged;
                ChangedHandler n = null;
                do
                {
                    n = h;
                    // Removing a handler that is not in the list yields the same delegate, and the
                    // loop still exits after one successful swap.
                    ChangedHandler v = (ChangedHandler)Delegate.Remove(n, value);
                    h = System.Threading.Interlocked.CompareExchange(ref onChanged, v, n);
                } while (h != (object)n);
            }
        }

        internal IApplicationConnection AppConnection
        {
            get { return _appConnection; }
        }

        internal EngineContextID EngineContext
        {
            get { return _engineContext; }
        }

        /// <summary>
        /// Not serialized. Setting it pushes the same flag down to the trend and the line items,
        /// which must both be non-null, so clearing it clears the whole tree.
        /// </summary>
        [XmlIgnore]
        public bool IsDirty
        {
            get { return _isDirty; }
            set 
            {
                _isDirty = value;

                _trend.IsDirty = value;
                _lineItems.IsDirty = value;
            }
        }

        [XmlElement("version")]
        public int Version
        {
            // The constructor starts it at 1.
            get { return _version; }
            set { _version = value; }
        }

        [XmlElement("trend")]
        public GlobalTrendInfo Trend
        {
            get { return _trend; }
            set 
            {
                // Moves the Changed subscription from the old trend to the new one. Unlike
                // LineItems, this setter neither marks the object dirty nor raises Changed.
                if (object.ReferenceEquals(_trend, value) == false)
                    _trend.Changed -= changed;

                _trend = value;

                if (_trend != null)
                    _trend.Changed += changed;
            }
        }

        public LineGraphicsItemsInfoCollection LineItems
        {
            get { return _lineItems; }
            set
            {
                if (object.ReferenceEquals(_lineItems, value) == false)
                    _lineItems.Changed -= changed;

                _lineItems = value;

                if (_lineItems != null)
                    _lineItems.Changed += changed;

                // Replacing the collection counts as a change: the object is marked dirty and
                // Changed is raised.
                _isDirty = true;
                OnObjectChanged();
            }
        }

        public void SetConnectionAndEngineContext(IApplicationConnection appConnection,
                                                  EngineContextID engineContext)
        {
            _appConnection = appConnection;
            _engineContext = engineContext;
        }

        public AdditionalGraphicsInfo()
            : this(null)
        {
        }

        /// <summary>
        /// The table is passed only to the line-items collection. Both children get a
        /// back-reference to this object, and BindEvents then hooks their Changed events.
        /// </summary>
        public AdditionalGraphicsInfo(IColorTable table)
        {
            _appConnection = null;
            _engineContext = null;

            _version = 1;

            _trend = new GlobalTrendInfo(this);

            _lineItems = new LineGraphicsItemsInfoCollection(this, table);

            BindEvents();
        }

        /// <summary>
        /// Any failure (path, access, serialization) is passed on to the caller, so a file that
        /// was not written is reported.
        /// </summary>
        public void SerializeToFile(string fileName)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(AdditionalGraphicsInfo));

                using (TextWriter textWriter = new StreamWriter(fileName))
                {
                    serializer.Serialize(textWriter, this);
                    textWriter.Close();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// On any failure this returns string.Empty instead of throwing, so an empty result is the
        /// only sign of an error.
        /// </summary>
        public string SerializeToString()
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(AdditionalGraphicsInfo));
                // Starts with room for 8192 characters to limit buffer growth during
                // serialization.
                StringBuilder stringBuilder = new StringBuilder(1024 * 8);

                using (TextWriter stringWriter = new StringWriter(stringBuilder))
                {
                    serializer.Serialize(stringWriter, this);
                    stringWriter.Close();

                    return stringBuilder.ToString();
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns null on any failure, for example a missing file or malformed XML, and also when
        /// the root does not deserialize as this type.
        /// </summary>
        public static AdditionalGraphicsInfo DeserializeFromFile(string fileName)
        {
            try
            {
                using (TextReader textReader = new StreamReader(fileName))
                {
                    XmlSerializer deserializer = new XmlSerializer(typeof(AdditionalGraphicsInfo));
                    AdditionalGraphicsInfo info = deserializer.Deserialize(textReader) as AdditionalGraphicsInfo;
                    textReader.Close();

                    if (info != null)
                    {
                        // The back-reference is set first, then events are bound on the
                        // deserialized tree.
                        info.SetAdditionalInfoIntoChildren();
                        info.BindEvents();
                    }

                    return info;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static AdditionalGraphicsInfo DeserializeFromString(string xmlDefinition)
        {
            try
            {
                using (TextReader textReader = new StringReader(xmlDefinition))
                {
                    XmlSerializer deserializer = new XmlSerializer(typeof(AdditionalGraphicsInfo));
                    AdditionalGraphicsInfo info = deserializer.Deserialize(textReader) as AdditionalGraphicsInfo;
                    textReader.Close();

                    if (info != null)
                    {
                        info.SetAdditionalInfoIntoChildren();
                        info.BindEvents();
                    }

                    return info;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Each call adds one more subscription to each child's Changed and asks the children to
        /// bind their own events.
        /// </summary>
        public void BindEvents()
        {
            if (_trend != null)
            {
                _trend.Changed += changed;
                _trend.BindEvents();
            }

            if (_lineItems != null)
            {
                _lineItems.Changed += changed;
                _lineItems.BindEvents();
            }
        }

        public void UnbindEvents()
        {
            // Mirrors BindEvents, removing this object's handler from both children and unbinding
            // theirs.
            if (_trend != null)
            {
                _trend.Changed -= changed;
                _trend.UnbindEvents();
            }

            if (_lineItems != null)
            {
                _lineItems.Changed -= changed;
                _lineItems.UnbindEvents();
            }
        }

        /// <summary>
        /// Copies the dirty flag, trend and line items from another instance into this one and
        /// returns this for chaining. Changed is raised only if the copied flag is true. Version,
        /// connection and engine context are not copied.
        /// </summary>
        public AdditionalGraphicsInfo Copy(AdditionalGraphicsInfo copied)
        {
            _isDirty = copied._isDirty;

            _trend.Copy(copied._trend);
            _lineItems.Copy(copied._lineItems);

            if (_isDirty == true)
                OnObjectChanged();

            return this;
        }

        private void OnObjectChanged()
        {
            // The flag is set before the handlers run, so they already see IsDirty as true.
            _isDirty = true;

            if (onChanged != null)
                onChanged(this);
        }

        private void SetAdditionalInfoIntoChildren()
        {
            // The line items get the back-reference only when a trend exists.
            if (_trend != null)
            {
                _trend.GraphicsInfo = this;
                _lineItems.GraphicsInfo = this;
            }
        }

        public List<ContextObjLabelInfoPair> GetVariableIDsForUpdate(IApplicationConnection connection,
                                                                     EngineContextID engineContext)
        {
            // Collects the trend's label first, then each line item's label, in
            // ItemsForSerialization order, but only those with a non-empty variable ID. With none,
            // the list is empty.
            List<ContextObjLabelInfoPair> result = new List<ContextObjLabelInfoPair>();

            if (_trend != null &&
                _trend.Label != null &&
                _trend.Label.VariableContextObjectID != ContextObjectID.Empty)
            {
                result.Add(new ContextObjLabelInfoPair(_trend.Label.VariableContextObjectID,
                                                       _trend.Label));
            }

            foreach (LineGraphicsItemInfo lineItem in _lineItems.ItemsForSerialization)
            {
                if (lineItem.Label != null &&
                    lineItem.Label.VariableContextObjectID != ContextObjectID.Empty)
                {
                    result.Add(new ContextObjLabelInfoPair(lineItem.Label.VariableContextObjectID,
                                                           lineItem.Label));
                }
            }

            return result;
        }

        /// <summary>
        /// One shared handler for both the trend's and the line items' Changed events.
        /// </summary>
        private void changed(object sender)
        {
            _isDirty = true;
            OnObjectChanged();
        }
    }

    /// <summary>
    /// Pairs a variable object ID with the label that shows it. The ID can be changed later, but
    /// the label is fixed at construction.
    /// </summary>
    public class ContextObjLabelInfoPair
    {
        private ContextObjectID _objectID;

        private LabelInfo _label;

        public ContextObjectID ObjectID
        {
            get { return _objectID; }
            set { _objectID = value; }
        }

        public LabelInfo Label { get { return _label; } }

        public ContextObjLabelInfoPair(ContextObjectID objectID, LabelInfo label)
        {
            _objectID = objectID;
            _label = label;
        }
    }
}

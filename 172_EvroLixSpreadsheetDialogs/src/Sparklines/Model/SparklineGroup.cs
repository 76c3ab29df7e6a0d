/*
 * XML-serializable model of a sparkline group, holding the shared style, axis data source,
 * grouping direction, the sparklines and which one is active. Groups come only from the Create
 * factories, each adding one default sparkline and setting the style, or from Deserialize.
 * Deserialize first reads the XML as it is and, on any exception, retries after renaming three old
 * xsi:type values. After loading, it lets the active sparkline's fill info rebuild its object
 * references. Clone makes an independent copy by round-tripping through XML, while ShallowCopyFrom
 * shares the other group's objects.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using EvroLix.Forms.Colors;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Model
{
    public class SparklineGroup : ICloneable
    {
        private int _id = -1;

        [XmlElement("ID")]
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        private SparklineStyle _style = new SparklineStyle();

        [XmlElement("Style")]
        public SparklineStyle Style
        {
            get { return _style; }
            set { _style = value; }
        }

        [XmlAttribute("axisDataSource")]
        private string _axisDataSource = string.Empty;

        public string AxisDataSource
        {
            get { return _axisDataSource; }
            set { _axisDataSource = value; }
        }

        [XmlAttribute("axisDataSourceType")]
        private AxisDataSourceType _axisDataSourceType;

        public AxisDataSourceType AxisDataSourceType
        {
            get { return _axisDataSourceType; }
            set { _axisDataSourceType = value; }
        }

        private GroupingDirection _direction;

        [XmlAttribute("groupingDirection")]
        public GroupingDirection Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        private List<Sparkline> _sparklines;

        [XmlArray("Sparklines")]
        [XmlArrayItem("Sparkline", typeof(Sparkline))]
        public List<Sparkline> Sparklines
        {
            get { return _sparklines; }
            set { _sparklines = value; }
        }

        private int _activeSparklineIndex;

        [XmlAttribute("activeSparklineIndex")]
        public int ActiveSparklineIndex
        {
            get { return _activeSparklineIndex; }
            set { _activeSparklineIndex = value; }
        }

        public Sparkline ActiveSparkline
        {
            // Indexes the list directly, so a null list or an index outside it throws instead of
            // returning null.
            get { return _sparklines[_activeSparklineIndex]; }
        }

        private SparklineGroup()
        {
        }

        private void AddOneSparkline()
        {
            // Replaces any existing list with one holding a single default Sparkline, so
            // ActiveSparklineIndex 0, the int default, points at it.
            _sparklines = _sparklines = new List<Sparkline>(1);
            _sparklines.Add(new Sparkline());
        }

        /// <summary>
        /// Each factory sets the chart type on the new group's style. Line also shows markers with
        /// ColorIndex(2), Benchmark shows negatives, and WinLoss shows markers.
        /// </summary>
        public static SparklineGroup CreateLineSparkline()
        {
            SparklineGroup model = new SparklineGroup();
            SparklineStyle style = model.Style;
            model.AddOneSparkline();

            style.Type = SparklineType.Line;
            style.Markers.Display = true;
            style.Markers.Color = new ColorIndex(2);
            return model;
        }

        public static SparklineGroup CreateColumnSparkline()
        {
            SparklineGroup model = new SparklineGroup();
            SparklineStyle style = model.Style;
            model.AddOneSparkline();

            style.Type = SparklineType.Column;
            return model;
        }

        public static SparklineGroup CreateBenchmarkSparkline()
        {
            SparklineGroup model = new SparklineGroup();
            SparklineStyle style = model.Style;
            model.AddOneSparkline();

            style.Type = SparklineType.Benchmark;
            style.Negative.Display = true;
            return model;
        }

        public static SparklineGroup CreateWinLossSparkline()
        {
            SparklineGroup model = new SparklineGroup();
            SparklineStyle style = model.Style;
            model.AddOneSparkline();

            style.Type = SparklineType.WinLoss;
            style.Markers.Display = true;
            return model;
        }

        public static SparklineGroup CreateBarSparkline()
        {
            SparklineGroup model = new SparklineGroup();
            SparklineStyle style = model.Style;
            model.AddOneSparkline();

            style.Type = SparklineType.Bar;

            return model;
        }

        public string Serialize()
        {
            // Writes the whole object graph through its public XML-mapped members into one string.
            XmlSerializer serialize = new XmlSerializer(typeof(SparklineGroup));
            StringWriter result = new StringWriter();
            serialize.Serialize(result, this);
            return result.ToString();
        }

        /// <summary>
        /// Deserializes the Xml string into a model object.
        /// Tries to translate the MemberElementDefinition, FormulaElementDefinition, and CustomFormulaElementDefinition xml as well.
        /// </summary>
        /// <param name="sparklineXmlDefinition"> Xml string to deserialize. </param>
        public static SparklineGroup Deserialize(string sparklineXmlDefinition)
        {
        // the following code is here for backward compatibility. it is not removed 
        // in order to save effort during the migration process.
            try
            {
                // Any exception here, not only an unknown type, leads to the translation retry.
                return DeserializeInternal(sparklineXmlDefinition);
            }
            catch (Exception)
            {
                // If the retry also fails, its exception propagates to the caller.
                sparklineXmlDefinition = TranslateOldClassNames(sparklineXmlDefinition);
                return DeserializeInternal(sparklineXmlDefinition);
            }
        }

        private static SparklineGroup DeserializeInternal(string sparklineXmlDefinition)
        {
            SparklineGroup model = null;
            XmlSerializer serialize = new XmlSerializer(typeof(SparklineGroup));

            using (StringReader stringReader = new StringReader(sparklineXmlDefinition))
            using (XmlTextReader xmlReader = new XmlTextReader(stringReader))
            {
                // A null resolver keeps the reader from fetching external entities or DTDs.
                xmlReader.XmlResolver = null;
                model = serialize.Deserialize(xmlReader) as SparklineGroup;
            }
            // update Sparkline-DataspaceFillInfo object references
            if (model != null && model.ActiveSparkline != null && model.ActiveSparkline.DataspaceFillInfo != null)
                model.ActiveSparkline.DataspaceFillInfo.UpdateObjectReferencesAfterDeserialize();
            return model;
        }

        private static string TranslateOldClassNames(string sparklineXmlDefinition)
        {
            // Plain text replacement that matches only this exact attribute text, with the xsi
            // prefix and double quotes. For example, xsi:type="MemberElementDefinition" becomes
            // xsi:type="ElementDefinitionMember".
            sparklineXmlDefinition = sparklineXmlDefinition.Replace("xsi:type=\"MemberElementDefinition\"", "xsi:type=\"ElementDefinitionMember\"");
            sparklineXmlDefinition = sparklineXmlDefinition.Replace("xsi:type=\"FormulaElementDefinition\"", "xsi:type=\"ElementDefinitionFormula\"");
            sparklineXmlDefinition = sparklineXmlDefinition.Replace("xsi:type=\"CustomFormulaElementDefinition\"", "xsi:type=\"ElementDefinitionCustomFormula\"");

            return sparklineXmlDefinition;
        }

        public object Clone()
        {
            // The round trip creates new objects for everything the serializer writes, and members
            // it does not write come back with their defaults.
            return SparklineGroup.Deserialize(Serialize());
        }

        /// <summary>
        /// Copies references, so afterwards both groups share the same style and sparkline list,
        /// and changes made through one are visible through the other.
        /// </summary>
        public virtual void ShallowCopyFrom(SparklineGroup model)
        {
            _id = model._id;
            _style = model._style;
            _axisDataSource = model._axisDataSource;
            _axisDataSourceType = model.AxisDataSourceType;
            _direction = model._direction;
            _sparklines = model._sparklines;
            _activeSparklineIndex = model._activeSparklineIndex;
        }
    }
}

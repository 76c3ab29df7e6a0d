/*
 * Holds the settings of one sparkline as an XML-serializable record. The id, data source and
 * benchmark value are written as attributes, while the containing cell and the dataspace fill info
 * are written as child elements. Each property is backed by a field that already has a starting
 * value.
 */
using EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo;
using System.Xml.Serialization;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Model
{
    public class Sparkline
    {
        /// <summary>
        /// Starts at -1 until a caller or the deserializer assigns an id.
        /// </summary>
        private int _sparklineID = -1;

        /// <summary>
        /// Sparkline Id
        /// </summary>
        [XmlAttribute("id")]
        public int SparklineID
        {
            get { return _sparklineID; }
            set { _sparklineID = value; }
        }

        private string _dataSource = string.Empty;

        /// <summary>
        /// Sparkline DataSourceCell. Reference of the DataSource object
        /// </summary>
        [XmlAttribute("dataSource")]
        public string DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; }
        }

        /// <summary>
        /// Empty until set, like the data source.
        /// </summary>
        private string _benchmarkValue = string.Empty;

        /// <summary>
        /// Sparkline BenchmarkValueCell. Reference of the BenchmarkValue object
        /// </summary>
        [XmlAttribute("benchmarkValue")]
        public string BenchmarkValue
        {
            get { return _benchmarkValue; }
            set { _benchmarkValue = value; }
        }

        private CellReference _containingCell = CellReference.Empty;

        /// <summary>
        /// Sparkline ContainingCell.
        /// </summary>
        [XmlElement("ContainingCell")]
        public CellReference ContainingCell
        {
            get { return _containingCell; }
            set { _containingCell = value; }
        }

        /// <summary>
        /// Each instance creates its own fill info, so two sparklines never share one unless the
        /// setter assigns the same object to both.
        /// </summary>
        private DataspaceFillInfo.DataspaceFillInfo _dataspaceFillInfo = new DataspaceFillInfo.DataspaceFillInfo();

        /// <summary>
        /// Sparkline DataspaceFillInfo. <see cref="EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.DataspaceFillInfo"/>
        /// </summary>
        [XmlElement("DataspaceFillInfo")]
        public Model.DataspaceFillInfo.DataspaceFillInfo DataspaceFillInfo
        {
            get { return _dataspaceFillInfo; }
            set { _dataspaceFillInfo = value; }
        }
    }
}

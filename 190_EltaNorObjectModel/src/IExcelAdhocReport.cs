using System.Xml;
using AlnoLix.ObjectModel;

namespace EltaNor.ObjectModel
{
    /// <summary>
    /// An interface representing an Excel ad hoc report, which is a report definition in XML format.
    /// </summary>
    public interface IExcelAdhocReport : IReport
    {
        /// <summary>
        /// The Excel ad hoc report definition.
        /// </summary>
        XmlDocument Definition
        {
            // Setting the definition replaces the whole XML document.
            get;
            set;
        }
    }
}

using System.Xml;

using AlnoLix.Tree;
using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Visual report style as part of the report catalog
    /// </summary>
    public interface IReportStyle : IReportBase
    {
        #region Read-write

        /// <summary>
        /// Style definition as XML.
        /// </summary>
        XmlDocument Definition { get; set; }

        #endregion
    }
}

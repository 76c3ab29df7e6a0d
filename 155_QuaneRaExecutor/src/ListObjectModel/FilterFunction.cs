using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;


namespace QuaneRa.Executor.ListObjectModel
{
    /// <summary>
    /// Filter function
    /// </summary>
    public enum FilterFunction
    {
        /// <summary>
        /// Error comes first, so it is the default value of this enum.
        /// </summary>
        [XmlEnum("Error")]
        FilterFunction_Error,
        /// <summary>
        /// Members will be selected according to at least one Filter
        /// </summary>
        [XmlEnum("Or")]
        FilterFunction_Or,
        /// <summary>
        /// Members will be selected according to all Filters
        /// </summary>
        [XmlEnum("And")]
        FilterFunction_And
    }
}

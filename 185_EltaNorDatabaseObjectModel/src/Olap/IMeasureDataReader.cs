using System;

namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Summary description for IMeasureDataReader.
    /// </summary>
    public interface IMeasureDataReader : IOlapDataReader
    {
        /// <summary>
        /// Unique Name of the measure
        /// </summary>
        string MEASURE_UNIQUE_NAME { get;}
        /// <summary>
        /// Caption of measure
        /// </summary>
        string MEASURE_CAPTION { get;}
        /// <summary>
        /// Description of measure
        /// </summary>
        string DESCRIPTION { get;}
        /// <summary>
        /// Type of measure(Always Regular Measure Type)
        /// </summary>
        MemberType MEMBER_TYPE { get;}
    }
}

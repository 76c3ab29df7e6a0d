using EltaNor.DatabaseInterfaces.ODBO;

namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Reads the measures schema rowset of a cube through an ODBO reader; every row is a measure.
    /// </summary>
    internal class MeasureDataReader : OlapDataReader, IMeasureDataReader
    {
        public MeasureDataReader(IODBODataReader reader)
        {
            m_reader = reader;
        }

        public string MEASURE_UNIQUE_NAME
        {
            get { return this["MEASURE_UNIQUE_NAME"] as string; }
        }

        public string MEASURE_CAPTION
        {
            get { return this["MEASURE_CAPTION"] as string; }
        }

        public string DESCRIPTION
        {
            get { return this["DESCRIPTION"] as string; }
        }

        public MemberType MEMBER_TYPE
        {
            get { return MemberType.Measure; }
        }
    }
}

/*
 * Holds one cell value to write back, addressed by row and column; the value is stored raw and
 * encoded by Command.xmlEncode on every read of Value.
 */
namespace EvroLix.WebServices.Commands
{
    public class WriteBackValue
    {
        private readonly int m_iRow = -1;
        private readonly int m_iColumn = -1;
        private readonly string m_strValue = "";

        public int Row{get{return m_iRow;}}
        public int Column { get { return m_iColumn; } }
        public string Value { get { return Command.xmlEncode(m_strValue); } }

        public WriteBackValue(int row, int column,  string sValue)
        {
            m_iRow = row;
            m_iColumn = column;
            m_strValue = sValue;            
        }
    }
}

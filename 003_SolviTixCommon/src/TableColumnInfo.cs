/*
 * Holds the description of one table column: its identifier, data type, whether it allows null,
 * and an optional size, all set once by a constructor and then only readable;
 * TableHandler.CreateTable hands an array of these to a create-table statement builder.
 */
namespace SolviTix.Common
{
    public class TableColumnInfo 
    {
        private string _id;
        private ColumnDataType _dataType;
        private bool _allowNull;
        private int _size;

        public TableColumnInfo(string id, ColumnDataType dataType, bool allowNull)
        {
            _id = id;
            _dataType = dataType;
            _allowNull = allowNull;
            // No size was given, so -1 marks the size as unset; the other constructor stores
            // whatever size it receives without any range check.
            _size = -1;
        }

        public TableColumnInfo(string id, ColumnDataType dataType, bool allowNull, int size)
        {
            _id = id;
            _dataType = dataType;
            _allowNull = allowNull;
            _size = size;
        }

        public string Id
        {
            get { return _id; }
        }

        public bool AllowNull
        {
            get { return _allowNull; }
        }

        public int Size
        {
            get { return _size; }
        }

        public ColumnDataType DataType
        {
            get { return _dataType; }
        }


        public enum ColumnDataType 
        {
            DBLong,
            DBInteger,
            DBString,
            DBBoolean,
            DBFloat,
            DBDouble,
            DBBlob,
            DBMemo,
            DBDate,
            DBUnique,
            DbTimestamp
        }
    }
}

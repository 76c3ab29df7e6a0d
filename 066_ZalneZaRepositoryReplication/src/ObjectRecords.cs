/*
 * Groups the DataSets loaded for one object type, one per table kind, and releases them together
 * through Close.
 */
using System.Data;

namespace ZalneZa.Repository.Replication
{
    internal class ObjectRecords
    {
        public ObjectRecords()
        {
            TableY = null;
            TableH = null;
            TableX = null;
            TableO = null;
            ObjectType = null;
            Table = null;
        }

        /// <summary>
        /// Clears and disposes each DataSet that is set, but leaves the properties referring to the
        /// disposed sets, so the instance should not be reused afterwards.
        /// </summary>
        public void Close()
        {
            if (Table != null)
            {
                Table.Clear();
                Table.Dispose();
            }

            if (TableO != null)
            {
                TableO.Clear();
                TableO.Dispose();
            }

            if (TableX != null)
            {
                TableX.Clear();
                TableX.Dispose();
            }

            if (TableH != null)
            {
                TableH.Clear();
                TableH.Dispose();
            }
            if (TableY != null)
            {
                TableY.Clear();
                TableY.Dispose();
            }
        }

        /// <summary>
        /// Public setters: any DataSet assigned here is cleared and disposed by Close.
        /// </summary>
        public string ObjectType { get; set; }
        public DataSet Table { get; set; }
        public DataSet TableO { get; set; }
        public DataSet TableX { get; set; }
        public DataSet TableH { get; set; }
        public DataSet TableY { get; set; }
    }
}

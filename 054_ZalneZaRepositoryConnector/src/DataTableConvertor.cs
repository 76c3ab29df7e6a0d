/*
 * Converts DataTable contents into ArrayList and List forms, passing each cell or row through a
 * convertor function. The default convertor turns DBNull into null, turns Guid values and
 * 36-character GUID strings into ObjectId, and leaves every other value as it is. The overloads
 * without a convertor only forward to the ones that take one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Database;

namespace ZalneZa.Repository.Connector
{
    /// <summary>
    /// Repræsentation class for HelperMethods. 
    /// </summary>
    public class DataTableConvertor
    {
        #region Public Methods
        public static ArrayList ColumnToArrayList(DataTable dataTable, Int32 columnIndex)
        {
            return ColumnToArrayList(dataTable, columnIndex, DefaultConvertor);
        }

        public static ArrayList ColumnToArrayList(DataTable dataTable, Int32 columnIndex, Func<object, object> objectConvertor)
        {
            ArrayList retVal = null;

            // An empty table returns null, not an empty list, and so does a column index past the
            // last column; for example, index 3 on a three-column table gives null.
            if (dataTable.Rows.Count > 0)
            {
                if (columnIndex >= dataTable.Columns.Count)
                {
                    retVal = null;
                }
                else
                {
                    retVal = new ArrayList();
                    foreach (DataRow row in dataTable.Rows)
                    {
                        retVal.Add(objectConvertor(row[columnIndex]));
                    }
                }
            }
            return retVal;
        }

        public static List<ArrayList> RowsToList(DataTable dataTable)
        {
            // DefaultConvertor here binds to the public DataRow overload, so each row becomes an
            // ArrayList of converted cells.
            return RowsToList(dataTable, DefaultConvertor);
        }

        public static List<T> RowsToList<T>(DataTable dataTable, Func<DataRow, T> rowConvertor)
        {
            // A null table gives null, while an empty table gives an empty list, unlike
            // ColumnToArrayList.
            if (dataTable != null)
            {
                List<T> retVal = new List<T>();
                foreach (DataRow row in dataTable.Rows)
                {
                    retVal.Add(rowConvertor(row));
                }
                return retVal;
            }
            return null;
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Converts the values from DataRow to custom value type. 
        /// This convertion is used by default because Non Convertable types cannot hold on to System.DBNull
        /// </summary>
        /// <param name="objects">DataRow</param>
        /// <returns>ArrayList</returns>
        public static ArrayList DefaultConvertor(DataRow objects)
        {
            // Here the method group binds to the private object overload, so each cell in
            // ItemArray is converted on its own.
            return new ArrayList(objects.ItemArray.Select(DefaultConvertor).ToArray());

        }

        private static object DefaultConvertor(object o)
        {
            if (o is DBNull)
                return null;

            if (o is Guid)
                return new ObjectId(o.ToString());

            ObjectId objectId;
            // Only the 36-character hyphenated GUID form (8-4-4-4-12) is turned into an ObjectId;
            // strings of any other length are returned unchanged even if they might parse.
            if (o is string && ((string) o).Length == 36 && ObjectId.TryParse((string) o, out objectId))
                return objectId;

            return o;
        }
        #endregion
    }
}

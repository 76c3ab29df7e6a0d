using SolviTix.Common.ImportExport.Format;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolviTix.Common.ImportExport.ExporterClasses
{
    /// <summary>
    /// This class implements the HierarchyStringGenerator,
    /// and creates an indentation string for a
    /// table containing a self reference ManyToOne column.
    /// 
    /// e.g. 
    /// 1
    ///    2
    ///       3
    ///         5
    ///    4
    /// 
    /// (avoiding recursive reference table)
    /// </summary>
    public class SelfReferencedTableStringGenerator : HierarchyStringGenerator
    {
        public SelfReferencedTableStringGenerator(Transport transport, DbHandler dbHandler)
            :base(transport, dbHandler)
        {            
        }

        protected override void PrepareColumnInformation()
        {
            RecursionTable = Table;
            KeyColumn = TransportTools.GetSingleKeyColumn(Table);

            // If several many-to-one entries refer back to this table as parent, the last match
            // wins.
            foreach (TableClassManyToOne mto in RecursionTable.ManyToOne)
            {
                if (mto.TableRef == Table.Alias && mto.IsParentRef)
                {
                    // Only the first key column of the reference is used, so a single-column self
                    // reference is assumed.
                    RecursionParentColumn = TransportTools.GetColumnByName(RecursionTable, mto.Key[0].ColumnRef);
                }
            }

            // Only test for ParentColumn
            // As RecursionColumn is Table.Alias:KeyColumn.Name
            if (null == RecursionParentColumn)
            {
                throw new Exception(string.Format(g.PMC("Could not find recursion parent column for table {0}"), Table.Name));
            }
        }

        /// <summary>
        /// Table and RecursionTable are the same here. This returns the rows whose key equals the
        /// key of the given recursion row.
        /// </summary>
        protected override RowClass[] GetRows(RowClass recursionRow)
        {
            RowClassValue value = TransportTools.GetValueByColumn(recursionRow, KeyColumn.Name);
            RowClassValue currentRowValue = new RowClassValue(KeyColumn.Name, value.Value);
            List<ExportCondition> conditions = TransportTools.GetConditions(KeyColumn, currentRowValue);

            return TransportTools.GetRows(Transport, DbHandler, Table, conditions, false);
        }

        protected override RowClass[] GetRecursionRows(string id)
        {
            // Get row to examine
            RowClassValue rcv = new RowClassValue();
            rcv.Name = KeyColumn.Name;
            rcv.Value = id;

            List<ExportCondition> conditions = TransportTools.GetConditions(KeyColumn, rcv);
            // Indexing [0] throws when no row exists with the given id.
            RowClass row = TransportTools.GetRows(Transport, DbHandler, RecursionTable, conditions, false)[0];
            
            // Get value of the parent row in recursion table
            rcv = TransportTools.GetValueByColumn(row, RecursionParentColumn.Name);
            // The parent value is renamed to the key column so the next lookup finds the parent
            // row by its own key.
            rcv.Name = KeyColumn.Name;

            // A null or empty parent reference marks a root row, which ends the upward walk.
            if (string.IsNullOrEmpty(rcv.Value))
            {
                // No parent, return empty row
                return new List<RowClass>().ToArray();
            }

            // Get the row with the new value
            conditions = TransportTools.GetConditions(KeyColumn, rcv);
            return TransportTools.GetRows(Transport, DbHandler, RecursionTable, conditions, false);
        }
    }
}

/*
 * Decides what an import must do with a transported row: import it, import it with a new id,
 * update it, delete it, leave it alone or reject it. It does this by comparing the row's
 * identifiers with rows held in a per-table row cache. ProcessRow first runs ProcessReferences,
 * which rewrites foreign-key values to the key values of matching cached rows and rejects the row
 * if any referenced row is missing. It then rebuilds the row's key and identifier strings through
 * PrepareIdentifiers and picks a state according to the table's IdentifierInfo. Some decisions set
 * RedirectRow on an existing cached row and hand it back as the affected row, and
 * UpdateRowReferences follows that redirect when later rows reference it. For surrogate-key tables
 * the result depends on ParentRowState, which SetParentRowState has to set first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

using SolviTix.Common.ImportExport.Format;
using SolviTix.Common.Tools;

namespace SolviTix.Common.ImportExport.ImporterClasses
{
    class RowClassHandler
    {
        private static readonly IPMCLog _logger = PMCLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// References are resolved before the state is chosen, so the state logic sees the row with
        /// its foreign keys already rewritten. A single unresolved reference yields
        /// RowCannotBeImported and the cache is never consulted.
        /// </summary>
        public static RowState ProcessRow(DefinitionClass definition, TableClass table, RowClass row)
        {
            _logger.FineFormat("ProcessRow: start --- table '{0}'.", table.Name);

            bool result = ProcessReferences(definition, table, row);
            if (!result)
            {
                return RowState.RowCannotBeImported;
            }
            return ProcessRowWithoutReferences(definition, table, row);
        }

        /// <summary>
        /// Takes the row cache from TablesCache.Instance and discards the affected row. Callers
        /// that need the redirected cached row must use the overload with out parameters.
        /// </summary>
        public static RowState ProcessRowWithoutReferences(DefinitionClass definition, TableClass table, RowClass row)
        {
            RowClassCache cache = TablesCache.Instance.GetRowCache(table);
            RowState state;
            RowClass affectedRow;
            ProcessRowWithoutReferences(definition, cache, table, row, out state, out affectedRow);
            return state;
        }

        /// <summary>
        /// Identifiers are rebuilt with force=true so they reflect the row's current values,
        /// including any references rewritten just before this call.
        /// </summary>
        public static void ProcessRowWithoutReferences(DefinitionClass definition, RowClassCache cache, TableClass table, RowClass row, out RowState state, out RowClass affectedRow)
        {
            state = RowState.Unknown;
            affectedRow = null;

            PrepareIdentifiers(table, row, true);
            
            // The deleted flag wins over any cache lookup, and affectedRow stays null in this
            // case.
            if (row.Deleted)
            {
                _logger.Trace("ProcessRow: Row has deleted flag, set state to RowMustBeDeleted.");
                state = RowState.RowMustBeDeleted;
            }
            else
            {
                RowClass currentKeyRow;
                // When the key is not cached, currentKeyRow is null; only the branches that test
                // keyExists dereference it.
                bool keyExists = cache.TryGetValue(row.Key, out currentKeyRow);

                // The Unknown case, and any IdentifierInfo value not listed here, leave the state
                // at Unknown.
                switch (table.IdentifierInfo)
                {
                    case IdentifierInformation.IsIdent:
                        _logger.Trace("ProcessRow: Identifier information isIdent.");
                        GetStateIdentifierInformationIsIdent(table, cache, currentKeyRow, row, keyExists, out state, out affectedRow);
                        break;

                    case IdentifierInformation.Key:
                        _logger.Trace("ProcessRow: Identifier information key.");
                        GetStateIdentifierInformationKey(currentKeyRow, keyExists, out state, out affectedRow);
                        break;

                    case IdentifierInformation.SurrogateKey:
                        _logger.Trace("ProcessRow: Identifier information surrogatekey.");
                        GetStateIdentifierInformationSurrogateKey(currentKeyRow, row, keyExists, out state, out affectedRow);
                        break;

                    case IdentifierInformation.Unknown:
                        _logger.Trace("ProcessRow: row state unknown due to IdentifierInformation of table is unknown.");
                        state = RowState.Unknown;
                        break;
                }
            }

            _logger.FineFormat("ProcessRow: finnished --- state = '{0}'.", state.ToString());
        }


        /// <summary>
        /// For tables identified by key alone: a missing key means import, and a cached row means
        /// update only if it is initial database content, otherwise no action. The affected row is
        /// always null here.
        /// </summary>
        private static void GetStateIdentifierInformationKey(RowClass currentRow, bool rowExists, out RowState state, out RowClass affectedRow)
        {
            state = RowState.Unknown;
            affectedRow = null;

            if (!rowExists)
            {
                _logger.Trace("ProcessRow: Set state to 'RowMustBeImported'.");
                state = RowState.RowMustBeImported;
                return;
            }

            if (MustUpdateRow(currentRow)) 
            {
                _logger.Trace("ProcessRow: Set state to 'RowMustBeUpdated'.");
                state = RowState.RowMustBeUpdated;
                return;
            }

            _logger.Trace("ProcessRow: Set state to 'NoActionNecessary'.");
            state = RowState.NoActionNecessary;
            return;
    }

        /// <summary>
        /// Combines two lookups, one by key and one by identifier columns, into four cases. Every
        /// case except a full miss or an already matching row redirects an existing cached row to
        /// the incoming row and returns that cached row as affected.
        /// </summary>
        private static void GetStateIdentifierInformationIsIdent(TableClass table, RowClassCache cache, RowClass currentKeyRow, RowClass row, bool keyExists, out RowState state, out RowClass affectedRow)
        {
            state = RowState.Unknown;
            affectedRow = null;
            RowClass currentIsIdentRow;
            bool isIdentExists = cache.TryGetIsIdentValue(row, out currentIsIdentRow);



            if ( keyExists && isIdentExists )
            {  // Beide Komponenten sind identifikatoren und vorhanden
                // Both the key and the identifier match, so the decision rests on whether the row
                // found by identifier is initial database content.
                if (MustUpdateRow(currentIsIdentRow))
                {  // Update auf identifikator
                    _logger.Trace("ProcessRow: Set state to 'RowMustBeUpdated'.");
                    state = RowState.RowMustBeUpdated;
                    currentKeyRow.RedirectRow = row;
                    affectedRow = currentKeyRow;
                    // The incoming row adopts, position by position, the key values of the row
                    // that already carries its identifier. This relies on both rows listing their
                    // key values in the same order, and on the incoming row having at least as
                    // many.
                    for (int i = 0; i < currentIsIdentRow.KeyValues.Count; i++)
                    {
                        row.KeyValues[i].SetNewValue(currentIsIdentRow.KeyValues[i].Value);
                    }
                    // Rebuilds the identifiers so the key identifier string reflects the key
                    // values just copied in.
                    PrepareIdentifiers(table, row, true);
                }
                else
                {  // der bereits gefundene Eintrag stimmt bereits überein
                    _logger.Trace("ProcessRow: Set state to 'NoActionNecessary'.");
                    state = RowState.NoActionNecessary;
                }
                return;
            }

            if ( !keyExists && isIdentExists ) 
            {   // Der Schlüssel ist noch nciht vorhanden, es existiert aber eine Zeile mit dem Identifikator
                _logger.Trace("ProcessRow: Set state to 'NoActionNecessary'.");
                // The row found by identifier is redirected, so later rows referencing it take
                // their key values from the incoming row through UpdateRowReferences.
                currentIsIdentRow.RedirectRow = row;
                affectedRow = currentIsIdentRow;
                state = RowState.NoActionNecessary;
                return;
            }

            if (keyExists && !isIdentExists)  
            {  // Der Schlüssel ist bereits vorhanden, ein Identifikator wurde modifiziert.
                //  der Datensatz mit dem neuen Identifikator muss importiert werden. 
                // Der The bestehende Datensatz muss der Referenztabelle zugeordnet werden
                _logger.Trace("ProcessRow: Set state to 'RowMustBeImportedWithNewId'.");

                state = RowState.RowMustBeImportedWithNewId;
                // Redirecting the cached key row makes later references to it resolve to the row
                // imported with the new id.
                currentKeyRow.RedirectRow = row;
                affectedRow = currentKeyRow;
                return;
            }

            if ( !keyExists && !isIdentExists ) 
            {  // Es liegt weder der Schlüssel noch der Identifikator vor.
                _logger.Trace("ProcessRow: Set state to 'RowMustBeImported'.");
                state = RowState.RowMustBeImported;
                return;
            }
        }

        /// <summary>
        /// Surrogate-key rows are judged only as children of an upref parent. ParentRowState maps
        /// to a state; for example, a parent RowMustBeImportedWithNewId together with an existing
        /// cached row gives RowMustBeImportedWithNewId and redirects the cached row.
        /// </summary>
        private static void GetStateIdentifierInformationSurrogateKey(RowClass currentRow, RowClass row, bool rowExists, out RowState state, out RowClass affectedRow)
        {
            affectedRow = null;
            state = RowState.Unknown;

            /*
            If the Tranportfile uses a surrogatekey as Identifier it actually does not contain a absolutly unique
            identifier for the row, since the surrogatekey is not exported. 

            Because of that we do only allow a surrogatekey as Identifier in Tables with no outgoing references and
            only updates through upref rows, which are keyed through the upref primary relation.
            The primary relation in upref rows simultanousely refers to a absolutly unique row in the parent table.
            Since the upref rows live under the uperf_rows, which are again keyed over the primary relation in the parent table
            we will find in fact absolutly unique updates.
             */
            if (row.IsUpRefRow)
            {
                // Only in this branch is the cache result consulted; it decides between a plain
                // import and an import with a new id.
                if (row.ParentRowState == RowState.RowMustBeImported || row.ParentRowState == RowState.RowMustBeImportedWithNewId)
                {
                    if(!rowExists)
                    {
                        _logger.Trace("ProcessRow: parent row must be imported or imported with new id and row does not exist, therefore upref must be imported.");
                        state = RowState.RowMustBeImported;
                    }
                    else
                    {  
                        _logger.Trace("ProcessRow: parent row must be imported or imported with new id and row already exists, therefore upref must be imported with new id.");
                        state = RowState.RowMustBeImportedWithNewId;
                        currentRow.RedirectRow = row;
                        affectedRow = currentRow;
                    }
                }
                else if (row.ParentRowState == RowState.RowMustBeUpdated || row.ParentRowState == RowState.NoActionNecessary)
                {
                    // Gives RowMustBeUpdated whether or not a matching row exists in the cache.
                    _logger.Trace("ProcessRow: parent row must be updated or no action is necessary, therefore upref must be updated.");
                    state = RowState.RowMustBeUpdated;
                }
                else if (row.ParentRowState == RowState.RowCannotBeImported)
                {
                    _logger.Trace("ProcessRow: parent row cannot be imported, therefore upref cannot be imported.");
                    state = RowState.RowCannotBeImported;
                }
                else if (row.ParentRowState == RowState.Unknown)
                {
                    // Parent states not tested above, such as RowMustBeDeleted, also leave the
                    // state at Unknown.
                    _logger.Trace("ProcessRow: parent row status is unknown, therefore upref row status is unknown.");
                    state = RowState.Unknown;
                }
            }
            else
            {
                // A row that is not an upref keeps the state Unknown.
                _logger.Trace("ProcessRow: Error: calculates IdentifierInformationSurrogateKey although row is not an upref.");
            }
        }

        /// <summary>
        /// Must run on a parent's upref rows before they are evaluated for a surrogate-key table.
        /// It marks each row as an upref and stamps the parent's state; an empty array changes
        /// nothing.
        /// </summary>
        public static void SetParentRowState(RowClass[] rows, RowState parentRowState)
        {
            foreach (RowClass row in rows)
            {
                row.ParentRowState = parentRowState;
                row.IsUpRefRow = true;
            }
        }


        /// <summary>
        /// Without force, identifiers already initialized on the row are kept as they are.
        /// </summary>
        public static void PrepareIdentifiers(TableClass table, RowClass row)
        {
            PrepareIdentifiers(table, row, false);
        }
        /// <summary>
        /// Bereitet den internen Identifier der Zeile auf sowie die Referenzen des Identifiers der Zeile auf
        /// </summary>
        public static void PrepareIdentifiers(TableClass table, RowClass row, bool force)
        {
            // Recomputes when forced or never done: it collects the column names, picks the
            // matching values from the row, and stores the two identifier strings along with the
            // three value lists.
            if (force || !row.IdentifiersInitialized)
            {
                List<string> keys;
                List<string> isIdents;
                List<string> references;
                GetKeyAndIsIdentifierColumns(table, out keys, out isIdents, out references);

                List<RowClassValue> keyValues;
                List<RowClassValue> isIdentValues;
                List<RowClassValue> referenceValues;
                GetKeyAndIsIdentifierValues(row, keys, isIdents, references, out keyValues, out isIdentValues, out referenceValues);

                row.SetKeyInformation(
                    GetIdentifier(keyValues),
                    GetIdentifier(isIdentValues),
                    referenceValues,
                    isIdentValues,
                    keyValues);
            }
        }

        /// <summary>
        /// A matched row counts as needing an update only when it is initial database content; any
        /// other matched row is treated as already matching.
        /// </summary>
        public static bool MustUpdateRow(RowClass row)
        {
            return row.IsInitialDatabaseContent;
        }

        /// <summary>
        /// Joins the escaped values with '#'. For the values "a", null and "b#c" the loop appends
        /// "a", then "#NULL#", then "#b&amp;hash;c", giving "a#NULL##b&amp;hash;c". An empty list
        /// gives an empty string.
        /// </summary>
        public static String GetIdentifier(List<RowClassValue> values)
        {
            StringBuilder ident = new StringBuilder();
            bool first = true;
            foreach (RowClassValue value in values) 
            {
                if ( !first ) 
                {
                    ident.Append("#");
                }

                // Null and empty values produce the same token. The token carries its own trailing
                // '#', so the next separator doubles it.
                if (String.IsNullOrEmpty(value.Value))
                {
                    ident.Append("NULL#");
                }
                else
                {
                    ident.Append(GetIdentifier( value.Value ));
                }
                first = false;
            }
            return ident.ToString();
        }

        /// <summary>
        /// The argument must not be null; the list overload only calls this for non-empty values.
        /// </summary>
        public static String GetIdentifier(String value)
        {
            StringBuilder ident = new StringBuilder();
            // Escapes '&' before '#' so a value containing "&hash;" cannot collide with one
            // containing '#'. Example: "a#b" becomes "a&hash;b", while "a&hash;b" becomes
            // "a&amp;hash;b", so the two stay distinct.
            ident.Append(value.Replace("&", "&amp;").Replace("#", "&hash;"));
            return ident.ToString();
        }

        #region References

        /// <summary>
        /// Findet anhand der ManyToOne-Beziehungen die zugehörigen Einträge und aktualisiert Fk Referenzen
        /// </summary>
        /// <remarks>
        /// Kann auf Grund von hinzugefügten Schlüsselreferenzen fehlschlagen.
        /// </remarks>
        public static bool ProcessReferences(DefinitionClass definition, TableClass table, RowClass row)
        {
            _logger.Fine("ProcessReferences: start --- table = " + table.Name);
            // Both a null ManyToOne and an empty one end in true; an empty list simply skips the
            // loop.
            if (table.ManyToOne == null)
            {
                _logger.Fine("ProcessReferences: Table has no references.");
                _logger.Fine("ProcessReferences: finnished --- return true.");
                return true;
            }
            foreach (TableClassManyToOne mto in table.ManyToOne)
            {
                _logger.Trace("ProcessReferences: handle reference to table " + mto.Name);
                // Relations that fail the filter and validity check are skipped without failing
                // the row.
                if (TransportTools.IsFilteredAndValidManyToOne(row, mto.Key))
                {
                    List<RowClassValue> referenceValues = TransportTools.GetValuesByManyToOneRelation(row, mto.Key);
                    // A relation for which the row yields no values is skipped, not treated as a
                    // missing reference.
                    if (referenceValues.Count != 0)
                    {
                        TableClass referenceTable = TransportTools.GetPredefinedTable(definition, mto.TableRef);
                        RowClass referenceRow = GetMatchingRow(referenceTable, referenceValues);
                        // Stops at the first unresolved reference. Values rewritten for earlier
                        // relations of this row stay rewritten.
                        if (referenceRow == null) 
                        {
                            _logger.Fine("ProcessReferences: finnished --- return false."); 
                            return false;
                        }
                        UpdateRowReferences(row, mto, referenceRow);
                    }
                }
            }
            _logger.Fine("ProcessReferences: finnished --- return true.");
            return true;
        }

        /// <summary>
        /// Aktualisiert die einzelnen Referenzen einer Zeile
        /// </summary>
        private static void UpdateRowReferences(RowClass current, TableClassManyToOne mto, RowClass referenceRow)
        {
            // Follows a redirect one step only, so values come from the row that replaced the
            // cached one.
            RowClass actualRow = referenceRow;
            if (referenceRow.HasRedirectRow)
            {
                actualRow = referenceRow.RedirectRow;
            }
            List<TableClassManyToOneKey> refKeySearch = new List<TableClassManyToOneKey>(mto.Key);
            foreach (RowClassValue value in current.Value)
            {
                // Only keys without a filter value whose ColumnRef names this column are applied.
                // Columns tied to filtered keys keep their exported values.
                TableClassManyToOneKey noFilterKey = refKeySearch.Find(delegate(TableClassManyToOneKey key) { return ((key.ColumnRef == value.Name) && (String.IsNullOrEmpty(key.FilterValue))); });
                if (noFilterKey != null)
                {  
                    // Empty values stay empty, so an absent reference is not filled in. A
                    // non-empty value becomes the referenced row's PKColumn value; for example, an
                    // exported "C-17" becomes "42" when the matched row's PKColumn holds "42".
                    if (!String.IsNullOrEmpty(value.Value))
                    {
                        RowClassValue referenceValue = TransportTools.GetValueByColumn(actualRow, noFilterKey.PKColumn);
                        value.SetNewValue(referenceValue.Value);
                    }
                }
            }
        }
        #endregion


        #region Identifier Support

            /// <summary>
            /// Liefert die Schlüsselspalten, Isidentifierspalten und Fremdschlüsselspalten einer Tabelle sowie die zugehörigen Werte einer Eintragszeile
            /// </summary>
            public static void GetKeyAndIsIdentifierColumns(TableClass table, out List<string> keys, out List<string> isIdents, out List<string> references)
            {
                // Key columns take precedence: a column flagged both as key and as identifier is
                // listed only among the keys.
                keys = new List<string>();
                isIdents = new List<string>();

                foreach (ColumnClass column in table.Column)
                {
                    if (column.IsKey)
                    {
                        keys.Add(column.Name);
                    }
                    else if (column.IsIdentifierSpecified && column.IsIdentifier)
                    {
                        isIdents.Add(column.Name);
                    }
                }
                references = new List<string>();
                if (table.Set != null)
                {
                    foreach (TableClassSet set in table.Set)
                    {   // BeiFremdschlüsselbeziehungen, müssen bei der identifikation noch die referenzen und deren Identifikatoren aufgelöst werden.
                        foreach (TableClassSetKey key in set.Key)
                        {
                           // Reference columns exclude key and identifier columns, as well as keys
                           // with a filter value, and each column name appears once. Columns from
                           // Set relations are listed before those from ManyToOne relations.
                           if ( !keys.Contains(key.ColumnRef) 
                                && !isIdents.Contains(key.ColumnRef) 
                                && !references.Contains(key.ColumnRef)
                                && !key.HasFilterValue)
                            {
                                references.Add(key.ColumnRef);
                            }
                        }
                    }
                }

                if (table.ManyToOne != null)
                {
                    foreach (TableClassManyToOne manyToOne in table.ManyToOne)
                    {   // BeiFremdschlüsselbeziehungen, müssen bei der identifikation noch die referenzen und deren Identifikatoren aufgelöst werden.
                        foreach (TableClassManyToOneKey key in manyToOne.Key)
                        {
                            if (!keys.Contains(key.ColumnRef)
                                && !isIdents.Contains(key.ColumnRef)
                                && !references.Contains(key.ColumnRef)
                                && !key.HasFilterValue)
                            {
                                references.Add(key.ColumnRef);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Liefert anhand des Identifikators die im System vorhandene Zeile, so sie existiert
            /// </summary>
            public static RowClass GetMatchingRow(TableClass refTable, List<RowClassValue> values)
            {
                RowClass matchingRow = null;
                // Looks up the cache through ImportFactory.GetTablesCache. An empty cache returns
                // null without calling Find.
                RowClassCache rowCache = ImportFactory.GetTablesCache.GetRowCache(refTable);
                if (rowCache.Count == 0)
                {
                    return matchingRow;
                }
                return rowCache.Find(values);
            }

            /// <summary>
            /// Liefert die Schlüsselwerte, Isidentifikatorwerte und Referenzwerte einer Zeile
            /// </summary>
            private static void GetKeyAndIsIdentifierValues(RowClass row, List<string> keys, List<string> isIdents, List<string> references, out List<RowClassValue> keyValues, out List<RowClassValue> isIdentValues, out List<RowClassValue> referenceValues)
            {
                keyValues = new List<RowClassValue>();
                isIdentValues = new List<RowClassValue>();
                referenceValues = new List<RowClassValue>();
                // Values are collected in the order of row.Value, not in the order of the
                // column-name lists.
                foreach (RowClassValue value in row.Value)
                {
                    if (keys.Contains(value.Name))
                    {
                        keyValues.Add(value);
                    }
                    if (isIdents.Contains(value.Name))
                    {
                        isIdentValues.Add(value);
                    }
                    if (references.Contains(value.Name))
                    {
                        referenceValues.Add(value);
                    }
                    // Stops scanning once as many values have been found as column names were
                    // requested. If a requested column is missing from the row, the scan runs to
                    // the end.
                    if (isIdents.Count + keys.Count + references.Count == keyValues.Count + isIdentValues.Count + referenceValues.Count)
                    {
                        break;
                    }
                }
            }
        #endregion
    }
}

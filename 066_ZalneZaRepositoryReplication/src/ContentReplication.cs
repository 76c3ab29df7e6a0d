using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Replication;
using ZalneZa.Repository.Connector;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Commands;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Replication
{
    /// <summary>
    /// Replikation Inhalte
    /// </summary>
    internal sealed class ContentReplication : ReplicationBase
    {
        #region Konstanten 

        //--- identity specification 
        private const string IDENTITY_INSERT_COLUMN_ID = "ID";
        private const string IDENTITY_INSERT_COLUMN_INT64 = "Int64";
        
        //--- Subsystems
        private const string SsoSubsystemName = "SSO";
        private const string SecuritySubsystemName = "Security";
        #endregion 

        // holds the inital dataset 
        private DataSet            m_InitialFill = null;
        
        // transitional exception list while not having SQL Script to make proper exceptions
        private Hashtable m_EmptyCheckExceptions = new Hashtable();
        /// <summary>
        /// Konstruktor, erstellt Replikation im gewünschten Objektumfang.
        /// </summary>
        /// <param name="usageType">Replikationsumfang</param>
        public ContentReplication(ReplicationArea usageType)
        {
            Area = usageType;
        }

        #region Public Methoden

        /// <summary>
        /// exclude a table from deletion
        /// </summary>
        /// <param name="TargetTable">name of table</param>
        public void  NoDeleteOnTargetTable(string TargetTable)
        {
            // Table names in the delete order are kept in upper case, so the name is upper-cased
            // before the lookup; removing it leaves it out of DeleteTarget's loop.
            if (DeleteTableInfo.Contains(TargetTable.ToUpperInvariant()))
            {
                DeleteTableInfo.Remove(TargetTable.ToUpperInvariant());
            }
        }
        /// <summary>
        /// shared Medien, die zum selektierten Projekt gehören, löschen
        /// </summary>
        public void DeleteProjectSharedMedia(ObjectId projectId)
        {
            // Select on TableInfo throws IndexOutOfRangeException if no row named coSharedMedia
            // exists; nothing is deleted in that case.
            DataRow TableSet = WorkingSet.Tables["TableInfo"].Select("Name = 'coSharedMedia'")[0];

            // select for IDSharedMedia not belonging to project => this sharedMedia may not be deleted in target DB
            string notDeleteWhere = string.Format("select IDSharedmedia from coSharedmedia where IDApp <> '{0}'", projectId);
            //--- hoch-target-tabelle
            DeleteTargetTable(TableSet["NameHCS"].ToString(), "IDSharedmedia", notDeleteWhere);
            //--- main-target-tabelle
            DeleteTargetTable(TableSet["NameCS"].ToString(), "IDSharedmedia", notDeleteWhere);
            //--- overall-target-tabelle
            DeleteTargetTable(TableSet["NameOCS"].ToString(), "IDSharedmedia", notDeleteWhere);

            // Checkout entries use the same exclusion, so entries of shared media from other
            // projects survive.
            DeleteTargetCheckout(notDeleteWhere);
        }
        /// <summary>
        /// Tabellen im Zielschema (entsprechend überschreiben) löschen,
        /// Reihenfolge ist wichtig.
        /// </summary>
        public void DeleteTarget()
        {
            // alle Tabellen des Typs aus der Quelle sind im Arbeits-Dataset vorzuhalten 
            ReplicationTools.FillImportTableInfo (WorkingSet, TargetConnection);

            // Objekte im Zielsystem müssen nicht gelöscht werden, da der Importcode entscheidet, ob ein Update 
            // zu erfolgen hat.
            if ( Area == ReplicationArea.ConfigurationObjects)
            {
                // Configuration objects return before the connection check, so this area never
                // needs a target connection here.
                return;
            }

            // The cast to object forces a reference comparison, in case the interface type
            // overloads ==.
            if (TargetConnection == null)
            {
                throw new ReplicationTargetConnectionMissingException(GetType());
            }

            // Userzugehörigkeitstabelle für zu ersetzende Benutzer löschen 
            if (Area == ReplicationArea.UserObjects || Area == ReplicationArea.AllObjects)
            {
                // User and group membership tables are emptied before the generic delete order is
                // walked.
                DeleteTargetTableSet("oAuthObjUser");
            }

            // Userzugehörigkeitstabelle für zu ersetzende Gruppen löschen 
            if (Area == ReplicationArea.ContentObjects || Area == ReplicationArea.AllObjects)
            {
                DeleteTargetTableSet("cAuthObjUser");
            }
            
            // DeleteTableInfo holds the delete order read from the info tables; walking it in
            // sequence lets dependent tables go before the ones they reference.
            foreach (string tableName in DeleteTableInfo)
            {
                ApplicationContext.Log.Debug(GetType(), 2600, 
                    "delete content of table {0} started", tableName);
                DeleteTargetTableSet(tableName);
                ApplicationContext.Log.Debug(GetType(), 2600,
                    "delete content of table {0} finished", tableName);
            
            }
            // Called without an exclusion, so every checkout entry of the area's object types is
            // removed.
            DeleteTargetCheckout();
        }

        /// <summary>
        /// Prüfen, ob das Zielschema leer ist
        /// </summary>
        /// <returns>true, wenn alle Tabellen leer sind, ansonsten false</returns>
        public bool IsTargetEmpty()
        {
            return IsTargetEmpty(Area);
        }
        public bool IsTargetEmpty(ReplicationArea area)
        {
            if (TargetConnection == null)
            {
                throw new ReplicationTargetConnectionMissingException(GetType());
            }
            
            // All loaded tables collect in this one DataSet and are looked up by name.
            DataSet DelCheck = new DataSet();
            StringCollection importTableInfo = ReplicationTools.FillImportDependencyInfo(area , TargetConnection);
            // Tables listed in the initial fill may already hold that many rows and still count as
            // empty.
            Hashtable FillCountHash = this.GetFillCountHashTable();

            //--- immernoch nur gegen tabellen arbeiten 
            bool isEmpty = true;
            foreach (string dependTable in importTableInfo)
            {
                if (!m_EmptyCheckExceptions.Contains(dependTable))
                {
                    string hTableName = GetNameH(dependTable);
                    // An empty NameHCS means the table has no H table, so only the main table is
                    // checked.
                    if (hTableName != string.Empty)
                    {
                        ReplicationTools.LoadSourceTableForUpdate(DelCheck, TargetConnection, hTableName);
                        // Any row in an H table makes the target non-empty, because the initial
                        // fill allowance applies only to main tables.
                        if (DelCheck.Tables[hTableName].Rows.Count > 0)
                        {
                            isEmpty = false;
                            break;
                        }
                    }

                    ReplicationTools.LoadSourceTableForUpdate(DelCheck, TargetConnection, dependTable);
                    int FillTableCount = 0;
                    // Keys in FillCountHash are upper case, so the names in the dependency list
                    // must be upper case too to match.
                    if (FillCountHash.ContainsKey(dependTable))
                    {
                        FillTableCount = (int)FillCountHash[dependTable];
                    }
                    // Example: if the initial fill expects 3 rows, a table with 3 rows still
                    // counts as empty and one with 4 does not.
                    if (DelCheck.Tables[dependTable].Rows.Count > FillTableCount)
                    {
                        isEmpty = false;
                        break;
                    }
                }
            }
            return isEmpty;
        }
        #endregion 

        /// <summary>
        /// Identifizierung der Dateiklasse
        /// </summary>
        protected override string GetFileContentIdentifier()
        {
            return "DWCore content: " + Area.ToString();
        }

        /// <summary>
        /// gibt true, wenn tableName zum Subsystem subSystemName gehört
        /// </summary>
        /// <param name="tableName">Name der zu prüfenden Tabelle</param>
        /// <param name="subSystemName">subSystemName des Subsystems</param>
        private bool IsTableFromSubsystem(string tableName, string subSystemName)
        {
            try
            {
                // Table names in ContentTables are stored upper case; subSystemName is compared as
                // passed.
                DataRow[] tableRows = WorkingSet.Tables["ContentTables"].Select(string.Format("Name='{0}' and SubSys='{1}'", tableName.ToUpper(), subSystemName));
                return tableRows.Length > 0;
            }
            catch (Exception)
            {
                // Any failure, including a missing ContentTables table, counts as "not in the
                // subsystem", so the whole table gets emptied.
                return false;
            }
        }

        /// <summary>
        /// generelle Löschmethode für erst abhängige Ext-Tabelle, dann Hauptzieltabelle
        /// </summary>
        /// <param name="tableBaseName">Haupttablename</param>
        private void DeleteTargetTableSet(string tableBaseName)
        {
            if (TargetConnection == null)
            {
                throw new ReplicationTargetConnectionMissingException(GetType());
            }

            DataRow tableSet;
            try
            {
                //--- check whether element exists in replication info
                tableSet = WorkingSet.Tables["TableInfo"].Select("Name = '" + tableBaseName + "'")[0];
            }
            catch (Exception ex)
            {
                // The exception is rebuilt with the same type so callers catching that type still
                // work; this needs a constructor that takes one string.
                var error = (Exception)Activator.CreateInstance(ex.GetType(), string.Format("Error '{0}' while getting information about tableset '{1}' for deletion in target!", ex.Message, tableBaseName));
                throw error;
            }

            //--- Hole die UK-Info
            string baseUKName;
            using (DatabaseCommand GetUKName = TargetConnection.CreateCommand(string.Format("select Name from sField where IDTable = '{0}' and PK = '1'", tableSet["IDTable"]), CommandType.Text))
            {
                // The key field is the column with PK = '1'; if none exists ExecuteScalar returns
                // null and ToString throws.
                baseUKName = GetUKName.ExecuteScalar().ToString();
            }
            
            //--- first extproperties target table
            DeleteExtPropertyTargetTable(tableSet["NameYCS"].ToString(), tableBaseName, baseUKName);

            //--- Delete textbase table
            DeleteExtPropertyTargetTable(tableSet["NameXCS"].ToString(), tableBaseName, baseUKName);

            //--- hoch-target-tabelle
            DeleteMainTargetTable(tableSet["NameHCS"].ToString(), baseUKName);

            //--- main-target-tabelle
            DeleteMainTargetTable(tableSet["NameCS"].ToString(), baseUKName);

            //--- overall-target-tabelle
            DeleteMainTargetTable(tableSet["NameOCS"].ToString(), baseUKName);

        }

        /// <summary>
        /// eine Targettabelle löschen, die abhängige Tabelle einer Haupttabelle ist.
        /// Abhängige Tabelle = Im Core definierte Haupttabelle mit Bezeichnung Name+Any
        /// </summary>
        /// <param name="tableName">einen der tabellennamen mit Prefix, sonst einfach nichts tun</param>
        /// <param name="baseTableName">die im Core definierte Tabelle ohne prefix</param>
        /// <param name="baseTableUkName">der UK-Name im Core definierte Tabelle ohne prefix</param>
        private void DeleteExtPropertyTargetTable(string tableName, string baseTableName, string baseTableUkName)
        {
            DeleteTargetTable(tableName, 
                IDENTITY_INSERT_COLUMN_ID,
                string.Format("select ID from {0} where {1} in (select IDObject from sObjStatic)",baseTableName, baseTableUkName));
        }
        /// <summary>
        /// eine Targettabelle löschen, die Haupttabelle einer KernTabelle ist.
        /// Haupttabelle = Im Core definierte Haupttabelle mit Bezeichnung Name+x
        /// </summary>
        /// <param name="tableName">einen der tabellennamen mit Prefix, sonst einfach nichts tun</param>
        /// <param name="uniqueKeyName">der Unique Key der Tabelle uniqueKeyName, der gelöscht werden soll</param>
        private void DeleteMainTargetTable(string tableName, string uniqueKeyName)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                // No table of this kind exists for the set, so there is nothing to delete.
                return;
            }
            //--- if tableName is from SSO / Security subsystem ... don't delete the statics.
            //      the statics are provided by the datamodel script.
            if (IsTableFromSubsystem(tableName, SsoSubsystemName)
                || IsTableFromSubsystem(tableName, SecuritySubsystemName))
            {
                // SSO and Security statics come from the data model script, so rows for sObjStatic
                // objects are kept.
                DeleteTargetTable(tableName, uniqueKeyName, "select IDObject from sObjStatic");
            }
            else
            {
                DeleteTargetTable(tableName, uniqueKeyName);
            }
        }
        /// <summary>
        /// Löscht Einträge aus einer Tabelle. Löscht immer den Tabelleninhalt, wenn kein NotDeleteWhere
        /// angegeben wurde.
        /// </summary>
        /// <param name="tableName">Name der zu löschenden Tabelle</param>
        /// <param name="uniqueKeyName">Uniquekey der Tabelle, der für die NotDeleteWhere benötigt wird</param>
        /// <param name="notDeleteWhere">Select, der anzugeben hat, welche UniqueKeys der Tabelle nicht gelöscht werden sollen (optional)</param>
        private void DeleteTargetTable(string tableName, string uniqueKeyName, string notDeleteWhere = null)
        {
            if (TargetConnection == null)
            {
                throw new ReplicationTargetConnectionMissingException(GetType());
            }
            if (!string.IsNullOrEmpty(tableName))
            {
                string whereClause = string.Empty;
                if (!string.IsNullOrEmpty(notDeleteWhere))
                {
                    // Example: key "IDX" with a subselect S gives " where IDX not in (S)".
                    whereClause = string.Format(" where {0} not in ({1})", uniqueKeyName, notDeleteWhere);
                }
                try
                {
                    using (DatabaseCommand delTable = TargetConnection.CreateCommand(string.Format("delete from {0}{1}", tableName, whereClause), CommandType.Text))
                    {  
                        delTable.ExecuteNonQuery();
                    }
                }
                catch 
                {
                    // ---Table may have constraints => delete may not be possible, therefor delete single records
                    string getContentSql = string.Format("select {0} from {1}{2}", uniqueKeyName, tableName, whereClause);
                    using (IDataAdapterProxy myAdapter = TargetConnection.GetDataAdapter(getContentSql))
                    {
                        DataTable deletionTable = new DataTable();
                        myAdapter.Fill(deletionTable);
                        foreach (string uniqueKeyValue in (from DataRow row in deletionTable.Rows select row[0].ToString()))
                        {
                            try
                            {
                                using (DatabaseCommand delRow = TargetConnection.CreateCommand(
                                    string.Format("delete from {0} where {1} = '{2}'", tableName, uniqueKeyName, uniqueKeyValue), CommandType.Text)
                                    )
                                {
                                    // A row that still cannot be deleted is skipped silently, so
                                    // the table may be left partly filled.
                                    delRow.ExecuteNonQuery();
                                }
                            }
                            catch
                            { }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Löschen der Checkout-Einträge
        /// </summary>
        /// <param name="notDeleteWhere">select für nicht zu löschende Objekt-IDs</param>
        private void DeleteTargetCheckout(string notDeleteWhere = null)
        {
            // Prüflisten für alle Tabellensets leeren
                string deleteCommand = "Delete from sCheckout where IDObjType in (" + ReplicationTools.ObjTypeSelect(TargetConnection.Type, Area) + ")";
                // notDeleteWhere must return object IDs, because it is compared against IDObject.
                if (!string.IsNullOrEmpty(notDeleteWhere))
                {
                    deleteCommand += " and IDObject not in (" + notDeleteWhere + ")";
                }
                using (DatabaseCommand delTable = TargetConnection.CreateCommand(deleteCommand, CommandType.Text))
                {
                    delTable.ExecuteNonQuery();
                }
        }

        /// <summary>
        /// give list of tables with expected number of records after fill public content
        /// </summary>
        /// <returns>Hashtable containing tableName and recordcount</returns>
        private Hashtable GetFillCountHashTable()
        {
            Hashtable ExpectedRecordCounts = new Hashtable();
            // m_InitialFill is never assigned here; it must hold an InitialFill table or this
            // throws.
            foreach (DataRow fillRow in m_InitialFill.Tables["InitialFill"].Rows)
            {
                // The key is upper-cased to match the names in the dependency list; Add throws on
                // a duplicate table name.
                ExpectedRecordCounts.Add(fillRow["Table"].ToString().ToUpper(), int.Parse(fillRow["RecordCount"].ToString()));
            }

            return ExpectedRecordCounts;
        }

        /// <summary>
        /// gibt Namen der Haupttabelle
        /// </summary>
        /// <param name="tableName">beliebiger Tabellenname</param>
        /// <returns>Haupttabellenname</returns>
        private string GetNameH(string tableName)
        {
            if(TargetConnection == null)
            {
                throw new ReplicationTargetConnectionMissingException(GetType());
            }
            // Throws IndexOutOfRangeException when the table is not in TableInfo.
            DataRow tableSet = WorkingSet.Tables["TableInfo"].Select("Name = '" + tableName + "'")[0];
            return tableSet["NameHCS"].ToString();
        }
    }
}

/*
 * Loads one XML entry from the import archive into a DataTable and writes it into its target
 * database table. Import resolves the target name from the definition and creates the table if it
 * is missing or deletes all its rows if it exists. It then builds a SELECT * statement for that
 * table and lets the data adapter of the handler's command builder proxy write the loaded rows.
 * Progress is reported through the Progress event, and failures while clearing or updating are
 * logged and rethrown.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;

using SolviTix.Common.ImportExport.FileHandling;
using SolviTix.Common.ImportExport.Format;
using SolviTix.Common.Tools;


namespace SolviTix.Common.ImportExport.ImporterClasses {
    internal class FileContentImporter {
        private static readonly IPMCLog m_logger
            = PMCLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private DbHandler m_dbHandler;
        private ZipReader m_importFile;
        private DefinitionClass m_definition;

        public FileContentImporter(DbHandler dbHandler, ZipReader importFile,
                                   DefinitionClass definition) {
            m_dbHandler = dbHandler;
            m_importFile = importFile;
            m_definition = definition;
        }

        public event EventHandler<ProgressEventArgs> Progress;

        public Int32 Import(FileContentClass fileContent) {
            m_logger.FineFormat("Import: start --- table '{0}'.", fileContent.TableRef);
            DataTable tableData = new DataTable();
            StreamReader fileData = m_importFile.TryGetEntry(fileContent.FileRef);
            // The rows come from the archive entry named by FileRef and are read in full before
            // the target table is touched.
            tableData.ReadXml(fileData);

            m_logger.InfoFormat(Localization.PMCLog("Importing file {0} to table {1}"),
                                fileContent.FileRef, fileContent.TableRef);
            OnProgress(new ProgressEventArgs(String.Format(Localization.PMC("Importing file {0} to table {1}"),
                                                            fileContent.FileRef, fileContent.TableRef)));
            SelectSqlStatementBuilder statementBuilder
                = new SelectSqlStatementBuilder(m_dbHandler.GetSqlStringHelper());
            statementBuilder.AddWildcard();
            TableClass table = TransportTools.GetTableByName(m_definition, fileContent.TableRef);
            // If the definition renames the table, rows go to the new name: Name "A" with NewName
            // "B" gives tableName "B", and the existence check, the create and the delete all use
            // that name.
            String tableName = (table.HasNewName) ? table.NewName : table.Name;

            // The existing-table branch removes every current row, so the import replaces the
            // table's content rather than merging with it.
            if (!DBTools.TableExists(m_dbHandler, tableName)) {
                TransportTools.CreateTable(m_dbHandler, m_definition, tableName);
            } else {
                //Table exist --- clear all data.
                DeleteSqlStatementBuilder deleteBuilder
                    = new DeleteSqlStatementBuilder(m_dbHandler.GetSqlStringHelper());
                deleteBuilder.SetTable(tableName);

                try {
                    using (IDbCommand cmd = m_dbHandler.CreateCommand()) {
                        cmd.CommandText = deleteBuilder.ToString();
                        cmd.ExecuteNonQuery(); //Empty table.
                    }
                } catch (Exception e) {
                    m_logger.Debug("Import: clearing table failed.", e);
                    // The exception is rethrown unchanged, so when clearing fails the update below
                    // never runs.
                    throw;
                }
            }

            statementBuilder.AddFromClause(tableName);

            m_logger.Trace("Import: execute " + statementBuilder);
            // The proxy receives the SELECT * text for the target table, and its DataAdapter is
            // what writes the loaded rows.
            ICommandBuilderProxy proxy = m_dbHandler.CommandBuilderProxy(statementBuilder.ToString());
            {
                DataSet dataSet = new DataSet();
                // Adding tableData to this DataSet is what makes tableData.DataSet refer to it in
                // the Update call below.
                dataSet.Tables.Add(tableData);
                Int32 result = 0;
                try {
                    result = proxy.DataAdapter.Update(tableData.DataSet);
                } catch (Exception e) {
                    m_logger.Debug("Import: update failed.", e);
                    throw;
                }
                m_logger.Fine("Import: finnished --- result = " + result);
                // Returns the adapter's row count.
                return result;
            }
        }

        /// <summary>
        /// Raising only when there are subscribers avoids invoking a null delegate.
        /// </summary>
        protected virtual void OnProgress(ProgressEventArgs e) {
            if (Progress != null) {
                Progress(this, e);
            }
        }

    } // Class
} //Namespace

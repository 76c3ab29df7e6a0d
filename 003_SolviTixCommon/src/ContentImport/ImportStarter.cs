/*
 * Imports a transport archive (a zip file) into a database. ImportContent opens the archive,
 * stores the definition and database handler in fields, builds the shared tables cache and hands
 * it to ImportFactory. It then runs the target checks and, only if they pass, imports all table
 * contents and then all file contents. Every sub-handler's Progress events are re-raised from this
 * object's own Progress event. The archive is closed in a finally block whether the import
 * finishes, is skipped or throws.
 */
using System;
using System.IO;

using SolviTix.Common.ImportExport;
using SolviTix.Common.ImportExport.FileHandling;
using SolviTix.Common.ImportExport.Format;
using SolviTix.Common.ImportExport.ImporterClasses;


namespace SolviTix.Common.ContentImport {
    internal class ImportStarter : IImportStarter {

        /// <summary>
        /// Name of the embedded schema resource that validates the definition read from the
        /// "table-content.xml" entry.
        /// </summary>
        private const string RESOURCE_TRANSPORT_SCHEMA
            = "SolviTix.Common.ImportExport.Transport.transport-definition.xsd";

        /// <summary>
        /// These three fields are set at the start of each ImportContent call, and the private
        /// import steps read them, so those steps can only run after the assignments.
        /// </summary>
        private Transport _importDefinition;
        private DbHandler _dbHandler;
        private ZipReader _importFile;

        public event EventHandler<ProgressEventArgs> Progress;

        /// <summary>
        /// The definition is read from the archive first, so the archive is opened twice: once in
        /// GetTransportFromFile and once for the import itself.
        /// </summary>
        public void ImportContent(String importFile, DbHandler dbHandler) {
            ImportContent(importFile, GetTransportFromFile(importFile), dbHandler);
        }

        public void ImportContent(String importFile, Transport importDefinition,
                                  DbHandler dbHandler) {
            _importFile = new ZipReader(importFile);
            try {
                _importDefinition = importDefinition;
                _dbHandler = dbHandler;

                // The cache is built from this definition and handler before any content is
                // imported and is then published through ImportFactory for later lookups.
                TablesCache.Initialize(_importDefinition, _dbHandler);
                ImportFactory.SetTablesCacheInstance(TablesCache.Instance);

                // If the checks return false, nothing is imported and the method only closes the
                // archive.
                if (PerformTargetChecks()) {
                    ImportTableContents();
                    ImportFileContents();
                }
            } finally {
                _importFile.Close();
            }
        }

        /// <summary>
        /// Opens its own reader on the archive and closes it in finally, even when reading or
        /// schema validation throws.
        /// </summary>
        public Transport GetTransportFromFile(String importFile) {
            ZipReader importFileTmp = new ZipReader(importFile);
            Transport importDefinition;
            try {
                using (StreamReader sr = importFileTmp.TryGetEntry("table-content.xml")) {
                    importDefinition
                        = XMLHandler.LoadValidatedByResource<Transport>(sr, RESOURCE_TRANSPORT_SCHEMA);
                }
            } finally {
                importFileTmp.Close();
            }

            return importDefinition;
        }

        private Boolean PerformTargetChecks() {
            TargetCheckHandler targetCheckHandler
                = new TargetCheckHandler(_dbHandler, _importDefinition.TargetChecks);
            targetCheckHandler.Progress += (sender, e) => OnProgress(e);

            return targetCheckHandler.PerformTargetChecks();
        }

        private void ImportTableContents() {
            // Each import unit can yield several table contents, and a fresh processor is created
            // for each one.
            foreach (ImportUnitClass importUnit in _importDefinition.Content) {
                TableContentEnumerator e
                    = new TableContentEnumerator(importUnit.TableContent, _importDefinition, _dbHandler);
                while (e.MoveNext()) {
                    TableContentClass tableContent = e.Current;
                    TableContentProcessor importer = new TableContentProcessor(_dbHandler,
                                                                               _importDefinition.Definition);
                    importer.Progress += (sender, e2) => OnProgress(e2);
                    importer.Import(tableContent);
                }
            }
        }

        private void ImportFileContents() {
            // Runs after every table content, over the same units; each file entry is read from
            // the still-open archive, so this step must finish before the finally block closes it.
            foreach (ImportUnitClass importUnit in _importDefinition.Content) {
                FileContentEnumerator e = new FileContentEnumerator(importUnit);
                while (e.MoveNext()) {
                    var importer = new FileContentImporter(_dbHandler, _importFile,
                                                           _importDefinition.Definition);
                    importer.Progress += (sender, e2) => OnProgress(e2);
                    importer.Import(e.Current);
                }
            }
        }

        protected virtual void OnProgress(ProgressEventArgs e) {
            // Raising only when there are subscribers avoids invoking a null delegate.
            if (Progress != null) {
                Progress(this, e);
            }
        }

    } //Class
} //Namespace

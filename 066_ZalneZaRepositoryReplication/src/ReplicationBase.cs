using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Replication;
using ZalneZa.Repository.Connector;
using ZalneZa.Common.Database;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Replication
{
    /// <summary>
    /// Basisklasse für die DataWarehouse Replikation, beinhaltet allgemeine Methoden 
    /// und die Schnittstelle zu den Methoden des DataHandlers.
    /// </summary>
    internal abstract class ReplicationBase : IDisposable
    {
        #region Enums

        //--- auf welcher Herkunftsseite befindet sich der Infotabellen Dataset
        private enum Infosource
        {
            None = 0,
            Source = 1,
            Target = 2
        }

        //--- auf welcher Seite ist der Dataset für die Dependency zu laden
        private enum DependencyTarget
        { 
            DeleteDependecies = 0,
            ImportDependencies = 1
        }
        #endregion 

        #region Events
        /// <summary>
        /// the event signature to fire at each row to get an external version of data
        /// </summary>
        public delegate void ProcessExternalData(object sender, ProcessCustomObjectEventArgs e);

        /// <summary>
        /// On ProcessExternalData event to get each row as replicated to get an external version
        /// </summary>
        public event ProcessExternalData OnProcessExternalData;
        #endregion 

        #region Attribute
        //--- Bereich der zu replizieren ist
        private ReplicationArea             m_ReplicationArea;
        //--- die Arbeitsdaten im Dataset
        private DataSet                     m_WorkingSet = new DataSet();
        //--- die Verbindung zum Quellsystem 
        private IReplicationConnect         m_SourceConnect = null;
        //-- die Verbindung zum Zielsystem
        private IReplicationConnect         m_TargetConnect = null;
        //--- Löschreihnfolge Zielsystem - aus den geladenen Infotabellen
        private StringCollection            m_DeleteOrderInfo = null;
        //--- Importreihenfolge Zielsystem - aus den geladenen Infotabellen
        private StringCollection            m_ImportOrderInfo = null;
        //--- Quelle der für die Löschreihenfolge geladenen Tabellen
        private Infosource                  m_InfoDelete = Infosource.None;
        //--- Quelle der für die Importreihenfolge geladenen Tabellen
        private Infosource                  m_InfoImport = Infosource.None;
        //--- die Datenkonvertierung von source nach target - falls unterschiedlich
        private DataConverter               m_Conv = null;
        // Bool to indicate whether source setting checks has been done
        private Boolean m_SourceSettingChecked = false;
        // Bool to indicate whether target setting checks has been done
        private Boolean m_TargetSettingChecked = false;
        #endregion 

        #region Abstract methods

        /// <summary>
        /// Identifizierung der Dateiklasse
        /// </summary>
        protected abstract string GetFileContentIdentifier();
        #endregion 

        #region Public methods

        /// <summary>
        /// By default this object owns its connections and disposes them in Dispose.
        /// </summary>
        protected  ReplicationBase()
        {
            ConnectionOwner = true;
        }

        /// <summary>
        /// Transaktion starten 
        /// </summary>
        /// <remarks>Nicht vergessen, <c>CommitTransaction()</c> bzw. <c>RollbackTransaction()</c> aufzurufen.</remarks>
        public void BeginTransaction()
        {
            // The source transaction begins first; either connection may be missing and is then
            // skipped.
            if (m_SourceConnect != null)
            {
                m_SourceConnect.BeginTransaction();
            }
            if (m_TargetConnect != null)
            {
                m_TargetConnect.BeginTransaction();
            }
        }

        /// <summary>
        /// Replikationstransaktion speichern
        /// </summary>
        public void CommitTransaction()
        {
            // Commits are not atomic across both systems: if the target commit fails, the source
            // commit stays.
            if (m_SourceConnect != null)
            {
                m_SourceConnect.CommitTransaction();
            }
            if (m_TargetConnect != null)
            {
                m_TargetConnect.CommitTransaction();
            }
        }

        /// <summary>
        /// Replikationstransaktion rückgängig machen
        /// </summary>
        /// <remarks>Wird nur ausgeführt, wenn ein Verbindungsobjekt überhaupt existiert</remarks>
        public void RollbackTransaction()
        {
            // Rollback errors are swallowed so they do not hide the exception that led to the
            // rollback.
            try
            {
                if (m_SourceConnect != null)
                {
                    m_SourceConnect.RollbackTransaction();
                }
            }
            catch // Fehler sind hier nicht zu gebrauchen, das ursprüngliche Problem aufdecken
            {

            }
            try
            {
                if (m_TargetConnect != null)
                {
                    m_TargetConnect.RollbackTransaction();
                }
            }
            catch // Fehler sind hier nicht zu gebrauchen, das ursprüngliche Problem aufdecken
            {

            }
        }

        /// <summary>
        /// Property for Connection to source database
        /// </summary>
        public IReplicationConnect SourceConnection
        {
            get { return m_SourceConnect; }
            set
            {
                //---Need for error prevention ''Null value not defined'' later on while generating sql commands
                try
                {
                    // Order matters: only info taken from the source is reset, dependency lists
                    // are reloaded if needed, then source schema info is added to WorkingSet.
                    m_SourceConnect = value;
                    // Source werte löschen
                    ResetSourceInfo();
                    // Info ggf. reinladen
                    RefreshInternalInfo();
                    // ausgelesene Schemainfos für neue Zuordung laden 
                    LoadSourceInfo();
                }
                catch (Exception ex)
                {
                    // Any failure, including with a null value, is wrapped as a source connection
                    // init error.
                    throw new ReplicationException(GetType(), ex, Strings_Exceptions.Exp_SourceConnectionInitException);
                }
            }
        }

        public Boolean SourceSettingChecked
        {
            get { return m_SourceSettingChecked; }
            set { m_SourceSettingChecked = value; }
        }

        public Boolean TargetSettingChecked
        {
            get { return m_TargetSettingChecked; }
            set { m_TargetSettingChecked = value; }
        }
        /// <summary>
        /// Property für die Verbindung des Zielsystems
        /// </summary>
        public IReplicationConnect TargetConnection
        {
            get { return m_TargetConnect; }
            set
            {
                //---Need for error prevention ''Null value not defined'' later on while generating sql commands
                try
                {
                    // Same order as for the source; the target is preferred when dependency info
                    // is reloaded.
                    m_TargetConnect = value;
                    ResetSourceInfo();
                    // Target werte löschen
                    ResetTargetInfo();
                    // Info ggf. reinladen
                    RefreshInternalInfo();
                    // ausgelesene Schemainfos für neue Zuordung laden 
                    LoadTargetInfo();
                }
                catch (Exception ex)
                {
                    throw new ReplicationException(GetType(), ex, Strings_Exceptions.Exp_TargetConnectionInitException);
                }
            }
        }
        /// <summary>
        /// Kontrolliert die Verzeichnungsfreigabe der Verbindung(en) dieses Objektes
        /// </summary>
        public bool ConnectionOwner { get; set; }
        /// <summary>
        /// Property für den Replikationsbereich  
        /// </summary>
        public ReplicationArea Area
        {
            get { return m_ReplicationArea; }
            set
            {
                // Setting the same area again does nothing, so cached order lists are kept.
                if (m_ReplicationArea != value)
                {
                    m_ReplicationArea = value;
                    // Source und Target werte löschen
                    ResetSourceInfo();
                    ResetTargetInfo();
                    // Infos ggf. reinladen
                    if (m_SourceConnect != null || m_TargetConnect != null)
                    {
                        RefreshInternalInfo();
                    }
                }
            }
        }
        /// <summary>
        /// Property für die aktuelle Datenbankschemaversion 
        /// </summary>
        public DatabaseVersion DatabaseSchemaVersion
        {
            get { return ReplicationTools.HighestSourceVersion(WorkingSet); }
        }
        #endregion 

        /// <summary>
        /// Property WorkingSet
        /// </summary>
        protected DataSet WorkingSet
        {
            get { return m_WorkingSet; }
            set { m_WorkingSet = value; }
        }

        /// <summary>
        /// leeren des Arbeitssatzes
        /// </summary>
        protected void Clear()
        {
            // vom Garbage Collector einsammeln lassen. GC verursacht aber einiges an Speicht-Overhead,
            // weil Finalizer erst beim zweiten GC-Durchgang aufgerufen wird.
            if (m_WorkingSet != null)
            {
                // The old set is cleared and disposed and a full GC with finalizers is forced to
                // free memory before the new set is built.
                m_WorkingSet.Clear();
                m_WorkingSet.Dispose();
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
            }
            // WorkingSet is never null after Clear.
            m_WorkingSet = new DataSet();

        }

        /// <summary>
        /// Speichern des im Arbeitssatzes vorhandene Content, komprimiert in eine Datei 
        /// </summary>
        protected void Save(string exportFile)
        {
            // FileMode.Create overwrites an existing file.
            using (FileStream fStream = new FileStream(exportFile, FileMode.Create))
            {
                Save(fStream);
            }
        }

        /// <summary>
        /// Speichern des im Arbeitssatzes vorhandene Content, komprimiert in ein Stream 
        /// </summary>
        protected void Save(Stream exportStream)
        {
            //--- Feld mit Typ der Quelle einfügen, damit dieser beim Import an ggf. tiefer liegender Methode bekannt ist.
            AddSourceDatabaseType();
            //---
            ReplicationTools.SaveCompressedStream(m_WorkingSet, exportStream, GetFileContentIdentifier());
        }

        /// <summary>
        /// Laden des im Arbeitssatzes vorhandene Content, der komprimiert in einer Datei steht.
        /// </summary>
        protected void Load(string importFile)
        {
            FileStream fStream = null;
            try
            {
                fStream = new FileStream(importFile, FileMode.Open);
                Load(fStream);
            }
            finally
            {
                if (fStream != null)
                {
                    // The stream is closed even when loading or the version check fails.
                    fStream.Close();
                }
            }
        }

        /// <summary>
        /// Laden des im Arbeitssatzes vorhandene Content,  in ein Stream 
        /// </summary>
        /// <param name="importStream">Stream, der zu laden ist</param>
        protected void Load(Stream importStream)
        {
            // The identifier must match the one used by Save, so a file from another replication
            // class or area is rejected by the loader.
            m_WorkingSet = ReplicationTools.LoadCompressedStream(importStream, GetFileContentIdentifier());
           
            // The version check runs against the target connection before target info is added.
            ReplicationTools.CheckVersion(m_WorkingSet, m_TargetConnect);
           
            LoadTargetInfo();
        }

        #region Private und Protected Methoden, Eigenschaften

        /// <summary>
        /// Informationen über die Löschreihenfolge 
        /// </summary>
        protected StringCollection DeleteTableInfo
        {
            get { return m_DeleteOrderInfo; }
        }
        /// <summary>
        /// Informationen über die Importreihenfolge  
        /// </summary>
        protected StringCollection ImportTableInfo
        {
            get { return m_ImportOrderInfo; }
        }
        #region Private Methoden zum Datenkonvertieren
        /// <summary>
        /// Initialisiert für die Datenkonvertierung
        /// </summary>
        /// <param name="source">Typ des Quellsystems</param>
        /// <param name="target">Typ des Zielsystems</param>
        protected void InitializeConverter(ProviderType source, ProviderType target)
        {
            m_Conv = new DataConverter(source, target);
        }

        /// <summary>
        /// Gibt einen DataRow für den Zieldatensatz zurück, ohne ihn dem Tabellenobjekt anzuhängen
        /// Ideal zum Setzen der Identity-Spalten
        /// </summary>
        /// <param name="targetTable">Zieltabelle</param>
        /// <param name="sourceRow">zu übernehmende Quellzeile</param>
        /// <returns>neue, nicht angehängte Zielzeile</returns>
        protected DataRow GetTargetRow(DataTable targetTable, DataRow sourceRow)
        {
            DataRow targetRow = targetTable.NewRow();
            foreach (DataColumn col in targetTable.Columns)
            {
                // Auto-increment columns are left for the target to fill.
                if (!col.AutoIncrement)
                {
                    #region Einige Spezialfelder bedürfen einer Behandlung

                    try
                    {
                        if (m_Conv == null)
                        {
                            targetRow[col.ColumnName] = sourceRow[col.ColumnName];
                        }
                        else
                        {
                            // With a converter active, Int64 columns are always written as null,
                            // whatever their type in the source.
                            if (col.ColumnName == "Int64")
                            {
                                targetRow[col.ColumnName] = DBNull.Value;
                            }
                            else
                            {
                                targetRow[col.ColumnName] = m_Conv.ConvertedValue(col, sourceRow[col.ColumnName]);
                            }
                             
                        }
                    }
                    catch (ArgumentException)
                    {
                        // A missing source column throws ArgumentException; for X and Y tables the
                        // field becomes null, for other tables it keeps its default.
                        if (targetTable.TableName.EndsWith("X") || targetTable.TableName.EndsWith("Y"))
                        {
                            targetRow[col.ColumnName] = DBNull.Value;
                        }
                    }
                    #endregion
                }
            }
            return targetRow;
        }

        /// <summary>
        /// Fügt einen neuen Datensatz entsprechend an Systemvariablen an die Zieltabelle an
        /// </summary>
        /// <param name="targetTable">Zieltabelle</param>
        /// <param name="sourceRow">zu übernehmende Quellzeile</param>
        /// <returns>angefügte Zielzeile</returns>
        protected DataRow AddRow(DataTable targetTable, DataRow sourceRow)
        {
            DataRow targetRow = GetTargetRow(targetTable, sourceRow);

            // Rows.Add can throw on a constraint violation; the row is then not added.
            targetTable.Rows.Add(targetRow);
            return targetRow;
        }

        /// <summary>
        /// Datenkonvertierung eines Feldwertes für die Zielspalte
        /// </summary>
        /// <param name="targetColumn">Spalte, wo dieser Wert hinzutragen ist.</param>
        /// <param name="sourceValue">Wert, der in der Targetspalte unterzubringen ist.</param>
        /// <returns>konvertierte Wert.</returns>
        protected object ConvertField(DataColumn targetColumn, object sourceValue)
        {
            if (m_Conv != null)
            {
                return m_Conv.ConvertedValue(targetColumn, sourceValue);
            }
            return sourceValue;
        }

        /// <summary>
        /// Datenkonvertierung von Quell- und Zieltyp Guid in string
        /// </summary>
        /// <param name="sourceGuid">Guid-Wert</param>
        /// <returns>umgeformter string</returns>
        protected string ConvertGuidString(string sourceGuid)
        {
            if (m_Conv != null)
            {
                return m_Conv.ConvertGuid(sourceGuid);
            }
            return sourceGuid;
        }

        /// <summary>
        /// Datenkonvertierung eines vom Ziel gelesenen Guid-Wertes in das Format der Quelle
        /// </summary>
        /// <param name="targetGuid"></param>
        /// <returns>umgeformter Objekt entweder ein umgeformte <c>Guid</c> oder derselbe string formatiert mit Großbuchstaben</returns>
        protected object ConvertGuidToSource(String targetGuid)
        {
            if (m_Conv != null)
            {
                return m_Conv.ConvertGuidToSource(targetGuid);
            }
            return targetGuid;
        }

        /// <summary>
        /// Erzeugt den Namen des Parameter in dderm Abhängigkeiten vom Providertyp 
        /// (SQL-Parameternamen werden aus Spaltennamen gebildet, Oraclenamen haben andere Formatkonvention.
        /// </summary>
        /// <param name="columnName">Spaltenname</param>
        /// <param name="columnPosition">Null-basierte Spaltenposition</param>
        /// <returns>Parametername für jeweilige DB-Typ formatiert</returns>
        protected string ParNameInList(string columnName, int columnPosition)
        {
            if (m_Conv != null)
            {
                return m_Conv.TargetParameterName(columnName, columnPosition);
            }
            return columnName;
        }
        #endregion 
        /// <summary>
        /// Löst das Ereignis OnProcessExternalData aus.
        /// </summary>
        /// <param name="sender">Auslöser des Ereignisses</param>
        /// <param name="externalDataType">Typ der externen Daten</param>
        /// <param name="externalData">externe Daten</param>
        protected void FireProcessExternalData(object sender, string externalDataType, object externalData)
        {
            if (OnProcessExternalData != null)
            {
                OnProcessExternalData(sender, new ProcessCustomObjectEventArgs(externalDataType, externalData));
            }
        }

        #region Private Methoden 
        /// <summary>
        /// Nachladen von InfoTabellen, alles was bei Aufruf der Eigenschaft Area zu tun ist
        /// </summary>
        protected void RefreshInternalInfo()
        {
            // Info ggf. reinladen
            if (m_InfoDelete == Infosource.None)
            {
                // Only lists with no known source are reloaded, so a list loaded from the target
                // survives a change of the source connection.
                FillTableDependcyInfo(DependencyTarget.DeleteDependecies);
            }
            if (m_InfoImport  == Infosource.None)
            {
                FillTableDependcyInfo(DependencyTarget.ImportDependencies);
            }
        }

        /// <summary>
        /// Info-Tabellen Versionsinformation, Quellinformation, Tabelleninformation anfügen
        /// </summary>
        protected virtual void LoadSourceInfo()
        {
            if (m_SourceConnect == null)
            {
                return;
            }
            ReplicationTools.AddVersionInfo(m_WorkingSet, m_SourceConnect);
            ReplicationTools.FillSourceUserInfo(m_WorkingSet, m_SourceConnect);
            ReplicationTools.FillTableInfo(m_WorkingSet, m_SourceConnect);

            try
            {
                // The source-to-target user mapping needs both sides; a missing target user table
                // is tolerated while only the source is known.
                ReplicationTools.AddSourceTargetUserRel(m_WorkingSet);
            }
            catch (ReplicationTargetUserTableMissingException)
            {
                //--- ignore erroe if not found
            }
        }

        /// <summary>
        /// InfoTabellen Zielinformation, Tabelleninformation anfügen
        /// </summary>
        protected virtual void LoadTargetInfo()
        {
            if (m_TargetConnect == null)
            {
                return;
            }
            ReplicationTools.FillTargetUserInfo(m_WorkingSet, m_TargetConnect);
            ReplicationTools.FillTableInfo(m_WorkingSet, m_TargetConnect);

            try
            {
                // The mirror case: a missing source user table is tolerated while only the target
                // is known.
                ReplicationTools.AddSourceTargetUserRel(m_WorkingSet);
            }
            catch (ReplicationSourceUserTableMissingException)
            {
                //--- ignore erroe if not found
            }
        }

        /// <summary>
        /// InfoTabellen hole oder belade Info über Herkunft und Reiehenfolge
        /// </summary>
        /// <param name="target">Herkunft der Informationen</param>
        private void FillTableDependcyInfo(DependencyTarget target)
        {
            IReplicationConnect connect = GetDependencyConnection(target);
            if (target == DependencyTarget.ImportDependencies)
            {
                //--- Importreihenfolge
                m_ImportOrderInfo = ReplicationTools.FillImportDependencyInfo(m_ReplicationArea, connect);
            }
            else // DependencyTarget.DeleteDependecies 
            {
                //--- Löschreihenfolge
                m_DeleteOrderInfo = ReplicationTools.FillDeleteDependencyInfo(m_ReplicationArea, connect);
            }
        }

        /// <summary>
        /// Erzeugt das Verbindungsobjekt für die in parameter bestimmte Option 
        /// </summary>
        /// <param name="target">Spezifierung zur Ziel oder Quell-Verbindung</param>
        /// <returns>angeforderten Objekt</returns>
        private IReplicationConnect GetDependencyConnection(DependencyTarget target)
        {
            // The target connection is preferred for order info; the chosen side is recorded so a
            // later reset can drop just that side's lists.
            if (m_TargetConnect != null)
            {
                if (target == DependencyTarget.ImportDependencies)
                {
                    m_InfoImport = Infosource.Target;
                }
                else // DependencyTarget.DeleteDependecies 
                {
                    m_InfoDelete = Infosource.Target;
                }
                return m_TargetConnect;
            }
            if (m_SourceConnect != null)
            {
                if (target == DependencyTarget.ImportDependencies)
                {
                    m_InfoImport = Infosource.Source;
                }
                else // DependencyTarget.DeleteDependecies
                {
                    m_InfoDelete = Infosource.Source;
                }
                return m_SourceConnect;
            }
            // Neither connection is set, so no dependency info can be read.
            throw new ReplicationBothConnectionsMissingException(GetType());
        }

        /// <summary>
        /// ermöglicht für die Methode GetDependency eine wiederholte Abfrage
        /// </summary>
        private void ResetSourceInfo()
        {
            if (m_InfoDelete == Infosource.Source)
            {
                m_InfoDelete = Infosource.None;
            }

            if (m_InfoImport == Infosource.Source)
            {
                m_InfoImport = Infosource.None;
            }
        }

        /// <summary>
        /// ermöglicht für die Methode GetDependency eine wiederholte Abfrage
        /// </summary>
        private void ResetTargetInfo()
        {
            if (m_InfoDelete == Infosource.Target)
            {
                m_InfoDelete = Infosource.None;
            }

            if (m_InfoImport == Infosource.Target)
            {
                m_InfoImport = Infosource.None;
            }
        }
        /// <summary>
        /// Datenbanktyp der ursprünglichen Quelle im Arbeitsset as enum-Wert 
        /// </summary>
        /// <returns>aus dem Workingsset rekonstruierter ProviderType des Quellsystems.</returns>
        protected ProviderType GetDBTypeFromWorkingset()
        {
           
            DataTable srcTable = m_WorkingSet.Tables["SourceDatabaseType"];
            if (srcTable != null)
            {
                // The name is parsed without regard to case; an unknown name throws
                // ArgumentException.
                return (ProviderType)Enum.Parse(typeof(ProviderType), srcTable.Rows[0]["TypeCol"].ToString(), true);
            }
            // A set with no type table is treated as coming from SQL Server.
            return ProviderType.SqlServer;

        }
        #endregion

        #region zusätzlich zu transportierende Informationen einfügen

        /// <summary>
        /// eine Tabelle "SourceDatabaseType" im Zieldataset anlegen. Notwendig falls im Ziel-DS kein Typeninfo vorhanden ist.
        /// </summary>
        private void AddSourceDatabaseType()
        {
            if (m_WorkingSet.Tables.Contains("SourceDatabaseType"))
            {
                // A type that is already present, for example from a loaded file, is kept, so a
                // re-saved file keeps its original source type.
                return;
            }
            if (SourceConnection == null)
            {
                throw new ReplicationSourceConnectionMissingException(GetType());
            }

            DataTable tempTable = new DataTable("SourceDatabaseType");
            tempTable.Columns.Add("TypeCol", typeof(string));
            m_WorkingSet.Tables.Add(tempTable);

            DataRow tempRow = tempTable.NewRow();
            tempRow["TypeCol"] = m_SourceConnect.Type.ToString();
            tempTable.Rows.Add(tempRow);
        }
        #endregion 
        #region IDisposable Members

        /// <summary>
        /// Ressourcenfreigabe
        /// </summary>
        /// <remarks>per ConnectionOwner Flag wird angezeigt, ob die Connectionobjekte
        /// diesem Objekt gehören und hier freigegeben werden.</remarks>
        public void Dispose()
        {
            // Connections are disposed only when this object owns them; shared connections stay
            // open for the caller.
            if (ConnectionOwner)
            {
                if (m_SourceConnect != null)
                {
                    m_SourceConnect.Dispose();
                    m_SourceConnect = null;
                }
                if (m_TargetConnect != null)
                {
                    m_TargetConnect.Dispose();
                    m_TargetConnect = null;
                }
            }
            if (m_WorkingSet != null)
            {
                m_WorkingSet.Clear();
                m_WorkingSet.Dispose();
                m_WorkingSet = null;
            }
            m_DeleteOrderInfo = null;
            m_ImportOrderInfo = null;
        }
        #endregion
        #endregion 
    }
}

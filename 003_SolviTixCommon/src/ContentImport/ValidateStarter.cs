namespace SolviTix.Common.ContentImport
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using SolviTix.Common.ImportExport;
  using SolviTix.Common.ImportExport.Format;
  using SolviTix.Common.ImportExport.FileHandling;
  using SolviTix.Common.ImportExport.ImporterClasses;

  /// <summary>
  /// Parent class to handle the validation phase of the importing process.
  /// </summary>
  internal class ValidateStarter : IImportValidator
  {
    /// <summary>
    /// Reference to the schema to use to validate the transport-definition.xml file.
    /// </summary>
    private const string RESOURCE_TRANSPORT_SCHEMA = "SolviTix.Common.ImportExport.Transport.transport-definition.xsd";

    /// <summary>
    /// The file name of the table content file as stored in the container.
    /// </summary>
    public const string TABLE_CONTENT = "table-content.xml";

    /// <summary>
    /// The actual parsed import definition.
    /// </summary>
    /// <remarks>
    /// The import definition represents a memory version of
    /// <see cref="ImporterTools.TRANSPORT_RESOURCE_FILE">transport-definition.xml</see>.
    /// </remarks>
    private Transport _importDefinition;

    /// <summary>
    /// Handles the database connection.
    /// </summary>
    private DbHandler _dbHandler;

    /// <summary>
    /// Occurs when progress is reported.
    /// </summary>
    public event EventHandler<ProgressEventArgs> Progress;

    /// <summary>
    ///  Validates the import file.
    /// </summary>
    /// <param name="importFile">The import file.</param>
    /// <param name="dbHandler">The database handler.</param>
    /// <returns>
    ///  A dictionary of lists which contain the import classes.
    ///  Every list represents a specific operation on the database tables as described in the table-content.xml file.
    /// </returns>
    public Dictionary<OperationEnum, List<TableClass>> ValidateImportFile(string importFile, DbHandler dbHandler)
    {
      // The transport definition is read from the table-content.xml entry and checked against the
      // embedded schema before any validation starts.
      Transport importDefinition = new ImportStarter().GetTransportFromFile(importFile);
      return ValidateImportDefinition(importDefinition, dbHandler);
    }

    /// <inheritdoc />
    /// <remarks>
    ///  Procedure:
    ///   * Start validation for all content.
    ///   * Iterate all contents (which can be externaly included \\)
    ///      - Iterate all tables in the content
    ///         - Validate table actions
    ///         - Validate rows in tables
    ///      - Iterate all local files in the content
    ///         - Validate the file
    ///   * Process missing remote references.
    /// </remarks>
    public Dictionary<OperationEnum, List<TableClass>> ValidateImportDefinition(
      Transport importDefinition,
      DbHandler dbHandler)
    {
      // Stored in fields because the helper methods below read the definition and handler from
      // here rather than taking them as parameters.
      _importDefinition = importDefinition;
      _dbHandler = dbHandler;

      // The cache must be initialized and handed to the factory before table validation.
      // Validators add importable rows to it through ImportFactory.GetTablesCache so later rows
      // can resolve their references.
      TablesCache.Initialize(_importDefinition, _dbHandler);
      ImportFactory.SetTablesCacheInstance(TablesCache.Instance);

      // When a target check fails, nothing is validated and null is returned, not an empty
      // dictionary, so callers must handle null.
      if (PerformTargetChecks())
      {
        ValidateTableContents();
        ValidateFileContents();

        // Reporting must come last: it reads the missing foreign keys that table validation and
        // ProcessInvalidRows leave on each table content.
        return ReportImportFileContents();
      }

      return null;
    }

    /// <summary>
    /// Reports the import content into lists per operation they should run.
    /// </summary>
    /// <returns>Returns a dictionary with tables split over different operations.</returns>
    /// <remarks>
    /// Only invalid rows and invalid filecontents remain, when there are no issues with a table it
    /// is not reported back. This greatly reduces the number of reported tables to further
    /// work with, example is when there are only new rows to be added, the transport-definition
    /// file still has all tables and fields, but when wrapping up only the new rows will be included.
    /// When the validation is going to be used for other purposes this stratagy has to be re-evaluated.
    /// </remarks>
    private Dictionary<OperationEnum, List<TableClass>> ReportImportFileContents()
    {
      // Only table contents with an operation specified are reported. A table met in several
      // import units under the same operation is merged into one entry.
      Dictionary<OperationEnum, List<TableClass>> contents = new Dictionary<OperationEnum, List<TableClass>>();

      foreach (ImportUnitClass importUnit in _importDefinition.Content)
      {
        TableContentEnumerator tableContentIterator = new TableContentEnumerator(
          importUnit.TableContent,
          _importDefinition,
          _dbHandler);

        while (tableContentIterator.MoveNext())
        {
          TableContentClass tableContent = tableContentIterator.Current;

          if (tableContent.OperationSpecified)
          {
            TableClass table = GetTableByOperation(contents, tableContent.TableRef, tableContent.Operation);
            ApplyContentToTable(tableContent, table);
          }
        }
      }

      // This is a shallow copy used only to enumerate the keys, because removing an operation from
      // a dictionary while enumerating its own Keys throws. Both dictionaries hold the same list
      // instances.
      Dictionary<OperationEnum, List<TableClass>> newContents =
        new Dictionary<OperationEnum, List<TableClass>>(contents);

      foreach (OperationEnum operation in newContents.Keys)
      {
        // Iterates backwards so RemoveAt does not shift entries that have not been visited yet.
        for (int i = contents[operation].Count - 1; i >= 0; i--)
        {
          TableClass table = contents[operation][i];

          bool mustIncludeTableInOutput = false;

          if (table.HasDifferingColumns || table.HasMissingColumnsInDatabase || table.HasMissingColumnsInFile || table.HasMissingReferencedTableRows)
          {
            mustIncludeTableInOutput = true;
          }

          // A table whose log level is Normal is always kept. Any other table stays only if it has
          // differing or missing columns or missing referenced rows.
          if (table.LogLevel != LogLevelEnum.Normal && !mustIncludeTableInOutput)
          {
            contents[operation].RemoveAt(i);
          }
        }

        // Operations left with no tables are dropped, so the result never holds an empty list.
        if (contents[operation].Count == 0)
        {
          contents.Remove(operation);
        }
      }

      return contents;
    }

    /// <summary>
    /// Gets a table class from a list in a dictionary for the specified operation; if it does not exist it will be added to the list.
    /// </summary>
    /// <param name="contents">Dictionary containing all known operations with a list of tables.</param>
    /// <param name="tableName">The table name to find or add.</param>
    /// <param name="operation">The operation, also used as a key in the dictionary.</param>
    /// <returns>The found or added table.</returns>
    private TableClass GetTableByOperation(Dictionary<OperationEnum, List<TableClass>> contents, string tableName, OperationEnum operation)
    {
      if (!contents.ContainsKey(operation))
      {
        contents[operation] = new List<TableClass>();
      }

      List<TableClass> tables = contents[operation];

      // Aliases are compared case-insensitively, so "Item" and "ITEM" resolve to the same reported
      // table.
      TableClass matchTable = tables.Find(obj => obj.Alias.ToUpper() == tableName.ToUpper());
      if (matchTable == null)
      {
        // The first time a table is met for this operation, its entry is taken from the definition
        // and added to the list.
        matchTable = TransportTools.GetPredefinedTable(_importDefinition.Definition, tableName);
        tables.Add(matchTable);
      }

      return matchTable;
    }

    /// <summary>
    /// Applies the content (table definition and contents) to the table.
    /// </summary>
    /// <param name="tableContent">The table content with possibly updated table definition.</param>
    /// <param name="predefinedTable">The table already existing in a report.</param>
    /// <remarks>
    /// This procedure is similar to <see cref="TableContentHandler.ImportTableContent"/>
    /// </remarks>
    private void ApplyContentToTable(TableContentClass tableContent, TableClass predefinedTable)
    {
      // The content may carry an updated table definition, so issues are read from it and copied
      // onto the reported table.
      TableClass updatableTable = TransportTools.GetTableFromContent(tableContent, _importDefinition.Definition);

      // Update the table with found issues and missing references...
      if (updatableTable.HasDifferingColumns)
      {
        predefinedTable.AddDifferingColumns(updatableTable.DifferingColumns);
      }

      if (updatableTable.HasMissingColumnsInDatabase)
      {
        predefinedTable.AddMissingColumnsInDatabase(updatableTable.MissingColumnsInDatabase);
      }

      if (updatableTable.HasMissingColumnsInFile)
      {
        predefinedTable.AddMissingColumnsInFile(updatableTable.MissingColumnsInFile);
      }

      if (updatableTable.HasMissingDependentTables)
      {
        predefinedTable.AddMissingDependentTables(updatableTable.MissingDependentTables);
      }

      // Handle missing rows.
      if (tableContent.HasRowsMissingForeignKeys)
      {
        // Only one missing value is kept per referenced table: the first value of the first row
        // that names that table. For example, if row 1 misses A=5 and row 2 misses A=7 and B=3,
        // the result is A=5 and B=3. Keys with an empty list are skipped.
        Dictionary<string, RowClassValue> missingTableReferences = new Dictionary<string, RowClassValue>();
        foreach (RowClass row in tableContent.RowsMissingForeignKeys)
        {
          foreach (string key in row.MissingForeignReferences.Keys)
          {
            if (!missingTableReferences.ContainsKey(key) && row.MissingForeignReferences[key].Count > 0)
            {
              missingTableReferences[key] = row.MissingForeignReferences[key][0];
            }
          }
        }

        predefinedTable.AddMissingReferencedTableRows(missingTableReferences);
      }
    }

    private static List<string> GetTableList(Dictionary<OperationEnum, List<string>> contents, OperationEnum operation)
    {
      // The list for an operation is created on first request, so callers always get a non-null
      // list.
      if (!contents.ContainsKey(operation))
      {
        contents[operation] = new List<string>();
      }

      return contents[operation];
    }

    /// <summary>
    /// Performs the target checks.
    /// </summary>
    /// <returns><code>true</code> when there are no issues detected; otherwise <code>false</code>.</returns>
    private bool PerformTargetChecks()
    {
      TargetCheckHandler targetCheckHandler = new TargetCheckHandler(_dbHandler, _importDefinition.TargetChecks);
      // Progress from the target checks is forwarded through this object's own Progress event.
      targetCheckHandler.Progress += (sender, e) => OnProgress(e);

      return targetCheckHandler.PerformTargetChecks();
    }

    /// <summary>
    /// Validates the contents of the tables and handles their prerequisites.
    /// </summary>
    /// <remarks>
    /// The rows are related to each other via foreign keys ('SagaGid' values) so
    /// that there is a hierarchy between the rows which has to be honored.
    /// </remarks>
    private void ValidateTableContents()
    {
      // Lazy load
      EventHandler<ProgressEventArgs> progressEventHandler = null;

      List<TableContentClass> currentInvalidRowTables = new List<TableContentClass>();

      foreach (ImportUnitClass importUnit in _importDefinition.Content)
      {
        TableContentEnumerator tableContentIterator = new TableContentEnumerator(importUnit.TableContent, _importDefinition, _dbHandler);
        while (tableContentIterator.MoveNext())
        {
          TableContentClass tableContent = tableContentIterator.Current;
          // Delete operations are neither validated nor collected as invalid.
          if (tableContent.Operation != OperationEnum.Delete)
          {
            TableContentValidator tableContentValidator = new TableContentValidator(_dbHandler, _importDefinition.Definition);
            // A single forwarding handler is created on first use and shared by every validator
            // instead of building a new lambda per table.
            tableContentValidator.Progress += progressEventHandler ?? (progressEventHandler = (sender, e) => OnProgress(e));

            if (!tableContentValidator.Validate(tableContent))
            {
              currentInvalidRowTables.Add(tableContent);
            }
          }
        }
      }

      // See if there are any tables with rows that have references to other tables having invalid foreign keys (not existing in database).
      TableContentValidator updMissingKeyValidator = new TableContentValidator(_dbHandler, _importDefinition.Definition);
      // This second pass runs only after every table has been validated, because a missing
      // reference may be satisfied by a row cached later in the same table or in a later table.
      updMissingKeyValidator.ProcessInvalidRows(currentInvalidRowTables);
    }

    /// <summary>
    /// Validates all files in ContentFile.
    /// </summary>
    private void ValidateFileContents()
    {
      EventHandler<ProgressEventArgs> progressEventHandler = null;

      foreach (ImportUnitClass importUnit in _importDefinition.Content)
      {
        // An import unit may have no file content at all.
        if (importUnit.FileContent != null)
        {
          List<FileContentClass> invalidFiles = new List<FileContentClass>();
          foreach (FileContentClass fileContent in importUnit.FileContent)
          {
            if (fileContent.Operation != OperationEnum.Delete)
            {
              FileContentValidator fileValidator = new FileContentValidator(_dbHandler, _importDefinition.Definition);
              fileValidator.Progress += progressEventHandler ?? (progressEventHandler = (sender, e) => OnProgress(e));

              if (!fileValidator.Validate(fileContent))
              {
                invalidFiles.Add(fileContent);
              }
            }
          }

          // FileContentsWithIssues is assigned only when at least one file failed; otherwise it is
          // left untouched.
          if (invalidFiles.Count > 0)
          {
            importUnit.FileContentsWithIssues = invalidFiles;
          }
        }
      }
    }

    /// <summary>
    /// Raises the <see cref="Progress"/> event.
    /// </summary>
    /// <param name="e">The progress event arguments.</param>
    protected virtual void OnProgress(ProgressEventArgs e)
    {
      EventHandler<ProgressEventArgs> handler = Progress;
      if (handler != null)
      {
        handler(this, e);
      }
    }
  }
}

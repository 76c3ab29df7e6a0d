namespace SolviTix.Common.ImportExport
{
  using System;
  using System.Collections.Generic;
  using System.Reflection;
  using Format;
  using ImporterClasses;
  using Tools;

  /// <summary>
  /// Validates the table content in such a way that all
  /// foreign key references are checked.
  /// </summary>
  internal class TableContentValidator
  {
    /// <summary>
    /// The PMC log instance.
    /// </summary>
    private static readonly IPMCLog m_logger = PMCLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// The definition of the document structure.
    /// </summary>
    /// <remarks>
    /// The table content in the import file has no metadata information due to already being
    /// tailored to the target system.
    /// </remarks>
    private DefinitionClass m_definition;

    /// <summary>
    /// The Database handler.
    /// </summary>
    private DbHandler m_dbHandler;

    /// <summary>
    /// Initializes a new instance of the <see cref="TableContentValidator"/> class.
    /// </summary>
    /// <param name="dbHandler">The database handler.</param>
    /// <param name="definition">The transport-definition.xml file object.</param>
    public TableContentValidator(DbHandler dbHandler, DefinitionClass definition)
    {
      m_definition = definition;
      this.m_dbHandler = dbHandler;
    }

    /// <summary>
    /// Occurs when progress is reported.
    /// </summary>
    public event EventHandler<ProgressEventArgs> Progress;

    /// <summary>
    /// Validates the specified table content.
    /// </summary>
    /// <param name="tableContent">Content of the table.</param>
    /// <returns><code>true</code> when no rows miss foreign references; otherwise <code>false</code>.</returns>
    public bool Validate(TableContentClass tableContent)
    {
      m_logger.Fine("TableContent Validate: start ---");

      TableClass table = TransportTools.GetTableFromContent(tableContent, m_definition);

      OnProgress(new ProgressEventArgs(string.Format(g.PMC("Validating table content for table {0}"), tableContent.TableRef)));

      // The validation is logged at Info only when the table's log level is explicitly Normal;
      // otherwise it goes to Debug.
      if (table.LogLevelSpecified && table.LogLevel == LogLevelEnum.Normal)
      {
        m_logger.InfoFormat(g.PMCLog("Validating table content for table {0}"), tableContent.TableRef);
      }
      else
      {
        m_logger.DebugFormat(g.PMCLog("Validating table content for table {0}"), tableContent.TableRef);
      }

      List<RowClass> rowsWithIssues = new List<RowClass>();

      if (tableContent.HasRows)
      {
        foreach (RowClass row in tableContent.Row)
        {
          // The state is stored on the row because ProcessInvalidRows and the reporting stage read
          // it later.
          row.RowState = RowClassHandler.ProcessRow(m_definition, table, row);
          switch (row.RowState)
          {
            case RowState.RowCannotBeImported:
              row.MissingForeignReferences = TableContentHandler.GetMissingReference(m_definition, table, row);
              rowsWithIssues.Add(row);
              break;

            case RowState.RowMustBeImported:
              // Importable rows go into the shared cache, so rows validated afterwards can resolve
              // foreign references to them.
              ImportFactory.GetTablesCache.AddRow(table, row);
              break;

            case RowState.RowMustBeImportedWithNewId:
              ImportFactory.GetTablesCache.AddRow(table, row);
              break;

            // Unknown rows are neither cached nor counted as issues, so they do not make Validate
            // return false. RowMustBeUpdated and NoActionNecessary are not cached here either.
            case RowState.Unknown:
              m_logger.DebugFormat("Row {0} validate problem in table {1} - rowstate reports unknown.", row.Key, table.Name);
              break;
          }

          // Validate files (extensions) if there are any...
          if (row.RowState != RowState.Unknown && row.RowState != RowState.RowCannotBeImported && row.FileContent != null)
          {
            // The new list is seeded with the table's earlier invalid files, so invalid files
            // accumulate across rows. For example, F1 failing on row 1 and F2 on row 2 leave [F1,
            // F2].
            List<FileContentClass> invalidFiles = new List<FileContentClass>();
            if (tableContent.InvalidFileContents != null && tableContent.InvalidFileContents.Count > 0)
            {
              // Add invalid file contents from the table...
              invalidFiles.AddRange(tableContent.InvalidFileContents);
            }

            foreach (FileContentClass fileContent in row.FileContent)
            {
              FileContentValidator fileValidator = new FileContentValidator(m_dbHandler, m_definition);
              fileValidator.Progress += (sender, e) => OnProgress(e);
              if (!fileValidator.Validate(fileContent))
              {
                invalidFiles.Add(fileContent);
              }
            }

            if (invalidFiles.Count > 0)
            {
              tableContent.InvalidFileContents = invalidFiles;
            }
          }
        }

        // Sorted so the order of invalid files is predictable for test cases.
        if (tableContent.InvalidFileContents != null)
        {
          // Sort; test cases.
          tableContent.InvalidFileContents.Sort(CompareFileContents);
        }
      }

      m_logger.Fine("TableContent Validate: end ---");

      if (rowsWithIssues.Count > 0)
      {
        // RowsMissingForeignKeys is assigned only when some row failed; this list is what
        // ProcessInvalidRows later retries.
        tableContent.RowsMissingForeignKeys = rowsWithIssues;
        return false;
      }

      return true;
    }

    /// <summary>
    /// Processes the invalid rows of tables which could not be validated during a first validation due to missing
    /// foreign references. These references can be contained in preceeding rows of the table or on preceeding tables.
    /// </summary>
    /// <param name="currentInvalidRowTables">The current invalid row tables.</param>
    public void ProcessInvalidRows(List<TableContentClass> currentInvalidRowTables)
    {
      m_logger.Fine("ProcessInvalidRows: start ---");

      // Each table gets exactly one more pass. A row is resolved only if the rows it needs are
      // already in the cache when it is reprocessed.
      foreach (TableContentClass invalidRowTable in currentInvalidRowTables)
      {
        TableClass table = TransportTools.GetTableFromContent(invalidRowTable, m_definition);
        List<RowClass> invalidRows = invalidRowTable.RowsMissingForeignKeys;
        // Iterates backwards so RemoveAt does not skip rows.
        for (int i = invalidRows.Count - 1; i >= 0; i--)
        {
          RowClass row = invalidRows[i];
          row.RowState = RowClassHandler.ProcessRow(m_definition, table, row);
          switch (row.RowState)
          {
            case RowState.RowCannotBeImported:
              m_logger.DebugFormat("Row {0} in table {1} continues to show missing reference .", row.Key, table.Name);
              // The missing references are recomputed, so the report shows what is still missing
              // after this pass.
              row.MissingForeignReferences = TableContentHandler.GetMissingReference(m_definition, table, row);
              foreach (string tableReference in row.MissingForeignReferences.Keys)
              {
                List<RowClassValue> rowClassValues = row.MissingForeignReferences[tableReference];
                foreach (RowClassValue value in rowClassValues)
                {
                  m_logger.DebugFormat("   To table {0}, field {1} = {2}.", tableReference, value.Name, value.Value);
                }
              }

              break;

            case RowState.RowMustBeImported:
              ImportFactory.GetTablesCache.AddRow(table, row);
              invalidRows.RemoveAt(i);
              break;

            case RowState.RowMustBeImportedWithNewId:
              ImportFactory.GetTablesCache.AddRow(table, row);
              invalidRows.RemoveAt(i);
              break;

            case RowState.RowMustBeUpdated:
              // Rows to be updated leave the invalid list but are not added to the cache.
              invalidRows.RemoveAt(i);
              break;

            case RowState.NoActionNecessary:
              // The row is flagged to ignore its cannot-import status and its missing references
              // are cleared before it leaves the list.
              invalidRows[i].IgnoreCannotImportStatus = true;
              invalidRows[i].MissingForeignReferences = null;
              invalidRows.RemoveAt(i);
              break;

            // Unknown rows stay in the invalid list.
            case RowState.Unknown:
              m_logger.DebugFormat("Row {0} not imported in table {1} due to unknown state.", row.Key, table.Name);
              break;
          }
        }

        // If there are no more invalid rows; get rid of the invalid rows...
        if (invalidRows.Count == 0)
        {
          // The list is cleared rather than left empty once every row has been resolved.
          invalidRowTable.RowsMissingForeignKeys = null;
        }
      }

      m_logger.Fine("ProcessInvalidRows: end ---");
    }

    /// <summary>
    /// A table is ordered before the table it references. For example, with A referencing B:
    /// Compare(A, B) is -1 and Compare(B, A) is 1. Unrelated tables compare as 0.
    /// </summary>
    private int CompareFileContents(FileContentClass x, FileContentClass y)
    {
      TableClass tableX = TransportTools.GetTableByAlias(m_definition, x.TableRef);
      TableClass tableY = TransportTools.GetTableByAlias(m_definition, y.TableRef);

      if (tableX.ManyToOne == null)
      {
        if (tableY.ManyToOne == null)
        {
          return 0;
        }
        else
        {
          foreach (TableClassManyToOne candidate in tableY.ManyToOne)
          {
            if (candidate.TableRef == tableX.Alias)
            {
              return 1;
            }
          }

          return 0;
        }
      }
      else
      {
        // Check whether x references y; then order must be x then y.
        foreach (TableClassManyToOne candidate in tableX.ManyToOne)
        {
          if (candidate.TableRef == tableY.Alias)
          {
            return -1;
          }
        }

        return 0;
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

namespace SolviTix.Common.ImportExport
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Reflection;
  using Format;
  using Tools;

  /// <summary>
  /// Validates the file content.
  /// </summary>
  /// <remarks>
  /// Because the overall ContentImport process is dynamic the column definition can
  /// differ from differing products and their versions. This class checks the file
  /// content against the column definitions and reports back to the proces what has to be changed.
  /// The supporting columns (interface version and export version) are ignored (removed) from the
  /// discrepancies.
  /// </remarks>
  internal class FileContentValidator
  {
    /// <summary>
    /// The PMC logger.
    /// </summary>
    private static readonly IPMCLog m_logger = PMCLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// The definition used to validate the table.
    /// </summary>
    private DefinitionClass _definition;

    /// <summary>
    /// The database handler.
    /// </summary>
    private DbHandler _dbHandler;

    /// <summary>
    /// Initializes a new instance of the <see cref="FileContentValidator"/> class.
    /// </summary>
    /// <param name="dbHandler">The database handler.</param>
    /// <param name="definition">The transport definition.</param>
    public FileContentValidator(DbHandler dbHandler, DefinitionClass definition)
    {
      _definition = definition;
      _dbHandler = dbHandler;
    }

    /// <summary>
    /// Occurs when progress is reported.
    /// </summary>
    public event EventHandler<ProgressEventArgs> Progress;

    /// <summary>
    /// Validates the import content from a file against the specified table (see <see cref="FileContentClass.TableRef"/> ).
    /// </summary>
    /// <param name="fileContent">Content of the file to validate.</param>
    /// <returns>
    /// <code>true</code> when the table is identical to the table in the database or does not exist in the database; otherwise <code>false</code>.
    /// </returns>
    /// <remarks>
    /// This procedure shares similarities with the procedure <code>TableContentValidator.Validate(TableContentClass)</code>.
    /// </remarks>
    public bool Validate(FileContentClass fileContent)
    {
      m_logger.Fine("FileContent Validate: start ---");
      m_logger.InfoFormat(g.PMCLog("Validating file content for file {0} to table {0}"), fileContent.FileRef, fileContent.TableRef);

      OnProgress(new ProgressEventArgs(string.Format(g.PMC("Validating file {0} to table {1}"), fileContent.FileRef, fileContent.TableRef)));

      // The table is looked up by name here, while dependent tables are looked up by alias.
      TableClass table = TransportTools.GetTableByName(_definition, fileContent.TableRef);
      // Missing dependent tables are recorded before the existence check, so they are set even
      // when the table is absent from the database.
      FindMissingDependentTables(table, fileContent);

      DataTable dataTable = TransportTools.GetDataTable(_dbHandler, table);

      // A null DataTable is taken to mean that the table does not exist in the target database.
      table.TableExists = (dataTable != null);

      if (table.TableExists)
      {
        TransportTools.CompareDataTableWithImportTable(dataTable, table);
      }
      else
      {
        // When the table does not exist the product can be disregarded for further integration.
        return true;
      }

      m_logger.Fine("FileContent Validate: end ---");

      // IsIdentical reflects the comparison made against the database columns just above.
      if (!table.IsIdentical)
      {
        return false;
      }

      return true;
    }

    private void FindMissingDependentTables(TableClass table, FileContentClass fileContent)
    {
      // A table without many-to-one references has no dependent tables to check.
      if (table.ManyToOne == null)
      {
        return;
      }

      List<string> missingDependentTables = new List<string>();

      foreach (TableClassManyToOne manyToOneTable in table.ManyToOne)
      {
        TableClass dependentTable = TransportTools.GetTableByAlias(_definition, manyToOneTable.TableRef);
        if (dependentTable == null)
        {
          missingDependentTables.Add(manyToOneTable.TableRef);
          m_logger.DebugFormat("Table {0} is missing dependent table {1}.", table.Name, manyToOneTable.TableRef);
        }
      }

      // MissingDependentTables is set only when at least one dependent table is missing; otherwise
      // it is left as it was.
      if (missingDependentTables.Count > 0)
      {
        table.MissingDependentTables = missingDependentTables;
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

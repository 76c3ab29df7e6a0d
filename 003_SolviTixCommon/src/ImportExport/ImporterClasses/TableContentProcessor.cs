using System;
using System.Data;
using System.Collections.Generic;
using SolviTix.Common.ImportExport.Format;
using SolviTix.Common.Tools;

namespace SolviTix.Common.ImportExport.ImporterClasses
{
	/// <summary>Table content processor</summary>
	/// <remarks>Processes the TableContent of the definition file.</remarks>
	/// <version>6.0</version>
	internal class TableContentProcessor
	{
		#region Fields
		/// <summary>Represents the Import Log</summary>
		private static readonly IPMCLog m_logger = PMCLogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType );
		private DefinitionClass m_definition;
		/// <summary>The database handler.</summary>
		private DbHandler m_dbHandler;

		#endregion Fields

		#region Constructor
		/// <param name="dbHandler"></param>
		/// <param name="definition"></param>
		/// <version>6.0</version>
		public TableContentProcessor ( DbHandler dbHandler, DefinitionClass definition )
		{
			this.m_definition = definition;
			this.m_dbHandler = dbHandler;
		}
		#endregion Constructor

		#region Methods
		/// <summary>Imports the specified content into the database.</summary>
		/// <param name="tableContent">The content of the table which is being imported.</param>
		/// <returns>Number of inserted or updated rows.</returns>
		/// <remarks>Row contents are processed sequentially and when necessary, column values are updated on-the-fly to match the target database.</remarks>
		/// <version>6.0</version>
		public Int32 Import ( TableContentClass tableContent )
		{
			m_logger.Fine( "Import: start ---" );
			Int32 numberOfRowsImported = 0;
			TableClass table = TransportTools.GetTableFromContent( tableContent, m_definition );

			OnProgress( new ProgressEventArgs( string.Format( ImporterGlobalization.PMC( "Importing table content for table {0}" ), tableContent.TableRef ) ) );
			// Tables flagged with Info log level are logged at info; all others only at debug.
			if( table.LogLevelSpecified && table.LogLevel == LogLevelEnum.Info )
			{
				m_logger.InfoFormat( ImporterGlobalization.PMCLog( "Importing table content for table {0}" ), tableContent.TableRef );
			}
			else
			{
				m_logger.DebugFormat( ImporterGlobalization.PMCLog( "Importing table content for table {0}" ), tableContent.TableRef );
			}

			// A content without rows imports nothing and returns 0.
			if( tableContent.HasRows )
			{
				// process each row
				foreach( RowClass row in tableContent.Row )
				{
					// The state is computed once per row and then cached on the row, so a row seen
					// again keeps its earlier state instead of being reevaluated against the
					// database.
					if( row.RowStateInitialized == false )
					{
						// process row.state
						row.RowState = RowClassHandler.ProcessRow( m_definition, table, row );
						// flag: row.state was processed.
						row.RowStateInitialized = true;
					}

					// import row with rowstate from processor
					// it is important that the rowstate was processed in the right order.
					// first the rowstate must be unknown, otherwise it will not be processed.
					// second unknown > cannotimport > mustimport > mustimportwithnewid. or
					// second unknown > cannotimport > mustimport > mustupdate.
					switch( row.RowState )
					{
					// 0 could not be prceessed..log
					case RowState.Unknown:
						m_logger.DebugFormat( "Row {0} not imported in table {1} due to state of the is unknown.", row.Key, table.Name );
						break;
					case RowState.RowCannotBeImported:
						if( false == row.IgnoreCannotImportStatus )
						{
							m_logger.DebugFormat( "Row {0} not imported in table {1} due to expected foreign key constraint error.", row.Key, table.Name );
						}
						else
						{
							m_logger.DebugFormat( "Row {0} not imported in table {1}, but OK to ignore.", row.Key, table.Name );
						}
						break;
					// Every branch that touches the database increments the count; failed inserts
					// and updates propagate from the helpers, failed deletes are logged and
					// swallowed.
					case RowState.RowMustBeImported:
						{
							ImportRow( table, row );
							numberOfRowsImported++;
						}
						break;
					case RowState.RowMustBeImportedWithNewId:
						{
							// With KeepOrCreate, rows needing a new identifier are neither
							// inserted nor assigned one, yet they are still counted.
							if( tableContent.Operation != OperationEnum.KeepOrCreate )
							{
								ImportRowWithNewId( table, row );
							}
							numberOfRowsImported++;
						}
						break;
					case RowState.RowMustBeUpdated:
						{
							// With KeepOrCreate, existing rows are left as they are but still
							// counted.
							if( tableContent.Operation != OperationEnum.KeepOrCreate )
							{
								UpdateRow( table, row );
							}
							numberOfRowsImported++;
						}
						break;
					case RowState.RowMustBeDeleted:
						{
							DeleteRow( table, row );
							numberOfRowsImported++;
						}
						break;
					case RowState.NoActionNecessary:
						m_logger.DebugFormat( "Row {0} not imported in table {1} because it already exists.", row.Key, table.Name );
						break;
					}

					// table references found.. process them
					TableReferenceHandler.ProcessTableReferences( m_dbHandler, m_definition, table, row );
				}
			}
			m_logger.Fine( "Import: finnished --- return " + numberOfRowsImported );
			return numberOfRowsImported;
		}

		/// <summary>Simply executes an 'insert' database command with data from the RowClassValue instances.</summary>
		/// <param name="table">Table object with meta information.</param>
		/// <param name="row">Row object with information needed to compose an insert statement.</param>
		/// <version>6.0</version>
		private void ImportRow ( TableClass table, RowClass row )
		{
			using( IDbCommand command = m_dbHandler.CreateCommand() )
			{
				InsertSqlStatementBuilder builder = new InsertSqlStatementBuilder( m_dbHandler.GetSqlStringHelper() );
				builder.SetTable( table.Name );
				foreach( RowClassValue value in row.Value )
				{
					if( !value.IsCalculated )
					{
						builder.AddColumnValue( value.Name, TransportTools.GetColumnByNameAndConvertValueToColumnType( table, value.Name, value.Value ) );
					}
				}
				command.CommandText = builder.ToString();
				m_logger.Trace( "ImportRow: execute " + command.CommandText );
				try
				{
					command.ExecuteNonQuery();
					// The row enters the tables cache only after the insert succeeded; a failed
					// insert leaves the cache unchanged.
					ImportFactory.GetTablesCache.AddRow( table, row );
				}
				catch( Exception ex )
				{
					// Any database error is logged at debug and passed on to the caller.
					m_logger.Debug( "ImportRow: Ignored exception.", ex );
					throw;
				}
			}
		}

		/// <summary>Simply executes an 'update' database command with data from the RowClassValue instances.</summary>
		/// <param name="table">Table object with meta information.</param>
		/// <param name="row">Row object with information needed to compose an update statement.</param>
		/// <version>6.0</version>
		private void UpdateRow ( TableClass table, RowClass row )
		{
			using( IDbCommand command = m_dbHandler.CreateCommand() )
			{
				List<ColumnClass> listOfColumns = TransportTools.GetKeyColumns( table );
				// This compares counts only: when the row holds exactly as many values as the
				// table has key columns, nothing is left to set and no statement is issued.
				if( listOfColumns.Count == row.Value.Length )
				{
					// Row contains... the key.
					// Row.Value constains only keys and nothing to update.
					return;
				}

				UpdateSqlStatementBuilder builder = new UpdateSqlStatementBuilder( m_dbHandler.GetSqlStringHelper() );
				builder.SetTable( table.Name );
				foreach( RowClassValue value in row.Value )
				{
					// Key columns form the WHERE clause joined with AND; every other
					// non-calculated value becomes a SET.
					ColumnClass column = listOfColumns.Find( col => col.Name == value.Name );
					if( column != null )	// is keycolumn
					{
						builder.AddWhereClauseColumnValue( value.Name, SelectSqlStatementBuilder.Operators.IsEqual, TransportTools.ConvertValueToColumnType( value.Value, column ), SelectSqlStatementBuilder.Operators.AND );
					}
					else
					{	// not a keycolumn
						if( !value.IsCalculated )
						{
							// A null or empty value explicitly sets the column to NULL rather than
							// converting an empty string.
							if( string.IsNullOrEmpty( value.Value ) )
							{
								builder.AddSetColumnNull( value.Name );
							}
							else
							{
								builder.AddSetColumnValue( value.Name, TransportTools.GetColumnByNameAndConvertValueToColumnType( table, value.Name, value.Value ) );
							}
						}
					}
				}
				command.CommandText = builder.ToString();
				m_logger.Trace( "UpdateRow: execute " + command.CommandText );
				try
				{
					command.ExecuteNonQuery();
				}
				catch( Exception ex )
				{
					m_logger.Debug( "UpdateRow: Ignored exception.", ex );
					throw;
				}
			}
		}

		/// <summary>Simply executes an 'insert' database command with data from the RowClassValue instances.</summary>
		/// <param name="table">Table object with meta information.</param>
		/// <param name="row">Row object with information needed to compose an insert statement.</param>
		/// <version>6.0</version>
		private void ImportRowWithNewId ( TableClass table, RowClass row )
		{
			string nextValue = TableContentHandler.GetNextValue( m_dbHandler, table );
			// Only this single key column receives the new identifier; other values are copied
			// unchanged.
			ColumnClass keyColumn = TransportTools.GetSingleKeyColumn( table );

			using( IDbCommand command = m_dbHandler.CreateCommand() )
			{
				SqlStringHelper sqlHelper = m_dbHandler.GetSqlStringHelper();
				InsertSqlStatementBuilder builder = new InsertSqlStatementBuilder( sqlHelper );

				builder.SetTable( table.Name );
				foreach( RowClassValue value in row.Value )
				{
					if( value.IsCalculated )
					{
						continue;
					}
					// The new key is written into the row object itself before the insert, so
					// later table-reference processing sees it.
					if( value.Name == keyColumn.Name )
					{
						// replace the old identifier with the new key value..
						value.SetNewValue( nextValue );
					}
					builder.AddColumnValue( value.Name, TransportTools.GetColumnByNameAndConvertValueToColumnType( table, value.Name, value.Value ) );
				}
				command.CommandText = builder.ToString();
				m_logger.Trace( "ImportRowWithNewId: execute " + command.CommandText );
				try
				{
					command.ExecuteNonQuery();
					// Identifiers are prepared and the row cached only after a successful insert.
					RowClassHandler.PrepareIdentifiers( table, row, true );
					ImportFactory.GetTablesCache.AddRow( table, row );
				}
				catch( Exception ex )
				{
					m_logger.Debug( "ImportRowWithNewId: Ignored exception.", ex );
					throw;
				}
			}
		}

		/// <summary>Simply executes an 'delete' database command with data from the RowClassValue instances.</summary>
		/// <param name="table">Table object with meta information.</param>
		/// <param name="row">Row object with information needed to compose a delete statement.</param>
		/// <version>6.0</version>
		private void DeleteRow ( TableClass table, RowClass row )
		{
			using( IDbCommand command = m_dbHandler.CreateCommand() )
			{
				List<ColumnClass> listOfColumns = TransportTools.GetKeyColumns( table );

				DeleteSqlStatementBuilder builder = new DeleteSqlStatementBuilder( m_dbHandler.GetSqlStringHelper() );
				builder.SetTable( table.Name );
				foreach( RowClassValue value in row.Value )
				{
					// Only values of key columns restrict the delete; all other values in the row
					// are ignored.
					ColumnClass column = listOfColumns.Find( col => col.Name == value.Name );
					if( column != null )	// is keycolumn
					{
						builder.AddWhereClauseColumnValue( value.Name, SelectSqlStatementBuilder.Operators.IsEqual, TransportTools.GetColumnByNameAndConvertValueToColumnType( table, value.Name, value.Value ), SelectSqlStatementBuilder.Operators.AND );
					}
				}
				command.CommandText = builder.ToString();
				m_logger.Trace( "DeleteRow: execute " + command.CommandText );
				try
				{
					command.ExecuteNonQuery();
				}
				catch( Exception ex )
				{
					m_logger.Debug( "DeleteRow: Ignored exception.", ex );
				}
			}
		}
		#endregion Methods

		#region Events
		public event EventHandler<ProgressEventArgs> Progress;
		protected virtual void OnProgress ( ProgressEventArgs e )
		{
			// Raising is skipped when no listener is attached.
			if( Progress != null )
			{
				Progress( this, e );
			}
		}
		#endregion Events
	}
}

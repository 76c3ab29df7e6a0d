/*
 * Copies content tables between databases, either directly (Transfer) or through an intermediate
 * file or stream (Export on the source side, Import on the target side). Each path fills the
 * shared WorkingSet DataSet, empties the matching target tables through DeleteTarget, and then
 * writes each table set through ImportTableSet and ImportTable. After the table sets it writes
 * checkout rows and then asks the target to update its sequences. Export needs only a source
 * connection, Import only a target, and Transfer both. Progress is reported through
 * FireTransferProgress with a step counter against a total computed before the loop.
 */
using AlnoLix.ServerAPI.Provider;
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using AlnoLix.Tools;
using ZalneZa.Common.Application;

namespace AlnoLix.Replication
{
  /// <summary>
  /// Most public methods check for the connection they need and throw the matching
  /// missing-connection exception before touching any data.
  /// </summary>
  public sealed class ContentReplication : ReplicationBase
  {
    /// <summary>
    /// Columns whose caption equals one of these names count as identity columns in ImportTable
    /// even when they are not flagged AutoIncrement, so identity insert is switched on for that
    /// target table.
    /// </summary>
    private const string IDENTITY_INSERT_COLUMN_ID    = "ID";
    private const string IDENTITY_INSERT_COLUMN_INT64 = "Int64";

    // typed dataset to read number of records in tables for transfer completeness check
    private DataSet                                       m_InitialFill               =   null;
    /// <summary>
    /// IsTargetEmpty skips every table name this table contains.
    /// </summary>
    private Hashtable                                     m_EmptyCheckExceptions      =   null;
    // end of transfer completeness check - fields

    // Constructor: For exporting - SourceConnection must be valid, targetconnection must be NULL
    // For importing - targetconnection must be valid, sourceConnection must be NULL
    public ContentReplication ( string sourceConnectString,
      AlnoLix.Tools.Configuration.DatabaseProviderType sourceDBType,
      string targetConnectString,
      AlnoLix.Tools.Configuration.DatabaseProviderType targetDBType,
          ReplicationArea usageType
      )
    {
      // check for either export or import!!!
      this.Area = usageType;
      // A null connect string leaves that side unset. A failure while setting either side is
      // rethrown as a ReplicationException that carries the original exception and a message
      // naming the side.
      if ( sourceConnectString != null )
      {
        try
        {
          SetSourceConnection(sourceConnectString, sourceDBType);
        }
        catch (Exception e)
        {
          throw new ReplicationException(e, Resource.Strings_Exceptions.Exp_SourceConnectionInitException);
        }
      }
      if ( targetConnectString != null )
      {
        try
        {
          SetTargetConnection(targetConnectString, targetDBType);
        }
        catch (Exception e)
        {
          throw new ReplicationException(e, Resource.Strings_Exceptions.Exp_TargetConnectionInitException);
        }
      }

      // At least one side must be set; supplying both is accepted here and is what Transfer
      // requires.
      if ( TargetConnection == null && SourceConnection == null )
      {
        throw new BothConnectionsMissingException();
      }

    }
    
    /// <summary>
    /// Sets no connection and leaves Area at its default, so every method that checks a connection
    /// throws until one exists.
    /// </summary>
    public ContentReplication ()
    {
    }

    // public methods

    public void Export ( string exportFile ) 
    {
      // The WorkingSet is filled completely before Save runs, so a failing table load means this
      // call writes nothing to the file.
      ApplicationContext.Log.Info(this.GetType(), 205, "Start exporting file {0}", exportFile);
      Export();
      // store data in a file
      Save(exportFile);
      ApplicationContext.Log.Info(this.GetType(), 205, "Finished exporting file {0}", exportFile);
    }
    
    /// <summary>
    /// Follows the same order as the file overload; the stream is handed to Save and is not
    /// disposed here.
    /// </summary>
    public void Export(Stream exportStream)
    {
      ApplicationContext.Log.Info(this.GetType(), 205, "Start exporting to stream");
      Export();
      // store data in the stream
      Save(exportStream);
      ApplicationContext.Log.Info(this.GetType(), 205, "Finished exporting to stream");
    }

    /// <summary>
    /// Loads the source checkouts for the current Area, ObjectExtInfo and every table set named in
    /// DeleteTableInfo into WorkingSet as new rows.
    /// </summary>
    private void Export()
    {
      if (SourceConnection == null)
      {
        throw new SourceConnectionMissingException();
      }
      // transfer progress tracking
      int toCount=DeleteTableInfo.Count + 1;
      // toCount above is one step for the checkout and ObjectExtInfo load plus one per
      // DeleteTableInfo entry; with 3 tables, progress is reported as 0, 1, 2, 3 and 4 of 4.
      int currentCount=0;

      FireTransferProgress(this, ProgressArea.ExportProgress, currentCount, toCount);
      
      // load required tables into workingset
      LoadSourceCheckoutAsNew();
      ReplicationTools.LoadSourceTableAsNew(WorkingSet, SourceConnection, "ObjectExtInfo");

      currentCount++;
      FireTransferProgress(this, ProgressArea.ExportProgress, currentCount, toCount);
      
      // The export walks DeleteTableInfo rather than ImportTableInfo, so a table removed with
      // NoDeleteOnTargetTable is also left out of the export.
      foreach ( string sTable in DeleteTableInfo )
      {
        ApplicationContext.Log.Debug(this.GetType(), 205, "export table {0} started", sTable);
        ReplicationTools.LoadSourceTableSetAsNew(WorkingSet, SourceConnection, sTable);
        currentCount++;
        FireTransferProgress(this, ProgressArea.ExportProgress, currentCount, toCount);
        ApplicationContext.Log.Debug(this.GetType(), 205, "export table {0} finished", sTable);
      }
    }
    
    /// <summary>
    /// The target connection is checked before the file is read, so nothing is loaded when no
    /// target is set.
    /// </summary>
    public void Import ( string importFile ) 
    {
      ApplicationContext.Log.Info(this.GetType(), 205, "Start importing file {0}", importFile);
      if (TargetConnection == null)
      {
        throw new TargetConnectionMissingException();
      }
      // read data from file
      Load( importFile );
      Import();
      ApplicationContext.Log.Info(this.GetType(), 205, "Finished importing file {0}", importFile);
    }
    
    /// <summary>
    /// Same order as the file overload: connection check, then Load from the stream, then the
    /// shared Import.
    /// </summary>
    public void Import(Stream importStream)
    {
      ApplicationContext.Log.Info(this.GetType(), 205, "Start importing stream");
      if (TargetConnection == null)
      {
        throw new TargetConnectionMissingException();
      }
      // read data from the stream
      Load(importStream);
      Import();
      ApplicationContext.Log.Info(this.GetType(), 205, "Finished importing stream");
    }

    /// <summary>
    /// Works only on data that Load already placed in WorkingSet; the converter is set up from the
    /// database type recorded in that data and from the target type.
    /// </summary>
    private void Import()
    {
      // initlize converter using source and target database type
      InitializeConverter( this.GetDBTypeFromWorkingset(), TargetConnection.Type);

      // load tables for update to be able to update them later on
      ReplicationTools.LoadTargetTableAsNew(WorkingSet, TargetConnection, "ObjectExtInfo");
      // The target object definitions are read before DeleteTarget runs, so they are available
      // when each table set checks for new extended properties.
      ReplicationTools.LoadTargetTableAsNew(WorkingSet, TargetConnection, "ObjectInfo");

      // delete table content in target
      DeleteTarget();

      // transfer progress tracking
      int toCount=ImportTableInfo.Count + 2;
      // toCount above counts one step per ImportTableInfo entry, one for checkouts and one for the
      // sequence update; for example, 5 tables give 7 steps.
      int currentCount=0;

      FireTransferProgress(this, ProgressArea.ImportProgress, currentCount, toCount);
      // import content tables
      foreach (string tableName in ImportTableInfo)
      {
        try
        {
          ApplicationContext.Log.Debug(this.GetType(), 205, "import table {0} started", tableName);
          // DeleteTarget has already emptied the target, so an exception here stops the import
          // with the target holding only the table sets imported so far.
          ImportTableSet(tableName);
          ApplicationContext.Log.Debug(this.GetType(), 205, "import table {0} finished", tableName);
        }
        catch (Exception e)
        {
          throw e;
        }
        currentCount++;
        FireTransferProgress(this, ProgressArea.ImportProgress, currentCount, toCount);
      }
      
      // import checkouts for all objects
      ImportCheckout();

      // Checkouts are imported only after every table set has been written.
      currentCount++;
      FireTransferProgress(this, ProgressArea.ImportProgress, currentCount, toCount);
      // update sequences after import
      TargetConnection.UpdateSequences();
      
      currentCount++;
      FireTransferProgress(this, ProgressArea.ImportProgress, currentCount, toCount);
    }

    /// <summary>
    /// DeleteTableInfo is matched in upper case, so the name is upper-cased before the lookup.
    /// Removing it keeps that table out of both DeleteTarget and Export, which means this must be
    /// called before either of them. A null name throws on ToUpperInvariant.
    /// </summary>
    public void NoDeleteOnTargetTable( string TargetTable)
    {
        if (DeleteTableInfo.Contains(TargetTable.ToUpperInvariant()))
        {
            DeleteTableInfo.Remove(TargetTable.ToUpperInvariant());
        }
    }

    /// <summary>
    /// Called directly, and also by Import and Transfer before they write. Area decides which auth
    /// user table is cleared: oAuthObjUser for ReplicateSSO, cAuthObjUser for ReplicateDWCore, both
    /// for FullReplication, and neither for any other area.
    /// </summary>
    public void DeleteTarget()
    {
      if (TargetConnection == null)
      {
        throw new TargetConnectionMissingException();
      }
      if ( Area == ReplicationArea.ReplicateSSO || Area == ReplicationArea.FullReplication )
      {
        DeleteTargetTable("oAuthObjUser");
      }
      if ( Area == ReplicationArea.ReplicateDWCore || Area == ReplicationArea.FullReplication )
      {
        DeleteTargetTable("cAuthObjUser" );
      }
      
      // transfer progress tracking
      int toCount=ImportTableInfo.Count + 1;
      int currentCount=0;

      FireTransferProgress(this, ProgressArea.DeleteProgress, currentCount, toCount);
      
      // delete content tables
      foreach (string table in DeleteTableInfo)
      {
        ApplicationContext.Log.Debug(this.GetType(), 205, "delete content of table {0} started", table);
        // Each entry clears up to five physical tables of its set; see DeleteTargetTableSet.
        DeleteTargetTableSet(table);
        currentCount++;
        FireTransferProgress(this, ProgressArea.DeleteProgress, currentCount, toCount);
        ApplicationContext.Log.Debug(this.GetType(), 205, "delete content of table {0} finished", table);
      }

      // delete checkouts for objects
      DeleteTargetCheckout();
      
      currentCount++;
      FireTransferProgress(this, ProgressArea.DeleteProgress, currentCount, toCount);
    }

    /// <summary>
    /// Uses the Area set in the constructor.
    /// </summary>
    public bool IsTargetEmpty()
    {
      return IsTargetEmpty( this.Area );
    }
    /// <summary>
    /// Returns false at the first table holding more rows than expected. Each table from
    /// FillImportDependencyInfo that is not excepted must have an empty H table, if its set has
    /// one, and may itself hold no more rows than its initial fill count. For example, a table
    /// listed with RecordCount 3 counts as empty with 3 rows but not with 4.
    /// </summary>
    public bool IsTargetEmpty( ReplicationArea area )
    {
      if ( TargetConnection == null )
      {
        throw new TargetConnectionMissingException();
      }
      // All tables checked here are loaded into this one scratch DataSet, and they are read
      // through the target connection.
      DataSet tempDataSet = new DataSet();
      
      StringCollection tables = ReplicationTools.FillImportDependencyInfo( area, TargetConnection );

      // hashtable with table names and number of records expected for the table
      Hashtable FillCountHashtable = GetFillCountHashTable();

      bool isempty = true;
      foreach ( string table in tables )
      {
        if (m_EmptyCheckExceptions.Contains(table) == false)
        {
          // GetNameH throws when the table has no TableInfo row; an empty result means the set has
          // no H table, and the H check is skipped.
          string nameH = GetNameH( table );
          if (nameH != String.Empty)
          {
            ReplicationTools.LoadSourceTableForUpdate(tempDataSet, TargetConnection, nameH);

            if (tempDataSet.Tables[nameH].Rows.Count > 0)
            {
               isempty = false;
               break;
            }
          }

          ReplicationTools.LoadSourceTableForUpdate(tempDataSet, TargetConnection, table);
          // check how many records we are expecting to be in this table
          int initialfillValue = 0;
          // Keys were upper-cased in GetFillCountHashTable and Hashtable lookup is case-sensitive,
          // so a name not found keeps the expected count at 0, and then any row makes the target
          // non-empty.
          if (FillCountHashtable.ContainsKey(table))
          {
            initialfillValue = (int)FillCountHashtable[table];
          }
          if ( tempDataSet.Tables[table].Rows.Count > initialfillValue )
          {
            isempty = false;
            break;
          }
        }
      }
      return isempty;
    }
    
    /// <summary>
    /// Copies directly from database to database. Both connections are required, and CheckVersion
    /// runs with the WorkingSet and the target before anything is deleted.
    /// </summary>
    public void Transfer()
    {
      if (SourceConnection == null)
      {
        throw new SourceConnectionMissingException();
      }
      if (TargetConnection == null)
      {
        throw new TargetConnectionMissingException();
      }

      // check version
      ReplicationTools.CheckVersion( WorkingSet, TargetConnection );

      // initlize converter using source and target database type
      InitializeConverter( SourceConnection.Type,TargetConnection.Type);

      // load tables for update that we need in order to transport the content. We need to transfer 
      // Extended Properties that might be available in source!
      ReplicationTools.LoadSourceTableAsNew(WorkingSet, SourceConnection, "ObjectExtInfo");
      // Source and target ObjectExtInfo are both loaded so the extended properties of each table
      // set can be compared between the two sides.
      ReplicationTools.LoadTargetTableAsNew(WorkingSet, TargetConnection, "ObjectExtInfo");

      ReplicationTools.LoadTargetTableAsNew(WorkingSet, TargetConnection, "ObjectInfo" );

      // delete table content in target
      DeleteTarget();

      // transfer progress tracking
      int toCount=ImportTableInfo.Count + 4;
      // toCount above is one step per ImportTableInfo entry plus four closing steps (checkouts,
      // sObjInitial, sSsoLink, sequences); for example, 6 tables give 10.
      int currentCount=0;


      FireTransferProgress(this,ProgressArea.TransferProgress, currentCount, toCount);
      // transfer content tables
      // load empty table from which we can copy
      ReplicationTools.LoadSourceTableForUpdate(WorkingSet, TargetConnection, "sObjInitial");
      // sObjInitial is loaded from the target only for its schema and then cleared, so it starts
      // empty and gathers just the source rows added by LoadObjInitialData.
      WorkingSet.Tables["sObjInitial"].Clear();
      foreach (string table in ImportTableInfo)
      {
        ApplicationContext.Log.Debug(this.GetType(), 205, "transfer table {0} started", table);
        // load source tables into empty dataset
        ReplicationTools.LoadSourceTableSetAsNew(WorkingSet, SourceConnection, table);
        ImportTableSet(table);
        // Unlike Import, each table set is read from the source just before it is written, and its
        // sObjInitial rows are collected right after it is written.
        LoadObjInitialData( table );
        
        currentCount++;
        FireTransferProgress(this,ProgressArea.TransferProgress, currentCount, toCount);
        ApplicationContext.Log.Debug(this.GetType(), 205, "transfer table {0} finished", table);
      }
      
      // Source checkouts are read here, after all table sets exist in the target.
      LoadSourceCheckoutAsNew();
      ImportCheckout();

      currentCount++;
      FireTransferProgress(this,ProgressArea.TransferProgress, currentCount, toCount);


      // we must check objInitial after all objects are imported to the Target
      DeleteTargetsObjInitial(WorkingSet.Tables["sObjInitial"]);
      // The collected rows are inserted only after the target rows with the same IDObject values
      // were deleted by the call above, so those objects are replaced instead of being added
      // twice.
      ImportTable("sObjInitial", false );

      currentCount++;
      FireTransferProgress(this,ProgressArea.TransferProgress, currentCount, toCount);

      // the SSO-Link - is also not graph ordered - but comes last, when all SSO, Repository and DWCore Objects exist
      ReplicationTools.LoadSourceTableAsNew(WorkingSet, SourceConnection, "sSsoLink" );
      // sSsoLink is cleared and filled as a whole here, outside the table-set loop and after every
      // other object has been written.
      DeleteTargetTable( "sSsoLink" );
      ImportTable("sSsoLink", false );
      currentCount++;
      FireTransferProgress(this,ProgressArea.TransferProgress, currentCount, toCount);
      
      // update sequences after all tables are imported
      TargetConnection.UpdateSequences();
      
      currentCount++;
      FireTransferProgress(this, ProgressArea.TransferProgress, currentCount, toCount);

    }
    // protected methods

    protected override string GetFileContentIdentifier()
    {
      // The marker includes the Area name; for FullReplication it reads "DWCore content:
      // FullReplication".
      return  "DWCore content: " + Area.ToString();
    }

    // private methods

    // check source table for new (yet unknown) extended properties
    private void CheckForNewExtendedProperties( string tabName )
    {
        // The object is looked up in the target definitions; when the target has no unique entry
        // for the table, no property is created.
        ObjectInfo objectInfo = GetObjectInfo(tabName, true);
        if (objectInfo != null)
        {
            ObjectExtPropInfo[] sourceOEPIs = GetObjectExtPropInfo(objectInfo.ObjectName, false);

            ObjectExtPropInfo[] targetOEPIs = GetObjectExtPropInfo(objectInfo.ObjectName, true);
            // Every source property whose ExtFieldName does not appear in the target list is
            // created in the target. It gets the source's object id, field name, data type, name
            // and description, and the names are compared exactly, including case.
            for (int i = 0; i < sourceOEPIs.Length; i++)
            {
                bool isnew = true;
                for (int j = 0; j < targetOEPIs.Length; j++)
                {
                    if (sourceOEPIs[i].ExtFieldName == targetOEPIs[j].ExtFieldName)
                    {
                        isnew = false;
                        break;
                    }
                }
                if (isnew == true)
                {
                    TargetConnection.CreateExtendedProperty( new Guid(sourceOEPIs[i].IDObject), sourceOEPIs[i].ExtFieldName, sourceOEPIs[i].DataTypeName, sourceOEPIs[i].ExtPropName, sourceOEPIs[i].ExtPropDescription);
                }
            }
        }
    }

    // use this function to get Objectinfo - use useTarget = false if we want to create a new objectinfo object in target, otherwise we have to use the target information.
    private ObjectInfo GetObjectInfo( string tableName, bool useTarget )
    {
      // The table name is mapped to its NameCS through TableInfo when exactly one row matches, and
      // is otherwise used as given. The object row whose TabName equals that value is then read.
      // Returns null when zero or several rows match.
      string tableObjectInfo=string.Empty;

      // this dataset contains all required object definitions
      if (useTarget)
      {
        tableObjectInfo = "TargetObjectInfo";
      }
      else
      {
        tableObjectInfo = "ObjectInfo";
      }

      // this will select the whole object definition row for the specified table
      string objectNameFormat = tableName;
      string sFilter = String.Format("Name='{0}'",tableName);
      DataRow[] infoString = WorkingSet.Tables["TableInfo"].Select(sFilter);
      
      if (infoString.Length == 1)
      {
        objectNameFormat = infoString[0]["NameCS"].ToString();
      }

      sFilter = String.Format("TabName='{0}'",objectNameFormat);
      
      DataRow[] objInf = WorkingSet.Tables[tableObjectInfo].Select(sFilter);

      if ( objInf.Length == 1 )
      {
        return new ObjectInfo( objInf[0] );
      }
      return null;
    }
    // use this function to get ObjectExtPropInfo - use useTarget = false if we want to create a new objectinfo object in target, otherwise we have to use the target information.
    private ObjectExtPropInfo[] GetObjectExtPropInfo( string objectType, bool useTarget )
    {
      // Returns all property rows for the object name, sorted by ExtFieldName ascending. When
      // there are none, the result is an empty array, not null.
      string tableObjectInfo = String.Empty;

      // this dataset contains all required object definitions
      if (useTarget)
      {
        tableObjectInfo = "TargetObjectExtInfo";
      }
      else
      {
        tableObjectInfo = "ObjectExtInfo";
      }

      // this will select the whole object definition row for the specified table
      string sFilter = String.Format("ObjName='{0}'", objectType);

      DataRow[] dataRows = WorkingSet.Tables[tableObjectInfo].Select( sFilter, "ExtFieldName Asc" );

      ObjectExtPropInfo[] extInfo = new ObjectExtPropInfo[dataRows.Length];

      for (int i=0; i < dataRows.Length; i ++)
      {
        extInfo[i] = new ObjectExtPropInfo(dataRows[i]);
      }
      return extInfo;
    }

    /// <summary>
    /// Deletes the Y, H, X, base and O tables of the set in that order, the reverse of the insert
    /// order in ImportTableSet; empty names are skipped by DeleteTargetTable.
    /// </summary>
    private void DeleteTargetTableSet(string tableBaseName)
    {
      if (TargetConnection == null)
      {
        throw new TargetConnectionMissingException();
      }
      // this will select the whole object definition row for the specified table
      DataRow tableInfo;
      try
      {
        tableInfo = WorkingSet.Tables["TableInfo"].Select("Name = '" + tableBaseName + "'")[0]; 
      }
      catch (Exception e)
      {
        // Any error finding the row, including no match (index 0 of an empty array), is rethrown
        // as a new exception of the same type with a message naming the tableset. That requires
        // the type to have a constructor taking one string.
        Type exceptionType = e.GetType();
        object[] parameters = new object[1];
        parameters[0] = string.Format("Error '{0}' while getting information about tableset '{1}' for deletion in target!", e.Message, tableBaseName);
        Exception exception = (Exception)Activator.CreateInstance(exceptionType, parameters);
        throw exception;
      }

      // delete table content
      DeleteTargetTable( tableInfo["NameYCS"].ToString() );
      DeleteTargetTable( tableInfo["NameHCS"].ToString() );
      DeleteTargetTable( tableInfo["NameXCS"].ToString() );
      DeleteTargetTable( tableInfo["NameCS"].ToString() );
      DeleteTargetTable( tableInfo["NameOCS"].ToString() );
      
    }
  
    /// <summary>
    /// An empty name is ignored, which is how missing members of a table set are skipped; otherwise
    /// all rows are removed with one statement.
    /// </summary>
    private void DeleteTargetTable(string tableName)
    {
      if (TargetConnection == null)
      {
        throw new TargetConnectionMissingException();
      }
      if( tableName != String.Empty )
      {
        using ( IDbCommand cmd = TargetConnection.CreateCommand() )
        {
          cmd.CommandText = "Delete from " + tableName;
          cmd.ExecuteNonQuery();
        }
      }
    }
    
    /// <summary>
    /// Creates any missing extended properties, then inserts the O, base, X, H and Y tables in that
    /// order. Only the base table has its stamp actors reconciled, and only when the set has an O
    /// table (NameOCS is not DBNull). A name missing from TableInfo throws
    /// IndexOutOfRangeException.
    /// </summary>
    private void ImportTableSet(string tableBaseName)
    {
      if (TargetConnection == null)
      {
        throw new TargetConnectionMissingException();
      }
      // check extended properties
      CheckForNewExtendedProperties(tableBaseName);

      // get object sources for table set
      DataRow sourceInfo = WorkingSet.Tables["TableInfo"].Select("Name = '" + tableBaseName + "'")[0];

      ImportTable(sourceInfo["NameOCS"].ToString(), false);

      ImportTable(sourceInfo["NameCS"].ToString(), (sourceInfo["NameOCS"]==DBNull.Value?false:true ));
      ImportTable(sourceInfo["NameXCS"].ToString(), false);
      ImportTable(sourceInfo["NameHCS"].ToString(), false);
      ImportTable(sourceInfo["NameYCS"].ToString(), false);

    }
    
    /// <summary>
    /// Resolves the target's stored spelling of the name by trying the Name, NameO, NameH, NameX
    /// and NameY columns of sTable without regard to case, and keeps the given name if none match.
    /// It then builds an INSERT with one parameter per target column and appends the WorkingSet
    /// rows to the Target table. The adapter runs the insert for those rows, switching identity
    /// insert on around it when needed.
    /// </summary>
    private void ImportTable(string tableName, bool hasStampActor)
    {
      // only if the table name is not empty
      if( tableName != String.Empty )
      {
        // look up the table name as it is stored in the target database
        using (IDbCommand cmd = TargetConnection.CreateCommand())
        {
            // Quotes are doubled for the string literal; for example, a'b becomes a''b.
            string escapedTableName = tableName.Replace("'", "''");
            cmd.CommandText = "Select Name from sTable where Upper(Name)=Upper('" + escapedTableName + "')";
            Object tablename = cmd.ExecuteScalar();
            if (tablename == null)
            {
                cmd.CommandText = "Select NameO from sTable where Upper(NameO)=Upper('" + escapedTableName + "')";
                tablename = cmd.ExecuteScalar();
            }
            if (tablename == null)
            {
                cmd.CommandText = "Select NameH from sTable where Upper(NameH)=Upper('" + escapedTableName + "')";
                tablename = cmd.ExecuteScalar();
            }
            if (tablename == null)
            {
                cmd.CommandText = "Select NameX from sTable where Upper(NameX)=Upper('" + escapedTableName + "')";
                tablename = cmd.ExecuteScalar();
            }
            if (tablename == null)
            {
                cmd.CommandText = "Select NameY from sTable where Upper(NameY)=Upper('" + escapedTableName + "')";
                tablename = cmd.ExecuteScalar();
            }

            if ( tablename!=null )
                tableName=tablename.ToString();        
        }
        if ( hasStampActor == true )
        {
          ReplicationTools.ReconcileStampActorUserGuids(WorkingSet, TargetConnection, tableName);
        }
        using (IDataAdapterProxy da = TargetConnection.GetDataAdapter("select * from " + tableName))
        {
          // This load supplies the target column list used to build the INSERT; the Target table
          // is removed and loaded again below before rows are appended.
          ReplicationTools.LoadTargetTableForUpdate(WorkingSet, TargetConnection, tableName);

          // overwrite fieldnames of target (same to mssql and oracle!)
          
          string targetTableName = "Target" + tableName;
          using ( IDbCommand cmd = TargetConnection.CreateCommand() )
          {
              //with mssql we have to use the [COLUMN] syntax because the db isn't case sensitive
              //with oracle we mustn't use the [COLUMN] syntax  because the dataset will have the [COLUMN] syntax columns but oracle want's them to be case sensitive ( == uppercase )
            string[] fields       = new String[WorkingSet.Tables[targetTableName].Columns.Count];
            string[] parameterNames = new String[WorkingSet.Tables[targetTableName].Columns.Count];
            bool hasIdentity = false;
            int liCounter = 0;
            Hashtable modifiedActors = new Hashtable();
            foreach ( DataColumn dataColumn in WorkingSet.Tables[targetTableName].Columns )
            {
              // A column counts as identity when it is AutoIncrement, or when its caption is ID or
              // Int64 and the table has more than one column; && binds tighter than ||, so the
              // column-count test applies only to the caption checks.
              if ( dataColumn.AutoIncrement || ( dataColumn.Caption == IDENTITY_INSERT_COLUMN_ID || dataColumn.Caption ==IDENTITY_INSERT_COLUMN_INT64) && WorkingSet.Tables[targetTableName].Columns.Count>1)
              {
                hasIdentity = true;
              }
              string columnName = dataColumn.ColumnName;
              if (cmd is System.Data.SqlClient.SqlCommand)
                fields.SetValue(da.LeadingFieldDelimiter + columnName + da.TrailingFieldDelimiter, liCounter);
              else
                fields.SetValue(columnName, liCounter);
              
              // ParNameInList supplies the placeholder text for position liCounter in VALUES,
              // while the parameter object is always named @ plus the column name.
              parameterNames.SetValue(ParNameInList( columnName, liCounter ), liCounter);
              liCounter ++;
              IDbDataParameter param  = cmd.CreateParameter();
              param.ParameterName     = "@" + columnName;
              param.SourceColumn      = columnName;
              cmd.Parameters.Add(param);
              // Maps each parameter name to its column's .NET type name for SetParameterTypes; a
              // duplicate column name would make Hashtable.Add throw.
              modifiedActors.Add(param.ParameterName,dataColumn.DataType.ToString());
            }
            cmd.CommandText = "INSERT into " + tableName + " ( " + string.Join(", ",fields) + " ) values ( " + string.Join(", ", parameterNames) + " )";
            da.InsertCommand = cmd;
            da.SetParameterTypes(modifiedActors);
            if (hasIdentity)
            {
              TargetConnection.AllowIdentityInsert(tableName);
            }
            WorkingSet.Tables.Remove(targetTableName);
            ReplicationTools.LoadTargetTableForUpdate(WorkingSet, TargetConnection, tableName);
            // The rows to insert come from the WorkingSet table named tableName; when no table of
            // that name exists, SourceUserTableMissingException is thrown.
            if(WorkingSet.Tables[tableName]==null)
                throw new SourceUserTableMissingException(tableName);
            AddRows(WorkingSet.Tables[targetTableName], WorkingSet.Tables[tableName].Rows);
            da.Update(WorkingSet,targetTableName);
            if (hasIdentity)
            {
              TargetConnection.DisallowIdentityInsert(tableName);
            }

          } // using
        } // using statement
      }
    }

    private void LoadSourceCheckoutAsNew()
    {
      // AcceptChangesDuringFill false leaves the filled rows in the Added state, so a later
      // adapter Update inserts them; AddWithKey also brings the primary key. Only checkouts whose
      // IDObjType belongs to the current Area are read.
      using ( IDataAdapterProxy da = SourceConnection.GetDataAdapter("select * from sCheckout where IDObjType in (" + ReplicationTools.ObjTypeSelect(SourceConnection.Type, this.Area ) + ")") )
      {
        da.AcceptChangesDuringFill  = false;
        da.MissingSchemaAction      = MissingSchemaAction.AddWithKey;
        da.Fill( WorkingSet, "sCheckout" );
      }
    }

    private void LoadObjInitialData( string tableName )
    {
      // Runs only for tables listed in InitialObjectsTabs, compared in upper case, and treats the
      // table's first column as the object id. For a table T whose first column is IDObj, it reads
      // the source sObjInitial rows with IDObject in (select IDObj from T). These are appended to
      // WorkingSet's sObjInitial only when that table exists.
      if ( ReplicationTools.InitialObjectsTabs.Contains( tableName.ToUpperInvariant() ) == true )
      {
        string tableRealName = WorkingSet.Tables[tableName].TableName;
        string objectIDName  = WorkingSet.Tables[tableName].Columns[0].ColumnName; // get the first column
          
        string sqlStatement =  String.Format("select * from {0} where IDObject in (select {1} from {2})",
          "sObjInitial", // 0
          objectIDName,  // 1
          tableRealName  // 2
          );

        using ( IDataAdapterProxy da = SourceConnection.GetDataAdapter( sqlStatement) )
        {
          da.AcceptChangesDuringFill  = false;
          da.MissingSchemaAction      = MissingSchemaAction.AddWithKey;
          if ( WorkingSet.Tables.Contains("sObjInitial") )
          {
            DataSet tempDataSet = new DataSet(); 
            da.Fill(tempDataSet, "sObjInitial" );
            AddRows(WorkingSet.Tables["sObjInitial"], tempDataSet.Tables[0].Rows);
          }
        }
      }
    }
    /// <summary>
    /// Removes only the checkouts whose object types belong to the current Area, using the target's
    /// database type to build the type list.
    /// </summary>
    private void DeleteTargetCheckout()
    {
      using ( IDbCommand cmd = TargetConnection.CreateCommand() )
      {
        cmd.CommandText = "Delete from sCheckout where IDObjType in (" + ReplicationTools.ObjTypeSelect(TargetConnection.Type, this.Area ) + ")";
        cmd.ExecuteNonQuery();
      }
    }

    /// <summary>
    /// Builds a quoted IN list from the IDObject column. For example, rows A and B build 'A', 'B',
    /// and trimming the last two characters leaves 'A', 'B'. An empty table runs no statement,
    /// which also avoids an empty IN list.
    /// </summary>
    private void DeleteTargetsObjInitial( DataTable dt )
    {
      if ( dt.Rows.Count > 0 )
      {
        using ( IDbCommand cmd = TargetConnection.CreateCommand() )
        {
          string idCheckout=string.Empty;
          foreach ( DataRow row in dt.Rows )
          {
            idCheckout += String.Format( "'{0}', ", row["IDObject"].ToString().Replace("'", "''") );
          }
          idCheckout = idCheckout.Remove(idCheckout.Length-2);  // remove last ","

          cmd.CommandText = "Delete from sObjInitial where IDObject in (" + idCheckout + ")";
          cmd.ExecuteNonQuery();
        }
      }
    }
    /// <summary>
    /// Reconciles the user GUIDs of the checkout rows first, then builds a parameterized INSERT
    /// from the target's sCheckout columns. If the adapter Update throws, every WorkingSet checkout
    /// row is inserted one at a time with literal values from ToSqlLiteral, taken in WorkingSet
    /// column order.
    /// </summary>
    private void ImportCheckout()
    {

      ReplicationTools.ReconcileCheckoutUserGuids(WorkingSet, TargetConnection);       // reconcile user guids

      using ( IDataAdapterProxy da = TargetConnection.GetDataAdapter( "select * from sCheckout") )
      {
        using ( TargetConnection.GetCommandBuilder( da ) )
        {
          using ( IDbCommand cmd = TargetConnection.CreateCommand() )
          {
            string[] fieldList = new String[WorkingSet.Tables["sCheckout"].Columns.Count];
            string[] pars      = new String[WorkingSet.Tables["sCheckout"].Columns.Count];
            
            string[] parsDirect= new String[WorkingSet.Tables["sCheckout"].Columns.Count];
            int liCounter = 0;
            // get fields and parameters
            DataTable checkoutDT = new DataTable(); 
            // Fills checkoutDT with the target checkout table only to learn its columns.
            da.Fill(checkoutDT);
            foreach ( DataColumn dataColumn in checkoutDT.Columns )
            {
              string columnName = dataColumn.ColumnName;
              fieldList.SetValue(columnName, liCounter);
              pars.SetValue(ParNameInList(columnName, liCounter), liCounter);
              liCounter ++;
              IDbDataParameter param  = cmd.CreateParameter();
              param.ParameterName     = "@" + columnName;
              param.SourceColumn      = columnName;

              cmd.Parameters.Add(param);

            }

            cmd.CommandText = "INSERT INTO sCheckout (" + String.Join(", ", fieldList) + ") VALUES (" + String.Join(", ", pars) + ")";
  
            da.InsertCommand            = cmd;
            try
            {
              da.Update( WorkingSet, "sCheckout"); //mssql works fine but oracle works only with the string not with the parameter
            }
            catch (System.Exception ) // oracle throws a OracleException here
            {
                foreach ( DataRow data in WorkingSet.Tables["sCheckout"].Rows)
	            {
                    // parsDirect has one slot per WorkingSet column, filled by position from
                    // ItemArray.
                    for ( int i = 0; i < parsDirect.Length; i ++)
                    {
                        parsDirect[i] = ToSqlLiteral(data.ItemArray[i]);
                    }
                    cmd.CommandText = "INSERT INTO sCheckout (" + String.Join(", ", fieldList) + ") VALUES (" + String.Join(", ", parsDirect) + ")";
                    cmd.ExecuteNonQuery();

	            }
            
            }

          }
        }
      }

    }

    // builds a literal for the direct insert statement
    private static string ToSqlLiteral(object value)
    {
      // null and DBNull become NULL, and DateTime becomes a TO_DATE call with second precision, so
      // fractions of a second are dropped. Everything else is formatted with the invariant culture
      // and quoted with quotes doubled, so 1.5 becomes '1.5' and a'b becomes 'a''b'. Guids are
      // upper-cased.
      if (value == null || value == DBNull.Value)
      {
        return "NULL";
      }
      if (value is DateTime)
      {
        return "TO_DATE('" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "', 'YYYY-MM-DD HH24:MI:SS')";
      }
      string text = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
      if (value is Guid)
      {
        text = text.ToUpperInvariant();
      }
      return "'" + text.Replace("'", "''") + "'";
    }

    /// <summary>
    /// Maps each InitialFill row's Table name, upper-cased, to its RecordCount parsed as an int. A
    /// duplicate table name or a non-numeric count throws.
    /// </summary>
    private Hashtable GetFillCountHashTable()
    {
      Hashtable ret = new Hashtable();

      foreach ( DataRow dr in m_InitialFill.Tables["InitialFill"].Rows )
      {
        ret.Add( dr["Table"].ToString().ToUpper(), Int32.Parse(dr["RecordCount"].ToString()) );
      }
      
      return ret;
    }

    // get the H--import table name for the specified P-- table
    private string GetNameH ( string tableName )
    {
      if ( TargetConnection == null )
      {
        throw new TargetConnectionMissingException();
      }
      // this will select the whole object definition row for the specified table
      DataRow tableInfo = WorkingSet.Tables["TableInfo"].Select("Name = '" + tableName + "'")[0]; 

      // A DBNull NameHCS converts to an empty string, which callers treat as no H table.
      return tableInfo["NameHCS"].ToString();
    }

    // adds all rows from sourceRows to the targetTable.
    private void AddRows(DataTable targetTable, DataRowCollection sourceRows)
    {
      // Each row goes to AddRow in collection order; an empty collection adds nothing.
      foreach (DataRow foreignKeyConstraintRow in sourceRows)
      {
        AddRow(targetTable, foreignKeyConstraintRow);
      }
    }
  }
}

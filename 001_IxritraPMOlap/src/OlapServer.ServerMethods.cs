#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Diagnostics;
using Ixritra.PM.Database.Generic;
using Ixritra.PM.Diagnostics;
using Microsoft.AnalysisServices;
using Torvodex.Designer.SimpleModellerAPI;

namespace Ixritra.PM.Olap
{
   /// <summary>
   /// Olap Server
   /// </summary>
   public partial class OlapServer : IDisposable
   {
      #region Server methods

      /// <summary>
      /// Updates the MPC database_V5.
      /// </summary>
      /// <param name="databaseName">Name of the database.</param>
      /// <param name="cubeDefinitionSyncOptions">The cube definition sync options.</param>
      /// <param name="cubeDefinitionSyncOperation">The cube definition Sync operation.</param>
      public virtual void UpdateMpcDatabase(string databaseName, CubeDefinitionSyncOption cubeDefinitionSyncOptions, CubeDefinitionSyncOperation cubeDefinitionSyncOperation)
      {
         UpdateMpcDatabase(databaseName, cubeDefinitionSyncOptions, cubeDefinitionSyncOperation, false);
      }

      /// <summary>
      /// Updates the MPC database.
      /// </summary>
      /// <param name="databaseName">Name of the database.</param>
      /// <param name="cubeDefinitionSyncOptions">The cube definition sync options.</param>
      /// <param name="cubeDefinitionSyncOperation">The cube definition sync operation.</param>
      /// <param name="doSilently">if set to <c>true</c> [do silently].</param>
      public void UpdateMpcDatabase(string databaseName, CubeDefinitionSyncOption cubeDefinitionSyncOptions, CubeDefinitionSyncOperation cubeDefinitionSyncOperation, bool doSilently)
      {
         InitializeMethodCache(databaseName, databaseName);
         try
         {
            ValidateConnected(true, false, true);
            _olapTools.DatabaseName = databaseName;
            UpdateMpcModel(cubeDefinitionSyncOptions, cubeDefinitionSyncOperation, doSilently);
         }
         catch (Exception e)
         {
            TraceFormat.Exception("Unable to update the database '" + databaseName + "'.", e);
            throw;
         }
      }

      /// <summary>
      /// Deletes the MPC database_V5.
      /// </summary>
      /// <param name="databaseName">Name of the database.</param>
      /// <param name="deleteSQLDatabase">if set to <c>true</c> [delete SQL database].</param>
      public virtual void DeleteMpcDatabase(string databaseName, bool deleteSQLDatabase)
      {
         DeleteMpcDatabase(databaseName, deleteSQLDatabase, false);
      }

      /// <summary>
      /// Deletes the MPC database.
      /// </summary>
      /// <param name="databaseName">Name of the database.</param>
      /// <param name="deleteSQLDatabase">if set to <c>true</c> [delete SQL database].</param>
      /// <param name="doSilently">if set to <c>true</c> [do silently].</param>
      public void DeleteMpcDatabase(string databaseName, bool deleteSQLDatabase, bool doSilently)
      {
         InitializeMethodCache(databaseName, databaseName);
         if (string.IsNullOrEmpty(databaseName))
         {
            throw new ArgumentNullException("databaseName", "You must specify the database name.");
         }

         // validate connected
         if (deleteSQLDatabase)
         {
            ValidateConnected(true, false, true);
         }
         else
         {
            ValidateConnected(true, false, false);
         }

         _olapTools.DatabaseName = databaseName;

         TraceFormat.Verbose("Deleting the Olap database [" + databaseName + "].", "OlapServer");

         // Delete the AS or Alea database
         try
         {
            TraceFormat.Verbose("Attempting to delete an Olap database called [" + databaseName + "].", "OlapServer");
            _olapTools.DeleteDatabase();
            TraceFormat.Verbose("Olap database [" + databaseName + "] deleted.", "OlapServer");
         }
         catch (Exception exception)
         {
            // With the silent option a failed OLAP delete is only traced, so the relational
            // database can still be removed when the OLAP side is already gone.
            if (doSilently)
            {
               TraceFormat.Verbose("Attempt to delete the Olap database [" + databaseName + "] failed due to error [" + exception.Message + "].  Silent option requested so ignoring the error.", "OlapServer");
            }
            else
            {
               throw;
            }
         }

         if (deleteSQLDatabase)
         {
            GenericCommand cmd = null;
            try
            {
               try
               {
                  TraceFormat.Verbose("Attempting to delete the relational database [" + databaseName + "] for the Olap database [" + databaseName + "].", "OlapServer");

                  // drop the database
                  string quotedDatabaseName = databaseName.Replace("]", "]]");
                  StringBuilder sb = new StringBuilder();
                  // The drop runs from master because a database cannot be dropped while it is the
                  // current one; single-user mode with immediate rollback ends other sessions that
                  // would otherwise block the drop.
                  sb.AppendFormat("USE Master{0}", Environment.NewLine);
                  sb.AppendFormat("ALTER DATABASE [{0}]{1}", quotedDatabaseName, Environment.NewLine);
                  sb.AppendFormat("   SET SINGLE_USER{0}", Environment.NewLine);
                  sb.AppendFormat("   WITH ROLLBACK IMMEDIATE{0}", Environment.NewLine);
                  sb.AppendFormat("DROP Database [{0}]{1}", quotedDatabaseName, Environment.NewLine);
                  cmd = new GenericCommand(sb.ToString(), _cubeDefinitionDatabase.GenericConnection);
                  try
                  {
                     TraceFormat.Verbose("Deleting the relational store for the Olap database [" + databaseName + "].  SQL=\r\n" + sb, "OlapServer");
                     cmd.ExecuteNonQuery();
                     TraceFormat.Verbose("Successfully deleted the relational database [" + databaseName + "] for the Olap database [" + databaseName + "].", "OlapServer");
                  }
                  catch (Exception exception)
                  {
                     if (doSilently)
                     {
                        TraceFormat.Verbose("Attempt to delete the relational database [" + databaseName + "] failed due to error [" + exception.Message + "].  Silent option requested so ignoring the error.", "OlapServer");
                     }
                     else
                     {
                        throw;
                     }
                  }
               }
               catch (Exception exception)
               {
                  TraceFormat.Exception("Unable to delete the relation database for the OLAP database [" + databaseName + "].", exception);
                  throw;
               }
            }
            finally
            {
               if (cmd != null)
               {
                  cmd.Dispose();
               }
            }
         }

         TraceFormat.Verbose("Successfully deleted the Olap database called [" + databaseName + "].", "OlapServer");
      }

      /// <summary>
      /// Deletes the MPC cubes in an olap database_V5
      /// </summary>
      /// <param name="databaseName">Name of the database.</param>
      /// <param name="deleteSQLTables">if set to <c>true</c> deleteSQLTables].</param>
      public virtual void DeleteMpcCubes(string databaseName, bool deleteSQLTables)
      {
         DeleteMpcCubes(databaseName, deleteSQLTables, false);
      }

      /// <summary>
      /// Deletes the MPC cubes.
      /// </summary>
      /// <param name="databaseName">Name of the database.</param>
      /// <param name="deleteSQLTables">if set to <c>true</c> [delete SQL tables].</param>
      /// <param name="doSilently">if set to <c>true</c> [do silently].</param>
      public void DeleteMpcCubes(string databaseName, bool deleteSQLTables, bool doSilently)
      {
         DeleteMpcCubes(databaseName, databaseName, deleteSQLTables, doSilently);
      }

      /// <summary>
      /// Deletes the MPC cubes.
      /// </summary>
      /// <param name="databaseName">Name of the database.</param>
      /// <param name="modelName">Name of the model.</param>
      /// <param name="deleteSQLTables">if set to <c>true</c> [delete SQL tables].</param>
      /// <param name="doSilently">if set to <c>true</c> [do silently].</param>
      public void DeleteMpcCubes(string databaseName, string modelName, bool deleteSQLTables, bool doSilently)
      {
         InitializeMethodCache(databaseName, modelName);

         // validate parameters
         if (string.IsNullOrEmpty(databaseName))
         {
            throw new ArgumentNullException("databaseName", "You must specify the database name.");
         }
         if (string.IsNullOrEmpty(modelName))
         {
            throw new ArgumentNullException("modelName", "You must specify the model name.");
         }

         TraceFormat.Verbose("Attempting to delete all resources associated with model [" + modelName + "] in database [" + databaseName + "].", "OlapServer");

         #region Validate connected
         switch (OlapServerVersion)
         {
            case OlapServerVersion.AS2000:
            case OlapServerVersion.AS2005:
               ValidateConnected(true, false, true);
               break;
            case OlapServerVersion.Alea:
               ValidateConnected(true, false, false);
               break;
            default:
               throw new InvalidEnumValueException("OlapServerVersion", OlapServerVersion.ToString(), typeof(OlapServerVersion));
         }
         #endregion Validate connected

         _olapTools.DatabaseName = databaseName;

         // create the cube info list
         List<CubeInfo> cubeInfoList = CreateCubeInfoList();

         #region Try to clean up everything before throwing the exception
         // Each cleanup step runs even when an earlier one failed; only the first error is kept
         // and rethrown at the end, unless the silent option is set, in which case all errors are
         // dropped.
         Exception delayedException = null;

         try
         {
            CleanupCubes(cubeInfoList, false);
         }
         catch (Exception exception)
         {
            TraceFormat.Verbose("Failed to delete all cubes due to error [" + exception.Message + "].", "OlapServer");
            if (delayedException == null)
            {
               delayedException = exception;
            }
         }

         try
         {
            // AS2000 is the only one to use private dims AND doesn't support deleting all dimensions
            if (!UsePrivateDimensions || (OlapServerVersion != OlapServerVersion.AS2000))
            {
               CleanupDimensions(cubeInfoList, false);
            }
         }
         catch (Exception exception)
         {
            TraceFormat.Verbose("Failed to delete all dimensions due to error [" + exception.Message + "].", "OlapServer");
            if (delayedException == null)
            {
               delayedException = exception;
            }
         }

         try
         {
            if (_modelType == ModelType.DirectFromModel)
            {
               DeleteDatasourceCube(modelName);
            }
         }
         catch (Exception exception)
         {
            TraceFormat.Verbose("Failed to delete the datasource cube due to error [" + exception.Message + "].", "OlapServer");
            if (delayedException == null)
            {
               delayedException = exception;
            }
         }

         try
         {
            CleanupDatasourceView(false);
         }
         catch (Exception exception)
         {
            TraceFormat.Verbose("Failed to delete all datasource views due to error [" + exception.Message + "].", "OlapServer");
            if (delayedException == null)
            {
               delayedException = exception;
            }
         }

         // This step sits outside the error collection, so a failure here is thrown at once, even
         // with the silent option and ahead of any error already stored.
         if (deleteSQLTables)
         {
            // delete the SQL tables
            ICubeDefStorage storage = GetCachedCubeDefStorage();
            storage.DeleteCubeDefinition(modelName, doSilently);
         }
         #endregion Try to clean up everything before throwing the exception

         if (!doSilently)
         {
            if (delayedException != null)
            {
               throw delayedException;
            }
         }

         TraceFormat.Verbose("Successfully deleted all resources associated with model [" + modelName + "] in database [" + databaseName + "].", "OlapServer");
      }

      /// <summary>
      /// Processes the MPC model.
      /// </summary>
      /// <param name="databaseName">Name of the database.</param>
      /// <param name="mpcProcessOptions">The MPC process options.</param>
      /// <param name="olapProcessOptions">The olap process options.</param>
      public virtual void ProcessMpcModel(string databaseName, MpcProcessOption mpcProcessOptions, OlapProcessOption olapProcessOptions)
      {
         // AS2005 is reconnected first because views created earlier are not bound to the
         // database, and the database name cannot be added to the connection afterwards.
         if (OlapServerVersion == OlapServerVersion.AS2005)
         {
            // need to reconnect as creation of views etc are not aware of the database, after creating them
            // it is too late in the process to add the datbase name to the DSO connection
            OlapDisconnect();
            OlapConnect(_olapConnectString);
         }

         InitializeMethodCache(databaseName, databaseName);

         if (string.IsNullOrEmpty(databaseName))
         {
            throw new ArgumentNullException("databaseName", "You must specify the database name.");
         }

         ValidateConnected(true, false, true);
         _olapTools.DatabaseName = databaseName;

         List<string> statusList = new List<string>();

         bool doAllDimensions = false;

         bool processedDimensions = false;

         if (((mpcProcessOptions & MpcProcessOption.ChangedDimensions) != 0) ||
             ((mpcProcessOptions & MpcProcessOption.AllDimensions) != 0))
         {
            if ((mpcProcessOptions & MpcProcessOption.AllDimensions) != 0)
            {
               doAllDimensions = true;
            }

            CubeDefList<CubeDefDimensionData> processDimensionList = DetermineDimensionsRequiringProcessing(doAllDimensions);
            if (processDimensionList.Count > 0)
            {
               statusList.Add(CubeBuilder_Localization.StatusSavingCubesBeforeProcessDimensions);
            }

            foreach (CubeDefDimensionData dimensionData in processDimensionList)
            {
               // Build a message
               string step = string.Format(CubeBuilder_Localization.StatusProcessingDimensionTemplate, dimensionData.Name);
               statusList.Add(step);
               processedDimensions = true;
            }
            if (processDimensionList.Count > 0)
            {
               statusList.Add(CubeBuilder_Localization.StatusRestoringCubesAfterProcessDimensions);
            }
         }

         bool didDisableWriteback = false;

         Dictionary<string, OlapProcessOption> processList = null;

         // This pass only builds status messages; the real writeback and cube work below uses the
         // cubes returned by dimension processing, so the messages and the actual steps can
         // differ.
         if ((((mpcProcessOptions & MpcProcessOption.MergeWriteback) != 0) || processedDimensions))
         {
            bool alwaysProcess = false;

            if ((mpcProcessOptions & MpcProcessOption.MergeWriteback) != 0)
            {
               alwaysProcess = true;
            }

            processList = DetermineCubesRequiringProcessing(doAllDimensions || alwaysProcess);
            List<CubeInfo> cubeList = CreateCubeInfoList();

            if (processList.Keys.Count > 0)
            {
               didDisableWriteback = true;
               statusList.Add(CubeBuilder_Localization.StatusDisablingWriteback);
            }

            // use the db list to process any cube that we know needs processing            
            foreach (string cubeName in processList.Keys)
            {
               //Get the cube info to build a message
               CubeInfo cubeInfo = cubeList.Find(new CubeInfoSearcher(cubeName).FindCubeName);
               // Every cube reported as needing processing must exist in the server database; a
               // missing one stops the run before anything is locked.
               if (cubeInfo == null)
               {
                  throw new InvalidOperationException("The cube [" + cubeName + "] needs to be processed but does not exist in the AS database.");
               }
               // Build a message
               string step = string.Format(CubeBuilder_Localization.StatusMergingWritebackTableTemplate, cubeInfo.FactTableName, cubeInfo.Name);
               statusList.Add(step);
            }
         }

         #region Initialize process lists

         bool doOlapProcessOnAllCubes = false;

         bool processedCubes = false;

         if ((mpcProcessOptions & MpcProcessOption.NeverDoOlapProcess) == 0)
         {
            if ((mpcProcessOptions & MpcProcessOption.OlapProcess) != 0)
            {
               doOlapProcessOnAllCubes = true;

               List<CubeInfo> cubeList = _olapTools.GetCubes();

               foreach (CubeInfo cubeInfo in cubeList)
               {
                  // Build a message
                  string step = string.Format(CubeBuilder_Localization.StatusProcessingCubeTemplate, cubeInfo.Name);
                  statusList.Add(step);
                  processedCubes = true;
               }
            }
            else
            {
               if (processList != null)
               {
                  // use the db list to process any cube that we know needs processing            
                  foreach (string cubeName in processList.Keys)
                  {
                     // Build a message
                     string step = string.Format(CubeBuilder_Localization.StatusProcessingCubeTemplate, cubeName);
                     statusList.Add(step);
                     processedCubes = true;
                  }
               }
            }
         }

         if (didDisableWriteback)
         {
            statusList.Add(CubeBuilder_Localization.StatusEnablingWriteback);
         }

         bool doNoWork = false;

         // A run with nothing to do still publishes a single step so observers always receive a
         // step list before any status event.
         if (statusList.Count == 0)
         {
            // If there are no steps then add a no work step.
            statusList.Add(CubeBuilder_Localization.StatusNoPendingUpdates);
            doNoWork = true;
         }

         OnStatusSteps(new StatusStepsEventArgs(statusList));

         // If there were no steps we don't want to lock the database so return now
         if (doNoWork)
         {
            OnStatus(new StatusEventArgs(CubeBuilder_Localization.StatusNoPendingUpdates, "", StatusStepSeverity.Information, StatusStepState.Completed));
            return;
         }
         #endregion Initialize process lists

         #region Process the Model
         //lock the database
         _olapTools.LockDatabase(LockType.Process);
         try
         {
            Dictionary<string, OlapProcessOption> cubesToProcess = new Dictionary<string, OlapProcessOption>();

            // save the current writeback status
            Dictionary<string, bool> cubeWritebackSetting = new Dictionary<string, bool>();
            // Writeback settings are captured before any step disables writeback, so the recreate
            // step can restore each cube to the state it had on entry rather than to the disabled
            // state.
            GetCubeWriteBackSetting(cubeWritebackSetting);

            if (processedDimensions)
            {
               TraceFormat.Verbose("Attempting to process all changed dimensions for database [" + databaseName + "].", "OlapServer");

               if (OlapServerVersion != OlapServerVersion.Alea)
               {
                  ASCubeDefStorage storage = GetCachedCubeDefStorage() as ASCubeDefStorage;
                  storage.CreateAllMultiLevelTables(!doAllDimensions);
                  // The method cache is initialized again because creating the multi-level tables
                  // changes the stored definitions it holds.
                  InitializeMethodCache(databaseName, databaseName);
               }

               // As2005 lets you refer to the cube dimensions from anywhere which SOLVE ORDERS utilises so need the 
               // datasource view even for the dimensions.
               if (OlapServerVersion == OlapServerVersion.AS2005)
               {
                  // base solution is for each cube, dimensions used in cube 1, reference rules on cube 2, solve on 3 references dimension A
                  // dimA.solve is calculated but on the data values for cube 2, not cube 1 so you lose the conditional code
                  Dictionary<string, DataSet> schemas = CreateDataSourceViewSchemas();
                  foreach (DataSet schema in schemas.Values)
                  {
                     _olapTools.UpdateDatasourceView(databaseName, schema.DataSetName, schema);
                  }
               }

               // process the dimensions - returns a list of cubes that need re-processing
               cubesToProcess = ProcessMpcDimensions(doAllDimensions);
               TraceFormat.Verbose("Successfully processed all changed dimensions for database [" + databaseName + "].", "OlapServer");
            }

            // The flag is reset because the earlier value only predicted the status steps; from
            // here it records whether writeback was actually disabled during this run, which
            // decides whether it is re-enabled after cube processing.
            didDisableWriteback = false;
            if (((mpcProcessOptions & MpcProcessOption.MergeWriteback) != 0) || cubesToProcess.Count > 0)
            {
               didDisableWriteback = true;

               DisableWritebackOnMPCWriteableCubes(databaseName);

               List<string> cubesNotUpdated = new List<string>();

               // When MergeWriteback was requested the list stays empty; otherwise the cubes
               // returned by dimension processing are passed as not yet updated so only their
               // writeback tables are merged and recreated.
               if ((mpcProcessOptions & MpcProcessOption.MergeWriteback) == 0)
               {
                  // need to merge all the cubes, but only need to merge and recreate the writeback table, not all the dimtables
                  // only required when we didn't call ProcessMpcDimensions as during that process we update all the 
                  // cubes that need updating
                  foreach (string cubeName in cubesToProcess.Keys)
                  {
                     cubesNotUpdated.Add(cubeName);
                  }
               }
               MergeAndRecreateWritebackTables(databaseName, cubesNotUpdated, cubesToProcess, cubeWritebackSetting, false);
            }

            if (processedCubes)
            {
               StartListeningToEvents();

               Dictionary<string, OlapProcessOption> cubeProcessOptions;

               if (doOlapProcessOnAllCubes)
               {
                  cubeProcessOptions = new Dictionary<string, OlapProcessOption>();
                  List<CubeInfo> cubeList = _olapTools.GetCubes();
                  foreach (CubeInfo cubeInfo in cubeList)
                  {
                     // A cube keeps the option chosen during dimension processing unless the
                     // caller's option compares greater, so the stronger of the two wins; this
                     // depends on the enum values being ordered by strength.
                     if ((!cubesToProcess.ContainsKey(cubeInfo.Name)) || (cubesToProcess[cubeInfo.Name] < olapProcessOptions))
                     {
                        cubeProcessOptions[cubeInfo.Name] = olapProcessOptions;
                     }
                     else
                     {
                        cubeProcessOptions[cubeInfo.Name] = cubesToProcess[cubeInfo.Name];
                     }
                  }
               }
               else
               {
                  cubeProcessOptions = new Dictionary<string, OlapProcessOption>();
                  foreach (string cubeName in cubesToProcess.Keys)
                  {
                     cubeProcessOptions[cubeName] = cubesToProcess[cubeName];
                  }
               }


               _waitForProcessingEventsToFinish = false;
               // process each cube with its own reporting
               foreach (string cubeName in cubeProcessOptions.Keys)
               {
                  // Build a message
                  string step = string.Format(CubeBuilder_Localization.StatusProcessingCubeTemplate, cubeName);

                  // These keys store the row and file segment counts of the last run per cube,
                  // read back as estimates for progress reporting and saved again afterwards.
                  // Convert.ToInt32 yields zero for a null value but throws on text that is not a
                  // number.
                  string cubeFactTableSysParamName = "FactTableRows:" + cubeName;
                  string cubeFilesegmentName = "FileSegments:" + cubeName;
                  try
                  {
                     // Only the AMO tool set waits for its progress events to drain before the
                     // handlers are removed; the flag is set per cube inside the try so the
                     // finally can wait on it.
                     if (_olapTools is OlapToolsAmo)
                     {
                        _waitForProcessingEventsToFinish = true;
                     }

                     _mpcCubeProcessFactTableRowCountEstimate = Convert.ToInt32(GetSysParamsValue(cubeFactTableSysParamName));
                     _mpcCubeProcessFileSegmentCountEstimate = Convert.ToInt32(GetSysParamsValue(cubeFilesegmentName));
                     _mpcCubeProcessLastFactTableRowCount = 0;
                     _mpcCubeProcessLastFileSegmentCount = 0;
                     _mpcCubeProcessStatusMessageID = step;
                     _olapTools.ProcessProgress += new ProcessProgressEventHandler(olapTools_MPCCubeProcessProgress);
                     _olapTools.ProcessError += new ProcessErrorEventHandler(olapTools_MPCCubeProcessError);
                     _olapTools.ProcessAfter += new ProcessAfterEventHandler(olapTools_MPCCubeProcessAfter);
                     _olapTools.ProcessBefore += new ProcessBeforeEventHandler(olapTools_MPCCubeProcessBefore);

                     OlapProcessOption processOption = cubeProcessOptions[cubeName];
                     TraceFormat.Verbose("Attempting to do a [" + processOption + "] process of cube [" + cubeName + "] in database [" + databaseName + "].", "OlapServer");
                     _olapTools.ProcessCube(cubeName, processOption);
                     TraceFormat.Verbose("Successfully processed cube [" + cubeName + "] in database [" + databaseName + "].", "OlapServer");
                  }
                  finally
                  {
                     // Handlers are removed with new delegate instances; this works because
                     // delegate removal matches on target and method, not on instance. Leaving
                     // them attached would report every later cube under this cube's message.
                     WaitForProgressEventsToStop();

                     _olapTools.ProcessProgress -= new ProcessProgressEventHandler(olapTools_MPCCubeProcessProgress);
                     _olapTools.ProcessError -= new ProcessErrorEventHandler(olapTools_MPCCubeProcessError);
                     _olapTools.ProcessAfter -= new ProcessAfterEventHandler(olapTools_MPCCubeProcessAfter);
                     _olapTools.ProcessBefore -= new ProcessBeforeEventHandler(olapTools_MPCCubeProcessBefore);
                     _mpcCubeProcessStatusMessageID = null;

                     // The counts are written even when processing failed, so the next estimate
                     // reflects however far this run got.
                     SetSysParamsValue(cubeFactTableSysParamName, _mpcCubeProcessLastFactTableRowCount.ToString());
                     SetSysParamsValue(cubeFilesegmentName, _mpcCubeProcessLastFileSegmentCount.ToString());
                  }

                  StatusEventArgs statusArgs = new StatusEventArgs(step, null, StatusStepSeverity.Information, StatusStepState.Completed);
                  // Issue a status event so that anyone observing the OLAP process can display a
                  // message about what this step is doing.  If the user has cancelled the operation
                  // then don't continue.
                  OnStatus(statusArgs);
                  // Cancellation is checked only after a cube finishes, so the current cube always
                  // completes; the thrown exception still runs the finally that unlocks the
                  // database, but writeback stays disabled because re-enabling is skipped.
                  if (statusArgs.Cancel)
                  {
                     // Throw this exception type to advise the caller that this was a user cancellation rather than
                     // an error.
                     throw new UserCancelException();
                  }
               }

               // Writeback is re-enabled only inside the processed-cubes branch; if merging ran
               // but no cube was processed, it is not re-enabled here.
               if (didDisableWriteback)
               {
                  EnableWritebackOnMPCWriteableCubes(databaseName);
               }
            }

            if (processedDimensions)
            {
               // Dimensions are marked as processed last, so a failure in any earlier step leaves
               // them flagged as changed for the next run.
               MarkAllDimensionsAsProcessed();
            }
         }
         catch (Exception exception)
         {
            TraceFormat.Exception("Unable to process the database " + databaseName, exception);
            throw;
         }
         finally
         {
            StopListeningToEvents();
            _olapTools.UnlockDatabase();
         }
         #endregion Process the Model
      }

      /// <summary>
      /// Processes the MPC cube.
      /// </summary>
      /// <param name="databaseName">Name of the database.</param>
      /// <param name="cubeName">Name of the cube.</param>
      /// <param name="mpcProcessOptions">The MPC process options.</param>
      /// <param name="olapProcessOptions">The olap process options.</param>
      public virtual void ProcessMpcCube(string databaseName, string cubeName, MpcProcessOption mpcProcessOptions, OlapProcessOption olapProcessOptions)
      {
         InitializeMethodCache(databaseName, databaseName);

         #region Validate parameters
         if (string.IsNullOrEmpty(databaseName))
         {
            throw new ArgumentNullException("databaseName", "You must specify the database name.");
         }
         if (string.IsNullOrEmpty(cubeName))
         {
            throw new ArgumentNullException("cubeName", "You must specify the cube name.");
         }
         // Outside dimensional models, changed dimensions can affect other cubes, so only
         // dimensional models accept that option for a single cube.
         if (_modelType != Olap.ModelType.Dimensional && (mpcProcessOptions & MpcProcessOption.ChangedDimensions) != 0)
         {
            throw new ArgumentException("You cannot process changed dimensions when processing a specific cube because dimension processing may require processing more than one cube.", "mpcProcessOptions");
         }
         #endregion Validate parameters

         ValidateConnected(true, false, false);
         _olapTools.DatabaseName = databaseName;

         // lock the database
         _olapTools.LockDatabase(LockType.Process);
         try
         {
            // If we are going to merge the write back tables it actually needs a relational connection open
            // and the dss merge stuff doesn't seem to be able to use an existing connection so lets
            // shutdown our olap connection temporarily
            if ((mpcProcessOptions & MpcProcessOption.MergeWriteback) != 0)
            {
               // Merging writeback needs a relational connection, so it is validated here only
               // when a merge is requested.
               ValidateConnected(false, false, true);

               // save the current writeback status
               Dictionary<string, bool> cubeWritebackSetting = new Dictionary<string, bool>();
               GetCubeWriteBackSetting(cubeWritebackSetting);

               MergeWriteback(databaseName, cubeName, true);

               bool shouldEnableWriteback = false;
               if (cubeWritebackSetting.ContainsKey(cubeName))
               {
                  shouldEnableWriteback = cubeWritebackSetting[cubeName];
               }

               RecreateWritebackTable(databaseName, cubeName, true, shouldEnableWriteback);
            }

            // This only occurs in dimensional models because the partition and underlying
            // table are independant.
            if (_modelType == ModelType.Dimensional)
            {
               if (((mpcProcessOptions & MpcProcessOption.ChangedDimensions) != 0) || ((mpcProcessOptions & MpcProcessOption.AllDimensions) != 0))
               {
                  // AS2000 is skipped because it cannot process dimensions on their own.
                  if (OlapServerVersion != OlapServerVersion.AS2000)
                  {
                     // process the dimensions - Only AS allows dims to be processed independantly
                     List<CubeDimInfo> dimInfoList = CreateCubeDimInfoList(cubeName);
                     foreach (CubeDimInfo dimInfo in dimInfoList)
                     {
                        _olapTools.ProcessDimension(dimInfo.DimensionName, dimInfo, olapProcessOptions);
                     }
                  }
               }
            }

            if ((mpcProcessOptions & MpcProcessOption.OlapProcess) != 0)
            {
               // Process the cube
               _olapTools.ProcessCube(cubeName, olapProcessOptions);
            }
         }
         finally
         {
            _olapTools.UnlockDatabase();
         }
      }

      /// <summary>
      /// Processes an MPC partition incrementally.
      /// </summary>
      /// <param name="databaseName">Name of the database.</param>
      /// <param name="cubeName">Name of the cube.</param>
      /// <param name="partitionName">Name of the partition.</param>
      /// <param name="filter">The filter.</param>
      public void ProcessMpcPartitionIncremental(string databaseName, string cubeName, string partitionName, string filter)
      {
         InitializeMethodCache(databaseName, databaseName);

         #region Validate parameters
         if (string.IsNullOrEmpty(databaseName))
         {
            throw new ArgumentNullException("databaseName", "You must specify the database name.");
         }
         if (string.IsNullOrEmpty(cubeName))
         {
            throw new ArgumentNullException("cubeName", "You must specify the cube name.");
         }
         if (string.IsNullOrEmpty(partitionName))
         {
            throw new ArgumentNullException("partitionName", "You must specify the partition name.");
         }
         #endregion Validate parameters

         ValidateConnected(true, false, false);
         _olapTools.DatabaseName = databaseName;

         _olapTools.ProcessPartitionIncremental(cubeName, partitionName, filter);
      }

      /// <summary>
      /// Merges the writeback table.
      /// </summary>
      /// <param name="databaseName">Name of the database.</param>
      /// <param name="cubeName">Name of the cube.</param>
      /// <param name="enableDisableWriteback">if set to <c>true</c> [enable disable writeback].</param>
      public virtual void MergeWritebackTable(string databaseName, string cubeName, bool enableDisableWriteback)
      {
         InitializeMethodCache(databaseName, databaseName);

         #region Validate parameters
         if (string.IsNullOrEmpty(databaseName))
         {
            throw new ArgumentNullException("databaseName", "You must specify the database name.");
         }
         if (string.IsNullOrEmpty(cubeName))
         {
            throw new ArgumentNullException("cubeName", "You must specify the cube name.");
         }
         #endregion Validate parameters

         ValidateConnected(true, false, true);
         _olapTools.DatabaseName = databaseName;

         // save the current writeback status before the merge disables it
         Dictionary<string, bool> cubeWritebackSetting = new Dictionary<string, bool>();
         GetCubeWriteBackSetting(cubeWritebackSetting);

         MergeWriteback(databaseName, cubeName, enableDisableWriteback);

         bool shouldEnableWriteback = false;
         if (cubeWritebackSetting.ContainsKey(cubeName) && cubeWritebackSetting[cubeName])
         {
            shouldEnableWriteback = true;
         }

         RecreateWritebackTable(databaseName, cubeName, enableDisableWriteback, shouldEnableWriteback);
      }

      /// <summary>
      /// Locks the database.
      /// </summary>
      /// <param name="databaseName">Name of the database.</param>
      /// <param name="lockType">Type of the lock.</param>
      public virtual void LockDatabase(string databaseName, LockType lockType)
      {
         InitializeMethodCache(databaseName, databaseName);

         #region Validate parameters
         if (string.IsNullOrEmpty(databaseName))
         {
            throw new ArgumentNullException("databaseName", "You must specify the database name.");
         }
         #endregion Validate parameters

         ValidateConnected(true, false, false);
         _olapTools.DatabaseName = databaseName;

         _olapTools.LockDatabase(lockType);
      }

      /// <summary>
      /// Unlocks the database.
      /// </summary>
      /// <param name="databaseName">Name of the database.</param>
      public virtual void UnlockDatabase(string databaseName)
      {
         InitializeMethodCache(databaseName, databaseName);

         #region Validate parameters
         if (string.IsNullOrEmpty(databaseName))
         {
            throw new ArgumentNullException("databaseName", "You must specify the database name.");
         }
         #endregion Validate parameters

         ValidateConnected(true, false, false);
         _olapTools.DatabaseName = databaseName;

         _olapTools.UnlockDatabase();
      }

      /// <summary>
      /// Locks the cube.
      /// </summary>
      /// <param name="databaseName">Name of the database.</param>
      /// <param name="cubeName">Name of the cube.</param>
      /// <param name="lockType">Type of the lock.</param>
      public virtual void LockCube(string databaseName, string cubeName, LockType lockType)
      {
         InitializeMethodCache(databaseName, databaseName);

         #region Validate parameters
         if (string.IsNullOrEmpty(databaseName))
         {
            throw new ArgumentNullException("databaseName", "You must specify the database name.");
         }
         #endregion Validate parameters

         ValidateConnected(true, false, false);
         _olapTools.DatabaseName = databaseName;

         _olapTools.LockCube(cubeName, lockType);
      }

      /// <summary>
      /// Unlocks the cube.
      /// </summary>
      /// <param name="databaseName">Name of the database.</param>
      /// <param name="cubeName">Name of the cube.</param>
      public virtual void UnlockCube(string databaseName, string cubeName)
      {
         InitializeMethodCache(databaseName, databaseName);

         #region Validate parameters
         if (string.IsNullOrEmpty(databaseName))
         {
            throw new ArgumentNullException("databaseName", "You must specify the database name.");
         }
         #endregion Validate parameters

         ValidateConnected(true, false, false);
         _olapTools.DatabaseName = databaseName;

         _olapTools.UnlockCube(cubeName);
      }

      /// <summary>
      /// Locks the partition.
      /// </summary>
      /// <param name="databaseName">Name of the database.</param>
      /// <param name="cubeName">Name of the cube.</param>
      /// <param name="partitionName">Name of the partition.</param>
      /// <param name="lockType">Type of the lock.</param>
      public void LockPartition(string databaseName, string cubeName, string partitionName, LockType lockType)
      {
         InitializeMethodCache(databaseName, databaseName);

         #region Validate parameters
         if (string.IsNullOrEmpty(databaseName))
         {
            throw new ArgumentNullException("databaseName", "You must specify the database name.");
         }
         #endregion Validate parameters

         ValidateConnected(true, false, false);
         _olapTools.DatabaseName = databaseName;

         _olapTools.LockPartition(cubeName, partitionName, lockType);
      }

      /// <summary>
      /// Unlocks the partition.
      /// </summary>
      /// <param name="databaseName">Name of the database.</param>
      /// <param name="cubeName">Name of the cube.</param>
      /// <param name="partitionName">Name of the partition.</param>
      public void UnlockPartition(string databaseName, string cubeName, string partitionName)
      {
         InitializeMethodCache(databaseName, databaseName);

         #region Validate parameters
         if (string.IsNullOrEmpty(databaseName))
         {
            throw new ArgumentNullException("databaseName", "You must specify the database name.");
         }
         #endregion Validate parameters

         ValidateConnected(true, false, false);
         _olapTools.DatabaseName = databaseName;

         _olapTools.UnlockPartition(cubeName, partitionName);
      }

      /// <summary>
      /// Locks the dimension.
      /// </summary>
      /// <param name="databaseName">The database name.</param>
      /// <param name="dimensionName">Name of the dimension.</param>
      /// <param name="lockType">Type of the lock.</param>
      public virtual void LockDimension(string databaseName, string dimensionName, LockType lockType)
      {
         InitializeMethodCache(databaseName, databaseName);

         #region Validate parameters
         if (string.IsNullOrEmpty(databaseName))
         {
            throw new ArgumentNullException("databaseName", "You must specify the database name.");
         }

         // Private dimensions belong to a cube, so this overload, which has no cube name, is
         // rejected when they are in use.
         if (_usePrivateDimensions)
         {
            throw new InvalidOperationException("This version of LockDimension cannot be used with private dimensions because the cube name is required.");
         }
         #endregion Validate parameters

         ValidateConnected(true, false, false);
         _olapTools.DatabaseName = databaseName;

         CubeDimInfo dimInfo = new CubeDimInfo();
         dimInfo.IsPrivate = _usePrivateDimensions;
         _olapTools.LockDimension(dimensionName, dimInfo, lockType);
      }

      /// <summary>
      /// Locks the dimension.
      /// </summary>
      /// <param name="databaseName">The database name.</param>
      /// <param name="cubeName">Name of the cube to use. Null if you want the shared dimension</param>
      /// <param name="dimensionName">Name of the dimension.</param>
      /// <param name="lockType">Type of the lock.</param>
      public void LockDimension(string databaseName, string cubeName, string dimensionName, LockType lockType)
      {
         InitializeMethodCache(databaseName, databaseName);

         #region Validate parameters
         if (string.IsNullOrEmpty(databaseName))
         {
            throw new ArgumentNullException("databaseName", "You must specify the database name.");
         }
         #endregion Validate parameters

         ValidateConnected(true, false, false);
         _olapTools.DatabaseName = databaseName;

         CubeDimInfo dimInfo = new CubeDimInfo();
         dimInfo.IsPrivate = _usePrivateDimensions;
         dimInfo.CubeName = cubeName;
         _olapTools.LockDimension(dimensionName, dimInfo, lockType);
      }

      /// <summary>
      /// Unlocks the dimension.
      /// </summary>
      /// <param name="databaseName">The database name.</param>
      /// <param name="dimensionName">Name of the dimension.</param>
      public virtual void UnlockDimension(string databaseName, string dimensionName)
      {
         InitializeMethodCache(databaseName, databaseName);

         #region Validate parameters
         if (string.IsNullOrEmpty(databaseName))
         {
            throw new ArgumentNullException("databaseName", "You must specify the database name.");
         }

         // Private dimensions belong to a cube, so this overload, which has no cube name, is
         // rejected when they are in use.
         if (_usePrivateDimensions)
         {
            throw new InvalidOperationException("This version of UnlockDimension cannot be used with private dimensions because the cube name is required.");
         }
         #endregion Validate parameters

         ValidateConnected(true, false, false);
         _olapTools.DatabaseName = databaseName;

         CubeDimInfo dimInfo = new CubeDimInfo();
         dimInfo.IsPrivate = _usePrivateDimensions;
         _olapTools.UnlockDimension(dimensionName, dimInfo);
      }

      /// <summary>
      /// Unlocks the dimension.
      /// </summary>
      /// <param name="databaseName">The database name.</param>
      /// <param name="cubeName">Name of the cube to use. Null if you want the shared dimension</param>
      /// <param name="dimensionName">Name of the dimension.</param>
      public void UnlockDimension(string databaseName, string cubeName, string dimensionName)
      {
         InitializeMethodCache(databaseName, databaseName);

         #region Validate parameters
         if (string.IsNullOrEmpty(databaseName))
         {
            throw new ArgumentNullException("databaseName", "You must specify the database name.");
         }
         #endregion Validate parameters

         ValidateConnected(true, false, false);
         _olapTools.DatabaseName = databaseName;

         CubeDimInfo dimInfo = new CubeDimInfo();
         dimInfo.IsPrivate = _usePrivateDimensions;
         dimInfo.CubeName = cubeName;
         _olapTools.UnlockDimension(dimensionName, dimInfo);
      }

      /// <summary>
      /// Enables the writeback on a cube in an mpc_db_v5.
      /// </summary>
      /// <param name="databaseName">Name of the database.</param>
      /// <param name="cubeName">Name of the cube.</param>
      public virtual void EnableWriteback(string databaseName, string cubeName)
      {
         InitializeMethodCache(databaseName, databaseName);

         #region Validate parameters
         if (string.IsNullOrEmpty(databaseName))
         {
            throw new ArgumentNullException("databaseName", "You must specify the database name.");
         }
         #endregion Validate parameters

         ValidateConnected(true, false, false);
         _olapTools.DatabaseName = databaseName;

         EnableWritewbackFromOlapTools(cubeName);
      }

      /// <summary>
      /// Disables the writeback on a cube in an mpc_db_v5database.
      /// </summary>
      /// <param name="databaseName">Name of the database.</param>
      /// <param name="cubeName">Name of the cube.</param>
      public virtual void DisableWriteback(string databaseName, string cubeName)
      {
         InitializeMethodCache(databaseName, databaseName);

         #region Validate parameters
         if (string.IsNullOrEmpty(databaseName))
         {
            throw new ArgumentNullException("databaseName", "You must specify the database name.");
         }
         #endregion Validate parameters

         ValidateConnected(true, false, false);
         _olapTools.DatabaseName = databaseName;

         _olapTools.DisableWriteback(cubeName, DefaultWritebackPartitionName);
      }

      /// <summary>
      /// Determines whether [is writeback enabled] [the specified database name].
      /// </summary>
      /// <param name="databaseName">Name of the database.</param>
      /// <param name="cubeName">Name of the cube.</param>
      /// <returns></returns>
      public virtual bool IsWritebackEnabled(string databaseName, string cubeName)
      {
         InitializeMethodCache(databaseName, databaseName);

         #region Validate parameters
         if (string.IsNullOrEmpty(databaseName))
         {
            throw new ArgumentNullException("databaseName", "You must specify the database name.");
         }
         #endregion Validate parameters

         ValidateConnected(true, false, false);
         _olapTools.DatabaseName = databaseName;

         bool isEnabled = _olapTools.GetWritebackState(cubeName);

         return isEnabled;
      }

      #endregion Server methods
   }
}
#pragma warning restore 1591

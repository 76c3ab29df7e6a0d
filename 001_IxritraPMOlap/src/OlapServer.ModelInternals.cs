/*
 * Keeps Analysis Services databases and cubes in step with the relational cube definition. It
 * restores MDX calculation commands onto a cube, either from the definition tables or from an
 * in-memory definition. It turns writeback off and on for the defined cubes and waits for AMO
 * processing events to settle. It also builds a whole model, and on failure rolls back only the
 * steps already reached. The private method cache is state shared by most of these methods:
 * InitializeMethodCache must run first, after which the GetCached* accessors fill and memoize the
 * datasource names, model data and storage on demand. CreateMpcModelInternal drives the build in
 * this order: multi-level tables, cache reload, database or lock, datasource views, dimensions,
 * cubes, calculations, writeback, currency partition, and finally a role sync through
 * UpdateMpcModel.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;

using Ixritra.PM;
using Ixritra.PM.Database;
using Ixritra.PM.Database.Generic;
using Ixritra.PM.Diagnostics;
using Ixritra.PM.Olap;

namespace Ixritra.PM.Olap
{
	public partial class OlapServer : IDisposable
	{
		/// <summary>
		/// Doubles every single quote so the value can sit inside a '...' SQL literal; for example
		/// O'Neil becomes O''Neil. A null input returns null, which string.Format then renders as
		/// an empty string.
		/// </summary>
		private static string EscapeSqlLiteral(string value)
		{
			return (value == null) ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Rebuilds a cube's MDX commands from the command table. It checks that the cube row
		/// exists and records the AS calculations longer than 7000 characters. It then clears the
		/// cube's commands, reads the stored commands in cmd_order, creates them with the AMO or
		/// DSO tool, updates the cube once and clears IgnoreCmdSave. The early returns leave the AS
		/// cube and the flag untouched.
		/// </summary>
		private void RestoreCubeComandsFromTable(string cubeName)
		{
			IDataReader reader = null;

			try
			{
				// Get the MDX_CUBE_COMMAND data for the model
				string fmt;
				string sqlStmt;
				GenericCommand cmd = null;
				// This query only tests whether a Cubes row exists for the name; the CUBE_ID and
				// CUBE_TYPE values it selects are never read.
				fmt = "SELECT {0}, {1} FROM [DBO].[{2}] WHERE CUBE_NAME='{3}'";
				sqlStmt = string.Format(fmt, "CUBE_ID", "CUBE_TYPE", _cubeDefinitionTableNames["Cubes"], EscapeSqlLiteral(cubeName));

				cmd = new GenericCommand(sqlStmt,
					_cubeDefinitionDatabase.GenericConnection);
				reader = cmd.ExecuteReader();
				if (!reader.Read())
				{
					// no cube found
					reader.Close();
					// No cube row means nothing is removed or created in AS and IgnoreCmdSave is
					// not reset.
					return;
				}
				reader.Close();

				// Restores MDX Commands
				List<CalculationInfo> calcs = _olapTools.GetCalculationInfo(cubeName);
				// If the AS cube currently has no calculations, the method stops here, so stored
				// commands are not restored onto an empty cube and the flag stays as it was.
				if ((calcs == null) || (calcs.Count == 0))
				{
					TraceFormat.Verbose(
						string.Format("There is not commands in cube '{0}'.", cubeName),
						"OlapServer");

					return;
				}

				// get commands in AS that exceed the 7000 length limit
				// we use this later to determine if we will have to 
				// call UpdateCalculation
				Hashtable cmdsOverMaxLength = new Hashtable();
				// Builds a name-to-text map of over-length calculations that is handed to
				// CreateCommands. Entries with null text are skipped. A duplicate calculation name
				// makes Hashtable.Add throw, and the outer catch logs and rethrows it.
				foreach (CalculationInfo calc in calcs)
				{

					if ((null != calc.CalculationText) && (calc.CalculationText.Length > 7000))
					{
						cmdsOverMaxLength.Add(calc.Name, calc.CalculationText);
						TraceFormat.Verbose(string.Empty, "OlapServer");
					}
				}

				// Joins the command rows to the cube row on CUBE_ID, filters by cube name and
				// orders by cmd_order, so commands are created in their stored sequence.
				fmt = "Select m.* from [DBO].[{0}] m, [DBO].[{1}] C WHERE M.{2}=C.{3} AND C.{4}='{5}'  order by cmd_order";
				sqlStmt = string.Format(
					fmt,
					_cubeDefinitionTableNames["MdxCubeCommand"],
					_cubeDefinitionTableNames["Cubes"],
					"CUBE_ID",
					"CUBE_ID",
					"CUBE_NAME",
					EscapeSqlLiteral(cubeName));

				// The over-length map was captured above, before RemoveCommands clears the cube's
				// existing commands, because that text can no longer be read afterwards.
				cmd = new GenericCommand(sqlStmt,
					_cubeDefinitionDatabase.GenericConnection);

				// Remove commands in the AS cube that do not exist in the database cube.
				_olapTools.RemoveCommands(cubeName);

				reader = cmd.ExecuteReader();

				List<CalculationInfo> commandInfos = new List<CalculationInfo>();
				while (reader.Read())
				{
					CalculationInfo commandInfo = new CalculationInfo();
					// DBNull values become empty strings through ToString, so a null MDX column
					// counts as an empty command. Convert.ToInt32 throws on a null CMD_ORDER, and
					// that failure aborts the whole restore.
					commandInfo.Name = reader["CMD_NAME"].ToString();
					commandInfo.Order = Convert.ToInt32(reader["CMD_ORDER"]);
					commandInfo.StringType = reader["CMD_TYPE"].ToString();
					commandInfo.Description = reader["CMD_DESC"].ToString();
					commandInfo.CalculationText = reader["MDX"].ToString();

					// add cube command only if the command is non-empty
					if (0 == commandInfo.CalculationText.Length)
					{
						// An empty command is logged and skipped rather than failing the restore.
						// Here the length is checked without Trim, so whitespace-only MDX is still
						// sent to AS.
						TraceFormat.Error(string.Format("Can not create MDX Calc '{0}' with empty statement.", commandInfo.Name));
					}
					else
					{
						commandInfos.Add(commandInfo);
					}
				}
				try
				{
					// The cast picks the AMO tool for AS2005 and the DSO tool for any other
					// version; if _olapTools is not of the cast type, an InvalidCastException is
					// thrown and logged below.
					if (this.OlapServerVersion == OlapServerVersion.AS2005)
					{
						((OlapToolsAmo)_olapTools).CreateCommands(cubeName, commandInfos, cmdsOverMaxLength);
					}
					else
					{
						((OlapToolsDso)_olapTools).CreateCommands(cubeName, commandInfos, cmdsOverMaxLength);
					}
				}
				catch (Exception)
				{
					TraceFormat.Error("Could not add MDX calcs to the cube");
					throw;
				}

				// The cube is updated once after all commands are created, unlike the
				// cube-definition variant, which updates after each command.
				_olapTools.UpdateCube(cubeName);
			}
			catch (Exception ex)
			{
				TraceFormat.Exception(
					string.Format("Error restoring commands for cube '{0}'.", cubeName),
					ex);
				throw;
			}
			finally
			{
				// reader holds only the second query's reader at this point, because the first one
				// was closed explicitly on both of its paths.
				if ((null != reader) && (!reader.IsClosed))
				{
					reader.Close();
				}
			}

			// trun off "ignore command save" field for meta cube
			string fmt1 = "UPDATE DBO.{0} SET {1}='N' WHERE {2} ='{3}'";
			// This line is reached only when no exception escaped and neither early return was
			// taken, so IgnoreCmdSave is cleared only after a complete restore.
			string sqlStmt1 = string.Format(
				fmt1,
				_cubeDefinitionTableNames["Cubes"],
				"IgnoreCmdSave",
				"CUBE_NAME",
				EscapeSqlLiteral(cubeName));
			GenericCommand cmd1 = new GenericCommand(sqlStmt1,
				_cubeDefinitionDatabase.GenericConnection);
			cmd1.ExecuteNonQuery();
		}

		/// <summary>
		/// Restores commands from an in-memory cube definition. It uses the same over-length
		/// capture and RemoveCommands step, but creates and updates each calculation on its own. A
		/// failing calculation is logged and skipped so the rest still go in. IgnoreCmdSave is
		/// cleared only for AS2000 and AS2005.
		/// </summary>
		private void RestoreCubeComandsFromCubeDef(CubeDefCubeData cubeDef)
		{
			string cubeName = cubeDef.Name;
			try
			{
				// Restores MDX Commands
				List<CalculationInfo> calcs = _olapTools.GetCalculationInfo(cubeName);
				if ((calcs == null) || (calcs.Count == 0))
				{
					TraceFormat.Verbose(
						string.Format("There are no commands in cube '{0}'.", cubeName),
						"OlapServer");

					return;
				}

				// get commands in AS that exceed the 7000 length limit
				// we use this later to determine if we will have to 
				// call UpdateCalculation
				Hashtable cmdsOverMaxLength = new Hashtable();
				foreach (CalculationInfo calc in calcs)
				{

					// There is no null check on the text here, so a null CalculationText throws
					// NullReferenceException, which the outer catch logs and rethrows.
					if (calc.CalculationText.Length > 7000)
					{
						cmdsOverMaxLength.Add(calc.Name, calc.CalculationText);
					}
				}

				// Remove commands in the AS cube that do not exist in the database cube.
				_olapTools.RemoveCommands(cubeName);

				CalculationInfo commandInfo;
				foreach (CubeDefCalculationData calc in cubeDef.Calculations)
				{
					commandInfo = new CalculationInfo();
					commandInfo.Name = calc.Name;
					commandInfo.Order = calc.Order;
					commandInfo.StringType = OlapTypeConvert.ConvertToCalculationType(calc.Type);
					commandInfo.Description = calc.Description;
					commandInfo.CalculationText = calc.CalculationText;

					// add cube command only if the command is non-empty
					if (commandInfo.CalculationText.Trim().Length == 0)
					{
						// Trim makes whitespace-only MDX count as empty, so such a command is
						// logged and not sent.
						TraceFormat.Error(string.Format("Can not create MDX Calc '{0}' with empty MDX statement", calc.Name));
					}
					else
					{
						try
						{
							// Each command gets its own try, so one bad MDX statement does not
							// stop the loop. Its exception is logged with the statement text and
							// then dropped.
							_olapTools.CreateCommand(cubeName, commandInfo, cmdsOverMaxLength);
							_olapTools.UpdateCube(cubeName);
						}
						catch (Exception)
						{
							TraceFormat.Error(string.Format("Can not create MDX Calc '{0}' with the statement '{1}'.", calc.Name, calc.CalculationText));
						}
					}
				}
			}
			catch (Exception ex)
			{
				TraceFormat.Exception(
					string.Format("Error restoring commands for cube '{0}'.", cubeName),
					ex);
				throw;
			}

			// flag cube to indicate the command are now correct 
			if ((this.OlapServerVersion == OlapServerVersion.AS2000) ||
				(this.OlapServerVersion == OlapServerVersion.AS2005))
			{
				// turn off "ignore command save" field for meta cube
				string fmt = "UPDATE DBO.{0} SET {1}='N' WHERE {2} ='{3}'";
				// Same flag reset as in the table variant, but skipped for any server version
				// other than AS2000 and AS2005.
				string sqlStmt = string.Format(
					fmt,
					_cubeDefinitionTableNames["Cubes"],
					"IgnoreCmdSave",
					"CUBE_NAME",
					EscapeSqlLiteral(cubeName));
				GenericCommand cmd = new GenericCommand(sqlStmt,
					_cubeDefinitionDatabase.GenericConnection);
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Returns all dimensions of the cached model, or only those whose DimensionChanges is not
		/// None. The ASCubeDefDimensionData check runs only in the filtering branch, so a non-AS
		/// definition throws only when processAllDimensions is false.
		/// </summary>
		private CubeDefList<CubeDefDimensionData> DetermineDimensionsRequiringProcessing(bool processAllDimensions)
		{
			// Get the dimensions to be processed.
			CubeDefModelData cubeDefModelData = GetCachedCubeDefModelData();

			CubeDefList<CubeDefDimensionData> dimensionsToBeProcessed = null;
			if (processAllDimensions == true)
			{
				// This is the cached model's own list, not a copy, so a caller that changes it
				// also changes the cache.
				dimensionsToBeProcessed = cubeDefModelData.Dimensions;
			}
			else
			{
				dimensionsToBeProcessed = new CubeDefList<CubeDefDimensionData>();
				foreach (CubeDefDimensionData dimensionDef in cubeDefModelData.Dimensions)
				{
					// A failed as-cast yields null, which is turned into an
					// InvalidOperationException instead of a later null dereference.
					ASCubeDefDimensionData asDimension = dimensionDef as ASCubeDefDimensionData;
					if (asDimension == null)
					{
						throw new InvalidOperationException("Expected a dimension definition to be an ASCubeDefDimensionData but it wasn't.");
					}

					if (asDimension.DimensionChanges != DimensionState.None)
					{
						dimensionsToBeProcessed.Add(asDimension);
					}
				}
			}

			return dimensionsToBeProcessed;
		}

		/// <summary>
		/// Turns writeback off on each defined cube that exists in AS and currently has writeback
		/// on, raising a Succeeded status per cube. A final Complete status follows, and its Cancel
		/// flag aborts the caller with UserCancelException.
		/// </summary>
		private void DisableWritebackOnMPCWriteableCubes(string databaseName)
		{
			// Get list of cubes in database (assumes at this time that the db name == cube name)
			List<CubeInfo> asCubeList = _olapTools.GetCubes();

			// Get list of writeable cubes that MPC created in AS database "databaseName"
			List<CubeInfo> mpcCubeList = CreateCubeInfoList();

			foreach (CubeInfo mpcCube in mpcCubeList)
			{
				// Find returns the first AS cube the searcher accepts for this name, or null;
				// defined cubes absent from AS are skipped.
				CubeInfo foundCube = asCubeList.Find(new CubeInfoSearcher(mpcCube.Name).FindCubeName);
				if (foundCube != null)
				{
					if (_olapTools.GetWritebackState(mpcCube.Name) == true)
					{
						_olapTools.DisableWriteback(mpcCube.Name, DefaultWritebackPartitionName);
						string templateText = CubeBuilder_Localization.StatusDisablingCubeWritebackTemplate;
						string message = string.Format(templateText, mpcCube.Name);
						OnStatus(new StatusEventArgs(CubeBuilder_Localization.StatusDisablingWriteback, message,
							StatusStepSeverity.NotApplicable, StatusStepState.Succeeded));
					}
				}

			}

			// Notify that all cubes have been processed
			{
				StatusEventArgs args = new StatusEventArgs(
					CubeBuilder_Localization.StatusDisablingWriteback, null,
					StatusStepSeverity.NotApplicable, StatusStepState.Complete);
				OnStatus(args);
				// Cancel is checked only after every cube is handled, so a cancel request cannot
				// stop the loop midway.
				if (args.Cancel == true)
				{
					throw new UserCancelException();
				}
			}
		}

		/// <summary>
		/// For each defined cube, enables writeback when WriteEnabled is set and reports it;
		/// otherwise it tries to delete the default writeback partition. It ends with the same
		/// Complete status and cancel check as the disable method.
		/// </summary>
		private void EnableWritebackOnMPCWriteableCubes(string databaseName)
		{
			// Get list of writeble cubes that MPC created in AS database "databaseName"
			List<CubeInfo> mpcCubeList = CreateCubeInfoList();

			// For MpcWritableCubes, EnableWriteback
			foreach (CubeInfo mpcCube in mpcCubeList)
			{
				if (mpcCube.WriteEnabled == true)
				{
					EnableWritewbackFromOlapTools(mpcCube.Name);
					string templateText = CubeBuilder_Localization.StatusEnablingWritebackTemplate;
					string message = string.Format(templateText, mpcCube.Name);
					OnStatus(new StatusEventArgs(CubeBuilder_Localization.StatusEnablingWriteback, message,
						StatusStepSeverity.NotApplicable, StatusStepState.Succeeded));
				}
				else
				{
					// Any exception from deleting the partition is swallowed, so one cube's
					// failure here does not stop the remaining cubes.
					try
					{
						_olapTools.DeletePartition(mpcCube.Name, DefaultWritebackPartitionName);
					}
					catch
					{
					}
				}
			}

			// Notify that all cubes have been processed
			{
				StatusEventArgs args = new StatusEventArgs(
					CubeBuilder_Localization.StatusEnablingWriteback, null,
					StatusStepSeverity.NotApplicable, StatusStepState.Complete);
				OnStatus(args);
				if (args.Cancel == true)
				{
					throw new UserCancelException();
				}
			}
		}

		/// <summary>
		/// Only the AMO tool produces processing events, so other tools return at once. The wait is
		/// skipped if waiting is turned off or the last event has already arrived. Otherwise it
		/// polls until the flag flips or the time since _lastProcessEventTime reaches
		/// WaitForProgressEventsToFinishTime_ms.
		/// </summary>
		private void WaitForProgressEventsToStop()
		{
			if (_olapTools is OlapToolsAmo)
			{
				// If we aren't supposed to wait, don't wait.
				if (_waitForProcessingEventsToFinish == false)
				{
					TraceFormat.Verbose("Don't have to wait for processing events to finish.", "OlapServer");
					return;
				}

				// If we were supposed to wait but didn't receive any processing events, don't wait.
				if (_lastProcessingEventReceived == true)
				{
					TraceFormat.Verbose("Processing events are done.  No need to wait.", "OlapServer");
					return;
				}

				// Wait for processing to be complete.
				TraceFormat.Verbose("Waiting for AMO events to stop...", "OlapServer");
				// The timestamp is reset so the timeout counts from now. With a 5000 ms limit and
				// a 500 ms poll, and no later change to the timestamp, the loop sleeps about ten
				// times before giving up.
				_lastProcessEventTime = DateTime.Now;
				TimeSpan elapsedTime = DateTime.Now.Subtract(_lastProcessEventTime);
				int elapsedTime_ms = Convert.ToInt32(elapsedTime.TotalMilliseconds);
				// The check runs after each sleep, so the total wait can overrun the limit by up
				// to one poll interval.
				while (elapsedTime_ms < WaitForProgressEventsToFinishTime_ms)
				{
					System.Threading.Thread.Sleep(PollProgressEventsFinishedTime_ms);
					if (_lastProcessingEventReceived == true)
					{
						TraceFormat.Verbose("Processing events are done.", "OlapServer");
						break;
					}
					elapsedTime = DateTime.Now.Subtract(_lastProcessEventTime);
					elapsedTime_ms = Convert.ToInt32(elapsedTime.TotalMilliseconds);
					TraceFormat.Verbose("...still waiting for AMO events to stop.  Last event received " + elapsedTime_ms.ToString() + "ms ago.", "OlapServer");
				}
				TraceFormat.Verbose("Done waiting for AMO events to stop after " + elapsedTime_ms.ToString() + "ms.", "OlapServer");
			}
		}

		/// <summary>
		/// Only the AMO tool supports event listening; with any other tool this does nothing. It is
		/// paired with StopListeningToEvents.
		/// </summary>
		private void StartListeningToEvents()
		{
			OlapToolsAmo olapToolsAmo = _olapTools as OlapToolsAmo;
			if (olapToolsAmo != null)
			{
				TraceFormat.Verbose("Starting to listen for AMO events.", "OlapServer");
				olapToolsAmo.StartListeningToEvents();
			}
		}

		private void StopListeningToEvents()
		{
			OlapToolsAmo olapToolsAmo = _olapTools as OlapToolsAmo;
			if (olapToolsAmo != null)
			{
				TraceFormat.Verbose("Done listening for AMO events.", "OlapServer");
				olapToolsAmo.StopListeningToEvents();
			}
		}

		/// <summary>
		/// Removes the "Datasource" cube and then the "Datasource" database dimension, each only if
		/// present, so a repeat call is harmless. modelName is used only for the check and the
		/// trace.
		/// </summary>
		private void DeleteDatasourceCube(string modelName)
		{
			if (string.IsNullOrEmpty(modelName) == true)
			{
				// An empty string is rejected with ArgumentNullException as well as null.
				throw new ArgumentNullException("modelName", "You must specify the model name.");
			}

			if (_modelType != ModelType.Bpa)
			{
				throw new InvalidOperationException("Datasource cubes only exist in BPA/AS models.");
			}

			TraceFormat.Verbose("Deleting the datasource cube for the database [" + modelName + "].", "OlapServer");

			// Delete existing cube, if any.
			List<CubeInfo> cubesInDatabase = _olapTools.GetCubes();
			CubeInfo asCube = cubesInDatabase.Find(new CubeInfoSearcher("Datasource").FindCubeName);
			if (asCube != null)
			{
				_olapTools.DeleteCube("Datasource");
			}

			// Delete existing dimension, if any.
			List<DimensionInfo> dimensionsInDatabase = _olapTools.GetDatabaseDimensions();
			DimensionInfo asDimension = dimensionsInDatabase.Find(new DimensionInfoSearcher("Datasource").FindDimensionName);
			if (asDimension != null)
			{
				// IsPrivate is set to false, so the dimension is passed to DeleteDimension as a
				// shared database dimension, not a cube-private one.
				CubeDimInfo cubeDimensionInfo = new CubeDimInfo();
				cubeDimensionInfo.IsPrivate = false;
				_olapTools.DeleteDimension("Datasource", cubeDimensionInfo);
			}
		}

		/// <summary>
		/// Points the cache at a new database and model and clears every derived value so each is
		/// rebuilt lazily. The storage object is disposed first because the cache created it.
		/// </summary>
		private void InitializeMethodCache(string databaseName, string modelName)
		{
			if (string.IsNullOrEmpty(databaseName))
			{
				throw new ArgumentNullException("databaseName");
			}
			if (string.IsNullOrEmpty(modelName))
			{
				throw new ArgumentNullException("modelName");
			}

			_methodCache.DatabaseName = databaseName;
			_methodCache.ModelName = modelName;
			_methodCache.DatasourceName = null;
			_methodCache.DatasourceViewName = null;
			_methodCache.CubeDefModelData = null;
			if (_methodCache.CubeDefStorage != null)
			{
				_methodCache.CubeDefStorage.Dispose();
			}
			_methodCache.CubeDefStorage = null;
		}

		/// <summary>
		/// Seeds the cache with a caller-supplied model, so GetCachedCubeDefModelData returns it
		/// without reading storage. Storage is cleared and will be created fresh on first use.
		/// </summary>
		private void InitializeMethodCache(CubeDefModelData cubeDefModelData)
		{
			if (cubeDefModelData == null)
			{
				throw new ArgumentNullException("cubeDefModelData");
			}
			if (string.IsNullOrEmpty(cubeDefModelData.DatabaseName))
			{
				throw new ArgumentNullException("cubeDefModelData.Name");
			}

			_methodCache.DatabaseName = cubeDefModelData.DatabaseName;
			_methodCache.ModelName = cubeDefModelData.ModelName;
			_methodCache.DatasourceName = null;
			_methodCache.DatasourceViewName = null;
			_methodCache.CubeDefModelData = cubeDefModelData;
			// Don't dispose of this here because we don't own the memory.
			_methodCache.CubeDefStorage = null;
		}

		/// <summary>
		/// Returns the cached database name; an empty one means InitializeMethodCache has not run.
		/// </summary>
		private string GetCachedDatabaseName()
		{
			if (string.IsNullOrEmpty(_methodCache.DatabaseName))
			{
				throw new InvalidOperationException("The method cache database name has not been initialized.");
			}
			return _methodCache.DatabaseName;
		}

		/// <summary>
		/// Returns the cached model name, with the same initialization check as the database name.
		/// </summary>
		private string GetCachedModelName()
		{
			if (string.IsNullOrEmpty(_methodCache.ModelName))
			{
				throw new InvalidOperationException("The method cache model name has not been initialized.");
			}
			return _methodCache.ModelName;
		}

		/// <summary>
		/// The datasource name is always the database name; it is stored so later calls return the
		/// cached value directly.
		/// </summary>
		private string GetCachedDatasourceName()
		{
			if (string.IsNullOrEmpty(_methodCache.DatabaseName))
			{
				throw new InvalidOperationException("The method cache has not been initialized.");
			}

			if (string.IsNullOrEmpty(_methodCache.DatasourceName) == false)
			{
				return _methodCache.DatasourceName;
			}

			// We don't have the datasource name so calculate it.
			_methodCache.DatasourceName = _methodCache.DatabaseName;
			return _methodCache.DatasourceName;
		}

		/// <summary>
		/// Computes the view name once through CreateDataSourceViewName and reuses it until the
		/// cache is reinitialized.
		/// </summary>
		private string GetCachedDatasourceViewName()
		{
			if (string.IsNullOrEmpty(_methodCache.DatabaseName))
			{
				throw new InvalidOperationException("The method cache has not been initialized.");
			}

			if (string.IsNullOrEmpty(_methodCache.DatasourceViewName) == false)
			{
				return _methodCache.DatasourceViewName;
			}

			// We don't have the datasource view name so calculate it.
			_methodCache.DatasourceViewName = CreateDataSourceViewName();
			return _methodCache.DatasourceViewName;
		}

		/// <summary>
		/// Returns the preset model if there is one; otherwise it reads the model named in the
		/// cache from storage once and keeps the result.
		/// </summary>
		private CubeDefModelData GetCachedCubeDefModelData()
		{
			if (string.IsNullOrEmpty(_methodCache.DatabaseName))
			{
				throw new InvalidOperationException("The method cache has not been initialized.");
			}

			// In case the caller has set this in the cache, don't try to reload it from the storage.
			if (_methodCache.CubeDefModelData != null)
			{
				return _methodCache.CubeDefModelData;
			}

			// We don't already have the cube def definition so load it.
			ICubeDefStorage cubeDefStorage = GetCachedCubeDefStorage();
			_methodCache.CubeDefModelData = cubeDefStorage.Read(_methodCache.ModelName);
			return _methodCache.CubeDefModelData;
		}

		/// <summary>
		/// Creates the storage on first use: ASCubeDefStorage for both AS2000 and AS2005, the Alea
		/// object built from the OLAP connect string for Alea, and an InvalidEnumValueException for
		/// any other version. The instance is reused until InitializeMethodCache disposes or clears
		/// it.
		/// </summary>
		private ICubeDefStorage GetCachedCubeDefStorage()
		{
			if (string.IsNullOrEmpty(_methodCache.DatabaseName))
			{
				throw new InvalidOperationException("The method cache has not been initialized.");
			}

			if (_methodCache.CubeDefStorage != null)
			{
				return _methodCache.CubeDefStorage;
			}

			// We don't already have the cube def storage so get it.
			switch (this.OlapServerVersion)
			{
				case OlapServerVersion.AS2000:
				case OlapServerVersion.AS2005:
					_methodCache.CubeDefStorage = new ASCubeDefStorage(_methodCache.DatabaseName, _cubeDefinitionDatabase,
						_cubeDefinitionTableNames, this.OlapServerVersion, _modelType);
					break;
				case OlapServerVersion.Alea:
					_methodCache.CubeDefStorage = GetAleaICubeDefStorageObject(_olapConnectString);
					break;
				default:
					throw new InvalidEnumValueException("OlapServerVersion", this.OlapServerVersion.ToString(), typeof(OlapServerVersion));
			}

			return _methodCache.CubeDefStorage;
		}

		/// <summary>
		/// Dispatches on the sync direction. FromCubeDefinition pushes the relational definition
		/// into AS, and ToCubeDefinition pulls AS changes back. Any other option value does
		/// nothing. Errors are logged with the database name and rethrown.
		/// </summary>
		private void UpdateMpcModel(
			CubeDefinitionSyncOption cubeDefinitionSyncOptions,
			CubeDefinitionSyncOperation cubeDefinitionSyncOperation,
			bool doSilently)
		{
			string databaseName = GetCachedDatabaseName();

			try
			{
				// ASToMPC - Sync ASCube to Relational DB
				if (cubeDefinitionSyncOptions == CubeDefinitionSyncOption.FromCubeDefinition)
				{
					TraceFormat.Verbose("Update AS cube from relational cube definition.", "OlapServer");
					RelationDatabaseUpdateToAS(databaseName, cubeDefinitionSyncOperation, doSilently);
				}

				if (cubeDefinitionSyncOptions == CubeDefinitionSyncOption.ToCubeDefinition)
				{
					TraceFormat.Verbose("Update relational cube definition from AS cube.", "OlapServer");
					ASUpdateToRelationDatabase(cubeDefinitionSyncOperation, doSilently);
				}
			}
			catch (Exception ex)
			{
				TraceFormat.Exception("Unable to update the database '" + databaseName + "'.", ex);
				throw;
			}
		}

		/// <summary>
		/// Same dispatch as the overload above, but it works against the supplied model definition
		/// instead of the relational tables.
		/// </summary>
		private void UpdateMpcModel(
			CubeDefinitionSyncOption cubeDefinitionSyncOptions,
			CubeDefinitionSyncOperation cubeDefinitionSyncOperation,
			CubeDefModelData modelDefinition,
			bool doSilently)
		{
			string databaseName = GetCachedDatabaseName();

			try
			{
				// Model Def To AS
				if (cubeDefinitionSyncOptions == CubeDefinitionSyncOption.FromCubeDefinition)
				{
					TraceFormat.Verbose("Update cube from cube definition.", "OlapServer");
					UpdateDatabaseFromModelDef(databaseName, cubeDefinitionSyncOperation, modelDefinition, doSilently);
				}

				// AS To Model Def
				if (cubeDefinitionSyncOptions == CubeDefinitionSyncOption.ToCubeDefinition)
				{
					TraceFormat.Verbose("Update cube definition from AS cube.", "OlapServer");
					UpdateModelDefFromDatabase(cubeDefinitionSyncOperation, modelDefinition, doSilently);
				}
			}
			catch (Exception ex)
			{
				TraceFormat.Exception("Unable to update the database '" + databaseName + "'.", ex);
				throw;
			}
		}

		/// <summary>
		/// Resets DIM_CHANGES on every dimension row, so a later
		/// DetermineDimensionsRequiringProcessing(false) returns an empty list. The command is
		/// disposed in finally even when the update fails.
		/// </summary>
		private void MarkAllDimensionsAsProcessed()
		{
			string tableName = _cubeDefinitionTableNames["Dimensions"];
			// This has no WHERE clause, so every dimension row is reset to DimensionState.None.
			string sql = "UPDATE [" + tableName + "] SET [DIM_CHANGES]=" + ((int)DimensionState.None).ToString();

			GenericCommand cmd = null;

			try
			{
				TraceFormat.Verbose("Updating the [DIM_CHANGES.DIM_CHANGES] with SQL=\r\n" + sql, "OlapServer");
				cmd = new GenericCommand(sql, _cubeDefinitionDatabase.GenericConnection);
				cmd.ExecuteNonQuery();
				TraceFormat.Verbose("Column [DIM_CHANGES] updated for all dimensions.", "OlapServer");
			}
			catch (Exception ex)
			{
				TraceFormat.Exception("Unable to update the [DIM_CHANGES] column for all dimensions.", ex);
				throw;
			}
			finally
			{
				if (cmd != null)
				{
					cmd.Dispose();
				}
			}
		}

		/// <summary>
		/// Builds an AS model from a cube definition after validating the names and checking the
		/// model type against this server. For Alea servers no AS work is done and only the success
		/// trace runs. Progress flags let the catch block undo just the steps already started, and
		/// the database lock is always released.
		/// </summary>
		public void CreateMpcModelInternal(CubeDefModelData cubeDefModelData, string datasourceConnectString,
			bool useExistingDatabase, bool doSilently)
		{
			if (cubeDefModelData == null)
			{
				throw new ArgumentNullException("cubeDefModelData");
			}
			if (string.IsNullOrEmpty(cubeDefModelData.DatabaseName))
			{
				throw new ArgumentNullException("DatabaseName", "You must specify the database name.");
			}
			if (string.IsNullOrEmpty(cubeDefModelData.ModelName))
			{
				throw new ArgumentNullException("ModelName", "You must specify the model name.");
			}

			string databaseName = cubeDefModelData.DatabaseName;
			string databaseDescription = cubeDefModelData.DatabaseDescription;
			string modelName = cubeDefModelData.ModelName;

			if (_modelType != cubeDefModelData.Type)
			{
				throw new ArgumentException("This OlapServer is setup for models of type " + _modelType + " and a cube definition of type " + cubeDefModelData.Type + " was passed in.");
			}

			try
			{
				// The password-stripped string is used only in traces; the original string is what
				// reaches CreateDatasource.
				string sanitizedConnectString = CommunicationException.RemoveConnectionStringPassword(datasourceConnectString);
				TraceFormat.Verbose("Attempting to create a BPA model called [" + modelName + "] in database [" + databaseName + "].", "OlapServer");
				if (this.OlapServerVersion != OlapServerVersion.Alea)
				{
					// Each flag is set just before its step, so a failure partway through a step
					// still triggers that step's cleanup.
					bool databaseLocked = false;
					bool databaseCreated = false;
					bool cubesCreated = false;
					bool multiLevelTablesCreated = false;
					bool datasourceViewCreated = false;
					bool dimensionsCreated = false;
					List<CubeInfo> cubeInfoList = null;
					try
					{
						// Set before the call, so tables partly created by a failing
						// CreateAllMultiLevelTables are still dropped.
						multiLevelTablesCreated = true;
						ASCubeDefStorage asCubeDefStorage = GetCachedCubeDefStorage() as ASCubeDefStorage;
						asCubeDefStorage.CreateAllMultiLevelTables(false);

						if (_modelType != ModelType.Alea)
						{
							// The _cachedCubeDefModelData could contain the wrong currency.  Reload it again.
							InitializeMethodCache(cubeDefModelData.DatabaseName, cubeDefModelData.ModelName);
							// Reinitializing disposes the storage fetched above, so both the model
							// and the storage are fetched again from the refreshed cache.
							cubeDefModelData = GetCachedCubeDefModelData();
							asCubeDefStorage = GetCachedCubeDefStorage() as ASCubeDefStorage;
						}

						cubeInfoList = CreateCubeInfoList();

						// Make sure we start with a blank slate that doesn't have any writeback tables.
						asCubeDefStorage.DeleteWritebackTables(true, true);
						if (asCubeDefStorage.DatabaseHasWritebackTables())
						{
							throw new InvalidOperationException("Cannot create a model using cube definition tables that already contain writeback tables.");
						}

						// Currently only a single cube can be created when using private dimensions.
						if (UsePrivateDimensions && cubeInfoList.Count > 1)
						{
							throw new InvalidOperationException("Currently only a single cube can be created when using private dimensions.");
						}

						List<DatabaseInfo> databaseInfoList = _olapTools.GetDatabases();
						DatabaseInfo asDatabaseInfo = databaseInfoList.Find(new DatabaseInfoSearcher(databaseName).FindDatabaseName);
						// An existing AS database is allowed only with useExistingDatabase; in
						// that case it is locked for processing instead of being created.
						if ((useExistingDatabase == false) && (asDatabaseInfo != null))
						{
							throw new InvalidOperationException("The database [" + databaseName + "] already exists on the server.");
						}
						if (asDatabaseInfo == null)
						{
							// The connection string is required only when a new database and
							// datasource must be created.
							if (string.IsNullOrEmpty(datasourceConnectString) == true)
							{
								throw new ArgumentNullException("datasourceConnectString", "You must specify the datasource connection string.");
							}
							_olapTools.CreateDatabase(databaseName, databaseDescription);
							databaseCreated = true;
							string datasourceName = GetCachedDatasourceName();
							TraceFormat.Verbose("Attempting to create a datasource called [" + datasourceName + "] with a connection string of [" + sanitizedConnectString + "].", "OlapServer");
							_olapTools.CreateDatasource(datasourceName, datasourceConnectString);
						}
						else
						{
							try
							{
								_olapTools.LockDatabase(LockType.Processing);
								databaseLocked = true;
							}
							catch (Exception ex)
							{
								TraceFormat.Verbose("Unable to lock the AS database '" + databaseName + "' to create a new cube.  Exception message = " + ex.Message, "OlapServer");
								throw;
							}
						}
						// With no cubes defined, nothing further is built, and the role sync is
						// skipped as well.
						if (cubeInfoList.Count > 0)
						{
							// Create dimension definitions from cube definition file.
							List<DimensionInfo> dimInfoList = null;
							{
								string privateDimensionCubeName = null;
								if (UsePrivateDimensions && cubeInfoList.Count > 0)
								{
									// With private dimensions the dimensions are tied to the first
									// cube, which the earlier check makes the only cube.
									privateDimensionCubeName = cubeInfoList[0].Name;
								}
								dimInfoList = CreateDimensionInfoList(privateDimensionCubeName);
							}
							// With no dimensions, no views, dimensions or cubes are created, but
							// the role sync below still runs.
							if (dimInfoList.Count > 0)
							{
								if (_modelType == ModelType.Bpa)
								{
									// BPA models need a cube named after the model. Its datasource
									// and view are used to add the extra "Datasource" dimension
									// and cube to the lists built here.
									CubeInfo bpaAseCube = cubeInfoList.Find(new CubeInfoSearcher(modelName).FindCubeName);
									if (bpaAseCube == null)
									{
										throw new InvalidOperationException("No BPA/AS cube found with the same name as the database.");
									}
									DimensionInfo datamart = CreateMpcDatasourceDimensionInfo("Datasource", "Datasource", bpaAseCube.DatasourceName, bpaAseCube.DatasourceViewName);
									dimInfoList.Add(datamart);
									CubeInfo dsCubeInfo = CreateMpcDatasourceCubeInfo("Datasource", bpaAseCube.DatasourceName, bpaAseCube.DatasourceViewName);
									cubeInfoList.Add(dsCubeInfo);
								}

								// Create AS DataSourceView
								if (OlapServerVersion == OlapServerVersion.AS2005)
								{
									// Datasource views exist only on AS2005: one view is created
									// per schema DataSet, named after that DataSet.
									Dictionary<string, DataSet> dataSetDict = CreateDataSourceViewSchemas();
									foreach (DataSet dataSet in dataSetDict.Values)
									{
										_olapTools.CreateDatasourceView(databaseName, dataSet.DataSetName, dataSet);
									}
									datasourceViewCreated = true;
								}
								// Create the dimensions and add them to the database.
								dimensionsCreated = true;
								CreateDimensions(modelName, dimInfoList);
								// Create cube definition from cube definition file.
								cubesCreated = true;
								CreateCubes(modelName, cubeInfoList);
								SetDefaultMembers(modelName, cubeInfoList, dimInfoList);
								List<CalculationInfo> cubeDefCalculations = CreateCalculationInfoList();
								CreateCalculations(cubeDefCalculations);

								// Create writeback enabled cubes if writeback is enabled for this database
								CreateWritebackTables(cubeInfoList, dimInfoList);
								CreateWritebackPartitions(cubeInfoList);

								// Create the currency partition if required
								if (_modelType == ModelType.Bpa)
								{
									// See if this is a multicurrency model
									string strMultCurr = GetSysParamsValue("Multiple_Currencies");
									// Only the exact value "Y" turns on multiple currencies and
									// the ROLAP currency partition on the model cube.
									if (strMultCurr == "Y")
									{
										CubeInfo bpaAseCube = cubeInfoList.Find(new CubeInfoSearcher(modelName).FindCubeName);
										if (bpaAseCube == null)
										{
											throw new InvalidOperationException("No BPA/AS cube found with the same name as the database.");
										}
										// Create a currency partition
										_olapTools.CreatePartition(bpaAseCube.Name, DefaultCurrencyPartitionName, DefaultMpcASCurrencyViewName,
											bpaAseCube.MeasureList, OlapStorageMode.Rolap, OlapPartitionType.Future, dimInfoList);
									}
								}
							}
							// After the objects exist, roles are pushed from the cube definition
							// to AS.
							UpdateMpcModel(CubeDefinitionSyncOption.FromCubeDefinition, CubeDefinitionSyncOperation.Role, doSilently);
						}
					}
					catch (Exception ex)
					{
						TraceFormat.Exception("Failed to create the BPA model called [" + modelName + "].", ex);
						// Rollback order: multi-level tables, then writeback tables once the cube
						// list exists. Then either the whole database if this call created it, or
						// the cubes, dimensions and datasource views one by one. The original
						// exception is then rethrown.
						ASCubeDefStorage asCubeDefStorage = GetCachedCubeDefStorage() as ASCubeDefStorage;
						if (multiLevelTablesCreated)
						{
							asCubeDefStorage.DeleteMultiLevelTables(true);
						}
						if (cubeInfoList != null)
						{
							asCubeDefStorage.DeleteWritebackTables(false, true);
						}
						if (databaseCreated)
						{
							CleanupDatabase(true);
						}
						else
						{
							if (cubesCreated)
							{
								CleanupCubes(cubeInfoList, true);
							}
							if (dimensionsCreated)
							{
								bool deletePrivateDimensions = true;
								// On AS2000 with private dimensions, the dimensions are left in
								// place during cleanup.
								if (UsePrivateDimensions && OlapServerVersion == OlapServerVersion.AS2000)
								{
									// Don't cleanup the private dimensions because cubes will share the dimensions and
									// we don't know how many cubes will be using the dimensions.
									deletePrivateDimensions = false;
								}
								if (deletePrivateDimensions)
								{
									CleanupDimensions(cubeInfoList, true);
								}
							}
							if (datasourceViewCreated)
							{
								CleanupDatasourceView(true);
							}
						}
						throw;
					}
					finally
					{
						// The lock taken on an existing database is released whether the build
						// succeeds or fails.
						if (databaseLocked)
						{
							_olapTools.UnlockDatabase();
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Every failure is logged a second time here with the model name before it reaches
				// the caller.
				TraceFormat.Exception("Unable to create the model '" + modelName + "'", ex);
				throw;
			}
			TraceFormat.Verbose("Successfully created a BPA model called [" + modelName + "].", "OlapServer");
		}

		/// <summary>
		/// Fills the caller's dictionary with the current AS writeback state of each cube listed in
		/// the Cubes table. Add throws if a name repeats or is already in the dictionary.
		/// </summary>
		private void GetCubeWriteBackSetting(Dictionary<string, bool> cubeWriteBackSetting)
		{
			string tableName = _cubeDefinitionTableNames["Cubes"];

			string sql = "SELECT * FROM [" + tableName + "]";
			DataTable dtCube = _cubeDefinitionDatabase.GetTable(sql);
			int iRowMax = dtCube.Rows.Count;
			int i = 0;
			while (i < iRowMax)
			{
				string asCubeName = dtCube.Rows[i]["CUBE_NAME"].ToString();
				bool bWriteBack = _olapTools.GetWritebackState(asCubeName);
				cubeWriteBackSetting.Add(asCubeName, bWriteBack);
				++i;
			}
		}

		/// <summary>
		/// AS2005 BPA models use the AMO-specific call, which also passes the value from
		/// GetWritebackEnabledValue. Every other server and model combination uses the generic
		/// EnableWriteback on the default writeback partition.
		/// </summary>
		private void EnableWritewbackFromOlapTools(string cubeName)
		{
			TraceFormat.Verbose("EnableWritewbackFromOlapTools START", "OlapServer");

			if (this.OlapServerVersion == OlapServerVersion.AS2005 && _modelType == ModelType.Bpa)
			{
				TraceFormat.Verbose("EnableWritewbackFromOlapTools Call EnableWriteback_MPCAS", "OlapServer");
				((OlapToolsAmo)_olapTools).EnableWriteback_MPCAS(cubeName, DefaultWritebackPartitionName, true,
					GetWritebackEnabledValue(cubeName));
			}
			else
			{
				TraceFormat.Verbose("EnableWritewbackFromOlapTools Call EnableWriteback", "OlapServer");
				_olapTools.EnableWriteback(cubeName, DefaultWritebackPartitionName);
			}

			TraceFormat.Verbose("EnableWritewbackFromOlapTools END", "OlapServer");
		}
	}
}

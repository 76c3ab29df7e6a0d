using System;
using System.Collections.Generic;
using Ixritra.PM.Database.Generic;
using Ixritra.PM.Diagnostics;
using Ixritra.PM.Olap.Constants.CubeDefinition;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// The cleanup, processing, writeback and synchronisation steps that the model methods of the
	/// other OlapServer parts call.
	/// </summary>
	public partial class OlapServer
	{
		#region Cleanup

		/// <summary>
		/// Deletes the AS database. With ignoreErrors a failure is only traced.
		/// </summary>
		private void CleanupDatabase(bool ignoreErrors)
		{
			RunCleanupStep("the database", ignoreErrors, delegate { _olapTools.DeleteDatabase(); });
		}

		/// <summary>
		/// Deletes the cubes of the list from the AS database.
		/// </summary>
		private void CleanupCubes(List<CubeInfo> cubeInfoList, bool ignoreErrors)
		{
			foreach (CubeInfo cubeInfo in cubeInfoList)
			{
				string cubeName = cubeInfo.Name;
				RunCleanupStep("the cube [" + cubeName + "]", ignoreErrors, delegate { _olapTools.DeleteCube(cubeName); });
			}
		}

		/// <summary>
		/// Deletes the dimensions that the cubes of the list use, each once.
		/// </summary>
		private void CleanupDimensions(List<CubeInfo> cubeInfoList, bool ignoreErrors)
		{
			List<string> deleted = new List<string>();
			foreach (CubeInfo cubeInfo in cubeInfoList)
			{
				foreach (CubeDimInfo cubeDimInfo in cubeInfo.DimensionList)
				{
					CubeDimInfo dimInfo = cubeDimInfo;
					string key = dimInfo.IsPrivate ? cubeInfo.Name + "." + dimInfo.DimensionName : dimInfo.DimensionName;
					if (deleted.Contains(key))
					{
						continue;
					}
					deleted.Add(key);
					RunCleanupStep("the dimension [" + dimInfo.DimensionName + "]", ignoreErrors,
						delegate { _olapTools.DeleteDimension(dimInfo.DimensionName, dimInfo); });
				}
			}
		}

		/// <summary>
		/// Deletes the model's datasource view; only AS2005 databases have one.
		/// </summary>
		private void CleanupDatasourceView(bool ignoreErrors)
		{
			if (OlapServerVersion != OlapServerVersion.AS2005)
			{
				return;
			}
			string datasourceViewName = GetCachedDatasourceViewName();
			RunCleanupStep("the datasource view [" + datasourceViewName + "]", ignoreErrors,
				delegate { _olapTools.DeleteDatasourceView(datasourceViewName); });
		}

		private void RunCleanupStep(string what, bool ignoreErrors, Action step)
		{
			try
			{
				TraceFormat.Verbose("Deleting " + what + ".", "OlapServer");
				step();
			}
			catch (Exception exception)
			{
				TraceFormat.Verbose("Unable to delete " + what + ": " + exception.Message, "OlapServer");
				if (!ignoreErrors)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// The name of the model's datasource view, which is named after the database as the
		/// datasource is.
		/// </summary>
		private string CreateDataSourceViewName()
		{
			return GetCachedDatabaseName();
		}

		#endregion Cleanup

		#region Processing

		/// <summary>
		/// The cubes that must be processed, with the process option for each: every cube when
		/// processAllCubes is set, else the cubes that use a changed dimension.
		/// </summary>
		private Dictionary<string, OlapProcessOption> DetermineCubesRequiringProcessing(bool processAllCubes)
		{
			Dictionary<string, OlapProcessOption> cubes = new Dictionary<string, OlapProcessOption>();
			CubeDefModelData modelData = GetCachedCubeDefModelData();
			CubeDefList<CubeDefDimensionData> changedDimensions = DetermineDimensionsRequiringProcessing(processAllCubes);

			foreach (CubeDefCubeData cubeData in modelData.Cubes)
			{
				bool usesChangedDimension = false;
				foreach (CubeDefDimensionData dimensionData in cubeData.Dimensions)
				{
					if (changedDimensions.FindByName(dimensionData.Name) != null)
					{
						usesChangedDimension = true;
						break;
					}
				}
				if (processAllCubes || usesChangedDimension)
				{
					cubes[cubeData.Name] = OlapProcessOption.ProcessFull;
				}
			}
			return cubes;
		}

		/// <summary>
		/// Processes the changed (or all) dimensions, saving each cube's partitions before and
		/// restoring them after. Returns the cubes that need processing afterwards.
		/// </summary>
		private Dictionary<string, OlapProcessOption> ProcessMpcDimensions(bool processAllDimensions)
		{
			CubeDefList<CubeDefDimensionData> dimensions = DetermineDimensionsRequiringProcessing(processAllDimensions);
			Dictionary<string, OlapProcessOption> cubesToProcess = DetermineCubesRequiringProcessing(processAllDimensions);
			if (dimensions.Count == 0)
			{
				return cubesToProcess;
			}

			Dictionary<string, List<PartitionInfo>> savedPartitions = new Dictionary<string, List<PartitionInfo>>();
			foreach (string cubeName in cubesToProcess.Keys)
			{
				savedPartitions[cubeName] = _olapTools.GetPartitions(cubeName);
			}
			ReportStepCompleted(CubeBuilder_Localization.StatusSavingCubesBeforeProcessDimensions);

			foreach (CubeDefDimensionData dimensionData in dimensions)
			{
				// AS2000 cannot process a dimension on its own; its cubes are processed in full.
				if (OlapServerVersion != OlapServerVersion.AS2000)
				{
					foreach (CubeDefCubeData cubeData in GetCachedCubeDefModelData().Cubes)
					{
						CubeDimInfo cubeDimInfo = CreateCubeDimInfoList(cubeData.Name).Find(
							delegate(CubeDimInfo info) { return info.DimensionName == dimensionData.Name; });
						if (cubeDimInfo != null)
						{
							// A shared dimension is processed once; a private one for each cube that holds it.
							_olapTools.ProcessDimension(dimensionData.Name, cubeDimInfo, OlapProcessOption.ProcessFull);
							if (!cubeDimInfo.IsPrivate)
							{
								break;
							}
						}
					}
				}
				ReportStepCompleted(string.Format(CubeBuilder_Localization.StatusProcessingDimensionTemplate, dimensionData.Name));
			}

			foreach (KeyValuePair<string, List<PartitionInfo>> saved in savedPartitions)
			{
				_olapTools.SetPartitions(saved.Key, saved.Value);
			}
			ReportStepCompleted(CubeBuilder_Localization.StatusRestoringCubesAfterProcessDimensions);

			return cubesToProcess;
		}

		/// <summary>
		/// Processes one dimension of a cube with the given option.
		/// </summary>
		private void ProcessDimension(string databaseName, string cubeName, string dimensionName, OlapProcessOption processOption)
		{
			CubeDimInfo cubeDimInfo = CreateCubeDimInfoList(cubeName).Find(
				delegate(CubeDimInfo info) { return info.DimensionName == dimensionName; });
			if (cubeDimInfo == null)
			{
				throw new InvalidOperationException("The dimension [" + dimensionName + "] is not used by the cube [" + cubeName + "] in database [" + databaseName + "].");
			}
			_olapTools.ProcessDimension(dimensionName, cubeDimInfo, processOption);
		}

		/// <summary>
		/// Raises a completed status for a step; a listener's cancel stops the run.
		/// </summary>
		private void ReportStepCompleted(string step)
		{
			StatusEventArgs statusArgs = new StatusEventArgs(step, null, StatusStepSeverity.Information, StatusStepState.Completed);
			OnStatus(statusArgs);
			if (statusArgs.Cancel)
			{
				throw new UserCancelException();
			}
		}

		#endregion Processing

		#region Writeback

		/// <summary>
		/// Merges the writeback table of a cube into its fact table, disabling the cube's writeback
		/// first when enableDisableWriteback is set.
		/// </summary>
		private void MergeWriteback(string databaseName, string cubeName, bool enableDisableWriteback)
		{
			if (enableDisableWriteback && _olapTools.GetWritebackState(cubeName))
			{
				_olapTools.DisableWriteback(cubeName, DefaultWritebackPartitionName);
			}

			TraceFormat.Verbose("Merging the writeback table of cube [" + cubeName + "] in database [" + databaseName + "].", "OlapServer");
			if (_modelType == ModelType.Planning)
			{
				MergePlanningWritebackTable(cubeName);
			}
			else if (_modelType == ModelType.StrategyManager)
			{
				MergeStrategyWritebackTable(cubeName);
			}
			else
			{
				MergeMpcWritebackTable(cubeName);
			}
		}

		/// <summary>
		/// Drops and creates a cube's writeback table again, then enables the cube's writeback when
		/// enableDisableWriteback and shouldEnableWriteback are both set.
		/// </summary>
		private void RecreateWritebackTable(string databaseName, string cubeName, bool enableDisableWriteback, bool shouldEnableWriteback)
		{
			CubeInfo cubeInfo = CreateCubeInfoList().Find(new CubeInfoSearcher(cubeName).FindCubeName);
			if (cubeInfo == null)
			{
				throw new InvalidOperationException("The cube [" + cubeName + "] is not defined in database [" + databaseName + "].");
			}

			DropTable(cubeInfo.BaseFactTableName + _cubeDefinitionTableNames["Writeback"]);
			CreateWritebackTable(cubeInfo, CreateDimensionInfoList(cubeName));

			if (enableDisableWriteback && shouldEnableWriteback)
			{
				EnableWritewbackFromOlapTools(cubeName);
			}
		}

		/// <summary>
		/// Merges and recreates the writeback tables of the listed cubes (of every defined cube when
		/// the list is empty); each merged cube is marked for a full process.
		/// </summary>
		private void MergeAndRecreateWritebackTables(string databaseName, List<string> cubeNames,
			Dictionary<string, OlapProcessOption> cubesToProcess, Dictionary<string, bool> cubeWritebackSetting,
			bool enableDisableWriteback)
		{
			List<string> cubes = cubeNames;
			if (cubes.Count == 0)
			{
				cubes = new List<string>();
				foreach (CubeInfo cubeInfo in CreateCubeInfoList())
				{
					cubes.Add(cubeInfo.Name);
				}
			}

			foreach (string cubeName in cubes)
			{
				CubeInfo cubeInfo = CreateCubeInfoList().Find(new CubeInfoSearcher(cubeName).FindCubeName);
				string factTableName = cubeInfo == null ? cubeName : cubeInfo.FactTableName;

				MergeWriteback(databaseName, cubeName, enableDisableWriteback);
				bool shouldEnableWriteback = cubeWritebackSetting.ContainsKey(cubeName) && cubeWritebackSetting[cubeName];
				RecreateWritebackTable(databaseName, cubeName, enableDisableWriteback, shouldEnableWriteback);
				cubesToProcess[cubeName] = OlapProcessOption.ProcessFull;

				ReportStepCompleted(string.Format(CubeBuilder_Localization.StatusMergingWritebackTableTemplate, factTableName, cubeName));
			}
		}

		/// <summary>
		/// SQL Server statement that drops a table when it exists.
		/// </summary>
		private string CreateDropTableSql(string tableName)
		{
			return "IF OBJECT_ID(N'[" + tableName.Replace("]", "]]") + "]') IS NOT NULL" + Environment.NewLine
				+ "\tDROP TABLE [" + tableName.Replace("]", "]]") + "]";
		}

		/// <summary>
		/// Stores a system parameter in the model's SysParams table and in the cached model.
		/// </summary>
		private void SetSysParamsValue(string parameterName, string parameterValue)
		{
			if (String.IsNullOrEmpty(parameterName))
			{
				throw new ArgumentNullException("parameterName", "You must specify the parameter name.");
			}

			string tableName = _cubeDefinitionTableNames["SysParams"];
			string sql = "UPDATE [" + tableName + "] SET [" + SysParamsColumn.Value + "]=@value WHERE [" + SysParamsColumn.Name + "]=@name" + Environment.NewLine
				+ "IF @@ROWCOUNT = 0 INSERT INTO [" + tableName + "] ([" + SysParamsColumn.Name + "], [" + SysParamsColumn.Value + "]) VALUES (@name, @value)";

			GenericCommand command = null;
			try
			{
				command = new GenericCommand(sql, _cubeDefinitionDatabase.GenericConnection);
				command.AddParameter("@name", parameterName);
				command.AddParameter("@value", parameterValue);
				command.ExecuteNonQuery();
			}
			finally
			{
				if (command != null)
				{
					command.Dispose();
				}
			}

			GetCachedCubeDefModelData().SystemParameters[parameterName.ToLower()] = parameterValue;
		}

		#endregion Writeback

		#region Synchronisation

		/// <summary>
		/// Updates the AS database from the stored cube definition.
		/// </summary>
		private void RelationDatabaseUpdateToAS(string databaseName, CubeDefinitionSyncOperation operation, bool doSilently)
		{
			UpdateDatabaseFromModelDef(databaseName, operation, GetCachedCubeDefModelData(), doSilently);
		}

		/// <summary>
		/// Updates the stored cube definition from the AS database.
		/// </summary>
		private void ASUpdateToRelationDatabase(CubeDefinitionSyncOperation operation, bool doSilently)
		{
			CubeDefModelData modelDefinition = GetCachedCubeDefModelData();
			UpdateModelDefFromDatabase(operation, modelDefinition, doSilently);
			GetCachedCubeDefStorage().Write(modelDefinition);
		}

		/// <summary>
		/// Writes the roles and the calculations of the model definition to every cube of the AS
		/// database. With doSilently a failing cube is traced and skipped.
		/// </summary>
		private void UpdateDatabaseFromModelDef(string databaseName, CubeDefinitionSyncOperation operation,
			CubeDefModelData modelDefinition, bool doSilently)
		{
			foreach (CubeDefCubeData cubeData in modelDefinition.Cubes)
			{
				try
				{
					if (operation == CubeDefinitionSyncOperation.All || operation == CubeDefinitionSyncOperation.Role)
					{
						foreach (CubeDefRoleData roleData in modelDefinition.Roles)
						{
							RoleInfo roleInfo = new RoleInfo();
							roleInfo.Name = roleData.Name;
							roleInfo.Description = roleData.Description;
							List<string> users = new List<string>();
							foreach (CubeDefRoleUserData user in roleData.Users)
							{
								users.Add(user.Name);
							}
							roleInfo.UserList = string.Join(RoleUserListSeperator.ToString(), users.ToArray());
							_olapTools.CreateRole(cubeData.Name, roleInfo);
							if (roleData.Permissions != null)
							{
								_olapTools.AddRole(cubeData.Name, roleData.Name, RolePermissionKey.Access, roleData.Permissions.Access);
							}
						}
					}

					if (operation == CubeDefinitionSyncOperation.All || operation == CubeDefinitionSyncOperation.Calculation)
					{
						_olapTools.RemoveCommands(cubeData.Name);
						List<CalculationInfo> calculations = new List<CalculationInfo>();
						foreach (CubeDefCalculationData calculationData in cubeData.Calculations)
						{
							calculations.Add(CreateCalculationInfo(calculationData, cubeData.Name));
						}
						CreateCalculations(calculations);
					}
				}
				catch (Exception exception)
				{
					TraceFormat.Exception("Unable to update the cube [" + cubeData.Name + "] of database [" + databaseName + "] from its definition.", exception);
					if (!doSilently)
					{
						throw;
					}
				}
			}
		}

		/// <summary>
		/// Reads the roles and the calculations of the AS database's cubes into the model definition.
		/// </summary>
		private void UpdateModelDefFromDatabase(CubeDefinitionSyncOperation operation, CubeDefModelData modelDefinition, bool doSilently)
		{
			foreach (CubeDefCubeData cubeData in modelDefinition.Cubes)
			{
				try
				{
					if (operation == CubeDefinitionSyncOperation.All || operation == CubeDefinitionSyncOperation.Role)
					{
						foreach (RoleInfo roleInfo in _olapTools.GetRolesInformation(cubeData.Name, true))
						{
							CubeDefRoleData roleData = modelDefinition.Roles.FindByName(roleInfo.Name);
							if (roleData == null)
							{
								roleData = new CubeDefRoleData();
								roleData.Name = roleInfo.Name;
								modelDefinition.Roles.Add(roleData);
							}
							roleData.Description = roleInfo.Description;
							roleData.Users.Clear();
							foreach (string userName in (roleInfo.UserList ?? string.Empty).Split(RoleUserListSeperator))
							{
								if (userName.Trim().Length > 0)
								{
									CubeDefRoleUserData user = new CubeDefRoleUserData();
									user.Name = userName.Trim();
									roleData.Users.Add(user);
								}
							}
						}
					}

					if (operation == CubeDefinitionSyncOperation.All || operation == CubeDefinitionSyncOperation.Calculation)
					{
						cubeData.Calculations.Clear();
						foreach (CalculationInfo calculationInfo in _olapTools.GetCalculationInfo(cubeData.Name))
						{
							CubeDefCalculationData calculationData = new CubeDefCalculationData();
							calculationData.Name = calculationInfo.Name;
							calculationData.Order = calculationInfo.Order;
							calculationData.Type = calculationInfo.Type;
							calculationData.CalculationText = calculationInfo.CalculationText;
							cubeData.Calculations.Add(calculationData);
						}
					}
				}
				catch (Exception exception)
				{
					TraceFormat.Exception("Unable to read the cube [" + cubeData.Name + "] into its definition.", exception);
					if (!doSilently)
					{
						throw;
					}
				}
			}
		}

		#endregion Synchronisation
	}
}

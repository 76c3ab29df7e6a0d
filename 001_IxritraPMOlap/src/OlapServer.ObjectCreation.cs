using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using Ixritra.PM.Diagnostics;
using Ixritra.PM.Database.Generic;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// Encapsulates the OLAP Server.
	/// </summary>
    public partial class OlapServer : IDisposable
	{
		#region operations

        #region create / delete

		/// <summary>
		/// Sets the specified dimension member as the default member for the specified dimension in all cubes the dimension is linked to. 
		/// </summary>
		/// <param name="dimensionInfo"></param>
        private void SetDefaultMemberForDimensionOnCubesAS2005(DimensionInfo dimensionInfo)
        {
            if (dimensionInfo == null)
            {
                throw new ArgumentNullException("dimensionInfo", "You must provide the dimensionInfo.");
            }

            string modelName = GetCachedModelName();

            TraceFormat.Verbose("Attempting to set the default member for the dimension on all cubes in model [" + modelName + "].", "OlapServer");

            // A null or empty default member means nothing is changed on any cube.
            if (String.IsNullOrEmpty(dimensionInfo.DefaultMember))
            {
                TraceFormat.Verbose("There is no default member set for this dimension so there is nothing to do.", "OlapServer");
            }
            else
            {

                CubeDimInfo cubeDimInfo = new CubeDimInfo();
                // The private flag is passed on to the cube lookup so that cubes are searched
                // under the same dimension mode the model was built with.
                cubeDimInfo.IsPrivate = _usePrivateDimensions;

                string dimensionName = dimensionInfo.Name;

                // When no cube uses the dimension, the loop does not run and only the trace
                // messages are written.
                List<string> cubeNames = _olapTools.GetCubesUsingDimension(dimensionName, cubeDimInfo);

                foreach (string cubeName in cubeNames)
                {
                    TraceFormat.Verbose("Attempting to set the default member for dimension [" + dimensionName + "] in model [" + modelName + "].", "OlapServer");

                    _olapTools.SetDefaultMember(cubeName, dimensionInfo.Name, dimensionInfo);

                    TraceFormat.Verbose("Successfully created the dimension [" + dimensionName + "] in model [" + modelName + "].", "OlapServer");
                }

                TraceFormat.Verbose("Successfully set the default members for the dimensions in model [" + modelName + "].", "OlapServer");
            }
        }

		/// <summary>
		/// Creates the dimensions for the specified model.
		/// </summary>
		/// <param name="modelName"></param>
		/// <param name="dimensionInfoList"></param>
        private void CreateDimensions(string modelName, List<DimensionInfo> dimensionInfoList)
        {
            if (String.IsNullOrEmpty(modelName))
            {
                throw new ArgumentNullException("modelName", "You must specify a model name.");
            }

            if (dimensionInfoList == null)
            {
                throw new ArgumentNullException("dimensionInfoList", "You must provide the list of dimensions to create.");
            }

            TraceFormat.Verbose("Attempting to create the dimensions for model [" + modelName + "].", "OlapServer");

            DimensionInfo dimensionInfo;
            string dimensionName;
            int dimCount = dimensionInfoList.Count;

            for (int dIndex = 0; dIndex < dimCount; dIndex++)
            {
                dimensionInfo = dimensionInfoList[dIndex];
                dimensionName = dimensionInfo.Name;

                TraceFormat.Verbose("Attempting to create the dimension [" + dimensionName + "] for model [" + modelName + "].", "OlapServer");

                _olapTools.CreateDimension(dimensionName, dimensionInfo);

                TraceFormat.Verbose("Successfully created the dimension [" + dimensionName + "] for model [" + modelName + "].", "OlapServer");
            }

            TraceFormat.Verbose("Successfully created the dimensions for model [" + modelName + "].", "OlapServer");
        }

		/// <summary>
		/// Creates a DimensionInfo list.
		/// </summary>
		/// <returns></returns>
		private List<DimensionInfo> CreateDimensionInfoList(string cubeName)
		{
            // A cube name is required only when private dimensions are used. With shared
            // dimensions it may be null.
            if (UsePrivateDimensions && String.IsNullOrEmpty(cubeName))
            {
                throw new ArgumentNullException("cubeName", "You must specify a cube name.");
            }

			CubeDefModelData modelData = GetCachedCubeDefModelData();

            // Dimensions
			List<DimensionInfo> dimensionInfoList = new List<DimensionInfo>();

			foreach (CubeDefDimensionData dimensionData in modelData.Dimensions)
			{
				DimensionInfo dimensionInfo = CreateDimensionInfo(dimensionData, cubeName);
				dimensionInfoList.Add(dimensionInfo);
			}

			return dimensionInfoList;
		}

		/// <summary>
		/// Creates a DimensionInfo object based on the specified CubeDefDimensionData.
		/// </summary>
		/// <param name="dimensionData"></param>
		/// <returns></returns>
		private DimensionInfo CreateDimensionInfo(CubeDefDimensionData dimensionData, string cubeName)
		{
			if (dimensionData == null)
			{
				throw new ArgumentNullException("dimensionData", "You must specify the dimension definition.");
			}

            // The same rule applies here: with shared dimensions, cubeName may be empty and is
            // stored as given.
            if (UsePrivateDimensions && String.IsNullOrEmpty(cubeName))
            {
                throw new ArgumentNullException("cubeName", "You must specify a cube name.");
            }

            string datasourceName = GetCachedDatasourceName();
			string datasourceViewName = GetCachedDatasourceViewName();

			string allMemberNameTemplate = CubeBuilder_Localization.AllMemberNameTemplate;

			DimensionInfo dimensionInfo = new DimensionInfo();
			// The localized template receives the dimension name as argument {0} to build the name
			// of the All member.
			dimensionInfo.AllMemberName = String.Format(allMemberNameTemplate, dimensionData.Name);
            dimensionInfo.CubeName = cubeName;
			dimensionInfo.DatasourceName = datasourceName;
			dimensionInfo.DatasourceViewName = datasourceViewName;
			dimensionInfo.DefaultMember = dimensionData.DefaultMember;
			dimensionInfo.Name = dimensionData.Name;
			dimensionInfo.Description = dimensionData.Description;
			dimensionInfo.HasAllLevel = dimensionData.HasAllLevel;
            dimensionInfo.IsPrivate = this._usePrivateDimensions;
            dimensionInfo.Shape = OlapTypeConvert.ConvertToDimensionShape(dimensionData.Shape);
			dimensionInfo.TableName = dimensionData.TableName;
			dimensionInfo.Type = dimensionData.Type;
			dimensionInfo.LevelNaming = dimensionData.LevelNames;
			dimensionInfo.ColumnName = dimensionData.FactTableColumnName;
			dimensionInfo.CaptionColumnName = null;
			dimensionInfo.CustomRollupExpression = dimensionData.CustomRollup;

			// Perform and MetaphorReporting dimensions take member captions from MEM_DESC. All
			// other model types leave the caption column null.
			if (_modelType == ModelType.Perform || _modelType == ModelType.MetaphorReporting)
			{
				dimensionInfo.CaptionColumnName = "MEM_DESC";
			}
			
			dimensionInfo.AreMemberNamesUnique = true;
			dimensionInfo.AllowSiblingsWithSameName = false;

			// For dimension support in performc we need to allow duplicates
			if (_modelType == ModelType.Metaphor || _modelType == ModelType.Perform)
			{
				dimensionInfo.AreMemberNamesUnique = false;
				dimensionInfo.AllowSiblingsWithSameName = true;
			}

			// Attributes are processed before level information, so the rollup and unary columns
			// are set regardless of the dimension's shape.
			PopulatePropertiesFromAttributeDefs(dimensionInfo, dimensionData);

			// Only shape "M" gets level information and the MultiLevel table suffix.
			// PopulateDimensionLevelInfo throws when such a dimension has no Levels collection.
			if (dimensionInfo.Shape == "M")
			{
				PopulateDimensionLevelInfo(dimensionInfo, dimensionData);
				dimensionInfo.TableName += _cubeDefinitionTableNames["MultiLevel"];
			}

			return dimensionInfo;
		}

		/// <summary>
		/// Populates the properties of the specified dimensionInfo object based
		/// on the attribute definitions in the dimensionData object.
		/// </summary>
		/// <param name="dimensionInfo"></param>
		/// <param name="dimensionData"></param>
		private void PopulatePropertiesFromAttributeDefs(DimensionInfo	dimensionInfo, CubeDefDimensionData dimensionData)
		{
			if (dimensionInfo == null)
			{
				throw new ArgumentNullException("dimensionInfo", "You must specify a dimensionInfo object.");
			}

			if (dimensionData == null)
			{
				throw new ArgumentNullException("dimensionData", "You must specify the dimension definition.");
			}

			TraceFormat.Verbose("Attempting to load the attributes for dimension [" + dimensionInfo.Name + "].", "OlapServer");

			string attributeName;
			string attributeType;
			string columnName;
			string columnType;
			MemberPropertyInfo memberPropertyInfo;
			bool addMemberPropertyInfo;

			foreach (CubeDefAttributeData attributeData in dimensionData.Attributes)
			{
				attributeName = attributeData.Name; 
				attributeType = OlapTypeConvert.ConvertToAttributeType(attributeData.Type);
				columnName = attributeData.ColumnName;
				columnType = attributeData.ColumnType;

				TraceFormat.Verbose("Reading attribute [" + attributeName + "].", "OlapServer");

				memberPropertyInfo = new MemberPropertyInfo();
				memberPropertyInfo.Name = attributeName;
				memberPropertyInfo.Type = attributeType;
				memberPropertyInfo.ColumnName = columnName;
				memberPropertyInfo.ColumnType = columnType;
				addMemberPropertyInfo = true;

				// Formula, RollupOperator and ID attributes configure the dimension itself and
				// never become member properties. MemberOptions becomes a member property only
				// outside Perform models.
				switch (attributeType)
				{
					case "Formula":
						dimensionInfo.CustomRollupColumn = columnName;
                        TraceFormat.Verbose("Dimension attribute [" + attributeName + "] added.", "OlapServer");
						addMemberPropertyInfo = false;
						break;
					case "RollupOperator":
						// When unary rollups are off, the rollup operator column is ignored
						// completely. No unary column is set, and it is not added as a member
						// property.
						if (dimensionData.UseUnaryRollups)
						{
							dimensionInfo.UnaryColumn = columnName;
							TraceFormat.Verbose("Dimension attribute [" + attributeName + "] added.", "OlapServer");
						}
						else // if unary rollups are off
						{
							TraceFormat.Verbose("Dimension attribute [" + attributeName + "] ignored because unary rollups are off.", "OlapServer");
						}
						addMemberPropertyInfo = false;
						break;
					case "ID":
						addMemberPropertyInfo = false;
						break;
					case "OriginalMember":
						// For now we are using the original member as the member name 
						// because the MEMBER_NAME is a weird zero length string.
						if (_modelType == ModelType.Perform)
						{
							// In Perform models the property is renamed to the converted type
							// name, so its name no longer depends on the attribute name in the
							// definition.
							memberPropertyInfo.Name = memberPropertyInfo.Type;
						}
						break;
					case "MemberOptions":
						dimensionInfo.CustomRollupPropertiesColumn = columnName;
						TraceFormat.Verbose("Dimension attribute [" + attributeName + "] added.", "OlapServer");

						if (_modelType == ModelType.Perform)
						{
							addMemberPropertyInfo = false;
						}
						break;
					case "Description":
						if (_modelType == ModelType.Perform)
						{
							// In Perform models the Description property takes the fixed
							// MPCASDescriptionAttributeName, whatever name the definition gives
							// it.
							memberPropertyInfo.Name = MPCASDescriptionAttributeName;
						}

						break;
				}

				if (addMemberPropertyInfo)
				{
					// This second check looks at the attribute name rather than its type. "Name"
					// is always dropped. An attribute named "ID" is kept only when its type is not
					// ID, and it is then renamed to its type.
					switch (attributeName)
					{
						case "Name":
							addMemberPropertyInfo = false;
							TraceFormat.Verbose("Member attribute [" + attributeName + "] ignored because it is a reserved attribute name.", "OlapServer");
							break;
						case "ID":
							if (attributeType != "ID")
							{
								memberPropertyInfo.Name = attributeType;
							}
							else
							{
								addMemberPropertyInfo = false;
								TraceFormat.Verbose("Member attribute [" + attributeName + "] ignored because it is a reserved attribute name.", "OlapServer");
							}
							break;
					}
				}

                if (addMemberPropertyInfo)
                {
                    // If it's not one of the above attribute types set it up as a MemberPropertyInfo.
                    dimensionInfo.MemberPropertyInfoList.Add(memberPropertyInfo);
                    TraceFormat.Verbose("Attribute [" + attributeName + "] added as a member property.", "OlapServer");
                }
            }

			TraceFormat.Verbose("Successfully loaded the attributes for dimension [" + dimensionInfo.Name + "].", "OlapServer");
		}

		/// <summary>
		/// Populates the LevelInfoList on the specified dimensionInfo object based
		/// on the level definitions in the dimensionData object.
		/// </summary>
		/// <param name="dimensionInfo"></param>
		/// <param name="dimensionData"></param>
		private void PopulateDimensionLevelInfo(DimensionInfo dimensionInfo, CubeDefDimensionData dimensionData)
		{
			if (dimensionInfo == null)
			{
				throw new ArgumentNullException("dimensionInfo", "You must specify a dimensionInfo object.");
			}

			if (dimensionData == null)
			{
				throw new ArgumentNullException("dimensionData", "You must specify a dimension definition object.");
			}

			if (dimensionData.Levels == null)
			{
				throw new ArgumentNullException("dimensionData", "This dimension does not contain level information.");
			}

			LevelInfo levelInfo;

			foreach (CubeDefLevelData levelData in dimensionData.Levels)
			{
				levelInfo = new LevelInfo();
				// Levels are added in the order of the definition's Levels collection.
				// GetLastLevel counts these entries.
				levelInfo.Name = levelData.Name;
				// LevelInfo.ColumnName holds the column prefix from the level definition, not a
				// complete column name.
				levelInfo.ColumnName = levelData.ColumnNamePrefix;
				levelInfo.CustomRollup = levelData.CustomRollup;

				dimensionInfo.LevelInfoList.Add(levelInfo);
			}
		}

		/// <summary>
		/// Creates the data source views and populates them with the required schemas.
		/// 
		/// The returned dictionary contains a DataSet for each data source view keyed by its data source view name.
		/// </summary>
		/// <returns></returns>
		private Dictionary<string, DataSet> CreateDataSourceViewSchemas()
		{
			string dimensionTableName = _cubeDefinitionTableNames["Dimensions"];
			string cubeTableName = _cubeDefinitionTableNames["Cubes"];
			string cubesXDimsTableName = _cubeDefinitionTableNames["CubesXDims"];
			string dimTableMultiLevelSuffix = _cubeDefinitionTableNames["MultiLevel"];

			StringBuilder selectCommand = new StringBuilder();
			// One row comes back for each cube and dimension pairing in the cross-reference table.
			selectCommand.AppendFormat("SELECT DIMENSIONS.DIM_TABLE, DIMENSIONS.DIM_SHAPE, CUBES.FACT_TABLE, DIMENSIONS.DIM_COL_NAME {0}", Environment.NewLine);
			selectCommand.AppendFormat("FROM [{0}] CUBES, [{1}] CUBEXDIMS, [{2}] DIMENSIONS {3}", cubeTableName, cubesXDimsTableName, dimensionTableName, Environment.NewLine);
			selectCommand.AppendFormat("WHERE CUBEXDIMS.DIM_ID = DIMENSIONS.DIM_ID {0}", Environment.NewLine);
			selectCommand.AppendFormat("AND CUBEXDIMS.CUBE_ID = CUBES.CUBE_ID {0}", Environment.NewLine);

			DataTable tempDataTable = _cubeDefinitionDatabase.GetTable(selectCommand.ToString());

			GenericCommand schemaCommand = null;
			GenericDataAdapter schemaAdapter = null;
			Dictionary<string, DataSet> dataSetList;

			try
			{
				// Create a new schema command and a schema adapter 
				schemaCommand = new GenericCommand(null, _cubeDefinitionDatabase.GenericConnection);
				schemaAdapter = new GenericDataAdapter(schemaCommand);

				DataSet dataSet;
				string dataSourceViewName = GetCachedDatasourceViewName();
				string parentTableName;
				string childTableName;
				string parentColumnName;
				string relationName;
				DataColumn columnParent;
				DataColumn columnChild;

				dataSetList = new Dictionary<string, DataSet>();

				foreach (DataRow row in tempDataTable.Rows)
				{
					// This must produce the same fact table name as GetFactTableName gives
					// elsewhere. Otherwise the relation below would point at a table missing from
					// the schema.
					parentTableName = GetFactTableName(row["FACT_TABLE"].ToString());

					// Begin by verifying we havent added a schema for this data source view
					if (dataSetList.ContainsKey(dataSourceViewName) == false)
					{
						dataSetList.Add(dataSourceViewName, new DataSet());
						dataSetList[dataSourceViewName].DataSetName = dataSourceViewName;

						// Add datasource table only in Perform Model
						if (_modelType == ModelType.Perform)
							AddDatasourceDimensionToDatasourceView(dataSetList[dataSourceViewName], "Datasource");
					}
					
					// Check if we need to add a parent table for this data source view.
					if (dataSetList[dataSourceViewName].Tables.Contains(parentTableName) == false)
					{
						// The WHERE 0=1 filter returns no rows, so FillSchema loads only the
						// column layout. Doubling "]" keeps a table name that contains a closing
						// bracket inside the bracketed identifier.
						schemaAdapter.SelectCommand.CommandText = String.Format("SELECT * FROM [{0}] WHERE 0=1", parentTableName.Replace("]", "]]"));
						schemaAdapter.FillSchema(dataSetList[dataSourceViewName], SchemaType.Source, parentTableName);
					}

					// Check if we need to add a child table for this data source view.
					parentColumnName = row["DIM_COL_NAME"].ToString();

                    childTableName = row["DIM_TABLE"].ToString();

					// Multi-level dimensions read from the table with the MultiLevel suffix. This
					// matches the TableName set in CreateDimensionInfo, so the view and the
					// dimension refer to the same table.
					if (row["DIM_SHAPE"].ToString() == "M")
					{
						childTableName += dimTableMultiLevelSuffix;

					}
                    // A dimension shared by several cubes appears in several rows, so its table is
                    // added only once.
                    if (dataSetList[dataSourceViewName].Tables.Contains(childTableName) == false)
                    {
                        schemaAdapter.SelectCommand.CommandText = String.Format("SELECT * FROM [{0}] WHERE 0=1", childTableName.Replace("]", "]]"));
                        schemaAdapter.FillSchema(dataSetList[dataSourceViewName], SchemaType.Source, childTableName);
                    }

					// Check if we need to add a relation between the child table and parent table.
					relationName = parentColumnName + parentTableName;

					if ((dataSetList[dataSourceViewName].Relations.Contains(relationName) == false))
					{
						// The dimension table is joined on its MEM_ID column to the fact table
						// column named in DIM_COL_NAME. Both columns must exist in the filled
						// schemas.
						columnParent = dataSetList[dataSourceViewName].Tables[childTableName].Columns["MEM_ID"];
						columnChild = dataSetList[dataSourceViewName].Tables[parentTableName].Columns[parentColumnName];

						dataSetList[dataSourceViewName].Relations.Add(relationName, columnParent, columnChild);

					}
				}
			}
			finally
			{
				if (schemaCommand != null)
					schemaCommand.Dispose();
			}
			return dataSetList;
		}

        private void CreateCubes(string modelName, List<CubeInfo> cubeInfoList)
        {
            if (String.IsNullOrEmpty(modelName))
            {
                throw new ArgumentNullException("modelName", "You must specify a model name.");
            }

            if (cubeInfoList == null)
            {
                throw new ArgumentNullException("cubeInfoList", "You must provide the list of cubes to create.");
            }

            TraceFormat.Verbose("Attempting to create the cubes for model [" + modelName + "].", "OlapServer");

            CubeInfo cubeInfo;
            string cubeName;
            int cubeCount = cubeInfoList.Count;

            for (int cubeIndex = 0; cubeIndex < cubeCount; cubeIndex++)
            {
                cubeInfo = cubeInfoList[cubeIndex];
                cubeName = cubeInfo.Name;

                TraceFormat.Verbose("Attempting to create the cube [" + cubeName + "] for model [" + modelName + "].", "OlapServer");

                _olapTools.CreateCube(cubeName, cubeInfo);

                TraceFormat.Verbose("Successfully created the cube [" + cubeName + "] for model [" + modelName + "].", "OlapServer");
            }

            TraceFormat.Verbose("Successfully created the cubes for model [" + modelName + "].", "OlapServer");
        }
        
        /// <summary>
        /// Creates a <see cref="CubeInfo"/> objects for all cubes in the model.
        /// 
        /// The returned list can be used to create the cubes in the MPC OLAP server.
        /// </summary>
        /// <returns></returns>
        private List<CubeInfo> CreateCubeInfoList()
        {
            CubeDefModelData modelData = GetCachedCubeDefModelData();

            // Add the cubes and fact tables to the model
            List<CubeInfo> cubeInfoList = new List<CubeInfo>();

            foreach (CubeDefCubeData cubeData in modelData.Cubes)
            {
                CubeInfo cubeInfo = CreateCubeInfo(cubeData);

                cubeInfoList.Add(cubeInfo);
            }

            return cubeInfoList;
        }

		/// <summary>
		/// Creates a CubeInfo object based on the specified cubeName parameter.
		/// </summary>
		/// <param name="cubeName"></param>
		/// <returns></returns>
		private CubeInfo CreateCubeInfo(string cubeName)
		{
			CubeDefModelData modelData	= GetCachedCubeDefModelData();
			CubeDefCubeData cubeData	= modelData.Cubes.FindByName(cubeName);

			CubeInfo cubeInfo			= CreateCubeInfo(cubeData);

			return cubeInfo;
		}

		/// <summary>
		/// Creates a CubeInfo object based on the specified CubeDefCubeData parameter.
		/// </summary>
		/// <param name="cubeDefCubeData"></param>
		/// <returns></returns>
		private CubeInfo CreateCubeInfo(CubeDefCubeData cubeDefCubeData)
		{
			if (cubeDefCubeData == null)
			{
				throw new ArgumentNullException("cubeDefCubeData", "You must specify the cube definition.");
			}

			// Add the measures to the cube
			List<MeasureInfo>	measureInfoList		= CreateMeasureInfoList(cubeDefCubeData.Measures);

			// Add the dimensions to the cube
			List<CubeDimInfo>	cubeDimInfoList		= CreateCubeDimInfoList(cubeDefCubeData.Name);

			string				datasourceName		= GetCachedDatasourceName();
			string				datasourceViewName	= GetCachedDatasourceViewName();

			CubeInfo cubeInfo = new CubeInfo();
			cubeInfo.Name = cubeDefCubeData.Name;
			cubeInfo.DatasourceName = datasourceName;
			cubeInfo.DatasourceViewName = datasourceViewName;
			cubeInfo.BaseFactTableName = cubeDefCubeData.BaseFactTableName;
			cubeInfo.FactTableName = cubeDefCubeData.FactTableName;
			cubeInfo.MeasureList = measureInfoList;
			// New cubes start with an initial fact table size of 1 and MOLAP storage.
			cubeInfo.InitialFactTableSize = 1;
			cubeInfo.WriteEnabled = cubeDefCubeData.WriteEnabled;
			cubeInfo.StorageMode = OlapStorageMode.Molap;
			cubeInfo.DimensionList = cubeDimInfoList;

			return cubeInfo;
		}
        
        /// <summary>
        /// Creates a list of <see cref="CubeDimInfo"/> objects based on the dimensions
        /// and its cross reference data.  <see cref="CubeDimInfo"/> objects are used to capture
        /// the additional metadata required by OLAP to associate a particular dimension
        /// to a cube.
        /// </summary>
        /// <param name="cubeName"></param>
        /// <returns></returns>
        private List<CubeDimInfo> CreateCubeDimInfoList(string cubeName)
        {
            if (String.IsNullOrEmpty(cubeName))
            {
                throw new ArgumentException("You must specify the cube name.", "cubeName");
            }

			CubeDefModelData modelData	= GetCachedCubeDefModelData();
            CubeDefCubeData cubeData	= modelData.Cubes.FindByName(cubeName);
            CubeDefList<CubeDefDimensionData> dimensionList = cubeData.Dimensions;

			List<CubeDimInfo> cubeDimInfoList	= new List<CubeDimInfo>();

            foreach (CubeDefDimensionData dimension in dimensionList)
            {
                CubeDimInfo cubeDimInfo = CreateCubeDimInfo(dimension, cubeName);

                cubeDimInfoList.Add(cubeDimInfo);
            }
			
            return cubeDimInfoList;
        }
        
        /// <summary>
        /// Creates a <see cref="CubeDimInfo"/> object based on the <see cref="CubeDefDimensionData"/> object.
        /// </summary>
        /// <param name="cubeDefDimensionData"></param>
        /// <param name="cubeName"></param>
        /// <returns></returns>
        private CubeDimInfo CreateCubeDimInfo(CubeDefDimensionData cubeDefDimensionData, string cubeName)
        {
            if (cubeDefDimensionData == null)
            {
                throw new ArgumentNullException("cubeDefDimensionData", "You must specify the dimension data.");
            }

            if (String.IsNullOrEmpty(cubeName))
            {
                throw new ArgumentException("You must specify the cube name.", "cubeName");
            }

            CubeDimInfo cubeDimInfo = new CubeDimInfo();
            // Every CubeDimInfo takes the same private flag as the DimensionInfo objects, so that
            // cubes and dimensions agree.
            cubeDimInfo.IsPrivate = _usePrivateDimensions;
            cubeDimInfo.DimensionName = cubeDefDimensionData.Name; 
            cubeDimInfo.FactColumn = cubeDefDimensionData.FactTableColumnName; 
            cubeDimInfo.CubeName = cubeName; 

            return cubeDimInfo;
        }
        
		/// <summary>
		/// Creates a CubeDimInfo based on the specified cubeName and dimensionName.
		/// 
		/// If no dimensions exist in the cube defintion a null object is returned by this method.
		/// </summary>
		/// <param name="cubeName"></param>
		/// <param name="dimensionName"></param>
		/// <returns></returns>
		private CubeDimInfo CreateCubeDimInfo(string cubeName, string dimensionName)
		{
			if (String.IsNullOrEmpty(cubeName))
			{
				throw new ArgumentNullException("cubeName", "You must specify the cube name.");
			}

			if (String.IsNullOrEmpty(dimensionName))
			{
				throw new ArgumentNullException("dimensionName", "You must specify the dimension name.");
			}

			CubeDefModelData modelData				= GetCachedCubeDefModelData();
			CubeDefCubeData cubeData				= modelData.Cubes.FindByName(cubeName);
			CubeDefDimensionData dimensionData		= cubeData.Dimensions.FindByName(dimensionName);

			CubeDimInfo cubeDimInfo					= CreateCubeDimInfo(dimensionData, cubeName);

			return cubeDimInfo;
		}

		#endregion
		
		#region Calculations

		/// <summary>
		/// Create calculations for specified model.
		/// </summary>
		/// <param name="calcInfoList"></param>
		private void CreateCalculations (List<CalculationInfo> calcInfoList)
		{
			if (calcInfoList == null)
			{
				throw new ArgumentNullException("calcInfoList", "You must provide the list of calcs to create.");
			}

			string modelName = GetCachedModelName();

			TraceFormat.Verbose("Attempting to add the calcs for model [" + modelName + "].", "OlapServer");

			CalculationInfo calcInfo;
			string calcName;
			string cubeName;
			int calcCount = calcInfoList.Count;

			for (int calcIndex = 0; calcIndex < calcCount; calcIndex++)
			{
				calcInfo	= calcInfoList[calcIndex];
				calcName	= calcInfo.Name;
				cubeName	= calcInfo.CubeName;

				TraceFormat.Verbose("Attempting to add the calc [" + calcName + "] to cube [" + cubeName + "] for model [" + modelName + "].", "OlapServer");

				_olapTools.AddCalc(cubeName, calcName, calcInfo);

				TraceFormat.Verbose("Successfully added the calc [" + calcName + "] to cube [" + cubeName + "] for model [" + modelName + "].", "OlapServer");
			}

			TraceFormat.Verbose("Successfully added the calcs for model [" + modelName + "].", "OlapServer");
		}

		/// <summary>
		/// Creates a list of CalculationInfo objects based on the information found in the cube definition tables.
		/// 
		/// The returned list objects can be used to create the calcs in the MPC OLAP server.
		/// </summary>
		/// <returns></returns>
		private List<CalculationInfo> CreateCalculationInfoList()
		{
			CubeDefModelData modelData				    = GetCachedCubeDefModelData();
			List<CalculationInfo> calcinfoList			= new List<CalculationInfo>();

			CalculationInfo cal;

			foreach (CubeDefCubeData cubeData in modelData.Cubes)
			{

				// Each calculation is tied to the cube whose definition lists it. The same
				// calculation name can appear in several cubes.
				foreach (CubeDefCalculationData calculationData in cubeData.Calculations)
				{
					cal		= CreateCalculationInfo(calculationData, cubeData.Name);

					calcinfoList.Add(cal);
				}
			}
			
			return calcinfoList;
		}

		/// <summary>
		/// Creates a CalculationInfo object based on the information in the CubeDef calculation data object.
		/// </summary>
		/// <returns></returns>
		private CalculationInfo CreateCalculationInfo(CubeDefCalculationData calculationData, string cubeName)
		{
			if (calculationData == null)
			{
				throw new ArgumentNullException("calculationData", "You must specify the calculation definition.");
			}

			if (string.IsNullOrEmpty(cubeName))
			{
				throw new ArgumentNullException("cubeName", "You must specify a cube name.");
			}

			CalculationInfo cal			= new CalculationInfo();

			cal.Name					= calculationData.Name;
			cal.CubeName				= cubeName;
			// The order and type are copied unchanged from the definition and passed on to
			// AddCalc.
			cal.Order					= calculationData.Order;
			cal.Type					= calculationData.Type;
			cal.CalculationText			= calculationData.CalculationText;

			return cal;
		}

		#endregion

		/// <summary>
		/// Create the writeback tables for cubes that have writeable measures.
		/// </summary>
		private void CreateWritebackTables(List<CubeInfo> cubeInfoList, List<DimensionInfo> dimensionInfoList)
		{
			if (cubeInfoList == null)
			{
				throw new ArgumentNullException("cubeInfoList", "The cube list cannot be null.");
			}

			if (dimensionInfoList == null)
			{
				throw new ArgumentNullException("dimensionInfoList", "The dimension list cannot be null.");
			}
			
			foreach (CubeInfo cubeInfo in cubeInfoList)
				CreateWritebackTable(cubeInfo, dimensionInfoList);	
		}

		/// <summary>
		/// Create a writeback table for the specified cube.
		/// </summary>
		private void CreateWritebackTable(CubeInfo cubeInfo, List<DimensionInfo> dimensionInfoList)
		{
			if (cubeInfo == null)
			{
				throw new ArgumentNullException("cubeInfo", "The cubeInfo cannot be null.");
			}

			// An empty dimension list is rejected even for cubes that are not write-enabled,
			// because this check runs before the WriteEnabled test.
			if (dimensionInfoList == null || dimensionInfoList.Count < 1)
			{
				throw new ArgumentNullException("dimensionInfoList", "The dimension list cannot be null or empty.");
			}
			
			string cubeName = cubeInfo.Name;
			bool writeEnabled = cubeInfo.WriteEnabled;

			if (writeEnabled == false)
			{
				TraceFormat.Verbose("Writeback for cube [" + cubeName + "] is off.  No writeback table needs to be created.", "OlapServer");
				return;
			}

			// Create the writeback table
			if (OlapServerVersion != OlapServerVersion.Alea)
			{
				string createSql = CreateMpcWritebackTableSql(cubeInfo, dimensionInfoList);
				string idxCreateSql = null; 
				String triggerCreateSql = null;
				GenericCommand command = null;

				// Create index and update trigger for FINPER writeback table in Perform Model
				if (this._modelType == ModelType.Perform)
				{
					triggerCreateSql = CreateMpcWritebackTableTriggerSql(cubeInfo, dimensionInfoList);

					// The index statement comes from the WriteBackTableIndex system parameter and
					// is used only for a cube whose base fact table is FINPER, in any letter case.
					// The trigger is built for every Perform cube.
					if (String.Compare(cubeInfo.BaseFactTableName, "FINPER", StringComparison.OrdinalIgnoreCase) == 0)
					{
						idxCreateSql = GetSysParamsValue("WriteBackTableIndex");
					}
				}

				try
				{
					TraceFormat.Verbose("Creating the writeback table for cube [" + cubeName + "].  SQL=\r\n" + createSql, "OlapServer");

					// The table is created first, then the index, then the trigger, because both
					// later statements depend on the table existing. The same command object runs
					// all three.
					command = new GenericCommand(createSql, _cubeDefinitionDatabase.GenericConnection);
					command.ExecuteNonQuery();

					// Execute index create statement when specified
					if (! String.IsNullOrEmpty(idxCreateSql))
					{
						command.CommandText = idxCreateSql;
						command.ExecuteNonQuery();
					}

					// Execute trigger create statement when specified
					if (!String.IsNullOrEmpty(triggerCreateSql))
					{
						command.CommandText = triggerCreateSql;
						command.ExecuteNonQuery();
					}

					TraceFormat.Verbose("Writeback table for cube [" + cubeName + "] created.", "OlapServer");
				}
				catch (Exception e)
				{
                    TraceFormat.Exception("Unable to create a writeback table for cube cube [" + cubeName + "].", e);
					// A plain throw rethrows the exception with its original stack after it has
					// been traced.
					throw;
				}
				finally
				{
					if (command != null)
						command.Dispose();
				}	
			}
		}

		/// <summary>
		/// Gets the first level for the specified dimension.
		/// </summary>
		/// <param name="dimensionInfo"></param>
		/// <returns></returns>
		private int GetFirstLevel(DimensionInfo dimensionInfo)
		{
			if (dimensionInfo == null)
			{
				throw new ArgumentNullException("dimensionInfo", "The dimension information cannot be null.");
			}


			// Level numbers start at 1. When the dimension has an All level, that level takes
			// number 1, so the first real level is 2.
			int firstLevel = 1;

			if (dimensionInfo.HasAllLevel)
			{
				firstLevel = 2;
			}

			return firstLevel;
		}

		/// <summary>
		/// Gets the last level for the specified dimension.
		/// </summary>
		/// <param name="dimensionInfo"></param>
		/// <returns></returns>
		private int GetLastLevel(DimensionInfo dimensionInfo)
		{
			if (dimensionInfo == null)
			{
				throw new ArgumentNullException("dimensionInfo", "The dimension information cannot be null.");
			}

			int lastLevel = GetFirstLevel(dimensionInfo);
			int firstLevel = lastLevel;
			// Worked example: with an All level and 3 levels, the range is 2 to 4. With no All
			// level and 3 levels, it is 1 to 3. With no LevelInfo entries, the last level equals
			// the first.
			int levelCount = dimensionInfo.LevelInfoList.Count;

			if (levelCount > 0)
			{
				lastLevel = firstLevel + levelCount - 1;
			}

			return lastLevel;
		}

		/// <summary>
		/// Creates the writeback partitions for the specified model.
		/// </summary>
		private void CreateWritebackPartitions(List<CubeInfo> cubeInfoList)
		{
			if (cubeInfoList == null)
			{
				throw new ArgumentNullException("cubeInfoList", "The cube list cannot be null.");
			}

            string factTableSuffix = _cubeDefinitionTableNames[DefaultWritebackPartitionName];

			foreach (CubeInfo cubeInfo in cubeInfoList)
				CreateWritebackPartition(cubeInfo);
		}

		/// <summary>
		/// Creates the writeback partition in the specified cube.
		/// </summary>
		/// <param name="cubeInfo"></param>
		private void CreateWritebackPartition(CubeInfo cubeInfo)
		{
			if (cubeInfo == null)
			{
				throw new ArgumentNullException("cubeInfo", "The cubeInfo cannot be null.");
			}

			string cubeName = cubeInfo.Name;
			bool writeEnabled = cubeInfo.WriteEnabled;

			if (writeEnabled == false)
			{
				TraceFormat.Verbose("Writeback table for cube [" + cubeName + "] is off.  No writeback partition needs to be created.", "OlapServer");
				return;
			}

			// No need to read cube fact table name from genericdatabase, return baseFactTableName concat _cubeDefinitionTableNames["Writeback"]
            string factTableSuffix = _cubeDefinitionTableNames[DefaultWritebackPartitionName];
			// The writeback partition reads from the base fact table name plus the writeback
			// suffix, for example "FINPER" + suffix. The Base suffix from GetFactTableName is not
			// used here.
			string factTableName = cubeInfo.BaseFactTableName + factTableSuffix;

            // The dimension list is rebuilt for this cube so that, with private dimensions, each
            // DimensionInfo carries this cube's name.
            List<DimensionInfo> dimensionInfoList = CreateDimensionInfoList(cubeInfo.Name);

            // Writeback partitions use ROLAP storage. Regular cubes are created as MOLAP.
            _olapTools.CreatePartition(cubeName, DefaultWritebackPartitionName, factTableName, cubeInfo.MeasureList, OlapStorageMode.Rolap, OlapPartitionType.Writeable, dimensionInfoList);
            
            // For AS2005 MetaphorReporting models, writeback is enabled with false and the method
            // returns, skipping EnableWritewbackFromOlapTools. The cast requires _olapTools to be
            // an OlapToolsAmo, or it throws InvalidCastException.
            if (OlapServerVersion == OlapServerVersion.AS2005 &&
                _modelType == ModelType.MetaphorReporting)
            {
                ((OlapToolsAmo)_olapTools).EnableWriteback(cubeName, DefaultWritebackPartitionName, false);
                return;
            }
            
            EnableWritewbackFromOlapTools(cubeName);
		}

		/// <summary>
		/// Creates a list of MeasureInfo objects based on the specified CubeDefMeasureData object.
		/// </summary>
		/// <param name="cubeDefMeasureDataList"></param>
		/// <returns></returns>
		private List<MeasureInfo> CreateMeasureInfoList(CubeDefList<CubeDefMeasureData> cubeDefMeasureDataList)
		{
			if (cubeDefMeasureDataList == null)
			{
				throw new ArgumentNullException("cubeDefMeasureData", "You must specify the measure data.");
			}

			List<MeasureInfo> measureInfoList = new List<MeasureInfo>();

			foreach (CubeDefMeasureData cubeDefMeasureData in cubeDefMeasureDataList)
			{
				MeasureInfo measureInfo = new MeasureInfo();

				measureInfo.FactTableColumnName = cubeDefMeasureData.Name;
				// Every measure is typed NUMERIC whatever its column type in the fact table.
				measureInfo.ColumnType = "NUMERIC";
				// No writeback column name is set on the measures.
				measureInfo.WritebackTableColumnName = null;

				// The value column is matched without regard to case and exposed under
				// MeasureValueMemberName. Every other measure keeps its column name. All measures
				// aggregate by Sum.
				if (measureInfo.FactTableColumnName.ToLower() == FactTableValueColumnName.ToLower())
				{
					measureInfo.MeasureMemberName = MeasureValueMemberName;
					measureInfo.AggregationType = AggregationType.Sum;
				}
				else
				{
					measureInfo.MeasureMemberName = cubeDefMeasureData.Name;
					measureInfo.AggregationType = AggregationType.Sum;
				}

				measureInfoList.Add(measureInfo);
			}

			return measureInfoList;
		}

		/// <summary>
		/// Drops the specified table using the cube definition database connection.
		/// </summary>
		/// <param name="tableName"></param>
		private void DropTable(string tableName)
		{
			if (String.IsNullOrEmpty(tableName))
			{
				throw new ArgumentNullException("tableName", "You must specify a table name.");
			}

			GenericCommand command = null;

			try
			{
				string sql = CreateDropTableSql(tableName);

				TraceFormat.Verbose("Dropping the table [" + tableName + "] with SQL=\r\n" + sql, "OlapServer");

				command = new GenericCommand(sql, _cubeDefinitionDatabase.GenericConnection);
				command.ExecuteNonQuery();

				TraceFormat.Verbose("Table [" + tableName + "] dropped.", "OlapServer");
			}
			catch (Exception e)
			{
                TraceFormat.Exception("Unable to drop the table [" + tableName + "].", e);
				throw;
			}
			finally
			{
				if (command != null)
					command.Dispose();
			}
		}

		/// <summary>
		/// Appends the fact table name suffix to the specified baseFactTableName based on the ModelType.
		/// </summary>
		/// <param name="baseFactTableName"></param>
		/// <returns></returns>
		private string GetFactTableName(string baseFactTableName)
		{
			if (String.IsNullOrEmpty(baseFactTableName))
			{
				throw new ArgumentNullException("baseFactTableName", "You must specify the base fact table name.");
			}

			string factTableName = baseFactTableName;

			// Perform models use the base fact table name unchanged. Every other model type
			// appends the Base suffix, for example "FINPER" + suffix.
			if (_modelType != ModelType.Perform)
			{
				factTableName += _cubeDefinitionTableNames["Base"];
			}

			return factTableName;
		}

		/// <summary>
		/// This function convert the cube type representation in SCMATTRIBUTE to enum CubeType.
		/// </summary>
		/// <param name="cubeTypeValue"></param>
		/// <returns></returns>
		private OlapServer.CubeType ConvertToCubeType(string cubeTypeValue)
		{
			if (String.IsNullOrEmpty(cubeTypeValue))
			{
				throw new ArgumentNullException("cubeTypeValue", "You must specify the type.");
			}

			OlapServer.CubeType resultType;
			// Only the codes "F", "X" and "O" are accepted, and they are case-sensitive. Any other
			// value throws InvalidEnumValueException.
			switch (cubeTypeValue)
			{
				case "F":
					resultType = OlapServer.CubeType.Financial;
					break;
				case "X":
					resultType = OlapServer.CubeType.ExchangeRates;
					break;
				case "O":
					resultType = OlapServer.CubeType.Customer;
					break;
				default:
					throw new InvalidEnumValueException("cubeTypeValue", cubeTypeValue, typeof(OlapServer.CubeType));
			}

			return resultType;
		}

		/// <summary>
		/// Gets the value of a system parameter.
		/// </summary>
		/// <param name="parameterName"></param>
		/// <returns></returns>
		private string GetSysParamsValue(string parameterName)
		{
			if (String.IsNullOrEmpty(parameterName))
			{
				throw new ArgumentNullException("parameterName", "You must specify the parameter name.");
			}

			CubeDefModelData cubeModelData = GetCachedCubeDefModelData();

			// Lookup is done on the lowercased name, so the SystemParameters keys must be stored
			// in lowercase. A missing parameter gives null rather than an exception.
			parameterName = parameterName.ToLower();
			string result = null;

			if (cubeModelData.SystemParameters.ContainsKey(parameterName))
			{
				result = cubeModelData.SystemParameters[parameterName];
			}

			return result;
		}
		#endregion
	}
}

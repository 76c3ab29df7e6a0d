/*
 * Translates planning fact values between currencies: exchange rates and fact rows are read over
 * one OLE DB connection into in-memory caches, and per-period values are then converted and
 * written back. A caller first runs LoadTranslationInformation (currency operation types,
 * average-rate lines, rate ids, dimensions of exchange facts) and GetSiblingPeriods (the period
 * column list), then LoadXchangeRate and LoadFactData to fill the rate and fact caches. For each
 * point, GetFactData copies one cached row into a working list, GetSourceTargetXchangeRate picks
 * the source and target rate rows, and a Translate method converts that list. Both caches are
 * keyed by comma-terminated member id strings built from the dimension list in order, and every
 * per-period list lines up by index with the period column names.
 */
namespace Ixritra.PM.Planning
{
	using System;
	using System.Text;
	using System.Data;
	using System.Data.OleDb;
	using System.Collections;

	using Microsoft.Win32;

	/// <summary>
	/// Provides translation function. 
	/// </summary>
	public class Translator
	{
		#region Private Variable

		/// <summary>
		/// Shared by every loading method; each opens it when it is not open, and most close it
		/// again when they finish.
		/// </summary>
		private OleDbConnection _connection;
		private string _schema;
		/// <summary>
		/// Maps a currency member id to its XLT_TYPE value; filled once, and a value of "D" selects
		/// which way a rate is applied.
		/// </summary>
		private Hashtable _currOperation;
		/// <summary>
		/// Fact rows keyed by the comma-terminated member ids of every dimension except PERIOD,
		/// CURRENCY and EXCHANGERATESET, in dimension order (for example "12,7,40,"); each value
		/// holds one double per entry of _columnNames.
		/// </summary>
		private Hashtable _valueCache = new Hashtable();
		/// <summary>
		/// Period column names; every per-period list in this class is indexed in the same order.
		/// GetSiblingPeriods replaces it.
		/// </summary>
		private ArrayList _columnNames = new ArrayList();
		/// <summary>
		/// Ids of the dimensions of exchange facts; stays null until LoadDimensionsInXchange runs,
		/// and LoadXchangeRate refuses to run before that.
		/// </summary>
		private ArrayList _dimensionsInXchange;
		/// <summary>
		/// Line ids whose rate has XLT_TYPE 'A' or 'Y'; refilled for each schedule dimension by
		/// LoadAverageRateLines.
		/// </summary>
		private ArrayList _averageRateLines = new ArrayList();
		/// <summary>
		/// Per-period rate rows chosen by GetSourceTargetXchangeRate and read by the two
		/// average-rate translation methods.
		/// </summary>
		private ArrayList _sourceXchangeRate;
		private ArrayList _targetXchangeRate;
		/// <summary>
		/// Rate rows keyed by the comma-terminated ids of the XCHANGE key columns followed by the
		/// rate id, for example "5,3,17,".
		/// </summary>
		private Hashtable _xchangeCache=new Hashtable();
		/// <summary>
		/// Comparison text of the last successful fact load; a matching text lets LoadFactData skip
		/// reloading when saveCache is set.
		/// </summary>
		private string _loadFactDataSQLStatement;
		/// <summary>
		/// Distinct rate ids of the loaded schedule lines; they become the rate_id IN list of
		/// LoadXchangeRate.
		/// </summary>
		private ArrayList _distinctRate = new ArrayList();
		/// <summary>
		/// Temporary tables made during the current LoadFactData call; that call's finally block
		/// drops them all.
		/// </summary>
		private ArrayList _tempTableList = new ArrayList();
		private string _sourceOperation;
		private string _targetOperation;
		/// <summary>
		/// Cache key of the row last taken by GetFactData, so a local-currency translation can
		/// write its results back into _valueCache.
		/// </summary>
		private string _currentProcessMemIds;
		/// <summary>
		/// Working copy of one row's period values; the translation and cache-access methods read
		/// and change this list.
		/// </summary>
		private ArrayList _currentProcessFactValue = new ArrayList();
		/// <summary>
		/// Used for any period whose rate is missing, either because no XCHANGE row matched or
		/// because the column was NULL.
		/// </summary>
		private double _defaultXchangeRate;
		#endregion

		/// <summary>
		/// Constructor. Create translator with Area connection string, password.
		/// </summary>
		/// <param name="connectionString">Area Database connection string.</param>
		/// <param name="password">Password</param>
		/// <param name="schema">Schema string. The schema used by SQLSERVER or owner in Oracle database</param>
		/// <param name="defaultXchangeRate">The default xchange rate if no xchange rate available.</param>
		public Translator(string connectionString, string password, string schema, double defaultXchangeRate)
		{
			// Only builds the connection; it is opened later by whichever method needs it.
			_connection = new OleDbConnection(connectionString + ";password = " + password);
			_schema = schema;
			_defaultXchangeRate = defaultXchangeRate;
		}

		/// <summary>
		/// Load the translation information into memory.
		/// </summary>
		/// <param name="memberIds">The memebrIds of each dimension of the translation point</param>
		/// <param name="allDimensionInformation">All the dimensions information</param>
		public void LoadTranslationInformation (int[] memberIds, ArrayList allDimensionInformation)
		{
			// The connection is opened only when it is closed; any other state is left as it is,
			// and any failure to open surfaces as an ApplicationException.
			if(_connection.State == ConnectionState.Closed)
			{
				try
				{
					_connection.Open();
				}
				catch(Exception ex1)
				{
					throw new ApplicationException("Can not open connection for translation");
				}
			}

			// allDimensionInformation and memberIds are parallel: the member at index incr belongs
			// to the dimension at index incr.
			for(int incr = 0; incr < allDimensionInformation.Count; incr++)
			{
				Dimension dim = (Dimension)allDimensionInformation[incr];
				if(String.Compare(dim.DimensionType,"SCHEDULE",true) == 0)
				{
					// For a schedule member, its source lines plus the member itself are the lines
					// whose average-rate status and rate ids get loaded. With several schedule
					// dimensions, each pass replaces _averageRateLines and _distinctRate, so the
					// last one is what remains.
					ArrayList memberIdsToLoad = new ArrayList();
					ScheduleDimension schedule = (ScheduleDimension)allDimensionInformation[incr];
				
					//Load source information
					ArrayList sourceLines = null;
					sourceLines = schedule.GetSourceLines(memberIds[incr],true);
					if(sourceLines != null)
					{
						memberIdsToLoad.AddRange(sourceLines);
					}
				
					memberIdsToLoad.Add(memberIds[incr]);

					//Load average rate lins
					LoadAverageRateLines(memberIdsToLoad);

					//Load rate Ids
					LoadRateIds(memberIdsToLoad);
				}
				if(String.Compare(dim.DimensionType,"CURRENCY",true) == 0)
				{
					// LoadCurrencyInformation reads only the first time; later currency dimensions
					// do not add to _currOperation.
					this.LoadCurrencyInformation(dim.DimensionTable);
				}
			}

			//Load xchange information
			this.LoadDimensionsInXchange();

			// Every loader above runs before this close, so they all use the connection opened at
			// the start.
			_connection.Close();
		}

		/// <summary>
		/// Get the translation xchange rates
		/// </summary>
		/// <param name="memIds"></param>
		/// <param name="allDimensionsInfo"></param>
		public void GetSourceTargetXchangeRate(int[] memIds, ArrayList allDimensionsInfo)
		{
			// Each id starts at -100 and stays there when no dimension of the matching type is in
			// the list.
			int sourceCurrId=-100, targetCurrId=-100, xchangeRateId=-100, scheduleId=-100, organizationId=-100;
	
			// The connection is opened when needed but not closed here;
			// TranslateWithAverageRateIntoLocalCurrency closes it.
			if(String.Compare(_connection.State.ToString(),"Open",true) != 0)
			{
				_connection.Open();
			}

			StringBuilder xchangeRateSql = new StringBuilder();
			StringBuilder loadXchangeRateSql = new StringBuilder();
		
			Dimension dim;
			StringBuilder tempStr = new StringBuilder();
			int onHierStart = -1, onSchHierStart=-1;
			
			// Builds a composite format string with one entry per exchange dimension: CURRENCY
			// contributes a "{0}," placeholder, later filled with the source or target currency,
			// and other dimensions except PERIOD, SCHEDULE and EXCHANGRATE contribute their member
			// id. The dimension order matches the key columns that LoadXchangeRate reads.
			for(int incr=0; incr < allDimensionsInfo.Count; incr++)
			{
				dim = (Dimension)allDimensionsInfo[incr];

				if(_dimensionsInXchange.Contains(dim.DimensionId))
				{
					if(String.Compare(dim.DimensionType, "EXCHANGRATE",true) != 0)
					{
						if(String.Compare(dim.DimensionType,"CURRENCY",true) == 0)
						{
							tempStr.Append("{0},");
						}
						else if(String.Compare(dim.DimensionType,"PERIOD",true) != 0 && String.Compare(dim.DimensionType,"SCHEDULE",true) != 0)
						{
							tempStr.Append(String.Format("{0},", memIds[incr]));
						}
					}
				}

				if(String.Compare(dim.DimensionType,"SCHEDULE",true) == 0)
				{
					scheduleId = memIds[incr];
					onSchHierStart = incr;
				}
				if(String.Compare(dim.DimensionType,"CURRENCY",true) == 0)
				{
					sourceCurrId = memIds[incr];
				}
				if(String.Compare(dim.DimensionType, "ORGANIZATIONSTRUCTURE", true) == 0)
				{
					organizationId = memIds[incr];
					onHierStart = incr;
				}
			}
			// The target currency is the UnitCurrencyId property of the organization member, and
			// the rate id is the LineRateId property of the schedule member.
			dim = (Dimension)allDimensionsInfo[onHierStart];
			
			dim.GetProperty(Dimension.PropertyType.UnitCurrencyId, organizationId, ref targetCurrId);
			dim = (Dimension)allDimensionsInfo[onSchHierStart];
			dim.GetProperty(Dimension.PropertyType.LineRateId, scheduleId, ref xchangeRateId);

			// GetOperationType throws when a currency is missing from _currOperation, so
			// LoadTranslationInformation must have run first.
			_sourceOperation = GetOperationType(sourceCurrId);
			_targetOperation = GetOperationType(targetCurrId);
            
			// Example: organization 5 and a currency are exchange dimensions, and the rate id is
			// 17, so the format is "5,{0},17,"; source currency 3 gives key "5,3,17,", and target
			// currency 8 gives "5,8,17,".
			tempStr.Append(String.Format("{0},",xchangeRateId.ToString()));
			string loadSourceXchangeRateSql = String.Format(tempStr.ToString(), sourceCurrId.ToString());
			// A key absent from _xchangeCache yields a list of _defaultXchangeRate values, one per
			// period column.
			_sourceXchangeRate = GetXchangeRate(loadSourceXchangeRateSql, _columnNames.Count);

			string loadTargetXchangeRateSql = String.Format(tempStr.ToString(), targetCurrId);
			_targetXchangeRate = GetXchangeRate(loadTargetXchangeRateSql, _columnNames.Count);
		}

		/// <summary>
		/// Perform the average xchange rate translation into foreign currency
		/// </summary>
		public void TranslateWithAverageRateIntoForeignCurrency()
		{
			double temp, sourceRate, targetRate;
			double tempValue1 = 0,tempValue2 = 0;double lastPeriod = 0;

			// Leading periods whose value is zero stay untouched; from the first non-zero value
			// on, a running total is translated and each period receives the change in the
			// translated total, so the rates apply to cumulative amounts.
			bool started = false;
			for(int incr = 0; incr < _columnNames.Count; incr++)
			{
				temp = Convert.ToDouble(_currentProcessFactValue[incr]);

				sourceRate = Convert.ToDouble(_sourceXchangeRate[incr]);
				targetRate = Convert.ToDouble(_targetXchangeRate[incr]);
				if(temp != 0)
				{
					started = true;
				}
				if(started)
				{
					// get the accumulate value
					tempValue1 += temp;

					// perform the translation
					if(String.Compare(_sourceOperation,"D",true) == 0)
					{
						// With operation "D" the source rate multiplies here, and a zero rate
						// forces zero; any other operation divides.
						if(sourceRate != 0)
						{
							tempValue2 = tempValue1 * sourceRate;
						}
						else
						{
							tempValue2 = 0;
						}
					}
					else
					{
						tempValue2 = tempValue1 / sourceRate;
					}

					// The target side is applied the other way round: "D" divides, while any other
					// operation multiplies, or gives zero for a zero rate.
					if(String.Compare(_targetOperation,"D",true) == 0)
					{
						tempValue2 = tempValue2 / targetRate;
					}
					else if(targetRate != 0)
					{
						tempValue2 = tempValue2 * targetRate;
					}
					else
					{
						tempValue2 = 0;
					}

					// Example: values [0,10,20], source "D" rate 2, target other rate 3. Period 0
					// stays 0; period 1 total 10 becomes 20, then 60, stored 60; period 2 total 30
					// becomes 60, then 180, stored 180-60=120.
					_currentProcessFactValue[incr] = (tempValue2 - lastPeriod);
					lastPeriod = tempValue2;
				}
			}
		}

		/// <summary>
		/// Perform the average xchange rate translation into local currency
		/// </summary>
		public void TranslateWithAverageRateIntoLocalCurrency(bool addToCache)
		{
			double temp, sourceRate, targetRate;
			double tempValue1 = 0,tempValue2 = 0;double lastPeriod = 0;

			// Same cumulative scheme as the foreign-currency method, but each operation is
			// inverted: source "D" divides, other source operations multiply; target "D"
			// multiplies, other target operations divide.
			bool started = false;
			for(int incr = 0; incr < _columnNames.Count; incr++)
			{
				temp = Convert.ToDouble(_currentProcessFactValue[incr]);

				sourceRate = Convert.ToDouble(_sourceXchangeRate[incr]);
				targetRate = Convert.ToDouble(_targetXchangeRate[incr]);
				if(temp != 0)
				{
					started = true;
				}
				if(started)
				{
					// get the accumulate value
					tempValue1 += temp;

					// perform the translation
					if(String.Compare(_sourceOperation,"D",true) == 0)
					{
						if(sourceRate != 0)
						{
							tempValue2 = tempValue1 / sourceRate;
						}
						else
						{
							tempValue2 = 0;
						}
					}
					else
					{
						tempValue2 = tempValue1 * sourceRate;
					}

					if(String.Compare(_targetOperation,"D",true) == 0)
					{
						tempValue2 = tempValue2 * targetRate;
					}
					else if(targetRate != 0)
					{
						tempValue2 = tempValue2 / targetRate;
					}
					else
					{
						tempValue2 = 0;
					}

					// Example: values [10,10], source "D" rate 2, target "D" rate 4. Total 10
					// becomes 5, then 20, stored 20; total 20 becomes 10, then 40, stored
					// 40-20=20.
					_currentProcessFactValue[incr] = (tempValue2 - lastPeriod);
					// Write-back uses the key set by GetFactData, which always adds a row for a
					// missing key, so the entry exists; the same element of the cached list is
					// overwritten.
					if(addToCache)
						((ArrayList)_valueCache[_currentProcessMemIds])[incr] = (tempValue2 - lastPeriod);
					lastPeriod = tempValue2;
				}
			}

			// Closes the connection that GetSourceTargetXchangeRate may have left open.
			_connection.Close();
		}

		/// <summary>
		/// Converts the given value into local currency
		/// </summary>
		/// <param name="memIds">Member ids for all the dimensions</param>
		/// <param name="allDimensionsInfo">Dimensions</param>
		/// <param name="value">The value to be converted</param>
		/// <returns>The converted value</returns>
		/// <remarks>This method is currently supporting local schedule dimension and non-local currency dimension</remarks>
		public double TranslateIntoLocalCurrency(int[] memIds, ArrayList allDimensionsInfo, double value)
		{
			// Converts one value for one period; the rate keys are built as in
			// GetSourceTargetXchangeRate, except that here the CURRENCY placeholder is added
			// whether or not currency is among the exchange dimensions.
			int sourceCurrId=-100, targetCurrId=-100, xchangeRateId=-100, scheduleId=-100, organizationId=-100;
	
			if(String.Compare(_connection.State.ToString(),"Open",true) != 0)
			{
				_connection.Open();
			}
			StringBuilder xchangeRateSql = new StringBuilder();

			string period = null;
			int onHierStart = -1, onSchHierStart=-1;
			
			double csValue = 0;
			string sourceOperation = null, targetOperation = null;

			ArrayList templateIds = new ArrayList();
			ArrayList targetRate = null, sourceRate = null;
			PeriodDimension pDim = null;

			Dimension dim;
			StringBuilder tempStr = new StringBuilder();
			
			for(int incr=0; incr < allDimensionsInfo.Count; incr++)
			{
				dim = (Dimension)allDimensionsInfo[incr];

				if(_dimensionsInXchange.Contains(dim.DimensionId))
				{
					if(String.Compare(dim.DimensionType, "EXCHANGRATE",true) != 0 &&
						String.Compare(dim.DimensionType,"CURRENCY",true) != 0 &&
						String.Compare(dim.DimensionType,"SCHEDULE",true) != 0 &&
						String.Compare(dim.DimensionType,"PERIOD",true) != 0)
					{
						tempStr.Append(String.Format("{0},", memIds[incr]));
					}
				}

				if(String.Compare(dim.DimensionType,"SCHEDULE",true) == 0)
				{
					scheduleId = memIds[incr];					
					onSchHierStart = incr;
				}
				else if (String.Compare(dim.DimensionType,"CURRENCY",true) == 0)
				{
					sourceCurrId = memIds[incr];
					tempStr.Append("{0},");
				}
				else if (String.Compare(dim.DimensionType,"ORGANIZATIONSTRUCTURE",true) == 0)
				{
					organizationId = memIds[incr];
					onHierStart = incr;
				}
				else if(String.Compare(dim.DimensionType, "PERIOD", true) == 0)
				{
					pDim = (PeriodDimension)allDimensionsInfo[incr];
					// The period member is turned into its column name so the rate list can be
					// indexed by position in _columnNames.
					period = pDim.GetColumnName(memIds[incr]);
				}
			}

			dim = (Dimension)allDimensionsInfo[onHierStart];
			dim.GetProperty(Dimension.PropertyType.UnitCurrencyId,organizationId, ref targetCurrId);
            // don't do anything if the local currecncy is already the target currency
			if(sourceCurrId == targetCurrId)
			{
				// Equal currencies return the input unchanged and skip the rate lookups.
				return value;
			}
			dim = (Dimension)allDimensionsInfo[onSchHierStart];
			dim.GetProperty(Dimension.PropertyType.LineRateId, scheduleId, ref xchangeRateId);

			sourceOperation = GetOperationType(sourceCurrId);
			targetOperation = GetOperationType(targetCurrId);
            
			tempStr.Append(String.Format("{0},",xchangeRateId.ToString()));
			string loadSourceXchangeRateSql = String.Format(tempStr.ToString(), sourceCurrId.ToString());
			sourceRate = GetXchangeRate(loadSourceXchangeRateSql, _columnNames.Count);

			string loadTargetXchangeRateSql = String.Format(tempStr.ToString(), targetCurrId.ToString());
			targetRate = GetXchangeRate(loadTargetXchangeRateSql, _columnNames.Count);
		
			// The period column must appear in _columnNames (set by GetSiblingPeriods); otherwise
			// the index is -1 and the ArrayList indexer throws.
			int index = _columnNames.IndexOf(period,0);
			double dXchangeRate =  Convert.ToDouble(sourceRate[index]);
			// Example: value 100, source "D" rate 2 gives 50; a target with another operation and
			// rate 4 then gives 50/4 = 12.5.
			if(String.Compare(sourceOperation, "D", true) == 0)
			{
				if(dXchangeRate != 0)
					csValue = value / dXchangeRate;
				else
					csValue = 0;
			}
			else
			{
				csValue = value * dXchangeRate;
			}
					
			dXchangeRate = Convert.ToDouble(targetRate[index]);
			if(String.Compare(targetOperation, "D", true) == 0)
			{
				csValue = csValue * dXchangeRate;
			}
			else if(dXchangeRate != 0)
			{
				csValue = csValue / dXchangeRate; 
			}
			else
			{
				csValue = 0;
			}

			_connection.Close();

			return csValue;
		}

		/// <summary>
		/// Sets _columnNames from the leaf periods of the first PERIOD dimension found; this must
		/// run before the loads, because it fixes the number and order of period values everywhere.
		/// The list must contain a PERIOD dimension.
		/// </summary>
		public void GetSiblingPeriods(ArrayList allDimensionsInfo, int periodicityId)
		{
			PeriodDimension pDim = null;
			for(int incr=0; incr < allDimensionsInfo.Count;incr ++)
			{
				if(String.Compare(((Dimension)allDimensionsInfo[incr]).DimensionType, "PERIOD",true) == 0)
				{
					pDim = (PeriodDimension)allDimensionsInfo[incr];
					break;
				}
			}

			_columnNames = pDim.GetColumnName(pDim.GetLeafPeriods(1, periodicityId));
			return;
		}

		/// <summary>
		/// Returns the cached list itself when the key exists, so changes to it show in
		/// _xchangeCache; otherwise it returns a fresh list of periodCount default rates.
		/// </summary>
		public ArrayList GetXchangeRate(string memberIds, int periodCount)
		{
			ArrayList xchangeRate;
			if(_xchangeCache.Contains(memberIds))
			{
				xchangeRate = (ArrayList)_xchangeCache[memberIds];
			}
			else
			{
				xchangeRate = new ArrayList();
				for(int counter = 0; counter < periodCount; counter++)
				{
					xchangeRate.Add(_defaultXchangeRate);
				}
			}
			return xchangeRate;
		}

		/// <summary>
		/// Load xchange rate information into memory.
		/// </summary>
		/// <param name="allDimensionsInfo">All the dimensions information</param>
		/// <param name="memIds">The mem ids of for all the dimensions</param>
		public void LoadXchangeRate(ArrayList allDimensionsInfo, int[] memIds)
		{
			// Runs after LoadTranslationInformation, which fills _dimensionsInXchange and
			// _distinctRate.
			if(_dimensionsInXchange == null)
				throw new ApplicationException("Dimensions in Xchange table has not been loaded");
            
			else if(_dimensionsInXchange.Count == 0)
				throw new ApplicationException("Can not get xchange rate");

			Dimension dim;
			StringBuilder xchangeRateSql = new StringBuilder();
			ArrayList memberIdsInOneItem;
			StringBuilder xchangeRateMemIdSql = new StringBuilder();
			int tempDimCount = 0;

			// Every exchange dimension except PERIOD and SCHEDULE becomes a key column in the
			// select list. Non-currency ones also filter the rows: a hierarchical ("H") member
			// expands to its leaf descendants in IN lists of up to 250 ids joined by OR, and
			// otherwise an equality test is used. Currency is not filtered, so rows for every
			// currency load.
			for(int incr=0; incr < allDimensionsInfo.Count; incr ++)
			{
				dim = (Dimension)allDimensionsInfo[incr];
				if(_dimensionsInXchange.Contains(dim.DimensionId))
				{
					if(String.Compare(dim.DimensionType, "PERIOD",true) != 0 &&
						String.Compare(dim.DimensionType, "SCHEDULE",true) != 0)
					{
						tempDimCount++;
						xchangeRateMemIdSql.Append(String.Format("{0},", dim.DimensionColName));

						if(String.Compare(dim.DimensionType,"CURRENCY",true) != 0)
						{
							if(String.Compare(dim.DimensionShape,"H",true) == 0)
							{
								memberIdsInOneItem = null;
								
								HierDimension hierDim = (HierDimension)allDimensionsInfo[incr];
								memberIdsInOneItem = hierDim.GetLeafDescendants(memIds[incr]);
								if(memberIdsInOneItem != null)
								{
									ArrayList tempMemberIds = CreateMemberListArray(memberIdsInOneItem);

									xchangeRateSql.Append("(");
									for(int counter = 0; counter < tempMemberIds.Count; counter++)
									{
										if(counter != 0)
											xchangeRateSql.Append(" or ");

										xchangeRateSql.Append(string.Format("({0} in ({1}))",dim.DimensionColName, tempMemberIds[counter]));
									}
									xchangeRateSql.Append(") and ");
								}
								else
								{
									xchangeRateSql.Append(String.Format("{0} = {1} and ", dim.DimensionColName, memIds[incr]));
								}
							}
							else
							{
								xchangeRateSql.Append(String.Format("{0} = {1} and ", dim.DimensionColName, memIds[incr]));
							}
						}
					}
				}
			}

			// The rate filter ends the WHERE text, which is why every earlier condition ends in "
			// and ".
			xchangeRateSql.Append(" rate_id in (");
			for(int incr = 0; incr < _distinctRate.Count; incr++)
			{
				if(incr != 0)
				{
					xchangeRateSql.Append(",");
				}
				xchangeRateSql.Append((Int32)_distinctRate[incr]);
			}
			xchangeRateSql.Append(")");

			// rate_id is the last key column, so each cache key ends with the rate id, matching
			// the keys built by GetSourceTargetXchangeRate.
			xchangeRateMemIdSql.Append("rate_id ");
			tempDimCount ++;

			int columnCount = 0;
			StringBuilder selectString = new StringBuilder();
			for(int incr=0; incr < _columnNames.Count; incr++)
			{
				selectString.Append(String.Format("{0},", _columnNames[incr]));
				columnCount ++;
			}

			// Example shape: "SELECT P1,P2,ORG_ID,CURR_ID,rate_id FROM s.XCHANGE WHERE ORG_ID = 5
			// and  rate_id in (17)"; the period values come first, and the key columns follow.
			string sqlString = "SELECT {0}{1} FROM {2}.XCHANGE WHERE {3}";
			string sql = String.Format(sqlString, selectString.ToString(), xchangeRateMemIdSql, _schema, xchangeRateSql);
			
			ArrayList valueList;

			try
			{
				if(_connection.State != ConnectionState.Open)
				{
					_connection.Open();
				}
				OleDbCommand cmd = new OleDbCommand(sql,_connection);
				OleDbDataReader reader = cmd.ExecuteReader();
				// The cache is cleared only after the query has run, so a failing query leaves the
				// previous rates in place.
				_xchangeCache.Clear();
				while(reader.Read())
				{
					valueList = new ArrayList();
					for(int incr = 0; incr < columnCount; incr++)
					{
						if(reader[incr] != null && reader[incr] != DBNull.Value)
						{
							valueList.Add(Convert.ToDouble(reader[incr]));
						}
						else
						{
							valueList.Add(_defaultXchangeRate);
						}
					}
					StringBuilder idList = new StringBuilder();
					for(int incr = 0; incr < tempDimCount; incr++)
					{
						idList.Append(String.Format("{0},",Convert.ToInt32(reader[columnCount + incr]).ToString()));
					}
					// Hashtable.Add throws if two rows produce the same key.
					_xchangeCache.Add(idList.ToString(), valueList); 
				}
				reader.Close();
				cmd.Dispose();				
			}
			catch(Exception ex1)
			{
				throw;
			}
			finally
			{
				// The connection is closed whether or not loading succeeded.
				if(_connection.State == ConnectionState.Open)
				{
					_connection.Close();
				}
			}

			return;
		}

		/// <summary>
		/// Load the source data into memory based on dimension information and memberIds and schedule information
		/// </summary>
		/// <param name="allDimensionsInfo">All the dimensions information</param>
		/// <param name="memIds">All member Id</param>
		/// <param name="tempTableNameList">Temporary table names</param>
		/// <param name="hierPosList">Positions of the hierarchical dimensions</param>
		/// <param name="saveCache">Whether the already loaded data can be reused</param>
		public void LoadFactData(ArrayList allDimensionsInfo, int[] memIds, ArrayList tempTableNameList, ArrayList hierPosList, bool saveCache)
		{
			// Loads every fact row that matches the point into _valueCache, using two WHERE texts:
			// sqlString is the one executed, and sqlString2 is the text compared with the previous
			// load.
			if(String.Compare(_connection.State.ToString(),"Open",true) != 0)
			{
				_connection.Open();
			}

			Dimension dim;
			StringBuilder sqlString = new StringBuilder();
			StringBuilder sqlString2 = new StringBuilder();
			StringBuilder dimIdList = new StringBuilder();

			int dimCount = 0, onHierListIndex = 0;

			OleDbCommand createTempTableCommand = null;
			_tempTableList.Clear();
			string temp;
			try
			{
				for(int incr=0; incr < allDimensionsInfo.Count; incr++)
				{
					dim = (Dimension)allDimensionsInfo[incr];
					// The same dimensions that GetFactData uses for its key become key columns
					// here, in the same order, so both build the same key strings.
					if(String.Compare(dim.DimensionType, "PERIOD",true) != 0 &&
						String.Compare(dim.DimensionType, "CURRENCY",true) != 0 &&
						String.Compare(dim.DimensionType, "EXCHANGERATESET",true) != 0)
					{
						dimCount++;
						dimIdList.Append(String.Format("{0},",dim.DimensionColName));
					
						if(sqlString.Length != 0)
						{
							sqlString.Append(" and ");
							sqlString2.Append(" and ");
						}

						if(String.Compare(dim.DimensionType,"SCHEDULE",true) == 0)
						{
							// hierPosList holds ascending dimension positions consumed in order; a
							// schedule at such a position only advances the index and never gets
							// the hierarchical treatment.
							if(hierPosList != null && onHierListIndex < hierPosList.Count && incr == (int)hierPosList[onHierListIndex])
							{
								onHierListIndex ++ ;
							}
						
							ArrayList tempMemberIds;
							// The schedule filter uses the average-rate lines when there are any,
							// in chunks of up to 250; otherwise it uses the schedule member alone.
							if(_averageRateLines != null && _averageRateLines.Count != 0)
								tempMemberIds = CreateMemberListArray(_averageRateLines);
							else
							{
								tempMemberIds = new ArrayList();
								temp = string.Format("{0}", memIds[incr].ToString());

								tempMemberIds.Add(temp);
							}

							sqlString.Append("(");
							sqlString2.Append("(");
							for(int counter = 0; counter < tempMemberIds.Count; counter++)
							{
								if(counter != 0)
								{
									sqlString.Append(" or ");
									sqlString2.Append(" or ");
								}

								sqlString.Append(string.Format("({0} in ({1}))",dim.DimensionColName, tempMemberIds[counter]));
								sqlString2.Append(string.Format("({0} in ({1}))",dim.DimensionColName, tempMemberIds[counter]));
							}
							sqlString.Append(")");
							sqlString2.Append(")");
						}
						else
						{
							if(hierPosList != null && onHierListIndex < hierPosList.Count && incr == (int)hierPosList[onHierListIndex])
							{
								ArrayList memberIdsInOneItem;
								ArrayList tempMemberIds;

								memberIdsInOneItem = new ArrayList();
								HierDimension hierDim = (HierDimension)allDimensionsInfo[incr];
								ArrayList tempMembers = new ArrayList();

								// Get the leaf descendants
								if(hierDim.GetLeafDescendants(memIds[incr]) != null)
									tempMembers.AddRange(hierDim.GetLeafDescendants(memIds[incr]));
			            
								// Include the current member id
								tempMembers.Add(memIds[incr]);

								// Create tempTable
								bool useTempTable = false;
								string tempTableName = null;
								// With 250 or more members, the executed filter becomes a
								// subselect on a temporary table; smaller sets use OR-joined IN
								// lists.
								if(tempMembers.Count >= 250)
								{
									tempTableName = CreateTempTable(_connection, tempMembers);
									_tempTableList.Add(tempTableName);
									memberIdsInOneItem = CreateMemberListArray(tempMembers);

									useTempTable = true;
								}
								else
								{
									memberIdsInOneItem = CreateMemberListArray(tempMembers);
								}		

								sqlString.Append("(");
								if(useTempTable)
								{
									sqlString.Append(String.Format("{0} in (SELECT MEM_ID FROM {1})",dim.DimensionColName, tempTableName));
								}
								else
								{
									for(int counter = 0; counter < memberIdsInOneItem.Count; counter++)
									{
										if(counter != 0)
											sqlString.Append(" or ");

										sqlString.Append(string.Format("({0} in ({1}))",dim.DimensionColName, memberIdsInOneItem[counter]));
									}
								}
								sqlString.Append(")");
								onHierListIndex ++;

								sqlString2.Append("(");
								// The second filter always uses IN lists, also when the temporary
								// table was used; it serves as comparison text only.
								for(int counter = 0; counter < memberIdsInOneItem.Count; counter++)
								{
									if(counter != 0)
										sqlString2.Append(" or ");
								
									sqlString2.Append(string.Format("({0} in ({1}))",dim.DimensionColName, memberIdsInOneItem[counter]));
								}
							
								sqlString2.Append(")");
							}
							else
							{
								sqlString.Append(String.Format("{0} = {1} ", dim.DimensionColName, memIds[incr].ToString()));
								sqlString2.Append(String.Format("{0} = {1} ", dim.DimensionColName, memIds[incr].ToString()));
							}
						}
					}
				}

				StringBuilder valueColumns = new StringBuilder();
				for(int incr=0; incr < _columnNames.Count; incr ++)
				{
					if(valueColumns.Length != 0)
						valueColumns.Append(", ");
					valueColumns.Append(_columnNames[incr]);
				}

				string sqlString3;
				sqlString3 = "SELECT {0} {1} FROM {2}.FINLOC WHERE {3}";

				StringBuilder tempString = new StringBuilder();
				tempString.Append(String.Format(sqlString3, dimIdList.ToString(), valueColumns.ToString(), _schema, sqlString.ToString()));

				StringBuilder tempString2 = new StringBuilder();

				// For the Oracle provider, both variables refer to the same builder, so the
				// compared text includes the temporary table name.
				if(String.Compare(_connection.Provider,"OraOLEDB.Oracle",true) == 0)
				{
					tempString2 = tempString;
				}
				else
				{
					tempString2.Append(String.Format(sqlString3, dimIdList.ToString(), valueColumns.ToString(), _schema, sqlString2.ToString()));
				}

				// A reuse skips the query; temporary tables made above are still dropped in the
				// finally block.
				if(saveCache && _loadFactDataSQLStatement != null && _loadFactDataSQLStatement == tempString2.ToString())
				{
					return;
				}

				// The statement is cleared before loading and stored only after every row is read,
				// so a failure forces a full reload next time.
				_loadFactDataSQLStatement = null;
				_valueCache.Clear();

				ArrayList valueList = null;
				StringBuilder idList=null;

				createTempTableCommand = new OleDbCommand(tempString.ToString(),_connection);
				createTempTableCommand.CommandTimeout = 300;
				OleDbDataReader reader = createTempTableCommand.ExecuteReader();

				while(reader.Read())
				{
					idList = new StringBuilder();
					for(int incr = 0; incr < dimCount; incr++)
					{
						idList.Append(String.Format("{0},", Convert.ToInt32(reader[incr]).ToString()));
					}
					valueList = new ArrayList();
					for(int incr = 0; incr < _columnNames.Count; incr++)
					{
						if(reader[dimCount + incr] != null && reader[dimCount + incr] != DBNull.Value)
						{
							valueList.Add(Convert.ToDouble(reader[dimCount + incr]));
						}
						else
						{
							// NULL period values become 0, unlike rates, which fall back to the
							// default rate.
							valueList.Add(0);
						}
					}
					_valueCache.Add(idList.ToString(), valueList);
				}
				reader.Close();
				_loadFactDataSQLStatement = tempString2.ToString();
			}
			catch(Exception ex1)
			{
				throw;
			}
			finally
			{
				if(createTempTableCommand == null)
				{
					createTempTableCommand = new OleDbCommand();
					createTempTableCommand.Connection = _connection;
				}
				// Each table made in this call is truncated and then dropped, also when the load
				// fails or was skipped.
				foreach( string tableName in _tempTableList)
				{
					createTempTableCommand.CommandText = "truncate table " + tableName;
					createTempTableCommand.ExecuteNonQuery();
					createTempTableCommand.CommandText = "drop table " + tableName;
					createTempTableCommand.ExecuteNonQuery();
				}
				createTempTableCommand.Dispose();
			}
		}

		/// <summary>
		/// Get the fact data of the specified members from the value cache
		/// </summary>
		/// <param name="allDimensionsInfo">All the dimensions information</param>
		/// <param name="memIds">All member Id</param>
		public void GetFactData(ArrayList allDimensionsInfo, int[] memIds)
		{
			ArrayList lst = null;
			StringBuilder id = new StringBuilder();
			// clear the current value cache
			_currentProcessFactValue.Clear();

			// Builds the key the same way LoadFactData does; a key with no loaded row gets a zero
			// row, which is added to _valueCache so later write-back finds it.
			for(int incr=0; incr < allDimensionsInfo.Count;incr++)
			{
				Dimension dim = (Dimension)allDimensionsInfo[incr];
				if(String.Compare(dim.DimensionType, "PERIOD",true) != 0 &&
					String.Compare(dim.DimensionType, "CURRENCY",true) != 0 &&
					String.Compare(dim.DimensionType, "EXCHANGERATESET",true) != 0)
				{
					id.Append(String.Format("{0},", memIds[incr]));
				}
			}

			if(_valueCache.Contains(id.ToString()))
			{
				lst = (ArrayList)_valueCache[id.ToString()];
			}
			else
			{
				lst = new ArrayList();
				for(int incr=0;incr < _columnNames.Count;incr++)
				{
					lst.Add(0);
				}
				_valueCache[id.ToString()] = lst;
			}

			// The working list receives the row's elements, so later changes to it leave the
			// cached list untouched unless written back.
			_currentProcessFactValue.AddRange(lst);
			_currentProcessMemIds = id.ToString();
		}

		/// <summary>
		/// Replaces the working values but keeps _currentProcessMemIds, so a later write-back goes
		/// to the row last taken by GetFactData.
		/// </summary>
		public void SetFactData(ArrayList factData)
		{
			_currentProcessFactValue.Clear();
			_currentProcessFactValue.AddRange(factData);
		}

		/// <summary>
		/// Scales only the working value of the named period, not _valueCache; an unknown column
		/// name throws.
		/// </summary>
		public void ApplyRatioToCache(string columnName, double ratio)
		{
			int index = _columnNames.IndexOf(columnName,0);
			if(index < 0)
			{
				throw new ArgumentOutOfRangeException("columnName",columnName.ToString(),"Can not find the specified column name in cache");
			}

			_currentProcessFactValue[index] = Convert.ToDouble(_currentProcessFactValue[index]) * ratio;
		}

		public double GetPeriodValue(string columnName)
		{
			int index = _columnNames.IndexOf(columnName,0);
			if(index < 0)
			{
				throw new ArgumentOutOfRangeException("columnName",columnName.ToString(),"Can not find the specified column name in cache");
			}
			
			return Convert.ToDouble(_currentProcessFactValue[index]);
		}

		public void PutDataToCache(string columnName, double value)
		{
			int index = _columnNames.IndexOf(columnName,0);
			if(index < 0)
			{
				throw new ArgumentOutOfRangeException("columnName",columnName.ToString(),"Can not find the specified column name in cache");
			}
			_currentProcessFactValue[index] = value;
		}

		/// <summary>
		/// Copies one period's working value times the ratio into another period, for example 80
		/// with ratio 0.5 stores 40; unknown names give index -1, and the indexer then throws.
		/// </summary>
		public void PutDataToCache(string columnName, string selectionColumnName, double ratio)
		{
			int indexS = _columnNames.IndexOf(selectionColumnName,0);
			int index = _columnNames.IndexOf(columnName,0);

			_currentProcessFactValue[index] = Convert.ToDouble(_currentProcessFactValue[indexS]) * ratio;
		}

		/// <summary>
		/// determine whether the specified line is the average xchange rate translation line.
		/// </summary>
		/// <param name="lineId"></param>
		/// <returns></returns>
		public bool IsAverageRateTranslationLine(int lineId)
		{
			// Answers from the lines loaded by the last schedule dimension in
			// LoadTranslationInformation.
			if(_averageRateLines == null)
				throw new ApplicationException("Schedule line translation type has not been loaded");
			
			if(_averageRateLines.Contains(lineId))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Get the operations for xchange rate translation
		/// </summary>
		/// <param name="currId"></param>
		/// <returns>Multiply or Divide</returns>
		private string GetOperationType(int currId)
		{
			// Returns the XLT_TYPE stored for the currency; callers compare it with "D" without
			// regard to case.
			string operation = null;
			if(_currOperation != null)
			{
				if(_currOperation.Contains(currId))
				{
					operation = (string)_currOperation[currId];
				}
				else
				{
					throw new ArgumentOutOfRangeException("Can not find operation for curr_id : " + currId.ToString());
				}
			}
			else
			{
				throw new ApplicationException("The currency operation information has not been load into system.");
			}
			return operation;
		}

		/// <summary>
		/// Load the currency information
		/// </summary>
		/// <param name="dimensionTable"></param>
		private void LoadCurrencyInformation(string dimensionTable)
		{
			// Runs only once; the first CURRENCY dimension's table supplies all operations, and
			// for repeated ids the first row wins. The connection must already be open.
			if(_currOperation == null)
			{
				_currOperation = new Hashtable();
				string sqlStr = String.Format("SELECT MEM_ID, XLT_TYPE FROM {0}.{1}",_schema, dimensionTable);
			
				OleDbCommand cmd = new OleDbCommand(sqlStr,_connection);
				OleDbDataReader reader = cmd.ExecuteReader();

				while(reader.Read())
				{
					int currId = Convert.ToInt32(reader["mem_id"]);
					if(!_currOperation.Contains(currId))
					{
						_currOperation.Add(currId, reader["XLT_TYPE"]);
					}
				}
				reader.Close();
				cmd.Dispose();
			}
		}

		/// <summary>
		/// Load dimension id in xchang function
		/// </summary>
		private void LoadDimensionsInXchange()
		{
			// Reads once the distinct dimension ids of every fact whose FACT_TYPE is 'X'; later
			// calls keep the first result.
			if(_dimensionsInXchange == null)
			{
				_dimensionsInXchange = new ArrayList();

				StringBuilder xchangeDims = new StringBuilder();
				xchangeDims.Append(String.Format("SELECT DIM_ID FROM {0}.FACTS_X_DIMS  ",_schema));
				xchangeDims.Append(string.Format(" WHERE FACT_ID IN (SELECT FACT_ID FROM {0}.FACTS WHERE FACT_TYPE = 'X')",_schema));

				OleDbCommand cmd = new OleDbCommand(xchangeDims.ToString(),_connection);
				OleDbDataReader reader = cmd.ExecuteReader();
				while(reader.Read())
				{
					int dimId = Convert.ToInt32(reader["DIM_ID"]);
					if(!_dimensionsInXchange.Contains(dimId))
					{
						_dimensionsInXchange.Add(dimId);
					}
				}
				reader.Close();
				cmd.Dispose();
			}
		}

		/// <summary>
		/// Load average line id which are under the specified schedule ids.
		/// </summary>
		private void LoadAverageRateLines(ArrayList memIds)
		{
			// clear the previous information.
			_averageRateLines.Clear();

			// The given ids are chunked into IN lists of up to 250 so the OR-joined filter keeps
			// each list short.
			ArrayList tempMemIds = CreateMemberListArray(memIds);

			StringBuilder sqlStr = new StringBuilder();
			sqlStr.Append("select l.mem_id from ");
			sqlStr.Append(String.Format("{0}.Line l, {1}.Rate r ",_schema, _schema));
			sqlStr.Append("where l.rate_id = r.mem_id and (r.xlt_type = 'A' or r.xlt_type = 'Y') and (");
			
			for(int counter = 0; counter < tempMemIds.Count; counter++)
			{
				if(counter != 0)
					sqlStr.Append(" OR ");
				sqlStr.Append(string.Format("(l.MEM_ID in ({0}))",tempMemIds[counter]));
			}

			sqlStr.Append(")");

			OleDbCommand cmd = new OleDbCommand(sqlStr.ToString(),_connection);
			OleDbDataReader reader = cmd.ExecuteReader();

			while(reader.Read())
			{
				int lineId = Convert.ToInt32(reader["mem_id"]);
				if(!_averageRateLines.Contains(lineId))
				{
					_averageRateLines.Add(lineId);
				}
			}
			reader.Close();
			cmd.Dispose();
		}

		/// <summary>
		/// Load Rate ids which are under the parent schedule line to schedule dimension.
		/// </summary>
		/// <param name="lineIds"></param>
		private void LoadRateIds(ArrayList lineIds)
		{
			// Replaces _distinctRate with the distinct rate ids of the given lines, which
			// LoadXchangeRate then uses as its rate filter.
			ArrayList templineIds = CreateMemberListArray(lineIds);

			StringBuilder rateSql = new StringBuilder();
			rateSql.Append(String.Format("select distinct rate_id from {0}.line where (",_schema));

			for(int counter = 0; counter < templineIds.Count; counter++)
			{
				if(counter != 0)
					rateSql.Append(" or ");

				rateSql.Append(string.Format("(mem_id in ({0}))", templineIds[counter]));
			}
			rateSql.Append(")");

			OleDbCommand cmd = new OleDbCommand(rateSql.ToString(),_connection);
			OleDbDataReader reader = cmd.ExecuteReader();
			_distinctRate = new ArrayList();

			int rate_id = -1;
			while(reader.Read())
			{
				rate_id = Convert.ToInt32(reader["rate_id"]);
				_distinctRate.Add(rate_id);
			}
			reader.Close();
			cmd.Dispose();
		}

		/// <summary>
		/// Splits ids into StringBuilders of at most 250 ids joined by ", "; for example, 600 ids
		/// give chunks of 250, 250 and 100, and an empty input gives an empty list.
		/// </summary>
		private ArrayList CreateMemberListArray(ArrayList memberIdList)
		{
			int counter = 0;
			StringBuilder tmpStr = new StringBuilder();
			ArrayList tempArray = new ArrayList();
			for(int incr=0; incr < memberIdList.Count; incr++)
			{
				if(counter != 0)
				{
					tmpStr.Append(", ");
				}
				tmpStr.Append(memberIdList[incr].ToString());
				counter++;

				if(counter >= 250)
				{
					tempArray.Add(tmpStr);
					counter = 0;
					tmpStr = new StringBuilder();
				}
			}
			if(tmpStr.Length != 0)
				tempArray.Add(tmpStr);

			return tempArray;
		}

		/// <summary>
		/// Creates a temporary table holding the given member ids and returns its name; the
		/// provider of _connection picks the statement, while tempConnection runs it.
		/// </summary>
		protected string CreateTempTable(OleDbConnection tempConnection, ArrayList leafMembers)
		{
			string temp;
			temp = (DateTime.Now.Millisecond).ToString();
			OleDbCommand memberIdSelection = new OleDbCommand();

			memberIdSelection.Connection = tempConnection;

			// The seed comes from a new GUID, so names differ by a random number as well as by the
			// current millisecond and the count of tables already made in this load.
			Random randomGenerator = new Random(Guid.NewGuid().GetHashCode());
			string tempTable;

			string tempIndex = "";
			if(_tempTableList != null)
			{
				tempIndex = _tempTableList.Count.ToString();
			}

			// Oracle gets a global temporary table that keeps rows across commits; other providers
			// get a table whose name starts with "##".
			if(String.Compare(_connection.Provider, "OraOLEDB.Oracle", true) == 0)
			{
				tempTable = "temp" + randomGenerator.Next().ToString() + temp + tempIndex;
				memberIdSelection.CommandText = "CREATE GLOBAL TEMPORARY TABLE "+ tempTable + " (MEM_ID numeric) ON COMMIT PRESERVE ROWS";
			}
			else
			{
				tempTable = "##Temp" + randomGenerator.Next().ToString() + temp + tempIndex;
				memberIdSelection.CommandText = "CREATE TABLE " + tempTable + " (MEM_ID INT)";
			}

			memberIdSelection.ExecuteNonQuery();


			// One parameterized insert per member; each element of leafMembers must be an int for
			// the foreach cast.
			memberIdSelection.CommandText = "INSERT INTO " +tempTable + " VALUES (?)";
			memberIdSelection.Parameters.Add("memId", OleDbType.Integer);


			foreach(int memId in leafMembers)
			{
				
				memberIdSelection.Parameters["memId"].Value = memId;
				memberIdSelection.ExecuteNonQuery();
			}

			memberIdSelection.Parameters.Clear();
			memberIdSelection.Dispose();
			
			return tempTable;
		}

	}
}

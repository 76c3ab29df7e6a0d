/*
 * Splits a value entered at an aggregate planning cell down onto its leaf cells in the fact
 * tables. Writes are either proportional to an existing weight cell (ratio spread) or equal (even
 * spread). A session has a fixed call order: BeginTopDownSpread opens the connection, loads
 * dimension metadata, weight members, the translator, focus ranges and write-table settings;
 * SpreadCell is then called once per target cell; EndTopDownSpread closes everything. All helpers
 * share _allDimensionsInfo and the id arrays _realMemIds and _weightMemIds, whose index i always
 * refers to the same dimension. Values on non-local currencies pass through Translator, and every
 * write is limited by the version's focus range.
 */
using System;
using System.Globalization;
using System.Text;
using System.Collections;
using Microsoft.Win32;
using System.Data;
using System.Data.OleDb;
using Ixritra.PM.Diagnostics;


namespace Ixritra.PM.Planning
{
	/// <summary>
	///  Represents class TopDownSpread which allow clients to call into and spread value from different direction.
	/// </summary>
	public class TopDownSpread
	{
		/// <summary>
		/// The one connection opened by MakeConnection. All metadata reads and most writes use it.
		/// RatioSpreadData opens a second connection from its connection string for its updates and
		/// inserts.
		/// </summary>
		private OleDbConnection	_connection;
		/// <summary>
		/// Dimension objects (Dimension, HierDimension, PeriodDimension, YearDimension,
		/// ScheduleDimension) in the caller's dimension order. Names not found in the planning fact
		/// are left out, and a year entry follows the period entry when period and year are merged.
		/// Position i here matches position i in every member id array.
		/// </summary>
		private ArrayList _allDimensionsInfo = null;
		/// <summary>
		/// Weight member id for each position, or -100 where no weight member was given for that
		/// dimension. Stays null when no weight members were passed, and then the weight cell
		/// equals the target cell.
		/// </summary>
		private int[] _weightMemIds = null;					
		/// <summary>
		/// Target cell member ids, rebuilt on every SpreadCell call. CalculateEndingBalanceRatio
		/// and RatioSpreadEndingBalanceData overwrite the schedule and period entries for a while
		/// and put the old ids back afterwards.
		/// </summary>
		private int[] _realMemIds = null;
		private string _schema = null;
		private string _message = null;
		/// <summary>
		/// Chooses the SQL dialect. True gives ROWLOCK hints, ## temp tables, an initial catalog in
		/// the connection string and a stored-procedure call in IsRestrictedUser; false gives the
		/// Oracle forms (global temporary tables, select from dual).
		/// </summary>
		private bool _isSqlServer = true;
		/// <summary>
		/// Only read when _version65Older is true. It then picks finloc_w (restricted) or
		/// finloc_all in GetWriteToTableName.
		/// </summary>
		private bool _restrictedUser = true;
		/// <summary>
		/// Set from IsVersion65Older, which returns true when the schema version is 6.5 or later.
		/// False makes GetWriteToTableName always write to finloc.
		/// </summary>
		private bool _version65Older = true;
		/// <summary>
		/// Password kept after MakeConnection. It is passed to Translator next to the connection
		/// string, and RatioSpreadData appends it to _connection.ConnectionString when it opens its
		/// second connection.
		/// </summary>
		private string _password;

		/// <summary>
		/// Name of the caller dimension that carries merged "period&lt;separator&gt;year" members.
		/// Read from sys_params and only used when _mergePeriodYear is true.
		/// </summary>
		private string _periodYearDimension;
		private string _periodYearSeparator;
		/// <summary>
		/// When true, one caller dimension maps onto two positions, PERIOD and then YEAR.
		/// LoadMemberIds splits each member name of that dimension at _periodYearSeparator.
		/// </summary>
		private bool _mergePeriodYear = false;
		/// <summary>
		/// Set by each SpreadCell from the target's currency member: id 0 means local currency.
		/// When true, currency and exchange-rate-set dimensions are skipped everywhere and no
		/// translation is done.
		/// </summary>
		private bool _localCurrency = false;
		/// <summary>
		/// Caller-side indexes whose dimension names were not found among the planning fact's
		/// dimensions. Member arrays skip these indexes, so the remaining entries map in order onto
		/// _allDimensionsInfo. Null when every name was found.
		/// </summary>
		private ArrayList skipMemberNamePosition = null;

		/// <summary>
		/// Selects which array LoadMemberIds fills. Weight turns a null member name into -100,
		/// while Real rejects a null name with an exception.
		/// </summary>
		private enum LoadMemIdsType
		{
			Weight, Real
		}

		/// <summary>
		/// Result of ValidateMembers. Pass means a spread is needed. AllLeaf means every
		/// hierarchical member of the weight cell is a leaf, so the value is written straight to
		/// the target cell. NotSupported means local currency together with a parent member in a
		/// dimension that does not allow it.
		/// </summary>
		private enum ValidateResult
		{
			Pass, AllLeaf, NotSupported
		}

		private enum GetWritablePeriodResult
		{
			NothingOpen, WholeYearOpen, LimitedOpen
		}

		/// <summary>
		/// Created in BeginTopDownSpread. Its Load methods (translation information, sibling
		/// periods, exchange rates, fact data) are called before any Translate or GetPeriodValue
		/// call in this class.
		/// </summary>
		private Translator _translator = null;
		/// <summary>
		/// Positions of the SCHEDULE, PERIOD, ORGANIZATIONSTRUCTURE and CURRENCY dimensions in
		/// _allDimensionsInfo, set by LoadDimensionInfo. They stay -1 until found. The spreading
		/// code indexes arrays with them directly, so the caller's dimension list has to contain
		/// all four.
		/// </summary>
		private int _schedulePosition = -1;
		private int _periodPosition = -1;
		private int _unitPosition = -1;
		private int _currencyPosition = -1;
		/// <summary>
		/// Number of decimals used when neither the line nor the unit has a precision property.
		/// Read from the SystemDecimalPrecision parameter, and 0 when that parameter is missing.
		/// </summary>
		private int _defaultPrecision = 0;
		/// <summary>
		/// "DimensionName.memberId;" text of the current target cell. The ratio and even spread use
		/// it in their log summaries.
		/// </summary>
		private string _cellInformation = null;

		/// <summary>
		/// Version id mapped to int[4] holding {start period, start year, end period, end year},
		/// filled by GetFocusRange. A version missing from the table has no write restriction in
		/// GetWritablePeriods.
		/// </summary>
		private Hashtable _focusRange = new Hashtable();

		/// <summary>
		/// The message of the last operation.
		/// </summary>
		public string Message
		{
			get
			{
				return _message;
			}
			set
			{
				_message = value;
			}
		}

		/// <summary>
		/// Speard value from top to bottom of hierarchy.
		/// </summary>
		/// <param name="dimensions">The dimension order defined in the spreading application.</param>
		/// <param name="weightMembers">The weight member for each dimension in parameter dimensions.</param>
		/// <param name="spreadFlags">Sepcifies spreading method, 1 means use even speading.</param>
		/// <param name="DSN">The name of the Data Source Name, a separate parameter.</param>
		/// <param name="schema">The name of the PM schema, a separate parameter.</param>
		/// <param name="user">The name of the user who logs in.</param>
		/// <param name="password">The password for the user, a separate parameter.</param>
		/// <param name="registryInfo">Obsolete.</param>
		/// <param name="defaultExchangeRate">The default exchange rate in Bissetting Application options.</param>
		public void BeginTopDownSpread(string[] dimensions, string[] weightMembers, int spreadFlags, string DSN, string schema, string user, string password, string registryInfo, double defaultExchangeRate)
		{	
			#region preparng work
			// Any failure stores its message in _message, is traced, and is rethrown with its
			// original stack by "throw;".
			try
			{
				TraceFormat.Verbose("Start TopDownSpread process.", "TopDownSpread");

				_schema = schema;

				// An empty array is reported as ArgumentNullException as well.
				if (dimensions == null || dimensions.Length == 0)
				{
					throw new ArgumentNullException("dimensions");
				}

				if (DSN == null)
				{
					throw new ArgumentNullException("DSN");
				}

				if (schema == null)
				{
					throw new ArgumentNullException("schema");
				}

				// The machine-wide ODBC data source list maps the DSN name to its driver name.
				// That driver name is then passed to MakeConnection as the database type, so the
				// three SQL Server driver names choose a SQL Server OLE DB provider and any other
				// driver means Oracle.
				string path = @"Software\ODBC\ODBC.INI\ODBC Data Sources" ;
				string provider;
				string serverName;
				RegistryKey hKey;
				
				hKey = Registry.LocalMachine.OpenSubKey(path);
				provider = (string)hKey.GetValue(DSN);

				if (provider == null)
				{
					throw new ArgumentOutOfRangeException("DSN", DSN, "Cann't find ODBC information.");
				}

				// Exact, case-sensitive comparison: a driver name spelled differently counts as
				// non-SQL Server here and in MakeConnection.
				if (provider == "SQL Server" || provider == "SQL Native Client" || provider == "SQL Server Native Client 10.0")
				{
					_isSqlServer = true;
				}
				else
				{
					_isSqlServer = false;
				}

				path = @"Software\ODBC\ODBC.INI\" + DSN;
				hKey = Registry.LocalMachine.OpenSubKey(path);
				// The DSN's own registry key stores the host under "Server" for SQL Server drivers
				// and under "ServerName" otherwise. If the value is absent, the DSN name itself
				// becomes the data source.
				if (_isSqlServer)
				{
					serverName = (string)hKey.GetValue("Server");

				}
				else
				{
					serverName = (string)hKey.GetValue("ServerName");
				}

				if (serverName == null)
				{
					serverName = DSN;
				}

				// Order matters here. The connection must exist first. CheckMergePeriodYear must
				// run before LoadDimensionInfo, which inserts the year position when merging.
				// LoadDimensionInfo must run before LoadMemberIds, which maps names onto those
				// positions.
				MakeConnection(serverName, provider, schema, user, password);
							
				// Only this overload reads the merge settings; the integer-id overload forces
				// _mergePeriodYear to false.
				CheckMergePeriodYear();
				LoadDimensionInfo(dimensions);
		
				// Weight names become ids. A null name becomes -100, meaning the target's own
				// member is used in that dimension. A weight on a hierarchical non-period
				// dimension throws.
				if(weightMembers != null && weightMembers.Length != 0)
				{
					LoadMemberIds(weightMembers, LoadMemIdsType.Weight);
				}

				
				// The translator gets the password separately from the connection string.
				_translator = new Translator(_connection.ConnectionString, _password, _schema, defaultExchangeRate);
				GetFocusRange();
				// The restricted-user check only runs on schemas at 6.5 or later. On older schemas
				// _restrictedUser is never read, because GetWriteToTableName returns finloc.
				_version65Older = IsVersion65Older();
				if(_version65Older)
				{
					_restrictedUser = IsRestrictedUser();
				}

				// Used as the last fallback for rounding in RatioSpreadData and EvenSpreadData.
				_defaultPrecision = GetSystemDecimalPrecision();

			}
			catch(Exception e)
			{
				_message = e.Message;
				TraceFormat.Exception("Exception occured in BeginTopDownSpread.", e);
				throw;
			}
			#endregion						
		}

		
		/// <summary>
		/// Speard value from top to bottom of hierarchy.
		/// </summary>
		/// <param name="dimensions">The dimension order defined in the spreading application.</param>
		/// <param name="weightMembers">The weight member for each dimension in parameter dimensions.</param>
		/// <param name="spreadFlags">Sepcifies spreading method, 1 means use even speading.</param>
		/// <param name="server">Server name.</param>
		/// <param name="databaseType">Specifies database type, e.g. 'SQL Server' means SQL OLEDB data provider and anything else means Oracle OLEDB data provider.</param>
		/// <param name="schema">The name of the PM schema, a separate parameter.</param>
		/// <param name="user">The name of the user who logs in.</param>
		/// <param name="password">The password for the user, a separate parameter.</param>
		/// <param name="registryInfo">Obsolete.</param>
		public void BeginTopDownSpread(string[] dimensions, int[] weightMembers, int spreadFlags, string server, string databaseType, string schema, string user, string password, string registryInfo)
		{
			#region preparing work
			// Same preparation as the DSN overload, with three differences: the server and
			// database type come from the caller, weight members are already ids, and the default
			// exchange rate is read from sys_params.
			try
			{
				TraceFormat.Verbose("Start TopDownSpread process.", "TopDownSpread");

				// databaseType must be one of the three SQL Server names or anything else for
				// Oracle; see MakeConnection.
				MakeConnection(server, databaseType, schema, user, password);
				// _mergePeriodYear still holds its previous value at this point, so merging
				// depends on earlier state. It is forced to false only after the dimensions are
				// loaded.
				LoadDimensionInfo(dimensions);

				#region load weight dimension information
				//Below process is for ensuring all three process's dimension order are consistent.
				_mergePeriodYear = false;
				Dimension dim = null;
				StringBuilder weightMembersMsg = new StringBuilder();
				// Weight ids are packed the same way as names in LoadMemberIds. Example:
				// dimensions {A, X, B} with X unknown and weightMembers {5, 9, 7} give
				// skipMemberNamePosition {1} and _weightMemIds {5, 7}.
				if (weightMembers != null && weightMembers.Length != 0)
				{
					_weightMemIds = new int[_allDimensionsInfo.Count];

					int position = 0;
					for (int i=0; i < weightMembers.Length; i++)
					{
						if (skipMemberNamePosition == null || !skipMemberNamePosition.Contains(i))
						{
							// -100 means no weight for this dimension. Any other id on a
							// hierarchical dimension that is not PERIOD is rejected, so weight ids
							// on such dimensions are always -100 and later become the target's id.
							if (weightMembers[i] != -100)
							{
								dim = (Dimension)_allDimensionsInfo[position];
								if (string.Compare(dim.DimensionShape, "H", true) == 0 && string.Compare(dim.DimensionType, "PERIOD") != 0)
								{
									throw new ArgumentOutOfRangeException("Weight on dimension " + dim.DimensionName + "is not supported.");
								}
								weightMembersMsg.Append(string.Format("{0}:{1} ", ((Dimension)_allDimensionsInfo[position]).DimensionName, weightMembers[i]));
							}
							_weightMemIds[position] = weightMembers[i];
							position++;
						}						
					}                    
				}
				#endregion

				TraceFormat.Verbose(string.Format("Spead value based on weight '{0}'.", weightMembersMsg.ToString()), "TopDownSpread");

				// Falls back to 1.0 when DefaultXchangeRate is missing or null.
				double defaultExchangeRate = GetDefaultXchangeRate();
				_translator = new Translator(_connection.ConnectionString, _password, _schema, defaultExchangeRate);
				
				GetFocusRange();

				_version65Older = IsVersion65Older();
				if(_version65Older)
				{
					_restrictedUser = IsRestrictedUser();
				}

				_defaultPrecision = GetSystemDecimalPrecision();
			}
			catch(Exception e)
			{
				_message = e.Message;
				TraceFormat.Exception("Exception occured in BeginTopDownSpread.", e);
				throw;
			}
			#endregion
		}

		/// <summary>
		/// Spread value for the target cell.
		/// </summary>
		/// <param name="members">The members for the target cell, the order will be the same as the order when calling BeginTopDownSpread.</param>
		/// <param name="realValue">The value to be spread.</param>
		public void SpreadCell(string[] members, double realValue)
		{	
			#region spread operation
			// Name-based spread of one target cell. It resolves the names to ids, builds the
			// weight cell, validates it, and then either writes directly (leaf cell), returns
			// early (ratio 1 on the same slice), or runs a ratio spread or an even spread.
			StringBuilder logInfo = new StringBuilder();
			try
			{			
				if (members == null || members.Length == 0)
				{
					throw new ArgumentNullException("members");
				}

				// Fills _realMemIds from the names and throws if any target member name is null.
				LoadMemberIds(members, LoadMemIdsType.Real);

				// Currency member id 0 marks local currency. It decides whether GetWeightData
				// reads FINLOC or FINPER and whether values are translated.
				if (_realMemIds[_currencyPosition] == 0)
				{
					_localCurrency = true;
				}
				else
				{
					_localCurrency = false;
				}

				#region for log information 
				int[] weightIdsForLog = new int[_allDimensionsInfo.Count];
				for (int i = 0; i < weightIdsForLog.Length; i++)
				{
					logInfo.Append(string.Format("{0}.{1};", ((Dimension)_allDimensionsInfo[i]).DimensionName, _realMemIds[i]));

					if (_weightMemIds == null || _weightMemIds[i] == -100)
					{
						weightIdsForLog[i] = _realMemIds[i];
					}
					else
					{
						weightIdsForLog[i] = _weightMemIds[i];
					}
				}
				#endregion

				_cellInformation = logInfo.ToString();

				// Must run after _realMemIds is filled, because schedule and hierarchical
				// dimensions load their members around the target id. It must also run before
				// ValidateMembers, which asks those dimensions whether members are leaves.
				LoadMemberInfo();				
				
				//Check Members status
				ValidateResult result = ValidateMembers(weightIdsForLog);
				// Weight on local currency with a parent member in a restricted dimension; see
				// ValidateMembers.
				if (result == ValidateResult.NotSupported)
				{
					throw new ArgumentException("The weight currency is 'Local' and the target is parent node. It is not supported by the system.");
				}

				// Every hierarchical weight member is a leaf, so the target is one cell and
				// WriteCell stores the value there directly, with no spreading.
				if (result == ValidateResult.AllLeaf)
				{
					TraceFormat.Verbose(string.Format("Cell '{0}' is a leaf cell.", logInfo.ToString()), "TopDownSpread");
					_message = string.Format("Cell '{0}' is a leaf cell.", logInfo.ToString());
					WriteCell(realValue);
					return;
				}
				
				//Get weight value.
				double weightValue = 0;
				// False when the weight cell has no row or holds null; weightValue then stays 0.
				bool haveValue = GetWeightData(weightIdsForLog, ref weightValue);
				
				//Check if there is a value exist for weight cell
				//If there is no weight value, spread evenly
				bool evenSpread = false;
				double ratio = 1;
				// With no weight value the target value is spread evenly, and every skip-line and
				// ratio step below is bypassed.
				if (!haveValue)
				{
					evenSpread = true;
				}
				else
				{
					// Lines returned by GetSkipLines for the weight line are taken out of both
					// totals before the ratio is formed. Example: weight 1000, target 1200, a skip
					// line holding 200 gives weight 800, target 1000 and ratio 1.25.
					ScheduleDimension schedule = (ScheduleDimension)_allDimensionsInfo[_schedulePosition];	
					ArrayList memberToSkip = schedule.GetSkipLines(weightIdsForLog[_schedulePosition]);
					if (memberToSkip != null && memberToSkip.Count != 0)
					{
						double bsWeightValue = 0;
						int tempMemId = weightIdsForLog[_schedulePosition];
						bool gotValue;
						
						// Each skip line is read by swapping it into the schedule position of the
						// weight cell. The weight line id is put back after the loop, because
						// later reads use the same array.
						foreach (int member in memberToSkip)
						{
							weightIdsForLog[_schedulePosition] = member;
							bsWeightValue = 0;
							gotValue = GetWeightData(weightIdsForLog, ref bsWeightValue);
							
							if (gotValue)
							{
								weightValue -= bsWeightValue;
								realValue -= bsWeightValue;
							}
						}

						// Restores the weight line so the rest of the method reads the original
						// weight cell again.
						weightIdsForLog[_schedulePosition] = tempMemId;
					}

					// On a hierarchical unit dimension, the weight of each unit returned by
					// GetSkipMembers is also removed from both totals. Each such unit's value
					// first has its own skip-line values taken off, so those lines are not
					// subtracted twice.
					Dimension unitDim = (Dimension) _allDimensionsInfo[_unitPosition];
					if (string.Compare(unitDim.DimensionShape, "H", true) == 0)
					{
						HierDimension unit = (HierDimension)_allDimensionsInfo[_unitPosition];
						ArrayList unitMemberToSkip = unit.GetSkipMembers(weightIdsForLog[_unitPosition]);
						
						// Example: weight 800, unit skip member worth 300, of which 50 sits on a
						// skip line. 250 is subtracted from both the weight and the target.
						if (unitMemberToSkip != null && unitMemberToSkip.Count != 0)
						{
							double scBsWeightValue = 0;
							double bsWeightValue = 0;
							bool getValue = false;
							
							int tempUnitMemId = weightIdsForLog[_unitPosition];
							int tempScheduleMemId = weightIdsForLog[_schedulePosition];
							// The unit and schedule ids are swapped per skipped unit and restored
							// after the loop.
							foreach (int memberId in unitMemberToSkip)
							{
								weightIdsForLog[_unitPosition] = memberId;
								weightIdsForLog[_schedulePosition] = tempScheduleMemId;
								bsWeightValue = 0;
								
								getValue = GetWeightData(weightIdsForLog, ref bsWeightValue);

								if (memberToSkip != null && memberToSkip.Count != 0)
								{
									foreach (int member in memberToSkip)
									{
										weightIdsForLog[_schedulePosition] = member;
										scBsWeightValue = 0;

										getValue = GetWeightData(weightIdsForLog, ref scBsWeightValue);
										if (getValue)
										{
											bsWeightValue -= scBsWeightValue;
										}
									}
								}

								weightValue -= bsWeightValue;
								realValue -= bsWeightValue;
							}
							
							weightIdsForLog[_unitPosition] = tempUnitMemId;
							weightIdsForLog[_schedulePosition] = tempScheduleMemId;
						}
					}

					// A weight that nets to zero gives ratio 0. RatioSpreadData then multiplies
					// every leaf weight value by 0, and the same-slice early return below is
					// skipped.
					if (weightValue == 0)
					{
                        ratio = 0;
					}
					else
					{
						// A weight on another currency or rate set is translated, like the target,
						// before dividing, so the ratio compares values in the same terms.
						if (WeightOnDifferentCurrencyOrRateSet(weightIdsForLog))
						{
							int scheduleIdInWeight = -100;
							int periodIdInWeight = -100;
							PeriodDimension periodDim = null;


							// The weight's period and line decide the periodicity and the
							// translation path used for both values.
							periodDim = (PeriodDimension)_allDimensionsInfo[_periodPosition];
							periodIdInWeight = weightIdsForLog[_periodPosition];
							scheduleIdInWeight = weightIdsForLog[_schedulePosition];

							// Translator setup order: translation information for both cells,
							// sibling periods of the weight period's periodicity, then exchange
							// rates for both cells. The translate calls below depend on all three.
							_translator.LoadTranslationInformation(_realMemIds, _allDimensionsInfo);
							_translator.LoadTranslationInformation(weightIdsForLog, _allDimensionsInfo);

							// The periodicity of the weight period also serves the target, so both
							// periods are expected to be at the same level.
							int periodicity = periodDim.GetPeriodicityId(periodIdInWeight);
							_translator.GetSiblingPeriods(_allDimensionsInfo, periodicity);

							_translator.LoadXchangeRate(_allDimensionsInfo, _realMemIds);
							_translator.LoadXchangeRate(_allDimensionsInfo, weightIdsForLog);

							double targetLocalValue;
							double weightLocalValue;
							// Average-rate lines are translated per whole period row. The row's
							// facts are loaded and converted to foreign currency, one period
							// column is overwritten with the value, the row is converted back, and
							// that column is read. This runs for the target and then for the
							// weight.
							if(_translator.IsAverageRateTranslationLine(scheduleIdInWeight))
							{
								periodIdInWeight = _realMemIds[_periodPosition];

								_translator.LoadFactData(_allDimensionsInfo, _realMemIds, null, null, false);
								_translator.GetFactData(_allDimensionsInfo, _realMemIds);
								_translator.GetSourceTargetXchangeRate(_realMemIds, _allDimensionsInfo);
								_translator.TranslateWithAverageRateIntoForeignCurrency();
								_translator.PutDataToCache(periodDim.GetColumnName(periodIdInWeight), realValue);
								_translator.TranslateWithAverageRateIntoLocalCurrency(true);
								targetLocalValue = _translator.GetPeriodValue(periodDim.GetColumnName(periodIdInWeight));
								

								periodIdInWeight = weightIdsForLog[_periodPosition];
								_translator.LoadFactData(_allDimensionsInfo, weightIdsForLog, null, null, false);
								_translator.GetFactData(_allDimensionsInfo, weightIdsForLog);
								_translator.GetSourceTargetXchangeRate(weightIdsForLog, _allDimensionsInfo);
								_translator.TranslateWithAverageRateIntoForeignCurrency();
								_translator.PutDataToCache(periodDim.GetColumnName(periodIdInWeight), weightValue);
								_translator.TranslateWithAverageRateIntoLocalCurrency(true);
								weightLocalValue = _translator.GetPeriodValue(periodDim.GetColumnName(periodIdInWeight));
								
							}
							else
							{
								// Other lines are translated value by value for their own cell.
								targetLocalValue = _translator.TranslateIntoLocalCurrency(_realMemIds, _allDimensionsInfo, realValue);
								weightLocalValue = _translator.TranslateIntoLocalCurrency(weightIdsForLog, _allDimensionsInfo, weightValue);
							}

							// weightLocalValue is the translated weight. A translated weight of 0
							// is not checked here, unlike the untranslated weightValue above.
							ratio = targetLocalValue / weightLocalValue;
						}
						else
						{
							ratio = realValue / weightValue;
						}
						
						// When the weight cell is the target cell, a ratio within 1e-8 of 1 means
						// the target already holds the value, so nothing is written. Example:
						// realValue 500 and weightValue 500 give ratio 1 and an early return. A
						// ratio of 0 or less always goes on to the spread.
						if (!WeightOnOtherDataSlice(weightIdsForLog))
						{
							if (ratio > 0)
							{
								double tempValue;
								if (ratio > 1)
								{
									tempValue = ratio - 1;
								}
								else
								{
									tempValue = 1 - ratio;
								}

								if (tempValue.CompareTo(0.00000001) < 0)
								{
                                    TraceFormat.Verbose(string.Format("For cell '{0}', its targe value / original value ratio is 1.", logInfo.ToString()), "TopDownSpread");
									return;
								}
							}							
						}
					}				
				}
				// -1 makes RatioSpreadData loop over every periodicity in the schedule's
				// periodicity cache.
				if (!evenSpread)
				{
					TraceFormat.Verbose(string.Format("Ratio spread for cell '{0}'.", logInfo.ToString()), "TopDownSpread");
					RatioSpreadData(ratio, weightIdsForLog, -1);
				}
				else
				{
					TraceFormat.Verbose(string.Format("Even spread for cell: '{0}'.", logInfo.ToString()), "TopDownSpread");
					EvenSpreadData(realValue);
				}
			}
			catch(Exception e)
			{
				_message = e.Message;
				TraceFormat.Exception(string.Format("Error occured in SpreadCell for cell '{0}'.", logInfo.ToString()), e);
				throw e;
			}
			#endregion		
		}


		/// <summary>
		///  Spread value for the target cell.
		/// </summary>
		/// <param name="members">The members for the target cell, the order will be the same as the order when calling BeginTopDownSpread.</param>
		/// <param name="realValue">The value to be spread.</param>
		/// <param name="level">Specifies which top-down method is in use. 0 means spreading will use each member's id in weight for writing.
		/// Other value means spreading to leaf members.
		/// </param>
		public void SpreadCell(int[] members, double realValue, int level)
		{
			#region Preparing Work
			// Id-based spread of one target cell. When level is 0 it writes the given cell
			// directly; otherwise it follows the same path as the name-based overload: validate,
			// compute the ratio, then ratio or even spread.
			StringBuilder logInfo = new StringBuilder();

			try
			{
				#region reload target member id
				if (members == null || members.Length == 0)
				{
					throw new ArgumentNullException("members");
				}

				// Ids are packed the same way as weight ids: caller indexes in
				// skipMemberNamePosition are dropped and the remaining ids fill positions in
				// order. The log text is built along the way.
				_realMemIds = new int[_allDimensionsInfo.Count];
				int position = 0;
				for (int i = 0; i < members.Length; i++)
				{
					if(skipMemberNamePosition == null || !skipMemberNamePosition.Contains(i))
					{
						_realMemIds[position] = members[i];

						logInfo.Append(string.Format("{0}.{1};", ((Dimension)_allDimensionsInfo[position]).DimensionName, _realMemIds[position].ToString()));
						position++;
					}					
				}
				#endregion 
				
				//log target cell's information
				_cellInformation = logInfo.ToString();

				//Check if local currency is selected
				if (_realMemIds[_currencyPosition] == 0)
				{
					_localCurrency = true;
				}
				else
				{
					_localCurrency = false;
				}

				//if top levele, just directly write the value to the selected cell.
				if (level == 0)
				{					
					// Level 0 writes to the given cell without validation or leaf expansion.
					// Period members are loaded because WriteCell needs period column names and
					// periodicities. Properties of the target unit and line are loaded first as
					// well.
					PeriodDimension period = (PeriodDimension)_allDimensionsInfo[_periodPosition];
					period.LoadMemberInfo();
					
					int unitMbrId = _realMemIds[_unitPosition];
					ArrayList memList = new ArrayList();
					memList.Add(unitMbrId);
					
					Dimension unitDim = (Dimension)_allDimensionsInfo[_unitPosition];
					unitDim.LoadMemberProperty(memList);

					int lineMbrId = _realMemIds[_schedulePosition];
					Dimension lineDim = (Dimension)_allDimensionsInfo[_schedulePosition];
					memList.Clear();
					memList.Add(lineMbrId);
					lineDim.LoadMemberProperty(memList);

					// WriteCell applies the focus range and, outside local currency, translation
					// before storing.
					WriteCell(realValue);
					return;
				}

				//Initiate weight ids for log information
				int[] weightIdsForLog = new int[_allDimensionsInfo.Count];
				// Weight id where given, otherwise the target id, as in the name-based overload.
				for (int i = 0; i < weightIdsForLog.Length; i++)
				{
					if (_weightMemIds == null || _weightMemIds[i] == -100)
					{
						weightIdsForLog[i] = _realMemIds[i];
					}
					else
					{
						weightIdsForLog[i] = _weightMemIds[i];
					}
				}

				// Must follow the _realMemIds rebuild above and precede ValidateMembers.
				LoadMemberInfo();

				#endregion 

				//Check if the cell is all-leaf or the target cell contains invalid members
				ValidateResult result = ValidateMembers(weightIdsForLog);
				// NotSupported and AllLeaf are handled as in the name-based overload: an
				// exception, or a direct WriteCell.
				if (result == ValidateResult.NotSupported)
				{
					throw new ArgumentException("The weight currency is 'Local' and the target is parent node. It is not supported by the system.");
				}
				if (result == ValidateResult.AllLeaf)
				{
					TraceFormat.Verbose(string.Format("Cell '{0}' is a all leaf member.", logInfo.ToString()), "TopDownSpread");
					WriteCell(realValue);
					return;
				}

#region Calulate weight
				//Do spread
				double weightValue = 0;
				bool hasWeight = false;
				bool evenSpread = false;
				double ratio = 1;

				//Get weight value.
				hasWeight = GetWeightData(weightIdsForLog, ref weightValue);

				//Check if there is a value exist for weight cell
				//If there is no weight value, spread evenly
				if (!hasWeight)
				{
					// No weight row or a null weight leads to an even spread of the full target
					// value.
					evenSpread = true;
				}
				else
				{
					// Skip lines and skipped units are subtracted from both weight and target
					// exactly as in the name-based overload, swapping ids in weightIdsForLog and
					// restoring them.
					ScheduleDimension schedule = (ScheduleDimension)_allDimensionsInfo[_schedulePosition];	
					ArrayList memberToSkip = schedule.GetSkipLines(weightIdsForLog[_schedulePosition]);
					if (memberToSkip != null && memberToSkip.Count != 0)
					{
						double bsWeightValue = 0;
						int tempMemId = weightIdsForLog[_schedulePosition];
						bool gotValue = false;
						
						foreach (int member in memberToSkip)
						{
							weightIdsForLog[_schedulePosition] = member;
							bsWeightValue = 0;
							gotValue = GetWeightData(weightIdsForLog, ref bsWeightValue);
							
							if (gotValue)
							{
								weightValue -= bsWeightValue;
								realValue -= bsWeightValue;
							}
						}

						weightIdsForLog[_schedulePosition] = tempMemId;
					}

					// Only a hierarchical unit dimension can have skip members; a flat one is left
					// untouched.
					Dimension unitDim = (Dimension) _allDimensionsInfo[_unitPosition];
					if (string.Compare(unitDim.DimensionShape, "H", true) == 0)
					{
						HierDimension unit = (HierDimension)_allDimensionsInfo[_unitPosition];
						ArrayList unitMemberToSkip = unit.GetSkipMembers(weightIdsForLog[_unitPosition]);
						
						if (unitMemberToSkip != null && unitMemberToSkip.Count != 0)
						{
							double scBsWeightValue = 0;
							double bsWeightValue = 0;
							bool getValue = false;
						
							int tempUnitMemId = weightIdsForLog[_unitPosition];
							int tempScheduleMemId = weightIdsForLog[_schedulePosition];
							foreach (int memberId in unitMemberToSkip)
							{
								weightIdsForLog[_unitPosition] = memberId;
								weightIdsForLog[_schedulePosition] = tempScheduleMemId;
								bsWeightValue = 0;
								
								getValue = GetWeightData(weightIdsForLog, ref bsWeightValue);

								if (memberToSkip != null && memberToSkip.Count != 0)
								{
									foreach (int member in memberToSkip)
									{
										weightIdsForLog[_schedulePosition] = member;
										scBsWeightValue = 0;

										getValue = GetWeightData(weightIdsForLog, ref scBsWeightValue);
										if (getValue)
										{
											bsWeightValue -= scBsWeightValue;
										}
									}
								}

								weightValue -= bsWeightValue;
								realValue -= bsWeightValue;
							}
							
							weightIdsForLog[_unitPosition] = tempUnitMemId;
							weightIdsForLog[_schedulePosition] = tempScheduleMemId;
						}
					}

					// A net weight of zero gives ratio 0, which writes zeros over the leaf cells
					// that have a weight value.
					if (weightValue == 0)
					{
                        ratio = 0;
					}
					else
					{
						// Translated ratio for a weight on another currency or rate set.
						// Average-rate lines go through the period-row path; other lines through
						// TranslateIntoLocalCurrency.
						if (WeightOnDifferentCurrencyOrRateSet(weightIdsForLog))
						{
							int scheduleIdInWeight = -100;
							int periodIdInWeight = -100;
							PeriodDimension periodDim = null;

							periodDim = (PeriodDimension)_allDimensionsInfo[_periodPosition];
							periodIdInWeight = weightIdsForLog[_periodPosition];
							scheduleIdInWeight = weightIdsForLog[_schedulePosition];

							_translator.LoadTranslationInformation(_realMemIds, _allDimensionsInfo);
							_translator.LoadTranslationInformation(weightIdsForLog, _allDimensionsInfo);

							int periodicity = periodDim.GetPeriodicityId(periodIdInWeight);
							_translator.GetSiblingPeriods(_allDimensionsInfo, periodicity);

							_translator.LoadXchangeRate(_allDimensionsInfo, _realMemIds);
							_translator.LoadXchangeRate(_allDimensionsInfo, weightIdsForLog);

							double targetLocalValue;
							double weightLocalValue;
							if(_translator.IsAverageRateTranslationLine(scheduleIdInWeight))
							{
								periodIdInWeight = _realMemIds[_periodPosition];

								_translator.LoadFactData(_allDimensionsInfo, _realMemIds, null, null, false);
								_translator.GetFactData(_allDimensionsInfo, _realMemIds);
								_translator.GetSourceTargetXchangeRate(_realMemIds, _allDimensionsInfo);
								_translator.TranslateWithAverageRateIntoForeignCurrency();
								_translator.PutDataToCache(periodDim.GetColumnName(periodIdInWeight), realValue);
								_translator.TranslateWithAverageRateIntoLocalCurrency(true);
								targetLocalValue = _translator.GetPeriodValue(periodDim.GetColumnName(periodIdInWeight));
								

								periodIdInWeight = weightIdsForLog[_periodPosition];
								_translator.LoadFactData(_allDimensionsInfo, weightIdsForLog, null, null, false);
								_translator.GetFactData(_allDimensionsInfo, weightIdsForLog);
								_translator.GetSourceTargetXchangeRate(weightIdsForLog, _allDimensionsInfo);
								_translator.TranslateWithAverageRateIntoForeignCurrency();
								_translator.PutDataToCache(periodDim.GetColumnName(periodIdInWeight), weightValue);
								_translator.TranslateWithAverageRateIntoLocalCurrency(true);
								weightLocalValue = _translator.GetPeriodValue(periodDim.GetColumnName(periodIdInWeight));
								
							}
							else
							{
								targetLocalValue = _translator.TranslateIntoLocalCurrency(_realMemIds, _allDimensionsInfo, realValue);
								weightLocalValue = _translator.TranslateIntoLocalCurrency(weightIdsForLog, _allDimensionsInfo, weightValue);
							}


							// Both sides are in the same terms here, so the ratio compares like
							// values.
							ratio = targetLocalValue / weightLocalValue;
							
						}
						else
						{
							ratio = realValue / weightValue;
						}

						// Same-slice shortcut: a ratio within 1e-8 of 1 returns without writing.
						if (!WeightOnOtherDataSlice(weightIdsForLog))
						{
							if (ratio > 0)
							{
								double tempValue;
								if (ratio > 1)
								{
									tempValue = ratio - 1;
								}
								else
								{
									tempValue = 1 - ratio;
								}

								if (tempValue.CompareTo(0.00000001) < 0)
								{
                                    TraceFormat.Verbose(string.Format("For cell '{0}', its targe value / original value ratio is 1.", logInfo.ToString()), "TopDownSpread");
									return;
								}
							}							
						}
					}
				}
#endregion
				#region Do Spread
				// The ratio spread scales existing weight rows; the even spread writes value
				// divided by the number of cells and periods.
				if (!evenSpread)
				{
					TraceFormat.Verbose(string.Format("Ratio spread for cell '{0}'.", logInfo.ToString()), "TopDownSpread");
					RatioSpreadData(ratio, weightIdsForLog, -1);
				}
				else
				{
					TraceFormat.Verbose(string.Format("Even spread for cell '{0}'.", logInfo.ToString()), "TopDownSpread");
					EvenSpreadData(realValue);
				}
				#endregion
			}
			catch(Exception e)
			{
				_message = e.Message;
				TraceFormat.Exception(string.Format("Error occured in SpreadCell for cell '{0}'.", logInfo.ToString()), e);
				throw;
			}		
		}

		/// <summary>
		/// It should be called at the end of the top down spreading.
		/// </summary>
		public void EndTopDownSpread()
		{
			// Resets session state so a later BeginTopDownSpread starts clean. The dimension list,
			// ids, translator and focus ranges are dropped and the connection is closed and
			// disposed. _restrictedUser, _version65Older, the dimension positions and
			// skipMemberNamePosition keep their values.
			try
			{
				if (_allDimensionsInfo != null)
				{
					_allDimensionsInfo.Clear();
				}
				_schema = null;
				_message = null;
				_password = null;
				_periodYearDimension = null;
				_periodYearSeparator = null;
				_mergePeriodYear = false;
				_isSqlServer = true;
				_localCurrency = false;
				_weightMemIds = null;
				_realMemIds = null;
				_translator = null;

				if (_focusRange != null)
				{
					_focusRange.Clear();
				}

				// Close only when the state reads "Open"; Dispose runs whenever a connection
				// exists.
				if (_connection != null && String.Compare(_connection.State.ToString(), "Open", true) == 0)
				{
					_connection.Close();
				}
				if (_connection != null)
				{
					_connection.Dispose();
				}
			}
			catch (Exception e)
			{
				_message = e.Message;
				TraceFormat.Exception("Error occured in EndTopDownSpread.", e);
				throw e;
			}
		}

		/// <summary>
		/// Overrides Finalize.
		/// </summary>
		~TopDownSpread()
		{
			// Closes and disposes the connection when the object is collected without
			// EndTopDownSpread having done so.
			if (_connection != null && String.Compare(_connection.State.ToString(), "Open", true) == 0)
			{
				_connection.Close(); 
			}
			
			if (_connection != null)
			{
				_connection.Dispose();
			}
		}

	
		#region helper methods
		/// <summary>
		/// Make a connection to the database server.
		/// </summary>
		/// <param name="server">Server name.</param>
		/// <param name="databaseType">Specifies database type, e.g. 'SQL Server' means SQL OLEDB data provider and anything else means Oracle OLEDB data provider.</param>
		/// <param name="schema">Database schema.</param>
		/// <param name="user">Database user name.</param>
		/// <param name="password">The password for user to access the database.</param>
		private void MakeConnection(string server, string databaseType, string schema, string user, string password)
		{
			// Builds an OLE DB connection string from the database type, credentials, schema and
			// server, then opens it. It also sets _schema, _isSqlServer and _password as side
			// effects that later methods rely on.
			bool logInUsingWindowsNT = false;
			string connectionStr = null;

			_schema = schema;

			#region check
			if (server == null)
			{
				throw new ArgumentNullException("server");
			}

			if (databaseType == null)
			{
				throw new ArgumentNullException("databaseType");
			}			

            // Exact string match picks the provider. Any value other than the three SQL Server
            // names selects the Oracle OLE DB provider.
            if (databaseType == "SQL Server")
            {
                connectionStr = "provider = SQLOLEDB";
                _isSqlServer = true;
            }
            else if (databaseType == "SQL Native Client")
            {
                connectionStr = "provider = SQLNCLI";
                _isSqlServer = true;
            }
            else if (databaseType == "SQL Server Native Client 10.0")
            {
                connectionStr = "Provider=SQLNCLI10.1";
                _isSqlServer = true;
            }
            else
            {
                connectionStr = "provider = OraOLEDB.Oracle";
                _isSqlServer = false;
            }

			// Integrated login only when both user and password are null or empty. A user without
			// a password gets user id plus an empty password.
			if (user == null || user == "")
			{
				if (password == null || password == "")
				{
					logInUsingWindowsNT = true;
				}
			}
			
			#endregion
			if (logInUsingWindowsNT)
			{
				connectionStr += ";Trusted_Connection=Yes";
			}
			else
			{									
				connectionStr += ";user id = " + user;
				connectionStr += "; password = " + password;
			}

			// Only SQL Server gets an initial catalog. Oracle relies on the schema prefix that
			// every query in this class puts before its table names.
			if (_isSqlServer)
			{
				connectionStr += "; initial catalog = " + _schema;
			}																

			connectionStr += "; data source = " + server;
			
			//create connection and open the database
			_connection = new OleDbConnection(connectionStr);
			_connection.Open();				

			TraceFormat.Info(string.Format("Connection is open using connection string '{0}'.", _connection.ConnectionString), "TopDownSpread");
			// Stored only after Open succeeds, so a failed open leaves the previous password.
			_password = password;
		}

		/// <summary>
		/// Check wheter merge period and year is selected and obtain period year information from data.
		/// </summary>
		private void CheckMergePeriodYear()
		{
			// Reads the merge flag, the merged dimension name and the separator from sys_params in
			// one query. Parameter names are compared case-insensitively, and a missing or null
			// row leaves that field at its previous value.
			StringBuilder selectAll = new StringBuilder();
			selectAll.Append("select param_value, param_name  from ");
			selectAll.Append(string.Format("{0}.sys_params ", _schema));
			selectAll.Append("where param_name in ('MergePeriodYear', 'PeriodYearDimension', 'PeriodYearSeparator')");

			OleDbCommand selectAllCommand = new OleDbCommand(selectAll.ToString(), _connection);
			OleDbDataReader aReader = selectAllCommand.ExecuteReader();
			while (aReader.Read())
			{
				if (String.Compare(aReader["param_name"].ToString(), "mergePeriodYear", true) == 0
					&& aReader["param_value"] != DBNull.Value)
				{
					// Any value other than "y" (any case) turns merging off.
					if (String.Compare(aReader["param_value"].ToString(), "y", true) == 0)
					{
						_mergePeriodYear = true;
						TraceFormat.Info("Period Year is Merged.", "TopDownSpread");
					}
					else
					{
						_mergePeriodYear = false;
						TraceFormat.Info("Period Year is not Merged.", "TopDownSpread");
					}
				}
				
				if (String.Compare(aReader["param_name"].ToString(), "PeriodYearDimension", true) == 0
					&& aReader["param_value"] != DBNull.Value)
				{
					_periodYearDimension = aReader["param_value"].ToString();
				}
			
				if (String.Compare(aReader["param_name"].ToString(), "PeriodYearSeparator", true) == 0
					&& aReader["param_value"] != DBNull.Value)
				{
					_periodYearSeparator = aReader["param_value"].ToString();
				}
			}

			aReader.Close();
			selectAllCommand.Dispose();
		}

		/// <summary>
		/// Load dimension matadata to make sure the dimension order are the same as those in the dimensions parameter.
		/// </summary>
		/// <param name="dimensions">The dimensions.</param>
		private void LoadDimensionInfo(string[] dimensions)
		{
			#region prepare
			// Lists the dimensions of every fact with type 'P'. The result is then walked once per
			// caller dimension name, so the order of _allDimensionsInfo follows the caller, not
			// the database.
			StringBuilder allDataSetSQL = new StringBuilder();
			allDataSetSQL.Append(string.Format("select d.{0}, d.{1}, d.{2}, d.{3}, d.{4}, d.{5} ", "dim_id", "dim_name", "dim_type", "dim_shape", "dim_table", "dim_col_name"));
			allDataSetSQL.Append(string.Format("from {0}.facts_x_dims fxd, {1}.dimensions d, {2}.facts f ", _schema, _schema, _schema));
			allDataSetSQL.Append("WHERE f.fact_type = 'P' and f.fact_id = fxd.fact_id and fxd.dim_id = d.dim_id");

			DataSet dsDimInfo = new DataSet("Dimensions");
			OleDbDataAdapter allDataSetAdapter = new OleDbDataAdapter(allDataSetSQL.ToString(), _connection);
			allDataSetAdapter.Fill(dsDimInfo, "DimInfo");
			int dimInfoRowCount = dsDimInfo.Tables["DimInfo"].Rows.Count;
			int totalDim = dimensions.Length;
			if (_mergePeriodYear)
				totalDim += 1;

			bool find = false;
			DataRow dr = null;
			Dimension dim = null;
			_allDimensionsInfo = new ArrayList();
			skipMemberNamePosition = null;
			#endregion

			for (int j = 0; j < dimensions.Length; j++)
			{
				find = false;
				// The merged period-year name creates two entries: the first PERIOD row, then the
				// first YEAR row. LoadMemberIds relies on the year sitting at period position + 1.
				if (_mergePeriodYear && String.Compare(dimensions[j], _periodYearDimension, true) == 0)
				{
					for (int i = 0; i < dimInfoRowCount; i++)
					{
						dr = dsDimInfo.Tables["DimInfo"].Rows[i];
						if (String.Compare(dr["dim_type"].ToString(), "PERIOD", true) == 0)
						{
							dim = new PeriodDimension(_connection, 
								Convert.ToInt32(dr["dim_id"]),
								dr["dim_type"].ToString(),
								dr["dim_name"].ToString(),
								dr["dim_shape"].ToString(),
								dr["dim_table"].ToString(),
								dr["dim_col_name"].ToString(),
								_schema);

							_periodPosition = _allDimensionsInfo.Count;
							_allDimensionsInfo.Add(dim);
							break;
						}
					}

					for (int i = 0; i < dimInfoRowCount; i++)
					{
						dr = dsDimInfo.Tables["DimInfo"].Rows[i];
						if (String.Compare(dr["dim_type"].ToString(), "YEAR", true) == 0)
						{
							dim = new YearDimension(_connection, 
								Convert.ToInt32(dr["dim_id"]),
								dr["dim_type"].ToString(),
								dr["dim_name"].ToString(),
								dr["dim_shape"].ToString(),
								dr["dim_table"].ToString(),
								dr["dim_col_name"].ToString(),
								_schema);

							_allDimensionsInfo.Add(dim);
							break;
						}
					}
				}
				else
				{
				
					// Case-insensitive name lookup. The first matching row wins, which also
					// matters if several 'P' facts share a dimension.
					for (int i=0; i < dimInfoRowCount; i++)
					{
						dr = dsDimInfo.Tables["DimInfo"].Rows[i];
						string name = (string) dr["dim_name"];
						if (String.Compare(name, dimensions[j], true) == 0)
						{
							find = true;
							break;	
						}
					}

					// An unknown name is remembered by its caller index and gets no entry. Member
					// arrays passed later skip the same index.
					if (!find)
					{
						if (skipMemberNamePosition == null)
						{
							skipMemberNamePosition = new ArrayList();
						}
						skipMemberNamePosition.Add(j);						
						continue;
					}

					string type = (string) dr["dim_type"];
					// The type decides the class. PERIOD and SCHEDULE record their positions, and
					// so do ORGANIZATIONSTRUCTURE and CURRENCY in the default branch. Other types
					// become a flat Dimension when the shape is "F" and a HierDimension otherwise.
					switch (type.ToUpper())
					{
						case "PERIOD":
							dim = new PeriodDimension(_connection, 
								Convert.ToInt32(dr["dim_id"]),
								dr["dim_type"].ToString(),
								dr["dim_name"].ToString(),
								dr["dim_shape"].ToString(),
								dr["dim_table"].ToString(),
								dr["dim_col_name"].ToString(),
								_schema);
							_periodPosition = _allDimensionsInfo.Count;
							break;
						case "YEAR":
							dim = new YearDimension(_connection, 
								Convert.ToInt32(dr["dim_id"]),
								dr["dim_type"].ToString(),
								dr["dim_name"].ToString(),
								dr["dim_shape"].ToString(),
								dr["dim_table"].ToString(),
								dr["dim_col_name"].ToString(),
								_schema);
							break;
						case "SCHEDULE":
							dim = new ScheduleDimension(_connection, 
								Convert.ToInt32(dr["dim_id"]),
								dr["dim_type"].ToString(),
								dr["dim_name"].ToString(),
								dr["dim_shape"].ToString(),
								dr["dim_table"].ToString(),
								dr["dim_col_name"].ToString(),
								_schema);
							_schedulePosition = _allDimensionsInfo.Count;
							break;
						default:
							if (String.Compare(type, "ORGANIZATIONSTRUCTURE", true) == 0)
							{
								_unitPosition = _allDimensionsInfo.Count;
							}

							if (String.Compare(type, "CURRENCY", true) == 0)
							{
								_currencyPosition = _allDimensionsInfo.Count;
							}

							if (String.Compare((string)dr["dim_shape"], "F", true) == 0)
							{
								dim = new Dimension(_connection, 
									Convert.ToInt32(dr["dim_id"]),
									dr["dim_type"].ToString(),
									dr["dim_name"].ToString(),
									dr["dim_shape"].ToString(),
									dr["dim_table"].ToString(),
									dr["dim_col_name"].ToString(),
									_schema);										
							}
							else
							{													
								dim = new HierDimension(_connection, 
									Convert.ToInt32(dr["dim_id"]),
									(string)dr["dim_type"],
									dr["dim_name"].ToString(),
									(string)dr["dim_shape"],
									(string)(dr["dim_table"]),
									(string)dr["dim_col_name"],
									_schema);
							}
							break;
					}

					_allDimensionsInfo.Add(dim);
				}
			}
		}

		/// <summary>
		/// Get member Id by member name in the dimension.
		/// </summary>
		/// <param name="memberNames">The member names.</param>
		/// <param name="type">The type of member names.</param>
		private void LoadMemberIds(string[] memberNames, LoadMemIdsType type)
		{	
			// Converts caller member names into ids in the target or weight array. j walks the
			// caller's array while position walks _allDimensionsInfo; the two differ by skipped
			// names and by the extra year position when merging.
			string memberName;
			int memId;
			Dimension dim = null;

			if (type == LoadMemIdsType.Weight)
			{
				// A new array per call, so ids from a previous cell never carry over.
				_weightMemIds = new int[_allDimensionsInfo.Count];
			}
			else
			{
				_realMemIds = new int[_allDimensionsInfo.Count];
			}
			int position = 0;
			bool mergedField = false;
			string period = null;
			string year = null;
			int yearid = -100;
			for (int j = 0; j < memberNames.Length; j++)
			{
				if (skipMemberNamePosition == null || !skipMemberNamePosition.Contains(j))
				{
					mergedField = false;
					dim = (Dimension)_allDimensionsInfo[position];
					memberName = memberNames[j];
					
					if (_mergePeriodYear && String.Compare(dim.DimensionType, "PERIOD", true) == 0)
					{
						mergedField = true;
					}

					// A missing target member is an error. A missing weight member becomes -100,
					// meaning "use the target's member" later.
					if (memberName == null)
					{
						if (type == LoadMemIdsType.Real)
						{
							ArgumentOutOfRangeException argEx = new ArgumentOutOfRangeException("Dimension", dim.DimensionName, "Missing target member specification");
							throw argEx;
						}
	
						memId = -100;
					}
					else if (mergedField)
					{
						// Splits at the last separator. Example with separator "/": "P3/Y2" has
						// the separator at index 2, giving period "P3" = Substring(0, 2) and year
						// Substring(3, 5 - 1 - 2 = 2) = "Y2". The year is looked up in the
						// dimension at position + 1.
						int separatorIndex = memberName.LastIndexOf(_periodYearSeparator, memberName.Length);
						if (separatorIndex == -1)
						{
							ApplicationException appEx =  new ApplicationException("Missing member in target specification");
							appEx.Source = "TopDownSpread.LoadMemberIds";
							throw appEx;
						}

						period = memberName.Substring(0, separatorIndex);
						memId = dim.GetMemberId(period);
						year = memberName.Substring(separatorIndex + _periodYearSeparator.Length, memberName.Length - _periodYearSeparator.Length - separatorIndex);
						yearid = ((Dimension)_allDimensionsInfo[position + 1]).GetMemberId(year);
					}
					else
					{
						memId = dim.GetMemberId(memberName);
					}

					if (type == LoadMemIdsType.Weight)
					{
						if (!mergedField)
						{
							_weightMemIds[position] = memId;
							// Weights are only allowed on flat dimensions and on PERIOD. For any
							// other hierarchical dimension, a weight id other than -100 throws.
							if (memId != -100 && string.Compare(dim.DimensionShape, "H", true) == 0 && string.Compare(dim.DimensionType, "PERIOD", true) != 0)
							{
								throw new ArgumentOutOfRangeException("Weight on dimension " + dim.DimensionName + "is not supported.");
							}
						}
						else
						{
							// A merged field fills two slots and moves position forward by two in
							// total.
							_weightMemIds[position] = memId;
							position++;
							_weightMemIds[position] = yearid;
						}

					}
					else
					{
						if (!mergedField)
						{
							_realMemIds[position] = memId;
						}
						else
						{
							_realMemIds[position] = memId;
							position++;
							_realMemIds[position] = yearid;
						}
					}
					position++;
				}				
			}
		}

		/// <summary>
		/// Load the member information into corresponding dimension object.
		/// </summary>
		private void LoadMemberInfo()
		{
			// Loads member data for every dimension in use. Currency and rate-set dimensions are
			// skipped in local currency. Periods load their full set, while schedule and other
			// hierarchical dimensions load around the target member id. Flat dimensions load
			// nothing here.
			for (int i = 0; i < _allDimensionsInfo.Count; i++)
			{
				Dimension dim = (Dimension)_allDimensionsInfo[i];
				
				if (_localCurrency && (String.Compare(dim.DimensionType, "CURRENCY", true) == 0
					|| String.Compare(dim.DimensionType, "EXCHANGERATESET", true) == 0))
				{
					continue;
				}
				
				if (String.Compare(dim.DimensionType, "PERIOD", true) == 0)
				{
					PeriodDimension period = (PeriodDimension)_allDimensionsInfo[i];
					period.LoadMemberInfo();
					continue;
				}

				if (String.Compare(dim.DimensionType, "SCHEDULE", true) == 0)
				{
					ScheduleDimension schedule = (ScheduleDimension)_allDimensionsInfo[i];
					schedule.LoadMemberInfo(_realMemIds[i]);
					continue;
				}

				if (String.Compare(dim.DimensionShape, "H", true) == 0)
				{
					HierDimension hd = (HierDimension)_allDimensionsInfo[i];
					hd.LoadMemberInfo(_realMemIds[i]);
				}
			}
		}

		/// <summary>
		/// Validate Members. 
		/// Exception will thow out if something is not valid.
		/// </summary>
		/// <param name="currentWeightMemIds">The weight ids.</param>
		/// <returns>ValidateResult result which can be Pass, AllLeaf, or NotSupported.</returns>
		private ValidateResult ValidateMembers(int[] currentWeightMemIds)
		{	
			// Decides whether the weight cell is all leaves, checking the weight ids and not the
			// target ids. Only hierarchical dimensions can make it non-leaf: schedule by a
			// down-foot line, period by a non-leaf period, others by a non-leaf member.
			bool allLeaf = true;
			ArrayList neInTopSpreadAllowedDim = null;
                    
			#region Load a list of specific dimensions
			// Collects dimension names of fact 1 whose type is not Year, Period, ExchangeRate,
			// Currency or ExchangeRateSet. These, together with ORGANIZATIONSTRUCTURE, cannot take
			// a parent member under local currency.
			StringBuilder getSpecialDimension = new StringBuilder(100);
			getSpecialDimension.Append("Select d.dim_name, d.dim_type from ");
			getSpecialDimension.Append(_schema);
			getSpecialDimension.Append(".dimensions d where d.dim_id in (select fxd.dim_id from ");
			getSpecialDimension.Append(_schema);
			getSpecialDimension.Append(".facts_x_dims fxd where fxd.fact_id = 1)");

			OleDbCommand getSpecialDimCommand = new OleDbCommand(getSpecialDimension.ToString(), _connection);
			OleDbDataReader getSpecialDimReader = getSpecialDimCommand.ExecuteReader();

			string dimensionName;
			string dimensionType;
			while (getSpecialDimReader.Read())
			{
				dimensionName = getSpecialDimReader.GetString(0);
				dimensionType = getSpecialDimReader.GetString(1);

				if (String.Compare(dimensionType, "Year", true) != 0
					&& String.Compare(dimensionType, "Period", true) != 0
					&& String.Compare(dimensionType, "ExchangeRate", true) != 0
					&& String.Compare(dimensionType, "Currency", true) != 0
					&& String.Compare(dimensionType, "ExchangeRateSet", true) != 0
					)
				{
					if (neInTopSpreadAllowedDim == null)
					{
						neInTopSpreadAllowedDim = new ArrayList();
					}

					neInTopSpreadAllowedDim.Add(dimensionName);
				}
            }

			getSpecialDimReader.Close();
			getSpecialDimCommand.Dispose();
			#endregion
			
			for (int i = 0; i < _allDimensionsInfo.Count; i++)
			{
				// Flat dimensions never change allLeaf, so a cell that is hierarchical only in
				// flat dimensions counts as all-leaf.
				if (String.Compare(((Dimension)_allDimensionsInfo[i]).DimensionShape, "H", true) == 0)
				{
					if (String.Compare(((Dimension)_allDimensionsInfo[i]).DimensionType, "SCHEDULE", true) == 0)
					{
						if (((ScheduleDimension)_allDimensionsInfo[i]).IsDownFootLine(currentWeightMemIds[i]))
						{
							allLeaf = false;
						}
					}
					else
					{
						if (String.Compare(((Dimension)_allDimensionsInfo[i]).DimensionType, "PERIOD", true) == 0)
						{
							if (! ((PeriodDimension)_allDimensionsInfo[i]).IsLeafPeriod(currentWeightMemIds[i]))
							{
								allLeaf = false;
							}
						}
						else
						{
							dimensionName = ((Dimension)_allDimensionsInfo[i]).DimensionName;
							dimensionType = ((Dimension)_allDimensionsInfo[i]).DimensionType;

							if (! ((HierDimension)_allDimensionsInfo[i]).IsLeafMember(currentWeightMemIds[i]))
							{
								allLeaf = false;
								#region cannot top spread to any dimension other than those in getSpeciaiDim
								if ((neInTopSpreadAllowedDim != null && neInTopSpreadAllowedDim.Contains(dimensionName))
                                    || string.Compare(dimensionType, "ORGANIZATIONSTRUCTURE", true) == 0)
								{
									// Returns at once: a parent in a listed dimension while the
									// weight's currency id is 0 ends validation with NotSupported.
									// Example: weight unit is a parent and weight currency is 0.
									if (currentWeightMemIds[_currencyPosition] == 0) //Local currency, top spread not allowed
									{
										return ValidateResult.NotSupported;
									}
								}
								#endregion
							}
						}
					}
				}
			}
			
			if (allLeaf)
			{
				return ValidateResult.AllLeaf;
			}

			return ValidateResult.Pass;
		}

		/// <summary>
		/// Wrtie data back to database's FinLoc tables.
		/// </summary>
		/// <param name="targetValue">The value to be written to the target cell.</param>
		private void WriteCell(double targetValue)
		{
			// Writes one value into the target cell. It builds a column list, a value list and a
			// where clause from _realMemIds, checks the focus range, translates when not local,
			// then tries UPDATE and falls back to INSERT.
			int scheduleId = -1;
			int periodId = -1;
			int yearId = -1;
			int versionId = -1;
			PeriodDimension periodDim = null;
			StringBuilder insertSQL = new StringBuilder();
			StringBuilder updateSQL = new StringBuilder();
			StringBuilder wColName = new StringBuilder();
			StringBuilder vArray = new StringBuilder();
			StringBuilder whereClause = new StringBuilder();
			string periodColName = null;
			
			for (int i = 0; i < _allDimensionsInfo.Count; i++)
			{
				// The period only adds its column name and a "?" placeholder; its id is not part
				// of the row key, since each period is a column.
				if (String.Compare(((Dimension)_allDimensionsInfo[i]).DimensionType, "PERIOD", true) == 0)
				{
					periodId = _realMemIds[i];
					periodColName = ((PeriodDimension)_allDimensionsInfo[i]).GetColumnName(periodId);
					periodDim = (PeriodDimension)_allDimensionsInfo[i];

					if (wColName.Length != 0)
					{
						wColName.Append(" , ");
						vArray.Append(" , ");
					}
					wColName.Append(periodColName);
					vArray.Append("?");
					continue;
				}

				// Currency and exchange-rate-set dimensions never become columns of the written
				// row, whether local or not.
				if (String.Compare(((Dimension)_allDimensionsInfo[i]).DimensionType, "CURRENCY", true) == 0)
				{
					if (_localCurrency)
					{
						continue;
					}

					int currencyId = _realMemIds[i];
					continue;
				}

				if (String.Compare(((Dimension)_allDimensionsInfo[i]).DimensionType, "EXCHANGERATESET", true) == 0)
				{
					if (_localCurrency)
					{
						continue;
					}
                    
					int rateSetId = _realMemIds[i];
					continue;
				}

				if (String.Compare(((Dimension)_allDimensionsInfo[i]).DimensionType, "SCHEDULE", true) == 0)
				{
					scheduleId = _realMemIds[i];
				}

				if (String.Compare(((Dimension)_allDimensionsInfo[i]).DimensionType, "VERSION", true) == 0)
				{
					versionId = _realMemIds[i];
				}

				if (String.Compare(((Dimension)_allDimensionsInfo[i]).DimensionType, "YEAR", true) == 0)
				{
					yearId = _realMemIds[i];
				}

				// Separators are added only when a list already has text, so the first entry has
				// no leading comma or "and".
				if (wColName.Length != 0)
				{
					wColName.Append(" , ");
				}
				
				if (vArray.Length != 0)
				{
					vArray.Append(" , ");
				}

				if (whereClause.Length != 0)
				{
					whereClause.Append(" and ");
				}

				wColName.Append(((Dimension)_allDimensionsInfo[i]).DimensionColName);
				vArray.Append(_realMemIds[i].ToString());

				whereClause.Append(string.Format("{0} = {1}", ((Dimension)_allDimensionsInfo[i]).DimensionColName, _realMemIds[i].ToString()));
			}

			//Get all periodicities that the target period belong
			int periodicity = periodDim.GetPeriodicityId(periodId);
			ArrayList memIds = new ArrayList();
			memIds.Add(periodId);

			ArrayList tryToWritePeriods = null;
			// Only a null result stops the write, which is a year outside the focus range or no
			// open period. A non-null list is not checked for the target period itself.
			tryToWritePeriods = GetWritablePeriods(versionId, yearId, periodicity, memIds);
			if (tryToWritePeriods == null)
			{
				return;
			}

			// Outside local currency the value goes through the translator before being stored.
			// Average-rate lines use the period-row path; other lines use
			// TranslateIntoLocalCurrency.
			if (!_localCurrency)
			{
				_translator.LoadTranslationInformation(_realMemIds, _allDimensionsInfo);
				_translator.GetSiblingPeriods(_allDimensionsInfo, periodicity);
				_translator.LoadXchangeRate(_allDimensionsInfo, _realMemIds);

				if(_translator.IsAverageRateTranslationLine(scheduleId))
				{
					_translator.LoadFactData(_allDimensionsInfo, _realMemIds, null, null, false);
					_translator.GetFactData(_allDimensionsInfo, _realMemIds);
					_translator.GetSourceTargetXchangeRate(_realMemIds, _allDimensionsInfo);
					_translator.TranslateWithAverageRateIntoForeignCurrency();
					_translator.PutDataToCache(periodColName, targetValue);
					_translator.TranslateWithAverageRateIntoLocalCurrency(true);
					targetValue = _translator.GetPeriodValue(periodColName);
				}
				else
				{
					targetValue = _translator.TranslateIntoLocalCurrency(_realMemIds, _allDimensionsInfo, targetValue);	
				}
			}

			// en-US number format puts a period as the decimal separator in the literal embedded
			// in the UPDATE text.
			NumberFormatInfo provider  = new CultureInfo("en-US").NumberFormat;
			string tableName = GetWriteToTableName();
            
			insertSQL.Append(string.Format("INSERT INTO {0}.{1} ", _schema, tableName));
			insertSQL.Append(string.Format("({0}) values ({1})", wColName, vArray));
			updateSQL.Append(string.Format("UPDATE {0}.{1} ", _schema,tableName));
			
			// The UPDATE embeds the value as text. The INSERT below binds it as a Double parameter
			// for the single "?" in the values list.
			updateSQL.Append(string.Format(" SET {0} = {1} WHERE {2}",periodColName, targetValue.ToString(provider), whereClause));
			OleDbCommand writeCMD = new OleDbCommand();
			writeCMD.Connection = _connection;
			writeCMD.CommandText = updateSQL.ToString();

			Ixritra.PM.Diagnostics.TraceFormat.Verbose(string.Format("Update statment for writing leaf cell: {0}", updateSQL.ToString()), "Query");

			// Zero rows updated means the row does not exist yet, so it is inserted.
			if (writeCMD.ExecuteNonQuery() == 0)
			{
				writeCMD.CommandText = insertSQL.ToString();

				Ixritra.PM.Diagnostics.TraceFormat.Verbose(string.Format("Insert statement for writing leaf cell: {0}", insertSQL.ToString()), "Query");
				
				writeCMD.Parameters.Add(periodColName, OleDbType.Double);
				writeCMD.Parameters[periodColName].Value = targetValue;

				writeCMD.ExecuteNonQuery();
			}

			writeCMD.Parameters.Clear();
			writeCMD.Dispose();
		}
		
		/// <summary>
		/// Get weight value.
		/// </summary>
		/// <param name="currentWeightMemIds">The members for each dimension to form a cell.</param>
		/// <param name="weightValue">The return value.</param>
		/// <returns>indicate whther it got value from database.</returns>
		private bool GetWeightData(int[] currentWeightMemIds, ref double weightValue)
		{	
			// Reads one value: the weight cell's period column from FINLOC or FINPER. Returns true
			// only when a non-null value exists, and weightValue is left unchanged otherwise.
			// Callers also use it for skip lines, skip units and opening balances by swapping ids.
			Dimension dim;
			StringBuilder selectSQL = new StringBuilder();
			StringBuilder whereClause = new StringBuilder();
			string periodColName = null;
			for (int i = 0; i < _allDimensionsInfo.Count; i++)
			{
				dim = (Dimension)_allDimensionsInfo[i];
				// Under local currency (weight currency id 0), currency and rate set are left out
				// of the filter, because the local table has no such key.
				if (String.Compare(dim.DimensionType, "CURRENCY", true) == 0 
					&& currentWeightMemIds[_currencyPosition] == 0)
				{
					continue;
				}

				if (String.Compare(dim.DimensionType, "EXCHANGERATESET", true) == 0 
					&& currentWeightMemIds[_currencyPosition] == 0)
				{
					continue;
				}

				// The period becomes the selected column, not a filter.
				if (String.Compare(dim.DimensionType, "PERIOD", true) == 0)
				{
					int targetMemId = _realMemIds[i];
					PeriodDimension periodDim = (PeriodDimension) _allDimensionsInfo[i];
					periodColName = periodDim.GetColumnName(currentWeightMemIds[i]);
					continue;
				}

				if (whereClause.Length != 0)
				{
					whereClause.Append(" and ");
				}
				whereClause.Append(string.Format("{0} = {1}", dim.DimensionColName, currentWeightMemIds[i].ToString()));
			}

			string table = null;
			// Currency id 0 reads FINLOC and anything else reads FINPER.
			if (currentWeightMemIds[_currencyPosition] == 0)
			{
				table = "FINLOC";
			}
			else
			{
				table = "FINPER";
			}
			selectSQL.Append(string.Format("SELECT {0} FROM {1}.{2} ", periodColName, _schema, table));
			selectSQL.Append(string.Format(" WHERE {0}", whereClause));
				
			OleDbCommand getWeightCMD = new OleDbCommand(selectSQL.ToString(), _connection);
			Ixritra.PM.Diagnostics.TraceFormat.Verbose(string.Format("Get Weight Data: {0}.", selectSQL.ToString()), "Query");

			object weightValueObj = null;
			// ExecuteScalar returns null for no row and DBNull for a null column; both count as
			// "no value".
			weightValueObj = getWeightCMD.ExecuteScalar();
				
			getWeightCMD.Dispose();
			if (weightValueObj == DBNull.Value)
			{
				weightValueObj = null;
			}

			if (weightValueObj == null)
			{
				return false;
			}
				
			// The column is unboxed as decimal, so the period columns are expected to come back as
			// a numeric type.
			weightValue = decimal.ToDouble((decimal) weightValueObj);
			
			return true;
		}

		/// <summary>
		/// Do ratio spread for dimension other than Schedule and Unit.
		/// </summary>
		/// <param name="ratio">The Spread Ratio that is based on.</param>
		/// <param name="currentWeightMemIds">The current weight ids.</param>
		/// <param name="currentPeriodicity">The periodicity that the SpreadCell is being done on.</param>		
		private void RatioSpreadData(double ratio, int[] currentWeightMemIds, int currentPeriodicity)
		{
			// Ratio spread. It builds clauses for selecting the weight rows (sourceWhere),
			// updating and inserting target rows (targetWhere, targetColList, targetValueList),
			// and finding target rows without a weight row (targetSliceWhere, notExistWhere).
			// Then, per periodicity, it reads every weight row, scales its period values by the
			// ratio, rounds with a carried remainder, and upserts the matching target row.
			Dimension dim;
			int unitIndex = -1;
			StringBuilder selectColumns = new StringBuilder();
			StringBuilder dimColList = new StringBuilder();
			StringBuilder sourceWhere = new StringBuilder();
			StringBuilder targetColList = new StringBuilder();
			StringBuilder targetValueList = new StringBuilder();
			StringBuilder targetWhere = new StringBuilder();
			StringBuilder notExistWhere = new StringBuilder();
			StringBuilder targetSliceWhere = new StringBuilder();
			StringBuilder selectSQL = new StringBuilder();
			StringBuilder insertSQL = new StringBuilder();
			StringBuilder updateSQL = new StringBuilder();
			StringBuilder selectNotExistMemberSQL = new StringBuilder();
			OleDbCommand selectOC = null;
			OleDbCommand insertOC = null;
			OleDbCommand updateOC = null;
			OleDbCommand tempTableOC = null;
			ArrayList leafSourceScheduleMemId;
			int targetMemId = -100;
			int currentMemId = -100;
			int versionId = -100;
			int yearId = -100;
			PeriodDimension periodDim = null;
			ScheduleDimension scheduleDim = null;
			ArrayList dimPosition = null;
			ArrayList tempTableList = null;
			ArrayList leafMemberList = null;
			ArrayList memberListArray = new ArrayList();
			OleDbTransaction topDownSpreadTranscation = null;
			OleDbConnection tempConnection = null;
			OleDbDataReader readAccFacts = null;
			bool useTranscation = false;
			bool weightOnOtherDataSlice = false;
			bool applyPeriodRatio = false;
			int[] intDimPosition = null;

			try
			{
				selectOC = new OleDbCommand();
				// Timeout 0 means no limit. The select later gets 300 seconds; temp-table work
				// keeps no limit.
				selectOC.CommandTimeout = 0;
				insertOC = new OleDbCommand();
				updateOC = new OleDbCommand();
				tempTableOC = new OleDbCommand();
				tempTableOC.CommandTimeout = 0;
				selectOC.Connection = _connection;
				tempTableOC.Connection = _connection;
				
				dimPosition = new ArrayList();
				tempTableList = new ArrayList();
				leafMemberList = new ArrayList();

				#region build where clauses
				// loop thru each dimension
				int numIterations = -1;
				// Working copy of the weight ids. Positions in dimPosition are overwritten with
				// each row's ids and used for translation and precision lookups.
				intDimPosition = new int[currentWeightMemIds.Length];
				for (int i = 0; i < currentWeightMemIds.Length; i++)
				{
					intDimPosition[i] = currentWeightMemIds[i];
				}

				bool downFootLine = false;
				for (int i = 0; i < _allDimensionsInfo.Count; i++)
				{
					dim =  (Dimension)_allDimensionsInfo[i];
					// Exact uppercase match on DimensionType, unlike the case-insensitive
					// comparisons elsewhere.
					switch (dim.DimensionType)
					{
						case "CURRENCY":
							continue;
						case "EXCHANGERATESET":
							continue;
						// Period ids are noted for later; period columns are built per
						// periodicity.
						case "PERIOD":
							targetMemId = _realMemIds[i];
							currentMemId = currentWeightMemIds[i];
							periodDim = (PeriodDimension)_allDimensionsInfo[i];
							continue;
						case "SCHEDULE":
							dimColList.Append(string.Format(", fd.{0}", dim.DimensionColName));
							scheduleDim = (ScheduleDimension)_allDimensionsInfo[i];

							// When the target line has source lines, the rows of those lines are
							// read and each row is written back under its own line id. The line
							// column therefore becomes a "?" parameter, and the weight counts as
							// being on another slice.
							leafSourceScheduleMemId = scheduleDim.GetSourceLines(_realMemIds[i], false);
							if (sourceWhere.Length != 0)
							{
								sourceWhere.Append(" and ");
							}
							if (targetWhere.Length != 0)
							{
								targetWhere.Append(" and ");
							}
							if (notExistWhere.Length != 0)
							{
								notExistWhere.Append(" and ");
							}
							if (targetSliceWhere.Length != 0)
							{
								targetSliceWhere.Append(" and ");
							}

							targetColList.Append(string.Format(", {0}", scheduleDim.DimensionColName));
							targetValueList.Append(", ");

							notExistWhere.Append(string.Format("fd.{0} = fs.{1}", dim.DimensionColName, dim.DimensionColName)); 

							if (leafSourceScheduleMemId != null && leafSourceScheduleMemId.Count != 0)
							{
								targetValueList.Append("?");
								dimPosition.Add(i);
								weightOnOtherDataSlice = true;
								bool useTempTable = false;

								// 250 or more source lines go into a temp table joined with IN
								// (SELECT ...); fewer are written as OR-ed IN lists of up to 250
								// ids each.
								if (leafSourceScheduleMemId.Count >= 250)
								{
									CreateTempTable(tempTableList, tempTableOC, leafSourceScheduleMemId);									
									numIterations++;
									useTempTable = true;
								}
								else
								{
									memberListArray = CreateMemberListArray(leafSourceScheduleMemId);
									leafMemberList.Add(memberListArray);
								}

								if (useTempTable)
								{											
									sourceWhere.Append(string.Format("{0} in (SELECT MEM_ID FROM {1})", scheduleDim.DimensionColName, tempTableList[numIterations].ToString()));
									targetSliceWhere.Append(string.Format(" fd.{0} in (select mem_id from {1})", scheduleDim.DimensionColName, tempTableList[numIterations].ToString()));
								}
								else
								{
									sourceWhere.Append("(");
									for (int j = 0; j < memberListArray.Count; j++)
									{
										if (j != 0)
										{
											sourceWhere.Append(" or ");
										}
										sourceWhere.Append(string.Format(" {0} in ({1})", scheduleDim.DimensionColName, memberListArray[j]));
									}
									sourceWhere.Append(")");

									targetSliceWhere.Append("(");
									for (int j = 0; j < memberListArray.Count; j++)
									{
										if (j != 0)
										{
											targetSliceWhere.Append(" or ");
										}
										targetSliceWhere.Append(string.Format(" fd.{0} in ({1})", scheduleDim.DimensionColName, memberListArray[j]));
									}
									targetSliceWhere.Append(")");
								}

								selectColumns.Append(string.Format("{0},", dim.DimensionColName));
								targetWhere.Append(string.Format("{0} = ?", scheduleDim.DimensionColName));
								continue;
							}

							// A down-foot target line with no source lines sets downFootLine. The
							// write loop is then skipped, and only the ending-balance pass at the
							// end runs.
							if (scheduleDim.IsDownFootLine(_realMemIds[_schedulePosition]))
							{								
								downFootLine = true;
								continue;
							}

							// A plain line reads from the weight line and writes to the target
							// line.
							sourceWhere.Append(string.Format("{0} = {1}", scheduleDim.DimensionColName, currentWeightMemIds[i].ToString()));
							targetWhere.Append(string.Format("{0} = {1}", scheduleDim.DimensionColName, _realMemIds[i].ToString()));
							targetSliceWhere.Append(string.Format("fd.{0} = {1}", scheduleDim.DimensionColName, _realMemIds[i].ToString())); 
							targetValueList.Append(_realMemIds[i].ToString());
							
							continue;
					}

					if (dim.DimensionType == "ORGANIZATIONSTRUCTURE")
					{
						unitIndex = i;
					}

					dimColList.Append(string.Format(", fd.{0}", dim.DimensionColName));
					// Hierarchical dimensions select rows by the leaf descendants of the target
					// member. Weight ids on these dimensions equal the target ids, because other
					// weights are rejected when loaded. Each row's own id is written back through
					// a parameter.
					if (String.Compare(dim.DimensionShape, "H", true) == 0)
					{
						HierDimension hdim = (HierDimension)_allDimensionsInfo[i];
						ArrayList leafMember = hdim.GetLeafDescendants(_realMemIds[i]);
						
						if (sourceWhere.Length != 0)
						{
							sourceWhere.Append(" and ");
						}
						if (targetWhere.Length != 0)
						{
							targetWhere.Append(" and ");
						}
						if (notExistWhere.Length != 0)
						{
							notExistWhere.Append(" and ");
						}
						if (targetSliceWhere.Length != 0)
						{
							targetSliceWhere.Append(" and ");
						}

						targetColList.Append(string.Format(", {0}", dim.DimensionColName));
						targetValueList.Append(", ");
						notExistWhere.Append(string.Format("fd.{0} = fs.{1}", dim.DimensionColName, dim.DimensionColName)); 
						
						if (leafMember != null && leafMember.Count != 0)
						{
							bool useTempTable = false;
							// Over 250 leaves use a temp table (the schedule branch switches at
							// 250 or more); otherwise OR-ed IN lists are used.
							if (leafMember.Count > 250)
							{
								CreateTempTable(tempTableList, tempTableOC, leafMember);
								numIterations++;
								useTempTable = true;
							}
							else
							{
								memberListArray = CreateMemberListArray(leafMember);
							}
							
							if (useTempTable)
							{
								sourceWhere.Append(string.Format("{0} IN (SELECT MEM_ID FROM {1})", hdim.DimensionColName, tempTableList[numIterations].ToString()));
								
								targetSliceWhere.Append(string.Format("fd.{0} IN (SELECT MEM_ID FROM {1})", hdim.DimensionColName, tempTableList[numIterations].ToString()));
							}
							else
							{
								sourceWhere.Append("(");
								for (int j = 0; j < memberListArray.Count; j++)
								{
									if (j != 0)
									{
										sourceWhere.Append(" or ");
									}
									sourceWhere.Append(string.Format("{0} in ({1})", hdim.DimensionColName, memberListArray[j]));
								}
								sourceWhere.Append(")");

								targetSliceWhere.Append("(");
								for (int j = 0; j < memberListArray.Count; j++)
								{
									if (j != 0)
									{
										targetSliceWhere.Append(" or ");
									}
									targetSliceWhere.Append(string.Format("fd.{0} in ({1})", hdim.DimensionColName, memberListArray[j]));
								}
								targetSliceWhere.Append(")");
							}

							selectColumns.Append(string.Format("{0} , ", dim.DimensionColName));
							targetWhere.Append(string.Format("{0} = ? ", hdim.DimensionColName));
							targetValueList.Append("?");
							dimPosition.Add(i);
						}
						else
						{
							// No leaf descendants: the member is treated as a leaf and fixed in
							// every clause.
							sourceWhere.Append(string.Format("{0} = {1}", hdim.DimensionColName, currentWeightMemIds[i].ToString()));
							targetWhere.Append(string.Format("{0} = {1}", hdim.DimensionColName, _realMemIds[i].ToString()));
							targetSliceWhere.Append(string.Format("fd.{0} = {1}", hdim.DimensionColName, _realMemIds[i].ToString())); 
							targetValueList.Append(_realMemIds[i].ToString());
						}

						continue;
					}	

					// Flat dimensions are fixed to one id. Version and year are kept for the
					// focus-range checks in GetWritablePeriods.
					if (String.Compare(dim.DimensionType, "VERSION", true) == 0)
					{
						versionId = _realMemIds[i];
					}

					if (String.Compare(dim.DimensionType, "YEAR", true) == 0)
					{
						yearId = _realMemIds[i];
					}

					if (sourceWhere.Length != 0)
					{
						sourceWhere.Append(" and ");
					}
					if (targetWhere.Length != 0)
					{
						targetWhere.Append(" and ");
					}
					if (notExistWhere.Length != 0)
					{
						notExistWhere.Append(" and ");
					}
					if (targetSliceWhere.Length != 0)
					{
						targetSliceWhere.Append(" and ");
					}

					// Unqualified column inside the NOT EXISTS subquery, so it refers to fs and
					// pins the weight slice's flat ids.
					notExistWhere.Append(string.Format("{0} = {1}", dim.DimensionColName, currentWeightMemIds[i].ToString()));

					targetColList.Append(string.Format(", {0}", dim.DimensionColName));
					targetValueList.Append(string.Format(", {0}", _realMemIds[i].ToString()));

					//source's value
					sourceWhere.Append(string.Format("{0} = {1}", dim.DimensionColName, currentWeightMemIds[i].ToString()));
					targetSliceWhere.Append(string.Format("fd.{0} = {1}", dim.DimensionColName, _realMemIds[i].ToString()));
					targetWhere.Append(string.Format("{0} = {1}", dim.DimensionColName , _realMemIds[i].ToString()));
				}
				
				#endregion

				//start writing ratio spread
				ArrayList periodicityArray = new ArrayList();
				// -1 spreads every periodicity in the schedule's periodicity cache. A specific id
				// comes from RatioSpreadEndingBalanceData and limits the pass to that periodicity.
				if (currentPeriodicity == -1)
				{
					foreach (int periodicityId in scheduleDim.PeriodicityCache.Keys)
					{
						periodicityArray.Add(periodicityId);
					}
				}
				else
				{
					periodicityArray.Add(currentPeriodicity);
				}

				StringBuilder logInformation = new StringBuilder();
				logInformation.Append(string.Format("Ratio Spread Cell '{0}': \n", _cellInformation.ToString()));

				if (!downFootLine)
				{
					ArrayList leafSourcePeriodMemId = null;
					ArrayList leafTargetPeriodMemId = null;
					ArrayList writeToPeriods = new ArrayList();
					ArrayList weightPeriodList = new ArrayList();
					ArrayList targetPeriodList = new ArrayList();
					string periodFields = null;
					string weightPeriodFields = null;
					string periodUpdateValues = null;
					string periodValues = null;
					string periodFieldName = null;
					string field = null;

					// Updates and inserts run on a second connection, so they can execute while
					// the select reader stays open on _connection.
					tempConnection = new OleDbConnection(_connection.ConnectionString + ";password = " + _password);
					tempConnection.Open();
					updateOC.Connection = tempConnection;
					insertOC.Connection = tempConnection;

					StringBuilder sb = new StringBuilder();
					sb.Append(string.Format("SELECT PARAM_VALUE FROM {0}.SYS_PARAMS WHERE PARAM_NAME = 'TopDownSpreadLock'", _schema));
					OleDbCommand lockCommand = new OleDbCommand(sb.ToString(), _connection);
					// TopDownSpreadLock = "Y" (any case) wraps each periodicity's writes in a
					// transaction on the second connection, committed after its rows.
					object lockValue = lockCommand.ExecuteScalar();
					if (lockValue != null && lockValue != DBNull.Value && String.Compare(lockValue.ToString(), "Y", true) == 0)
					{
						useTranscation = true;
					}

					// Shared across periodicities: a period column written under one periodicity
					// is not written again under another. A periodicity with no new columns is
					// skipped.
					ArrayList addedPeriods = new ArrayList();
					bool noNewPeriod = true;
					int numRow = 0;

					foreach (int periodicity in periodicityArray)
					{
						// Periodicities the target period does not belong to are skipped.
						if (!periodDim.BelongToPeriodicity(targetMemId, periodicity))
						{
							continue;
						}

						double periodRatio;
						// For an ending-balance target line on a full pass, each periodicity gets
						// its own ratio from CalculateEndingBalanceRatio.
						if (currentPeriodicity == -1 && scheduleDim.IsEndingBalanceLine(_realMemIds[_schedulePosition]))
						{
							periodRatio = CalculateEndingBalanceRatio(currentWeightMemIds, currentWeightMemIds[_schedulePosition], ratio, periodicity);
						}
						else
						{
							periodRatio = ratio;
						}

						ArrayList tempSourceLine = (ArrayList)scheduleDim.PeriodicityCache[periodicity];

						targetPeriodList.Clear();
						// Target leaves are written and weight leaves are read, paired by index.
						// Example: target period with leaves P4, P5, P6 and weight period with
						// leaves P1, P2, P3 gives P1→P4, P2→P5, P3→P6, so the counts must match.
						leafSourcePeriodMemId = periodDim.GetLeafPeriods(targetMemId, periodicity);
						leafTargetPeriodMemId = periodDim.GetLeafPeriods(currentMemId, periodicity);
						if (leafSourcePeriodMemId.Count != leafTargetPeriodMemId.Count)
						{
							throw new ArgumentOutOfRangeException("Weight period is not on the same level as target period");
						}

						ArrayList tryToWritePeriods = null;					
						// The focus range filters the target leaves. A null result skips this
						// periodicity.
						tryToWritePeriods = GetWritablePeriods(versionId, yearId, periodicity, leafSourcePeriodMemId);
						if (tryToWritePeriods == null)
						{
							continue;
						}

						periodUpdateValues = null;
						weightPeriodFields = null;
						periodFields = null;
						periodValues = null;
						noNewPeriod = true;
						writeToPeriods.Clear();
						weightPeriodList.Clear();

						//build period and value fo update SQL
						for (int j = 0; j < tryToWritePeriods.Count; j++)
						{
							// OleDb parameters are positional. Period parameters are added in the
							// same order as the "?" placeholders for period columns, and dimension
							// parameters are added later, matching the SQL, where period columns
							// come before dimension columns.
							periodFieldName = periodDim.GetColumnName((int)tryToWritePeriods[j]);
							if (!addedPeriods.Contains(periodFieldName))
							{
								addedPeriods.Add(periodFieldName);	
								noNewPeriod = false;
								if (periodFields != null)
								{
									periodFields += ", ";
								}					
								periodFields += periodFieldName;

								if (periodUpdateValues != null)
								{
									periodUpdateValues += ", ";
								}											
								periodUpdateValues = periodUpdateValues + periodFieldName + " = ?";
							
								if (periodValues != null)
								{
									periodValues += ", ";
								}					
								periodValues += "?";

								insertOC.Parameters.Add(periodFieldName, OleDbType.Double);
								updateOC.Parameters.Add(periodFieldName, OleDbType.Double);
								TraceFormat.Verbose("Adding parameter to 'insertOC': " + periodFieldName, "SQLDebugioc");
								TraceFormat.Verbose("Adding parameter to 'updateOC': " + periodFieldName, "SQLDebuguoc");
								writeToPeriods.Add(periodFieldName);
							}
						}

						//build period list for the select SQL
						for (int j = 0; j < leafTargetPeriodMemId.Count; j++)
						{
							if (weightPeriodFields != null)
							{
								weightPeriodFields += ", ";
							}
							// Every weight leaf is selected, even those whose target column is
							// locked or already written, so index j keeps pairing weight and
							// target columns.
							weightPeriodFields += periodDim.GetColumnName((int)leafTargetPeriodMemId[j]);

							weightPeriodList.Add(periodDim.GetColumnName((int)leafTargetPeriodMemId[j]));
						}

						//Build period list for apply ratio
						for (int j = 0; j < leafSourcePeriodMemId.Count; j++)
						{
							// Parallel to weightPeriodList, so index j pairs target and weight
							// columns.
							targetPeriodList.Add(periodDim.GetColumnName((int)leafSourcePeriodMemId[j]));
						}

						if (noNewPeriod)
						{
							continue;
						}

						String tableName = GetWriteToTableName();

						#region build the SQL

						insertSQL.Remove(0, insertSQL.Length);
						insertSQL.Append(string.Format("INSERT INTO {0}.{1} ", _schema,tableName));
						if (_isSqlServer)
						{
							// SQL Server only: row-level lock hint on the write table.
							insertSQL.Append(" WITH (ROWLOCK) ");
						}

						insertSQL.Append(string.Format(" ({0}{1}) ", periodFields, targetColList));
						insertSQL.Append(string.Format(" values ({0}{1})", periodValues, targetValueList));

						//build the update statment
						updateSQL.Remove(0, updateSQL.Length);
						updateSQL.Append(string.Format("UPDATE {0}.{1} ", _schema, tableName));
						if (_isSqlServer)
						{
							updateSQL.Append(" WITH (ROWLOCK) ");
						}

						updateSQL.Append(string.Format(" SET {0} WHERE {1}", periodUpdateValues, targetWhere));

						//build the select statment that used to select cell to apply ratio.
						selectSQL.Remove(0, selectSQL.Length);
						// selectColumns ends with a comma, so the weight period columns follow
						// directly. Rows are always read from FINLOC, whatever table is written.
						selectSQL.Append(string.Format("SELECT {0} {1} ", selectColumns, weightPeriodFields));
						selectSQL.Append(string.Format(" FROM {0}.FINLOC ", _schema));

						if (_isSqlServer)
						{
							selectSQL.Append(" WITH (ROWLOCK) ");
						}

						selectSQL.Append(string.Format(" WHERE {0}", sourceWhere.ToString()));

						// Finds target-slice rows that have no matching weight-slice row. Their
						// written period columns are nulled after the main loop.
						selectNotExistMemberSQL.Remove(0, selectNotExistMemberSQL.Length);
						selectNotExistMemberSQL.Append(string.Format("SELECT {0}{1} ", periodFields, dimColList));
						selectNotExistMemberSQL.Append(string.Format(" FROM {0}.finloc fd ", _schema));
						selectNotExistMemberSQL.Append(string.Format(" WHERE {0} ", targetSliceWhere));
						selectNotExistMemberSQL.Append(string.Format(" AND NOT EXISTS (SELECT * FROM {0}.finloc fs where {1})", _schema, notExistWhere));

						selectOC.CommandText = selectSQL.ToString();
						selectOC.CommandTimeout = 300;
						TraceFormat.Verbose("Setting CommandText on 'selectOC' to: " + selectSQL.ToString(), "SQLDebugsoc");
						Ixritra.PM.Diagnostics.TraceFormat.Verbose(string.Format("Select statement for Ratio Spreading: {0}.", selectSQL.ToString()), "Query");
						updateOC.CommandText = updateSQL.ToString();
						updateOC.CommandTimeout = 300;
						TraceFormat.Verbose("Setting CommandText on 'updateOC' to: " + updateSQL.ToString(), "SQLDebuguoc");
						Ixritra.PM.Diagnostics.TraceFormat.Verbose(string.Format("Update statement for Ratio Spreading: {0}.", updateSQL.ToString()), "Query");
						insertOC.CommandText = insertSQL.ToString();
						insertOC.CommandTimeout = 300;
						TraceFormat.Verbose("Setting CommandText on 'insertOC' to: " + insertSQL.ToString(), "SQLDebugioc");
						Ixritra.PM.Diagnostics.TraceFormat.Verbose(string.Format("Insert statement for Ratio Spreading: {0}.", insertSQL.ToString()), "Query");

						// Dimension parameters follow the period parameters, matching the WHERE
						// placeholders of the UPDATE and the values list of the INSERT.
						foreach (int temp in dimPosition)
						{
							field = ((Dimension)_allDimensionsInfo[temp]).DimensionColName;
							insertOC.Parameters.Add(field, OleDbType.Integer);
							updateOC.Parameters.Add(field, OleDbType.Integer);
							TraceFormat.Verbose("Adding parameter to 'insertOC': " + field, "SQLDebugioc");
							TraceFormat.Verbose("Adding parameter to 'updateOC': " + field, "SQLDebuguoc");
						}
						#endregion
						updateOC.Prepare();
						insertOC.Prepare();
						TraceFormat.Verbose("Executing 'selectOC'", "SQLDebugsoc");
						readAccFacts = selectOC.ExecuteReader();

						int tempId;
						double preSourceValuePercent;
						double sourceValuePercent;
						double roundedValue;
						string targetColName = null;
						string weightColName = null;

						// The transaction is started after ExecuteReader on _connection and covers
						// only the second connection's commands.
						if (useTranscation)
						{
							topDownSpreadTranscation = tempConnection.BeginTransaction();
							updateOC.Transaction = topDownSpreadTranscation;
							insertOC.Transaction = topDownSpreadTranscation;
						}

						// Translator setup for non-local targets: translation information, sibling
						// periods of this periodicity, exchange rates, and fact data for the rows
						// being read (temp tables and dimPosition narrow the load).
						if (!_localCurrency)
						{
							_translator.LoadTranslationInformation(_realMemIds, _allDimensionsInfo);
							_translator.GetSiblingPeriods(_allDimensionsInfo, periodicity);
							_translator.LoadXchangeRate(_allDimensionsInfo, _realMemIds);
							_translator.LoadFactData(_allDimensionsInfo, currentWeightMemIds, tempTableList, dimPosition, true);
						}

						// Rounding remainder carried across every row and column of this
						// periodicity, so rounded totals stay close to the unrounded total.
						preSourceValuePercent = 0;

						while (readAccFacts.Read())
						{
							// The translation path depends on the row's own line when lines were
							// expanded, and on the target line otherwise.
							if (weightOnOtherDataSlice)
							{
								applyPeriodRatio = false;
								string sourceScheduleColName = scheduleDim.DimensionColName;
								tempId = Convert.ToInt32(readAccFacts[sourceScheduleColName]);
								if (!_localCurrency && _translator.IsAverageRateTranslationLine(tempId))
								{
									applyPeriodRatio = true;
								}
							}
							else
							{
								tempId = _realMemIds[_schedulePosition];
								if (!_localCurrency && _translator.IsAverageRateTranslationLine(tempId))
								{
									applyPeriodRatio = true;
								}
							}

							// Copies the row's ids for expanded dimensions into both parameter
							// sets and into intDimPosition.
							foreach (int temp in dimPosition)
							{
								string columnName = ((Dimension)_allDimensionsInfo[temp]).DimensionColName;

								if (readAccFacts[columnName] != DBNull.Value
									&& readAccFacts[columnName] != DBNull.Value)
								{
									insertOC.Parameters[columnName].Value = Convert.ToInt32(readAccFacts[columnName]);
									updateOC.Parameters[columnName].Value = Convert.ToInt32(readAccFacts[columnName]);
								
									TraceFormat.Verbose("Setting parameter '" + columnName + "' to '" + readAccFacts[columnName] + "' for insertoc", "SQLDebugioc");
									TraceFormat.Verbose("Setting parameter '" + columnName + "' to '" + readAccFacts[columnName] + "' for updateoc", "SQLDebuguoc");

									intDimPosition[temp] = Convert.ToInt32(readAccFacts[columnName]);
								}
							}

							//if it is an average rate translation line, here it do the group operation (like the sum) and ensure 
							//only leaf values fed into forex.
							if (applyPeriodRatio)
							{
								// Average-rate rows are scaled inside the translator. On the same
								// period the cached column is multiplied by the ratio; otherwise
								// the weight column times the ratio is copied into the target
								// column. The row is then translated back, and the values are read
								// per column below.
								_translator.GetFactData(_allDimensionsInfo, intDimPosition);
								_translator.GetSourceTargetXchangeRate(intDimPosition, _allDimensionsInfo);
								_translator.TranslateWithAverageRateIntoForeignCurrency();

								for (int j = 0; j < targetPeriodList.Count; j++)
								{
									targetColName = (string)targetPeriodList[j];
									if (writeToPeriods.Contains(targetColName))
									{
										weightColName = (string)weightPeriodList[j];
										if (targetMemId == currentMemId)
										{
											_translator.ApplyRatioToCache(targetColName, periodRatio);
										}
										else
										{
											_translator.PutDataToCache(targetColName, weightColName, periodRatio);
										}
									}
								}

								_translator.TranslateWithAverageRateIntoLocalCurrency(true);
							}

							//an accountant spread algorithm is to be used here
							//which evenly spread the round discarded value back to the data.

							//get the precision for the current value.
							int precision = -1;
							// Precision fallback: line precision, then unit precision, then system
							// default, with -1 meaning unset at each step.
							scheduleDim.GetProperty(Dimension.PropertyType.LinePrecision, intDimPosition[_schedulePosition], ref precision);
							if (precision == -1)
							{
								Dimension unitDimension = (Dimension)_allDimensionsInfo[unitIndex];
								unitDimension.GetProperty(Dimension.PropertyType.UnitPrecision, intDimPosition[unitIndex], ref precision);
							}
							if (precision == -1)
							{
								precision = _defaultPrecision;
							}

							for (int j = 0; j < targetPeriodList.Count; j++)
							{
								targetColName = (string) targetPeriodList[j];
								if (writeToPeriods.Contains(targetColName))
								{
									weightColName = (string) weightPeriodList[j];
									// A null weight column writes null to the paired target column
									// and leaves the carried remainder unchanged.
									if (readAccFacts[weightColName] == DBNull.Value)
									{
										insertOC.Parameters[targetColName].Value = DBNull.Value;
										updateOC.Parameters[targetColName].Value = DBNull.Value;
										TraceFormat.Verbose("Setting parameter '" + targetColName + "' to 'null' for insertoc", "SQLDebugioc");
										TraceFormat.Verbose("Setting parameter '" + targetColName + "' to 'null' for updateoc", "SQLDebuguoc");
										continue;
									}

									if (!applyPeriodRatio)
									{
										// Scaled weight value plus the remainder carried from
										// earlier cells.
										sourceValuePercent = Convert.ToDouble(readAccFacts[weightColName]) * periodRatio + preSourceValuePercent;
									}
									else
									{
										sourceValuePercent = _translator.GetPeriodValue(targetColName) + preSourceValuePercent; 
									}

									//round
									roundedValue = System.Math.Round(sourceValuePercent, precision);
									// Math.Round uses round-half-to-even by default. Example at
									// precision 2 with scaled values 1.004 three times: 1.00
									// (carry 0.004), 1.008 → 1.01 (carry -0.002), 1.002 → 1.00
									// (carry 0.002), giving a total of 3.01 for 3.012.
									preSourceValuePercent = sourceValuePercent - roundedValue;
									insertOC.Parameters[targetColName].Value = roundedValue;
									updateOC.Parameters[targetColName].Value = roundedValue;
									
									TraceFormat.Verbose("Setting parameter '" + targetColName + "' to '" + roundedValue + "' for insertoc", "SQLDebugioc");
									TraceFormat.Verbose("Setting parameter '" + targetColName + "' to '" + roundedValue + "' for updateoc", "SQLDebuguoc");
								}
							}

							TraceFormat.Verbose("Executing 'updateOC'", "SQLDebuguoc");
							// No row updated means the target row does not exist, so it is
							// inserted with the same parameters.
							if (updateOC.ExecuteNonQuery() == 0)
							{
								TraceFormat.Verbose("Executing 'insertOC'", "SQLDebugioc");
								insertOC.ExecuteNonQuery();
							}

							// numRow is not reset per periodicity, so each log line shows the
							// running total.
							numRow ++;
						}
						readAccFacts.Close();
						// Parameters are cleared so the next periodicity can rebuild them for its
						// own columns.
						insertOC.Parameters.Clear();
						updateOC.Parameters.Clear();
						if (useTranscation)
						{
							topDownSpreadTranscation.Commit();
						}
						logInformation.Append(string.Format("For Periodicity {0}, it updated/inserted {1} number of records.\n", periodicity.ToString(), numRow.ToString()));

						//Excute statement to clear data that exist in target slice but not in weight slice.
						if (WeightOnOtherDataSlice(currentWeightMemIds))
						{
							// Target-slice rows with no weight row get their written period
							// columns set to null. The adapter reuses the UPDATE text: period
							// parameters take the row's current (null) values and dimension
							// parameters take its original ids. This runs on _connection, outside
							// the transaction.
							DataSet dsNotExistMember = new DataSet("Data");
							OleDbDataAdapter adapter = new OleDbDataAdapter(selectNotExistMemberSQL.ToString(), _connection);

							TraceFormat.Verbose(string.Format("Clear data that exist in target slice but not in weight slice: {0}", selectNotExistMemberSQL.ToString()), "TopDownSpread");

							adapter.Fill(dsNotExistMember, "NotExistMember");
							DataTable notExistMembers = dsNotExistMember.Tables["NotExistMember"];
							adapter.UpdateCommand = new OleDbCommand(updateSQL.ToString(), _connection);
							for (int i = 0; i < writeToPeriods.Count; i++)
							{
								field = writeToPeriods[i].ToString();
								OleDbParameter parameter1 = adapter.UpdateCommand.Parameters.Add(field, OleDbType.Double);

								parameter1.SourceColumn = field;
								parameter1.SourceVersion = DataRowVersion.Current;
							}

							foreach (int temp in dimPosition)
							{
								field = ((Dimension)_allDimensionsInfo[temp]).DimensionColName;
								OleDbParameter parameter2 = adapter.UpdateCommand.Parameters.Add(field, OleDbType.Integer);

								parameter2.SourceColumn = field;
								parameter2.SourceVersion = DataRowVersion.Original;
							}

							OleDbCommandBuilder builder = new OleDbCommandBuilder(adapter);
							foreach (DataRow dr in notExistMembers.Rows)
							{
								foreach (string temp in writeToPeriods)
								{
									dr[temp] = DBNull.Value;
								}
							}

							adapter.Update(notExistMembers);
						}					
					}
					tempConnection.Close();
					tempConnection.Dispose();
				}

				// Temp tables live on _connection and are truncated and dropped once all
				// periodicities are done.
				foreach (string tableName in tempTableList)
				{
					tempTableOC.CommandText = "truncate table " + tableName;
					tempTableOC.ExecuteNonQuery();
					tempTableOC.CommandText = "drop table " + tableName;
					tempTableOC.ExecuteNonQuery();
				}
				tempTableList.Clear();

				// Each ending-balance line linked to the weight line is spread again for one
				// periodicity at a time. Each nested call repeats this lookup for its own line,
				// until GetEndingBalance returns null.
				foreach (int periodicityId in periodicityArray)
				{
					ArrayList list = scheduleDim.GetEndingBalance(currentWeightMemIds[_schedulePosition]);
					if (list != null)
					{
						foreach (int lineId in list)
						{
							TraceFormat.Info(string.Format("{0} is a source line of {1} and it is a ending balance line.  Start ratio spread for line {2}.", lineId.ToString(), currentWeightMemIds[_schedulePosition].ToString(), lineId.ToString()), "TopDownSpread");
							RatioSpreadEndingBalanceData(currentWeightMemIds, lineId, ratio, periodicityId);
						}
					}
				}
				_message = logInformation.ToString();
                TraceFormat.Verbose(logInformation.ToString(), "TopDownSpread");
			}
			catch (Exception e)
			{
				// On failure the reader is closed, temp tables dropped, the transaction rolled
				// back and the second connection closed before rethrowing. The finally block
				// disposes the four commands either way.
				_message = e.Message;
				if (readAccFacts != null && !readAccFacts.IsClosed)
				{
					readAccFacts.Close();
				}

				if (tempTableList != null && tempTableList.Count > 0)
				{
					foreach (string tableName in tempTableList)
					{
						tempTableOC.CommandText = "truncate table " + tableName;
						tempTableOC.ExecuteNonQuery();
						tempTableOC.CommandText = "drop table " + tableName;
						tempTableOC.ExecuteNonQuery();
					}
				}

				if (useTranscation && topDownSpreadTranscation != null && topDownSpreadTranscation.Connection != null)
				{
					topDownSpreadTranscation.Rollback();
				}

				if (tempConnection != null && String.Compare(tempConnection.State.ToString(), "Open", true) == 0)
				{
					tempConnection.Close();
				}

				if (tempConnection != null)
				{
					tempConnection.Dispose();
				}
				throw;
			}
			finally
			{
				if (selectOC != null)
				{
					selectOC.Dispose();
				}
				if (updateOC != null)
				{
					updateOC.Dispose();
				}
				if (insertOC != null)
				{
					insertOC.Dispose();
				}
				if (tempTableOC != null)
				{
					tempTableOC.Dispose();
				}
			}
		}

		/// <summary>
		/// Create temp table so that can use INNER JOIN to improve performance.
		/// </summary>
		/// <param name="tempTableList">Table name list that store all the temp tables.</param>
		/// <param name="tempTableOC">Used to execute SLQ statement agianst database.</param>
		/// <param name="leafMembers">The cell members used to build the temp table.</param>
		private void CreateTempTable(ArrayList tempTableList, OleDbCommand tempTableOC, ArrayList leafMembers)
		{
			// Creates a one-column MEM_ID table, records its name in tempTableList, and fills it
			// with one row per member through a single reused parameter. Callers drop every listed
			// table when done.
			DateTime date = DateTime.Now;
			int ms = date.Millisecond;
			string tempStamp = ms.ToString();
			Random aRandom = new Random(Guid.NewGuid().GetHashCode());
			string tempTableName;
			if (_isSqlServer)
			{
				// The name combines the current millisecond, a Random seeded from a new GUID, and
				// the number of tables already in the list. On SQL Server the ## prefix makes the
				// table global.
				tempTableName = "##Temp" +  tempStamp + aRandom.Next() + tempTableList.Count.ToString();
				tempTableOC.CommandText = "CREATE TABLE " + tempTableName + " (MEM_ID INT)";
			}
			else
			{
				// Oracle: ON COMMIT PRESERVE ROWS keeps the inserted ids after a commit for the
				// rest of the session.
				tempTableName = "temp" +  tempStamp + aRandom.Next() + tempTableList.Count.ToString();
				tempTableOC.CommandText = "CREATE GLOBAL TEMPORARY TABLE " + tempTableName + " (MEM_ID numeric) ON COMMIT PRESERVE ROWS";
			}
			tempTableOC.ExecuteNonQuery();
			// The name is recorded before the inserts, so a failure while filling still leaves the
			// table in the list callers drop.
			tempTableList.Add(tempTableName);
			tempTableOC.CommandText = "INSERT INTO " + tempTableName + " VALUES (?)";
			tempTableOC.Parameters.Add("memId", OleDbType.Integer);
			
			foreach (int memId in leafMembers)
			{
				tempTableOC.Parameters["memId"].Value = memId;
				tempTableOC.ExecuteNonQuery();
			}

			// Cleared so the same command can run the callers' truncate and drop statements
			// without a leftover parameter.
			tempTableOC.Parameters.Clear();
		}

		/// <summary>
		/// Calculate ratio for Ending Balance line.
		/// </summary>
		/// <param name="currentWeightMemIds">The current weight ids.</param>
		/// <param name="lineId">The linee whose ratio will be calculated.</param>
		/// <param name="ratio">The ratio based on which the calculation applied.</param>
		/// <param name="periodicityId">The periodicity that will be applied.</param>
		/// <returns>The calculated value.</returns>
		private double CalculateEndingBalanceRatio(int[] currentWeightMemIds, int lineId, double ratio, int periodicityId)
		{
			// Ratio for an ending-balance line, built from the weight's ending value E, its
			// opening value OB, and the target's opening value T. The result is (E × ratio − T) /
			// (E − OB). Example: E 1000, OB 400, ratio 1.2, T 500 gives (1200 − 500) / 600 ≈
			// 1.1667. Without a weight value, an opening line, or a non-zero E − OB, the ratio is
			// returned unchanged.
			ScheduleDimension scheduleDim = (ScheduleDimension)_allDimensionsInfo[_schedulePosition];
			PeriodDimension periodDim = (PeriodDimension)_allDimensionsInfo[_periodPosition];
			int targetSchMemId = currentWeightMemIds[_schedulePosition];
			int weightPeriodMemId = currentWeightMemIds[_periodPosition];
			int targetPeriodMemId = _realMemIds[_periodPosition];
			// The caller's array is changed in place. The main path restores the schedule and
			// period entries at the end.
			currentWeightMemIds[_schedulePosition] = lineId;

			//Due to the fact that ending balance line don't have 
			//a corresponding beginning balance lin like the position do.
			double bsScWeightValue = 0;
			bool bsHaveValue;
			bsHaveValue = GetWeightData(currentWeightMemIds, ref bsScWeightValue);
			if(!bsHaveValue)
			{
				return ratio;
			}

			// -1 means the line has no opening-balance line, so resultRatio stays at ratio.
			int bsLineMemId = scheduleDim.GetOBLine(lineId);
			double resultRatio = ratio;
			if (bsLineMemId != -1)
			{
				currentWeightMemIds[_schedulePosition] = bsLineMemId;
								
				//try the OB line's lowest level node of sibling periods of the source periods
				ArrayList memMemIdList = null;
				// The opening balance is read at the first leaf period of the weight period for
				// this periodicity.
				memMemIdList = periodDim.GetLeafPeriods(weightPeriodMemId, periodicityId);
				if (memMemIdList != null && memMemIdList.Count != 0)
				{
					currentWeightMemIds[_periodPosition] = (int)memMemIdList[0];
				}

				double bsBsWeightValue = 0;
				bool bsHaveValue1;
				bsHaveValue1 = GetWeightData(currentWeightMemIds, ref bsBsWeightValue);

				double subTotal = bsScWeightValue;
				if (bsHaveValue1)
				{
					subTotal = subTotal - bsBsWeightValue;
				}
					
				// A zero movement would divide by zero, so the ratio stays unchanged.
				if (subTotal == 0)
				{
					resultRatio = ratio;
				}
				else
				{
					memMemIdList = null;
					memMemIdList = periodDim.GetLeafPeriods(targetPeriodMemId, periodicityId);
					if (memMemIdList != null && memMemIdList.Count != 0)
					{
						// _realMemIds is changed temporarily so that GetWeightData reads the
						// opening balance of the target slice. bsBsWeightValue is reset first, so a
						// missing target value counts as 0.
						_realMemIds[_periodPosition] = (int)memMemIdList[0];
					}

					_realMemIds[_schedulePosition] = bsLineMemId;
					bsBsWeightValue = 0;
					bsHaveValue1 = GetWeightData(_realMemIds, ref bsBsWeightValue);

					// Scales the weight's movement so that the target's opening plus the scaled
					// movement equals the scaled ending value.
					resultRatio = (bsScWeightValue * ratio - bsBsWeightValue)/ subTotal;
				}
			}

			currentWeightMemIds[_schedulePosition] = targetSchMemId;
			currentWeightMemIds[_periodPosition] = weightPeriodMemId;
			_realMemIds[_schedulePosition] = targetSchMemId;
			_realMemIds[_periodPosition] = targetPeriodMemId;

			return resultRatio;
		}

		/// <summary>
		/// Do ratio spread for a line which is an ending balance line. I made it a separate method because
		/// ending balance lines' calculation is different from other lines.
		/// </summary>
		/// <param name="currentWeightMemIds">The current weight ids.</param>
		/// <param name="lineId">The source line Id.</param>
		/// <param name="ratio">The ratio.</param>
		/// <param name="periodicityId">The periodicity id.</param>
		private void RatioSpreadEndingBalanceData(int[] currentWeightMemIds, int lineId, double ratio, int periodicityId)
		{
			// Spreads one ending-balance line. It computes the line's own ratio, runs
			// RatioSpreadData for that single periodicity with both weight and target set to the
			// line, then restores the original line in both arrays.
			int origScheduleId = currentWeightMemIds[_schedulePosition];

            double renewRatio = CalculateEndingBalanceRatio(currentWeightMemIds, lineId, ratio, periodicityId);

			//move forward and apply ratio spread
			currentWeightMemIds[_schedulePosition] = lineId;
			_realMemIds[_schedulePosition] = lineId;

            RatioSpreadData(renewRatio, currentWeightMemIds, periodicityId);

			currentWeightMemIds[_schedulePosition] = origScheduleId;
			_realMemIds[_schedulePosition] = origScheduleId;
		}

		/// <summary>
		/// Spread the value evenly over the leaf cells of the target cell.
		/// </summary>
		/// <param name="value">The value to be spread.</param>
		private void EvenSpreadData(double value)
		{
			// Even spread. Every expandable dimension is expanded into leaf ids (source lines for
			// the schedule, leaf descendants for hierarchies), and every combination is visited
			// like an odometer. Each cell and writable period gets value / (cells × periods),
			// rounded with a carried remainder. Balance-sheet lines get value / cells in the last
			// period and null in the others.
			Dimension dim;
			StringBuilder dimColList = new StringBuilder();
			StringBuilder cellValueList = new StringBuilder();
			StringBuilder whereClause = new StringBuilder();
			StringBuilder insertSQL = new StringBuilder();
			StringBuilder updateSQL = new StringBuilder();
			OleDbCommand insertOC = new OleDbCommand();
			OleDbCommand updateOC = new OleDbCommand();
			OleDbCommand tempTableOC = new OleDbCommand();
			insertOC.Connection = _connection;
			updateOC.Connection = _connection; 			
			ArrayList sourceMemIds;
			PeriodDimension periodDim = null;
			ScheduleDimension scheduleDim = null;
			ArrayList dimPosList = new ArrayList();
			ArrayList leafMemberList = new ArrayList();		
			ArrayList tempTableList = null;
			int size = 1;
			OleDbTransaction topDownSpreadTranscation = null;
			bool useTranscation = false;
			int[] currentMemIds = null;
			ArrayList pendingCells = new ArrayList();
			int unitPosition = -100;
			int versionMemberId = -100;
			int yearMemberId = -100;
			int targetPeriodId = -100;

			try
			{
				tempTableList = new ArrayList();
				tempTableOC.Connection = _connection;

				// Per-cell working ids, starting from the target and overwritten for each
				// combination.
				currentMemIds = new int[_realMemIds.Length];
				for (int i = 0; i < _realMemIds.Length; i++)
				{
					currentMemIds[i] = _realMemIds[i];
				}

				for (int i = 0; i < _allDimensionsInfo.Count; i++)
				{			
					dim =  (Dimension)_allDimensionsInfo[i];
					switch (dim.DimensionType)
					{
						case "CURRENCY":							
							continue;
						case "EXCHANGERATESET":							
							continue;
						case "PERIOD":
							targetPeriodId = _realMemIds[i];
							periodDim = (PeriodDimension)_allDimensionsInfo[i];
							continue;
						case "SCHEDULE":
							scheduleDim = (ScheduleDimension)_allDimensionsInfo[i];

							// Source lines of the target line (leaf level requested). With any,
							// the line is expanded and becomes a "?" parameter; otherwise the
							// target line is fixed.
							sourceMemIds = scheduleDim.GetSourceLines(_realMemIds[i], true);
							if (whereClause.Length != 0)
							{
								whereClause.Append(" and ");
							}
							dimColList.Append(string.Format(", {0}", scheduleDim.DimensionColName));

							if (sourceMemIds != null && sourceMemIds.Count != 0)
							{
								CreateTempTable(tempTableList, tempTableOC, sourceMemIds);
								leafMemberList.Add(sourceMemIds);
								dimPosList.Add(i);
								// size is the number of leaf cells. Example: 3 source lines and a
								// unit with 4 leaves give size 12.
								size = size * sourceMemIds.Count;			
								cellValueList.Append(", ?");

								whereClause.Append(string.Format("{0} = ?", scheduleDim.DimensionColName));
							}
							else
							{
								sourceMemIds = new ArrayList();
								sourceMemIds.Add(_realMemIds[i]);
								whereClause.Append(string.Format("{0} = {1}", scheduleDim.DimensionColName, _realMemIds[i].ToString()));
								cellValueList.Append(string.Format(", {0}", _realMemIds[i].ToString()));
							}

							continue;
					}

					if (string.Compare(dim.DimensionType, "ORGANIZATIONSTRUCTURE", true) == 0)
					{
						unitPosition = i;
					}

					if (String.Compare(dim.DimensionShape, "H", true) == 0)
					{
						HierDimension hdim = (HierDimension)_allDimensionsInfo[i];
						// No leaf descendants means the member is fixed, as in the ratio spread.
						ArrayList leafMember = hdim.GetLeafDescendants(_realMemIds[i]);
						if (whereClause.Length != 0)
						{
							whereClause.Append(" and ");
						}

						dimColList.Append(string.Format(", {0} ", dim.DimensionColName));
						
						if (leafMember != null && leafMember.Count != 0)
						{
							CreateTempTable(tempTableList, tempTableOC, leafMember);
							leafMemberList.Add(leafMember);
							dimPosList.Add(i);
							size = size * leafMember.Count;

							whereClause.Append(string.Format("{0} = ? ", hdim.DimensionColName));
							cellValueList.Append(", ? ");
						}
						else
						{
							whereClause.Append(string.Format("{0} = {1}", hdim.DimensionColName, _realMemIds[i].ToString()));
							cellValueList.Append(string.Format(", {0} ", _realMemIds[i].ToString()));
						}

						continue;
					}	
					// Version and year feed the focus-range check; flat dimensions are fixed ids.
					if (String.Compare(dim.DimensionType, "VERSION", true) == 0)
					{
						versionMemberId = _realMemIds[i];
					}

					if (String.Compare(dim.DimensionType, "YEAR", true) == 0)
					{
						yearMemberId = _realMemIds[i];
					}

					if (whereClause.Length != 0)
					{
						whereClause.Append(" and ");
					}
					dimColList.Append(string.Format(", {0}", dim.DimensionColName));
					cellValueList.Append(string.Format(", {0}", _realMemIds[i].ToString()));
					whereClause.Append(string.Format("{0} = {1}", dim.DimensionColName, _realMemIds[i].ToString()));
				}


				//Build update/insert sql
				ArrayList activePeriods = new ArrayList();
				string periodFields = null;
				string periodUpdateValues = null; 
				string periodValues = null;
				StringBuilder sb = new StringBuilder(100);

				// TopDownSpreadLock = "Y" wraps each periodicity in a transaction on _connection.
				sb.Append(string.Format("SELECT PARAM_VALUE FROM {0}.SYS_PARAMS WHERE PARAM_NAME = 'TopDownSpreadLock'", _schema));
				OleDbCommand command = new OleDbCommand(sb.ToString(), _connection);
				object obj = command.ExecuteScalar();
				if (obj != null && obj != DBNull.Value && String.Compare(obj.ToString(), "Y", true) == 0)
				{
					useTranscation = true;
				}
				command.Dispose();

				int spreadNum = 1;
				// Positions whose dimension types appear in exchange-rate facts (fact type 'X').
				// Expanding any of them forces per-cell translation below.
				ArrayList periodInXchange = GetPositionOfDimensionInXchange();

				//if the target is not local currency, we should prepair for do translation at 
				//the point when we insert or update a cell.

				if (!_localCurrency)
				{
					// Translation information for the target is loaded once; sibling periods and
					// rates are loaded per periodicity.
					_translator.LoadTranslationInformation(_realMemIds, _allDimensionsInfo);
				}


				StringBuilder logInformation = new StringBuilder();
				logInformation.Append(string.Format("Even Spread Cell '{0}':\n", _cellInformation.ToString()));                

				// Periodicities come from the schedule's cache and are skipped when the target
				// period does not belong to them.
				foreach (int periodicity in scheduleDim.PeriodicityCache.Keys)
				{
					if (!periodDim.BelongToPeriodicity(targetPeriodId, periodicity))
					{
						continue;
					}

					ArrayList leafSourcePeriodMemId = null;
					leafSourcePeriodMemId = periodDim.GetLeafPeriods(targetPeriodId, periodicity);
					ArrayList tryToWritePeriods = null;
					// Null skips the whole periodicity. A shorter list writes only the open
					// periods, after a warning.
					tryToWritePeriods = GetWritablePeriods(versionMemberId, yearMemberId, periodicity, leafSourcePeriodMemId);
					if (tryToWritePeriods == null)
					{
						TraceFormat.Warning("The periods that TopDownSpread tries to write to is locked by focus range so no data will be written.");
						continue;
					}

					if (tryToWritePeriods.Count != leafSourcePeriodMemId.Count)
					{
						TraceFormat.Warning("Some period(s) that TopDownSpread tries to write to is locked by focus range, so no data will be written for those locked period.");
					}

					if (!_localCurrency)
					{
						_translator.GetSiblingPeriods(_allDimensionsInfo, periodicity);
						_translator.LoadXchangeRate(_allDimensionsInfo, currentMemIds);
					}

					// Example: 12 cells and 3 writable periods give 36 slots, so 360 becomes 10
					// per slot.
					spreadNum = size * tryToWritePeriods.Count;
					periodUpdateValues = null;
					periodFields = null;
					periodValues = null;
					activePeriods.Clear();
					foreach (int memberId in tryToWritePeriods)
					{
						string fieldName = periodDim.GetColumnName(memberId);
						activePeriods.Add(fieldName);

						if (periodFields != null)
						{
							periodFields += ", ";
						}					
						periodFields += fieldName;

						if (periodUpdateValues != null)
						{
							periodUpdateValues += ", ";
						}											
						periodUpdateValues = periodUpdateValues + fieldName + " = ?";
							
						if (periodValues != null)
						{
							periodValues += ", ";
						}					
						periodValues += "?";

						insertOC.Parameters.Add(fieldName, OleDbType.Double);
						updateOC.Parameters.Add(fieldName, OleDbType.Double);
					}

					string tableName = GetWriteToTableName();

					insertSQL.Remove(0, insertSQL.Length);
					insertSQL.Append(string.Format("INSERT INTO {0}.{1} ", _schema, tableName));
					if (_isSqlServer)
					{
						insertSQL.Append(" WITH (ROWLOCK) ");
					}
					insertSQL.Append(string.Format(" ({0}{1}) VALUES ({2}{3}) ", periodFields, dimColList, periodValues, cellValueList));

					updateSQL.Remove(0, updateSQL.Length);
					updateSQL.Append(string.Format("UPDATE {0}.{1} ",_schema, tableName));
					if (_isSqlServer)
					{
						updateSQL.Append(" WITH (ROWLOCK) ");
					}
					updateSQL.Append(string.Format(" SET {0} WHERE {1}", periodUpdateValues, whereClause));

					updateOC.CommandText = updateSQL.ToString();
					Ixritra.PM.Diagnostics.TraceFormat.Verbose(string.Format("Update statement for even spreading: {0}", updateSQL.ToString()), "Query");
					insertOC.CommandText = insertSQL.ToString();
					Ixritra.PM.Diagnostics.TraceFormat.Verbose(string.Format("Insert statement fro even spreading: {0}", insertSQL.ToString()), "Query");

					// Dimension parameters follow the period parameters, matching the placeholder
					// order of both statements.
					foreach (int temp in dimPosList)
					{
						string field = ((Dimension)_allDimensionsInfo[temp]).DimensionColName;
						insertOC.Parameters.Add(field, OleDbType.Integer);
						updateOC.Parameters.Add(field, OleDbType.Integer);
					}

					updateOC.Prepare();
					insertOC.Prepare();
					
					// Odometer state per expanded dimension: pos is the current index, currents
					// the last index, first the index where the current batch began, and
					// hasSwapped records a wrap since the last flush.
					int[] pos = new int[dimPosList.Count];
					int[] currents = new int[dimPosList.Count];
					int[] first = new int[dimPosList.Count];
					bool[] hasSwapped = new bool[dimPosList.Count];
					bool reachToEnd = false;
				
					
					for (int j = 0; j < dimPosList.Count; j++)
					{
						pos[j] = 0;
						first[j] = 0;
						currents[j] = ((ArrayList)leafMemberList[j]).Count - 1;
						hasSwapped[j] = false;
					}

					int recordCount = 0;

					// Every command on _connection, including the temp-table command, is enlisted,
					// because ADO.NET requires commands on a connection with an open transaction
					// to carry it.
					if (useTranscation)
					{
						topDownSpreadTranscation = _connection.BeginTransaction();
						updateOC.Transaction = topDownSpreadTranscation;
						insertOC.Transaction = topDownSpreadTranscation;
						tempTableOC.Transaction = topDownSpreadTranscation;
					}

					// Translated values for the active periods. They are reused for later cells of
					// a batch when recalculation is not needed.
					ArrayList translatedLocalCurrValue = null;
					// Rounding remainder carried across all cells and periods of this periodicity.
					double preCellValue = 0;
					int precision = 0;
					int writeCounter = 0;

					do 
					{
						// A copy of the ids is queued, because currentMemIds is advanced for the
						// next combination.
						if (!reachToEnd)
						{
							writeCounter++;
							for (int j = 0; j < dimPosList.Count; j++)
							{
								currentMemIds[(int)dimPosList[j]] =
									Convert.ToInt32(((ArrayList)leafMemberList[j])[pos[j]]);
							}
							int[] temp = new int[currentMemIds.Length];
							currentMemIds.CopyTo(temp, 0);
							pendingCells.Add(temp);
						}

						// Cells are processed in batches of 500000, or when the odometer has
						// finished.
						if (writeCounter >= 500000 || reachToEnd)
						{
							// Non-local: for each expanded dimension, a temp table holds the ids
							// visited in this batch, from first to pos, or after a wrap from first
							// to the end plus 0 to pos. Example: 5 ids, first 3, pos 1 wrapped
							// gives indexes 3, 4, 0, 1. Fact data is then loaded for the batch.
							if (!_localCurrency)
							{
								for (int i = 0; i < dimPosList.Count; i++)
								{
									ArrayList memberList = new ArrayList();
									if (!hasSwapped[i])
									{
										memberList.AddRange(((ArrayList)leafMemberList[i]).GetRange(first[i], (pos[i] - first[i] + 1)));
									}
									else
									{
										memberList.AddRange(((ArrayList)leafMemberList[i]).GetRange(first[i], ((ArrayList) leafMemberList[i]).Count - first[i]));
										memberList.AddRange(((ArrayList)leafMemberList[i]).GetRange(0, pos[i] + 1));
									}
									first[i] = pos[i];
									hasSwapped[i] = false;
									CreateTempTable(tempTableList, tempTableOC, memberList);
								}

								_translator.LoadFactData(_allDimensionsInfo, (int[])pendingCells[0], tempTableList, dimPosList, false);
							}

							for (int j = 0; j < writeCounter; j++)
							{
								bool valueNeedToCalculate = false;
								// The first cell of a batch always computes its values. Later
								// cells recompute only if an expanded dimension is an
								// exchange-rate dimension, the schedule or the unit.
								if (j == 0)
								{
									valueNeedToCalculate = true;
								}
								currentMemIds = (int[])pendingCells[j];
								for (int i = 0; i < dimPosList.Count; i++)
								{
									string columnName = ((Dimension)_allDimensionsInfo[(int)dimPosList[i]]).DimensionColName;
									updateOC.Parameters[columnName].Value = currentMemIds[(int)dimPosList[i]];
									insertOC.Parameters[columnName].Value = currentMemIds[(int)dimPosList[i]];
								}

								scheduleDim.GetProperty(Dimension.PropertyType.LinePrecision, currentMemIds[_schedulePosition], ref precision);

								// Same precision fallback as the ratio spread: line, unit, system
								// default.
								if (precision == -1)
								{
									Dimension unitDimension = (Dimension)_allDimensionsInfo[unitPosition];
									unitDimension.GetProperty(Dimension.PropertyType.UnitPrecision, currentMemIds[unitPosition], ref precision);
								}
								if (precision == -1)
								{
									precision = _defaultPrecision;
								}

								for (int i = 0; i < dimPosList.Count; i++)
								{
									if (periodInXchange.Contains(dimPosList[i])
										|| (int)dimPosList[i] == _schedulePosition
										|| (int)dimPosList[i] == unitPosition)
									{
										valueNeedToCalculate = true;
									}
								}
							
								double calcValue;
								if (_localCurrency)
								{
									// Income lines: value / spreadNum in every active period with
									// carry. Balance-sheet lines: null in all but the last active
									// period, which gets value / size. Example: 360 over 12 cells
									// and 3 periods gives 10, 10, 10, or null, null, 30.
									if (!scheduleDim.IsBalanceSheetLine(currentMemIds[_schedulePosition]))
									{
										foreach (string fieldName in activePeriods)
										{
											calcValue = value / spreadNum + preCellValue;
											calcValue = System.Math.Round(calcValue, precision);
											preCellValue = value / spreadNum + preCellValue - calcValue;

											updateOC.Parameters[fieldName].Value = calcValue;
											insertOC.Parameters[fieldName].Value = calcValue;
										}
									}
									else
									{
										for (int i = 0; i < activePeriods.Count; i++)
										{
											string fieldName = (string) activePeriods[i];
											if (i != activePeriods.Count - 1)
											{
												updateOC.Parameters[fieldName].Value = DBNull.Value;
												insertOC.Parameters[fieldName].Value = DBNull.Value;
											}
											else
											{
												calcValue = value / size + preCellValue;
												calcValue = System.Math.Round(calcValue, precision);
												preCellValue = value / size + preCellValue - calcValue;

												updateOC.Parameters[fieldName].Value = calcValue;
												insertOC.Parameters[fieldName].Value = calcValue;
											}
										}
									}
								}
								else
								{
									int line = currentMemIds[_schedulePosition];

									if (valueNeedToCalculate)
									{	//Need to be carefule when calculating the cell value, should do the translatin after get 
										//full results
										translatedLocalCurrValue = new ArrayList();
										

										// Average-rate lines fill the translator's period row with
										// the share per period (or the balance-sheet share in the
										// last period only), translate it back, and read each
										// active period.
										if(_translator.IsAverageRateTranslationLine(line))
										{
											_translator.GetFactData(_allDimensionsInfo, currentMemIds);
											_translator.GetSourceTargetXchangeRate(currentMemIds, _allDimensionsInfo);
											_translator.TranslateWithAverageRateIntoForeignCurrency();


											if (!scheduleDim.IsBalanceSheetLine(currentMemIds[_schedulePosition]))
											{
												foreach (string fieldName in activePeriods)
												{
													_translator.PutDataToCache(fieldName, value / spreadNum);
												}
											}
											else
											{
												string lastFieldName = (string) activePeriods[activePeriods.Count - 1];
												foreach (string fieldName in activePeriods)
												{
													if (fieldName == lastFieldName)
													{
														_translator.PutDataToCache(fieldName, value / size);
													}
												}
											}

											_translator.TranslateWithAverageRateIntoLocalCurrency(true);

											foreach (string fieldName in activePeriods)
											{
												translatedLocalCurrValue.Add(_translator.GetPeriodValue(fieldName));
											}
										}
										else
										{
											// Other lines translate each period separately by
											// putting that period's id into currentMemIds.
											// Balance-sheet lines translate only the last writable
											// period and add null for the rest.
											if (!scheduleDim.IsBalanceSheetLine(currentMemIds[_schedulePosition]))
											{
												foreach (int periodMemberId in tryToWritePeriods)
												{
													currentMemIds[_periodPosition] = periodMemberId;
													translatedLocalCurrValue.Add(
														_translator.TranslateIntoLocalCurrency(currentMemIds, _allDimensionsInfo, value / spreadNum));
												}
											}
											else
											{
												foreach (int periodMemberId in tryToWritePeriods)
												{
													currentMemIds[_periodPosition] = periodMemberId;
													if (periodMemberId != (int)tryToWritePeriods[tryToWritePeriods.Count - 1])
													{
														translatedLocalCurrValue.Add(DBNull.Value);
													}
													else
													{
														translatedLocalCurrValue.Add(
															_translator.TranslateIntoLocalCurrency(currentMemIds, _allDimensionsInfo, value / size));
													}
												}
											}
										}
									}

									//Here we use the pre-calculated data, so we won't have the problem of change member ids
									int counter = 0;
									// Translated or cached values get the carry and rounding; null
									// entries stay null.
									foreach (string fieldName in activePeriods)
									{
										if (translatedLocalCurrValue[counter] != DBNull.Value)
										{
											calcValue = (double) translatedLocalCurrValue[counter] + preCellValue;
											calcValue = System.Math.Round(calcValue, precision);
											preCellValue = (double) translatedLocalCurrValue[counter] + preCellValue - calcValue;

											updateOC.Parameters[fieldName].Value = calcValue;
											insertOC.Parameters[fieldName].Value = calcValue;
										}
										else
										{
											updateOC.Parameters[fieldName].Value = DBNull.Value;
											insertOC.Parameters[fieldName].Value = DBNull.Value;
										}
										counter++;
									}
								}
								// Update first, insert when no row matched.
								if (updateOC.ExecuteNonQuery() == 0)
								{
									insertOC.ExecuteNonQuery();
								}
								recordCount++;
							}

							// After a batch, pending cells and this batch's temp tables are
							// cleared so the next batch starts fresh.
							pendingCells.Clear();
							foreach (string tempTableName in tempTableList)
							{
								tempTableOC.CommandText = "truncate table " + tempTableName;
								tempTableOC.ExecuteNonQuery();
								tempTableOC.CommandText = "drop table " + tempTableName;
								tempTableOC.ExecuteNonQuery();
							}
							tempTableList.Clear();

							writeCounter = 0;
						}

						// Advances the odometer with the first expanded dimension turning fastest.
						// Example with sizes 2 and 3: (0,0), (1,0), (0,1), (1,1), (0,2), (1,2).
						// Wrapping the last dimension ends it; no expanded dimension means a
						// single cell.
						if (!reachToEnd)
						{
							if (dimPosList.Count == 0)
							{
								reachToEnd = true;
							}

							for (int i = 0; i < dimPosList.Count; i++)
							{
								pos[i]++;
								if (pos[i] <= currents[i])
								{
									break;
								}

								pos[i] = 0;
								hasSwapped[i] = true;

								if (i == dimPosList.Count - 1)
								{
									reachToEnd = true;
								}
							}
						}

					} while (!reachToEnd || writeCounter > 0);


					// One commit per periodicity. The loop above only exits after the final
					// partial batch has been flushed.
					if (useTranscation)
					{
						topDownSpreadTranscation.Commit();
					}
					logInformation.Append(string.Format("For Periodicity {0}, it updated/inserted {1} number of records.\n", periodicity.ToString(), recordCount.ToString()));
					updateOC.Parameters.Clear();
					insertOC.Parameters.Clear();
				}

				foreach (string tableName in tempTableList)
				{
					tempTableOC.CommandText = "truncate table " + tableName;
					tempTableOC.ExecuteNonQuery();
					tempTableOC.CommandText = "drop table " + tableName;
					tempTableOC.ExecuteNonQuery();
				}
				tempTableList.Clear();
				_message = logInformation.ToString();
                TraceFormat.Verbose(logInformation.ToString(), "TopDownSpread");
			}
			catch (Exception e)
			{
				_message = e.Message;
				if (useTranscation && topDownSpreadTranscation != null && topDownSpreadTranscation.Connection != null)
				{
					topDownSpreadTranscation.Rollback();
				}
				
				throw;
			}
			finally
			{
				if (tempTableList != null && tempTableList.Count > 0)
				{
					foreach (string tableName in tempTableList)
					{
						tempTableOC.CommandText = "truncate table " + tableName;
						tempTableOC.ExecuteNonQuery();
						tempTableOC.CommandText = "drop table " + tableName;
						tempTableOC.ExecuteNonQuery();
					}
				}
				if (tempTableOC != null)
				{
					tempTableOC.Dispose();
				}
				if (updateOC != null)
				{
					updateOC.Dispose();
				}
				if (insertOC != null)
				{
					insertOC.Dispose();
				}
			}
		}

		/// <summary>
		/// Read focus range reference pool from focus rang table.
		/// focus nothing table is ignored since there is no reference in top down spread process.
		/// </summary>
		private void GetFocusRange()
		{
			// Reads every version id from ver, then the first focus_range row for each. Versions
			// without a row stay out of _focusRange and are not restricted.
			_focusRange.Clear();

			StringBuilder getVersionList = new StringBuilder();
			getVersionList.Append("Select mem_id ");
			getVersionList.Append(string.Format("from {0}.ver ", _schema));
             
			OleDbCommand getVersionListCommand = new OleDbCommand(getVersionList.ToString(), _connection);
			OleDbDataReader reader = getVersionListCommand.ExecuteReader();

			ArrayList versionList = new ArrayList();
			while (reader.Read())
			{
				versionList.Add(Convert.ToInt32(reader["mem_id"]));
			}
			reader.Close();

			getVersionList.Remove(0, getVersionList.Length);
			getVersionList.Append(string.Format("Select {0},{1},{2},{3} ", "start_period_id", "start_year_id", "end_period_id", "end_year_id"));
			getVersionList.Append(string.Format("from {0}.focus_range ", _schema));			
			getVersionList.Append("where ver_id = ?");

			getVersionListCommand.CommandText = getVersionList.ToString();
			OleDbParameter versionParameter= getVersionListCommand.Parameters.Add("ver_id", OleDbType.Integer);

			foreach (int versionId in versionList)
			{
				versionParameter.Value = versionId;
				reader = getVersionListCommand.ExecuteReader();

				// Only the first row per version is used.
				if (reader.Read())
				{
					int[] focusRange = new int[4];
					focusRange[0] = Convert.ToInt32(reader["start_period_id"]);
					focusRange[1] = Convert.ToInt32(reader["start_year_id"]);
					focusRange[2] = Convert.ToInt32(reader["end_period_id"]);
					focusRange[3] = Convert.ToInt32(reader["end_year_id"]);
					

					_focusRange.Add(versionId, focusRange);
				}

				reader.Close();
			}

			getVersionListCommand.Dispose();						
		}
		
		/// <summary>
		/// Use passed in parameters to get allowed periods.
		/// </summary>
		/// <param name="verId">The version member id of the target cell.</param>
		/// <param name="yearId">The year in which the period belong to.</param>
		/// <param name="periodicityId">The periodicity of the periods to write.</param>
		/// <param name="tryToWritePeriods">The periods that are going to be written.</param>
		/// <returns>An arrayList containing validated periods or the method may return NULL when the year is outside of the focus range or the whole year is not opened for adding data.</returns>
		private ArrayList GetWritablePeriods(int verId, int yearId, int periodicityId, ArrayList tryToWritePeriods)
		{
			// Filters the periods to write by the version's focus range. Without a range,
			// everything is returned. A year before the start year or after the end year gives
			// null. Start and end years open only the sibling periods from the start period or up
			// to the end period, with -100 marking an open end. Years in between return
			// everything. An empty result is null.
			ArrayList returnPeriods = null;
			int[] focusRange = null;
			if (!_focusRange.Contains(verId))
			{
				returnPeriods = tryToWritePeriods;
			}
			else
			{
				focusRange = (int[])_focusRange[verId];
				YearDimension yearDim = null;
				PeriodDimension periodDim = null;
			
				int i = -1;
				foreach (Dimension dim in _allDimensionsInfo)
				{
					i++;
					if (String.Compare(dim.DimensionType, "YEAR", true)	== 0)
					{
						yearDim = (YearDimension)_allDimensionsInfo[i];
					}

					if (String.Compare(dim.DimensionType, "PERIOD", true) == 0)
					{
						periodDim = (PeriodDimension)_allDimensionsInfo[i];
					}
				}

				ArrayList openPeriods = null;
				// && binds tighter than ||, so this reads "before the start year, or after the end
				// year".
				if (yearId != focusRange[1] && ! yearDim.IsGreaterThan(yearId,focusRange[1])
			    	|| yearDim.IsGreaterThan(yearId, focusRange[3]))
				{
					//no open period
					returnPeriods = null;
				}
				else if (yearId == focusRange[1])  //target year is the start date's year
				{	
					if (yearId == focusRange[3])	//target year is the same to the end date's year
					{
						openPeriods = periodDim.GetInBetweenSiblingPeriods(focusRange[0], focusRange[2]);
					}
					else
					{
						openPeriods = periodDim.GetInBetweenSiblingPeriods(focusRange[0], -100);
					}
				}
				else if (yearId == focusRange[3]) //Target year is the end date's year
				{
					if (yearId == focusRange[1])
					{
						openPeriods = periodDim.GetInBetweenSiblingPeriods(focusRange[0], focusRange[2]);
					}
					else
					{
						openPeriods = periodDim.GetInBetweenSiblingPeriods(-100, focusRange[2]);
					}
				}
				else
				{
					returnPeriods = tryToWritePeriods;
				}


				int tempId;
				ArrayList leafMembers;
				if (openPeriods != null)
				{
					//Need to pay attention to the situation that the target year is either the start year or the end year in the focus range
					//But not the complete year is locked.
					if (periodicityId == periodDim.LowestLevelPeriodicityId)
					{	//if the current level is that lowest level, it will be much easier to check the validation of input periods.
						// At the lowest periodicity a period is kept when it is listed among the
						// open periods, in the order of openPeriods.
						foreach (int tmpId in openPeriods)
						{
							if (tryToWritePeriods.Contains(tmpId))
							{
								if (returnPeriods == null)
								{
									returnPeriods = new ArrayList();
								}
								returnPeriods.Add(tmpId);
							}
						}
					}
					else
					{
						// At a higher periodicity a period is kept when at least one of its
						// lowest-level leaves is open. Example: a quarter whose first month is
						// locked and second is open is kept.
						foreach (int id in tryToWritePeriods)
						{
							tempId = id;
							leafMembers = periodDim.GetLeafPeriods(tempId, periodDim.LowestLevelPeriodicityId);
							foreach (int id1 in leafMembers)
							{
								if (openPeriods.Contains(id1))
								{
									if (returnPeriods == null)
									{
										returnPeriods = new ArrayList();
									}
									returnPeriods.Add(tempId);
									break;
								}
							}
						}
					}	
				}
			}
			
			// Null when the year is outside the range or no requested period is open; callers skip
			// writing in that case.
			return returnPeriods;
		}

		/// <summary>
		/// Check whether the login user has rights so that the topdown spread process can be cancelled when the version is locked.
		/// </summary>
		/// <returns>Indicates whether the user is restricted.</returns>
		private bool IsRestrictedUser()
		{			
			// Asks the database whether the login is unrestricted. SQL Server calls the
			// UnrestrictedUser stored procedure and reads its return value; Oracle selects the
			// function from dual. A result of 0 means restricted.
			string sql = null;
			OleDbCommand command = new OleDbCommand();
			command.Connection = _connection;

			if (_isSqlServer)
			{
				command.CommandType = CommandType.StoredProcedure;
				command.CommandText = string.Format("{0}.UnrestrictedUser", _schema);
				OleDbParameter parameter = command.Parameters.Add("@ReturnValue", SqlDbType.Int);
				parameter.Direction = ParameterDirection.ReturnValue;

				command.ExecuteNonQuery();
				if (Convert.ToInt32(parameter.Value) == 0)
				{
					TraceFormat.Info("TopDownSpread is being run by a restricted user.", "TopDownSpread");
					return true;
				}
				
				TraceFormat.Info("TopDownSpread is being run by a unrestricted user.", "TopDownSpread");
				return false;
			}

			sql = string.Format("SELECT  {0}.UnrestrictedUser FROM dual", _schema);
			command.CommandText = sql;
			object flage = command.ExecuteScalar();

			if (Convert.ToInt32(flage) == 0)
			{
				TraceFormat.Info("TopDownSpread is being run by a restricted user.", "TopDownSpread");
				return true;
			}

			TraceFormat.Info("TopDownSpread is being run by a unrestricted user.", "TopDownSpread");
			return false;
		}

		/// <summary>
		/// Check whether the schema version is 6.5 or later.
		/// </summary>
		/// <returns>Indicates true if the version of the system is 6.5 or later.</returns>
		private bool IsVersion65Older()
		{	
			// Parses SchemaVersion as digits, one non-digit, digits. Example: "6.5" gives 6 and 5
			// → true; "7.0" → true; "6.4" → false. Empty digit groups fail conversion and are
			// rethrown as ArgumentException.
			string sql = string.Format("select param_value from {0}.sys_params where param_name = 'SchemaVersion'", _schema);
			OleDbCommand command = new OleDbCommand();
			command.Connection = _connection;
			command.CommandText = sql;

			object versionObject = command.ExecuteScalar();
			
			System.Text.RegularExpressions.Regex checkRegex = new System.Text.RegularExpressions.Regex(@"(?<majorVersion>\d*)\D(?<minorVersion>\d*)");
			System.Text.RegularExpressions.Match aMatch = checkRegex.Match(versionObject.ToString());

			if (!aMatch.Success)
			{
				throw new ArgumentException("The version number is not in the correct format.");
			}

			int majorVersionNumber;
			int minorVersionNumber;
			try
			{
				majorVersionNumber = Convert.ToInt32(aMatch.Result("${majorVersion}"));
				minorVersionNumber = Convert.ToInt32(aMatch.Result("${minorVersion}"));
			}
			catch (Exception ex)
			{
				throw new ArgumentException("The numbers in the version are not in the correct format.", ex);
			}
			if (majorVersionNumber >= 7)
			{
				return true;
			}
			else
			{
				if (majorVersionNumber == 6 && minorVersionNumber >= 5)
				{
					return true;
				}
				else
				{
					return false;
				}
			}			
		}

		/// <summary>
		/// Check whether 'on other slice' is selected.
		/// </summary>
		/// <param name="currentWeightMemIds">The current weight ids.</param>
		/// <returns>Indicates whether the weight is on other slice.</returns>
		private bool WeightOnOtherDataSlice(int[] currentWeightMemIds)
		{
			// True when any position of the weight cell differs from the target cell. The ratio
			// spread uses it for the same-slice shortcut and for clearing target rows without a
			// weight row.
			bool otherSlice = false;
			for (int i = 0; i < currentWeightMemIds.Length; i++)
			{
				if (currentWeightMemIds[i] != _realMemIds[i])
				{
					otherSlice = true;
					break;
				}
			}

			return otherSlice;
		}

		/// <summary>
		/// Get the Table that will be written to.
		/// </summary>
		/// <returns>The Table name.</returns>
		private string GetWriteToTableName()
		{
			// Schemas before 6.5 write to finloc. From 6.5 on, restricted users write to finloc_w
			// and others to finloc_all. Weight reads still use FINLOC or FINPER.
			string writeToTable;
			if (!_version65Older)
			{
				writeToTable = "finloc";
			}
			else
			{
				if (_restrictedUser)
				{
					writeToTable = "finloc_w";
				}
				else
				{
					writeToTable = "finloc_all";
				}
			}
		
			return writeToTable;
		}

		/// <summary>
		/// Get a list of dimensions array position in _allDimensionInfo array which are used in XChangeRate.
		/// </summary>
		/// <returns>A list of dimensions position</returns>
		private ArrayList GetPositionOfDimensionInXchange()
		{
			// Matches each dimension type of the exchange-rate facts to the first entry of the
			// same type in _allDimensionsInfo and returns those positions.
			ArrayList posArray = new ArrayList();

			StringBuilder getData = new StringBuilder();
			getData.Append(string.Format("SELECT DIM_TYPE FROM {0}.DIMENSIONS ", _schema));
			getData.Append(string.Format(" WHERE DIM_ID IN (SELECT DIM_ID FROM {0}.FACTS_X_DIMS WHERE FACT_ID IN (SELECT FACT_ID FROM {1}.FACTS WHERE FACT_TYPE = 'X'))", _schema, _schema));

			OleDbCommand getDimensionList = new OleDbCommand(getData.ToString(), _connection);
			OleDbDataReader reader = getDimensionList.ExecuteReader();

			while (reader.Read())
			{
				for (int i = 0; i < _allDimensionsInfo.Count; i++)
				{
					if (String.Compare(reader.GetString(0), ((Dimension)_allDimensionsInfo[i]).DimensionType, true) == 0)
					{
						posArray.Add(i);
						break;
					}
				}
			}
			reader.Close();

			return posArray;
		}

		/// <summary>
		/// Indicates whether the spread is weighted on a different currency or a different exchange rateset.
		/// 
		/// </summary>
		/// <param name="weightMemIds">The weightMemId.</param>
		/// <returns>Returns true if the weight is on a different currency or a different exchange rateset.</returns>
		private bool WeightOnDifferentCurrencyOrRateSet(int[] weightMemIds)
		{
			// Compares only currency and exchange-rate-set positions between target and weight.
			// The first difference ends the loop.
			bool otherCurrencyOrRateset = false;
			for (int i = 0; i < _allDimensionsInfo.Count; i++)
			{
				if (String.Compare(((Dimension)_allDimensionsInfo[i]).DimensionType, "CURRENCY", true) == 0
					|| String.Compare(((Dimension)_allDimensionsInfo[i]).DimensionType, "EXCHANGERATESET", true) == 0)
				{
					if (_realMemIds[i] != weightMemIds[i])
					{
						otherCurrencyOrRateset = true;
						break;
					}
				}
			}

			if (otherCurrencyOrRateset)
			{
				Ixritra.PM.Diagnostics.TraceFormat.Info("This spread is weighted on different Currency or RateSet.", "TopDownSpread");
			}
			return otherCurrencyOrRateset;
		}

		/// <summary>
		/// Get precision setting in sys_params.
		/// </summary>
		/// <returns>The precision info.</returns>
		private int GetSystemDecimalPrecision()
		{
			// Returns 0 when SystemDecimalPrecision is missing or null.
			string sql = string.Format("SELECT PARAM_VALUE FROM {0}.SYS_PARAMS WHERE PARAM_NAME = 'SystemDecimalPrecision'", _schema);
			OleDbCommand command = new OleDbCommand(sql, _connection);

			object obj = command.ExecuteScalar();
			if (obj != null && obj != DBNull.Value)
			{
				return Convert.ToInt32(obj);
			}

			return 0;
		}

		/// <summary>
		/// Get default exchange rate value from sys_params table.
		/// </summary>
		/// <returns>The default exchange rate.</returns>
		private double GetDefaultXchangeRate()
		{
			// Returns 1.0 when DefaultXchangeRate is missing or null.
			double defaultExchangeRate = 1.0;
			string sql = string.Format("SELECT PARAM_VALUE FROM {0}.SYS_PARAMS WHERE PARAM_NAME = 'DefaultXchangeRate'", _schema);
			OleDbCommand command = new OleDbCommand(sql, _connection);

			object obj = command.ExecuteScalar();
			if (obj != null && obj != DBNull.Value)
			{
				defaultExchangeRate = Convert.ToDouble(obj);
			}

			return defaultExchangeRate;
		}

		/// <summary>
		/// Create member list array.
		/// If there are more than 250 members to be passed to the SQL statement, the statement will fail due to size limit.
		/// The below process seperate memId list into several 250-length string.
		/// </summary>
		/// <param name="memberIdList">An array of memebrIds.</param>
		/// <returns>An array or string which number of element is less than 250 each.</returns>
		private ArrayList CreateMemberListArray(ArrayList memberIdList)
		{
			// Splits ids into comma-separated chunks of at most 250. Example: 600 ids give chunks
			// of 250, 250 and 100. The chunks are StringBuilders, which string.Format renders
			// through ToString when building the IN lists.
			int alreadyGot = 0;
			StringBuilder memberListStr = new StringBuilder();
			ArrayList anArray = new ArrayList();
			for (int i = 0; i < memberIdList.Count; i ++)
			{
				if (alreadyGot != 0)
				{
					memberListStr.Append(", ");
				}
				memberListStr.Append(memberIdList[i].ToString());
				alreadyGot ++;
				if (alreadyGot >= 250)
				{
					anArray.Add(memberListStr);
					alreadyGot = 0;
					memberListStr = new StringBuilder();
				}
			}

			if (memberListStr.Length != 0)
			{
				anArray.Add(memberListStr);
			}

			return anArray;
		}

		#endregion
	}
}

/*
 * Checks whether a target database fits a transport's target checks, and keeps the result so later
 * calls skip the database work. PerformTargetChecks first runs the table checks, which test
 * whether named tables exist or do not exist, and then the content checks, which build one SELECT
 * per expected row and require at least one match. Every failed check is logged, raised through
 * the Progress event with its localized description, and turns the shared result false. Entries
 * that are incomplete are skipped with a warning and never fail the result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using SolviTix.Common.ImportExport.Format;
using SolviTix.Common.Tools;

namespace SolviTix.Common.ImportExport.ImporterClasses
{
	/// <summary>
	/// Helper class for the targetchecks
	/// </summary>
	internal class TargetCheckHandler
	{
		private static readonly IPMCLog _logger = PMCLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// A null value means the transport defines no checks, and PerformTargetChecks then reports
		/// a match.
		/// </summary>
		private TargetChecksClass _targetChecks;
		private DbHandler _dbHandler;
		/// <summary>
		/// This is true at the start of each real run and only the check methods can turn it false,
		/// so one failure anywhere makes the whole result false.
		/// </summary>
		private bool _targetMatchesChecks;
		/// <summary>
		/// While this is true, PerformTargetChecks returns the stored result without querying the
		/// database.
		/// </summary>
		private bool _targetIsChecked;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dbHandler"></param>
		/// <param name="targetChecks"></param>
		public TargetCheckHandler(DbHandler dbHandler, TargetChecksClass targetChecks)
		{
			_dbHandler = dbHandler;
			_targetChecks = targetChecks;
			_targetMatchesChecks = true;
			_targetIsChecked = false;
		}

		/// <summary>
		/// Tells if the target has been verified wether it is compatible to the transport file or not.
		/// </summary>
		public bool TargetIsChecked
		{
			get { return _targetIsChecked; }
			// Setting this to false makes the next PerformTargetChecks call run every check again.
			// Setting it to true before any run makes the call return true without querying.
			set { _targetIsChecked = value; }
		}

		/// <summary>
		/// Performs the checks, which are defined in the target checks and logs any mismatch with the current database.
		/// </summary>
		public bool PerformTargetChecks()
		{
			if (_targetIsChecked)
			{
				// This returns the stored result of the earlier run, even if the database has
				// changed since then.
				return _targetMatchesChecks;
			}
			// The flag is reset so that a failure from an earlier run does not carry over when the
			// checks are forced to run again.
			_targetMatchesChecks = true;
			if (_targetChecks == null)
			{

				_logger.Debug("PerformTargetChecks: no target checks defined.");
				_targetIsChecked = true;
				_targetMatchesChecks = true;
				return _targetMatchesChecks;
			}
			{
				// perform table checks
				_logger.Trace("PerformTargetChecks: perform target table checks.");
				// Both kinds of check always run, even after a failure, so that every mismatch
				// gets reported.
				PerformTableChecks(_targetChecks.TableCheck);
				// perform content checks
				_logger.Trace("PerformTargetChecks: perform target content checks.");
				PerformContentChecks(_targetChecks.ContentCheck);
			}
			_targetIsChecked = true;
			return _targetMatchesChecks;
		}

		/// <summary>
		/// Performs the checks defined in the transport file regarding the content a table should have on the target system
		/// </summary>
		/// <param name="contentChecks">Checks regarding the table content to perform</param>
		private void PerformContentChecks(TargetChecksClassContentCheck[] contentChecks)
		{
			if (contentChecks == null)
			{
				_logger.Debug("PerformContentChecks: no content checks defined.");
				return;
			}
			// ok, checks are defined execute them
			foreach (TargetChecksClassContentCheck contentCheck in contentChecks)
			{
				// A content check with no table name or no check sets is skipped and still counts
				// as passed.
				if (string.IsNullOrEmpty(contentCheck.TableRef))
				{
					_logger.Warn("PerformContentChecks missing table name!");
					continue;
				}
				string tableName = contentCheck.TableRef;
				if (contentCheck.CheckSet == null)
				{
					_logger.Warn("PerformContentChecks: no check sets defined.");
					continue;
				}
				foreach (TargetChecksClassContentCheckCheckSet contentCheckCheckSet in contentCheck.CheckSet)
				{
					if (contentCheckCheckSet.Row == null)
					{
						_logger.Warn("PerformContentCheckCheckSet undefined row.");
						continue;
					}
					foreach (RowClass row in contentCheckCheckSet.Row)
					{
						if (row.Value == null)
						{
							_logger.Warn("PerformContentCheckCheckSet missing row value!");
							continue;
						}
						// build select 
						SelectSqlStatementBuilder statement = new SelectSqlStatementBuilder(_dbHandler.GetSqlStringHelper());
						// Each usable value adds its column to the select list and an AND-joined
						// equality condition on tableName. For example, the values CODE=A and
						// TYPE=B require one record where CODE equals A and TYPE equals B.
						foreach (RowClassValue rowValue in row.Value)
						{
							// A value with an empty name or empty value is left out of both the
							// select list and the conditions, so the row becomes a looser match.
							if (string.IsNullOrEmpty(rowValue.Name))
							{
								_logger.Warn("PerformContentCheckCheckSet missing column name!");
								continue;
							}
							if (string.IsNullOrEmpty(rowValue.Value))
							{
								_logger.Warn("PerformContentCheckCheckSet missing column value!");
								continue;
							}
							statement.AddColumn(rowValue.Name).AddWhereClauseColumnValue(tableName, rowValue.Name, SelectSqlStatementBuilder.Operators.IsEqual, rowValue.Value, SelectSqlStatementBuilder.Operators.AND);
						}
						statement.AddFromClause(tableName);
						{
							string sql = statement.ToString();
							try
							{
								RowClass[] set = TransportTools.GetRows(_dbHandler, sql);
								// Zero returned rows means the expected record is missing, and
								// only that case fails the check.
								if (set.Length <= 0)
								{
									_logger.ErrorFormat("PerformContentCheckCheckSet record does not exist in table {0}, target check failed!", tableName);
									// add descriptions
									string logtext = TransportTools.GetLocalizedDescription(contentCheckCheckSet.Descriptions);
									// The newline is added only when a description exists, so the
									// fixed message is never preceded by a blank line.
									if (!string.IsNullOrEmpty(logtext))
									{
										logtext += "\n";
									}
									logtext += string.Format(GettextUtil.PMC("Target content check for table {0} failed, record does not exist."), tableName);
									_logger.InfoFormat(logtext);
									OnProgress(new ProgressEventArgs(logtext));
									_targetMatchesChecks = false;
								}
							}
							catch (Exception ex)
							{
								// A failed query is only logged as a warning and does not change
								// _targetMatchesChecks, so the row still counts as matching.
								_logger.Warn("PerformContentCheckCheckSet: error in TransportTools.GetRows with sql=" + sql, ex);
							}
						}
					}
				}
			}
			_logger.Trace("PerformContentChecks: finnished --- ");
		}


		/// <summary>
		/// Perform checks on tables defined in the transport
		/// </summary>
		/// <param name="tableChecks">List of checks as defined by the transport file</param>
		private void PerformTableChecks(TargetChecksClassTableCheck[] tableChecks)
		{
			if (tableChecks == null)
			{
				_logger.Debug("PerformTableChecks: no table checks defined.");
				return;
			}
			// ok, check are defined execute them
			foreach (TargetChecksClassTableCheck tableCheck in tableChecks)
			{
				// If the check type was not given in the transport, the entry is skipped without
				// checking any table.
				if (!tableCheck.CheckTypeSpecified)
				{
					_logger.Warn("PerformTableChecks: unknown checktype!");
					continue;
				}
				if (string.IsNullOrEmpty(tableCheck.Table))
				{
					_logger.Warn("PerformTableChecks: missing table name!");
					continue;
				}
				switch (tableCheck.CheckType)
				{
					case TableCheckTypeEnum.mustexist:
						_logger.TraceFormat("PerformTableChecks: check, if table {0} exists.", tableCheck.Table);
						if (DBTools.TableExists(_dbHandler, tableCheck.Table))
						{
							// When the table exists, the break leaves the switch, and the check
							// counts as passed.
							break; // case
						}
						_logger.ErrorFormat("PerformTableChecks: table {0} does not exist, target check failed!", tableCheck.Table);
						// add descriptions
						string logtextMustexist = TransportTools.GetLocalizedDescription(tableCheck.Descriptions);
						if (!string.IsNullOrEmpty(logtextMustexist))
						{
							logtextMustexist += "\n";
						}
						logtextMustexist += string.Format(GettextUtil.PMC("Target check for table {0} failed."), tableCheck.Table);
						_logger.InfoFormat(logtextMustexist);
						OnProgress(new ProgressEventArgs(logtextMustexist));
						_targetMatchesChecks = false;
						break;
					case TableCheckTypeEnum.mustnotexist:
						_logger.TraceFormat("PerformTableChecks: check, if table {0} does not exist.", tableCheck.Table);
						if (!DBTools.TableExists(_dbHandler, tableCheck.Table))
						{
							// When the table is absent, the check passes here, the reverse of the
							// mustexist case.
							break; // case
						}
						_logger.ErrorFormat("PerformTableChecks: table {0} exists already, target check failed!", tableCheck.Table);
						// add descriptions
						string logtextMustnotexist = TransportTools.GetLocalizedDescription(tableCheck.Descriptions);
						if (!string.IsNullOrEmpty(logtextMustnotexist))
						{
							logtextMustnotexist += "\n";
						}
						logtextMustnotexist += string.Format(GettextUtil.PMC("Target check for table {0} failed."), tableCheck.Table);
						OnProgress(new ProgressEventArgs(logtextMustnotexist));
						_targetMatchesChecks = false;
						break;
					default:
						// An unknown check type only logs a warning and does not change the
						// result.
						_logger.WarnFormat("PerformTableChecks: Unhandled checktype " + tableCheck.CheckType);
						break;
				} // switch
			}
			_logger.Trace("PerformContentChecks: finished --- ");
		}

		#region Eventproviding

		/// <summary>
		/// Will be thrown on progress events.
		/// </summary>
		public event EventHandler<ProgressEventArgs> Progress;

		/// <summary>
		/// Does the event handling.
		/// </summary>
		protected virtual void OnProgress(ProgressEventArgs e)
		{
			// The delegate is copied to a local variable so that the null test and the call use
			// the same subscriber list, even if handlers are removed in between.
			EventHandler<ProgressEventArgs> handler = Progress;

			if (handler != null)
			{
				handler(this, e);
			}
		}
		#endregion

	}
}

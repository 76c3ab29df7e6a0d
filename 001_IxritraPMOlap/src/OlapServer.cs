using System;
using System.Data;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Security.Principal;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

using Microsoft.AnalysisServices;
using Microsoft.AnalysisServices.AdomdClient;


using Ixritra.PM;
using Ixritra.PM.Database.Generic;
using Ixritra.PM.Diagnostics;

namespace Ixritra.PM.Olap
{
    /// <summary>
    /// This class is used to manage an Olap server.
    /// </summary>
    public partial class OlapServer : IDisposable
    {
        #region Private constants.

        /// <summary>
        /// Appended to the cube name to form the planning merge procedure name.
        /// </summary>
        private const string DefaultPlanningMergeWritebackStoredProcName = "_MergeWritebackData";
        /// <summary>
        /// Used as the full procedure name, with no cube name prefix.
        /// </summary>
        private const string DefaultStrategyManagementCreateMergedFactTableStoredProcName = "CreateMergedFactTable";
        private const string DefaultStrategyManagementUseMergedFactTableStoredProcName = "UseMergedFactTable";

        private const string DefaultWritebackPartitionName = "Writeback";

        private const string DefaultCurrencyPartitionName = "Currency";

        //When you create a currency partition, MPC Analysis Server writes values into a 
        //relational view, and this is the name it uses for that view.
        private const string DefaultMpcASCurrencyViewName = "CURR_VIEW";

        //  The MPC Analysis Server calls a description attribute 
        //  'MEMBER_DESCRIPTION'.  Regardless of what you call it in your underlying star schema, MPC 
        //  AS will always publish it with this name.
        private const string MPCASDescriptionAttributeName = "MEMBER_DESCRIPTION";

        private const int DefaultInitialFactTableSize = 1;

        private const char RoleUserListSeperator = ';';

        /// <summary>
        /// 30000 ms is 30 seconds.
        /// </summary>
        private const int WaitForProgressEventsToFinishTime_ms = 30000;

        /// <summary>
        /// 200 ms between checks; over the 30-second wait that is at most 150 checks.
        /// </summary>
        private const int PollProgressEventsFinishedTime_ms = 200;

        private const string AleaAssemblyName = "Torvodex.Designer.MPCCubeBuilder";

        //  The SQL command timeout to be used against the database holding the cube 
        //  definitions.
        private const int SQLCommandTimeout_s = int.MaxValue;

        //	Name of the database table that will be created in the database that contains 
        //	the cube definitions.  This table will contain all of the writeback data, 
        //	already aggregated over all of the CTDs, and ready for it to be restaged into 
        //	the fact table.
        private const string DefaultMpcASTempWritebackTableName = "Writeback_Sums";

        //	The DATASOURCE, DATASOURCE hierarchy and DATASOURCE djimension table is hard-coded 
        //	into every source database we create. Could potentially allow these to be optional, 
        //	or limited to a few mandated properties.
        private const string DatasourceCubeName = "Datasource";
        private const string DatasourceDimensionName = "Datasource";
        private const string DatasourceDimensionTableName = "Datasource";

        /// <summary>
        /// Creates an instance of the MPCModel.
        /// </summary>
        private IOlapAdminTools _olapTools;

        /// <summary>
        /// ADO MD connection to the current OLAP server that was made with the static connection function.
        /// </summary>
        /// <remarks>
        /// Normally, GenericCommand will use its own connection.
        /// </remarks>
        private Microsoft.AnalysisServices.AdomdClient.AdomdConnection _adomdConnection = null;

        /// <summary>
        /// True when _adomdConnection was opened by this object rather than supplied by the caller.
        /// </summary>
        private bool _ownsAdomdConnection = false;

        /// <summary>
        /// Database containing the cube definition tables.
        /// </summary>
        private GenericDatabase _cubeDefinitionDatabase;

        /// <summary>
        /// The current model type to work with; only used to determine the createion method when information could 
        /// not be taken from the cube database (eg. logfile only cubes).
        /// </summary>
        private ModelType _modelType;

        private string _mpcCubeProcessStatusMessageID;
        /// <summary>
        /// The estimates are the denominators for the progress messages and the row percentage. The
        /// Last counts hold the highest counters seen.
        /// </summary>
        private int _mpcCubeProcessFactTableRowCountEstimate;
        private int _mpcCubeProcessLastFactTableRowCount;
        private int _mpcCubeProcessFileSegmentCountEstimate;
        private int _mpcCubeProcessLastFileSegmentCount;
        /// <summary>
        /// Starts at construction time, so the time is defined before any build event arrives.
        /// </summary>
        private DateTime _lastProcessEventTime = DateTime.Now;
        private MethodCache _methodCache = new MethodCache();
        /// <summary>
        /// Filled by InitializeCubeDefinitionTableNames from every constructor, and handed to the
        /// cube definition storage.
        /// </summary>
        private Dictionary<string, string> _cubeDefinitionTableNames = new Dictionary<string, string>();
        private string _createDimensionStatusMessageID;
        private bool _waitForProcessingEventsToFinish;
        private bool _lastProcessingEventReceived;
        private string _olapConnectString;
        private bool _usePrivateDimensions;

        /// <summary>
        /// 	This will be true if the Dispose method has been called directly or indirectly by an 
        ///						application's code.
        /// </summary>
        protected bool _disposed;

        #region Event Declarations

        public event StatusStepsEventHandler StatusSteps;
        public event StatusEventHandler Status;
        public event ProcessBeforeEventHandler ProcessBefore;
        public event ProcessAfterEventHandler ProcessAfter;
        public event ProcessProgressEventHandler ProcessProgress;
        public event ProcessErrorEventHandler ProcessError;

        #endregion

        #region Protected event generators

        protected virtual void OnStatusSteps(StatusStepsEventArgs statusStepsEventArgs)
        {
            if (StatusSteps != null)
            {
                // Handlers run synchronously on the thread that raised the event, so a handler can
                // set Cancel before control returns.
                StatusSteps(this, statusStepsEventArgs);
            }
        }

        protected virtual void OnStatus(StatusEventArgs statusEventArgs)
        {
            if (Status != null)
            {
                Status(this, statusEventArgs);
            }
        }

        protected virtual void OnProcessBefore(ProcessBeforeEventArgs eventArgs)
        {
            if (ProcessBefore != null)
            {
                ProcessBefore(this, eventArgs);
            }
        }

        protected virtual void OnProcessAfter(ProcessAfterEventArgs eventArgs)
        {
            if (ProcessAfter != null)
            {
                ProcessAfter(this, eventArgs);
            }
        }

        protected virtual void OnProcessProgress(ProcessProgressEventArgs eventArgs)
        {
            if (ProcessProgress != null)
            {
                ProcessProgress(this, eventArgs);
            }
        }

        protected virtual void OnProcessError(ProcessErrorEventArgs eventArgs)
        {
            if (ProcessError != null)
            {
                ProcessError(this, eventArgs);
            }
        }

        #endregion

        #endregion

        #region Build

		/// <summary>
		/// 	Merges the periodic planning model writeback data from the writeback table 
		/// 	into the fact table.  There is a stored procedure in the database that does 
		/// 	this, but it uses partition ID.  This, therefore, only works on the virgin 
		/// 	original build, and currently assumes the existence of a stored procedure.
		/// </summary>
		/// <remarks>
		/// 	<para>
		/// 	This should perhaps be superseded by a more generalised equivalent to 
		/// 	bulkexport, which is where the grunt work for the line by line stuff was carried 
		/// 	out;  The semantics are slightly different here in that we are working with fixed 
		/// 	intersections etc.  However, on balance, it will be easier to modify the existing 
		/// 	file based method to correspond to this database driven one, which can then also 
		/// 	be generalised;  working at the attribute level is possibly too coarse when 
		/// 	assigning multiple intersections (as we do here).
		/// 	</para>
		/// <para>
		/// If we will be calling this method, we should add a new section to MPC_CRT.exe.config or
		/// similar, and specify the appropriate stored proc there (and reference it somehow).  It's 
		/// likely that our implementation will always have the same name, but this might not be 
		/// true for people building their own app servers.  The stored proc is designed to run as 
		/// a fixed schema owner (and has object level permissions granted).
		/// </para>
		/// </remarks>
		/// <param name="cubeName">The name of the writeback fact table.</param>
		private void MergePlanningWritebackTable(string cubeName)
		{
			if (String.IsNullOrEmpty(cubeName))
			{
				throw new ArgumentNullException("cubeName", "You must specify the cube name.");
			}

			// Check that writeback has been disabled.
			if (_olapTools.GetWritebackState(cubeName))
			{
				throw new InvalidOperationException("Writeback must be disabled before attempting to merge it into the fact table.");
			}

			GenericCommand cmd = null;
			IDbTransaction tran = null;

			try
			{
				// The procedure name is the cube name plus a fixed suffix. For example, cube
				// "Budget" calls "Budget_MergeWritebackData".
				string storedProcName = cubeName + DefaultPlanningMergeWritebackStoredProcName;
				// The stored proc is bin scripted to create a result set, not just a row count, which
				// is not really what we want, and means that ExecuteNonQuery won't work on some database drivers!!
				cmd = new GenericCommand(storedProcName, _cubeDefinitionDatabase.GenericConnection);
				tran = _cubeDefinitionDatabase.GenericConnection.BeginTransaction();
				// The command runs inside the transaction, so the merge commits as a whole or not
				// at all.
				cmd.Transaction = tran;
				cmd.CommandType = System.Data.CommandType.StoredProcedure;
				cmd.ExecuteNonQuery();
				tran.Commit();
			}
			catch (Exception e)
			{
				// The failure is logged and the transaction rolled back, and the exception is then
				// rethrown to the caller.
				TraceFormat.Exception("Unable to merge planning writeback table.", e);

				if (tran != null)
					tran.Rollback();

				throw;
			}
			finally
			{
				if (cmd != null) 
				{
					cmd.Dispose();
				}

                // The transaction is disposed after any commit or rollback above, whichever path
                // was taken.
                if (tran != null)
                {
                    tran.Dispose();
                }
			}
		}

		/// <summary>
		/// Merges the strategy manager model writeback data from the writeback table 
		/// into the fact table.  There are stored procedures in the databases that does 
		/// this, but they use partition IDs.  These only work on the virgin 
		/// original build, and currently assume the existence of these stored procedures.
		/// </summary>
		/// <remarks>
		/// No facts about objectives.
		/// </remarks>
		/// <param name="cubeName">The name of the writeback fact table.</param>
		private void MergeStrategyWritebackTable(string cubeName)
		{
			if (String.IsNullOrEmpty(cubeName))
			{
				throw new ArgumentNullException("cubeName", "You must specify the cube name.");
			}

			// Check that writeback has been disabled.
			if (_olapTools.GetWritebackState(cubeName))
			{
				throw new InvalidOperationException("Writeback must be disabled before attempting to merge it into the fact table.");
			}

			GenericCommand cmdCreateMergedFactTable = null;
			GenericCommand cmdUseMergedFactTable = null;
			IDbTransaction tran = null;

			try
			{
				// We have to do a bit of post-processing after re-aggregating the data, as we're converting some of our
				// unary measures (Block_Out etc) into binary phasing measures (Block_Out_Place_In etc).  Rather than
				// doing yet another calculation pass, we use this database routine to write the aggregated writeback
				// data into a temp permanent table, and then do the post-processing on it to update the cubedef fact
				// table to add all of the required extra records.

				// Creates the holding table and gets the calcs to do the aggregation at the detailed level.
				string holdingTableStoredProc = DefaultStrategyManagementCreateMergedFactTableStoredProcName;

				// Closes the holding table and gets the calcs to the post-processing on it.
				string mergeTableStoredProc = DefaultStrategyManagementUseMergedFactTableStoredProcName;

				// Both procedures share one transaction and run in this order, because the second
				// works on the holding table the first creates. A failure in either rolls back
				// both.
				cmdCreateMergedFactTable = new GenericCommand(holdingTableStoredProc, _cubeDefinitionDatabase.GenericConnection);
				tran = _cubeDefinitionDatabase.GenericConnection.BeginTransaction();
				cmdCreateMergedFactTable.Transaction = tran;
				cmdCreateMergedFactTable.CommandType = System.Data.CommandType.StoredProcedure;
				cmdCreateMergedFactTable.ExecuteNonQuery();

				cmdUseMergedFactTable = new GenericCommand(mergeTableStoredProc, _cubeDefinitionDatabase.GenericConnection);
				cmdUseMergedFactTable.Transaction = tran;
				cmdUseMergedFactTable.CommandType = System.Data.CommandType.StoredProcedure;
				cmdUseMergedFactTable.ExecuteNonQuery();

				// Commit happens only after both procedures succeed.
				tran.Commit();
			}
			catch (Exception e)
			{
				TraceFormat.Exception("Unable to merge planning writeback table.", e);

				// As in the planning merge, the error is logged, rolled back and rethrown.
				if (tran != null)
					tran.Rollback();

				throw;
			}
			finally
			{
				// Each command is disposed on its own, since the second may never have been
				// created.
				if (cmdCreateMergedFactTable != null) 
				{
					cmdCreateMergedFactTable.Dispose();
				}

				if (cmdUseMergedFactTable != null) 
				{
					cmdUseMergedFactTable.Dispose();
				}

                if (tran != null)
                {
                    tran.Dispose();
                }
			}
		}


        #endregion

        #region Eventhandler dispatchers

        /// <summary>
        /// Dispatch process progress event.
        /// </summary>
        private void olapTools_ProcessProgress(object sender, ProcessProgressEventArgs eventArgs)
        {
            OnProcessProgress(eventArgs);
        }

        /// <summary>
        /// Dispatch process error event.
        /// </summary>
        private void olapTools_ProcessError(object sender, ProcessErrorEventArgs eventArgs)
        {
            OnProcessError(eventArgs);
        }

        /// <summary>
        /// Dispatch process before event.
        /// </summary>
        private void olapTools_ProcessBefore(object sender, ProcessBeforeEventArgs eventArgs)
        {
            OnProcessBefore(eventArgs);
        }

        /// <summary>
        /// Dispatch process after event.
        /// </summary>
        private void olapTools_ProcessAfter(object sender, ProcessAfterEventArgs eventArgs)
        {
            OnProcessAfter(eventArgs);
        }

        #endregion

        #region Event handlers for MPC model processes

        private void olapTools_MPCCubeProcessProgress(object sender, ProcessProgressEventArgs eventArgs)
        {
            // Every MPC build handler stamps this time, so it always holds the moment of the
            // latest event of any kind from the build.
            _lastProcessEventTime = DateTime.Now;
            string statusMessage = null;
            StatusEventArgs statusEventArgs = null;

            switch (eventArgs.Action)
            {
                case OlapAction.OdcoriCounterOut:
                {
                    // Only the highest counter seen is kept, so a later, lower count does not
                    // lower the recorded value.
                    if (_mpcCubeProcessLastFactTableRowCount < eventArgs.Counter)
                    {
                        _mpcCubeProcessLastFactTableRowCount = eventArgs.Counter;
                    }

                    statusMessage = (String.Format(CubeBuilder_Localization.StatusProcessProgressTemplate, eventArgs.Counter, _mpcCubeProcessFactTableRowCountEstimate));
                    int progressPercent = 0;

                    // With an estimate of zero or less the percentage stays 0 rather than dividing
                    // by the estimate.
                    if (_mpcCubeProcessFactTableRowCountEstimate > 0)
                    {
                        // The float casts avoid integer division, which would give 0 for every
                        // count below the estimate. For example, 250 rows of an estimated 1000
                        // gives 0.25 * 100 = 25.
                        progressPercent = (int)(((float)eventArgs.Counter / (float)_mpcCubeProcessFactTableRowCountEstimate) * 100f);
                    }

                    // The row counter can pass the estimate. For example, 1200 of 1000 gives 120,
                    // which is capped to 100 so subscribers never see more than 100 percent.
                    if (progressPercent > 100)
                    {
                        progressPercent = 100;
                    }

                    //
                    //	Nasty kludge here to enable a brave new world of independant build steps.
                    //
                    statusEventArgs = new
                        StatusEventArgs(_mpcCubeProcessStatusMessageID, 
                                        string.Empty, 
                                        StatusStepSeverity.Unknown, 
                                        StatusStepState.InProgress, 
                                        progressPercent, 
                                        statusMessage);
                    OnStatus(statusEventArgs);
                }
                break;

                case OlapAction.FileSegmented:
                {
                    // Same high-water rule as the row counter. The message shows the raw counter
                    // against the segment estimate.
                    if (_mpcCubeProcessLastFileSegmentCount < eventArgs.Counter)
                    {
                        _mpcCubeProcessLastFileSegmentCount = eventArgs.Counter;
                    }

                    statusMessage = (String.Format(CubeBuilder_Localization.StatusWritingSegment, eventArgs.Counter, _mpcCubeProcessFileSegmentCountEstimate));

                    //
                    //	Nasty kludge here to enable a brave new world of independant build steps.
                    //
                    statusEventArgs = new
                        StatusEventArgs(_mpcCubeProcessStatusMessageID, 
                                        string.Empty, 
                                        StatusStepSeverity.Unknown, 
                                        StatusStepState.InProgress, 
                                        -1, 
                                        statusMessage);
                    // Segment progress passes -1 instead of a percentage, because no percentage is
                    // computed from the segment estimate.
                    OnStatus(statusEventArgs);
                }
                break;

                // No status is raised for these two actions, so statusEventArgs stays null and the
                // cancel copy below is skipped.
                case OlapAction.OdcoriReset:
                case OlapAction.OdcoriFinish:
                // These actions are always preceded by an OdcoriCounterOut action and so
                // we don't want any more status messages of this type.
                break;

                default:
                {
                    //
                    // Get the status message.
                    //
                    statusMessage = _olapTools.GetOlapObjectStatusMessage(eventArgs.OlapObject);

                    //
                    // If there was no status message then fall back to generic processing.
                    //
                    if (statusMessage == null)
                    {
                        string actionName = OlapTools.GetOlapActionName(eventArgs.Action);
                        string objectTypeName = _olapTools.GetOlapObjectTypeName(eventArgs.OlapObject);
                        string objectName = _olapTools.GetOlapObjectName(eventArgs.OlapObject);

                        statusMessage = String.Format(CubeBuilder_Localization.StatusPerforming, actionName, objectTypeName, objectName, eventArgs.Message);
                    }

                    statusEventArgs = new
                        StatusEventArgs(_mpcCubeProcessStatusMessageID, 
                                        statusMessage, 
                                        StatusStepSeverity.Unknown, 
                                        StatusStepState.Unknown);
                    OnStatus(statusEventArgs);
                }
                break;
            }

            // Check if we got a cancel request from the user.
            if (statusEventArgs != null)
            {
                // Status subscribers set Cancel on the event args they receive, and this copies it
                // back to the build so a user cancel can stop processing. Reset and Finish raise
                // no status, so for them Cancel is left as the build set it.
                eventArgs.Cancel = statusEventArgs.Cancel;
            }
        }

        private void olapTools_MPCCubeProcessError(object sender, ProcessErrorEventArgs eventArgs)
        {
            _lastProcessEventTime = DateTime.Now;
            // Error events only report status. Unlike progress events, they carry no cancel back
            // to the build.
            string statusMessage = _olapTools.GetOlapObjectStatusMessage(eventArgs.OlapObject);

            if (statusMessage == null)
            {
                string actionName = OlapTools.GetOlapActionName(eventArgs.Action);
                string objectTypeName = _olapTools.GetOlapObjectTypeName(eventArgs.OlapObject);
                string objectName = _olapTools.GetOlapObjectName(eventArgs.OlapObject);

                statusMessage = String.Format(CubeBuilder_Localization.StatusActionError, actionName, objectTypeName, objectName, eventArgs.ErrorCode, eventArgs.Message);
            }

            OnStatus(new StatusEventArgs(_mpcCubeProcessStatusMessageID, statusMessage, StatusStepSeverity.Unknown, StatusStepState.Unknown));
        }

        private void olapTools_MPCCubeProcessAfter(object sender, ProcessAfterEventArgs eventArgs)
        {
            _lastProcessEventTime = DateTime.Now;
            string statusMessage = _olapTools.GetOlapObjectStatusMessage(eventArgs.OlapObject);

            if (statusMessage == null)
            {
                string actionName = OlapTools.GetOlapActionName(eventArgs.Action);
                string objectTypeName = _olapTools.GetOlapObjectTypeName(eventArgs.OlapObject);
                string objectName = _olapTools.GetOlapObjectName(eventArgs.OlapObject);

                // The generic message depends on Success, but an object's own status message is
                // used unchanged either way.
                if (eventArgs.Success)
                {
                    statusMessage = String.Format(CubeBuilder_Localization.StatusActionEndingSuccess, actionName, objectTypeName, objectName);
                }
                else
                {
                    statusMessage = String.Format(CubeBuilder_Localization.StatusActionFailed, actionName, objectTypeName, objectName);
                }
            }

            OnStatus(new StatusEventArgs(_mpcCubeProcessStatusMessageID, statusMessage, StatusStepSeverity.Unknown, StatusStepState.Unknown));

            // Investigate AMO trace for the event that signifies that the cube is 
            // finished processing.
            if (_olapTools is OlapToolsAmo)
            {
                TraceEventArgs traceEventArgs = (eventArgs.OlapObject as TraceEventArgs);

                // Only an AMO trace event that ends the CreateIndexes progress report on a Cube
                // object sets the flag. Other trace events, and DSO or Alea builds, never set it
                // here.
                if (traceEventArgs != null &&
                    traceEventArgs.EventClass == TraceEventClass.ProgressReportEnd &&
                    traceEventArgs.EventSubclass == TraceEventSubclass.CreateIndexes &&
                    traceEventArgs.ObjectType.FullName == "Microsoft.AnalysisServices.Cube")
                {
                    _lastProcessingEventReceived = true;
                }
            }
        }

        private void olapTools_MPCCubeProcessBefore(object sender, ProcessBeforeEventArgs eventArgs)
        {
            _lastProcessEventTime = DateTime.Now;
            string statusMessage = _olapTools.GetOlapObjectStatusMessage(eventArgs.OlapObject);

            if (statusMessage == null)
            {
                string actionName = OlapTools.GetOlapActionName(eventArgs.Action);
                string objectTypeName = _olapTools.GetOlapObjectTypeName(eventArgs.OlapObject);
                string objectName = _olapTools.GetOlapObjectName(eventArgs.OlapObject);

                statusMessage = String.Format(CubeBuilder_Localization.StatusStarting, actionName, objectTypeName, objectName);
            }

            OnStatus(new StatusEventArgs(_mpcCubeProcessStatusMessageID, statusMessage, StatusStepSeverity.Unknown, StatusStepState.Unknown));
        }

        #endregion

        #region Event handlers for Create Dimensions process

        private void olapTools_CreateDimensionStatus(object sender, StatusEventArgs eventArgs)
        {
            // Messages from dimension creation are re-raised under this process's own status
            // message ID.
            OnStatus(new StatusEventArgs(_createDimensionStatusMessageID, eventArgs.Message, StatusStepSeverity.Unknown, StatusStepState.Unknown));
        }

        #endregion

        #region Connection

        /// <summary>
        /// Connects to the Olap server using the specified olap connect string.
        /// </summary>
        /// <param name="olapConnectString">Olap connect string.</param>
        /// <exception cref="ArgumentException"></exception>
        public virtual void OlapConnect(string olapConnectString)
        {
            OlapConnect(olapConnectString, OlapServerType.AS);
        }

        /// <summary>
        /// Connects to an Analysis Server or Alea Server using the specified olap 
        /// connect string.
        /// </summary>
        /// <param name="olapConnectString">Olap connect string.</param>
        /// <param name="olapServerType">Olap server type.</param>
        /// <exception cref="ArgumentException"></exception>
        public void OlapConnect(string olapConnectString, OlapServerType olapServerType)
        {
            try
            {
                if (String.IsNullOrEmpty(olapConnectString))
                {
                    throw new ArgumentNullException("olapConnectString",
                        "You must specify an Olap connection string.");
                }

                TraceFormat.Verbose("Attempting to connect to the " + olapServerType + " Olap server using [" + CommunicationException.RemoveConnectionStringPassword(olapConnectString) + "].", "OlapServer");

                // An existing connection is closed and unhooked first, so reconnecting neither
                // leaks the old tools nor doubles its event handlers.
                if (_olapTools != null)
                {
                    OlapDisconnect();
                }

                // Event handlers are attached only after the tools object exists. If creation
                // throws, no handlers are added and the old connection is already closed.
                _olapTools = GetOlapToolsObject(olapConnectString, olapServerType, true);

                _olapTools.ProcessBefore += new ProcessBeforeEventHandler(olapTools_ProcessBefore);
                _olapTools.ProcessAfter += new ProcessAfterEventHandler(olapTools_ProcessAfter);
                _olapTools.ProcessProgress += new ProcessProgressEventHandler(olapTools_ProcessProgress);
                _olapTools.ProcessError += new ProcessErrorEventHandler(olapTools_ProcessError);

                // The connect string is stored only after the tools object was created and wired.
                _olapConnectString = olapConnectString;


                TraceFormat.Verbose("Connected to the Olap server using [" + CommunicationException.RemoveConnectionStringPassword(olapConnectString) + "].", "OlapServer");
            }
            catch (Exception e)
            {
                // Argument errors are raised inside the try, so they are logged here as well
                // before being rethrown.
                TraceFormat.Exception("Failed to connect to Olap server using [" + CommunicationException.RemoveConnectionStringPassword(olapConnectString) + "].", e);
                throw;
            }
        }

        #region Disconnection

        /// <summary>
        /// Disconnects from an Analysis server or Alea.
        /// </summary>
        public virtual void OlapDisconnect()
        {
            try
            {
                if (_olapTools != null)
                {
                    TraceFormat.Verbose("Attempting to disconnect from the Olap server.", "OlapServer");

                    // Disconnect runs before the handlers are removed, so events raised while
                    // disconnecting still reach this object's subscribers.
                    _olapTools.Disconnect();
                    _olapTools.ProcessBefore -= new ProcessBeforeEventHandler(olapTools_ProcessBefore);
                    _olapTools.ProcessAfter -= new ProcessAfterEventHandler(olapTools_ProcessAfter);
                    _olapTools.ProcessProgress -= new ProcessProgressEventHandler(olapTools_ProcessProgress);
                    _olapTools.ProcessError -= new ProcessErrorEventHandler(olapTools_ProcessError);

                    _olapTools.Dispose();
                    // Clearing the field makes a repeated call a no-op and makes OlapServerVersion
                    // report Unknown.
                    _olapTools = null;

                    TraceFormat.Verbose("Disconnected from the Olap server.", "OlapServer");
                }
            }
            catch (Exception e)
            {
                TraceFormat.Exception("Failed to disconnect from the Olap server.", e);
                throw;
            }
        }

        #endregion

        #region ADO MD

        /// <summary>
        /// Makes a connection to the current server that GenericCommand can use
        /// to optimise SQL statements.
        /// </summary>
        /// <param name="adomdConnectString">ADO MD connect string.</param>
        public virtual void AdomdConnect(string adomdConnectString)
        {
            if (String.IsNullOrEmpty(adomdConnectString))
            {
                throw new ArgumentNullException("adomdConnectString","You must specify an ADO MD connection string.");
            }

            TraceFormat.Verbose("Attempting to connect to the Olap server via ADO MD using [" + CommunicationException.RemoveConnectionStringPassword(adomdConnectString) + "].", "OlapServer");
            AdomdDisconnect();

            // This is the Windows identity of the current thread, including any impersonation. It
            // is put in the messages so a failure shows which account tried.
            string agent = WindowsIdentity.GetCurrent().Name;
            string verbingTheNouns;
            verbingTheNouns = " the OLAP server as '" + agent + "' using the ADO MD connection string '" + CommunicationException.RemoveConnectionStringPassword(adomdConnectString) + "'.";

            try
            {
                _adomdConnection = new AdomdConnection(adomdConnectString);
                _adomdConnection.Open();
                _ownsAdomdConnection = true;
            }
            catch (Exception e)
            {
                verbingTheNouns = "Unable to connect to " + verbingTheNouns;
                TraceFormat.Verbose(verbingTheNouns, "OlapServer");
                throw new CommunicationException(verbingTheNouns, null, "Olap server", adomdConnectString, e);
            }

            TraceFormat.Verbose("Successfully connected to " + verbingTheNouns, "OlapServer");
        }

        /// <summary>
        /// Replaces the OlapServer object's internal state with the 
        /// the supplied AdomdConnection.  Does not take ownership of the connection 
        /// passed in, so should not try to dispose the connection passed in after 
        /// calling this method.
        /// </summary>
        /// <param name="adomdConnection">The connection to use in place of an 
        /// internally configured instance.</param>
        /// <exception cref="ArgumentException">If the connection passed in is not in the open state.</exception>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void AdomdConnect(Microsoft.AnalysisServices.AdomdClient.AdomdConnection adomdConnection)
        {
            // A null argument only drops the reference; the previous connection is not closed.
            if (adomdConnection == null)
            {
                _adomdConnection = null;
                return;
            }

            // This overload never opens the connection, so it must arrive open.
            if (adomdConnection.State != ConnectionState.Open)
            {
                throw new ArgumentException("The ADOMD connection must already be open.");
            }

            // The caller's connection is used as is; nothing is opened here.
            _ownsAdomdConnection = false;
            _adomdConnection = adomdConnection;
            TraceFormat.Verbose("Now using the ADO MD connection provided by the caller.  The connection string is '" + CommunicationException.RemoveConnectionStringPassword(adomdConnection.ConnectionString) + "'", "OlapServer");
        }

        /// <summary>
        /// Disconnect from the server.
        /// </summary>
        public virtual void AdomdDisconnect()
        {
            try
            {
                if (_adomdConnection != null)
                {
                    TraceFormat.Verbose("Attempting to disconnect from the Olap server via ADO MD.", "OlapServer");
                    _adomdConnection.Close();
                    // Setting null makes repeated calls a no-op.
                    _adomdConnection = null;
                    TraceFormat.Verbose("Disconnected from the Olap server using ADO MD.", "OlapServer");
                }
            }
            catch (Exception e)
            {
                TraceFormat.Exception("Failed to disconnect from the Olap server using ADO MD.", e);
                throw;
            }
        }

        #endregion

        #region SQL

        /// <summary>
        /// Connects to a SQL database. Normally, this is where the cube definition tables are stored.
        /// </summary>
        /// <param name="sqlConnectString">SQL connect string.</param>
        public virtual void SqlConnect(string sqlConnectString)
        {
            // Sanitised conection string (no passwords) - used for diagnostics.
            string sanitisedConnectString = CommunicationException.RemoveConnectionStringPassword(sqlConnectString);

            try
            {
                if (String.IsNullOrEmpty(sqlConnectString))
                {
                    throw new ArgumentNullException("connectString",
                        "You must specify a SQL connection string.");
                }

                TraceFormat.Verbose("Attempting to connect to the SQL server using [" + sanitisedConnectString + "].", "OlapServer");

                // Any previous cube definition database is closed before the new one is opened.
                SqlDisconnect();

                try
                {
					_cubeDefinitionDatabase = new GenericDatabase(sqlConnectString);
					//	SQL calls to the database using this should have extended timeout, up to max supported by provider driver
                    _cubeDefinitionDatabase.CommandTimeout = SQLCommandTimeout_s;
                    _cubeDefinitionDatabase.Open();
                }
                catch (Exception e)
                {
                    // Open failures are wrapped with a message that names the cube definition
                    // database. The outer catch then logs and rethrows them.
                    throw new CommunicationException("Unable to connect to the SQL database containing the cube definitions.",
                        null, null, sqlConnectString, e);
                }

                // We may not know the model type at this point; for example Log based brown field cubes
                if (_modelType == ModelType.Unknown)
                {
                    // The current OLAP server version is passed in, so SqlConnect must follow
                    // OlapConnect for the storage to see a real version. Otherwise it receives
                    // Unknown.
                    ASCubeDefStorage storage = new ASCubeDefStorage(null, _cubeDefinitionDatabase,
                        _cubeDefinitionTableNames, this.OlapServerVersion);
                    _modelType = storage.GetModelType(null);
                }
					
                TraceFormat.Verbose("Connected to the SQL server using [" + sanitisedConnectString + "].", "OlapServer");
            }
            catch (Exception e)
            {
                TraceFormat.Exception("Failed to connect to SQL server using [" + sanitisedConnectString + "].", e);
                throw;
            }
        }

        /// <summary>
        /// Disconnects from the configuration database.
        /// </summary>
        public virtual void SqlDisconnect()
        {
            try
            {
                if (_cubeDefinitionDatabase != null)
                {
                    TraceFormat.Verbose("Attempting to disconnect from the SQL server.", "OlapServer");

                    _cubeDefinitionDatabase.Close();
                    // Setting null makes repeated calls a no-op.
                    _cubeDefinitionDatabase = null;

                    TraceFormat.Verbose("Disconnected from the SQL server.", "OlapServer");
                }
            }
            catch (Exception e)
            {
                TraceFormat.Exception("Failed to disconnect from the SQL server.", e);
                throw;
            }
        }
        #endregion

        #region Credential Tests

        /// <summary>
        /// When creating users using a Windows login, the server will attempt to add users to the 
        /// internal administrators group. This will cause problems if the machine does not have the 
        /// necessary privileges, therefore it is important to test that these credentials can open a 
        /// connection to the OLAP daemon prior to user creation, as a sanity check.
        /// </summary>
        /// <param name="adomdConnectString">ADOMD Connection String.</param>
        /// <returns>True if success, otherwise False.</returns>
        public virtual bool TestADOMDCredentials(string adomdConnectString)
        {
            string agent = WindowsIdentity.GetCurrent().Name;
            string verbingTheNouns;
            verbingTheNouns = " the OLAP server as '" + agent + "' using the connection string '" + CommunicationException.RemoveConnectionStringPassword(adomdConnectString) + "'.";
            bool success = true;

            AdomdConnection connection = null;
            // Any exception from creating, opening or querying the connection is caught, so this
            // method reports failure only through its return value.
            try
            {
                connection = new AdomdConnection(adomdConnectString);
                connection.Open();

                // Don't really need to count, just bash something out of the olap server.
                int cubeCount = connection.Cubes.Count;
                success = true;
            }
            catch (Exception e)
            {
                success = false;
                verbingTheNouns += "Exception message = " + e.Message;
            }
            finally
            {
                // The connection is closed only if it is still open, and is always disposed when
                // it was created.
                if (connection != null && connection.State != ConnectionState.Closed)
                    connection.Close();
                if (connection != null)
                    connection.Dispose();
            }

            if (success)
                verbingTheNouns = "Successfully connected to " + verbingTheNouns;
            else
                verbingTheNouns = "Unable to connect to " + verbingTheNouns;

            // The trace records the Windows account and the connect string with its password
            // removed, whatever the outcome.
            TraceFormat.Verbose(verbingTheNouns, "OlapServer");

            return success;
        }

        #endregion

        #endregion

        #region Constructors and finalisers

        /// <summary>
        /// Every constructor chains here, so the table name dictionary is always filled before any
        /// connection is made.
        /// </summary>
        public OlapServer()
        {
            InitializeCubeDefinitionTableNames();
        }

        /// <summary>
        /// Called by tools where the model type is known, but there is no database.
        /// </summary>
        public OlapServer(ModelType modelType)
            :this()
        {
            // A known model type given here skips detection in SqlConnect.
            _modelType = modelType;
        }

        public OlapServer(string olapConnectString, string sqlConnectString)
            : this(ModelType.Unknown, olapConnectString, sqlConnectString)
        {
        }

        public OlapServer(ModelType modelType, string olapConnectString, string sqlConnectString)
            : this(modelType)
        {
            // OLAP is connected before SQL so that SqlConnect can pass the real server version to
            // the cube definition storage.
            if (!(String.IsNullOrEmpty(olapConnectString)))
            {
                OlapConnect(olapConnectString);
            }

            try
            {
                if (!(String.IsNullOrEmpty(sqlConnectString)))
                {
                    SqlConnect(sqlConnectString);
                }
            }
            catch (Exception)
            {
                // If the SQL connection fails, the OLAP connection made above is dropped before
                // rethrowing, so a constructor failure leaves no open OLAP connection. The test
                // matches the one that decided whether to connect.
                if (!(String.IsNullOrEmpty(olapConnectString)))
                {
                    OlapDisconnect();
                }

                throw;
            }
        }

        #endregion

        #region Dispose methods

        /// <summary>
        /// Free other state (managed objects) == true or
        /// Free your own state (unmanaged objects) == false
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this._disposed)
            {
                // Set flag so that multiple calls to Dispose() pass harmlessly.
                this._disposed = true;

                // Only the explicit Dispose path releases anything. With disposing false nothing
                // is freed here.
                if (disposing)
                {
                    // OLAP is released first, then SQL, then any ADO MD connection this object
                    // opened, then the cached storage. OlapDisconnect
                    // rethrows its errors, so a failure there stops the later steps.
                    OlapDisconnect();
                    SqlDisconnect();

                    if (_ownsAdomdConnection)
                    {
                        AdomdDisconnect();
                    }

                    if (_methodCache.CubeDefStorage != null)
                    {
                        _methodCache.CubeDefStorage.Dispose();
                        _methodCache.CubeDefStorage = null;	
                    }
                }
            }
        }
        #endregion

        #region Properties

		#region Public

        /// <summary>
        /// Returns a value that indicates which version of the Olap server engine this object has connected to.
        /// </summary>
        public OlapServerVersion OlapServerVersion
        {
            get
            {
                if (_olapTools == null)
                {
                    return OlapServerVersion.Unknown;
                }

                if (_olapTools is OlapToolsAmo)
                {
                    return OlapServerVersion.AS2005;
                }

                if (_olapTools is OlapToolsDso)
                {
                    return OlapServerVersion.AS2000;
                }

                // Alea tools are recognised only by this full type name string. It must stay in
                // step with AleaAssemblyName, or this getter falls through to the exception below.
                if (_olapTools.GetType().FullName == "Torvodex.Designer.MPCCubeBuilder.OlapAdminTools")
                    return OlapServerVersion.Alea;

                // Any tools type other than AMO, DSO or the Alea type is rejected here, so callers
                // switching on the version never see a fourth kind.
                throw new InvalidOperationException("Unknown version of Olap server found.");
            }
        }

        /// <summary>
        /// List of tables used by the cube definition.
        /// </summary>
        public Dictionary<string, string> CubeDefinitionTableNameList
        {
            get
            {
                // This returns the live dictionary, not a copy, so changes made by callers apply
                // to this instance.
                return _cubeDefinitionTableNames;
            }
        }

        /// <summary>
        /// Gets or sets whether a cube build will create private or shared dimensions.
        /// </summary>
        public bool UsePrivateDimensions
        {
            get 
            {
                return _usePrivateDimensions;
            }
            set 
            {
                _usePrivateDimensions = value;
            }
        }

        /// <summary>
        /// The name of the column in the database table that holds the fact data values - this is
        /// specific to the model type.
        /// </summary>
        public string FactTableValueColumnName
        {
            get
            {
                // Unfortunately the client front ends are coded to things like "[Measures].[Amount]", so we have no
                // option but to use different column names when the model type is changed - gah!
                if (_modelType == ModelType.StrategyManager)
                {
                    return "Amount";
                }
                else
                {
                    return "Value";
                }
            }
        }
        
        /// <summary>
        /// The name of the column in the database table that holds the writeback data values - this is
        /// specific to the model type.
        /// </summary>
        public string WritebackTableValueColumnName
        {
            get
            {
                // Unfortunately the client front ends are coded to things like "[Measures].[Amount]", so we have no
                // option but to use different column names when the model type is changed - gah!
                if (_modelType == ModelType.StrategyManager)
                {
                    return "Amount";
                }
                else
                {
                    return "Value";
                }
            }
        }

        /// <summary>
        /// The name of the measure that you would select to see the base fact data values
        /// - varying depending on the model type (client GUIs have not been written so that
        /// either measure will work; rather, one will break).
        /// </summary>
        public string MeasureValueMemberName
        {
            get 
            {
                // This branches on eForecasting while the column properties branch on
                // StrategyManager. A model of any other type gets the column "Value" and the
                // measure "Amount".
                if (_modelType == ModelType.eForecasting)
                {
                    return "Value";
                }
                else
                {
                    return "Amount";
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of the current model; some generation methods vary by the model type.
        /// </summary>
        public ModelType CurrentModelType
        {
            get { return _modelType; }
            // Setting this before SqlConnect stops SqlConnect from reading the model type from the
            // cube definition database.
            set { _modelType = value; }
        }

        #endregion

		#endregion

        #region Model creation

        /// <summary>
        /// Creates an Alea, AS2000 or AS2005 model, depending on the connection options that have been preset.
        /// </summary>
        /// <param name="modelName">Model name.</param>
        /// <param name="modelDescription">Model description.</param>
        public virtual void CreateMpcModel(string modelName, string modelDescription, string datasourceConnectString)
        {
            CreateMpcModel(modelName, modelDescription, datasourceConnectString, false);
        }

        /// <summary>
        /// Creates an Alea, AS2000 or AS2005 model, depending on the connection options that have been preset.
        /// </summary>
        /// <param name="modelName">Model name.</param>
        /// <param name="modelDescription">Model description.</param>
        /// <param name="useExistingDatabase">If true, a new model is created from the existing database id 
        /// specified.</param>
        public virtual void CreateMpcModel(string modelName, string modelDescription, string datasourceConnectString,
            bool useExistingDatabase)
        {
            CreateMpcModel(modelName, modelDescription, datasourceConnectString, 
                           useExistingDatabase, false);
        }

        /// <summary>
        /// Creates an Alea, AS2000 or AS2005 model, depending on the connection options that have been preset.
        /// </summary>
        /// <param name="databaseName">Database name.</param>
        /// <param name="databaseDescription">Database description.</param>
        /// <param name="useExistingDatabase">If true, a new model is created from the existing database id 
        /// specified.</param>
        /// <param name="doSilently">If true, no events will be raised during creation.</param>
        public void CreateMpcModel(string databaseName, string databaseDescription, 
            string datasourceConnectString, bool useExistingDatabase, bool doSilently)
        {
            // The method cache is set up from the names before the arguments are validated.
            InitializeMethodCache(databaseName, databaseName);

            if (String.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentNullException("databaseName", "You must specify the database name.");
            }

            ValidateConnected(true, false, true);

            try
            {
                //
                // Create an empty cube definition so that it only has to be retrieved from the database once.
                //
                GetCachedCubeDefStorage();
                CubeDefModelData cubeDefinitionData = GetCachedCubeDefModelData();
                cubeDefinitionData.DatabaseDescription = databaseDescription;
                
                // The description set above travels with the cached model data into the build.
                CreateMpcModelInternal(cubeDefinitionData, datasourceConnectString, useExistingDatabase, doSilently);
            }
            catch (Exception e)
            {
                TraceFormat.Exception("Failed to create the BPA database called [" + databaseName + "].", e);
                throw;
            }

            TraceFormat.Verbose("Successfully created a BPA database called [" + databaseName + "].", "OlapServer");
        }

        /// <summary>
        /// Creates an MPC model given an existing cube definition.
        /// </summary>
        /// <param name="cubeDefModelData">The cube definition to create an Analysis Server Model in accordance with.</param>
        /// <param name="useExistingDatabase">If true, a new model is created from the existing database id specified.</param>
        /// <param name="doSilently">If true, no events will be raised during creation.</param>
        /// <remarks>
        /// NOTE: Please ensure that cubeDefinitionData is correctly initalised!
        /// </remarks>
        public void CreateMpcModel(CubeDefModelData cubeDefModelData, string datasourceConnectString,
            bool useExistingDatabase, bool doSilently)
        {
            if (cubeDefModelData == null)
            {
                throw new ArgumentNullException("cubeDefModelData");
            }

            // Both names are required before anything is cached or written.
            if (String.IsNullOrEmpty(cubeDefModelData.DatabaseName))
            {
                throw new ArgumentNullException("DatabaseName",
                    "You must specify the database name.");
            }

            if (String.IsNullOrEmpty(cubeDefModelData.ModelName))
            {
                throw new ArgumentNullException("ModelName",
                    "You must specify the model name.");
            }

            InitializeMethodCache(cubeDefModelData);

            // Unknown, which is what the version reads when no OLAP connection exists, falls to
            // the default and throws. Alea differs from AS only in the third validation flag.
            switch (this.OlapServerVersion)
            {
                case OlapServerVersion.AS2000:
                case OlapServerVersion.AS2005:
                    ValidateConnected(true, false, true);
                    break;
                case OlapServerVersion.Alea:
                    ValidateConnected(true, false, false);
                    break;
                default:
                    // The enum value is included so the exception shows which version was
                    // rejected.
                    throw new InvalidEnumValueException("OlapServerVersion", this.OlapServerVersion.ToString(), typeof(OlapServerVersion));
            }

            // To reduce risk of deadlock under certain conditions, only one thread at most may
            //  be executing the code between the following lock statements at any one time.
            bool segmentLocked = false;
            // The lock is taken only for AS 2000/2005 servers building an eForecasting model.
            // segmentLocked records that it was taken, so the finally block releases only a lock
            // this call holds.
            if (this.OlapServerVersion == OlapServerVersion.AS2000 || 
                this.OlapServerVersion == OlapServerVersion.AS2005)
            {
                // Role addition to multiple cubes is not supported on AS Logic servers, but it IS supported
                //  in AS OLAP servers.
                if (_modelType == ModelType.eForecasting)
                {
                    TraceFormat.Verbose("Entering DbRolePermissionsTable lock.", "OlapServer");
                    // The lock is entered before the try below, and the finally block releases it.
                    Monitor.Enter(s_lockDbRolePermissionsTable);
                    segmentLocked = true;
                    TraceFormat.Verbose("Entered DbRolePermissionsTable lock.", "OlapServer");
                }
            }

            // The name is captured before the build so that cleanup and the trace messages use it.
            string modelName = cubeDefModelData.ModelName;
            ICubeDefStorage cubeDefStorage = null;
            bool cubeDefSaved = false;
            try
            {
                cubeDefStorage = GetCachedCubeDefStorage();
                // The definition is written before the model is built, and the build reads it from
                // storage.
                cubeDefStorage.Write(cubeDefModelData);
                // This is set only after Write returns, so a failed write is never followed by
                // deleting a definition it did not create.
                cubeDefSaved = true;

                CreateMpcModelInternal(cubeDefModelData, datasourceConnectString,
                    useExistingDatabase, doSilently);
            }
            catch (Exception e)
            {
                TraceFormat.Exception("Failed to create the BPA model called [" + modelName + "].", e);
                if (cubeDefSaved)
                {
                    // Delete any new cube definition created above in ICubeDefStorage.Write().
                    try
                    {
                        // This removes the definition written above so a failed build leaves no
                        // orphan. A failure here is only logged, and the original exception is
                        // rethrown below.
                        cubeDefStorage.DeleteCubeDefinition(modelName, true);
                    }
                    catch (Exception e2)
                    {
                        TraceFormat.Exception("Unable to cleanup cube definition tables after an error.", e2);
                    }
                }

                // A bare throw keeps the original exception and its stack for the caller.
                throw;
            }
            finally  // Release lock if applicable
            {
                if (segmentLocked)
                {
                    TraceFormat.Verbose("Exiting DbRolePermissionsTable lock.", "OlapServer");
                    Monitor.Exit(s_lockDbRolePermissionsTable);
                    TraceFormat.Verbose("Exited DbRolePermissionsTable lock.", "OlapServer");
                }
            }

            TraceFormat.Verbose("Successfully created a BPA model called [" + modelName + "].", "OlapServer");
        }

        #endregion
    }
}

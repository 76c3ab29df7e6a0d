/*
 * Manages SQL Server Analysis Services objects through AMO: the connection, databases, data
 * sources and views, dimensions, cubes, measure groups, partitions, roles and permissions, MDX
 * calculations and processing. Live objects are cached in _server, _database, _dataSource,
 * _dataSourceView and _cube. ValidateServer, ValidateDatabase, ValidateDataSource(View) and
 * ValidateCube refresh that chain lazily, clearing every level below one that changes, so most
 * public methods begin with one of them. Calculations are kept as one command in the cube's first
 * MDX script, appended by AddCalc and split back by GetCalculationInfo. Trace events raised during
 * processing reach sessionTrace_OnEvent on another thread, which may cancel the running server
 * command.
 */
using System;
using System.Xml;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Globalization;
using System.Security.Principal;
using System.Reflection;
using System.Text.RegularExpressions;
using Ixritra.PM.Diagnostics;
using Ixritra.PM.Security;
using Microsoft.AnalysisServices;

namespace Ixritra.PM.Olap
{
    /// <summary>
    /// OlapTools Class
    /// </summary>
    internal class OlapToolsAmo : OlapTools
    {
        /// <summary>
        /// Regular expression pattern to search for password in connection string.
        /// </summary>
        private const string PasswordPattern = @"(?i:((password)|(pwd))\s*=)(?<passwordValue>.*?)(;)";
        /// <summary>
        /// Regular expression pattern to search hidden password expression in connection string.
        /// </summary>
        private const string EncryptedPasswordPattern = @"(?i:" + EncryptedPasswordParameter + @"\s*=)(?<contextValue>.*?)(;)";
        /// <summary>
        /// Encrypted password case sensitive parameter.
        /// </summary>
        private const string EncryptedPasswordParameter = "MPCContext";

        /// <summary>
        /// Unencrypted encoded connection strings always started with this prefix.
        /// </summary>
        public const string UnversionedEncryptedPasswordPrefix = "#encrypted#";

        /// <summary>
        /// Encrypted package version 2 encoded connection strings always started with this prefix.
        /// </summary>
        public const string VersionedEncryptedPasswordPrefix = "#vencrypted#";

        /// <summary>
        /// Represents AMO objects that can be processed
        /// </summary>
        private enum AmoProcessObject
        {
            /// <summary>
            /// Chooses the meaning of ProcessDefault in GetAmoProcessingOption: Database and
            /// Dimension turn it into ProcessUpdate, Cube into ProcessData. ProcessFull maps the
            /// same way for all three.
            /// </summary>
            Database,
            Dimension,
            Cube
        }

        /// <summary>
        /// AddCalc checks for this prefix with a case-sensitive StartsWith. A calculation that
        /// begins with it is skipped when its exact text is already in the script, so repeated
        /// SetDefaultMember calls do not pile up identical statements.
        /// </summary>
        const string ALTER_CUBE = "ALTER CUBE";

        /// <summary>
        /// True if we started a session trace and subscribed to its OnEvent.
        /// </summary>
        private bool _listeningToEvents = false;

        /// <summary>
        /// The separator to use between calculations when adding them.
        /// </summary>
        private readonly string CalculationSeparator;
        /// <summary>
        /// Character value for the CalculationSeparator property
        /// </summary>
        private const char CalculationSeparatorCharacter = ';';

        /// <summary>
        /// SSAS server.
        /// </summary>
        private Server _server = null;
        /// <summary>
        /// Database object.
        /// </summary>
        private Microsoft.AnalysisServices.Database _database = null;
        /// <summary>
        /// Datasource object.
        /// </summary>
        private DataSource _dataSource = null;
        /// <summary>
        /// Datasource view object.
        /// </summary>
        private DataSourceView _dataSourceView = null;
        /// <summary>
        /// Cube object.
        /// </summary>
        private Cube _cube = null;
        /// <summary>
        /// True of the method processing AMO trace events has received a Cancel Event
        /// </summary>
        bool _userCancelled = false;

        /// <summary>
        /// Process all trace events as they come off the trace thread.  None of these events 
        /// arrive on the main thread.
        /// </summary>
        /// <param name="sender">The object that generated the message.</param>
        /// <param name="e">The trace event.</param>
        private void sessionTrace_OnEvent(object sender, TraceEventArgs e)
        {
            // Events in this first group carry no per-object progress. They are dropped before any
            // logging, so they never raise the Process* events and never reach the cancel check at
            // the end.
            if (e.EventClass == TraceEventClass.CommandBegin ||
                e.EventClass == TraceEventClass.CommandEnd ||
                e.EventClass == TraceEventClass.DiscoverBegin ||
                e.EventClass == TraceEventClass.DiscoverEnd ||
                e.EventClass == TraceEventClass.Notification ||
                e.EventClass == TraceEventClass.SessionInitialize ||
                e.EventClass == TraceEventClass.ExecuteMdxScriptBegin ||
                e.EventClass == TraceEventClass.ExecuteMdxScriptCurrent ||
                e.EventClass == TraceEventClass.ExecuteMdxScriptEnd)
            {
                return;
            }
            else if ((e.EventClass == TraceEventClass.ProgressReportCurrent) &&
                (e.EventSubclass != TraceEventSubclass.ReadData) &&
                (e.EventSubclass != TraceEventSubclass.BuildIndex))
            {
                // ProgressReportCurrent continues only for ReadData and BuildIndex, the two
                // subclasses turned into progress events below. Every other current-progress
                // report ends here.
                return;
            }
            else
            {
                // Events lacking an object name or an object type are dropped before logging.
                // GetOlapObjectName and GetOlapObjectTypeName later read these same two fields
                // from the event.
                if (e.ObjectName == null || e.ObjectType == null)
                {
                    return;
                }

                // Logging happens before any handler runs, so every event that passes the filters
                // is written at Verbose level even if a subscriber throws or asks to cancel.
                this.LogTraceObjectText(e);

                // Get the status message
                bool cancelProcessing = false;
                // Control characters in the event text become spaces, which keeps the message on
                // one line. A null TextData stays null.
                string message = RemoveControlChars(e.TextData);
                switch (e.EventClass)
                {
                    // A begin report lets subscribers veto the work. Cancel set on the
                    // before-event arguments is copied into cancelProcessing, which triggers the
                    // server cancel after the switch.
                    case TraceEventClass.ProgressReportBegin:
                        {
                            ProcessBeforeEventArgs beforeEvent = new ProcessBeforeEventArgs(e, OlapAction.CubeProcess, false, false);
                            OnProcessBefore(beforeEvent);
                            cancelProcessing = beforeEvent.Cancel;
                            break;
                        }
                    case TraceEventClass.ProgressReportEnd:
                    case TraceEventClass.ProgressReportError:
                        // End and Error share one path. success is false only for
                        // ProgressReportError, and neither event class can request a cancel
                        // because cancelProcessing is not touched here.
                        bool success = true;
                        if (e.EventClass == TraceEventClass.ProgressReportError)
                        {
                            success = false;
                        }
                        ProcessAfterEventArgs progressEvent = new ProcessAfterEventArgs(e, OlapAction.CubeProcess, success);
                        OnProcessAfter(progressEvent);
                        break;
                    case TraceEventClass.ProgressReportCurrent:
                        if (e.EventSubclass == TraceEventSubclass.ReadData ||
                            e.EventSubclass == TraceEventSubclass.BuildIndex)
                        {
                            // ReadData is reported as CubeProcessBegin and BuildIndex as
                            // CubeProcessCommands, so subscribers tell the two phases apart by the
                            // action on the arguments.
                            OlapAction eventAmoAction = OlapAction.CubeProcessBegin;
                            // Index building reports a different action
                            if (e.EventSubclass == TraceEventSubclass.BuildIndex)
                            {
                                eventAmoAction = OlapAction.CubeProcessCommands;
                            }

                            // The integer column of the event is converted to an int for the
                            // progress arguments.
                            int number = System.Convert.ToInt32(e.IntegerData);
                            // cancelProcessing is still false here, because one event takes only
                            // one switch branch. The subscriber's own Cancel value decides whether
                            // a cancel follows.
                            ProcessProgressEventArgs processProgress = new ProcessProgressEventArgs(e, eventAmoAction, number, message, cancelProcessing);
                            OnProcessProgress(processProgress);
                            cancelProcessing = processProgress.Cancel;
                        }
                        break;
                }

                //Sends cancel notification to algorithms.  Algorithms indicate if cancel should be propagated to AS.
                if (cancelProcessing)
                {
                    // The flag is written here on the trace thread and read by ProcessCube, which
                    // resets it before each run and turns the exception from a cancelled command
                    // into UserCancelException.
                    _userCancelled = true;
                    // CancelCommand asks the server to stop the command currently running on this
                    // connection, such as the _cube.Process call in ProcessCube.
                    _server.CancelCommand();
                }
            }
        }

        /// <summary>
        /// Recreates the cube on the server.  
        /// Note, this will lose all Caches and therefore should only be used if you really 
        /// have changed the definition of the cube.
        /// 
        /// It is not recommended that you use this method to recreate the whole cube.
        /// </summary>
        /// <param name="cubeName">
        /// Name of the cube to connect to
        /// </param>
        public override void RecreateCube(string cubeName)
        {
            // ValidateCube loads _cube from the server by name, so the clone below copies the
            // cube's current definition, including its measure groups and dimensions.
            ValidateCube(cubeName);

            try
            {
                // Clone the cube object
                Cube cube = _cube.Clone();

                // Drop the Original Cube
                _cube.Drop();
                // _cube is cleared right after the drop so no reference to the dropped object
                // survives. The final ValidateCube reloads the cube by name from the database.
                _cube = null;

                // The database update commits the drop before the clone, which carries the same
                // name, is added back, so the collection no longer holds the original when Add
                // runs.
                _database.Update();

                // Add the cloned cube
                _database.Cubes.Add(cube);

                // ExpandFull sends the cube together with its child objects, so the whole cloned
                // definition is created on the server, followed by a database update.
                cube.Update(UpdateOptions.ExpandFull);
                _database.Update();
                // Reloads _cube and, from it, _dataSourceView and _dataSource, because _cube was
                // set to null above.
                ValidateCube(cubeName);
            }
            catch (Exception e)
            {
                // The error is logged and rethrown unchanged. The cube may already be dropped at
                // this point, so a caller cannot assume it still exists after a failure.
                TraceFormat.Exception("An error occurred while deleting and recreating the cube " + cubeName + ".", e);
                throw;
            }
        }
        /// <summary>
        /// Remove a dimension from the cube.
        /// </summary>
        /// <param name="cubeName">Cube name</param>
        /// <param name="dimensionName">Dimension name</param>
        /// <param name="dimensionInfo">Dimension specific information</param>
        /// <param name="doUpdate">Perform an update of the base object (true) or not.</param>
        public override void RemoveDimension(string cubeName, string dimensionName, DimensionInfo dimensionInfo, bool doUpdate)
        {
            ValidateCube(cubeName);

            TraceFormat.Verbose("Attempting to start adding dimension to the cube: " + cubeName, "OlapToolsAmo");

            // The dimension name is checked after ValidateCube, so a missing cube is reported
            // before a missing dimension name.
            if (string.IsNullOrEmpty(dimensionName))
            {
                throw new ArgumentException("The dimension name was not provided");
            }

            // If the dimension is private, prefix its name with the cube name.
            string privateDimensionNamePrefix = string.Empty;
            // Private dimensions are stored under the cube name plus ' - ', e.g. cube Sales and
            // dimension Region become 'Sales - Region'. The prefix comes from
            // dimensionInfo.CubeName, not from cubeName.
            if (dimensionInfo.IsPrivate)
            {
                privateDimensionNamePrefix = GetPrivateDimensionPrefix(dimensionInfo);
            }
            string internalDimensionName = privateDimensionNamePrefix + dimensionName;

            CubeDimension asDimension = _cube.Dimensions.FindByName(internalDimensionName);
            // The cube dimension is removed from the local collection. The server sees the change
            // only when the cube is updated, here with ExpandFull when doUpdate is true or by a
            // later caller otherwise.
            _cube.Dimensions.Remove(asDimension);

            if (doUpdate)
            {
                _cube.Update(UpdateOptions.ExpandFull);
            }
        }
        
        /// <summary>
        /// Gets all the partitions on the server for a given cube object.
        /// </summary>
        /// <param name="cubeName">Name of the cube</param>
        /// <returns>Returns a list of PartitionInfo filled with partition info</returns>
        public override List<PartitionInfo> GetPartitions(string cubeName)
        {
            ValidateCube(cubeName);

            List<PartitionInfo> partitionInfoList = new List<PartitionInfo>();

            //this method gets the measure group, partitions and measures to create a new partitionInfo
            TraceFormat.Verbose("Attempt to get the MeasureGroup object " + cubeName, "OlapToolsAmo");
            // The measure group is looked up under the cube's own name, the same name CreateCube
            // gives it when it calls CreateMeasureGroup.
            MeasureGroup measureGroup = _cube.MeasureGroups.FindByName(cubeName);
            if (measureGroup == null)
            {
                throw new ArgumentException("Unable to find the " + cubeName + " MeasureGroup in the " + cubeName + " cube.");
            }

            foreach (Partition partition in measureGroup.Partitions)
            {
                PartitionInfo partitionInfo = new PartitionInfo();
                partitionInfo.CubeName = _cube.Name;
                partitionInfo.Name = partition.Name;
                // Each AMO setting is converted to the matching Olap enum. A value the converters
                // do not handle throws InvalidEnumValueException and aborts the whole list.
                partitionInfo.Type = this.ConvertToOlapPartitionType(partition.Type);
                partitionInfo.StorageMode = this.ConvertToOlapStorageMode(partition.StorageMode);
                partitionInfo.ProcessingMode = this.ConvertToOlapProcessingMode(partition.ProcessingMode);
                
                // The binding is cloned, so later changes to the live partition's source do not
                // alter the saved one.
                partitionInfo.Source = partition.Source.Clone();

                // The live AMO partition object is kept too. When this info comes back through
                // SetPartitions, CreatePartition re-adds this same object instead of building a
                // new partition.
                partitionInfo.PartitionAMO_saved = partition;

                partitionInfoList.Add(partitionInfo);
            }

            return partitionInfoList;
        }

        /// <summary>
        /// Used to recreate the partitions of a measure group after a cube was recreated.  A recreate
        /// deletes the partitions of a measure group.
        /// </summary>
        /// <param name="cubeName">The name of the cube</param>
        /// <param name="partitionInfoList">List of PartitionInfo</param>
        public override void SetPartitions(string cubeName, List<PartitionInfo> partitionInfoList)
        {
            // Entries whose CubeName differs from cubeName are skipped, so a list gathered from
            // several cubes can be passed for each one in turn.
            ValidateCube(cubeName);

            //loop through the partition objects
            foreach (PartitionInfo partitionInfo in partitionInfoList)
            {
                //if the cube name given (passed by refresh cube) is the cube the partition is on,
                //add it to the given cube
                if (cubeName == partitionInfo.CubeName)
                {
                    //and if the measure group (cube object) in the partition for not found
                    MeasureGroup measureGroup = _cube.MeasureGroups.FindByName(cubeName);
                    // The measure group is looked up again for every matching entry and must exist
                    // under the cube's name.
                    if (measureGroup == null)
                    {
                        throw new ArgumentException("Unable to find the " + cubeName + " MeasureGroup in the " + cubeName + " cube.");
                    }

                    // Partitions already present by name are left alone, so calling this twice, or
                    // with a list that still matches the cube, creates nothing.
                    Partition existingPartition = measureGroup.Partitions.FindByName(partitionInfo.Name);
                    //and the partition does not exists
                    if (existingPartition == null)
                    {
                        //add the partition that was passed in
                        CreatePartition(partitionInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Drop the MeasureGroup of the cube and recreate it. This is needed to be called after RecreateCube.  When
        /// the cube is recreated, it will delete the dimension objects from the Measure Group.  You need to recreate the whole
        /// Measure Group object.
        /// </summary>
        /// <param name="cubeName">Name of the cube whose Measure Group needs to be recreated</param>
        /// <param name="cubeInfo">The Cube Information of the cube whose Measure Group is being recreated</param>
        public void RecreateMeasureGroup(string cubeName, CubeInfo cubeInfo)
        {
            // Meant to follow RecreateCube: the measure group is rebuilt from cubeInfo while its
            // aggregation designs are carried across.
            ValidateCube(cubeName);

            TraceFormat.Verbose("Attempt to get the MeasureGroup object " + cubeName, "OlapToolsAmo");

            //get the Measure Group that matches the name of the cube
            MeasureGroup measureGroup = _cube.MeasureGroups.FindByName(cubeName);
            //if measure group is null, throw an error
            if (measureGroup == null)
            {
                throw new ArgumentException("Unable to find the " + cubeName + " MeasureGroup in the " + cubeName + " cube.");
            }

            //store the aggregation design
            List<AggregationDesign> designList = new List<AggregationDesign>();
            // Aggregation designs are copied into a list before the group is removed, so they can
            // be reattached to the new group created below.
            foreach (AggregationDesign design in measureGroup.AggregationDesigns)
            {
                designList.Add(design);
            }

            //remove the Measure Group from the Cube
            _cube.MeasureGroups.Remove(measureGroup);

            // The new group gets the cube's name, storage mode, fact table and measure list from
            // cubeInfo. Dimensions are then re-added one by one, and each AddDimension call
            // updates the cube with ExpandFull.
            CreateMeasureGroup(cubeName, cubeName, cubeInfo.StorageMode, cubeInfo.FactTableName, cubeInfo.MeasureList);
            foreach (CubeDimInfo cubeDimInfo in cubeInfo.DimensionList)
            {
                //create a new dimensionInfo with the given information for the cubeDimInfo
                //and call the overridden version of AddDimension
                TraceFormat.Verbose("Attempting to start adding dimension to the cube: " + cubeName, "OlapToolsAmo");

                // Each dimension name is checked just before it is added, so an empty name aborts
                // after the earlier dimensions were already attached.
                if (string.IsNullOrEmpty(cubeDimInfo.DimensionName))
                {
                    throw new ArgumentException("The dimension name was not provided");
                }

                // AddDimension reads the privacy flag and cube name to build the name prefix, and
                // FactTableName and ColumnName for the granularity key binding.
                DimensionInfo dimInfo = new DimensionInfo();
                dimInfo.IsPrivate = cubeDimInfo.IsPrivate;
                dimInfo.CubeName = cubeInfo.Name;
                dimInfo.DatasourceViewName = cubeInfo.DatasourceViewName;
                dimInfo.FactTableName = cubeInfo.FactTableName;
                dimInfo.ColumnName = cubeDimInfo.FactColumn;

                AddDimension(cubeName, cubeDimInfo.DimensionName, dimInfo);
            }

            //replace the stored aggregation design
            measureGroup = _cube.MeasureGroups.FindByName(cubeName);
            // The fresh measure group is looked up again by name and receives the saved designs.
            // They are added locally and reach the server with the next cube update.
            foreach (AggregationDesign design in designList)
            {
                measureGroup.AggregationDesigns.Add(design);
            }
        }
        
        /// <summary>
        /// Gets all Dimensions
        /// </summary>
        /// <param name="cubeName">Name of the cube for which to get the dimensions</param>
        /// <returns>Dimensions information</returns>
        public override List<DimensionInfo> GetDimensions(string cubeName)
        {
            // A null or empty name is rejected here with a named argument error before
            // ValidateCube could raise its own, less specific message.
            if (string.IsNullOrEmpty(cubeName))
            {
                throw new ArgumentException("The cube name cannot be null or empty.", "cubeName");
            }
            // ValidateCube also confirms the cube exists, so the lookup that follows uses the same
            // database the cached cube came from.
            ValidateCube(cubeName);

            // Find the cube.
            Cube cube = _database.Cubes.FindByName(cubeName);
            if (cube == null)
            {
                throw new InvalidOperationException("Cube name '" + cubeName + "' does not exist in database '"
                    + DatabaseName + "'");
            }

            // Return all of its dimensions as a list of DimensionInfo.
            List<DimensionInfo> dimensions = this.GetDimensions(cube);

            return dimensions;
        }

        /// <summary>
        /// Get the perspectives of a cube.
        /// </summary>
        /// <param name="cubeName">The name of the cube whose perspectives to return.</param>
        /// <returns>A list of cube perspectives.</returns>
        public List<object> GetPerspectives(string cubeName)
        {
            ValidateCube(cubeName);

            List<object> perspectives = new List<object>();

            // Loop through the perspectives of the cube and return a clone of them.
            foreach (Microsoft.AnalysisServices.Perspective perspective in _cube.Perspectives)
            {
                // Clones are returned as plain objects, so the caller holds copies detached from
                // the cube. RecreatePerspectives accepts exactly these objects back.
                perspectives.Add(perspective.Clone());
            }

            return perspectives;
        }

        /// <summary>
        /// Create a list of perspectives in a cube.
        /// </summary>
        /// <param name="cubeName">The name of the cube in which to create the list of perspectives.</param>
        /// <param name="perspectiveInfoList">The list of perspectives to add to the cube.</param>
        public void RecreatePerspectives(string cubeName, List<object> perspectiveInfoList)
        {
            // Applies the perspectives to the local cube object only; they reach the server with
            // the next cube update.
            ValidateCube(cubeName);

            // Loop through the perspective info list.
            foreach (object perspectiveInfo in perspectiveInfoList)
            {
                // Try to get the object as a perspective.
                Microsoft.AnalysisServices.Perspective newPerspective = perspectiveInfo
                    as Microsoft.AnalysisServices.Perspective;

                // Throw an exception if the object is not as perspective.
                if (newPerspective == null)
                {
                    // Every entry must be an AMO Perspective. The first one that is not aborts the
                    // loop, leaving the perspectives handled before it already replaced.
                    throw new ArgumentException("The list contained an object that was not an AMO Perspective.",
                        "perspectiveInfoList");
                }

                // Attempt to find the perspective in the cube.
                Microsoft.AnalysisServices.Perspective existingPerspective = _cube.Perspectives
                    .FindByName(newPerspective.Name);

                // If the perspective exists, remove it.
                if (existingPerspective != null)
                {
                    // A perspective of the same name is removed first so Add does not meet a
                    // duplicate name.
                    _cube.Perspectives.Remove(existingPerspective);
                }

                // Add the new perspective.
                _cube.Perspectives.Remove(newPerspective);
                _cube.Perspectives.Add(newPerspective);
            }
        }

        /// <summary>
        /// Gets the type name of an object being manipulated by OLAP on the server.
        /// </summary>
        /// <param name="amoObject">
        /// AMO object that can be used to look up the type name
        /// </param>
        /// <returns>
        /// The type name of the object being manipulated by OLAP on the server.
        /// </returns>
        public override string GetOlapObjectTypeName(object amoObject)
        {
            // Starts from the localized unknown text and keeps it when the argument is not a
            // TraceEventArgs, has no ObjectType, or the reflection call fails.
            string olapObjectType = CubeBuilder_Localization.OlapAction_UnknownTypeName;
            try
            {
                TraceEventArgs traceArgs = amoObject as TraceEventArgs;
                if (traceArgs != null && traceArgs.ObjectType != null)
                {
                    //Use GetType() to get the type of the proxy object at runtime
                    //BindingFlags.GetProperty is used to retrieve the value of a property
                    //Invoke the "Name" property on the proxy object passed in as the target
                    //member of the property is the name of the object type
                    try
                    {
                        // ObjectType is read through reflection: the public Name property of its
                        // run-time type is invoked on it and the result turned into text.
                        olapObjectType = traceArgs.ObjectType.GetType().InvokeMember("Name",
                            BindingFlags.GetProperty, null, traceArgs.ObjectType, null).ToString();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }//do nothing, type will be Unknown

            return olapObjectType;
        }

        /// <summary>
        /// Gets the name of the object being manipulated by OLAP on the server
        /// </summary>
        /// <param name="amoObject">AMO object that can be used to look up the name</param>
        /// <returns>The name of the object being manipulated by OLAP on the server.</returns>
        public override string GetOlapObjectName(object amoObject)
        {
            //return initialized as Unknown.
            //all object names should come back from the event.
            string olapObjectName = CubeBuilder_Localization.OlapAction_UnknownName;

            //try the cast and if there is a string name property on the graph object use it
            TraceEventArgs traceArgs = amoObject as TraceEventArgs;
            // Empty and null names are treated alike, and both return the localized unknown text.
            if (traceArgs != null && !string.IsNullOrEmpty(traceArgs.ObjectName))
            {
                olapObjectName = traceArgs.ObjectName;
            }

            return olapObjectName;
        }

        /// <summary>
        /// Gets the status message of the object being manipulated by OLAP on the server
        /// </summary>
        /// <param name="amoObject">AMO object that can be used to look up the status message</param>
        /// <returns>
        /// The status message of the object being manipulated by OLAP on the server.
        /// This method will return null if the amoObject passed in is null or not a TraceEventArgs Object
        /// or if the status message for the object being manipulated by OLAP on the server is null or empty.
        /// </returns>
        public override string GetOlapObjectStatusMessage(object amoObject)
        {
            // Stays null when the argument is not a TraceEventArgs or its text is empty or null.
            string olapObjectStatusMessage = null;

            TraceEventArgs traceArgs = amoObject as TraceEventArgs;
            if (traceArgs != null && !string.IsNullOrEmpty(traceArgs.TextData))
            {
                string status = RemoveControlChars(traceArgs.TextData);
                // SQL execution progress is wrapped in a localized template, formatted with the
                // object name as first argument and the cleaned text as second. ProgressReportEnd
                // selects the end template; any other event class keeps the begin template.
                if (traceArgs.EventSubclass == TraceEventSubclass.ExecuteSql)
                {
                    string messageFormat = CubeBuilder_Localization.StatusAMOExecuteSQLBegin;
                    if (traceArgs.EventClass == TraceEventClass.ProgressReportEnd)
                    {
                        messageFormat = CubeBuilder_Localization.StatusAMOExecuteSQLEnd;
                    }
                    string objectName = GetOlapObjectName(amoObject);
                    olapObjectStatusMessage = String.Format(messageFormat, objectName, status);
                }
                else
                {
                    // Other subclasses return the cleaned text unchanged.
                    olapObjectStatusMessage = status;
                }
            }

            return olapObjectStatusMessage;
        }


        /// <summary>
        /// Starts listening to session events on a SSAS server.
        /// </summary>
        public void StartListeningToEvents()
        {
            // The flag makes the call idempotent: a second call neither adds a second handler,
            // which would raise every event twice, nor restarts the trace.
            if (!_listeningToEvents)
            {
                // Enable the event listener.
                _server.SessionTrace.OnEvent +=
                    new TraceEventHandler(sessionTrace_OnEvent);

                // Start the session trace.
                _server.SessionTrace.Start();

                // Mark us as listening in case we need to clean up.
                _listeningToEvents = true;
            }
        }

        /// <summary>
        /// Stops listening to session events on a SSAS server.
        /// </summary>
        public void StopListeningToEvents()
        {
            // Does nothing unless StartListeningToEvents subscribed. Removal with a newly built
            // delegate works because delegates for the same method and target compare equal.
            if (_listeningToEvents)
            {
                // Stop the session trace.
                if (_server.SessionTrace.IsStarted)
                {
                    // Stop is skipped when the trace reports it is no longer started.
                    _server.SessionTrace.Stop();
                }

                // Disable the event listener.
                _server.SessionTrace.OnEvent -=
                    new TraceEventHandler(sessionTrace_OnEvent);

                // Mark us as being finished with adding the event listener.
                _listeningToEvents = false;
            }
        }

        /// <summary>
        /// Gets all Dimensions from the given AMO cube.
        /// </summary>
        /// <param name="asCube">The AMO cube the dimension belongs to</param>
        /// <returns>Dimension information</returns>
        private List<DimensionInfo> GetDimensions(Cube asCube)
        {
            if (asCube == null)
            {
                throw new ArgumentNullException("asCube", "The cube cannot be null.");
            }

            // Only Name is filled in; the other DimensionInfo fields keep their defaults.
            List<DimensionInfo> dimensions = new List<DimensionInfo>();
            foreach (CubeDimension asDimension in asCube.Dimensions)
            {
                DimensionInfo dimension = new DimensionInfo();
                dimension.Name = asDimension.Name;
                dimensions.Add(dimension);
            }
            return dimensions;
        }

        /// <summary>
        /// Takes out all control characters from a string using StringBuilder instead of
        /// normal string replacement
        /// 
        /// referenced from http://support.microsoft.com/kb/164291
        /// </summary>
        /// <param name="originalString">string to remove control characters from</param>
        /// <returns>string with control characters removed</returns>
        private static string RemoveControlChars(string originalString)
        {
            if (originalString == null)
            {
                return null;
            }

            // Characters are replaced in place rather than removed, so the result keeps the
            // input's length, e.g. "a\tb\r\n" becomes "a b  " with two trailing spaces.
            StringBuilder sb = new StringBuilder(originalString);
            //we only want to replace with a space, if it is a control character
            //do not use char.IsLetterOrDigit since we may have punctuation
            //use only non control characters
            for (int i = 0; i < originalString.Length; i++)
            {
                // char.IsControl covers tabs, line breaks and the other control characters.
                if (char.IsControl(sb[i]))
                {
                    sb[i] = ' ';
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Hides the password value of a connection string so it can be written to the log.
        /// </summary>
        /// <param name="connectionString">The connection string to hide the password of.</param>
        /// <returns>The connection string without the password value.</returns>
        private static string HidePassword(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString))
            {
                return connectionString;
            }

            // Only the first capture, the keyword itself, is put back; the spaces, the equals sign
            // and the value up to the next semicolon become '=*****'. Matching ignores case, e.g.
            // 'Server=x;PWD = abc;' becomes 'Server=x;PWD=*****;'.
            return Regex.Replace(connectionString, @"(?i:(password|pwd)\s*=)[^;]*", "$1=*****");
        }

        /// <summary>
        /// Log the Trace Object passed in, to Trace Level "Verbose"
        /// </summary>
        /// <param name="e">Trace event</param>
        private void LogTraceObjectText(TraceEventArgs e)
        {
            // Building the message walks every trace column, so the work is skipped unless the
            // trace level is exactly Verbose.
            if (TraceFormat.Level != System.Diagnostics.TraceLevel.Verbose)
            {
                return;
            }

            StringBuilder msg = new StringBuilder();

            //"|" is the delim
            msg.Append(e.CurrentTime.ToString(CultureInfo.CurrentCulture));
            msg.Append("|" + e.EventClass.ToString());
            msg.Append("|" + e.EventSubclass.ToString());
            msg.Append("|" + e.TextData);
            // The three columns already written at the front are skipped. Every other column adds
            // a separator, and a 'Column:value' part only when it has a value, so absent columns
            // show as empty fields between pipes.
            foreach (TraceColumn col in Enum.GetValues(typeof(TraceColumn)))
            {
                if (col.ToString() != "CurrentTime"
                    && col.ToString() != "EventClass"
                    && col.ToString() != "EventSubclass")
                {
                    // The indexer reads the column's text from the event; control characters are
                    // then replaced so the entry stays on one line.
                    string value = e[col];
                    if (msg.Length > 0)
                    {
                        msg.Append("|");
                    }
                    if (value != null)
                    {
                        msg.Append(col.ToString() + ":" + RemoveControlChars(value));
                    }
                }
            }
            msg.Append("|");
            TraceFormat.Verbose("Received AMO trace event: " + msg.ToString(), "OlapToolsAmo");
        }

        /// <summary>
        /// Add a role in a database.
        /// Deprecated - use the other version instead.
        /// </summary>
        /// <param name="roleName">The name of the role to add to the database.</param>
        /// <param name="userList">The list of users of the role to add to the database.</param>
        public override void CreateRole(string roleName, List<string> userList)
        {
            // Resolve errors are not ignored by this overload, so an unresolvable user makes it
            // throw after the role has been taken out again.
            CreateRole(roleName, userList, false);
        }

        /// <summary>
        /// Add a role in a database
        /// </summary>
        /// <param name="roleName">The name of the role to add to the database.</param>
        /// <param name="userList">The list of users of the role to add to the database.</param>
        /// <param name="ignoreResolveErrors">If True, ignores errors due to failure to resolve an existing account.</param>
        public override void CreateRole(string roleName, List<string> userList, bool ignoreResolveErrors)
        {
            ValidateDatabase();

            TraceFormat.Verbose("Attempting to add role: " + roleName, "OlapToolsAmo");

            // Find whether the role exists in the database.
            Role role = _database.Roles.FindByName(roleName);
            // An existing role is an error here, unlike the RoleInfo overload, which reuses it.
            if (role != null)
            {
                throw new System.ArgumentException("The role " + roleName + " already exists in the "
                    + _database.Name + " database.");
            }

            // Create the new role.
            role = _database.Roles.Add(roleName);

            // Add all members. Parse out machine name (if any) from user name.
            foreach (string userNameLong in userList)
            {
                string userName = null;
                // Only the text after the last backslash is kept, e.g. 'SERVER\alice' and
                // 'DOM\sub\alice' both become 'alice'. A name without a backslash is used as it
                // is.
                int machineSlash = userNameLong.LastIndexOf('\\');
                if (machineSlash >= 0)
                {
                    // This user name is not local to the server.
                    userName = userNameLong.Substring(machineSlash + 1);
                }
                else
                {
                    userName = userNameLong;
                }

                TraceFormat.Verbose("Attempting to add user: " + userName + " to role " + roleName, "OlapToolsAmo");
                // Members are added to the local role and sent with role.Update below.
                RoleMember roleMember = new RoleMember(userName);
                role.Members.Add(roleMember);
            }

            // Save the role information and add permission to see the database.

            bool roleUpdated = false;
            try
            {
                // This Update sends the role and its members to the server; its failure is what
                // the catch treats as an account resolve error.
                role.Update();
                roleUpdated = true;
            }
            catch (Exception amoException)
            {
                // With ignoreResolveErrors the failure becomes only a warning and the method ends
                // without a role; otherwise it is rethrown.
                if (ignoreResolveErrors)
                {
                    TraceFormat.Warning("The role [" + roleName + "] contains a user that could not be resolved.  The exception was [" + amoException.Message + "]");
                    // We have to remove the role or it will remain in the database.
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Whenever Update did not succeed, whether the error was ignored or rethrown, the
                // role is removed from the local collection so no half-built role remains in the
                // database object.
                if (roleUpdated == false)
                {
                    if (_database.Roles.FindByName(roleName) != null)
                    {
                        _database.Roles.Remove(role);
                    }
                }
            }

            // Read permission on the database is granted only to a role that was saved, and is
            // sent with its own Update.
            if (roleUpdated)
            {
                DatabasePermission dbp = _database.DatabasePermissions.Add(role.ID);
                dbp.Read = ReadAccess.Allowed;
                dbp.Update();
            }
        }

        /// <summary>
        /// Create the role in the cube.
        /// </summary>
        /// <param name="cubeName">Name of the cube to grant access to the role.</param>
        /// <param name="role">Role information.</param>
        public override void CreateRole(string cubeName, RoleInfo role)
        {
            ValidateDatabase();

            Role databaseRole = _database.Roles.FindByName(role.Name);
            // A missing role is created, saved and given database read permission at once. An
            // existing role is reused with its current permissions.
            if (databaseRole == null)
            {
                TraceFormat.Verbose(string.Format("Add new role '{0}'.", role.Name), "OlapToolsAmo");
                databaseRole = _database.Roles.Add(role.Name);
                databaseRole.Name = role.Name;
                databaseRole.Update();

                // The permission is added only when none exists for the role's ID, so repeated
                // calls do not add a second one.
                if (_database.DatabasePermissions.FindByRole(databaseRole.ID) == null)
                {
                    DatabasePermission dbp = _database.DatabasePermissions.Add(databaseRole.ID);
                    dbp.Read = ReadAccess.Allowed;
                    dbp.Update();
                }
            }

            // A non-empty description replaces the stored one; an empty or null one leaves it
            // unchanged.
            if (string.IsNullOrEmpty(role.Description) == false)
            {
                databaseRole.Description = role.Description;
                databaseRole.Update();
            }

            // cubeName may be null for a database-only role. Otherwise the cube must exist, and
            // the role gets cube access with read-source-data allowed unless a cube permission
            // named like the role is already there.
            if (cubeName != null)
            {
                Cube cube = _database.Cubes.FindByName(cubeName);
                if (cube.CubePermissions.FindByName(role.Name) == null)
                {
                    TraceFormat.Verbose(string.Format("Give role '{0}' access to cube '{1}'.",
                        role.Name, cubeName), "OlapToolsAmo");
                    // The cube permission is added by role ID and saved on its own.
                    CubePermission crred = cube.CubePermissions.Add(databaseRole.ID);
                    crred.ReadSourceData = ReadSourceDataAccess.Allowed;
                    crred.Update();
                }
            }

            // UserList is semicolon-separated. Each entry is added as a member unless an equal
            // member exists, and all new members are saved with a single databaseRole.Update at
            // the end.
            if (role.UserList != null)
            {
                string userName = null;
                RoleMember roleMember = null;
                // Walkthrough: for 'DOM\a;b;c', lpc=5 yields 'DOM\a', then startPos=6 and lpc=7
                // yield 'b'. lpc then becomes -1 and 'c', starting at 8, is handled after the
                // loop.
                int lpc = role.UserList.IndexOf(";");
                int startPos = 0;
                bool foundUser = false;
                while (lpc > 0)
                {
                    foundUser = false;
                    userName = role.UserList.Substring(startPos, lpc - startPos);
                    //boolean flag to store whether the user contains machine name
                    bool containsMachine = false;
                    //if the user name contains a backslash, it is local to the server
                    if (userName.Contains(@"\"))
                    {
                        containsMachine = true;
                    }

                    // Existing members are compared ignoring case, and a machine or domain prefix
                    // is ignored when only one side has it: an existing 'DOM\Alice' matches a new
                    // 'alice'. When both carry a prefix the full names must match, so 'A\bob' and
                    // 'B\bob' are different members.
                    roleMember = new RoleMember(userName);

                    // Only add users which are not already in as a member. 
                    foreach (RoleMember myRoleMember in databaseRole.Members)
                    {
                        //boolean flag to store whether myRoleMember contains machine name, since we add it before
                        //checking if the role member exists
                        bool rolememberPresentContainsMachine = false;
                        //if the user we have already in the role contains a backslash, it is local to the server
                        if (myRoleMember.Name.Contains(@"\"))
                        {
                            rolememberPresentContainsMachine = true;
                        }

                        //temporary strings for user name and roleMember name, id we don't have matching machines
                        //in the user name and the role member to add.
                        string tempA = myRoleMember.Name;
                        string tempB = roleMember.Name;

                        //if the user we want to add doesn't have both match the administrator we already have in the collection
                        //we need to strip off the machine name, so we can determine if we can skip adding it
                        if (rolememberPresentContainsMachine != containsMachine)
                        {
                            //it contains a machine name, lets strip off the machine
                            if (rolememberPresentContainsMachine)
                            {
                                //find the index of the backslash
                                int index = tempA.IndexOf(@"\");
                                tempA = tempA.Substring(index + 1);
                            }
                            //we just searched for the only place a backslash could be, so we don't need
                            //to check if containsMachine = true
                            if (containsMachine)
                            {
                                //find the index of the backslash
                                int index = tempB.IndexOf(@"\");
                                tempB = tempB.Substring(index + 1);
                            }
                        }

                        if (string.Compare(tempA, tempB, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            //we found a match no need to add this user to the role member collection
                            foundUser = true;
                            break;
                        }
                    }
                    // An unmatched name is added with its prefix intact, exactly as written in
                    // UserList.
                    if (!foundUser)
                    {
                        databaseRole.Members.Add(roleMember);
                    }

                    // Parsing continues just after the separator that was consumed.
                    startPos = lpc + 1;
                    lpc = role.UserList.IndexOf(";", startPos);
                }

                //we have some members left to process
                foundUser = false;
                // The text after the last separator is the final user. A trailing separator leaves
                // startPos equal to the length, so 'a;b;' adds only 'a' and 'b'. Without any
                // separator startPos is 0 and the whole list is one user.
                if (lpc < 0 && startPos < role.UserList.Length)
                {
                    if (startPos == 0)
                    {
                        userName = role.UserList;
                    }
                    else
                    {
                        userName = role.UserList.Substring(startPos);
                    }
                    //boolean flag to store whether the user contains machine name
                    bool containsMachine = false;
                    //if the user name contains a backslash, it is local to the server
                    if (userName.Contains(@"\"))
                    {
                        containsMachine = true;
                    }

                    roleMember = new RoleMember(userName);

                    // Only add users which are not already in as a member. 
                    foreach (RoleMember myRoleMember in databaseRole.Members)
                    {
                        //boolean flag to store whether myRoleMember contains machine name, since we add it before
                        //checking if the role member exists
                        bool rolememberPresentContainsMachine = false;
                        //if the user we have already in the role contains a backslash, it is local to the server
                        if (myRoleMember.Name.Contains(@"\"))
                        {
                            rolememberPresentContainsMachine = true;
                        }

                        //temporary strings for user name and roleMember name, id we don't have matching machines
                        //in the user name and the role member to add.
                        string tempA = myRoleMember.Name;
                        string tempB = roleMember.Name;

                        //if the user we want to add doesn't have both match the administrator we already have in the collection
                        //we need to strip off the machine name, so we can determine if we can skip adding it
                        if (rolememberPresentContainsMachine != containsMachine)
                        {
                            //it contains a machine name, lets strip off the machine
                            if (rolememberPresentContainsMachine)
                            {
                                //find the index of the backslash
                                int index = tempA.IndexOf(@"\");
                                tempA = tempA.Substring(index + 1);
                            }
                            //we just searched for the only place a backslash could be, so we don't need
                            //to check if containsMachine = true
                            if (containsMachine)
                            {
                                //find the index of the backslash
                                int index = tempB.IndexOf(@"\");
                                tempB = tempB.Substring(index + 1);
                            }
                        }

                        if (string.Compare(tempA, tempB, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            //we found a match no need to add this user to the role member collection
                            foundUser = true;
                            break;
                        }
                    }
                    if (!foundUser)
                    {
                        databaseRole.Members.Add(roleMember);
                    }
                }

                // One update saves every member added above; when none was added it still sends
                // the role unchanged.
                databaseRole.Update();
            }
        }

        /// <summary>
        /// Gets information of all roles defined on the server in a particular cube
        /// </summary>
        /// <param name="cubeName">Name of the cube on which to query the security definition</param>
        /// <param name="stripMachineName">True to strip the machine name from the user names.</param>
        /// <returns>The list of role information.</returns>
        public override List<RoleInfo> GetRolesInformation(string cubeName, bool stripMachineName)
        {
            ValidateDatabase();

            // Objects we can get a list of roles from.
            List<RoleInfo> roleList = null;

            // Run through roles and find their membership = put the role info into xml.
            RoleCollection roles = null;

            // A null cubeName lists every database role; otherwise only roles holding a permission
            // on the named cube are listed.
            if (cubeName == null)
            {
                roles = _database.Roles;

                // The list is created only when there is at least one role, so an empty role
                // collection makes the method return null rather than an empty list.
                if (roles.Count > 0)
                {
                    roleList = new List<RoleInfo>();
                }

                foreach (Role role in roles)
                {
                    RoleInfo roleData = new RoleInfo();
                    roleData.Name = role.Name;
                    roleData.Description = role.Description;

                    // Run through members and build semicolon delimited list of users.
                    RoleMemberCollection members = role.Members;
                    string userName = null;
                    string userList = "";
                    int pos = -1;

                    foreach (RoleMember member in members)
                    {
                        userName = member.Name;
                        // With stripMachineName, text up to and including the first backslash is
                        // dropped when that backslash is not the first character, e.g. 'DOM\bob'
                        // becomes 'bob' while '\bob' stays as it is.
                        if (stripMachineName)
                        {
                            pos = userName.IndexOf(@"\");
                            if (pos > 0)
                            {
                                pos = pos + 1;
                                userName = userName.Substring(pos, userName.Length - pos);
                            }
                        }
                        // Each member is followed by a semicolon, e.g. 'a;b;', the form the
                        // RoleInfo overload of CreateRole splits again.
                        userList += userName + ";";
                    }
                    roleData.UserList = userList;

                    // Add to the list of roles
                    roleList.Add(roleData);
                }
            }
            else
            {
                Cube cube = _database.Cubes.GetByName(cubeName);

                // loop through cube permissions, not roles
                CubePermissionCollection cps = cube.CubePermissions;

                // Same rule as above: no cube permissions means a null result.
                if (cube.CubePermissions.Count > 0)
                {
                    roleList = new List<RoleInfo>();
                }

                foreach (CubePermission cp in cps)
                {
                    RoleInfo roleData = new RoleInfo();
                    roleData.Name = cp.Role.Name;
                    roleData.Description = cp.Role.Description;

                    // Run through members and build semicolon delimited list of users.
                    RoleMemberCollection members = cp.Role.Members;
                    string userName = null;
                    string userList = "";

                    foreach (RoleMember member in members)
                    {
                        // Names are copied as stored; stripMachineName has no effect in this
                        // branch.
                        userName = member.Name;
                        userList += userName + ";";
                    }
                    roleData.UserList = userList;

                    // Add to the list of roles
                    roleList.Add(roleData);
                }
            }
            return roleList;
        }

        /// <summary>
        /// Generat permissions xml string of all dimension in a database.
        /// </summary>
        /// <param name="cubeName">Name of the cube to process role permission on. The value can be null in case of processing database role.</param>
        /// <param name="roleName">Name of the role that permissions are queried for.</param>
        /// <returns>Xml string that has not been loaded into any data container.</returns>
        public override string CreateDimPermissionString(string cubeName, string roleName)
        {
            // Builds an XML-like fragment for one role: a Cube or Database element holding
            // Datasource entries and Dimension/Security blocks, the shape RestoreCubePermission
            // and RestoreDimPermission read back.
            StringBuilder permission = new StringBuilder();

            Cube cube = null;

            // Get the role passed in
            string elementType = null;
            string elementName = null;

            // A non-null cubeName describes the role's cube permission and requires the cube to
            // exist; null describes its database-level dimension permissions.
            if (cubeName != null)
            {
                cube = _database.Cubes.FindByName(cubeName);
                elementType = "Cube";
                elementName = cube.Name;
                TraceFormat.Verbose(string.Format("Get dimension permission for database role '{0}'.",
                    roleName), "OlapToolsAmo");
            }
            else
            {
                elementType = "Database";
                elementName = _database.Name;
                TraceFormat.Verbose(string.Format("Get dimension permission for cube role '{0}'.",
                    roleName), "OlapToolsAmo");
            }

            Role role = _database.Roles.FindByName(roleName);
            if (elementType == "Cube")
            {
                // Place cube level permission
                string cubeAccess = "None";
                // 'Drillthrough' is written when read-source-data is allowed on the cube
                // permission, 'None' otherwise, including when the role has no cube permission.
                // RestoreCubePermission maps both words back.
                CubePermission cupr = cube.CubePermissions.FindByRole(role.ID);
                if (cupr != null && cupr.ReadSourceData == ReadSourceDataAccess.Allowed)
                {
                    cubeAccess = "Drillthrough";
                }

                // Example opening: <Cube name="Sales" ReadSourceData="None"> followed by a line
                // break.
                permission.Append(String.Format(@"<Cube name=""{0}"" ReadSourceData=""{1}"">" + Environment.NewLine, elementName, cubeAccess));
            }
            else
            {
                // Place database level permission
                permission.Append(String.Format(@"<Database name=""{0}"">" + Environment.NewLine, elementName));
            }

            // Add data sources to the security permissions
            string access, readDefinition;
            // Data sources are listed in both modes. A source without a permission for the role is
            // skipped, and Access and ReadDefinition each collapse to two values.
            foreach (DataSource ds in _database.DataSources)
            {
                DataSourcePermission dsp = ds.DataSourcePermissions.FindByRole(role.ID);
                if (dsp != null)
                {
                    access = @"Access = ""None"" ";
                    if (dsp.Read == ReadAccess.Allowed)
                    {
                        access = @"Access = ""Read"" ";
                    }

                    readDefinition = @"ReadDefinition = ""None"" ";
                    if (dsp.ReadDefinition == ReadDefinitionAccess.Allowed)
                    {
                        readDefinition = @"ReadDefinition = ""Allowed"" ";
                    }

                    permission.Append(String.Format(@"<Datasource name=""{0}"" {1} {2} />" + Environment.NewLine,
                        ds.Name, access, readDefinition));
                }
            }

            // j counts cube permissions visited, so once the cube loop below stops at the role's
            // entry, cube.CubePermissions[j] is that same entry. It starts at -1 because it is
            // incremented before the check.
            int j = -1;

            // Run through dimensions and find their permissions.
            if (cubeName == null)
            {
                // Database role: every database dimension is scanned and a Dimension block is
                // written for each permission whose role name equals roleName.
                foreach (Dimension dim in _database.Dimensions)
                {
                    j++;
                    // Get dimension name
                    string dimensionName = dim.Name;

                    // Process all roles of back-end to see if any of them allow the user.
                    foreach (DimensionPermission dimPer in dim.DimensionPermissions)
                    {
                        // Find perm of Role being worked on
                        if (dimPer.Role.Name == roleName)
                        {
                            permission.Append(string.Format(@"   <Dimension name = ""{0}"">" + Environment.NewLine, dimensionName));
                            permission.Append(@"      <Security>" + Environment.NewLine);
                            permission.Append(@"         <DimensionPermission ");

                            string prop = null;
                            // Access comes from the read/write pair: Read, Read/Write or Write.
                            // When neither read nor write is allowed prop stays null, Append
                            // writes nothing and the element has no Access attribute.
                            if ((dimPer.Read == ReadAccess.Allowed) &&
                                (dimPer.Write == WriteAccess.None))
                            {
                                prop = @"Access = ""Read"" ";
                            }
                            if ((dimPer.Read == ReadAccess.Allowed) &&
                                (dimPer.Write == WriteAccess.Allowed))
                            {
                                prop = @"Access = ""Read/Write"" ";
                            }
                            if ((dimPer.Read == ReadAccess.None) &&
                                (dimPer.Write == WriteAccess.Allowed))
                            {
                                prop = @"Access = ""Write"" ";
                            }
                            permission.Append(prop);

                            // ReadDefinition and Process are written only at database level; the
                            // cube branch omits them.
                            string readDef = @"ReadDefinition = ""None"" ";
                            if (dimPer.ReadDefinition == ReadDefinitionAccess.Allowed)
                            {
                                readDef = @"ReadDefinition = ""Allowed"" ";
                            }
                            permission.Append(readDef);

                            string process = @"Process = ""False"" ";
                            if (dimPer.Process)
                            {
                                process = @"Process = ""True"" ";
                            }
                            permission.Append(process);
                            permission.Append(@"/>" + Environment.NewLine);

                            // Each attribute permission becomes an AttrHierPermission entry.
                            // AttributeID is always written; the four set expressions only when
                            // non-empty, each passed through ConvertToXml so a quote in an MDX set
                            // cannot end the attribute early.
                            foreach (AttributePermission attrPerm in dimPer.AttributePermissions)
                            {
                                permission.Append(@"         <AttrHierPermission ");

                                string field = String.Format(@"AttributeID = ""{0}"" ", attrPerm.AttributeID);
                                permission.Append(field);

                                string pidName = null;
                                if (!String.IsNullOrEmpty(attrPerm.AllowedSet))
                                {
                                    pidName = String.Format(@"AllowedSet = ""{0}"" ", ConvertToXml(attrPerm.AllowedSet));
                                    permission.Append(pidName);
                                }

                                string pParent = null;
                                if (!String.IsNullOrEmpty(attrPerm.DeniedSet))
                                {
                                    pParent = String.Format(@"DeniedSet = ""{0}"" ", ConvertToXml(attrPerm.DeniedSet));
                                    permission.Append(pParent);
                                }

                                string pIndex = null;
                                if (!String.IsNullOrEmpty(attrPerm.DefaultMember))
                                {
                                    pIndex = String.Format(@"DefaultMember = ""{0}"" ", ConvertToXml(attrPerm.DefaultMember));
                                    permission.Append(pIndex);
                                }

                                string pDataType = null;
                                if (!String.IsNullOrEmpty(attrPerm.VisualTotals))
                                {
                                    pDataType = String.Format(@"VisualTotals = ""{0}"" ", ConvertToXml(attrPerm.VisualTotals));
                                    permission.Append(pDataType);
                                }
                                permission.Append(@" />" + Environment.NewLine);
                            }

                            permission.Append(@"      </Security>" + Environment.NewLine);
                            permission.Append(@"   </Dimension>" + Environment.NewLine);
                        }
                    }
                }
            }
            else
            {
                // dimension permission at cube level
                bool roleFound = false;
                // Locates the role among the cube's permissions by role name, leaving its position
                // in j.
                foreach (CubePermission cp in cube.CubePermissions)
                {
                    j++;
                    if (cp.Role.Name == roleName)
                    {
                        roleFound = true;
                        break;
                    }
                }
                // In cube mode a role without permission on the cube is an error.
                if (!roleFound)
                {
                    // Error, role not in cube.
                    throw new System.ApplicationException(string.Format("Role '{0}' can not access cube '{1}'.",
                        roleName, cubeName));
                }
                else
                {
                    // Cube dimension permissions produce the same Dimension/Security shape, with
                    // only Access on the DimensionPermission element.
                    foreach (CubeDimensionPermission cdp in cube.CubePermissions[j].DimensionPermissions)
                    {
                        string dimension = cdp.CubeDimension.Name;
                        permission.Append(string.Format(@"   <Dimension name = ""{0}"">" + Environment.NewLine, dimension));
                        permission.Append(@"      <Security>" + Environment.NewLine);
                        permission.Append(@"         <DimensionPermission ");

                        string prop = null;
                        if ((cdp.Read == ReadAccess.Allowed) &&
                            (cdp.Write == WriteAccess.None))
                        {
                            prop = @"Access = ""Read""";
                        }
                        if ((cdp.Read == ReadAccess.Allowed) &&
                            (cdp.Write == WriteAccess.Allowed))
                        {
                            prop = @"Access = ""Read/Write""";
                        }
                        if ((cdp.Read == ReadAccess.None) &&
                            (cdp.Write == WriteAccess.Allowed))
                        {
                            prop = @"Access = ""Write""";
                        }
                        permission.Append(prop);
                        permission.Append(@"/>" + Environment.NewLine);

                        foreach (AttributePermission attrPerm in cdp.AttributePermissions)
                        {
                            permission.Append(@"         <AttrHierPermission ");

                            string field = String.Format(@"AttributeID = ""{0}"" ", attrPerm.AttributeID);
                            permission.Append(field);

                            string pidName = null;
                            if (!String.IsNullOrEmpty(attrPerm.AllowedSet))
                            {
                                pidName = String.Format(@"AllowedSet = ""{0}"" ", ConvertToXml(attrPerm.AllowedSet));
                                permission.Append(pidName);
                            }

                            string pParent = null;
                            if (!String.IsNullOrEmpty(attrPerm.DeniedSet))
                            {
                                pParent = String.Format(@"DeniedSet = ""{0}"" ", ConvertToXml(attrPerm.DeniedSet));
                                permission.Append(pParent);
                            }

                            string pIndex = null;
                            if (!String.IsNullOrEmpty(attrPerm.DefaultMember))
                            {
                                pIndex = String.Format(@"DefaultMember = ""{0}"" ", ConvertToXml(attrPerm.DefaultMember));
                                permission.Append(pIndex);
                            }

                            string pDataType = null;
                            if (!String.IsNullOrEmpty(attrPerm.VisualTotals))
                            {
                                pDataType = String.Format(@"VisualTotals = ""{0}"" ", ConvertToXml(attrPerm.VisualTotals));
                                permission.Append(pDataType);
                            }
                            permission.Append(@" />" + Environment.NewLine);
                        }

                        permission.Append(@"      </Security>" + Environment.NewLine);
                        permission.Append(@"   </Dimension>" + Environment.NewLine);
                    }
                }
            }

            // Closes whichever element was opened at the start.
            if (elementType == "Cube")
            {
                permission.Append(String.Format(@"</Cube>", elementName));
            }
            else
            {
                permission.Append(String.Format(@"</Database>", elementName));
            }
            // Fix the data
            permission.Replace("&", "&amp;");

            // Before this return every '&' in the built text is replaced with '&amp;', which also
            // covers names that were inserted without escaping.
            return permission.ToString();
        }
        
        /// <summary>
        /// Removes a role from attached user account
        /// </summary>
        /// <param name="cubeName">Name of the cube in which to remove the role</param>
        /// <param name="roleName">Name of the role to remove</param>
        public override void RemoveRole(string cubeName, string roleName)
        {
            // Look at the cube
            RoleCollection roles = null;
            roles = _database.Roles;
            // A role that does not exist is not an error: the method returns without changes.
            Role role = roles.FindByName(roleName);

            if (role == null)
            {
                return;
            }

            Cube cube;
            CubePermissionCollection cpc;
            CubePermission cpr;

            // Without a cube name the role is removed everywhere: its dimension permissions, its
            // database permission, its permission on every cube, and finally the role itself.
            if (cubeName == null)
            {
                TraceFormat.Verbose(string.Format("Remove role '{0}'.", roleName), "OlapToolsAmo");
    
                // Remove dimension security
                foreach (Dimension dim in _database.Dimensions)
                {
                    // At most one permission per dimension is removed; the break also stops
                    // enumerating a collection that was just changed.
                    foreach (DimensionPermission dp in dim.DimensionPermissions)
                    {
                        if (dp.Role.Name == roleName)
                        {
                            // Each permission is sent once more with Update and then taken out of
                            // its parent collection.
                            dp.Update();
                            dim.DimensionPermissions.Remove(dp);
                            break;
                        }
                    }
                }

                // Remove database level security
                foreach (DatabasePermission dp in _database.DatabasePermissions)
                {
                    if (dp.Role.Name == roleName)
                    {
                        dp.Update();
                        _database.DatabasePermissions.Remove(dp);
                        break;
                    }
                }

                // Remove cube level security
                foreach (Cube c in _database.Cubes)
                {
                    // Cube permissions are found by role ID, while dimension and database
                    // permissions above are matched by role name.
                    CubePermission cp = c.CubePermissions.Find(role.ID);
                    if (cp != null)
                    {
                        cp.Update();
                        c.CubePermissions.Remove(cp);
                    }
                }

                // Update database information from the changes done.
                role.Update();
                // The role is saved and then removed from the database's role collection.
                roles.Remove(role);
            }
            else
            {
                // With a cube name only that cube's permission for the role is removed; the role
                // and its other permissions stay. The cube must exist.
                cube = _database.Cubes.FindByName(cubeName);
                cpc = cube.CubePermissions;
                cpr = cpc.FindByRole(role.ID);
                if (cpr != null)
                {
                    cpr.Update();
                    cpc.Remove(cpr);
                }
            }
        }
    

        /// <summary>
        /// Gets the permissions of a role on a cube
        /// </summary>
        /// <param name="cubeName">Name of the cube from which to get the permissions of the role</param>
        /// <param name="roleName">Name of the role whose permissions are queried</param>
        /// <param name="permissionKey">
        /// Special key indicating which permission is to be retrieved.
        /// <see cref="GetRolePermission">see documentation for values that can be taken by the parameter</see>
        /// </param>
        /// <returns>The value of the permission, or null if there is none.</returns>
        public override string GetRolePermission(string cubeName, string roleName, string permissionKey)
        {
            // Stays null when the role has no permission object at the requested level, or when
            // the key is not one handled below.
            string permissionValue = null;

            // look up the role role object
            Role role = _database.Roles.FindByName(roleName);

            // transform key to uppercase for case insensitive processing
            permissionKey = permissionKey.ToUpper();

            // Database level answers ADMINISTER, PROCESS and READDEFINITION. Booleans come back as
            // 'True' or 'False'; ReadDefinition as 'Allowed', 'Basic' or 'None'.
            if (cubeName == null)
            {
                DatabasePermission databasePermission = _database.DatabasePermissions.FindByRole(role.ID);
                if (databasePermission == null)
                {
                    return permissionValue;
                }
                // determine if request for administer right
                if (permissionKey == "ADMINISTER")
                {
                    if (databasePermission.Administer)
                    {
                        permissionValue = "True";
                    }
                    else
                    {
                        permissionValue = "False";
                    }
                }

                // permission key is not a dimension default key so lookup in database role one
                if (permissionKey == "PROCESS")
                {
                    if (databasePermission.Process)
                    {
                        permissionValue = "True";
                    }
                    else
                    {
                        permissionValue = "False";
                    }
                }
                if (permissionKey == "READDEFINITION")
                {
                    if (databasePermission.ReadDefinition == ReadDefinitionAccess.Allowed)
                    {
                        permissionValue = "Allowed";
                    }
                    if (databasePermission.ReadDefinition == ReadDefinitionAccess.Basic)
                    {
                        permissionValue = "Basic";
                    }
                    if (databasePermission.ReadDefinition == ReadDefinitionAccess.None)
                    {
                        permissionValue = "None";
                    }
                }
            }
            else
            {
                Cube cube = _database.Cubes.FindByName(cubeName);
                if (cube == null)
                {
                    throw new System.ApplicationException(string.Format("Role '{0}' can not access cube '{1}'.",
                        roleName, cubeName));
                }
                CubePermissionCollection cps = cube.CubePermissions;
                CubePermission cpr = cps.FindByRole(role.ID);
                if (cpr == null)
                {
                    return permissionValue;
                }

                // now lookup the permission according to the permission key
                if ((permissionKey == "CELLREAD") || (permissionKey == "CELLREADCONTINGENT") ||
                    (permissionKey == "CELLWRITE"))
                {
                    // Cell keys return the expression of the first cell permission with the
                    // matching access. A match without an expression yields '1', no match yields
                    // '0'; SetRolePermission treats '0' as remove.
                    foreach (CellPermission cellPermission in cpr.CellPermissions)
                    {
                        if ((cellPermission.Access == CellPermissionAccess.Read) &&
                            (permissionKey == "CELLREAD"))
                        {
                            permissionValue = cellPermission.Expression;
                            if (permissionValue != null)
                            {
                                break;
                            }
                            permissionValue = "1";
                            break;
                        }

                        else if ((cellPermission.Access == CellPermissionAccess.ReadContingent) &&
                            (permissionKey == "CELLREADCONTINGENT"))
                        {
                            permissionValue = cellPermission.Expression;
                            if (permissionValue != null)
                            {
                                break;
                            }
                            permissionValue = "1";
                            break;
                        }

                        else if ((cellPermission.Access == CellPermissionAccess.Write) &&
                            (permissionKey == "CELLWRITE"))
                        {
                            permissionValue = cellPermission.Expression;
                            if (permissionValue != null)
                            {
                                break;
                            }
                            permissionValue = "1";
                            break;
                        }
                    }
                    if (permissionValue == null)
                    {
                        permissionValue = "0";
                    }
                }

                // Get the permissions of read, write or no access for the role.
                if (permissionKey == "ACCESS")
                {
                    // ACCESS maps to 'R', 'RW' or 'W', the same codes SetRolePermission accepts. A
                    // permission with neither read nor write allowed leaves the value null.
                    if ((cpr.Read == ReadAccess.Allowed) && (cpr.Write == WriteAccess.None))
                    {
                        permissionValue = "R";
                    }
                    if ((cpr.Read == ReadAccess.Allowed) && (cpr.Write == WriteAccess.Allowed))
                    {
                        permissionValue = "RW";
                    }
                    if ((cpr.Read == ReadAccess.None) && (cpr.Write == WriteAccess.Allowed))
                    {
                        permissionValue = "W";
                    }
                }

                // permission key is not a dimension default key so lookup in cube role one
                if ((permissionKey == "PROCESS"))
                {
                    // Cube-level PROCESS and READDEFINITION use the same words as the database
                    // branch above.
                    if (cpr.Process == true)
                    {
                        permissionValue = "True";
                    }
                    else
                    {
                        permissionValue = "False";
                    }
                }

                // permission key is not a dimension default key so lookup in cube role one
                if (permissionKey == "READDEFINITION")
                {
                    if (cpr.ReadDefinition == ReadDefinitionAccess.Allowed)
                    {
                        permissionValue = "Allowed";
                    }
                    if (cpr.ReadDefinition == ReadDefinitionAccess.Basic)
                    {
                        permissionValue = "Basic";
                    }
                    if (cpr.ReadDefinition == ReadDefinitionAccess.None)
                    {
                        permissionValue = "None";
                    }
                }
            }

            return permissionValue;
        }
        
        /// <summary>
        /// Restore the cube restriction definition of a role.
        /// </summary>
        /// <param name="cubeName">The name of the cube which the restriction are restored to.</param>
        /// <param name="roleName">The name of the role which these cell restrictions are applied.</param>
        /// <param name="xmlItem">The XML element which defines security for the role.</param>
        public void RestoreCubePermission(string cubeName, string roleName, XmlNode xmlItem)
        {
            // Only an element named CUBE, compared ignoring case, is handled; any other element is
            // ignored.
            if (xmlItem.Name.ToUpper() != "CUBE")
            {
                return;
            }

            // Attempt to restore role.
            Role role = _database.Roles.FindByName(roleName);
            // A missing role or cube is logged as a warning and skipped instead of throwing.
            if (role == null)
            {
                TraceFormat.Warning("Unable to find a role called '" + roleName + "' while restoring cube permissions.");
                return;
            }

            // Make sure the cube exists.
            Cube cube = _database.Cubes.FindByName(cubeName);
            if (cube == null)
            {
                TraceFormat.Warning("Unable to find a cube called '" + cubeName + "' while restoring cube permissions for role '" + roleName + "'.");
                return;
            }
            // The role's existing cube permission is changed in place; none is created here.
            CubePermission cubePermission = cube.CubePermissions.FindByRole(role.ID);

            // Parse element.
            foreach (XmlAttribute att in xmlItem.Attributes)
            {
                string propertyName = att.Name;
                propertyName = propertyName.ToUpper();
                string value = ConvertFromXml(att.Value);

                switch (propertyName)
                {
                    case "READSOURCEDATA":
                        // Only ReadSourceData is read. Values are compared ignoring case, and
                        // anything other than None or Drillthrough leaves the setting as it was.
                        if (string.Compare(value, "None", true) == 0)
                        {
                            cubePermission.ReadSourceData = ReadSourceDataAccess.None;
                        }
                        if (string.Compare(value, "Drillthrough", true) == 0)
                        {
                            cubePermission.ReadSourceData = ReadSourceDataAccess.Allowed;
                        }
                        break;
                }
            }

            cubePermission.Update();

        }
        
        
        /// <summary>
        /// Restore dimension/database restriction of a role
        /// </summary>
        /// <param name="cubeName">cubeName</param>
        /// <param name="roleName">roleName</param>
        /// <param name="itemName">the name of the dimension or data source</param>
        /// <param name="xmlDim">the dimension setting in xml</param>
        public override void RestoreDimPermission(string cubeName, string roleName, string itemName, XmlNode xmlDim)
        {
            // Any MemberSecurity child marks the older layout, which
            // RestoreAS2000StyleDimPermission handles instead of the Security parsing below.
            bool bAS2000Style = false;
            foreach (XmlNode xmlitem in xmlDim.ChildNodes)
            {
                if (xmlitem.Name.ToUpper() == "MEMBERSECURITY")
                {
                    bAS2000Style = true;
                    break;
                }
            }
            if (bAS2000Style)
            {
                RestoreAS2000StyleDimPermission(cubeName, roleName, itemName, xmlDim);
                return;
            }

            // Get information of role & dim
            Role role = _database.Roles.FindByName(roleName);
 
            // Restore dimension/database restriction.
            switch (xmlDim.Name.ToUpper())
            {
                // DIMENSION restores a dimension's security for a cube role when cubeName is set,
                // or for a database role otherwise. DATASOURCE restores a data source permission.
                // Other element names change nothing.
                case "DIMENSION":
                    string dimensionName = itemName;
                    bool isParentChild = false;
                    if (cubeName != null)
                    {
                        Cube cube = _database.Cubes.FindByName(cubeName);

                        // Get (or add) cube role permission
                        int roleIdx = -1;
                        // The role's cube permission is found by role name with its position in
                        // roleIdx, and added by role ID when missing.
                        bool found = false;
                        foreach (CubePermission permisson in cube.CubePermissions)
                        {
                            roleIdx++;
                            if (permisson.Role.Name == roleName)
                            {
                                found = true;
                                break;
                            }
                        }
                        CubePermission roleCubePermission = null;
                        if (!found)
                        {
                            // Not found existing role, add a new one.
                            roleCubePermission = cube.CubePermissions.Add(role.ID);
                        }
                        else
                        {
                            // Found existing role.
                            roleCubePermission = cube.CubePermissions[roleIdx];
                        }

                        // Get dimension permission.
                        Dimension dimension = null;
                        // The dimension must exist in the database; its parent-child flag picks
                        // the default attribute ID below.
                        dimension = _database.Dimensions.FindByName(dimensionName);
                        if (dimension == null)
                        {
                            // The dimension doesn't belong to the database.
                            throw new System.ApplicationException(string.Format("Dimension '{0}' doesn't belong to the database '{1}'.",
                                dimensionName, DatabaseName));
                        }
                        isParentChild = dimension.IsParentChild;
                        DimensionPermission dimensionPermission = dimension.DimensionPermissions.FindByRole(role.ID);

                        // Get (or add) cube dimension permission.
                        CubeDimensionPermission cubeDimPermission = null;
                        // Reuses the role's cube dimension permission for this dimension, or adds
                        // one.
                        cubeDimPermission = roleCubePermission.DimensionPermissions.Find(dimension.ID);
                        if (cubeDimPermission == null)
                        {
                            cubeDimPermission = roleCubePermission.DimensionPermissions.Add(dimensionName);
                        }

                        // Restore dimension security
                        if (xmlDim.HasChildNodes)
                        {
                            XmlNode xmlDimPermission = null;
                            XmlNode xmlPermissions = xmlDim.FirstChild;
                            if (xmlPermissions.HasChildNodes)
                            {
                                // Process dimension permission
                                xmlDimPermission = xmlPermissions.FirstChild;
                                foreach (XmlAttribute att in xmlDimPermission.Attributes)
                                {
                                    // Get the xml attribute name
                                    string propertyName = att.Name;
                                    propertyName = propertyName.ToUpper();
                                    string value = ConvertFromXml(att.Value);
                                    switch (propertyName)
                                    {
                                        // Access values are compared ignoring case. 'Read' and
                                        // 'Write' set one side and leave the other as it was;
                                        // 'Read/Write' sets both.
                                        case "ACCESS":
                                            if (string.Compare(value, "Read", true) == 0)
                                            {
                                                cubeDimPermission.Read = ReadAccess.Allowed;
                                            }
                                            if (string.Compare(value, "Write", true) == 0)
                                            {
                                                cubeDimPermission.Write = WriteAccess.Allowed;
                                            }
                                            if (string.Compare(value, "Read/Write", true) == 0)
                                            {
                                                cubeDimPermission.Read = ReadAccess.Allowed;
                                                cubeDimPermission.Write = WriteAccess.Allowed;
                                            }
                                            break;
                                    }
                                }

                                // Process down-level objects permission.
                                xmlDimPermission = xmlDimPermission.NextSibling;

                                // Each following sibling describes one attribute permission.
                                while (xmlDimPermission != null)
                                {
                                    string fieldName = null;
                                    foreach (XmlAttribute att in xmlDimPermission.Attributes)
                                    {
                                        // Get the xml attribute name
                                        string propertyName = att.Name;
                                        propertyName = propertyName.ToUpper();
                                        string value = att.Value;
                                        // AttributeID is taken raw, without ConvertFromXml.
                                        if (propertyName == "ATTRIBUTEID")
                                        {
                                            fieldName = value;
                                            break;
                                        }
                                    }

                                    // AttributeID
                                    // If there is no attribute id specified, we assume the id attribute
                                    // is the key attribute of the dimension.
                                    if (string.IsNullOrEmpty(fieldName))
                                    {
                                        // Without an AttributeID the key attribute is assumed: for
                                        // a parent-child dimension Region the ID is 'Region',
                                        // otherwise 'Region - key'.
                                        if (isParentChild)
                                        {
                                            fieldName = dimensionName;
                                        }
                                        else
                                        {
                                            fieldName = dimensionName + " - key";
                                        }
                                    }

                                    // Match attribute in permission
                                    AttributePermission attributePermission = null;
                                    // An existing attribute permission is updated in place; set
                                    // expressions absent from the XML keep their old values.
                                    attributePermission = cubeDimPermission.AttributePermissions.Find(fieldName);

                                    // If the attribute permission does not exist yet, create it.
                                    if (attributePermission == null)
                                    {
                                        attributePermission = new AttributePermission();
                                        attributePermission.AttributeID = fieldName;
                                        cubeDimPermission.AttributePermissions.Add(attributePermission);
                                    }

                                    // Restore setting
                                    foreach (XmlAttribute att in xmlDimPermission.Attributes)
                                    {
                                        // Get the xml attribute name
                                        string propertyName = att.Name;
                                        propertyName = propertyName.ToUpper();
                                        string value = ConvertFromXml(att.Value);
                                        switch (propertyName)
                                        {
                                            // The four set expressions arrive decoded by
                                            // ConvertFromXml; other attribute names, including
                                            // AttributeID, are ignored here.
                                            case "ALLOWEDSET":
                                                attributePermission.AllowedSet = value;
                                                break;
                                            case "DENIEDSET":
                                                attributePermission.DeniedSet = value;
                                                break;
                                            case "DEFAULTMEMBER":
                                                attributePermission.DefaultMember = value;
                                                break;
                                            case "VISUALTOTALS":
                                                attributePermission.VisualTotals = value;
                                                break;
                                        }
                                    }
                                    xmlDimPermission = xmlDimPermission.NextSibling;
                                }
                            }
                        }
                        // A single update of the role's cube permission sends the dimension and
                        // attribute changes made above.
                        roleCubePermission.Update();
                    }
                    else
                    {
                        // Find if the dimension is private
                        bool foundDim = false;
                        DimensionPermission dimPermission = null;
                        // Database role: the dimension is matched by name ignoring case, and its
                        // permission for the role is reused or added.
                        foreach (Dimension dim in _database.Dimensions)
                        {
                            if (string.Compare(dim.Name, dimensionName, true) == 0)
                            {
                                foundDim = true;
                                isParentChild = dim.IsParentChild;
                                dimPermission = dim.DimensionPermissions.FindByRole(role.ID);
                                if (dimPermission != null)
                                {
                                    break;
                                }
                                dimPermission = dim.DimensionPermissions.Add(role.ID);
                                break;
                            }
                        }
                        if (!foundDim)
                        {
                            // The dimension doesn't belong to the database.
                            throw new System.ApplicationException(string.Format("Dimension '{0}' doesn't belong to the database '{1}'.",
                                dimensionName, DatabaseName));
                        }

                        // Get dimension security
                        if (xmlDim.HasChildNodes)
                        {
                            XmlNode xmlDimPermission = null;
                            XmlNode xmlPermissions = xmlDim.FirstChild;
                            if (xmlPermissions.HasChildNodes)
                            {
                                // Process dimension permission
                                xmlDimPermission = xmlPermissions.FirstChild;
                                foreach (XmlAttribute att in xmlDimPermission.Attributes)
                                {
                                    // Get the xml attribute name
                                    string propertyName = att.Name;
                                    propertyName = propertyName.ToUpper();
                                    string value = ConvertFromXml(att.Value);
                                    switch (propertyName)
                                    {
                                        case "ACCESS":
                                            if (string.Compare(value, "Read", true) == 0)
                                            {
                                                dimPermission.Read = ReadAccess.Allowed;
                                            }
                                            if (string.Compare(value, "Write", true) == 0)
                                            {
                                                dimPermission.Write = WriteAccess.Allowed;
                                            }
                                            if (string.Compare(value, "Read/Write", true) == 0)
                                            {
                                                dimPermission.Read = ReadAccess.Allowed;
                                                dimPermission.Write = WriteAccess.Allowed;
                                            }
                                            break;
                                        // At database level ReadDefinition and Process are
                                        // restored as well; values other than the listed words
                                        // leave the setting unchanged.
                                        case "READDEFINITION":
                                            if (string.Compare(value, "None", true) == 0)
                                            {
                                                dimPermission.ReadDefinition = ReadDefinitionAccess.None;
                                            }
                                            if (string.Compare(value, "Allowed", true) == 0)
                                            {
                                                dimPermission.ReadDefinition = ReadDefinitionAccess.Allowed;
                                            }
                                            break;
                                        case "PROCESS":
                                            if (string.Compare(value, "False", true) == 0)
                                            {
                                                dimPermission.Process = false;
                                            }
                                            if (string.Compare(value, "True", true) == 0)
                                            {
                                                dimPermission.Process = true;
                                            }
                                            break;
                                    }
                                }

                                // Process down-level objects permission
                                xmlDimPermission = xmlDimPermission.NextSibling;

                                while (xmlDimPermission != null)
                                {
                                    string fieldName = null;
                                    foreach (XmlAttribute att in xmlDimPermission.Attributes)
                                    {
                                        // Get the xml attribute name
                                        string propertyName = att.Name;
                                        propertyName = propertyName.ToUpper();
                                        string value = att.Value;
                                        if (propertyName == "ATTRIBUTEID")
                                        {
                                            fieldName = value;
                                            break;
                                        }
                                    }
                                    if (string.IsNullOrEmpty(fieldName))
                                    {
                                        if (isParentChild)
                                        {
                                            fieldName = dimensionName;
                                        }
                                        else
                                        {
                                            fieldName = dimensionName + " - key";
                                        }
                                    }
                                    AttributePermission attributePermission = null;
                                    attributePermission = dimPermission.AttributePermissions.Find(fieldName);
                                    if (attributePermission == null)
                                    {
                                        attributePermission = new AttributePermission();
                                        attributePermission.AttributeID = fieldName;
                                        dimPermission.AttributePermissions.Add(attributePermission);
                                    }

                                    foreach (XmlAttribute att in xmlDimPermission.Attributes)
                                    {
                                        // Get the xml attribute name
                                        string propertyName = att.Name;
                                        propertyName = propertyName.ToUpper();
                                        string value = ConvertFromXml(att.Value);
                                        switch (propertyName)
                                        {
                                            case "ALLOWEDSET":
                                                attributePermission.AllowedSet = value;
                                                break;
                                            case "DENIEDSET":
                                                attributePermission.DeniedSet = value;
                                                break;
                                            case "DEFAULTMEMBER":
                                                attributePermission.DefaultMember = value;
                                                break;
                                            case "VISUALTOTALS":
                                                attributePermission.VisualTotals = value;
                                                break;
                                        }
                                    }
                                    xmlDimPermission = xmlDimPermission.NextSibling;
                                }
                            }
                        }
                        // Saves the dimension permission with every restored setting.
                        dimPermission.Update();
                    }
                    break;
                // Data source settings are read from the element's own attributes rather than from
                // child nodes.
                case "DATASOURCE":
                    // Restore datasource security.
                    try
                    {
                        string fieldName = itemName;
                        DataSource dataSource = _database.DataSources.FindByName(fieldName);
                        // A data source that is not found is skipped without an error.
                        if (dataSource != null)
                        {
                            DataSourcePermission dsPermission = dataSource.DataSourcePermissions.FindByRole(role.ID);
                            if (dsPermission == null)
                            {
                                // A missing permission is added with the role ID, the item name
                                // and the data source ID.
                                dsPermission = dataSource.DataSourcePermissions.Add(role.ID, fieldName, dataSource.ID);
                            }
                            foreach (XmlAttribute att in xmlDim.Attributes)
                            {
                                // Get the xml attribute name
                                string propertyName = att.Name;
                                propertyName = propertyName.ToUpper();
                                string value = ConvertFromXml(att.Value);
                                switch (propertyName)
                                {
                                    case "ACCESS":
                                        if (string.Compare(value, "None", true) == 0)
                                        {
                                            dsPermission.Read = ReadAccess.None;
                                        }
                                        if (string.Compare(value, "Read", true) == 0)
                                        {
                                            dsPermission.Read = ReadAccess.Allowed;
                                        }
                                        break;
                                    case "READDEFINITION":
                                        // ReadDefinition starts from None, so any value other than
                                        // 'Allowed' ends up as None.
                                        dsPermission.ReadDefinition = ReadDefinitionAccess.None;
                                        if (string.Compare(value, "None", true) == 0)
                                        {
                                            dsPermission.ReadDefinition = ReadDefinitionAccess.None;
                                        }
                                        if (string.Compare(value, "Allowed", true) == 0)
                                        {
                                            dsPermission.ReadDefinition = ReadDefinitionAccess.Allowed;
                                        }
                                        break;
                                }
                            }
                            dsPermission.Update();
                        }
                    }
                    catch (Exception exc)
                    {
                        // Failures are logged with the item, role and cube names and rethrown.
                        TraceFormat.Exception(string.Format("Can not restore {0} datasource security setting for role '{1}' in cube '{2}'.",
                             itemName, roleName, cubeName), exc);
                        throw;
                    }
                    break;
            }

        }
        
        /// <summary>
        /// Set permission to a object
        /// </summary>
        /// <param name="cubeName">The name of the cube. Null if this is a database role permission.</param>
        /// <param name="roleName">The name of the role that the permissions are applied to.</param>
        /// <param name="permissionKey">The permission key, e.g. Access, Process, ReadDefinition or the cell permissions.</param>
        /// <param name="permissionValue">The value of the permission.</param>
        public override void SetRolePermission(string cubeName, string roleName, string permissionKey, string permissionValue)
        {
            // The key is matched case-insensitively. Values are upper-cased where they are
            // compared with words, but cell expressions are stored exactly as given.
            Role role = _database.Roles.FindByName(roleName);

            // Transform key to uppercase for case insensitive processing
            permissionKey = permissionKey.ToUpper();

            // Database level: ADMINISTER and PROCESS treat 'TRUE' as true and anything else as
            // false; READDEFINITION takes ALLOWED, BASIC or NONE and leaves other values
            // unchanged. Every change is saved at once.
            if (cubeName == null)
            {
                // Processing database role assignment
                DatabasePermission databasePermission = _database.DatabasePermissions.FindByRole(role.ID);

                permissionValue = permissionValue.ToUpper();
                if (permissionKey == "ADMINISTER")
                {
                    if (permissionValue == "TRUE")
                    {
                        databasePermission.Administer = true;
                    }
                    else
                    {
                        databasePermission.Administer = false;
                    }
                    databasePermission.Update();
                }

                if (permissionKey == "PROCESS")
                {
                    if (permissionValue == "TRUE")
                    {
                        databasePermission.Process = true;
                    }
                    else
                    {
                        databasePermission.Process = false;
                    }
                    databasePermission.Update();
                }

                if (permissionKey == "READDEFINITION")
                {
                    if (permissionValue == "ALLOWED")
                    {
                        databasePermission.ReadDefinition = ReadDefinitionAccess.Allowed;
                    }
                    if (permissionValue == "BASIC")
                    {
                        databasePermission.ReadDefinition = ReadDefinitionAccess.Basic;
                    }
                    if (permissionValue == "NONE")
                    {
                        databasePermission.ReadDefinition = ReadDefinitionAccess.None;
                    }
                    databasePermission.Update();
                    return;
                }
            }
            else
            {
                // Cube level: the role's cube permission is created when missing, so setting any
                // key also gives the role an entry on the cube.
                Cube cube = _database.Cubes.FindByName(cubeName);
                CubePermissionCollection cps = cube.CubePermissions;
                CubePermission cpr = cps.FindByRole(role.ID);
                if (cpr == null)
                {
                    // Create one if there wasn't.
                    cpr = cps.Add(role.ID);
                }

                // Need to process various types of permissions. Switch/case didn't work, so if/else
                if (permissionKey == "CELLREAD" || permissionKey == "CELLREADCONTINGENT" || permissionKey == "CELLWRITE")
                {
                    // For cell keys the first cell permission with the matching access is changed:
                    // value '0' removes it, anything else becomes its expression. This mirrors
                    // GetRolePermission's '0' and '1' convention.
                    bool found = false;
                    foreach (CellPermission cellPermission in cpr.CellPermissions)
                    {
                        if ((cellPermission.Access == CellPermissionAccess.Read) && permissionKey == "CELLREAD")
                        {
                            if (permissionValue == "0")
                            {
                                cpr.CellPermissions.Remove(cellPermission);
                            }
                            else
                            {
                                cellPermission.Expression = permissionValue;
                            }
                            found = true;
                            break;
                        }
                        else if (cellPermission.Access == CellPermissionAccess.ReadContingent &&
                            permissionKey == "CELLREADCONTINGENT")
                        {
                            if (permissionValue == "0")
                            {
                                cpr.CellPermissions.Remove(cellPermission);
                            }
                            else
                            {
                                cellPermission.Expression = permissionValue;
                            }
                            found = true;
                            break;
                        }
                        else if (cellPermission.Access == CellPermissionAccess.Write && permissionKey == "CELLWRITE")
                        {
                            if (permissionValue == "0")
                            {
                                cpr.CellPermissions.Remove(cellPermission);
                            }
                            else
                            {
                                cellPermission.Expression = permissionValue;
                            }
                            found = true;
                            break;
                        }
                    }
                    // A new cell permission is added only when none matched and the value is
                    // neither empty nor '0', so clearing an absent permission changes nothing
                    // apart from the Update below.
                    if (!found && permissionValue != "" && permissionValue != "0")
                    {
                        // Not found so add a new one
                        CellPermission cellPermission = new CellPermission();

                        if (permissionKey == "CELLREAD")
                        {
                            cellPermission.Access = CellPermissionAccess.Read;
                            cellPermission.Expression = permissionValue;
                        }

                        if (permissionKey == "CELLWRITE")
                        {
                            cellPermission.Access = CellPermissionAccess.Write;
                            cellPermission.Expression = permissionValue;
                        }
                        if (permissionKey == "CELLREADCONTINGENT")
                        {
                            cellPermission.Access = CellPermissionAccess.ReadContingent;
                            cellPermission.Expression = permissionValue;
                        }
                        cpr.CellPermissions.Add(cellPermission);
                    }
                    cpr.Update();
                }

                // Set the permissions of read, write or no access for the role.
                if (permissionKey == "ACCESS")
                {
                    // ACCESS takes R, W or RW ignoring case. Any other value leaves read and write
                    // unchanged but still saves the permission.
                    permissionValue = permissionValue.ToUpper();
                    switch (permissionValue)
                    {
                        case "R":
                            cpr.Read = ReadAccess.Allowed;
                            cpr.Write = WriteAccess.None;
                            break;
                        case "W":
                            cpr.Read = ReadAccess.None;
                            cpr.Write = WriteAccess.Allowed;
                            break;
                        case "RW":
                            cpr.Read = ReadAccess.Allowed;
                            cpr.Write = WriteAccess.Allowed;
                            break;
                    }
                    cpr.Update();
                }

                // PROCESS sets the flag on the cube permission and then on the role's permission
                // for every database dimension, adding the missing ones. PROCESSNODIMS stops after
                // the cube permission.
                if (permissionKey == "PROCESS" || permissionKey == "PROCESSNODIMS")
                {
                    permissionValue = permissionValue.ToUpper();
                    if (permissionValue.ToUpper() == "TRUE")
                    {
                        cpr.Process = true;
                    }
                    else
                    {
                        cpr.Process = false;
                    }
                    cpr.Update();

                    if (permissionKey != "PROCESSNODIMS")
                    {
                        foreach (Dimension myDimension in _database.Dimensions)
                        {
                            DimensionPermission myDimensionPermission = null;

                            // Attempt to find the role dimension permissions.
                            myDimensionPermission = myDimension.DimensionPermissions.FindByRole(role.ID);

                            if (myDimensionPermission == null)
                            {
                                myDimensionPermission = myDimension.DimensionPermissions.Add(role.ID);
                            }

                            // permissionValue was upper-cased above, so 'true' and 'TRUE' both
                            // enable processing.
                            if (permissionValue == "TRUE")
                            {
                                myDimensionPermission.Process = true;
                            }
                            else
                            {
                                myDimensionPermission.Process = false;
                            }
                            myDimensionPermission.Update();
                        }
                    }
                }

                if (permissionKey == "READDEFINITION")
                {
                    permissionValue = permissionValue.ToUpper();
                    // Same three words as at database level; other values keep the current setting
                    // but still save.
                    if (permissionValue == "ALLOWED")
                    {
                        cpr.ReadDefinition = ReadDefinitionAccess.Allowed;
                    }
                    if (permissionValue == "BASIC")
                    {
                        cpr.ReadDefinition = ReadDefinitionAccess.Basic;
                    }
                    if (permissionValue == "NONE")
                    {
                        cpr.ReadDefinition = ReadDefinitionAccess.None;
                    }
                    cpr.Update();
                }
            }
        }

        public override void UpdateRole(string roleName)
        {
            // The role name is not consulted: the whole database definition is sent with one
            // update.
            _database.Update();
        }
        
        /// <summary>
        /// Add a new role to the database after the cube is built
        /// </summary>
        /// <param name="cubeName">Cube the role needs to be added to</param>
        /// <param name="roleName">Role name</param>
        /// <param name="permissionKey">see RolePermissionKey enum</param>
        /// <param name="permissionLevel">see RolePermissionLevel enum</param>
        /// <returns>None</returns>
        public override void AddRole(string cubeName, string roleName,
            RolePermissionKey permissionKey, RolePermissionLevel permissionLevel)
        {
            ValidateCube(cubeName);

            TraceFormat.Verbose("Attempting to fine Role: " + roleName, "OlapToolsAmo");

            // Find whether the role exists in the database.
            Role role = _database.Roles.FindByName(roleName);
            // The role must already exist in the database, for example from CreateRole.
            if (role == null)
            {
                throw new System.ArgumentException("Role " + roleName + " was not found in the "
                    + _database.Name + " database.");
            }

            TraceFormat.Verbose("Attempting to add Permission to cube: " + cubeName, "OlapToolsAmo");

            // Add permissions the user has
            CubePermission roleCubePermission = _cube.CubePermissions.Add(role.ID);

            // Determine what permission level to add.
            switch (permissionLevel)
            {
                // Only Read and ReadWrite are accepted; any other level throws.
                case RolePermissionLevel.Read:
                    roleCubePermission.Read = ReadAccess.Allowed;
                    roleCubePermission.Write = WriteAccess.None;
                    break;
                case RolePermissionLevel.ReadWrite:
                    roleCubePermission.Read = ReadAccess.Allowed;
                    roleCubePermission.Write = WriteAccess.Allowed;
                    break;
                default:
                    throw new ArgumentException("Invalid RolePermissionLevel.");
            }

            TraceFormat.Verbose("Attempting to update Permission.", "OlapToolsAmo");

            // The permission is saved on its own, then the cube is updated with default options.
            roleCubePermission.Update();

            // Update the cube with new changes
            _cube.Update(UpdateOptions.Default);
        }

        /// <summary>
        /// Restore dimension restriction of a role according to as2000 style
        /// </summary>
        /// <param name="cubeName">cubeName</param>
        /// <param name="roleName">roleName</param>
        /// <param name="dimensionName">dimensionName</param>
        /// <param name="xmlDim">the dimension setting in xml</param>
        private void RestoreAS2000StyleDimPermission(string cubeName, string roleName, string dimensionName, XmlNode xmlDim)
        {
            // Get information of role & dim.
            Role role = _database.Roles.FindByName(roleName);
            // In the older layout one element under Security holds both the access setting and the
            // set expressions, which are applied to a single attribute permission for the key
            // attribute.
            if (cubeName != null)
            {
                Cube cube = _database.Cubes.FindByName(cubeName);

                // Get (or add) cube role permission
                int roleIdx = -1;
                bool found = false;
                foreach (CubePermission permisson in cube.CubePermissions)
                {
                    roleIdx++;
                    if (permisson.Role.Name == roleName)
                    {
                        found = true;
                        break;
                    }
                }
                CubePermission roleCubePermission = null;
                if (!found)
                {
                    // Not found existing role, add a new one.
                    roleCubePermission = cube.CubePermissions.Add(role.ID);
                }
                else
                {
                    // Found existing role.
                    roleCubePermission = cube.CubePermissions[roleIdx];
                }

                // Get dimension permission.
                Dimension dimension = null;
                dimension = _database.Dimensions.FindByName(dimensionName);
                if (dimension == null)
                {
                    // The dimension doesn't belong to the database.
                    throw new System.ApplicationException(string.Format("Dimension '{0}' doesn't belong to the database '{1}'.",
                        dimensionName, DatabaseName));
                }

                // Get (or add) cube dimension permission.
                CubeDimensionPermission cubeDimPermission = null;
                cubeDimPermission = roleCubePermission.DimensionPermissions.Find(dimension.ID);
                if (cubeDimPermission == null)
                {
                    cubeDimPermission = roleCubePermission.DimensionPermissions.Add(dimensionName);
                }

                // Restore dimension security
                if (xmlDim.HasChildNodes)
                {
                    XmlNode xmlPermissions = xmlDim.FirstChild;
                    if (xmlPermissions.HasChildNodes)
                    {
                        XmlNode xmlDimPermission = xmlPermissions.FirstChild;
                        // Cube branch: a new attribute permission is always added, named after the
                        // dimension for parent-child dimensions and '<name> - key' otherwise.
                        AttributePermission attributePermission = new AttributePermission();
                        if (dimension.IsParentChild)
                        {
                            attributePermission.AttributeID = dimensionName;
                        }
                        else
                        {
                            attributePermission.AttributeID = string.Format("{0} - key", dimensionName);
                        }
                        cubeDimPermission.AttributePermissions.Add(attributePermission);

                        // Process all attributes in the permission.
                        foreach (XmlAttribute att in xmlDimPermission.Attributes)
                        {
                            // Get the xml attribute name
                            string propertyName = att.Name.ToUpper();
                           
                            string value = ConvertFromXml(att.Value);
                            switch (propertyName)
                            {
                                // Access and the four set attributes are all read from that one
                                // element, values decoded by ConvertFromXml.
                                case "ACCESS":
                                    if (string.Compare(value, "Read", true) == 0)
                                    {
                                        cubeDimPermission.Read = ReadAccess.Allowed;
                                    }
                                    if (string.Compare(value, "Write", true) == 0)
                                    {
                                        cubeDimPermission.Write = WriteAccess.Allowed;
                                    }
                                    if (string.Compare(value, "Read/Write", true) == 0)
                                    {
                                        cubeDimPermission.Read = ReadAccess.Allowed;
                                        cubeDimPermission.Write = WriteAccess.Allowed;
                                    }
                                    break;
                                case "ALLOWEDSET":
                                    attributePermission.AllowedSet = value;
                                    break;
                                case "DENIEDSET":
                                    attributePermission.DeniedSet = value;
                                    break;
                                case "DEFAULTMEMBER":
                                    attributePermission.DefaultMember = value;
                                    break;
                                case "VISUALTOTALS":
                                    attributePermission.VisualTotals = value;
                                    break;
                            }
                        }
                    }
                }
                // Saves the cube permission together with its dimension permission changes.
                roleCubePermission.Update();
            }
            else
            {
                // Database-level role.
                bool foundDim = false;
                DimensionPermission dimPermission = null; 
                // Database branch: the dimension is matched by name ignoring case and the role's
                // permission on it is reused or added.
                foreach (Dimension dim in _database.Dimensions)
                {
                    if (string.Compare(dim.Name, dimensionName, true) == 0)
                    {
                        foundDim = true;
                        dimPermission = dim.DimensionPermissions.FindByRole(role.ID);
                        if (dimPermission != null)
                        {
                            break;
                        }
                        dimPermission = dim.DimensionPermissions.Add(role.ID);
                        break;
                    }
                }
                if (!foundDim)
                {
                    // The dimension doesn't belong to the database.
                    throw new System.ApplicationException(string.Format("Dimension '{0}' doesn't belong to the database '{1}'.",
                        dimensionName, DatabaseName));
                }

                // Get dimension security
                if (xmlDim.HasChildNodes)
                {
                    XmlNode xmlPermissions = xmlDim.FirstChild;
                    if (xmlPermissions.HasChildNodes)
                    {
                        XmlNode xmlDimPermission = xmlPermissions.FirstChild;

                        // Here the attribute ID is always '<name> - key', with no parent-child
                        // case, and an existing attribute permission is reused.
                        string fieldName = string.Format("{0} - key", dimensionName);
                        AttributePermission attributePermission = dimPermission.AttributePermissions.Find(fieldName);
                        if (attributePermission == null)
                        {
                            attributePermission = new AttributePermission();
                            attributePermission.AttributeID = fieldName;
                            dimPermission.AttributePermissions.Add(attributePermission);
                        }

                        // Restore setting
                        foreach (XmlAttribute att in xmlDimPermission.Attributes)
                        {
                            // Get the xml attribute name
                            string propertyName = att.Name;
                            propertyName = propertyName.ToUpper();
                            string value = ConvertFromXml(att.Value);
                            switch (propertyName)
                            {
                                case "ACCESS":
                                    if (string.Compare(value, "Read", true) == 0)
                                    {
                                        dimPermission.Read = ReadAccess.Allowed;
                                    }
                                    if (string.Compare(value, "Write", true) == 0)
                                    {
                                        dimPermission.Write = WriteAccess.Allowed;
                                    }
                                    if (string.Compare(value, "Read/Write", true) == 0)
                                    {
                                        dimPermission.Read = ReadAccess.Allowed;
                                        dimPermission.Write = WriteAccess.Allowed;
                                    }
                                    break;
                                case "ALLOWEDSET":
                                    attributePermission.AllowedSet = value;
                                    break;
                                case "DENIEDSET":
                                    attributePermission.DeniedSet = value;
                                    break;
                                case "DEFAULTMEMBER":
                                    attributePermission.DefaultMember = value;
                                    break;
                                case "VISUALTOTALS":
                                    attributePermission.VisualTotals = value;
                                    break;
                            }
                        }
                    }
                }
                // Saves the dimension permission with the restored settings.
                dimPermission.Update();
            }
        }

        /// <summary>
        /// ConvertToXml.
        /// We have to put in some 'weird' substitutions for the following characters, as they cause problems!!
        ///  & => &amp;
        ///  " => &quot;
        /// </summary>
        /// <param name="value">value to convert</param>
        /// <returns>xml string</returns>
        private string ConvertToXml(string value)
        {
            // '&' is replaced first so the ampersand inside '&quot;' is not escaped again: 'a&"b'
            // becomes 'a&amp;&quot;b'. Only these two characters are changed.
            return value.Replace("&", "&amp;").Replace("\"", "&quot;");
        }

        /// <summary>
        /// ConvertFromXml.
        /// We have to undo the following substitutions given the characters cause problems. 
        ///  &amp; => &
        ///  &quot; => "
        /// </summary>
        /// <param name="value">value to convert</param>
        /// <returns>the actual string value (from its xml encoded value)</returns>
        private string ConvertFromXml(string value)
        {
            // Reverses the two entities ConvertToXml produces; other entities such as '&lt;' are
            // left as written.
            return value.Replace("&amp;", "&").Replace("&quot;", "\"");
        }

        /// <summary>
        /// Connection string given to the last Connect call. ValidateServer reconnects when the
        /// server's connection string differs from it, and log lines show it through HidePassword.
        /// </summary>
        private string _connectString = String.Empty;

        /// <summary>
        /// OlapTools constructor
        /// </summary>
        public OlapToolsAmo()
            : base()
        {
            // The separator is built once per instance; every constructor sets it because the
            // field is readonly.
            this.CalculationSeparator = this.CreateCalculationSeperator();
        }

        /// <summary>
        /// OlapTools constructor :  allows connection string to be specified.
        /// </summary>
        /// <param name="connectString">Connection string to be used to create Server object (_server).</param>
        public OlapToolsAmo(string connectString)
            : base(connectString)
        {
            // Same separator as the parameterless constructor.
            this.CalculationSeparator = this.CreateCalculationSeperator();
        }

        /// <summary>
        /// OlapTools constructor :  allows connection string and database to be specified.
        /// </summary>
        /// <param name="connectString">Connection string to be used to create Server object (_server).</param>
        /// <param name="databaseName">Name of the database to be used in subsequent OLAP operations.</param>
        public OlapToolsAmo(string connectString, string databaseName)
            : base(connectString, databaseName)
        {
            // Same separator as the parameterless constructor.
            this.CalculationSeparator = this.CreateCalculationSeperator();
        }

        /// <summary>
        /// Determines if we are connected to the AMO server.
        /// </summary>
        public override bool IsConnected
        {
            get
            {
                // True only when a Server object exists and reports a live connection; after a
                // failed Connect _server is null.
                if (_server != null && _server.Connected)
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
        /// True to connect to Analysis Services.
        /// </summary>
        /// <param name="connectString">
        /// olap server connection string
        /// </param>
        public override void Connect(string connectString)
        {
            // An empty string is rejected before _connectString changes, so the previous value is
            // kept.
            if (string.IsNullOrEmpty(connectString))
            {
                TraceFormat.Verbose("Server connection string is not set", "OlapToolsAmo");
                throw new ArgumentException("Server connection string is not set");
            }

            //set the server connection string so we know what our server is connected to.
            _connectString = connectString;

            //try to connect to the server.
            try
            {
                // Any forward slash anywhere in the string is rejected before a Server object is
                // created; the error is thrown inside the try and so also goes through the logging
                // in the catch.
                if (_connectString.Contains(@"/"))
                {
                    // The SSAS connect string has a forward slash "/" in it when it should not be there
                    throw new InvalidOperationException("The connection string contains a forward slash '/'.  It should contain a backslash '\'.");
                }

                // The password value is masked by HidePassword before the string reaches the log.
                TraceFormat.Verbose(string.Format("Attempting AS connection to {0}.",
                    HidePassword(_connectString)), "OlapToolsAmo");
                _server = new Server();
                _server.Connect(_connectString);
            }
            catch (Exception e)
            {
                TraceFormat.Verbose(string.Format("Connection to {0} failed. {1} {2}",
                    HidePassword(_connectString), Environment.NewLine, e.StackTrace), "OlapToolsAmo");
                // On any failure _server is set to null, dropping an earlier connection object
                // too, and the exception is rethrown.
                _server = null;
                throw;
            }
        }

        /// <summary>
        /// Disconnects from analysis services, cleaning up state.
        /// </summary>
        public override void Disconnect()
        {
            // Does nothing when there is no connected server; a Server object that exists but is
            // no longer connected stays assigned.
            if (_server != null && _server.Connected)
            {
                _server.Disconnect(true);
                // Clearing _server makes the next ValidateServer call reconnect with the stored
                // connection string.
                _server = null;
            }
        }

        /// <summary>
        /// Create an Analysis Services database.
        /// </summary>
        /// <param name="databaseName">Name of the analysis services database.</param>
        /// <param name="databaseDescription">Description of the analysis services database.</param>
        public override void CreateDatabase(string databaseName, string databaseDescription)
        {
            if (string.IsNullOrEmpty(databaseName))
            {
                TraceFormat.Verbose("The database name was not set", "OlapToolsAmo");
                throw new ArgumentException("The database name was not set");
            }

            //set the database name to specify that this is the database we are currently using
            DatabaseName = databaseName;

            // DatabaseName is set before validation, so the new name stays current even when the
            // method then throws.
            ValidateServer();
            TraceFormat.Verbose(string.Format("Attempting to create AS Database {0} on {1}.",
                DatabaseName, HidePassword(_connectString)), "OlapToolsAmo");

            //get the database with the name passed into the function
            _database = _server.Databases.FindByName(DatabaseName);
            //if the database is already there we don't need to create it again
            if (_database != null)
            {
                // An existing database is an error; _database is left pointing at that existing
                // database.
                TraceFormat.Verbose("The database " + DatabaseName + " already exists.", "OlapToolsAmo");
                throw new ArgumentException("The database " + DatabaseName + " already exists.");
            }

            //try to create the database, and if something goes wrong, throw up to the caller to handle it (possibly rollback)
            try
            {
                // The database is added locally and created on the server by Update; a failure is
                // logged with its stack and rethrown.
                _database = _server.Databases.Add(DatabaseName);
                _database.Description = databaseDescription;
                _database.Update();
            }
            catch (Exception e)
            {
                TraceFormat.Exception(string.Format("create AS Database {0} failed. {1} {2}",
                    DatabaseName, Environment.NewLine, e.StackTrace), e);
                throw;
            }
        }

        /// <summary>
        /// Creates an Analysis Services data source on the named database.
        /// </summary>
        /// <param name="datasourceName">Name of the datasource being created.</param>
        /// <param name="connectionString">Connection string of the SQL server we will be pulling from for datasource.</param>
        public override void CreateDatasource(string datasourceName, string connectionString)
        {
            ValidateDatabase();

            TraceFormat.Verbose("Adding datasource: " + datasourceName, "OlapToolsAmo");
            //create the data source and save its reference, so we can make changes to it in other methods.
            _dataSource = _database.DataSources.Add(datasourceName);

            // The new data source exists only locally at this point; UpdateDatasource finds it by
            // name in the local collection and sends it with its connection string.
            this.UpdateDatasource(datasourceName, connectionString);
        }

        /// <summary>
        /// Update the connection string of the datasource.
        /// </summary>
        /// <param name="datasourceName">Name of the data source to be updated with the new connection string.</param>
        /// <param name="connectionString">New connection string that the datasource needs to be updated with.</param>
        public override void UpdateDatasource(string datasourceName, string connectionString)
        {
            ValidateDatabase();
            TraceFormat.Verbose("Updating datasource '" + datasourceName + "'", "OlapToolsAmo");

            _dataSource = _database.DataSources.FindByName(datasourceName);
            if (_dataSource == null)
            {
                throw new ArgumentException("Datasource '" + datasourceName + "' does not exist in database '" + DatabaseName + "'");
            }

            TraceFormat.Verbose("Setting new connection string on the datasource '" + datasourceName + "'", "OlapToolsAmo");

            // A trailing semicolon is ensured so the password pattern, which needs ';' after the
            // value, also matches a password given last.
            if (!connectionString.EndsWith(";"))
            {
                connectionString += ";";
            }
            // Parse password connection string value that should be stored encrypted.
            //
            Regex rx = new Regex(PasswordPattern);
            // PasswordPattern matches the first password or pwd key ignoring case and captures its
            // value lazily up to the next semicolon, e.g. 'Server=s;Pwd=abc;' captures 'abc'.
            Match m = rx.Match(connectionString);
            if (m.Success == true)
            {
                // Check password occurrence and store it encrypted under new name.
                //
                string passwordValue = m.Result("${passwordValue}");
                // The captured value goes through Encrypt.VersionedEncrypt and is appended as
                // 'MPCContext=#vencrypted#' plus the result. GetSqlConnectString later sees that
                // prefix and chooses the versioned decryption.
                string encryptedPasswordValue = Encrypt.VersionedEncrypt(passwordValue);
                connectionString = connectionString + EncryptedPasswordParameter
                    + "=" + VersionedEncryptedPasswordPrefix
                    + encryptedPasswordValue;
            }
            // Remove trailing semicolon.
            //
            if (connectionString.EndsWith(";"))
            {
                // The closing semicolon is removed again while the string still ends with one,
                // which is the case when no password was found.
                connectionString = connectionString.Substring(0, connectionString.Length - 1);
            }

            _dataSource.ConnectionString = connectionString;
            // The connection string is saved to the server with the data source.
            _dataSource.Update();
        }

        /// <summary>
        /// Creates a datasource view on a specifed  datasource.
        /// </summary>
        /// <param name="datasourceName">Name of the datasource which the datasource view will be created on.</param>
        /// <param name="datasourceViewName">Name of the datasource view being created</param>
        /// <param name="datasourceViewSchema">A DataSet containing the necessary DataTables</param>
        public override void CreateDatasourceView(string datasourceName, string datasourceViewName,
             DataSet datasourceViewSchema)
        {
            // ValidateDataSource also sets _dataSource, whose ID becomes the view's DataSourceID.
            ValidateDataSource(datasourceName);

            TraceFormat.Verbose("Adding the DatasourceView: " + datasourceViewName + " using the datasource: " + datasourceName, "OlapToolsAmo");

            //set the value of _dataSourceView to the datasource view that exists (if one exists with the same name)
            _dataSourceView = _database.DataSourceViews.FindByName(datasourceViewName);
            try
            {
                // An existing view with this name raises an ArgumentException inside the try; like
                // any other failure here it is only logged, so the caller gets no exception and
                // _dataSourceView still refers to the existing view.
                if (_dataSourceView != null)
                {
                    throw new ArgumentException("The DataSourceView '" + datasourceViewName + "' already exists.");
                }

                //add the datasource view to the database
                _dataSourceView = _database.DataSourceViews.Add(datasourceViewName);

                //attach the specified dsv to the data source
                _dataSourceView.DataSourceID = _dataSource.ID;

                //add the datasourceviewschhema to the new dsv
                _dataSourceView.Schema = datasourceViewSchema;
                _dataSourceView.Update();
            }
            catch (Exception e)
            {
                // The error is logged and not rethrown.
                TraceFormat.Exception("Failed to create DatasourceView '" + datasourceViewName, e);
            }
        }

        /// <summary>
        /// Updates a datasource view on a specifed  datasource.
        /// </summary>
        /// <param name="datasourceName">Name of the datasource which the datasource view will be created on.</param>
        /// <param name="datasourceViewName">Name of the datasource view being created</param>
        /// <param name="newDatasourceViewSchema">A DataSet containing the necessary DataTables</param>
        public override void UpdateDatasourceView(string datasourceName, string datasourceViewName,
             DataSet newDatasourceViewSchema)
        {
            ValidateDataSource(datasourceName);

            TraceFormat.Verbose("Updating the DatasourceView: " + datasourceViewName + " using the datasource: " + datasourceName, "OlapToolsAmo");

            //set the value of _dataSourceView to the datasource view that exists (if one exists with the same name)
            _dataSourceView = _database.DataSourceViews.FindByName(datasourceViewName);
            if (_dataSourceView == null)
            {
                throw new ArgumentException("The DataSourceView '" + datasourceViewName + "' does not exist.");
            }

            //Since the update function nukes the the datasource view schema (and all of the named query data), we need to
            //write our own update algorithm.
            //First we need to copy all of the tables that are missing, from the dsv passed in to the existing one.  We cannot
            //add Named Queries using simply this function, so we deal with them seperately.
            foreach (DataTable parsedTable in newDatasourceViewSchema.Tables)
            {
                // Step 1: tables missing from the stored schema are copied in as structure-only
                // clones; existing tables keep their columns for step 2.
                if (!_dataSourceView.Schema.Tables.Contains(parsedTable.TableName))
                {
                    _dataSourceView.Schema.Tables.Add(parsedTable.Clone());
                }
            }

            //Then, we need to find all of the missing columns for the tables, and delete extra columns in the tables that aren't needed.
            //NOTE: this doesn't account for IsNullable, and other MetaData that may be different.
            foreach (DataTable parsedTable in newDatasourceViewSchema.Tables)
            {
                // Step 2 works on tables present in both schemas. newTable is a private structure
                // copy that new columns are taken from, so parsedTable itself is not changed.
                DataTable newTable = parsedTable.Clone();
                //we can assume the table exists
                if (_dataSourceView.Schema.Tables.Contains(parsedTable.TableName))
                {
                    DataTable oldTable = _dataSourceView.Schema.Tables[parsedTable.TableName];
                    //find any extra columns in the table
                    List<string> deleteList = new List<string>();
                    // Columns are collected first and changed afterwards, since a
                    // DataColumnCollection cannot change while it is enumerated. Example: stored
                    // {A,B}, new {B,C}: A is removed, C moved in, B kept even if its type differs.
                    foreach (DataColumn col in oldTable.Columns)
                    {
                        if (!parsedTable.Columns.Contains(col.ColumnName))
                        {
                            deleteList.Add(col.ColumnName);
                        }
                    }

                    //find any missing columns in the table
                    List<string> addList = new List<string>();
                    foreach (DataColumn col in parsedTable.Columns)
                    {
                        if (!oldTable.Columns.Contains(col.ColumnName))
                        {
                            addList.Add(col.ColumnName);
                        }
                    }

                    //perform the delete
                    foreach (string columnName in deleteList)
                    {
                        oldTable.Columns.Remove(columnName);
                    }

                    //perform the add
                    foreach (string columnName in addList)
                    {
                        DataColumn col = newTable.Columns[columnName];
                        // A DataColumn can belong to only one table, so it is removed from the
                        // clone before it is added to the stored table.
                        newTable.Columns.Remove(col);
                        oldTable.Columns.Add(col);
                    }
                }
            }

            //the last step is to handle relationships between the tables, so we move those all to the
            //database for the dsv that currently exists, since they should be up to date with the new one.
            foreach (DataRelation rel in newDatasourceViewSchema.Relations)
            {
                // Step 3: a stored relation with the same name is dropped, then each new relation
                // is rebuilt between the matching stored columns.
                if (_dataSourceView.Schema.Relations.Contains(rel.RelationName))
                {
                    _dataSourceView.Schema.Relations.Remove(rel.RelationName);
                }

                // Only the first parent and child columns are used, so a composite relation
                // becomes a single-column one.
                DataColumn parent = rel.ParentColumns[0];
                DataColumn child = rel.ChildColumns[0];

                // Get the corresponding linked data tables from the datasourceview.
                DataTable parentTable = _dataSourceView.Schema.Tables[parent.Table.TableName];
                DataTable childTable = _dataSourceView.Schema.Tables[child.Table.TableName];

                DataColumn parentCol = parentTable.Columns[parent.ColumnName];
                DataColumn childCol = childTable.Columns[child.ColumnName];
 
                // The rebuilt relation is named child column plus child table, e.g. column CUST_ID
                // in table Fact gives 'CUST_IDFact', which can differ from rel.RelationName.
                string relName = childCol.ColumnName + childCol.Table.TableName;

                _dataSourceView.Schema.Relations.Add(relName, parentCol, childCol);
            }

            // Only this final Update sends the merged schema to the server.
            _dataSourceView.Update();
        }

        /// <summary>
        /// Adds a dimension to the server. This does not create any hierarchies or attributes on the dimension 
        /// objects. Those items are created as a part of creating the cube.
        /// </summary>
        /// <param name="dimensionName">Name of the dimension to be added to the server.</param>
        /// <param name="dimensionInfo">The dimension's information.</param>
        public override void CreateDimension(string dimensionName, DimensionInfo dimensionInfo)
        {
            if (string.IsNullOrEmpty(dimensionName))
            {
                throw new ArgumentException("The dimension name was not provided");
            }

            TraceFormat.Verbose("Attempting to start creating the dimension: " + dimensionName, "OlapToolsAmo");

            ValidateDatabase();
            // ValidateDataSourceView sets _dataSourceView, whose ID becomes the dimension's
            // binding and whose schema CreateDataItem checks for every column used below.
            ValidateDataSourceView(dimensionInfo.DatasourceViewName);

            // If the dimension is private, prefix its name with the cube name.
            string privateDimensionNamePrefix = string.Empty;
            if (dimensionInfo.IsPrivate)
            {
                privateDimensionNamePrefix = GetPrivateDimensionPrefix(dimensionInfo);
            }
            // Example: a private Region in cube Sales is created as 'Sales - Region'; a shared one
            // keeps the name Region.
            string internalDimensionName = privateDimensionNamePrefix + dimensionName;

            //get the dimension that matches the name we are adding
            DimensionCollection dimCollection = _database.Dimensions;
            Dimension asDimension = dimCollection.FindByName(internalDimensionName);
            //if it is found, it cannot be created again
            if (asDimension != null)
            {
                // Creating an existing dimension is an error.
                throw new ArgumentException("Dimension " + internalDimensionName + " already exists.");
            }

            //if the AS dimension doesn't exist, then lets add it, set the name and set the source
            asDimension = dimCollection.Add(internalDimensionName);
            // An empty description falls back to the plain dimension name, without any prefix.
            asDimension.Description = String.IsNullOrEmpty(dimensionInfo.Description) ? dimensionName : dimensionInfo.Description;
            asDimension.Source = new DataSourceViewBinding(_dataSourceView.ID);

            //Translation caption and description
            Translation translate = asDimension.Translations.Add(1033);
            // The translation for language 1033 shows the internal, possibly prefixed, name as its
            // caption.
            translate.Caption = internalDimensionName;
            translate.Description = asDimension.Description;
            //for Parent Child, set the dim to write enabled during creation. This is so that during incremental
            //proc, there will not be an error
            if (dimensionInfo.Shape == "P")
            {
                asDimension.WriteEnabled = true;
            }

            //Add the attributes and update the dimension
            AddDimensionAttributes(asDimension, dimensionInfo);

            // Attributes, hierarchy and levels are added first; AddDimensionAttributes already
            // updates the dimension at its end, and this call updates it once more.
            asDimension.Update();
            TraceFormat.Verbose(dimensionName + "Has been added.", "OlapToolsAmo");
        }

        /// <summary>
        /// Sets the dimension's default member for a cube
        /// </summary>
        /// <param name="cubeName">The name of the cube in which to set the dimension's default member.</param>
        /// <param name="dimensionName">The name of the dimension.</param>
        /// <param name="dimensionInfo">The dimension containis information about the default member.</param>
        public override void SetDefaultMember(string cubeName, string dimensionName, DimensionInfo dimensionInfo)
        {
            // All four inputs are checked up front and reported as ArgumentNullException, even
            // when a value is empty rather than null.
            if (string.IsNullOrEmpty(cubeName))
            {
                throw new ArgumentNullException("cubeName", "The cube name must be specified.");
            }

            if (string.IsNullOrEmpty(dimensionName))
            {
                throw new ArgumentNullException("dimensionName", "The dimension name must be specified.");
            }

            if (dimensionInfo == null)
            {
                throw new ArgumentNullException("dimensionInfo", "The dimension information must be specified.");
            }

            if (string.IsNullOrEmpty(dimensionInfo.DefaultMember))
            {
                throw new ArgumentNullException("dimensionInfo.DefaultMember", "The dimension's default member name must be specified.");
            }

            TraceFormat.Verbose("Attempting to set the default member for dimension ["
                + dimensionName + "] in cube [" + cubeName + "] to [" + dimensionInfo.DefaultMember + "]",
                "OlapToolsAmo");

            // ValidateCube also selects the database, so the ValidateDatabase call after it
            // repeats those checks without changing anything.
            this.ValidateCube(cubeName);
            this.ValidateDatabase();
            this.ValidateDataSourceView(dimensionInfo.DatasourceViewName);

            // If the dimension is private, prefix its name with the cube name.
            string privateDimensionNamePrefix = string.Empty;
            if (dimensionInfo.IsPrivate)
            {
                privateDimensionNamePrefix = GetPrivateDimensionPrefix(dimensionInfo);
            }
            string internalDimensionName = privateDimensionNamePrefix + dimensionName;

            //create an alter cube statement that can be executed to add the calculations
            //that sets the default member
            string defaultMemberCalc = "ALTER CUBE [" + cubeName.Replace("]", "]]") + "] UPDATE DIMENSION [" +
                        dimensionName.Replace("]", "]]") + "], DEFAULT_MEMBER='" + dimensionInfo.DefaultMember.Replace("'", "''") + "';";

            //add the calculation with the default member set to the cube
            this.AddCalc(defaultMemberCalc);

            // The script now holds a statement such as ALTER CUBE [Sales] UPDATE DIMENSION
            // [Region], DEFAULT_MEMBER='[Region].[All]'; closing brackets in names are doubled
            // ('a]b' gives [a]]b]) and single quotes in the member are doubled. Being an ALTER
            // CUBE, it is skipped by AddCalc when identical text already exists.
            TraceFormat.Verbose("Successfully set the default member for dimension ["
                + dimensionName + "] in cube [" + cubeName + "] to [" + dimensionInfo.DefaultMember + "]",
                "OlapToolsAmo");
        }

        /// <summary>
        /// CreateCube tells OlapTools to create the cube 
        /// with the named cube and using the FactTableName specified.
        /// </summary>
        /// <param name="cubeName">Name of the cube to be created.</param>
        /// <param name="cubeInfo">The cube information: storage type, fact tables etc.</param>
        /// <returns>None</returns>
        public override void CreateCube(string cubeName, CubeInfo cubeInfo)
        {
            //lets first make sure we have valid database and data source references
            ValidateDatabase();
            // Validating the view also sets _dataSource and _dataSourceView, which the cube
            // binding and every CreateDataItem call below use.
            ValidateDataSourceView(cubeInfo.DatasourceViewName);

            //verify that a cube name is set
            if (string.IsNullOrEmpty(cubeName))
            {
                throw new ArgumentException("Cube Name is not set");
            }

            //get an instance of the cube so we can start manipulating it.
            _cube = _database.Cubes.FindByName(cubeName);
            // Creating an existing cube is an error.
            if (_cube != null)
            {
                throw new ArgumentException("Cube " + cubeName + " already exists.");
            }

            // From here the order matters: the first measure becomes the default, so MeasureList
            // needs at least one entry; the measure group comes before the dimensions that attach
            // to it, and the Normal partition on the fact table comes last.
            TraceFormat.Verbose("Attempting to start adding dimension to the cube: " + cubeName, "OlapToolsAmo");

            //add the Cube to the database and set the name
            _cube = _database.Cubes.Add(cubeName);

            //the first measure is the default measure of the cube
            _cube.DefaultMeasure = "[" + cubeInfo.MeasureList[0].MeasureMemberName + "]";

            //Set the cube source to the datasource view
            _cube.Source = new DataSourceViewBinding(_dataSourceView.ID);

            //scripterrorhandlingmode to ignore errors
            _cube.StorageMode = ConvertToStorageMode(cubeInfo.StorageMode);
            _cube.ScriptErrorHandlingMode = ScriptErrorHandlingMode.IgnoreAll;

            //following the MeasureGroup model, you must create the fact table and the measures before you can connect the dimensions!

            //Next we need to add the MeasureGroup (cube-table)
            CreateMeasureGroup(cubeName, cubeName, cubeInfo.StorageMode, cubeInfo.FactTableName, cubeInfo.MeasureList);

            //Then, we need to add all of the measureGroupDimensions to the MeasureGroup and
            //we need to attach the regularMeasureGroupDimension to the MeasureGroup and
            //then attach the used MeasureGroupAttributes
            foreach (CubeDimInfo cubeDimInfo in cubeInfo.DimensionList)
            {
                //create a new dimensionInfo with the given information for the cubeDimInfo
                //and call the overridden version of AddDimension
                TraceFormat.Verbose("Attempting to start adding dimension to the cube: " + cubeName, "OlapToolsAmo");
                // An empty dimension name aborts after the earlier dimensions were attached.
                if (string.IsNullOrEmpty(cubeDimInfo.DimensionName))
                {
                    throw new ArgumentException("The dimension name was not provided");
                }

                // AddDimension reads the privacy flag, cube name, fact table and fact column from
                // this object.
                DimensionInfo dimInfo = new DimensionInfo();
                dimInfo.IsPrivate = cubeDimInfo.IsPrivate;
                dimInfo.CubeName = cubeInfo.Name;
                dimInfo.DatasourceViewName = cubeInfo.DatasourceViewName;
                dimInfo.FactTableName = cubeInfo.FactTableName;
                dimInfo.ColumnName = cubeDimInfo.FactColumn;

                AddDimension(cubeName, cubeDimInfo.DimensionName, dimInfo);
            }

            //Next, we create a partition so we can query off of our cube.
            CreatePartition(cubeName,
                cubeName,
                cubeInfo.FactTableName,
                cubeInfo.MeasureList,
                cubeInfo.StorageMode,
                OlapPartitionType.Normal,
                null);

            //Set the translation, since we just created the cube
            _cube.Translations.Add(1033);
            // The cube was added above with no other translation, so index 0 is the one just
            // added. It comes after the last cube update in CreatePartition, so it reaches the
            // server with the next update, such as UpdateCube.
            _cube.Translations[0].Caption = _cube.Name;
        }

        /// <summary>
        /// Update updates an existing cube on the server with new
        /// definition information.
        /// </summary>
        /// <param name="cubeName">Name of the cube to be updated.</param>
        public override void UpdateCube(string cubeName)
        {
            // The cube is looked up directly, without ValidateCube, so _cube and the cached view
            // are left unchanged.
            Cube cube = _database.Cubes.FindByName(cubeName);
            // A cube without a script gets one holding only 'CALCULATE;' and the separator, the
            // same starting text AddCalc uses, before the cube is updated.
            if (cube.MdxScripts.Count == 0)
            {
                //add a new empty script to prevent updates from nuking our calculations using new Calc syntax
                MdxScript script = cube.MdxScripts.Add("MPCScript");
                Command command = new Command("CALCULATE;" + CalculationSeparator);
                script.Commands.Add(command);
                script.Update();
            }

            cube.Update();
        }

        /// <summary>
        /// Get the calculation info.
        /// </summary>
        /// <param name="cubeName">The name of the cube whose calculations to return.</param>
        /// <returns>The calculations of the cube, or null if the cube has no script.</returns>
        public override List<CalculationInfo> GetCalculationInfo(string cubeName)
        {
            Cube cube = _database.Cubes.FindByName(cubeName);
            if (cube == null)
            {
                throw new ArgumentException("No cube found called '" + cubeName + "'.  Unable to parse calculations.");
            }
            //no calcualtions found so return null
            if (cube.MdxScripts.Count <= 0)
            {
                // null means there is no script at all; an empty list means a script with no
                // command or with empty text.
                return null;
            }

            List<CalculationInfo> calculations = new List<CalculationInfo>();

            //there are no commands, so return empty calculations
            if (cube.MdxScripts[0].Commands.Count <= 0)
            {
                return calculations;
            }

            // Only the first command of the first script is read, since AddCalc keeps all
            // calculations in that one command.
            string mdxScript = cube.MdxScripts[0].Commands[0].Text;
            if (string.IsNullOrEmpty(mdxScript))
            {
                return calculations;
            }

            //imitate the DSO's same ordering algorithm for consistency, so that multiple calculations returned sequentially
            //will be consistent.
            int order = 1;
            // Counts unnamed commands; ParseCommand uses and increments it to name them
            // '<cube>Other0', '<cube>Other1' and so on.
            int numberSpacesAmount = 0;
            bool commentToEndOfLine = false;
            char previousCharacter = ' ';
            bool firstBackSlash = false;
            bool inScope = false;
            bool inQuotedStringVal = false;
            bool sendCommand = false;
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            foreach (char c in mdxScript)
            {
                bool ignoreChar = false;
                switch (c)
                {
                    case '\r':
                    case '\n':
                        {
                            //this is for a one line comment, since we are done with the line,
                            //we want to reset the commentToEndOfLine flag
                            //1) if we were in a comment, we are no longer
                            //2) if we weren't in a comment, this doesn't matter
                            commentToEndOfLine = false;
                            break;
                        }
                    // A quote outside comments opens a quoted value and the next quote closes it,
                    // so a semicolon between them does not split the calculation.
                    case '\'':
                        {
                            //ignore a single quote string val
                            if (inQuotedStringVal)
                            {
                                //we are leaving the quoted string
                                inQuotedStringVal = false;
                                commentToEndOfLine = false;
                                firstBackSlash = false;
                            }
                            else if (!commentToEndOfLine && !firstBackSlash)
                            {
                                //we are entering the quoted string
                                inQuotedStringVal = true;
                            }
                            break;
                        }
                    case '-':
                        {
                            //this could be a '--' char
                            if (previousCharacter == '-' && !commentToEndOfLine && !firstBackSlash)
                            {
                                //this is a two dash char, so we are going to comment till the end of the line.
                                commentToEndOfLine = true;
                                ignoreChar = true;
                            }
                            break;
                        }
                    case '/':
                        {
                            //need to look for two types of comments with this chacter
                            //case 1 is for '//' commenting until the end of the line
                            //case 2 is for '/' of '*/' commenting for /*...*/ commenting
                            if (previousCharacter == '/' && !commentToEndOfLine && !firstBackSlash)
                            {
                                //this is a comment until the end of the line
                                commentToEndOfLine = true;
                                ignoreChar = true;
                            }

                            if (previousCharacter == '*' && firstBackSlash)
                            {
                                //we are leaving the /* */ comment block
                                firstBackSlash = false;
                                ignoreChar = true;
                            }

                            break;
                        }
                    case '*':
                        {
                            //this is the '/*'
                            if (previousCharacter == '/' && !commentToEndOfLine && !firstBackSlash)
                            {
                                firstBackSlash = true;
                                ignoreChar = true;
                            }
                            break;
                        }
                    // Only a semicolon outside comments and quotes ends a calculation; the
                    // semicolon itself is not kept in the text.
                    case ';':
                        {
                            //clear the string and move to the next calculation
                            if (!commentToEndOfLine && !firstBackSlash && !inQuotedStringVal)
                            {
                                sendCommand = true;
                            }
                            break;
                        }
                    case '.':
                        {
                            break;
                        }
                    default:
                        break;
                }

                //if the command bit is true, we need to break the calculation and save it!
                if (sendCommand)
                {
                    //cleanup the calculation text
                    string command = s.ToString().Trim();

                    //if we are not in a SCOPE, and we didn't find Calculate at the start of the Script we need to add that calculation
                    if (!inScope && string.Compare(command, "Calculate", StringComparison.OrdinalIgnoreCase) != 0 && !string.IsNullOrEmpty(command))
                    {
                        //parse the calculation and add it to the calculations
                        CalculationInfo info = ParseCommand(command, cubeName, ref numberSpacesAmount);
                        // The leading CALCULATE statement and empty pieces are skipped, so in
                        // 'CALCULATE; CREATE SET CURRENTCUBE.[S] AS {};' the set gets Order 1.
                        info.Order = order;
                        calculations.Add(info);
                        order++;
                    }

                    sendCommand = false;
                    // A fresh builder starts the next calculation.
                    s = new System.Text.StringBuilder();
                }
                else
                {
                    //append the term to our next calculation
                    s.Append(c);
                }

                //reset the ignoreChar flag
                if (!ignoreChar)
                {
                    previousCharacter = c;
                }
                else
                {
                    previousCharacter = ' ';
                }
            }

            // Text after the last qualifying semicolon never becomes a calculation, because only a
            // semicolon triggers the split.
            return calculations;
        }

        /// <summary>
        /// Validate if the command text adheres to the pattern we are looking for
        /// 1) calculated member
        /// 2) calculation cell
        /// 3) calculated set
        /// </summary>
        /// <param name="commandText"></param>
        /// <param name="cubeName"></param>
        /// <param name="otherNum"></param>
        private CalculationInfo ParseCommand(string commandText, string cubeName, ref int otherNum)
        {
            // Patterns are tried from most to least specific, all ignoring case and all needing
            // whitespace after the name; the first match sets type and name. E.g. 'CREATE MEMBER
            // CURRENTCUBE.[Measures].[Margin] AS 1' gives Member 'Margin'.
            CalculationInfo info = new CalculationInfo();
            info.CalculationText = commandText;
            //all have the same prefix just a different string type
            string regExpression = @"(?i:\s*create\s*member\s*currentcube\s*\.\s*\[.*?\]\s*\.\s*\[(?<commandNameValue>.*?)\]\s)";
            Regex command = new Regex(regExpression);
            Match commandMatch = command.Match(commandText);
            if (commandMatch.Success)
            {
                info.StringType = "Member";
                info.Name = commandMatch.Result("${commandNameValue}");
                return info;
            }

            //check for a different syntax
            regExpression = @"(?i:\s*create\s*member\s*currentcube\s*\.\s*.*?\s*\.\s*\[(?<commandNameValue>.*?)\]\s)";
            // Second member form allows an unbracketed parent: 'CURRENTCUBE.Measures.[Margin] AS'
            // gives 'Margin'.
            command = new Regex(regExpression);
            commandMatch = command.Match(commandText);
            if (commandMatch.Success)
            {
                info.StringType = "Member";
                info.Name = commandMatch.Result("${commandNameValue}");
                return info;
            }

            //check for a different syntax
            regExpression = @"(?i:\s*create\s*member\s*currentcube\s*\.\s*.*?\s*\.\s*(?<commandNameValue>.*?)\s)";
            // Third member form takes an unbracketed name up to the first whitespace:
            // 'CURRENTCUBE.Measures.Margin AS' gives 'Margin'.
            command = new Regex(regExpression);
            commandMatch = command.Match(commandText);
            if (commandMatch.Success)
            {
                info.StringType = "Member";
                info.Name = commandMatch.Result("${commandNameValue}");
                return info;
            }

            // Cell calculations: 'CREATE CELL CALCULATION CURRENTCUBE.[Calc1] FOR' gives
            // CellCalculation 'Calc1'; the next pattern handles an unbracketed name.
            regExpression = @"(?i:\s*create\s*cell\s*calculation\s*currentcube\s*\.\s*\[(?<commandNameValue>.*?)\]\s)";
            command = new Regex(regExpression);
            commandMatch = command.Match(commandText);
            if (commandMatch.Success)
            {
                info.StringType = "CellCalculation";
                info.Name = commandMatch.Result("${commandNameValue}");
                return info;
            }

            //check for another syntax
            regExpression = @"(?i:\s*create\s*cell\s*calculation\s*currentcube\s*\.\s*(?<commandNameValue>.*?)\s)";
            command = new Regex(regExpression);
            commandMatch = command.Match(commandText);
            if (commandMatch.Success)
            {
                info.StringType = "CellCalculation";
                info.Name = commandMatch.Result("${commandNameValue}");
                return info;
            }

            //this is a Set Commands
            regExpression = @"(?i:\s*create\s*set\s*currentcube\s*\.\s*\[(?<commandNameValue>.*?)\]\s)";
            // Named sets follow the same bracketed and unbracketed forms, typed Set.
            command = new Regex(regExpression);
            commandMatch = command.Match(commandText);
            if (commandMatch.Success)
            {
                info.StringType = "Set";
                info.Name = commandMatch.Result("${commandNameValue}");
                return info;
            }

            //check for another syntax
            regExpression = @"(?i:\s*create\s*set\s*currentcube\s*\.\s*(?<commandNameValue>.*?)\s)";
            command = new Regex(regExpression);
            commandMatch = command.Match(commandText);
            if (commandMatch.Success)
            {
                info.StringType = "Set";
                info.Name = commandMatch.Result("${commandNameValue}");
                return info;
            }

            //we need to give this temporary calculation a name!
            info.StringType = "Other";
            // Anything else, such as a SCOPE or ALTER CUBE statement, is typed Other and named
            // from the cube and counter, e.g. 'SalesOther0' for the first one in cube Sales.
            info.Name = string.Format("{0}Other{1}", cubeName, otherNum);
            otherNum++;

            return info;
        }

        /// <summary>
        /// Deletes the calculations, removing them from the OLAP database
        /// using OLAP's DDL language.
        /// NOTE: This does not delete CommandType.Named, these must be removed with the appropriate DDL language.
        /// </summary>
        public override void RemoveCommands(string cubeName)
        {
            Cube cube = _database.Cubes.FindByName(cubeName);
            // The whole first script is removed from the local collection, taking every
            // calculation in it; the cube must exist and have a script. AddCalc starts a new
            // script with CALCULATE when none remains.
            MdxScript script = cube.MdxScripts[0];
            cube.MdxScripts.Remove(script);
        }

        /// <summary>
        /// Append a command(DDL) to the OLAP database, for one member, set or cell calculation.
        /// </summary>
        /// <param name="cubeName">Name of cube we are going to append commands to.</param>
        /// <param name="calculationInfo">CalculationInfo of the calculation that we are adding to append.</param>
        /// <param name="largeCalculations">A list of calculation member names and their calculation expressions</param>
        public override void CreateCommand(string cubeName, CalculationInfo calculationInfo, Hashtable largeCalculations)
        {
            Cube cube = _database.Cubes.FindByName(cubeName);
            // AddCalc works on _cube, so the named cube is swapped in and the previous reference
            // restored at the end. The cube is not validated and must exist.
            Cube origCube = _cube;
            _cube = cube;

            //we need to check to see if the calc has exceeded the expression limit
            if (string.Compare(calculationInfo.CalculationText, "<MDX EXPRESSION NOT PERSISTED, EXPRESSION EXCEEDED LIMIT OF 7000 CHARACTERS>", true) != 0)
            {
                // Text equal to the marker for an expression over 7000 characters, compared
                // ignoring case, is replaced by the full text stored under the calculation's name
                // in largeCalculations.
                AddCalc(calculationInfo.CalculationText);
            }
            else
            {
                AddCalc((string)largeCalculations[calculationInfo.Name]);
            }

            _cube = origCube;
        }


        /// <summary>
        /// Create the commands and update them one time because updating them one time is much more efficient.
        /// </summary>
        /// <param name="cubeName">The name of the cube the calculations are being added to.</param>
        /// <param name="calculationList"></param>
        /// <param name="largeCalculations">A list of calculation member names and their calculation expressions</param>
        public void CreateCommands(string cubeName, List<CalculationInfo> calculationList, Hashtable largeCalculations)
        {
            //get an instance of the cube that the passed in name represents
            Cube cube = _database.Cubes.FindByName(cubeName);
            // The named cube is swapped into _cube for AddCalc and restored at the end, as in
            // CreateCommand.
            Cube origCube = _cube;
            _cube = cube;

            System.Text.StringBuilder s = new System.Text.StringBuilder();

            foreach (CalculationInfo info in calculationList)
            {
                string calcText = null;
                // Large expressions are resolved through largeCalculations exactly as in
                // CreateCommand.
                if (string.Compare(info.CalculationText, "<MDX EXPRESSION NOT PERSISTED, EXPRESSION EXCEEDED LIMIT OF 7000 CHARACTERS>", true) != 0)
                {
                    calcText = info.CalculationText;
                }
                else
                {
                    calcText = (string)largeCalculations[info.Name];
                }
                
                // Each piece is made to end with ';' and joined with the separator: 'A' and 'B;'
                // become 'A;', separator, 'B;', the layout AddCalc builds one at a time.
                if (!calcText.Trim().EndsWith(";"))
                {
                    calcText += ";";
                }

                if (s.Length > 0)
                {
                    s.Append(this.CalculationSeparator);
                }

                s.Append(calcText);
            }

            //try to add all of the calcualations seperated by CalcSeparators.  If there are bad ones
            //the AMO call will complain, so we will set the hasExceptions flag to true and try to 
            //add them one at a time.  If unable to we will log and skip.
            bool hasExceptions = false;
            try
            {
                // One AddCalc call appends the whole batch and saves the script once.
                AddCalc(s.ToString());
            }
            catch (Exception e)
            {
                // After a failed batch the first script is removed, dropping calculations that
                // were in it before this call too, and each calculation is added with its own
                // AddCalc.
                hasExceptions = true;
                TraceFormat.Exception("Failed while attempting to add all calculations at the same time.  Re-attempting to add the calculations one at a time.", e);
            }

            //now try to add them one at a time, to pull out the ones that have problems
            if (hasExceptions)
            {
                //clear the calculations
                RemoveCommands(cubeName);

                //now try to add out the individual errors caused by the one time parsing by adding them one at a time.
                foreach (CalculationInfo info in calculationList)
                {
                    //we need to check to see if the calc has exceeded the expression limit
                    string mdx = null;
                    if (string.Compare(info.CalculationText, "<MDX EXPRESSION NOT PERSISTED, EXPRESSION EXCEEDED LIMIT OF 7000 CHARACTERS>", true) != 0)
                    {
                        mdx = info.CalculationText;
                    }
                    else
                    {
                        mdx = (string)largeCalculations[info.Name];
                    }

                    try
                    {
                        // Each calculation is saved separately; one the server rejects is logged
                        // and skipped while the rest continue.
                        AddCalc(mdx);
                    }
                    catch (Exception exception)
                    {
                        TraceFormat.Error(string.Format("Can not create MDX Calc '{0}' with the statement '{1}'.  The exception was '{2}'",
                            info.Name, mdx, exception.Message));
                    }
                }
            }

            //change the called on cube object back to the regular object
            _cube = origCube;
        }

        /// <summary>
        /// CreatePartition tells OlapTools to create partitions with the named cube and
        /// and the given measures from a named database table.
        /// </summary>
        /// <param name="cubeName">Cube to create the partitions in.</param>
        /// <param name="partitionName">Name of the partition.</param>
        /// <param name="factTableName">Table name that the partition references.</param>
        /// <param name="measureInfoList">List of all the measures to create.</param>
        /// <param name="partitionStorageMode">The storage mode for the partition <see cref="Microsoft.AnalysisServices.StorageMode"/></param>
        /// <returns>None</returns>
        public override void CreatePartition(string cubeName, string partitionName, string factTableName,
            List<MeasureInfo> measureInfoList, OlapStorageMode partitionStorageMode, OlapPartitionType partitionType,
            List<DimensionInfo> dimensionInfoList)
        {
            PartitionInfo partitionInfo = new PartitionInfo();
            partitionInfo.CubeName = cubeName;
            partitionInfo.Name = partitionName;
            partitionInfo.Type = partitionType;
            partitionInfo.StorageMode = partitionStorageMode;
            // The partition reads the whole fact table in schema 'dbo' through the current
            // _dataSource, which must already be set, for example by CreateCube's
            // ValidateDataSourceView.
            partitionInfo.Source = new TableBinding(_dataSource.ID, "dbo", factTableName);

            // ProcessingMode keeps the PartitionInfo default, which the private CreatePartition
            // then converts.
            this.CreatePartition(partitionInfo);
        }

        /// <summary>
        /// Deletes the database (AMO level)
        ///   _database.Drop() doesn't need anything else
        /// </summary>
        public override void DeleteDatabase()
        {
            ValidateDatabase();

            TraceFormat.Verbose("Dropping database " + DatabaseName, "OlapToolsAmo");
            // Drop removes the database from the server.
            _database.Drop();

            //clear our instances
            _database = null;
            // Every cached object below the server is cleared. DatabaseName stays set, so the next
            // ValidateDatabase throws until a database with that name exists again.
            _dataSource = null;
            _dataSourceView = null;
            _cube = null;
        }

        /// <summary>
        /// Deletes the cube from the OLAP database.
        /// </summary>
        /// <param name="cubeName">Name of the cube to delete.</param>
        public override void DeleteCube(string cubeName)
        {
            ValidateCube(cubeName);
            //drop the cube from the database
            TraceFormat.Verbose("Attempting to drop cube" + cubeName, "OlapToolsAmo");
            // Drop removes the cube, followed by a database update; _cube is then cleared so the
            // next ValidateCube reloads by name.
            _cube.Drop();
            _database.Update();

            //clear our instance of cube
            _cube = null;
        }

        /// <summary>
        /// Deletes the dimension from the OLAP database (AMO level)
        /// </summary>
        /// <param name="dimensionName">Name of the dimension to delete</param>
        /// <param name="cubeDimInfo">The cube dimension information of the dimension</param>
        public override void DeleteDimension(string dimensionName, CubeDimInfo cubeDimInfo)
        {
            ValidateDatabase();

            // If the dimension is private, prefix its name with the cube name.
            string privateDimensionNamePrefix = string.Empty;
            // Example: a private Region of cube Sales is looked up as 'Sales - Region'.
            if (cubeDimInfo.IsPrivate)
            {
                privateDimensionNamePrefix = GetPrivateDimensionPrefix(cubeDimInfo);
            }
            string internalDimensionName = privateDimensionNamePrefix + dimensionName;

            Dimension dim = _database.Dimensions.FindByName(internalDimensionName);
            if (dim == null)
            {
                throw new ArgumentException("The Dimension: " + dimensionName + " was not Found.");
            }
            //drop the dimension from the database
            TraceFormat.Verbose("Attempting to drop dimension: " + dimensionName, "OlapToolsAmo");
            // The dimension is dropped and the database updated; cubes that still reference it are
            // not touched here.
            dim.Drop();

            _database.Update();
        }

        /// <summary>
        /// Deletes the partition on a cube
        /// </summary>
        /// <param name="cubeName">Name of cube partitions are in</param>
        /// <param name="partitionName">Name of partition to delete</param>
        public override void DeletePartition(string cubeName, string partitionName)
        {
            ValidateCube(cubeName);

            //get the measuregroup/table
            MeasureGroup cubeTable = _cube.MeasureGroups.FindByName(cubeName);
            //get the partition
            Partition partition = cubeTable.Partitions.FindByName(partitionName);
            //if we found one, drop it.
            if (partition != null)
            {
                // A missing partition is not an error; the measure group named like the cube must
                // exist.
                partition.Drop();
            }

            _database.Update();
        }

        /// <summary>
        /// Deletes the datasourceView
        /// </summary>
        /// <param name="datasourceViewName">Name of the datasource view to delete.</param>
        public override void DeleteDatasourceView(string datasourceViewName)
        {
            ValidateDatabase();

            // A missing view is an error, unlike a missing partition in DeletePartition.
            DataSourceView dsv = _database.DataSourceViews.FindByName(datasourceViewName);
            if (dsv == null)
            {
                throw new ArgumentException("The DataSourceView: " + datasourceViewName + " was not Found.");
            }

            //drop the datasource view from the database
            TraceFormat.Verbose("Attempting to drop datasource view: " + datasourceViewName, "OlapToolsAmo");
            dsv.Drop();

            _database.Update();
        }

        /// <summary>
        /// AddDimensionToCube 
        /// </summary>
        /// <param name="cubeName">The name of the cube to add the dimension to</param>
        /// <param name="dimensionName">Name of the Dimension</param>
        /// <param name="dimensionInfo">The metadata for the dimension</param>
        public override void AddDimension(string cubeName, string dimensionName, DimensionInfo dimensionInfo)
        {
            ValidateCube(cubeName);

            TraceFormat.Verbose("Attempting to start adding dimension to the cube: " + cubeName, "OlapToolsAmo");

            if (string.IsNullOrEmpty(dimensionName))
            {
                throw new ArgumentException("The dimension name was not provided");
            }

            // If the dimension is private, prefix its name with the cube name.
            string privateDimensionNamePrefix = string.Empty;
            if (dimensionInfo.IsPrivate)
            {
                privateDimensionNamePrefix = GetPrivateDimensionPrefix(dimensionInfo);
            }
            string internalDimensionName = privateDimensionNamePrefix + dimensionName;

            TraceFormat.Verbose("Get dimension: " + internalDimensionName, "OlapToolsAmo");

            //add the cube as a dimension
            Dimension database_dim = _database.Dimensions.FindByName(internalDimensionName);
            // The dimension must already exist in the database, normally created by
            // CreateDimension.
            if (database_dim == null)
            {
                throw new ArgumentException(internalDimensionName + " does not exist in " + _database.Name);
            }

            TraceFormat.Verbose("Attempting to add dimension: " + internalDimensionName + " to " + cubeName, "OlapToolsAmo");

            //first need to add the private or shared dimension to the cube using add

            //Check to see if the cube already has the dimension.  Since shared dimensions can be added through build dimensions, the dimensions
            //may be preloaded
            CubeDimension cubeDimension = _cube.Dimensions.FindByName(internalDimensionName);
            // A cube dimension already present under the internal name is reused; otherwise one is
            // added with the database dimension's ID as its own ID and dimensionName as its name.
            if (cubeDimension == null)
            {
                //maintain the same string ID, since later we need to reference the partition of dimension
                cubeDimension = _cube.Dimensions.Add(database_dim.ID, dimensionName, database_dim.ID);
                cubeDimension.HierarchyUniqueNameStyle = HierarchyUniqueNameStyle.ExcludeDimensionName;
            }

            //Next we need to attach the dimension to the measure group
            TraceFormat.Verbose("Attempting to get MeasureGroup: " + cubeName, "OlapToolsAmo");
            // The measure group named like the cube must exist.
            MeasureGroup measureGroup = _cube.MeasureGroups.FindByName(cubeName);

            TraceFormat.Verbose("Attempting to add " + internalDimensionName + " to MeasureGroup: " + cubeName, "OlapToolsAmo");
            // The cube dimension is joined to the measure group through a regular relationship
            // keyed by the cube dimension's ID.
            RegularMeasureGroupDimension regMgDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
            measureGroup.Dimensions.Add(regMgDimension);

            //the key and the keyattribute have the same DatabaseID
            MeasureGroupAttribute mgKeyAttribute = regMgDimension.Attributes.Add(cubeDimension.Dimension.Attributes.GetByName(cubeDimension.ID + " - Key").ID);
            // Explicit measure group attribute
            mgKeyAttribute.Type = MeasureGroupAttributeType.Granularity;
            // The granularity attribute is the dimension's '<cube dimension ID> - Key' attribute
            // from AddDimensionAttributes, bound to the fact column named in dimensionInfo;
            // CreateDataItem checks both table and column in _dataSourceView.
            mgKeyAttribute.KeyColumns.Add(CreateDataItem(dimensionInfo.FactTableName, dimensionInfo.ColumnName));

            // ExpandFull sends the cube with the new relationship in one update.
            _cube.Update(UpdateOptions.ExpandFull);
        }

        /// <summary>
        /// Add the calculation to the cube datastructure in OLAP
        /// 
        /// Adding a command to the OLAP database is all done with DDL code.
        /// </summary>
        /// <param name="cubeName">The cube to add the calc to.</param>
        /// <param name="calcName">The name of the calculation.</param>
        /// <param name="calcInfo">Contains the CalculationText and CalculationType of the calc.</param>
        public override void AddCalc(string cubeName, string calcName, CalculationInfo calcInfo)
        {
            ValidateCube(cubeName);

            TraceFormat.Verbose("Attempting to add calculation to cube: " + cubeName, "OlapToolsAmo");
            // Surrounding whitespace is removed; the private AddCalc then adds a ';' if none ends
            // the text.
            string calcString = calcInfo.CalculationText.Trim();
            this.AddCalc(calcString);
        }

        /// <summary>
        /// ProcessDatabase: fully processes the database on the AS server
        /// </summary>
        /// <param name="processOptions">Type to process object with</param>
        public override void ProcessDatabase(OlapProcessOption processOptions)
        {
            ValidateDatabase();
            TraceFormat.Verbose("Attempting to process database", "OlapToolsAmo");
            // ProcessDefault becomes ProcessUpdate for a database.
            Microsoft.AnalysisServices.ProcessType amoProcessOption = GetAmoProcessingOption(processOptions, AmoProcessObject.Database);
            _database.Process(amoProcessOption);
        }

        /// <summary>
        /// ProcessCube: fully processes the cube passed in, on the AS server
        /// </summary>
        /// <param name="cubeName">Cube name that we are going to process</param>
        /// <param name="processOptions">Type to process object with</param>
        public override void ProcessCube(string cubeName, OlapProcessOption processOptions)
        {
            ValidateCube(cubeName);
            TraceFormat.Verbose("Attempting to process cube " + cubeName, "OlapToolsAmo");
            // ProcessDefault becomes ProcessData for a cube.
            Microsoft.AnalysisServices.ProcessType amoProcessOption = GetAmoProcessingOption(processOptions, AmoProcessObject.Cube);
            // Cleared before each run so a cancel from an earlier run does not relabel a later
            // failure.
            _userCancelled = false;
            try
            {
                // Runs on the calling thread while trace events, when listening, arrive on the
                // trace thread and may call CancelCommand.
                _cube.Process(amoProcessOption);
            }
            catch (Exception exception)
            {
                if (_userCancelled)
                {
                    // A failure after a cancel request is reported as UserCancelException,
                    // carrying the server's exception as the inner exception.
                    throw new UserCancelException("User cancelled processing of cube " + cubeName, exception);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// ProcessDimension: process only the dimension requested on the AS server
        /// </summary>
        /// <param name="dimensionName">Dimension to be processed</param>
        /// <param name="dimensionInfo">The CubeDimInfo of the dimension to be processed</param>
        /// <param name="processOptions">Type to process object with</param>
        public override void ProcessDimension(string dimensionName, CubeDimInfo dimensionInfo, OlapProcessOption processOptions)
        {
            ValidateDatabase();

            // If the dimension is private, prefix its name with the cube name.
            string privateDimensionNamePrefix = string.Empty;
            // Private dimensions are looked up under the cube-name prefix, as in CreateDimension.
            if (dimensionInfo.IsPrivate)
            {
                privateDimensionNamePrefix = GetPrivateDimensionPrefix(dimensionInfo);
            }
            string internalDimensionName = privateDimensionNamePrefix + dimensionName;

            Dimension dimension = _database.Dimensions.FindByName(internalDimensionName);
            if (dimension == null)
            {
                throw new ArgumentException("Dimension " + internalDimensionName + " not found in the " + _database.Name + " database.");
            }

            TraceFormat.Verbose("Attempting to process dimension " + dimensionName, "OlapToolsAmo");
            Microsoft.AnalysisServices.ProcessType amoProcessOption = GetAmoProcessingOption(processOptions, AmoProcessObject.Dimension);
            // ProcessDefault becomes ProcessUpdate for a dimension.
            dimension.Process(amoProcessOption);
        }

        /// <summary>
        /// Incrementally proccesses the partition on the Measure Group to the filter specified
        /// </summary>
        /// <param name="cubeName">Cube that has the partition</param>
        /// <param name="partitionName">Partition name</param>
        /// <param name="filter">filter with the incremental build condition</param>
        public override void ProcessPartitionIncremental(string cubeName, string partitionName, string filter)
        {
            ValidateCube(cubeName);
            // get the partition
            Partition partition = ValidatePartition(cubeName, partitionName);

            // Create the query to execute, return a TableBinding locator to the partition
            TableBinding source = (TableBinding)partition.Source;
            // The source must be a TableBinding. The query selects everything from its schema and
            // table with the filter as given, e.g. dbo, Fact and 'Period = 5' give 'select * from
            // dbo.Fact where Period = 5'.
            string queryCommand = "select * from " + source.DbSchemaName + "." + source.DbTableName + " where " + filter;
            // set the partition's source to a new Query that gets the persisted info
            QueryBinding newSource = new QueryBinding(source.DataSourceID, queryCommand);

            //process the partition
            partition.Process(ProcessType.ProcessAdd, newSource);
        }

        /// <summary>
        /// Lock and unlock requests are accepted and ignored: none of these overrides calls the
        /// server.
        /// </summary>
        public override void LockDatabase(LockType lockType)
        {
            // AMO does not support locking.
        }

        public override void UnlockDatabase()
        {
            // AMO does not support locking.
        }

        public override void LockCube(string cubeName, LockType lockType)
        {
            // AMO does not support locking.
        }

        public override void UnlockCube(string cubeName)
        {
            // AMO does not support locking.
        }

        public override void LockPartition(string cubeName, string partitionName, LockType lockType)
        {
            // AMO does not support locking.
        }

        public override void UnlockPartition(string cubeName, string partitionName)
        {
            // AMO does not support locking.
        }

        public override void LockDimension(string dimensionName, CubeDimInfo dimensionInfo, LockType lockType)
        {
            // AMO does not support locking.
        }

        public override void UnlockDimension(string dimensionName, CubeDimInfo dimensionInfo)
        {
            // AMO does not support locking.
        }

        public override void EnableWriteback(string cubeName, string partitionName)
        {
            // Converts the partition to writeback and processes it.
            EnableWriteback(cubeName, partitionName, true);
        }

        public void EnableWriteback(string cubeName, string partitionName, bool processPartition)
        {
            // Shares the clone, drop and re-add sequence with DisableWriteback.
            CopyWritebackPartition(cubeName, partitionName, PartitionType.Writeback, processPartition);
        }

        public void EnableWriteback_MPCAS(string cubeName, string partitionName, bool processPartition, string writebackEnabled)
        {
            ValidateCube(cubeName);
            Partition partition = ValidatePartition(cubeName, partitionName);

            // Clone the current partition so we can add the modified one to the MeasureGroup
            TraceFormat.Verbose("Make clone of partition: " + partitionName, "OlapToolsAmo");
            // Same clone, drop and re-add sequence as CopyWritebackPartition, plus a storage mode
            // chosen from writebackEnabled.
            Partition clonePartition = (Partition)partition.Clone();

            // Change the partition type of the clone partition from normal to writeback
            // and then drop the current partition, which should be completely gone
            TraceFormat.Verbose("Change the partition type of the clone partition and drop the original partition", "OlapToolsAmo");
            clonePartition.Type = PartitionType.Writeback;

            StorageMode partitionStorageMode;

            // The storage mode changes only when the partition will be processed: 'M' gives Molap,
            // 'H' Holap, anything else Rolap. The comparison is case-sensitive.
            if (processPartition)
            {
                partitionStorageMode = StorageMode.Rolap;
                if (writebackEnabled.Equals("M"))
                {
                    partitionStorageMode = StorageMode.Molap;
                }
                else if (writebackEnabled.Equals("H"))
                {
                    partitionStorageMode = StorageMode.Holap;
                }

                // Change the storage mode of the clone partition if it differs.
                if (!partitionStorageMode.Equals(clonePartition.StorageMode))
                {
                    clonePartition.StorageMode = partitionStorageMode;
                }
            }
            // The original is dropped before the clone, which has the same name, is added.
            partition.Drop();

            // Get the MeasureGroup (cube)
            TraceFormat.Verbose("Add the clone to the MeasureGroup", "OlapToolsAmo");
            MeasureGroup measureTable = _cube.MeasureGroups.FindByName(cubeName);
            // The clone goes into the measure group named like the cube, followed by an ExpandFull
            // cube update.
            measureTable.Partitions.Add(clonePartition);

            // Update the cube so it is valid, since you deleted the partition and added a new one
            _cube.Update(UpdateOptions.ExpandFull);

            if (processPartition)
            {
                // Processing happens only after the cube update has created the clone on the
                // server.
                clonePartition.Process(Microsoft.AnalysisServices.ProcessType.ProcessFull);
            }
        }

        public override void DisableWriteback(string cubeName, string partitionName)
        {
            // Converts back to a data partition; it is never processed here.
            CopyWritebackPartition(cubeName, partitionName, PartitionType.Data, false);
        }

        public override bool GetWritebackState(string cubeName)
        {
            ValidateCube(cubeName);

            // get the MeasureGroup from the cube
            TraceFormat.Verbose("Get the MeasureGroup: " + cubeName, "OlapToolsAmo");
            MeasureGroup measureTable = _cube.MeasureGroups.FindByName(cubeName);

            if (measureTable == null)
            {
                throw new System.ArgumentException("MeasureGroup: " + cubeName + " not found.");
            }

            // True as soon as any partition in the measure group is a writeback partition.
            foreach (Partition partition in measureTable.Partitions)
            {
                TraceFormat.Verbose("Checking partition: " + partition.Name, "OlapToolsAmo");
                if (partition.Type == PartitionType.Writeback)
                {
                    TraceFormat.Verbose("Partition " + partition.Name + " is Writeback.", "OlapToolsAmo");
                    return true;
                }
            }
            return false;
        }

        public override bool GetWritebackState(string cubeName, string partitionName)
        {
            ValidateCube(cubeName);

            //get the MeasureGroup from the cube
            TraceFormat.Verbose("Get the MeasureGroup: " + cubeName, "OlapToolsAmo");
            MeasureGroup measureTable = _cube.MeasureGroups.FindByName(cubeName);
            if (measureTable == null)
            {
                throw new System.ArgumentException("MeasureGroup: " + cubeName + " not found.");
            }

            TraceFormat.Verbose("Get the Partition " + partitionName + " and check its type.", "OlapToolsAmo");
            Partition partition = measureTable.Partitions.FindByName(partitionName);
            // A missing partition counts as not writeback rather than as an error.
            if (partition == null || partition.Type != PartitionType.Writeback)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Function to get the DataSourceName
        /// </summary>
        /// <param name="cubeName">The name of the cube that this datasource is builit on.</param>
        public override string GetDatasourceName(string cubeName)
        {
            ValidateCube(cubeName);
            // The name of the data source the cube is bound to.
            return _cube.DataSource.Name;
        }

        /// <summary>
        /// Function to get the SQL Connection String from the datasource name.
        /// </summary>
        /// <param name="datasourceName">The name of the datasource you are looking for.</param>
        public override string GetSqlConnectString(string datasourceName)
        {
            ValidateDatabase();

            TraceFormat.Verbose("Get the DataSource: " + datasourceName, "OlapToolsAmo");
            DataSource datasource = _database.DataSources.FindByName(datasourceName);
            if (datasource == null)
            {
                throw new System.ArgumentException("The DataSource: " + datasourceName + " was not found in " + _database.Name);
            }
            string connectionString = datasource.ConnectionString;
            // A trailing ';' is ensured so both patterns, which need a semicolon after the value,
            // can match the last entry.
            if (!connectionString.EndsWith(";"))
            {
                connectionString += ";";
            }

            Regex rx = new Regex(PasswordPattern);
            Match m = rx.Match(connectionString);
            // Two cases: a string that already has a password or pwd key keeps it and loses only
            // its MPCContext entries; a string without one gets its MPCContext value decrypted and
            // put back as 'password='.
            if (m.Success == false)
            {
                // Check whether Context contains encrypted password.
                //
                Regex rxEncrypted = new Regex(EncryptedPasswordPattern);
                m = rxEncrypted.Match(connectionString);
                if (m.Success == true)
                {
                    // If so, decrypt it and supply to the real connection string.
                    //
                    string encryptedPasswordValue = m.Result("${contextValue}");
                    // Pick up whether we should use versioned decryption or version 1 decryption.
                    string passwordValue = null;
                    // '#vencrypted#' selects Encrypt.VersionedDecrypt on the rest of the value;
                    // any other value goes whole to Encrypt.DecryptStringFromBase64String.
                    if (encryptedPasswordValue.StartsWith(VersionedEncryptedPasswordPrefix))
                    {
                        // Versioned decryption.
                        encryptedPasswordValue = encryptedPasswordValue.Remove(0, VersionedEncryptedPasswordPrefix.Length);
                        passwordValue = Encrypt.VersionedDecrypt(encryptedPasswordValue);
                    }
                    else
                    {
                        // Original version 1 decryption.
                        passwordValue = Encrypt.DecryptStringFromBase64String(encryptedPasswordValue);
                    }
                    // The match, minus its closing ';', is replaced. E.g. 'Data
                    // Source=s;MPCContext=#vencrypted#X;' becomes 'Data Source=s;password=P;' with
                    // P the decrypted value; the trim below then drops the last ';'.
                    connectionString = connectionString.Substring(0, m.Index) + "password=" + passwordValue +
                        connectionString.Substring(m.Index + m.Length - 1);
                }
            }
            else
            {
                // Remove MPCContext part from Connection string passed to RDBMS server.
                //
                connectionString = Regex.Replace(connectionString, EncryptedPasswordPattern, string.Empty);
            }
            // A trailing semicolon, added above or present before, is removed before the string is
            // returned.
            if (connectionString.EndsWith(";"))
            {
                connectionString = connectionString.Substring(0, connectionString.Length - 1);
            }

            return connectionString;
        }

        /// <summary>
        /// Get all the databases defined on the AMO server
        /// </summary>
        /// <returns>List of all databasesDescriptions on the server</returns>
        public override List<DatabaseInfo> GetDatabases()
        {
            ValidateServer();

            List<DatabaseInfo> databases = new List<DatabaseInfo>();
            // Only name and description are copied, in the server's collection order.
            foreach (Microsoft.AnalysisServices.Database amoDatabase in _server.Databases)
            {
                DatabaseInfo database = new DatabaseInfo();
                database.Name = amoDatabase.Name;
                database.Description = amoDatabase.Description;
                databases.Add(database);
            }

            return databases;
        }

        /// <summary>
        /// Get all the cubes defined on the AMO server
        /// </summary>
        /// <returns>List of all cubes on the server</returns>
        public override List<CubeInfo> GetCubes()
        {
            ValidateDatabase();

            List<CubeInfo> cubes = new List<CubeInfo>();
            //get all of the cubes by iterating through and calling the default constructor
            //for each
            foreach (Cube amoCube in _database.Cubes)
            {
                // Only name and description are copied for each cube.
                CubeInfo cube = new CubeInfo();
                cube.Name = amoCube.Name;
                cube.Description = amoCube.Description;
                cubes.Add(cube);
            }

            return cubes;
        }

        /// <summary>
        /// Get all database dimensions defined on the AMO server
        /// </summary>
        /// <returns>List of all dimensions on the server</returns>
        public override List<DimensionInfo> GetDatabaseDimensions()
        {
            ValidateDatabase();

            List<DimensionInfo> dimensions = new List<DimensionInfo>();
            //get all of the dimensions by iterating through and calling the default constructor
            //for each
            foreach (Dimension amoDimension in _database.Dimensions)
            {
                // Only name and description are copied for each database dimension.
                DimensionInfo dimension = new DimensionInfo();
                dimension.Name = amoDimension.Name;
                dimension.Description = amoDimension.Description;
                dimensions.Add(dimension);
            }

            return dimensions;
        }

        /// <summary>
        /// Given a dimension name and a database, return the cubes that use the dimension
        /// </summary>
        /// <param name="dimensionName">Name of the dimension to search on</param>
        /// <param name="dimensionInfo">The cube dimension information on the dimension to search on</param>
        /// <returns>a list of cube names</returns>
        public override List<string> GetCubesUsingDimension(string dimensionName, CubeDimInfo dimensionInfo)
        {
            if (string.IsNullOrEmpty(dimensionName))
            {
                throw new ArgumentException("The dimension name cannot be null or empty.", "dimensionName");
            }

            if (dimensionInfo == null)
            {
                throw new ArgumentException("The dimensionInfo cannot be null.", "dimensionInfo");
            }

            ValidateDatabase();

            // If the dimension is private, prefix its name with the cube name.
            string privateDimensionNamePrefix = string.Empty;
            string internalDimensionName;
            // Example: a private Region in cube Sales is searched for as 'Sales - Region' among
            // every cube's dimensions; a shared one by its plain name.
            if (dimensionInfo.IsPrivate)
            {
                privateDimensionNamePrefix = GetPrivateDimensionPrefix(dimensionInfo);
                internalDimensionName = privateDimensionNamePrefix + dimensionName;
            }
            else
            {
                internalDimensionName = dimensionName;
            }

            // Loop through cubes looking for any that have the named cube dimension.
            List<string> list = new List<string>();
            foreach (Cube cube in _database.Cubes)
            {
                // Cubes are matched by cube dimension name.
                CubeDimension usedDimension = cube.Dimensions.FindByName(internalDimensionName);
                if (usedDimension != null)
                {
                    list.Add(cube.Name);
                }
            }

            return list;
        }

        /// <summary>
        /// Determine if a security principal can process the database.
        /// </summary>
        /// <param name="user">
        /// The security principal to check.
        /// </param>
        /// <returns>
        /// True if the security principal can process the database.
        /// </returns>
        public override bool CanProcessDatabase(IPrincipal user)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user", "User cannot be null.");
            }

            // Test whether the user is an OLAP administrator.
            if (user.IsInRole("Olap Administrators") == true)
            {
                // Membership in the 'Olap Administrators' role is the only thing checked; the
                // database permissions managed in this class are not consulted.
                return true;
            }

            // Fail in all other situations.
            return false;
        }

        /// <summary>
        /// Gets information about whether a cube has been fully processed.
        /// </summary>
        /// <param name="cubeName">
        /// The name of the cube to get the information for.
        /// </param>
        /// <returns>
        /// True if the cube is fully processed.
        /// </returns>
        public override bool IsCubeProcessed(string cubeName)
        {
            this.ValidateCube(cubeName);

            // Any other state, such as partially processed, returns false.
            if (_cube.State == AnalysisState.Processed)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the time the cube was last processed.
        /// </summary>
        /// <param name="cubeName">The name of the cube to get the information for.</param>
        /// <returns>The date the cube was last processed.</returns>
        public override DateTime GetCubeLastProcessTime(string cubeName)
        {
            this.ValidateCube(cubeName);

            // The value comes from the cached cube object loaded by ValidateCube.
            return _cube.LastProcessed;
        }

        /// <summary>
        /// Adds the attributes, hierarchy and levels of a dimension according to its shape
        /// (P = parent child, F = fixed levels, M = mixed levels).
        /// </summary>
        /// <param name="dimension">The dimension to add the attributes to.</param>
        /// <param name="dimensionInfo">Information about the dimension.</param>
        private void AddDimensionAttributes(Dimension dimension, DimensionInfo dimensionInfo)
        {
            TraceFormat.Verbose("Attempting to add attributres to the dimension: " + dimension.Name, "OlapToolsAmo");

            //  Technical Note: Naming the attributes Is important. In order to have the calculations show things properly
            //  in MC, you must make sure you specify the names in a 'left to right' order, where your top level for
            //  that dimension is defined Dim_1, with _2, _3, _4, _5 as the levels that occur underneath:
            //  Continent_Area_1, Continent_Area_2, Continent_Area_3, Continent_Area_4, Continent_Area_5

            // Ensure we have a handle against the data in the staging tables that drive it all
            string factTableName = dimensionInfo.TableName;

            // this is the base of the key we can use for identifiers
            string keyBaseName = dimension.Name + " - ";

            // column name of the bottommost level of a mixed level dimension
            string bottomColumnName = String.Empty;

            // Columns to use for the key and name (member reference)
            string columnName;
            string levelColumnName;
            // Marks the first level while walking a mixed-level dimension, which gets no
            // relationship to a level above.
            bool firstAttribute = false;
            // Holds the attribute name of the previous level while walking a mixed-level
            // dimension, so each level can be related to the one above it.
            string parentField = String.Empty;
            // The caption column's name also supplies the caption suffix for mixed levels, e.g.
            // 'MEM_CAPTION' yields '_CAPTION'.
            string parentKeyName = dimensionInfo.CaptionColumnName;

            DimensionAttribute levelAttribute;
            DimensionAttributeCollection dimensionAttributeCollection = dimension.Attributes;
            //reference to the hierarchy that we are adding the attributes to
            Hierarchy hierarchy;
            Level asLevel = null;
            DimensionAttribute parentAttribute = null;

            // Status template filled with each member property name and raised through OnStatus as
            // properties are added.
            string statusString = CubeBuilder_Localization.StatusAddingAMODimensionPropertyTemplate;

            // This section first creates an attribute representing the surrogate key of all the attributes on this
            // dimension.
            TraceFormat.Verbose("Setting up: " + keyBaseName + "Key", "OlapToolsAmo");
            // Every shape starts with a hidden key attribute named '<dimension name> - Key', e.g.
            // 'Sales - Region - Key' for a private dimension; AddDimension later finds the
            // granularity attribute by this name.
            DimensionAttribute keyAttribute = dimensionAttributeCollection.Add(keyBaseName + "Key");
            keyAttribute.Usage = AttributeUsage.Key;
            keyAttribute.MemberNamesUnique = dimensionInfo.AreMemberNamesUnique;
            keyAttribute.AttributeHierarchyVisible = false;

            //set it to the what usually is the bottommost Key for mixed type
            string dimensionIDColumnName = "MEM_ID";
            // Default key and name columns are MEM_ID and MEM_NAME; a fixed-level dimension with
            // levels uses its first level instead, e.g. level column REGION gives REGION_ID,
            // REGION_NAME and that level's own name.
            string dimensionNameColumnName = "MEM_NAME";
            string dimensionLevelName = dimension.Name;
            //but if fixed type, use different ones
            if (dimensionInfo.Shape == "F" && dimensionInfo.LevelInfoList.Count > 0)
            {
                dimensionIDColumnName = dimensionInfo.LevelInfoList[0].ColumnName + "_ID";
                dimensionNameColumnName = dimensionInfo.LevelInfoList[0].ColumnName + "_NAME";
                dimensionLevelName = dimensionInfo.LevelInfoList[0].Name;
            }
            // The key column comes from dimensionInfo.TableName; CreateDataItem throws if the
            // table or column is missing from the data source view.
            keyAttribute.KeyColumns.Add(CreateDataItem(factTableName, dimensionIDColumnName));

            //if it is Mixed Shape, use the ColumnName of the bottommost level
            if (dimensionInfo.Shape == "M")
            {
                // A mixed shape names its key from the bottom level, e.g. levels COUNTRY then CITY
                // give CITY_NAME; LevelInfoList must not be empty.
                bottomColumnName = dimensionInfo.LevelInfoList[dimensionInfo.LevelInfoList.Count - 1].ColumnName;
                columnName = bottomColumnName + "_NAME";
                keyAttribute.NameColumn = CreateDataItem(dimensionInfo.TableName, columnName);
            }
            else //else use the upper level MEM_NAME
            {
                keyAttribute.NameColumn = CreateDataItem(dimensionInfo.TableName, dimensionNameColumnName);
            }
            string strippedDimName;
            // Hierarchy and parent attribute names drop the private prefix, so 'Sales - Region'
            // gives 'Region'.
            if (dimensionInfo.IsPrivate)
            {
                string privatePrefix = GetPrivateDimensionPrefix(dimensionInfo);
                strippedDimName = dimension.Name.Substring(privatePrefix.Length);
            }
            else
            {
                strippedDimName = dimension.Name;
            }

            switch (dimensionInfo.Shape)
            {
                case "P":
                case "F":
                    {
                        // A caption column adds a language 1033 translation to the key attribute,
                        // taking its caption from that column.
                        if (!String.IsNullOrEmpty(parentKeyName))
                        {
                            AttributeTranslation trans = keyAttribute.Translations.Add(1033);
                            trans.CaptionColumn = CreateDataItem(dimensionInfo.TableName, parentKeyName);
                        }

                        // deal with the key/name for a parent child heirarchy
                        if (dimensionInfo.Shape == "P")
                        {
                            TraceFormat.Verbose("Setting up: " + keyBaseName + "Parent Key", "OlapToolsAmo");
                            //the parent attribute will have the same name as the hierarchy
                            parentAttribute = dimensionAttributeCollection.Add(strippedDimName);
                            keyAttribute.AttributeRelationships.Add(strippedDimName);
                            keyAttribute.AttributeRelationships[strippedDimName].Visible = false;

                            parentAttribute.KeyColumns.Add(factTableName, "MEM_PID", OleDbType.Integer);
                            parentAttribute.Usage = AttributeUsage.Parent;
                            parentAttribute.MembersWithData = MembersWithData.NonLeafDataHidden;
                            parentAttribute.RootMemberIf = RootIfValue.ParentIsMissing;
                            //add the naming template
                            parentAttribute.NamingTemplate = dimensionInfo.LevelNaming;
                            //handle the custom rollup options, only for parent child columns
                            if (!String.IsNullOrEmpty(dimensionInfo.UnaryColumn))
                            {
                                // Unary operator and custom rollup columns go on the parent
                                // attribute for this shape.
                                parentAttribute.UnaryOperatorColumn = this.CreateDataItem(dimensionInfo.TableName, dimensionInfo.UnaryColumn);
                            }
                            if (!String.IsNullOrEmpty(dimensionInfo.CustomRollupColumn))
                            {
                                parentAttribute.CustomRollupColumn = this.CreateDataItem(dimensionInfo.TableName, dimensionInfo.CustomRollupColumn);
                            }
                            if (!String.IsNullOrEmpty(dimensionInfo.CustomRollupPropertiesColumn))
                            {
                                parentAttribute.CustomRollupPropertiesColumn = this.CreateDataItem(dimensionInfo.TableName, dimensionInfo.CustomRollupPropertiesColumn);
                            }

                            //perform ragged balanced dim checks
                            if (dimensionInfo.HasAllLevel == false)
                            {
                                //We are making a ragged balanced dimension, so handle those properties
                                parentAttribute.IsAggregatable = false;
                            }
                            else //User file has all level set to true, so handle it as normal
                            {
                                // Without an All level the parent attribute is not aggregatable;
                                // with one, the dimension's All member takes AllMemberName.
                                dimension.AttributeAllMemberName = dimensionInfo.AllMemberName;
                            }
                        }
                        else //fixed level dimension
                        {
                            //add the custom fields
                            if (!String.IsNullOrEmpty(dimensionInfo.UnaryColumn))
                            {
                                // Fixed level: unary operator and custom rollup columns go on the
                                // key attribute, and one hierarchy named like the dimension is
                                // built on it.
                                keyAttribute.UnaryOperatorColumn = this.CreateDataItem(dimensionInfo.TableName, dimensionInfo.UnaryColumn);
                            }

                            if (!String.IsNullOrEmpty(dimensionInfo.CustomRollupColumn))
                            {
                                keyAttribute.CustomRollupColumn = this.CreateDataItem(dimensionInfo.TableName, dimensionInfo.CustomRollupColumn);
                            }

                            if (!String.IsNullOrEmpty(dimensionInfo.CustomRollupPropertiesColumn))
                            {
                                keyAttribute.CustomRollupPropertiesColumn = this.CreateDataItem(dimensionInfo.TableName, dimensionInfo.CustomRollupPropertiesColumn);
                            }

                            //dim name == hierarchy name, unless it is private, then we need to remove the prefix
                            TraceFormat.Verbose("Add Hierarchy: " + strippedDimName, "OlapToolsAmo");
                            hierarchy = dimension.Hierarchies.Add(strippedDimName);
                            hierarchy.MemberKeysUnique = MemberKeysUnique.Unique;
                            hierarchy.AllowDuplicateNames = dimensionInfo.AllowSiblingsWithSameName;
                            //set the level
                            TraceFormat.Verbose("Add Level: " + dimensionLevelName, "OlapToolsAmo");
                            asLevel = hierarchy.Levels.Add(dimensionLevelName);
                            // The single level draws its members from the key attribute,
                            // referenced by name.
                            asLevel.SourceAttributeID = keyAttribute.Name;
                            if (dimensionInfo.HasAllLevel == false)
                            {
                                // Without an All level the key attribute is not aggregatable; with
                                // one, both dimension and hierarchy take AllMemberName.
                                keyAttribute.IsAggregatable = false;
                            }
                            else //User file has all level set to true, so handle it as normal
                            {
                                dimension.AttributeAllMemberName = dimensionInfo.AllMemberName;
                                hierarchy.AllMemberName = dimensionInfo.AllMemberName;
                            }
                        }

                        //handle all the member properties
                        foreach (MemberPropertyInfo attPropertyInfoObj in dimensionInfo.MemberPropertyInfoList)
                        {
                            TraceFormat.Verbose("Processing the Member Property: " + attPropertyInfoObj.ColumnName, "OlapToolsAmo");
                            // Member properties hang directly off the key attribute, with no level
                            // part in their names.
                            AddAttribute(dimension, dimensionInfo, attPropertyInfoObj.Type, attPropertyInfoObj.Name, attPropertyInfoObj.ColumnName, null, keyAttribute);
                            string message = String.Format(statusString, attPropertyInfoObj.Name);
                            this.OnStatus(new StatusEventArgs(null, message));
                        }
                        break;
                    }
                case "M":
                    {
                        //add the levels of the mixed level dimension
                        firstAttribute = true;

                        //if there is a caption column, we will use the level in that column's translation
                        int pos = -1;
                        // The caption suffix runs from the last underscore of the caption column,
                        // e.g. '_CAPTION' from 'MEM_CAPTION'; each level then reads its own column
                        // plus it, such as COUNTRY_CAPTION. The caption column name must contain
                        // an underscore.
                        string captionLevelCaptionString = null;
                        if (!String.IsNullOrEmpty(parentKeyName))
                        {
                            pos = parentKeyName.LastIndexOf('_');
                            captionLevelCaptionString = parentKeyName.Substring(pos);
                        }

                        foreach (LevelInfo levelInfoObj in dimensionInfo.LevelInfoList)
                        {
                            levelColumnName = levelInfoObj.ColumnName;
                            // Each level reads <COLUMN>_ID and <COLUMN>_NAME from the dimension
                            // table.
                            columnName = levelColumnName + "_ID";

                            // Levels above the bottom get their own hidden attribute '<dim> -
                            // <level name>'; the bottom level reuses the key attribute, which is
                            // keyed on MEM_ID.
                            if (levelColumnName != bottomColumnName)
                            {//handles any level above the bottommost

                                // Create the attribute corresponding to the level.
                                levelAttribute = dimensionAttributeCollection.Add(keyBaseName + levelInfoObj.Name);

                                levelAttribute.KeyColumns.Add(CreateDataItem(dimensionInfo.TableName, columnName));
                                levelAttribute.NameColumn = CreateDataItem(dimensionInfo.TableName, levelColumnName + "_NAME");

                                levelAttribute.AttributeHierarchyVisible = false;
                            }
                            else //handles the bottommost level, which is the key attribute
                            {
                                levelAttribute = keyAttribute;
                                levelAttribute.AttributeHierarchyVisible = false;

                                columnName = "MEM_ID";
                            }

                            //handle any caption column, it will take a higher rank than friendly names
                            if (!String.IsNullOrEmpty(captionLevelCaptionString))
                            {
                                AttributeTranslation trans = levelAttribute.Translations.Add(1033);
                                trans.CaptionColumn = CreateDataItem(dimensionInfo.TableName, levelColumnName + captionLevelCaptionString);
                            }

                            //update the attribute relationships
                            if (firstAttribute)
                            {
                                // The top level relates to nothing; without an All level it is not
                                // aggregatable.
                                firstAttribute = false;
                                //handle the readability
                                if (!dimensionInfo.HasAllLevel)
                                {
                                    levelAttribute.IsAggregatable = false;
                                }
                            }
                            else
                            {
                                //relate the attribute to the level above it
                                levelAttribute.AttributeRelationships.Add(parentField);
                                // Each lower level is related, hidden, to the attribute of the
                                // level just above it, e.g. City to '<dim> - Country'.
                                levelAttribute.AttributeRelationships[parentField].Visible = false;
                            }

                            //add any custom rollup or unary operators of the level
                            string prefix = levelInfoObj.ColumnName + "_";
                            // Unary and custom rollup columns are per level: the level column plus
                            // '_' plus the configured column name, e.g. prefix 'CITY_'.
                            if (!String.IsNullOrEmpty(dimensionInfo.UnaryColumn))
                            {
                                levelAttribute.UnaryOperatorColumn = this.CreateDataItem(dimensionInfo.TableName, prefix + dimensionInfo.UnaryColumn);
                            }

                            if (!String.IsNullOrEmpty(dimensionInfo.CustomRollupColumn))
                            {
                                levelAttribute.CustomRollupColumn = this.CreateDataItem(dimensionInfo.TableName, prefix + dimensionInfo.CustomRollupColumn);
                            }

                            // The 'MEM_' part of the custom rollup properties column is stripped
                            // before the level prefix is added, e.g. 'MEM_PROPS' gives
                            // 'CITY_PROPS'; the stripped value is stored back into dimensionInfo.
                            if (!String.IsNullOrEmpty(dimensionInfo.CustomRollupPropertiesColumn))
                            {
                                //handle the old filename too
                                dimensionInfo.CustomRollupPropertiesColumn = dimensionInfo.CustomRollupPropertiesColumn.Replace("MEM_", "");
                            }
                            levelAttribute.CustomRollupPropertiesColumn = this.CreateDataItem(dimensionInfo.TableName, prefix + dimensionInfo.CustomRollupPropertiesColumn);

                            // Remembers this level's attribute name for the next level's
                            // relationship.
                            parentField = keyBaseName + levelInfoObj.Name;
                            foreach (MemberPropertyInfo attPropertyInfoObj in dimensionInfo.MemberPropertyInfoList)
                            {
                                // for composit key, change the name of the _MEM to the name of the level
                                columnName = attPropertyInfoObj.ColumnName;
                                // Member property columns are mapped to the level: 'MEM_ORDER'
                                // becomes 'CITY_ORDER', 'SORT' becomes 'CITY_SORT', and
                                // 'HIER_NAME' is left as it is.
                                if (columnName.IndexOf("MEM_") > -1)
                                {
                                    columnName = columnName.Replace("MEM_", levelColumnName + "_");
                                }
                                else if (!columnName.Equals("HIER_NAME")) //this is a special property, that we don't have a column for
                                {
                                    columnName = levelColumnName + "_" + columnName;
                                }

                                TraceFormat.Verbose("Processing the Member Property: " + columnName, "OlapToolsAmo");
                                // The level's name becomes the prefix of the property attribute,
                                // and the level attribute carries the relationship.
                                AddAttribute(dimension, dimensionInfo, attPropertyInfoObj.Type, attPropertyInfoObj.Name, columnName, levelInfoObj.Name, levelAttribute);
                                string message = String.Format(statusString, attPropertyInfoObj.Name);
                                this.OnStatus(new StatusEventArgs(null, message));
                            }
                        }

                        //we need to create the hierarchy explicity now, after processing all of the member properties
                        TraceFormat.Verbose("Add Hierarchy: " + strippedDimName, "OlapToolsAmo");
                        // The hierarchy is built after all level attributes exist, since each
                        // level refers to its attribute by name.
                        hierarchy = dimension.Hierarchies.Add(strippedDimName);
                        hierarchy.MemberKeysUnique = MemberKeysUnique.Unique;
                        hierarchy.AllowDuplicateNames = dimensionInfo.AllowSiblingsWithSameName;

                        if (dimensionInfo.HasAllLevel)
                        {
                            dimension.AttributeAllMemberName = dimensionInfo.AllMemberName;
                            hierarchy.AllMemberName = dimensionInfo.AllMemberName;
                        }

                        foreach (LevelInfo levelInfoObj in dimensionInfo.LevelInfoList)
                        {
                            TraceFormat.Verbose("Add Level: " + keyBaseName + levelInfoObj.Name, "OlapToolsAmo");
                            asLevel = hierarchy.Levels.Add(levelInfoObj.Name);
                            // Each level's source is '<dim> - <level name>'; the last one is
                            // switched to the key attribute below, because the bottom level has no
                            // attribute of that name.
                            asLevel.SourceAttributeID = keyBaseName + levelInfoObj.Name;
                            asLevel.HideMemberIf = HideIfValue.NoName;
                        }

                        //same conditions as at the initial Key add, as we are exposing the bottommost level
                        if (asLevel != null)
                        {
                            // The last level added is the bottom, so the key attribute receives
                            // the bottom level's unary and rollup columns with the bottom prefix,
                            // and that level's source becomes the key attribute.
                            string bottomPrefix = dimensionInfo.LevelInfoList[dimensionInfo.LevelInfoList.Count - 1].ColumnName + "_";
                            if (!String.IsNullOrEmpty(dimensionInfo.UnaryColumn))
                            {
                                keyAttribute.UnaryOperatorColumn = this.CreateDataItem(dimensionInfo.TableName, bottomPrefix + dimensionInfo.UnaryColumn);
                            }

                            if (!String.IsNullOrEmpty(dimensionInfo.CustomRollupColumn))
                            {
                                keyAttribute.CustomRollupColumn = this.CreateDataItem(dimensionInfo.TableName, bottomPrefix + dimensionInfo.CustomRollupColumn);
                            }

                            if (!String.IsNullOrEmpty(dimensionInfo.CustomRollupPropertiesColumn))
                            {
                                //handle the old filename too
                                dimensionInfo.CustomRollupPropertiesColumn = dimensionInfo.CustomRollupPropertiesColumn.Replace("MEM_", "");
                            }
                            keyAttribute.CustomRollupPropertiesColumn = this.CreateDataItem(dimensionInfo.TableName, bottomPrefix + dimensionInfo.CustomRollupPropertiesColumn);
                            asLevel.SourceAttributeID = keyAttribute.Name;
                        }
                        break;
                    }
            }

            //save it all
            dimension.Type = this.ConvertToAmoDimensionType(dimensionInfo.Type);
            // The dimension type is converted from the Olap enum and everything is saved with one
            // Update.
            dimension.Update();
        }

        /// <summary>
        /// Add the Member Properties to the already created DimensionAttribute
        /// </summary>
        /// <param name="dim">The Dimension to add the attributes too.</param>
        /// <param name="info">Information about the dimension.</param>
        /// <param name="type">The type of member property (must be "Order" or "Description")</param>
        /// <param name="name">Name of the member property.</param>
        /// <param name="colName">Name of the column in the SQL staging table.</param>
        /// <param name="levelDesc">The friendlyName of the level, Null for 1 level and parent/child heriarchies.</param>
        /// <param name="idAttribute">The attribute of the current level used to attach a RelatedAttribute.</param>
        private void AddAttribute(Dimension dim, DimensionInfo info, string type, string name,
                string colName, string levelDesc, DimensionAttribute idAttribute)
        {
            //Create the actual attribute object
            DimensionAttribute att;
            DimensionAttributeCollection dacoll = dim.Attributes;
            AttributeRelationship attrel;
            DataItem dataItem;

            string attrVisName = String.Empty;
            // Level properties are named '<level> - <property>', e.g. 'City - Order'; without a
            // level the property name is used alone.
            if (!String.IsNullOrEmpty(levelDesc))
            {
                attrVisName = levelDesc + " - ";
            }

            TraceFormat.Verbose("Attempting to add attribute: " + attrVisName + name, "OlapToolsAmo");

            // The attribute is hidden and has no attribute hierarchy, so it serves only as a
            // member property; its description records the source column.
            att = dacoll.Add(attrVisName + name);
            att.AttributeHierarchyVisible = false;
            att.AttributeHierarchyEnabled = false;
            att.Description = colName;
            // Type 'Description' marks the attribute as a caption description; type comparisons
            // are case-sensitive.
            if (type.Equals("Description"))
            {
                att.Type = AttributeType.CaptionDescription;
            }

            //the relationship object pointing back to the level attribute
            attrel = idAttribute.AttributeRelationships.Add(attrVisName + name);
            // The relationship from the level attribute is named with the plain property name,
            // without the level part.
            attrel.Name = name;

            //Common attribute info...
            dataItem = CreateDataItem(info.TableName, colName);

            // The key binding copies the type and size found by CreateDataItem.
            att.KeyColumns.Add(info.TableName, colName, dataItem.DataType, dataItem.DataSize);
            //check for a blob - we cannot set the nameColumn back to blob or it will error
            //for string and int, we will default to key since it sorts like natural sort
            if (dataItem.DataType == OleDbType.WChar)
            {
                // Wide-character columns also serve as the name column; other types sort by key.
                att.NameColumn = dataItem;
            }
            else
            {
                att.OrderBy = OrderBy.Key;
            }

            att.DiscretizationMethod = DiscretizationMethod.None;

            //for order types, we want to sort on this attribute property off of the nice key that we have already defined for the dimension
            if (type.Equals("Order"))
            {
                TraceFormat.Verbose(colName + " is also added to the OrderBy property of: " + idAttribute.Name, "OlapToolsAmo");
                // Type 'Order' makes the level attribute sort by this property's key.
                idAttribute.OrderBy = OrderBy.AttributeKey;
                idAttribute.OrderByAttributeID = att.ID;
            }
        }

        /// <summary>
        /// Locate the table and column in the Datasource View schema of the database specified by
        /// dataSourceView and create a new AMO DataItem object for reuse
        /// </summary>
        /// <param name="tableName">Name of the database table</param>
        /// <param name="columnName">Name of the database column</param>
        /// <returns>
        /// new DataItem object
        /// </returns>
        private DataItem CreateDataItem(string tableName, string columnName)
        {
            DataItem item;

            //if the table doesn't match, throw an exception
            DataTable table = _dataSourceView.Schema.Tables[tableName];
            // Tables and columns are looked up in the cached _dataSourceView schema, so a view
            // must be validated first.
            if (table == null)
            {
                throw new System.InvalidOperationException("Unable to locate a table called [" + tableName + "]");
            }

            //if the table doens't have the column, throw an exception
            DataColumn column = table.Columns[columnName];
            if (column == null)
            {
                throw new InvalidOperationException("Unable to locate a column called [" + columnName +
                    "] in table [" + tableName + "]");
            }

            //create the dataitem using the table, the column and the type copied from that column
            OleDbType amoColumnType = OleDbTypeConverter.GetRestrictedOleDbType(column.DataType);
            // Binary columns are presented as WChar.
            if (amoColumnType == OleDbType.Binary)
            {
                amoColumnType = OleDbType.WChar;
            }
            item = new DataItem(tableName, columnName, amoColumnType);
            // DataColumn.MaxLength is -1 when no length is set, so a size is copied only when the
            // column declares one.
            if (column.MaxLength >= 0)
            {
                item.DataSize = column.MaxLength;
            }

            return item;
        }

        /// <summary>
        /// Create a Measure Group object for the specified cube
        /// </summary>
        /// <param name="cubeName">Cube to add the Measure Group too.</param>
        /// <param name="measureGroupName">Name of the measure group.</param>
        /// <param name="storageMode">Type of storage associated with this cube <see cref="Microsoft.AnalysisServices.StorageMode"/></param>
        /// <param name="factTableName">Table that has the storage, measures, and associated parimary and foreign keys.</param>
        private void CreateMeasureGroup(string cubeName, string measureGroupName, OlapStorageMode storageMode, string factTableName, List<MeasureInfo> measureList)
        {
            TraceFormat.Verbose("Attempting to add the MeasureGroup" + measureGroupName, "OlapToolsAmo");
            // The group is added locally and sent with the cube's later update; it starts with
            // lazy aggregations, while each partition may set its own mode in CreatePartition.
            MeasureGroup table = _cube.MeasureGroups.Add(measureGroupName);
            table.StorageMode = ConvertToStorageMode(storageMode);
            table.ProcessingMode = ProcessingMode.LazyAggregations;

            //add all of the measures in the list
            foreach (MeasureInfo info in measureList)
            {
                // Each measure is bound to a column of the same fact table through CreateDataItem.
                CreateMeasure(table, factTableName, info);
            }
        }

        /// <summary>
        /// This function creates and adds a measure (Column from AS) to the MeasureGroup (cube).
        /// </summary>
        /// <param name="table">The measure group to add the measure to.</param>
        /// <param name="factTableName">Reference to the table inside the datasourceview that holds the measures.</param>
        /// <param name="info">The measure information.</param>
        private void CreateMeasure(MeasureGroup table, string factTableName, MeasureInfo info)
        {
            TraceFormat.Verbose("Attempting to add  the measure" + info.MeasureMemberName, "OlapToolsAmo");
            Measure newMeasure = table.Measures.Add(info.MeasureMemberName);
            //set the type of the measure
            switch (info.AggregationType)
            {
                // Weighted maps to AggregationFunction.None and AddDimension to Sum; any other
                // type throws.
                case AggregationType.Weighted:
                    newMeasure.AggregateFunction = AggregationFunction.None;
                    break;
                case AggregationType.AddDimension:
                    newMeasure.AggregateFunction = AggregationFunction.Sum;
                    break;
                default:
                    throw new ArgumentException("Invalid AggregationType passed to the measure: "
                        + info.MeasureMemberName);
            }

            //Set if we want to see this in OLAP
            newMeasure.Visible = true;

            // specify the source fact table column where the data resides and attach it to the
            // new measure
            newMeasure.Source = CreateDataItem(factTableName, info.FactTableColumnName);
        }

        /// <summary>
        /// Validate if we have a valid reference to the server to work with.  
        /// Needed before every *real* method to validate that it is dealing with a good server refernece.
        /// </summary>
        private void ValidateServer()
        {
            //if the server instance is not valid recreate it
            if (_server == null || _server.ConnectionString != _connectString)
            {
                // Reconnects when there is no server or its connection string differs from the one
                // stored by Connect; Connect throws if it fails, leaving the cached objects
                // untouched.
                TraceFormat.Verbose("Attempting connection to: '" + HidePassword(_connectString) + "'", "OlapToolsAmo");

                //note: connect will throw exceptions if the connection cannot be made
                this.Connect(_connectString);

                //null out the references, so they will trigger their tests to be refreshed
                _database = null;
                // Cached objects belong to the old connection, so all are cleared and reloaded on
                // demand.
                _dataSource = null;
                _dataSourceView = null;
                _cube = null;
            }
        }

        /// <summary>
        /// Validate that the _database reference is good and refresh it if necessary.
        /// </summary>
        private void ValidateDatabase()
        {
            //we must have a valid server before we can validate the database
            this.ValidateServer();

            //if there is no database name set, we cannot do anthing
            if (String.IsNullOrEmpty(DatabaseName))
            {
                // Nothing can be looked up without a database name.
                TraceFormat.Verbose("The database name was not set", "OlapToolsAmo");
                throw new ArgumentException("The database name was not set");
            }

            //we need to make sure that the database object is the right one for the database name
            if (_database == null || _database.Name != DatabaseName)
            {
                // The database object is reloaded when missing or when DatabaseName has changed;
                // its children are cleared only on such a reload.
                TraceFormat.Verbose("Attempt to set the database object to:" + DatabaseName, "OlapToolsAmo");

                _database = _server.Databases.FindByName(DatabaseName);
                //if there is no database on the server w/ the desired name, we have a problem
                if (_database == null)
                {
                    TraceFormat.Verbose("The database " + DatabaseName + " does not exist.", "OlapToolsAmo");
                    throw new ArgumentException("The database " + DatabaseName + " does not exist.");
                }

                //null out the datasource since we have reset the database back to the correct instance
                _dataSource = null;
                _dataSourceView = null;
                _cube = null;
            }
        }

        /// <summary>
        /// Validate that the _dataSource reference is good and refresh it if necessary.
        /// </summary>
        private void ValidateDataSource(string dataSourceName)
        {
            //we must have a valid database before we can validate the datasource
            this.ValidateDatabase();

            //if the dataSource doesn't match the name of the dataSource specified by the user, we need to
            //refresh the version of it from the OLAP server

            if (_dataSource == null || _dataSource.Name != dataSourceName)
            {
                // The data source is reloaded when missing or when a different name is asked for.
                TraceFormat.Verbose("Attempt to get the datasource " + dataSourceName, "OlapToolsAmo");

                _dataSource = _database.DataSources.FindByName(dataSourceName);
                if (_dataSource == null)
                {
                    TraceFormat.Verbose("The DataSource " + dataSourceName + " does not exist.", "OlapToolsAmo");
                    throw new ArgumentException("The DataSource " + dataSourceName + " does not exist.");
                }
            }
        }

        /// <summary>
        /// Validate that the _datasourceView reference is good and refresh it if necessary.
        /// </summary>
        /// <param name="datasourceViewName">Name of the desired datasource view.</param>
        private void ValidateDataSourceView(string datasourceViewName)
        {
            if (string.IsNullOrEmpty(datasourceViewName))
            {
                throw new ArgumentException("The Datasource View Name is not set");
            }

            //we must have a valid database to validate the dsv refernce
            this.ValidateDatabase();

            //if the dataSourceView doesn't match the name of the dataSourceView specified by the user, we need to
            //refresh the version of it from the OLAP server
            TraceFormat.Verbose("Attempt to get the DataSourceView object " + datasourceViewName, "OlapToolsAmo");

            // The view is always looked up again, even when cached, and _dataSource becomes the
            // view's own data source.
            _dataSourceView = _database.DataSourceViews.FindByName(datasourceViewName);
            if (_dataSourceView == null)
            {
                throw new ArgumentException("The Datasource View " + datasourceViewName + " does not exist.");
            }

            //update the ds to prep for use further up the stack
            _dataSource = _dataSourceView.DataSource;
        }

        /// <summary>
        /// Validate that the _cube reference is good and refresh it if necessary.
        /// </summary>
        private void ValidateCube(string cubeName)
        {
            // The database is validated before the cube name is checked.
            this.ValidateDatabase();

            if (string.IsNullOrEmpty(cubeName))
            {
                throw new ArgumentException("The Cube Name is not set");
            }

            // The cached cube is kept when the name matches; a newly loaded cube also replaces
            // _dataSourceView and _dataSource with the ones it is bound to.
            if (_cube == null || _cube.Name != cubeName)
            {
                TraceFormat.Verbose("Attempt to get the Cube object " + cubeName, "OlapToolsAmo");
                _cube = _database.Cubes.FindByName(cubeName);
                if (_cube == null)
                {
                    throw new ArgumentException("The Cube " + cubeName + " does not exist.");
                }

                //update the ds/dsv to prep for use further up the stack
                _dataSourceView = _cube.DataSourceView;
                _dataSource = _dataSourceView.DataSource;
            }
        }

        /// <summary>
        /// Retrieve the partition object for the given Cube (MeasureGroup)
        /// </summary>
        /// <param name="cubeName">The name of the Cube to search the paritions for.</param>
        /// <param name="partitionName">The name of the partition to find</param>
        /// <returns>
        /// A partition object that represents the searched for parition.
        /// </returns>
        /// <exception cref="ArgumentException">
        /// Thrown if the cubeName is not found
        /// </exception>
        /// <exception cref="ArgumentException">
        /// Thrown if the partitionName is not found on the cube
        /// </exception>
        private Partition ValidatePartition(string cubeName, string partitionName)
        {
            //get the MeasureGroup from the cube
            TraceFormat.Verbose("Attempt to get the MeasureGroup object " + cubeName, "OlapToolsAmo");
            // Uses _cube as it is, so callers run ValidateCube first.
            MeasureGroup measureGroup = _cube.MeasureGroups.FindByName(cubeName);
            if (measureGroup == null)
            {
                throw new System.ArgumentException("Unable to find the " + cubeName + " MeasureGroup in the " + cubeName + " cube.");
            }

            //get the partition that is being named
            TraceFormat.Verbose("Attempt to get the Partition object " + partitionName, "OlapToolsAmo");
            Partition part = measureGroup.Partitions.FindByName(partitionName);
            if (part == null)
            {
                throw new System.ArgumentException("Unable to find the " + partitionName + " Partition in the " + cubeName + " cube.");
            }

            return part;
        }

        /// <summary>
        /// This function calls the OLAP functions for adding a calculation to a cube.
        /// We know that all calculations must end in a semi-colon, so we just added that in.
        ///
        /// Adding a command to the OLAP database is all done with DDL code.
        /// </summary>
        private void AddCalc(string calcString)
        {
            // _cube must already be set; CreateCommand and CreateCommands swap it in before
            // calling.
            TraceFormat.Verbose("Adding calculation to cube " + _cube.Name +
                ".  Calc being added is [" + calcString + "]", "OlapToolsAmo");

            MdxScript script = null;
            string commandValue;

            // create a new script if there isn't already one
            // impliedly, there is always one since we add CALCULATE in update
            if (_cube.MdxScripts.Count == 0)
            {
                // Without a script a new one named 'MPCScript' starts with 'CALCULATE;' and the
                // separator; otherwise the text of the existing first command is extended, so that
                // script must hold at least one command.
                script = _cube.MdxScripts.Add("MPCScript");
                commandValue = "CALCULATE;" + this.CalculationSeparator;
            }
            else
            {
                script = _cube.MdxScripts[0];
                commandValue = script.Commands[0].Text;
            }
            
            //make sure the calcstring is delimited correctly by ;
            if (!calcString.Trim().EndsWith(";"))
            {
                // The trim is only for the test; the appended text keeps its own whitespace.
                calcString += ";";
            }

            //Just in-case the AlterCube statement already exists, we will not add it again
            bool addCalc = true;
            if (calcString.StartsWith(ALTER_CUBE))
            {
                // An ALTER CUBE statement whose exact text, including its ';', already appears in
                // the script is not added again.
                if (commandValue.Contains(calcString))
                {
                    addCalc = false;
                }
            }
            if (addCalc)
            {
                
                // Example: 'CALCULATE;' plus separator, then 'CREATE SET CURRENTCUBE.[S] AS {};'
                // plus separator, so GetCalculationInfo later finds CALCULATE and the set.
                commandValue += calcString + this.CalculationSeparator;
                Command c = new Command(commandValue);

                //remove the old expression, since there can only ever be one command sent for a write script,
                //we will check to make sure there is an item in the collection before we try to delete it.
                if (script.Commands.Count > 0)
                {
                    // The script keeps one command holding the whole text, so the old command is
                    // replaced by the new one.
                    script.Commands.RemoveAt(0);
                }

                script.Commands.Add(c);
                // Only the script is updated, not the whole cube.
                script.Update();
            }
        }

        /// <summary>
        /// Creates the separator placed between calculations.
        /// </summary>
        private string CreateCalculationSeperator()
        {
            // Three Environment.NewLine sequences; UpdateCube and CreateCommands use the same
            // value, so calculations are laid out alike however they were added.
            return Environment.NewLine + Environment.NewLine + Environment.NewLine;
        }

        /// <summary>
        /// Returns a private dimension name prefix, using the cube name.
        /// </summary>
        private string GetPrivateDimensionPrefix(DimensionInfo dimensionInfo)
        {
            if (dimensionInfo == null)
            {
                throw new ArgumentNullException("dimensionInfo");
            }

            // Asking for the prefix of a shared dimension is an error.
            if (dimensionInfo.IsPrivate == false)
            {
                throw new ArgumentException("The dimension [" + dimensionInfo.Name + "] is not private.");
            }

            return this.GetPrivateDimensionPrefix(dimensionInfo.CubeName);
        }

        /// <summary>
        /// Returns a private dimension name prefix, using the cube name.
        /// </summary>
        /// <param name="cubeDimInfo">
        /// The dimension information to get the prefix for.
        /// </param>
        /// <returns>
        /// The prefix to apply to private dimension names.
        /// </returns>
        private string GetPrivateDimensionPrefix(CubeDimInfo cubeDimInfo)
        {
            if (cubeDimInfo == null)
            {
                throw new ArgumentNullException("cubeDimInfo");
            }

            // Asking for the prefix of a shared dimension is an error.
            if (cubeDimInfo.IsPrivate == false)
            {
                throw new ArgumentException("The dimension [" + cubeDimInfo.DimensionName + "] is not private.");
            }

            return this.GetPrivateDimensionPrefix(cubeDimInfo.CubeName);
        }

        /// <summary>
        /// Returns a private dimension name prefix, using the cube name.
        /// </summary>
        /// <param name="cubeName">
        /// The name of the cube containing the dimension.
        /// </param>
        /// <returns>
        /// The prefix to apply to private dimension names.
        /// </returns>
        private string GetPrivateDimensionPrefix(string cubeName)
        {
            // Example: cube 'Sales' gives 'Sales - ', so dimension 'Region' is stored as 'Sales -
            // Region'.
            return cubeName + " - ";
        }

        /// <summary>
        /// Gets the AMO process type for an OLAP processing option with respect to an AMO object.
        /// </summary>
        /// <param name="olapProcessOption">
        /// The OLAP processing option to convert.
        /// </param>
        /// <param name="amoProcessObject">
        /// The AMO object to convert the processing option for.
        /// </param>
        /// <returns>
        /// The AMO process type.
        /// </returns>
        private Microsoft.AnalysisServices.ProcessType GetAmoProcessingOption(OlapProcessOption olapProcessOption,
            AmoProcessObject amoProcessObject)
        {
            Microsoft.AnalysisServices.ProcessType processType;

            // Map the option.
            switch (olapProcessOption)
            {
                // ProcessFull is the same for every object; ProcessDefault depends on the object
                // kind, and any other option throws.
                case OlapProcessOption.ProcessFull:
                    processType = Microsoft.AnalysisServices.ProcessType.ProcessFull;
                    break;
                case OlapProcessOption.ProcessDefault:
                    // Map the AMO object.
                    switch (amoProcessObject)
                    {
                        case AmoProcessObject.Database:
                            processType = Microsoft.AnalysisServices.ProcessType.ProcessUpdate;
                            break;
                        case AmoProcessObject.Cube:
                            processType = Microsoft.AnalysisServices.ProcessType.ProcessData;
                            break;
                        case AmoProcessObject.Dimension:
                            processType = Microsoft.AnalysisServices.ProcessType.ProcessUpdate;
                            break;
                        default:
                            throw new InvalidEnumValueException("amoProcessObject", amoProcessObject.ToString(), typeof(AmoProcessObject));
                    }
                    break;

                default:
                    throw new InvalidEnumValueException("olapProcessOption", olapProcessOption.ToString(), typeof(OlapProcessOption));
            }

            // Return the mapped value.
            return processType;
        }

        /// <summary>
        /// Converts an <see cref="OlapDimensionType"/> into the equivalent AMO dimension type.
        /// </summary>
        /// <param name="olapDimensionType">
        /// The <see cref="OlapDimensionType"/> to convert.
        /// </param>
        /// <returns>
        /// The equivalent AMO dimension type.
        /// </returns>
        private Microsoft.AnalysisServices.DimensionType ConvertToAmoDimensionType(OlapDimensionType olapDimensionType)
        {
            Microsoft.AnalysisServices.DimensionType amoDimensionType;

            switch (olapDimensionType)
            {
                case OlapDimensionType.Scenario:
                {
                    amoDimensionType = Microsoft.AnalysisServices.DimensionType.Scenario;
                    break;
                }
                case OlapDimensionType.Currency:
                {
                    amoDimensionType = Microsoft.AnalysisServices.DimensionType.Currency;
                    break;
                }
                case OlapDimensionType.Rates:
                {
                    amoDimensionType = Microsoft.AnalysisServices.DimensionType.Rates;
                    break;
                }
                case OlapDimensionType.Account:
                {
                    amoDimensionType = Microsoft.AnalysisServices.DimensionType.Accounts;
                    break;
                }
                case OlapDimensionType.Time:
                {
                    amoDimensionType = Microsoft.AnalysisServices.DimensionType.Time;
                    break;
                }
                case OlapDimensionType.Organization:
                {
                    amoDimensionType = Microsoft.AnalysisServices.DimensionType.Organization;
                    break;
                }
                // Regular and any unlisted value both map to Regular, so this conversion never
                // throws.
                case OlapDimensionType.Regular:
                default:
                {
                    amoDimensionType = Microsoft.AnalysisServices.DimensionType.Regular;
                    break;
                }
            }

            return amoDimensionType;
        }

        /// <summary>
        /// Converts an <see cref="OlapPartitionType"/> into the equivalent AMO partition type.
        /// </summary>
        /// <param name="olapPartitionType">
        /// The <see cref="OlapPartitionType"/> to convert.
        /// </param>
        /// <returns>
        /// The equivalent AMO partition type.
        /// </returns>
        private PartitionType ConvertToPartitionType(OlapPartitionType olapPartitionType)
        {
            PartitionType amoPartitionType;

            switch (olapPartitionType)
            {
                // Normal maps to Data and Writeback to Writeback; any other value throws.
                case OlapPartitionType.Normal:
                    amoPartitionType = PartitionType.Data;
                    break;
                case OlapPartitionType.Writeback:
                    amoPartitionType = PartitionType.Writeback;
                    break;
                default:
                    throw new InvalidEnumValueException("olapPartitionType", olapPartitionType.ToString(), typeof(OlapPartitionType));
            }

            return amoPartitionType;
        }

        /// <summary>
        /// Converts an <see cref="PartitionType"/> into the equivalent OLAP partition type.
        /// </summary>
        /// <param name="partitionType">
        /// The <see cref="PartitionType"/> to convert.
        /// </param>
        /// <returns>
        /// The equivalent OLAP partition type.
        /// </returns>
        private OlapPartitionType ConvertToOlapPartitionType(PartitionType partitionType)
        {
            OlapPartitionType olapPartitionType;

            switch (partitionType)
            {
                // The reverse of ConvertToPartitionType; other partition types throw.
                case PartitionType.Data:
                    olapPartitionType = OlapPartitionType.Normal;
                    break;
                case PartitionType.Writeback:
                    olapPartitionType = OlapPartitionType.Writeback;
                    break;
                default:
                    throw new InvalidEnumValueException("partitionType", partitionType.ToString(), typeof(PartitionType));
            }

            return olapPartitionType;
        }

        /// <summary>
        /// Converts an <see cref="OlapStorageMode"/> into the equivalent AMO storage mode.
        /// </summary>
        /// <param name="olapStorageMode">
        /// The <see cref="OlapStorageMode"/> to convert.
        /// </param>
        /// <returns>
        /// The equivalent AMO storage mode.
        /// </returns>
        private StorageMode ConvertToStorageMode(OlapStorageMode olapStorageMode)
        {
            StorageMode amoStorageMode;

            switch (olapStorageMode)
            {
                // Hybrid, Multidimensional and Relational map to Holap, Molap and Rolap; any other
                // value throws.
                case OlapStorageMode.Hybrid:
                    amoStorageMode = StorageMode.Holap;
                    break;
                case OlapStorageMode.Multidimensional:
                    amoStorageMode = StorageMode.Molap;
                    break;
                case OlapStorageMode.Relational:
                    amoStorageMode = StorageMode.Rolap;
                    break;
                default:
                    throw new InvalidEnumValueException("PartitionStorageMode", olapStorageMode.ToString(), typeof(OlapStorageMode));
            }

            return amoStorageMode;
        }

        /// <summary>
        /// Converts an <see cref="StorageMode"/> into the equivalent OLAP storage mode.
        /// </summary>
        /// <param name="storageMode">
        /// The <see cref="StorageMode"/> to convert.
        /// </param>
        /// <returns>
        /// The equivalent OLAP storage mode.
        /// </returns>
        private OlapStorageMode ConvertToOlapStorageMode(StorageMode storageMode)
        {
            OlapStorageMode olapStorageMode;

            switch (storageMode)
            {
                // The reverse of ConvertToStorageMode; other storage modes throw.
                case StorageMode.Holap:
                    olapStorageMode = OlapStorageMode.Hybrid;
                    break;
                case StorageMode.Molap:
                    olapStorageMode = OlapStorageMode.Multidimensional;
                    break;
                case StorageMode.Rolap:
                    olapStorageMode = OlapStorageMode.Relational;
                    break;
                default:
                    throw new InvalidEnumValueException("StorageMode", storageMode.ToString(), typeof(StorageMode));
            }
            return olapStorageMode;
        }

        /// <summary>
        /// Converts an <see cref="OlapProcessingMode"/> into the equivalent AMO processing mode.
        /// </summary>
        /// <param name="olapProcessingMode">
        /// The <see cref="OlapProcessingMode"/> to convert.
        /// </param>
        /// <returns>
        /// The equivalent AMO processing mode.
        /// </returns>
        private ProcessingMode ConvertToProcessingMode(OlapProcessingMode olapProcessingMode)
        {
            ProcessingMode amoProcessingMode;

            switch (olapProcessingMode)
            {
                // Lazy maps to LazyAggregations and Warm to Regular; any other value throws.
                case OlapProcessingMode.Lazy:
                    amoProcessingMode = ProcessingMode.LazyAggregations;
                    break;
                case OlapProcessingMode.Warm:
                    amoProcessingMode = ProcessingMode.Regular;
                    break;
                default:
                    throw new InvalidEnumValueException("OlapProcessingMode", olapProcessingMode.ToString(), typeof(OlapProcessingMode));
            }

            return amoProcessingMode;
        }

        /// <summary>
        /// Converts an <see cref="ProcessingMode"/> into the equivalent OLAP processing mode.
        /// </summary>
        /// <param name="processingMode">
        /// The <see cref="ProcessingMode"/> to convert.
        /// </param>
        /// <returns>
        /// The equivalent OLAP processing mode.
        /// </returns>
        private OlapProcessingMode ConvertToOlapProcessingMode(ProcessingMode processingMode)
        {
            OlapProcessingMode olapProcessingMode;

            switch (processingMode)
            {
                // The reverse of ConvertToProcessingMode; other modes throw.
                case ProcessingMode.LazyAggregations:
                    olapProcessingMode = OlapProcessingMode.Lazy;
                    break;
                case ProcessingMode.Regular:
                    olapProcessingMode = OlapProcessingMode.Warm;
                    break;
                default:
                    throw new InvalidEnumValueException("ProcessingMode", processingMode.ToString(), typeof(ProcessingMode));
            }

            return olapProcessingMode;
        }

        /// <summary>
        /// CreatePartition tells OlapTools to create partitions in a cube.
        /// </summary>
        /// <param name="partitionInfo">Information of the partition.</param>
        private void CreatePartition(PartitionInfo partitionInfo)
        {
            // ValidateCube also loads _cube and the cached view for the partition's cube.
            this.ValidateCube(partitionInfo.CubeName);

            TraceFormat.Verbose("Attempting to get MeasureGroup: " + partitionInfo.CubeName, "OlapToolsAmo");
            //first get a reference to the measure group
            MeasureGroup measureGroup = _cube.MeasureGroups.FindByName(partitionInfo.CubeName);

            TraceFormat.Verbose("Attempting to add Partition: " + partitionInfo.Name, "OlapToolsAmo");
            //add the partition to the MeasureGroup
            //retain the same ID and name for reporting purposes

            Partition partition;

            // A partition saved by GetPartitions is re-added as the same AMO object; otherwise a
            // new one takes the partition name as both name and ID.
            if (partitionInfo.PartitionAMO_saved == null)
            {
                partition = new Partition(partitionInfo.Name);
                partition.ID = partitionInfo.Name;
            }
            else
            {
                partition = (Partition)partitionInfo.PartitionAMO_saved;
            }
            // Type, storage mode and processing mode always come from partitionInfo, overriding
            // the values on a reused object.
            partition.Type = this.ConvertToPartitionType(partitionInfo.Type);
            partition.StorageMode = this.ConvertToStorageMode(partitionInfo.StorageMode);
            partition.ProcessingMode = this.ConvertToProcessingMode(partitionInfo.ProcessingMode);

            //set the source for the partition
            partition.Source = (TabularBinding)partitionInfo.Source;

            // Add returns the index used below to reach the same partition for Update.
            int partitionIndex = measureGroup.Partitions.Add(partition);

            TraceFormat.Verbose("Attempting to update Partition: " + partitionInfo.Name, "OlapToolsAmo");

            //update the partition to set it ready
            //we need to catch any bad partition exceptions here after we have already added the cube/partitions, so we can
            //recover (eg, when the new schema has partitions that the old one did not have (add'l columns etc). in this case
            //our only option to get the schema to conform with the real AMO schema is to update the cube (which
            //updates the partitions).

            try
            {
                // If the first Update fails with an OperationException, the cube is updated with
                // ExpandFull and the partition retried; if the retry fails too, the original
                // exception is thrown.
                measureGroup.Partitions[partitionIndex].Update();
            }
            catch (Microsoft.AnalysisServices.OperationException ex)
            {
                TraceFormat.Verbose("Failed to update partition '" + partition.Name +
                    "' of cube '" + _cube.Name + "' with exception: " + ex.Message, "OlapToolsAmo");

                try
                {
                    //If it fails, we update the cube first, then the partition
                    this._cube.Update(UpdateOptions.ExpandFull);
                    measureGroup.Partitions[partitionIndex].Update();
                }
                catch (Exception)
                {
                    //if it still fails, throw the OperationException, because the problem is elswhere if it
                    //happens on the second round too.
                    throw ex;
                }
                TraceFormat.Verbose("Partition '" + partition.Name +
                    "' was updated successfully after updating cube '" + _cube.Name + "'", "OlapToolsAmo");
            }

            // The cube is always updated afterwards so the partition is sent with the full cube
            // definition.
            this._cube.Update(UpdateOptions.ExpandFull);
        }

        /// <summary>
        /// Copies the source partition into a new partition of the destination partition type
        /// </summary>
        /// <param name="cubeName">Name of the cube that has the partition</param>
        /// <param name="partitionName">Name of the partition</param>
        /// <param name="partitionType">The type the partition should be of when copied</param>
        /// <param name="processPartition">True to process a writeback partition after copying it</param>
        private void CopyWritebackPartition(string cubeName, string partitionName, PartitionType partitionType, bool processPartition)
        {
            ValidateCube(cubeName);

            Partition partition = ValidatePartition(cubeName, partitionName);

            // clone the current partition so we can add the modified one to the MeasureGroup
            TraceFormat.Verbose("Make clone of partition: " + partitionName, "OlapToolsAmo");
            // The clone is taken before the drop so the partition's definition survives the
            // removal.
            Partition clonePartition = (Partition)partition.Clone();

            // Change the partition type of the clone partition
            // and then drop the current partition, which should be completely gone
            TraceFormat.Verbose("Change the partition type of the clone partition and drop the original partition", "OlapToolsAmo");
            // Only the type changes; name, source and storage mode come over from the original.
            clonePartition.Type = partitionType;

            partition.Drop();

            // Get the MeasureGroup (cube)
            TraceFormat.Verbose("Add the clone to the MeasureGroup", "OlapToolsAmo");
            MeasureGroup measureTable = _cube.MeasureGroups.FindByName(cubeName);
            // The clone goes into the measure group named like the cube, followed by an ExpandFull
            // cube update.
            measureTable.Partitions.Add(clonePartition);

            // Update the cube so it is valid, since you deleted the partition and added a new one
            _cube.Update(UpdateOptions.ExpandFull);

            if (clonePartition.Type == PartitionType.Writeback)
            {
                // Process it
                if (processPartition)
                {
                    // Only a partition converted to writeback is processed, and only when asked; a
                    // data partition made by DisableWriteback stays unprocessed.
                    clonePartition.Process(Microsoft.AnalysisServices.ProcessType.ProcessFull);
                }
            }
        }
    }
}

/*
 * Writes a value into one OLAP cube cell and can spread the change over sibling cells.
 * GetSpreading picks a provider-specific subclass, and the public Execute drives it: it validates
 * the command, asks the subclass for a DatasourceSpecificWritebackCommand, fills in leaf status
 * and the final value, lets the subclass prepare and run the command, clears the alias cache and
 * then runs any reallocation commands built from sibling values. The protected helpers build small
 * MDX queries by hand and run them through the shared database field. They read single cell
 * values, map tuple members to hierarchies, list leaves, detect calculated cells and compare
 * subtree shapes. With useTransaction set on an Analysis Services database, the whole sequence
 * runs in one transaction that the finally block commits or aborts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using QuateTo.Tools;
using QuateTo.Tools.Xml;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.Writeback;
using EltaNor.DatabaseObjectModel.Cache;
using AlnoLix.Tools;

namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Base for provider-specific writeback. Instances come from GetSpreading, and subclasses
    /// supply the five abstract steps that Execute calls in a fixed order.
    /// </summary>
    internal abstract class Spreading : ISpreading
    {
        #region DatasourceSpecificWritebackCommand

        /// <summary>
        /// Per-call state passed between the abstract steps. The cube and destination tuple are
        /// fixed at construction; Execute, DetermineFinalValue and subclasses fill in the rest
        /// before the command runs.
        /// </summary>
        internal abstract class DatasourceSpecificWritebackCommand
        {
            #region Private Fields
            private string cubeName;

            /// <summary>
            /// Member unique names of the target cell exactly as the caller gave them; they are not
            /// completed with default members here.
            /// </summary>
            private IList<string> destinationTuple;
            /// <summary>
            /// Numeric result for the target cell; it stays 0 until DetermineFinalValue or
            /// CreateReallocateCommand assigns it.
            /// </summary>
            private double newTupleValue;
            /// <summary>
            /// Optional override for the value sent to the data source; while it is null,
            /// CommandValue falls back to NewTupleValue.
            /// </summary>
            private object commandValue;
            /// <summary>
            /// The caller's command, read later for its type, distribution, value type, source cube
            /// and tuple, and reallocation members.
            /// </summary>
            private WritebackCommand originalCommand;
            
            /// <summary>
            /// Set by Execute from IsLeafCell before DetermineFinalValue and PrepareFinalCommand
            /// run, so both can see it.
            /// </summary>
            private bool targetIsLeafCell;
            #endregion
              #region Constructors

        /// <summary>
        /// Only subclasses construct this. commandValue starts as null, so CommandValue reports
        /// NewTupleValue until some step assigns an override.
        /// </summary>
        protected DatasourceSpecificWritebackCommand(
            string cubeName,
            IList<string> destinationTuple,
            WritebackCommand originalCommand)
        {
            this.cubeName = cubeName;
            this.destinationTuple = destinationTuple;
            this.originalCommand = originalCommand;
            this.commandValue = null;
            targetIsLeafCell = false;
            this.TargetIsStringValue = null;
        }
        #endregion

            #region Properties
            public string CubeName
            {
                get
                {
                    return cubeName;
                }
            }

            public IList<string> DestinationTuple
            {
                get
                {
                    return destinationTuple;
                }
            }

            /// <summary>
            /// For the Nothing and Formula value types, DetermineFinalValue leaves this at 0 and
            /// carries the real payload in CommandValue instead.
            /// </summary>
            public double NewTupleValue
            {
                get
                {
                    return newTupleValue;
                }
                set
                {
                    newTupleValue = value;
                }
            }

            /// <summary>
            /// Returns an override if one was set, formatting a double override as an invariant
            /// string. Any other override, such as the boxed int 0 or the null representation set
            /// by DetermineFinalValue, is returned unchanged.
            /// </summary>
            public object CommandValue
            {
                get
                {
                    if (commandValue != null)
                    {
                        if (commandValue is double)
                        {
                            return ((double)commandValue).ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            return commandValue;
                        }
                    }
                    else
                    {
                        // With no override, the numeric value is formatted with the invariant
                        // culture. For example, 1234.5 becomes "1234.5" whatever the thread
                        // culture, because the invariant culture uses a period as the decimal
                        // separator.
                        return this.newTupleValue.ToString(CultureInfo.InvariantCulture);
                    }
                }
                set
                {
                    commandValue = value;
                }
            }

            public WritebackCommand OriginalCommand
            {
                get
                {
                    return originalCommand;
                }
            }

            public bool TargetIsLeafCell
            {
                get
                {
                    return targetIsLeafCell;
                }
                set
                {
                    targetIsLeafCell = value;
                }
            }

            /// <summary>
            /// Starts as null in the constructor, so it stays undetermined until something assigns
            /// true or false.
            /// </summary>
            public bool? TargetIsStringValue
            {
                get;
                set;
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Execute calls these steps in this order: IsSupported before anything is built,
        /// GetDatasourceSpecificCommand, PrepareFinalCommand once the final value is known, and the
        /// abstract Execute to write. GetNullValueRepresentation supplies the value for an Empty
        /// distribution with the Nothing value type.
        /// </summary>
        protected abstract bool IsSupported(WritebackCommand command);
        protected abstract DatasourceSpecificWritebackCommand GetDatasourceSpecificCommand(string cubeName, IList<string> destinationTuple, WritebackCommand command);
        protected abstract object GetNullValueRepresentation();
        protected abstract bool PrepareFinalCommand(DatasourceSpecificWritebackCommand command);
        protected abstract bool Execute(DatasourceSpecificWritebackCommand command);

        /// <summary>
        /// Shared by every helper below for running queries, reaching cubes, logging and posting
        /// messages.
        /// </summary>
        protected OlapDatabase database;

        protected Spreading(OlapDatabase database)
        {
            this.database = database;
        }

        /// <summary>
        /// Chooses a subclass from the driver and provider pair. With OleDB, Mosel at or above
        /// Mosel22 and DorverenXml use the XMLA class, while older Mosel uses the pre-10.2 class.
        /// With the connector driver, DorverenXml gets its own class. Analysis Services uses the
        /// same class with either driver.
        /// </summary>
        public static Spreading GetSpreading(OlapDatabase database)
        {
            if (database.Descriptor.Driver == ProviderDriver.OleDB)
            {
                switch (database.Descriptor.Provider)
                {
                    case ProviderType.Mosel:
                        if (database.Descriptor.Version >= ServerVersion.Mosel22)
                        {
                            return new DorverenXmlaSpreading(database);
                        }
                        else
                        {
                            return new OlapPre102Spreading(database);
                        }
                    case ProviderType.DorverenXml:
                        return new DorverenXmlaSpreading(database);
                    case ProviderType.AnalysisServices:
                        return new AnalysisServicesSpreading(database);
                }
            }
            else if (database.Descriptor.Driver == ProviderDriver.DatasourceConnector)
            {
                switch (database.Descriptor.Provider)
                {
                    case ProviderType.Mosel:
                        return new OlapPre102Spreading(database);
                    case ProviderType.AnalysisServices:
                        return new AnalysisServicesSpreading(database);
                    case ProviderType.DorverenXml:
                        return new DatasourceConnectorSpreading(database);
                }
            }
            // Reached for any other driver or provider. Callers get null plus an error message and
            // must check for null before use.
            database.Root.MessageStack.Add(MessageLevel.Error,
            "Database alias '{0}' does not support spreading.", database.Name);
            return null;
        }

        /// <summary>
        /// Returns true only when every validation passes, the target write and all reallocation
        /// writes succeed, and any transaction opened here commits. Each failure posts a message
        /// and returns false.
        /// </summary>
        public bool Execute(string cubeName, IList<string> destinationTuple, WritebackCommand command, bool useTransaction)
        {
            // Read by the finally block to decide between commit and abort, and returned at the
            // end, so it only becomes true after the last write.
            bool commited = false;

            using (IDisposable disposable = database.Root.ApplicationLog.Time(TimeId.SpreadingExecute, "Executing writeback command"))
            {
                try
                {
                    // Serialises the whole command to XML so the log shows what was requested
                    // before any validation runs.
                    XmlBuilder xmlBuilder = new XmlBuilder("WritebackCommand");
                    command.SaveXml(xmlBuilder);
                    database.Root.ApplicationLog.Info(LogId.Mdx, "Command: {0}", xmlBuilder.Result);

                    if (!command.IsValid())
                    {
                        database.Root.MessageStack.Add(MessageLevel.Error, "Writeback command is not valid.");
                        return false;
                    }

                    // No axis is given, so only the destination cell itself is checked; the helper
                    // queries only on Mosel and Analysis Services 2000 and returns false
                    // elsewhere.
                    if (IsAnyCellCalculated(cubeName, null, destinationTuple))
                    {
                        database.Root.MessageStack.Add(MessageLevel.Error, "Cannot writeback to calculated cell.");
                        return false;
                    }

                    if (!IsSupported(command))
                    {
                        database.Root.MessageStack.Add(MessageLevel.Error, "Writeback method {0} {1} {2} is not supported on database alias '{3}'.", command.Type.ToString(), command.Distribution.ToString(), command.ValueType.ToString(), database.Name);
                        return false;
                    }

                    DatasourceSpecificWritebackCommand dsCommand = GetDatasourceSpecificCommand(cubeName, destinationTuple, command);

                    // Leaf status must be known before DetermineFinalValue and
                    // PrepareFinalCommand, which receive this same object.
                    dsCommand.TargetIsLeafCell = IsLeafCell(cubeName, destinationTuple);

                    if (!DetermineFinalValue(dsCommand))
                    {
                        database.Root.MessageStack.Add(MessageLevel.Error, "Cannot get value to writeback.");
                        return false;
                    }
                    // Runs after DetermineFinalValue because the provider command is built from
                    // NewTupleValue and CommandValue.
                    if (!PrepareFinalCommand(dsCommand))
                    {
                        database.Root.MessageStack.Add(MessageLevel.Error, "Cannot prepare final writeback command.");
                        return false;
                    }

                    IList<DatasourceSpecificWritebackCommand> reallocationCommands = null;
                    // Reallocation commands are built before the target is written. They read the
                    // target's current value as the base of the delta, so building them after the
                    // write would give a delta of zero.
                    if (command.Reallocate && !CreateReallocateCommands(dsCommand, out reallocationCommands))
                    {
                        database.Root.MessageStack.Add(MessageLevel.Error, "Error while preparing reallocation commands.");
                        return false;
                    }

                    // A transaction is used only for Analysis Services. If one is already open, it
                    // is reused, and the finally block still commits or aborts it.
                    if (useTransaction && database.Descriptor.Provider == ProviderType.AnalysisServices)
                    {
                        if (!database.IsTransactionStarted)
                        {
                            if (!database.StartTransaction())
                            {
                                database.Root.MessageStack.Add(MessageLevel.Error, "Cannot start transaction.");
                                return false;
                            }
                        }
                    }

                    if (!Execute(dsCommand))
                    {
                        database.Root.MessageStack.Add(MessageLevel.Error, "Error while executing writeback request.");
                        return false;
                    }

                    // Cached readers would otherwise keep returning values from before the write.
                    // The reallocation writes that follow run on commands already built, so they
                    // do not depend on the cleared cache.
                    CachedOlapDatabase cachedOlapDatabase = database as CachedOlapDatabase;
                    if (cachedOlapDatabase != null)
                    {
                        cachedOlapDatabase.Cache.ClearAliasCache(cachedOlapDatabase.Name, true);
                    }

                    if (reallocationCommands != null)
                    {
                        // Stops at the first failing reallocation. Writes already made are undone
                        // only if a transaction is open and gets aborted.
                        foreach (DatasourceSpecificWritebackCommand reallocationCommand in reallocationCommands)
                        {
                            if (!Execute(reallocationCommand))
                            {
                                database.Root.MessageStack.Add(MessageLevel.Error, "Error while executing writeback request.");
                                return false;
                            }
                        }
                    }

                    commited = true;
                }
                catch (DWCoreException dwcoreException)
                {
                    // Core exceptions are posted to the message stack. Any other exception falls
                    // through to the bare catch and returns false without a message.
                    database.Root.MessageStack.Add(dwcoreException);
                    return false;
                }
                catch
                {
                    return false;
                }
                finally
                {
                    // On the early returns, commited is still false, so an open transaction is
                    // aborted. A commit failure clears commited, which changes the returned value
                    // only on the success path, because the early returns already carry false.
                    if (useTransaction && database.Descriptor.Provider == ProviderType.AnalysisServices && database.IsTransactionStarted)
                    {
                        if (commited)
                        {
                            if (!database.CommitTransaction())
                            {
                                database.Root.MessageStack.Add(MessageLevel.Error, "Error while committing transaction.");
                                commited = false;
                            }
                        }
                        else
                        {
                            if (!database.AbortTransaction())
                            {
                                database.Root.MessageStack.Add(MessageLevel.Error, "Error while rolling back transaction.");
                                commited = false;
                            }
                        }
                    }
                    // Logged in every outcome, including early returns, since it sits in finally.
                    database.Root.ApplicationLog.Info(LogId.Mdx, "Writeback result: {0}", commited);
                }
            }
            return commited;
        }

        /// <summary>
        /// Builds the write for one sibling. Its tuple is the sibling member followed by the
        /// remaining slicer members, and it uses a synthetic Value command. NewTupleValue is preset
        /// here, so DetermineFinalValue is not run for these commands.
        /// </summary>
        private DatasourceSpecificWritebackCommand CreateReallocateCommand(string cubeName, ArrayList partialDestinationTuple, string reallocationMember, bool equalReallocation, double reallocationValue)
        {
            IList<string> reallocationTuple = new List<string>();
            reallocationTuple.Add(reallocationMember);
            foreach (string member in partialDestinationTuple)
            {
                reallocationTuple.Add(member);
            }

            WritebackCommand cmdCopy = new WritebackCommand();
            cmdCopy.Type = WritebackType.Value;
            // Keeps the original command's choice between equal and value-weighted distribution.
            cmdCopy.Distribution = equalReallocation ? WritebackDistribution.EqualSpreading : WritebackDistribution.SpreadByExistingValues;
            cmdCopy.Value = reallocationValue;
            cmdCopy.ValueType = WritebackValueType.Value;


            DatasourceSpecificWritebackCommand ds = GetDatasourceSpecificCommand(cubeName, reallocationTuple, cmdCopy);
            ds.NewTupleValue = reallocationValue;
            PrepareFinalCommand(ds);
            return ds;
        }

        /// <summary>
        /// Finds the hierarchy to reallocate along and reads the current values of the target and
        /// its siblings. It then returns, through reallocationCommands, one write per sibling that
        /// absorbs the target's change. The list stays null when the change is zero.
        /// </summary>
        private bool CreateReallocateCommands(DatasourceSpecificWritebackCommand command, out IList<DatasourceSpecificWritebackCommand> reallocationCommands)
        {
            reallocationCommands = null;

            ArrayList dtMembers, dtHierarchies;
            // Completes the destination with default members, so that dtMembers and dtHierarchies
            // line up index by index with the cube's dimensions.
            GetMembersAndHierarchies(command.CubeName, command.DestinationTuple, out dtMembers, out dtHierarchies, true);

            int hierarchyIndexToReallocate = -1;
            string reallocationSet = null;
            bool useReallocationSet = false;

            // A single entry that names a hierarchy of the destination means the other siblings of
            // the destination member on that hierarchy.
            if (command.OriginalCommand.ReallocateMembers.Count == 1)
            {
                int i = 0;

                foreach (string hierarchyUniqueName in dtHierarchies)
                {
                    // Hierarchy names are matched case-insensitively.
                    if (String.Compare(hierarchyUniqueName, command.OriginalCommand.ReallocateMembers[0], true) == 0)
                    {
                        break;
                    }
                    i++;
                }

                if (i < dtHierarchies.Count)
                {
                    hierarchyIndexToReallocate = i;
                    // For destination member [Product].[Bikes], this gives
                    // "Except([Product].[Bikes].Siblings, {[Product].[Bikes]})", meaning every
                    // sibling but the target.
                    reallocationSet = "Except(" + dtMembers[i] + ".Siblings, {" + dtMembers[i] + "})";
                }
                else
                {
                    //this is explicitly reallocation set due to it being a dimension, not a hierarchy
                    reallocationSet = command.OriginalCommand.ReallocateMembers[0];
                    useReallocationSet = true;
                }
            }
            else
            {
                //this is explicitly reallocation set if it is list of members
                useReallocationSet = true;

                // The listed members are joined with commas. For example, [P].[a] and [P].[b]
                // become "[P].[a], [P].[b]", which is wrapped in braces later.
                reallocationSet = "";
                bool firstMember = true;
                foreach (string member in command.OriginalCommand.ReallocateMembers)
                {
                    if (firstMember)
                    {
                        firstMember = false;
                    }
                    else
                    {
                        reallocationSet += ", ";
                    }
                    reallocationSet += member;
                }
            }

            // When the set came from the caller, its hierarchy is unknown, so the set is queried
            // and the hierarchy of its members is read.
            if (hierarchyIndexToReallocate == -1)
            {
                StringBuilder mdx = new StringBuilder();
                mdx.Append("SELECT {");
                mdx.Append(reallocationSet);
                mdx.Append("} DIMENSION PROPERTIES HIERARCHY_UNIQUE_NAME ON AXIS(0) FROM ");
                // A cube name already wrapped in brackets is used as is; otherwise it is wrapped,
                // so "Sales" becomes "[Sales]".
                if (command.CubeName[0] == '[' && command.CubeName[command.CubeName.Length - 1] == ']')
                {
                    mdx.Append(command.CubeName);
                }
                else
                {
                    mdx.Append('[' + command.CubeName + ']');
                }

                IMemberDataReader memberDataReader = null;
                try
                {
                    DataTable propertiesDataTable = new DataTable();
                    propertiesDataTable.Columns.Add("HIERARCHY_UNIQUE_NAME");
                    // Asks the reader to expose HIERARCHY_UNIQUE_NAME for each member of the set.
                    CalcProperties calcProperties = new CalcProperties(this.database.Name, command.CubeName, true, false, propertiesDataTable);

                    memberDataReader = database.ExecuteQuery(mdx.ToString(), calcProperties);
                    if (memberDataReader != null)
                    {
                        int i = 0;

                        // Only the first member of the set is read, and its hierarchy is taken as
                        // the hierarchy for the whole set.
                        if (memberDataReader.Read())
                        {
                            string hierarchyUniqueName = memberDataReader.DIMENSION_PROPERTY("HIERARCHY_UNIQUE_NAME");

                            foreach (string hierarchyName in dtHierarchies)
                            {
                                if (String.Compare(hierarchyName, hierarchyUniqueName, true) == 0)
                                {
                                    break;
                                }
                                i++;
                            }
                        }

                        if (i < dtHierarchies.Count)
                        {
                            hierarchyIndexToReallocate = i;
                        }
                        else
                        {
                            // A set whose hierarchy is not part of the completed destination tuple
                            // cannot be reallocated.
                            database.Root.MessageStack.Add(MessageLevel.Error, "Cannot find hierarchy unique name for reallocation.");
                            return false;
                        }
                    }
                }
                catch (Exception e)
                {
                    database.Root.MessageStack.Add(e);
                    database.Root.MessageStack.Add(MessageLevel.Error, "Reallocation error.");
                    return false;
                }
                finally
                {
                    if (memberDataReader != null)
                    {
                        memberDataReader.Close();
                    }
                }
            }

            if (useReallocationSet)
            {
                // Keeps only the listed members that are siblings of the target. For example,
                // "Intersect({[P].[a], [P].[b]}, [P].[x].Siblings)".
                reallocationSet = "Intersect({" + reallocationSet + "}, " + dtMembers[hierarchyIndexToReallocate] + ".Siblings)";
            }

            // The target member is set aside and its hierarchy removed, so dtMembers becomes the
            // slicer for all other dimensions.
            object baseHierarchyMember = dtMembers[hierarchyIndexToReallocate];
            dtMembers.RemoveAt(hierarchyIndexToReallocate);
            dtHierarchies.RemoveAt(hierarchyIndexToReallocate);

            // Every cell in the set, sliced by the remaining members, must be non-calculated
            // before anything is written.
            if (IsAnyCellCalculated(command.CubeName, reallocationSet, dtMembers))
            {
                database.Root.MessageStack.Add(MessageLevel.Error, "There are calculated members in the reallocation set.");
                return false;
            }

            string reallocationSiblingsQuery = null;
            {
                // The base member goes first in the axis, so the first value read is the target's
                // current value, followed by one value per sibling.
                StringBuilder mdx = new StringBuilder();
                mdx.Append("SELECT {");
                mdx.Append(baseHierarchyMember);
                mdx.Append(", ");
                mdx.Append(reallocationSet);
                mdx.Append("} ON AXIS(0) FROM ");
                if (command.CubeName[0] == '[' && command.CubeName[command.CubeName.Length - 1] == ']')
                {
                    mdx.Append(command.CubeName);
                }
                else
                {
                    mdx.Append('[' + command.CubeName + ']');
                }

                mdx.Append(" WHERE ");
                mdx.Append(GetTupleMdx(dtMembers));
                reallocationSiblingsQuery = mdx.ToString();
            }


            ArrayList siblingMembers = new ArrayList();
            ArrayList siblingValues = new ArrayList();
            //Execut query to get the sibling members
            IDataSet dataSet = null;
            try
            {
                dataSet = database.ExecuteDataSet(reallocationSiblingsQuery);
                if (dataSet != null)
                {
                    ICellDataReader cellDataReader = dataSet.CellDataReader;
                    if (cellDataReader != null)
                    {
                        while (cellDataReader.Read())
                        {
                            // An empty cell counts as 0.
                            if (cellDataReader.Value != null)
                            {
                                double d = Convert.ToDouble(cellDataReader.Value.ToString());
                                siblingValues.Add(d);
                            }
                            else
                            {
                                siblingValues.Add(0d);
                            }
                        }
                        cellDataReader.Close();
                    }
                    // Axis 0 tuples come back in the same order as the cells, so siblingMembers[i]
                    // names the cell behind siblingValues[i].
                    ITupleDataReader tupleDataReader = dataSet.getAxis(0).CachedTupleDataReader;
                    if (tupleDataReader != null)
                    {
                        while (tupleDataReader.Read())
                        {
                            siblingMembers.Add(tupleDataReader.GetMemberUniqueName(0));
                        }
                        tupleDataReader.Close();
                    }

                    // At least the target and one sibling are needed, and every member must have a
                    // value.
                    if (siblingValues.Count != siblingMembers.Count || siblingValues.Count < 2)
                    {
                        database.Root.MessageStack.Add(MessageLevel.Error, "Incorrect number of members and/or values for reallocation.");
                        return false;
                    }

                    // With an explicit member list, every listed member must have survived the
                    // sibling intersection. For example, 3 listed members need 4 returned cells,
                    // counting the target.
                    if (useReallocationSet && command.OriginalCommand.ReallocateMembers.Count > 1 && (siblingMembers.Count - 1) != command.OriginalCommand.ReallocateMembers.Count)
                    {
                        database.Root.MessageStack.Add(MessageLevel.Error, "Reallocation siblings check failed.");
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                database.Root.MessageStack.Add(e);
                database.Root.MessageStack.Add(MessageLevel.Error, "Reallocation error.");
                return false;
            }
            finally
            {
                if (dataSet != null)
                {
                    dataSet.Close();
                }
            }

            // The change applied to the target. For example, a target at 100 set to 130 gives a
            // delta of 30, which the siblings must absorb.
            double finalNewMemberValue = command.NewTupleValue - (double)siblingValues[0];
            if (finalNewMemberValue == 0)
            {
                // No change means no reallocation, and reallocationCommands stays null, which
                // Execute skips.
                return true;
            }

            // The target's entry is dropped, leaving only the siblings to adjust.
            siblingValues.RemoveAt(0);
            siblingMembers.RemoveAt(0);

            bool equalSpreading = command.OriginalCommand.Distribution == WritebackDistribution.EqualSpreading;

            if (equalSpreading)
            {
                reallocationCommands = new List<DatasourceSpecificWritebackCommand>();
                for (int i = 0; i < siblingValues.Count; i++)
                {
                    // Each sibling loses an equal share of the delta. For example, with a delta of
                    // 30 and siblings at 50 and 70, they become 35 and 55. The total 100+50+70=220
                    // is kept, because 130+35+55=220.
                    reallocationCommands.Add(CreateReallocateCommand(command.CubeName, dtMembers, (string)siblingMembers[i], true, ((double)siblingValues[i]) - finalNewMemberValue / siblingMembers.Count));
                }
            }
            else
            {
                double existingValueReallocationSum = 0;
                for (int i = 0; i < siblingValues.Count; i++)
                {
                    // A sibling at 0 rejects weighted reallocation outright.
                    if ((double)siblingValues[i] == 0)
                    {
                        database.Root.MessageStack.Add(MessageLevel.Error, "Cannot do weighted reallocation when source value is 0.");
                        return false;
                    }
                    else
                    {
                        existingValueReallocationSum += (double)siblingValues[i];
                    }
                }
                // Non-zero values can still sum to zero when signs are mixed, such as 5 and -5, so
                // this is checked separately.
                if (existingValueReallocationSum == 0)
                {
                    database.Root.MessageStack.Add(MessageLevel.Error, "Cannot do weighted reallocation when sum of affected cells is 0.");
                    return false;
                }

                reallocationCommands = new List<DatasourceSpecificWritebackCommand>();
                for (int i = 0; i < siblingValues.Count; i++)
                {
                    // Each sibling loses a share proportional to its value. For example, with a
                    // delta of 30 and siblings at 50 and 70 (sum 120), they become 50-12.5=37.5
                    // and 70-17.5=52.5, again keeping the total.
                    reallocationCommands.Add(CreateReallocateCommand(command.CubeName, dtMembers, (string)siblingMembers[i], false, ((double)siblingValues[i]) - finalNewMemberValue * ((double)siblingValues[i]) / existingValueReallocationSum));
                }
            }

            return true;
        }

        /// <summary>
        /// Sets NewTupleValue, and for some value types CommandValue, from the original command.
        /// Source-based distributions read the source cell; otherwise the command's own value is
        /// used. For the Add type, the value is applied to the target's current value.
        /// </summary>
        protected virtual bool DetermineFinalValue(DatasourceSpecificWritebackCommand command)
        {
            double sourceValue = command.OriginalCommand.Value;

            // These distributions take their value from the source cell, not from the command's
            // Value.
            if (command.OriginalCommand.Distribution == WritebackDistribution.SpreadBySourceValues || command.OriginalCommand.Distribution == WritebackDistribution.SpreadByPercentages)
            {
                if (!ReadSourceValue(command, out sourceValue))
                {
                    return false;
                }
            }
            else
            {
                switch (command.OriginalCommand.ValueType)
                {
                    case WritebackValueType.Nothing:
                        command.NewTupleValue = 0;
                        // The Empty distribution writes the provider's null representation;
                        // otherwise the boxed int 0 is written.
                        command.CommandValue = command.OriginalCommand.Distribution == WritebackDistribution.Empty ? GetNullValueRepresentation() : 0;
                        return true;
                    case WritebackValueType.Formula:
                        command.NewTupleValue = 0;
                        command.CommandValue = command.OriginalCommand.StringValue;
                        return true;
                }
            }

            // Add reads the current target and changes it. For example, a target of 200 and a
            // source of 10 gives 210, or 220 when the value type is Percentage.
            if (command.OriginalCommand.Type == WritebackType.Add)
            {
                double targetValue;
                if (!ReadTargetValue(command, out targetValue))
                {
                    return false;
                }
                command.NewTupleValue = AlterValue(targetValue, sourceValue, command.OriginalCommand.ValueType == WritebackValueType.Percentage);
            }
            else
            {
                command.NewTupleValue = sourceValue;
            }
            return true;
        }
        /// <summary>
        /// Fails with a message when GetFullSourceTuple returns null, which happens when the source
        /// tuple holds members on hierarchies absent from the destination.
        /// </summary>
        protected virtual bool ReadSourceValue(DatasourceSpecificWritebackCommand command, out double sourceValue)
        {
            IList<string> fSourceTuple = GetFullSourceTuple(command);
            if (fSourceTuple != null)
            {
                // Falls back to the destination cube when no source cube is given.
                return ReadValue(command.OriginalCommand.SourceCube != null ? command.OriginalCommand.SourceCube : command.CubeName, fSourceTuple, out sourceValue);
            }
            else
            {
                database.Root.MessageStack.Add(MessageLevel.Error, "Source tuple is empty. Cannot read source value.");
                sourceValue = 0;
                return false;
            }

        }

        protected bool ReadTargetValue(DatasourceSpecificWritebackCommand command, out double targetValue)
        {
            return ReadValue(command.CubeName, command.DestinationTuple, out targetValue);
        }


        /// <summary>
        /// Reads one cell by putting the whole tuple in the WHERE clause with no axes, such as
        /// "SELECT FROM [Sales] WHERE ([A].[x], [B].[y])". An empty cell yields a null value with a
        /// true result. Errors are posted as messages and yield false.
        /// </summary>
        protected bool ReadValue(string cubeName, IList<string> tuple, out double? value)
        {
            StringBuilder mdx = new StringBuilder();
            mdx.Append("SELECT FROM ");
            if (cubeName[0] == '[' && cubeName[cubeName.Length - 1] == ']')
            {
                mdx.Append(cubeName);
            }
            else
            {
                mdx.Append('[' + cubeName + ']');
            }
            mdx.Append(" WHERE ");
            mdx.Append(GetTupleMdx(tuple));

            IDataSet dataSet = null;
            try
            {
                dataSet = database.ExecuteDataSet(mdx.ToString());
                // A slicer-only query returns a single cell, so one Read reaches it.
                dataSet.CachedCellDataReader.Read();
                if (dataSet.CachedCellDataReader.Value == null)
                {
                    value = null;
                }
                else
                {
                    value = dataSet.CachedCellDataReader.DoubleValue;
                }
                return true;
            }
            catch (Exception e)
            {
                database.Root.MessageStack.Add(e);
                database.Root.MessageStack.Add(MessageLevel.Error, "Cannot read value from the database.");
                value = null;
                return false;
            }
            finally
            {
                if (dataSet != null)
                {
                    dataSet.Close();
                    dataSet = null;
                }
            }
        }

        /// <summary>
        /// Same as the nullable overload, but an empty cell becomes 0. The caller cannot tell an
        /// empty cell from a stored 0, and the success flag is passed through unchanged.
        /// </summary>
        protected bool ReadValue(string cubeName, IList<string> tuple, out double value)
        {
            double? readValue;
            bool result = ReadValue(cubeName, tuple, out readValue);
            value = (readValue == null) ? 0 : (double)readValue;
            return result;
        }

        /// <summary>
        /// Adds alterBy directly, or as a percentage of originalValue. For example, 200 with 10
        /// percent gives 220, and with -10 percent gives 180. A percentage of 0 leaves the value
        /// unchanged.
        /// </summary>
        private double AlterValue(double originalValue, double alterBy, bool percent)
        {
            double result = originalValue;
            if (!percent)
            {
                result += alterBy;
            }
            else
            {
                if (alterBy > 0)
                {
                    result += originalValue * alterBy / 100;
                }
                else if (alterBy < 0)
                {
                    result -= originalValue * Math.Abs(alterBy) / 100;
                }
            }
            return result;
        }

        /// <summary>
        /// For each tuple position, lists the leaf members under that member and stores them in
        /// leaves[i]. numberOfLeaves becomes the product of the per-position counts, which is the
        /// number of leaf cells under the tuple.
        /// </summary>
        protected bool GetLeaves(string cubeName, IList<string> destinationCell, out int numberOfLeaves, out List<List<string>> leaves)
        {
            numberOfLeaves = 1;
            leaves = new List<List<string>>();

            for (int i = 0; i < destinationCell.Count; i++)
            {
                leaves.Add(new List<string>());

                MDXBuilder mdxBuilder = new MDXBuilder(database.Descriptor);
                mdxBuilder.Cube = cubeName;
                // One query per tuple position, each built by MDXBuilder for that single member.
                mdxBuilder.Leaves(destinationCell[i]);

                IDataSet dataSet = null;
                ITupleDataReader tupleDataReader = null;
                try
                {
                    int total = 0;
                    dataSet = database.ExecuteDataSet(mdxBuilder.GetMDX());
                    if (dataSet.ColumnAxis != null)
                    {
                        tupleDataReader = dataSet.ColumnAxis.Tuples;
                        if (tupleDataReader != null)
                        {
                            while (tupleDataReader.Read())
                            {
                                leaves[i].Add(tupleDataReader.GetMemberUniqueName(0));
                                total++;
                            }
                        }
                    }
                    // A position with no leaves returned counts as 1, so it does not zero the
                    // product. For example, counts of 3 and 0 give 3, not 0.
                    numberOfLeaves *= Math.Max(1, total);
                }
                catch (Exception exc)
                {
                    database.Root.MessageStack.Add(exc);
                    database.Root.MessageStack.Add(MessageLevel.Error, "Cannot get leaves.");
                    // Returns at the first failing position, with leaves only partly filled.
                    return false;
                }
                finally
                {
                    if (tupleDataReader != null)
                    {
                        tupleDataReader.Close();
                        tupleDataReader = null;
                    }
                    if (dataSet != null)
                    {
                        dataSet.Close();
                        dataSet = null;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Joins members into an MDX tuple. For example, ["[A].[x]", "[B].[y]"] becomes "([A].[x],
        /// [B].[y])", and an empty list gives "()".
        /// </summary>
        protected string GetTupleMdx(IList<string> tuple)
        {
            StringBuilder mdx = new StringBuilder("(");

            bool firstMemb = true;
            foreach (string memb in tuple)
            {
                if (firstMemb)
                {
                    firstMemb = false;
                }
                else
                {
                    mdx.Append(", ");
                }
                mdx.Append(memb);
            }

            mdx.Append(")");

            return mdx.ToString();
        }

        /// <summary>
        /// Same output as the IList overload, for the ArrayList values produced by
        /// GetMembersAndHierarchies.
        /// </summary>
        protected string GetTupleMdx(ArrayList tuple)
        {
            StringBuilder mdx = new StringBuilder("(");

            bool firstMemb = true;
            foreach (string memb in tuple)
            {
                if (firstMemb)
                {
                    firstMemb = false;
                }
                else
                {
                    mdx.Append(", ");
                }
                mdx.Append(memb);
            }

            mdx.Append(")");

            return mdx.ToString();
        }

        /// <summary>
        /// With ignoreCase, cubes are scanned and compared by UniqueName without regard to case,
        /// and null is returned when none matches. Without it, the collection indexer does the
        /// lookup.
        /// </summary>
        private ICube GetCube(string cubeName, bool ignoreCase = false)
        {
            if (!ignoreCase)
            {
                return database.Cubes[cubeName];
            }
            else
            {
                IEnumerator enumerator = database.Cubes.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ICube cube = (ICube)enumerator.Current;
                    if (String.Compare(cube.UniqueName, cubeName, true) == 0) return cube;
                }
                return null;
            }
        }

        /// <summary>
        /// Searches measure dimensions before ordinary dimensions and returns the first hierarchy
        /// found under that name, or null.
        /// </summary>
        private IHierarchyBase GetHierarchy(ICube cube, string hierarchyName)
        {
            foreach (IDimension dimension in cube.MeasureDimensions)
            {
                IHierarchyBase hierarchy = dimension.Hierarchies[hierarchyName];
                if (hierarchy != null) return hierarchy;
            }

            foreach (IDimension dimension in cube.Dimensions)
            {
                IHierarchyBase hierarchy = dimension.Hierarchies[hierarchyName];
                if (hierarchy != null) return hierarchy;
            }
            return null;
        }

        /// <summary>
        /// Uses Equals, so string entries match exactly and case-sensitively. Returns -1 when
        /// nothing matches.
        /// </summary>
        protected int FindInArrayList(ArrayList array, Object what)
        {
            for (int i = 0; i < array.Count; i++)
            {
                if (array[i].Equals(what)) return i;
            }
            return -1;
        }

        /// <summary>
        /// Maps each tuple member to its hierarchy with one server query, then rebuilds the tuple
        /// in cube dimension order, with measure dimensions first. Each dimension contributes at
        /// most one member and hierarchy pair; missing dimensions get defaults only when
        /// addDefaultMembersIfMissing is set. Query errors propagate to the caller.
        /// </summary>
        protected bool GetMembersAndHierarchies(string cubeName, IList<string> tuple, out ArrayList members, out ArrayList hierarchies, bool addDefaultMembersIfMissing)
        {
            ICube cube = GetCube(cubeName, true);

            IDimension measureDimension;
            IDimension defaultDimension;
            // Only the first measure dimension and the first ordinary dimension are taken. They
            // host the calculated member and pin the columns axis.
            IEnumerator enumerator = cube.MeasureDimensions.GetEnumerator();
            enumerator.MoveNext();
            measureDimension = (IDimension)enumerator.Current;
            enumerator = cube.Dimensions.GetEnumerator();
            enumerator.MoveNext();
            defaultDimension = (IDimension)enumerator.Current;

            ArrayList returnedHierarchies = null;

            StringBuilder mdx = new StringBuilder(4096);
            // Builds a calculated member whose value is the comma-joined hierarchy names of the
            // tuple's members. For [Store].[North] and [Product].[Bikes], the expression is
            // '[Store].[North].Hierarchy.UniqueName+","+[Product].[Bikes].Hierarchy.UniqueName'.
            mdx.Append("WITH MEMBER ");
            mdx.Append(measureDimension.UniqueName);
            mdx.Append(".[Hierarchies] as '");
            int tc = tuple.Count;
            int ti = 0;
            foreach (string memb in tuple)
            {
                // Quotes are doubled because the expression sits inside a single-quoted MDX
                // string.
                mdx.Append(memb.Replace("'", "''"));
                mdx.Append(".Hierarchy.UniqueName");
                if (ti < tc - 1)
                {
                    mdx.Append("+\",\"+");
                }
                ++ti;
            }
            mdx.Append("' SELECT {");
            mdx.Append(measureDimension.UniqueName);
            mdx.Append(".[Hierarchies]} ON ROWS, {");
            // The default member on columns and the single calculated member on rows give exactly
            // one cell to read.
            mdx.Append(defaultDimension.DefaultMemberUniqueName);
            mdx.Append("} ON COLUMNS FROM ");
            if (cube.UniqueName[0] != '[')
            {
                mdx.Append("[");
            }
            mdx.Append(cube.UniqueName);
            if (cube.UniqueName[0] != '[')
            {
                mdx.Append("]");
            }
            mdx.Append(" CELL PROPERTIES Value");
            IDataSet ds = null;
            try
            {
                ds = database.ExecuteDataSet(mdx.ToString());
                ds.CachedCellDataReader.Read();
                string hs = (string)ds.CachedCellDataReader.Value;
                // The split list keeps the tuple's order, so returnedHierarchies[k] is the
                // hierarchy of the tuple's member k.
                returnedHierarchies = new ArrayList(hs.Split(','));
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (ds != null)
                {
                    ds.Close();
                    ds = null;
                }
            }

            ArrayList tupleMembers = new ArrayList();
            foreach (string memb in tuple)
            {
                tupleMembers.Add(memb);
            }
            members = new ArrayList();
            hierarchies = new ArrayList();

            // Walks every dimension of the cube in order. The first of a dimension's hierarchies
            // found in the returned list supplies that dimension's entry.
            IList dims = new ArrayList();
            dims.Add(cube.MeasureDimensions);
            dims.Add(cube.Dimensions);
            foreach (IDimensions dimensions in dims)
            {
                foreach (IDimension dimension in dimensions)
                {
                    bool taken = false;
                    foreach (Hierarchy hierarchy in dimension.Hierarchies)
                    {
                        // ArrayList.IndexOf compares by Equals, so the server's hierarchy name
                        // must match the cube object's UniqueName exactly.
                        int idx = returnedHierarchies.IndexOf(hierarchy.UniqueName);
                        if (idx != -1)
                        {
                            members.Add(tupleMembers[idx]);
                            hierarchies.Add(hierarchy.UniqueName);
                            taken = true;
                            break;
                        }
                    }
                    if (!taken)
                    {
                        if (addDefaultMembersIfMissing)
                        {
                            // Without this flag, dimensions absent from the tuple are skipped, so
                            // the result can be shorter than the number of dimensions.
                            members.Add(dimension.DefaultMemberUniqueName);
                            hierarchies.Add(dimension.DefaultHierarchyUniqueName);
                        }
                    }
                }
            }

            // Returns true on every path that reaches here; failures surface as exceptions
            // instead.
            return true;
        }

        /// <summary>
        /// Copies the entries into a typed list; a non-string entry would fail the cast in the
        /// loop.
        /// </summary>
        protected List<string> ToList(ArrayList arrayList)
        {
            List<string> returnList = new List<string>(arrayList.Count);

            foreach (string obj in arrayList)
            {
                returnList.Add(obj);
            }

            return returnList;
        }

        /// <summary>
        /// Returns only the completed source tuple; the out-of-band destination and hierarchy lists
        /// are discarded.
        /// </summary>
        protected List<string> GetFullSourceTuple(DatasourceSpecificWritebackCommand command)
        {
            List<string> hierarchyNames = null;
            List<string> destinationTuple = null;
            return GetFullSourceAndDestinationTuple(command, ref destinationTuple, ref hierarchyNames);
        }

        /// <summary>
        /// Builds a full source tuple aligned with the completed destination. Each destination
        /// position takes the source member on the same hierarchy if there is one, and keeps the
        /// destination member otherwise. It also returns the completed destination and hierarchy
        /// names through the ref parameters.
        /// </summary>
        protected List<string> GetFullSourceAndDestinationTuple(DatasourceSpecificWritebackCommand command, ref List<string> destinationTuple, ref List<string> hierarchyNames)
        {
            ArrayList sourceTuple;
            ArrayList sourceHier;

            // For a different source cube, the source is completed with that cube's defaults.
            // destinationTuple is left as it was passed in, so callers see no destination in this
            // case.
            if (command.OriginalCommand.SourceCube != null && command.OriginalCommand.SourceCube != command.CubeName)
            {
                GetMembersAndHierarchies(command.OriginalCommand.SourceCube, command.OriginalCommand.SourceTuple, out sourceTuple, out sourceHier, true);
                hierarchyNames = ToList(sourceHier);

                return ToList(sourceTuple);
            }

            ArrayList destinationHierars;
            GetMembersAndHierarchies(command.CubeName, command.DestinationTuple, out sourceTuple, out destinationHierars, true);

            ArrayList tMembers, tHierarchies;
            IList<string> members = new List<string>();
            foreach (string mname in command.OriginalCommand.SourceTuple)
            {
                // Source members may use the "dimension:member" short form, which ParseMember
                // turns into bracketed MDX names.
                members.Add(ParseMember(mname));
            }
            // Defaults are not added here, so tHierarchies lists only hierarchies the source
            // actually names.
            GetMembersAndHierarchies(command.CubeName, members, out tMembers, out tHierarchies, false);

            ArrayList fullSourceTuple = new ArrayList();
            // For example, with destination ([Measures].[Sales], [Store].[North]) and source
            // ([Store].[South]), the result is ([Measures].[Sales], [Store].[South]).
            for (int i = 0; i < destinationHierars.Count; i++)
            {
                int idx = FindInArrayList(tHierarchies, destinationHierars[i]);
                if (idx >= 0)
                {
                    fullSourceTuple.Add(tMembers[idx] as string);
                    // Matched entries are removed, so anything left afterwards names a hierarchy
                    // the destination lacks.
                    tHierarchies.RemoveAt(idx);
                    tMembers.RemoveAt(idx);
                }
                else
                {
                    fullSourceTuple.Add(sourceTuple[i] as string);
                }
            }
            if (tMembers.Count != 0)
            {
                // Leftover source members cannot be placed, and null signals that to
                // ReadSourceValue and IsStructureSimilar.
                return null;
            }
            else
            {
                hierarchyNames = ToList(destinationHierars);
                destinationTuple = ToList(sourceTuple);
                return ToList(fullSourceTuple);
            }
        }

        /// <summary>
        /// Turns "dimension:member" into MDX names, adding brackets where the first character is
        /// not already a bracket. For example, "Product:Bikes" gives "[Product].[Bikes]", "Bikes"
        /// gives "[Bikes]", and "[Product].[Bikes]" is returned as is.
        /// </summary>
        protected string ParseMember(string member)
        {
            string dimension = "";
            int emIdx = member.IndexOf(':');
            if (emIdx != -1)
            {
                dimension = member.Substring(0, emIdx);
                member = member.Substring(emIdx + 1);
            }

            if (member.Length > 0 && member[0] != '[')
            {
                member = '[' + member + ']';
            }

            if (dimension.Length > 0 && dimension[0] != '[')
            {
                dimension = '[' + dimension + ']';
            }

            if (dimension != "")
            {
                return dimension + '.' + member;
            }
            else
            {
                return member;
            }
        }

        /// <summary>
        /// Copies the tuple into an ArrayList and defers to the overload below.
        /// </summary>
        protected bool IsAnyCellCalculated(string cubeName, string axisDefinition, IList<string> slicers)
        {
            ArrayList sl = new ArrayList(slicers.Count);
            foreach (string m in slicers)
            {
                sl.Add(m);
            }

            return IsAnyCellCalculated(cubeName, axisDefinition, sl);
        }

        /// <summary>
        /// Returns true when any cell of the query has a non-empty CELL_EVALUATION_LIST.
        /// axisDefinition, when given, is placed on axis 0, and slicers form the WHERE tuple. Query
        /// errors are rethrown to the caller.
        /// </summary>
        protected bool IsAnyCellCalculated(string cubeName, string axisDefinition, ArrayList slicers)
        {
            // Only Mosel and Analysis Services 2000 are queried; every other provider is reported
            // as having no calculated cells.
            if (database.Descriptor.Provider != ProviderType.Mosel
                && (database.Descriptor.Provider != ProviderType.AnalysisServices || !database.Descriptor.IsAS2000))
            {
                return false;
            }
            StringBuilder mdx = new StringBuilder(4096);
            mdx.Append("SELECT ");
            if (axisDefinition != null)
            {
                mdx.Append(axisDefinition);
                mdx.Append(" ON AXIS(0) ");
            }
            mdx.Append("FROM ");
            if (cubeName[0] == '[' && cubeName[cubeName.Length - 1] == ']')
            {
                mdx.Append(cubeName);
            }
            else
            {
                mdx.Append('[' + cubeName + ']');
            }
            mdx.Append(" WHERE ");
            mdx.Append(GetTupleMdx(slicers));
            mdx.Append(" CELL PROPERTIES CELL_EVALUATION_LIST");

            bool calculatedExist = false;
            IDataSet dataSet = null;
            try
            {
                System.Exception executeException = null;
                try
                {
                    dataSet = database.ExecuteDataSet(mdx.ToString());
                }
                catch (System.Exception exception)
                {
                    executeException = exception;
                }
                // A null data set is turned into an exception, wrapping the execution error if one
                // was caught.
                if (dataSet == null)
                {
                    string messageTxt = "Getting cell property CELL_EVALUATION_LIST fails!";
                    if (executeException == null)
                    {
                        throw new System.Exception(messageTxt);
                    }
                    else
                    {
                        throw new System.Exception(messageTxt, executeException);
                    }
                }
                // Without an axis, the query returns just the single slicer cell, hence one
                // coordinate.
                int coordinates = (dataSet.getAxis(0) != null) ? dataSet.getAxis(0).Coordinates : 1;
                for (int i = 0; i < coordinates; i++)
                {
                    dataSet.CachedCellDataReader.Read();
                    // A non-empty evaluation list marks a calculated cell, and the scan stops at
                    // the first one.
                    if (dataSet.CachedCellDataReader.CellEvaluationList != "")
                    {
                        calculatedExist = true;
                        break;
                    }
                }
            }
            catch (System.Exception)
            {
                throw;
            }
            finally
            {
                if (dataSet != null)
                {
                    dataSet.Close();
                    dataSet = null;
                }
            }

            return calculatedExist;
        }

        /// <summary>
        /// Queries the tuple as a slicer and reports a leaf unless some member of the slicer tuple
        /// has children. Query errors propagate to the caller.
        /// </summary>
        protected bool IsLeafCell(string cubeName, IList<string> tuple)
        {
            StringBuilder mdx = new StringBuilder(4096);
            mdx.Append("SELECT FROM ");
            if (cubeName[0] == '[' && cubeName[cubeName.Length - 1] == ']')
            {
                mdx.Append(cubeName);
            }
            else
            {
                mdx.Append('[' + cubeName + ']');
            }
            mdx.Append(" WHERE ");
            mdx.Append(GetTupleMdx(tuple));

            // Starts as true, so an empty or missing slicer axis counts as a leaf.
            bool isLeafCell = true;
            IDataSet dataSet = null;
            ITupleDataReader tupleDataReader = null;
            try
            {
                dataSet = database.ExecuteDataSet(mdx.ToString());
                if (dataSet.SlicerAxis != null)
                {
                    tupleDataReader = dataSet.SlicerAxis.Tuples;
                    if (tupleDataReader != null)
                    {
                        int dimCount = dataSet.SlicerAxis.DimensionCount;
                        while (tupleDataReader.Read())
                        {
                            for (int i = 0; i < dimCount; i++)
                            {
                                int childCount = tupleDataReader.GetChildrenCount(i);
                                if (childCount > 0)
                                {
                                    isLeafCell = false;
                                    // Leaves only the inner loop; the outer loop may keep reading,
                                    // but isLeafCell stays false.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (tupleDataReader != null)
                {
                    tupleDataReader.Close();
                    tupleDataReader = null;
                }
                if (dataSet != null)
                {
                    dataSet.Close();
                    dataSet = null;
                }
            }
            return isLeafCell;
        }

        /// <summary>
        /// Reports whether source and destination differ only on hierarchies whose subtrees have
        /// the same shape. It is false for a different source cube or a source tuple that cannot be
        /// aligned.
        /// </summary>
        protected bool IsStructureSimilar(DatasourceSpecificWritebackCommand command)
        {
            if (!String.IsNullOrEmpty(command.OriginalCommand.SourceCube) && command.OriginalCommand.SourceCube != command.CubeName)
            {
                return false;
            }

            List<string> destinationTuple = null;
            List<string> hierNames = null;
            List<string> sourceTuple = GetFullSourceAndDestinationTuple(command, ref destinationTuple, ref hierNames);

            ICube cube = GetCube(command.CubeName, true);
            if (sourceTuple != null && destinationTuple != null && hierNames != null)
            {
                for (int i = 0; i < hierNames.Count; i++)
                {
                    // Positions where source and destination name the same member need no
                    // comparison.
                    if (sourceTuple[i] != destinationTuple[i])
                    {
                        IHierarchyBase hierarchy = GetHierarchy(cube, hierNames[i]);
                        if (hierarchy != null)
                        {
                            // Walks both descendant lists in step. Each pair must have the same
                            // child count, and neither list may run out before the other.
                            using (IMemberDataReader childrenSource = hierarchy.GetDescendantsOfExpandedMember(sourceTuple[i]),
                                                     childrenTarget = hierarchy.GetDescendantsOfExpandedMember(destinationTuple[i]))
                            {
                                while (childrenSource.Read())
                                {
                                    if (childrenTarget.Read())
                                    {
                                        if (childrenSource.CHILDREN_CARDINALITY != childrenTarget.CHILDREN_CARDINALITY)
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                // An extra descendant left in the target means the shapes differ.
                                if (childrenTarget.Read())
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
            // Reached when the tuples could not be built, for example when the source names
            // hierarchies absent from the destination.
            return false;

        }
    }
}

/*
 * Turns generic writeback commands into XMLA write-cell commands. IsSupported filters
 * distributions by provider, GetDatasourceSpecificCommand wraps each destination in the nested
 * command type, PrepareFinalCommand maps each WritebackDistribution onto a WritecellsDistribution,
 * and DetermineFinalValue sets the delete flag and handles string values. These overrides share
 * state only through the nested command: they set Distribution, NothingToDo, DeleteFlag,
 * SourceTuple and CommandValue, and Execute reads them to fill an XMLABuilder and send the result
 * through database.WriteCell. IsStringValue probes ODBO providers with an MDX query and caches the
 * answer on the command.
 */
using System.Collections.Generic;
using QuateTo.Tools;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.Writeback;

namespace EltaNor.DatabaseObjectModel.Olap
{

    class DorverenXmlaSpreading : DorverenSpreading
    {
        public DorverenXmlaSpreading(OlapDatabase _database)
            : base(_database)
        {
        }

        /// <summary>
        /// For XMLA providers, Custom is accepted and DistributePercentagesMatchingStructure is
        /// refused before the base is asked. MatchingSourceStructure is accepted only for ODBO,
        /// whatever the provider, and all other cases defer to the base.
        /// </summary>
        protected override bool IsSupported(WritebackCommand command)
        {
            if (this.database.Descriptor.Provider == ProviderType.Torvodex_XMLA)
            {
                if (command.Distribution == WritebackDistribution.Custom)
                {
                    // Supported
                    return true;
                }
                else if (command.Distribution == WritebackDistribution.DistributePercentagesMatchingStructure)
                {
                    // Special handling is needed
                    return false;
                }
            }

            if (command.Distribution == WritebackDistribution.MatchingSourceStructure)
            {
                return this.database.Descriptor.Provider == ProviderType.Torvodex_ODBO;
            }

            return base.IsSupported (command);            
        }

        protected override DatasourceSpecificWritebackCommand GetDatasourceSpecificCommand(string cubeName, IList<string> destinationTuple, WritebackCommand originalCommand)
        {
            return new DorverenXmlaWritebackCommand(cubeName, destinationTuple, originalCommand);
        }

        protected override bool PrepareFinalCommand(DatasourceSpecificWritebackCommand command)
        {
            // Returns false when the base preparation fails or, through the default case, when a
            // distribution has no mapping.
            if (!base.PrepareFinalCommand(command))
            {
                return false;
            }

            // The cast relies on the command having been created by GetDatasourceSpecificCommand.
            DorverenXmlaWritebackCommand xmlaCommand = (DorverenXmlaWritebackCommand)command;

            switch (command.OriginalCommand.Distribution)
            {
                case WritebackDistribution.Delete:
                    xmlaCommand.Distribution = WritecellsDistribution.Assign;
                    return true;

                case WritebackDistribution.SingleValueKeepCellValues:
                    // Leaf targets, text values and ODBO string cells are assigned directly. Other
                    // targets spread relative to the current value: a read of 0.0 selects
                    // RelativeMixedHierarchies, while a nonzero value or a failed read selects
                    // RelativeInPlace.
                    if (xmlaCommand.TargetIsLeafCell || command.OriginalCommand.ValueType == WritebackValueType.Text || this.IsStringValue(command))
                    {
                        xmlaCommand.Distribution = WritecellsDistribution.Assign;
                    }
                    else
                    {
                        double currentValue;

                        // Just pretend to be cautious in case current value is zero. (Delete = false in FillWritebackComamnd)
                        if (this.ReadValue(xmlaCommand.CubeName, xmlaCommand.DestinationTuple, out currentValue) && currentValue == 0.0d)
                        {
                            xmlaCommand.Distribution = WritecellsDistribution.RelativeMixedHierarchies;
                        }
                        else
                        {
                            xmlaCommand.Distribution = WritecellsDistribution.RelativeInPlace;
                        }
                    }

                    return true;

                case WritebackDistribution.DeleteDataUnderTargetCell:
                    // String cells are assigned an empty string. Otherwise the current value
                    // decides: none stored sets NothingToDo, so Execute reports success without
                    // writing; a leaf gets Assign; 0 gets RelativeMixedHierarchies; any other
                    // value gets RelativeInPlace. If ReadValue fails, Distribution is left as it
                    // was.
                    if (this.IsStringValue(command))
                        {
                        xmlaCommand.Distribution = WritecellsDistribution.Assign;
                        xmlaCommand.CommandValue = "";
                    }
                    
                    else
                    {
                        double? currentValue;

                        if (this.ReadValue(xmlaCommand.CubeName, xmlaCommand.DestinationTuple, out currentValue))
                        {
                            if (!currentValue.HasValue)
                            {
                                // Already deleted 
                                xmlaCommand.NothingToDo = true;
                            }
                            else
                            {
                                if (xmlaCommand.TargetIsLeafCell)
                                {
                                    xmlaCommand.Distribution = WritecellsDistribution.Assign;
                                }
                                else
                                {
                                    // Just pretend to be cautious in case current value is zero. (Delete = false in FillWritebackComamnd)
                                    if (currentValue == 0.0d)
                                    {
                                        xmlaCommand.Distribution = WritecellsDistribution.RelativeMixedHierarchies;
                                    }
                                    else
                                    {
                                        xmlaCommand.Distribution = WritecellsDistribution.RelativeInPlace;
                                    }
                                }
                            }
                        }
                    }
                    return true;

                case WritebackDistribution.DistributePercentagesCurrentlyStoredValues:
                    xmlaCommand.Distribution = WritecellsDistribution.RelativeInPlace;
                    return true;

                case WritebackDistribution.DistributePercentagesNotAllowedNull:
                    xmlaCommand.Distribution = WritecellsDistribution.RelativeMixedHierarchies;
                    return true;

                case WritebackDistribution.DistributePercentagesMatchingStructure:
                    xmlaCommand.Distribution = WritecellsDistribution.RelativeNoSpread;
                    return true;

                case WritebackDistribution.Custom:
                    xmlaCommand.Distribution = WritecellsDistribution.Assign;
                    return true;

                case WritebackDistribution.EvenlyUnderSourceTuple:
                case WritebackDistribution.EvenlyUnderSourceTupleNotAllowedNull:
                    // XMLA providers always spread to all leaves; other providers use the
                    // nonrecursive variant only when IsStructureSimilar holds.
                    if (this.database.Descriptor.Provider == ProviderType.Torvodex_XMLA)
                    {
                        xmlaCommand.Distribution = WritecellsDistribution.PercentAllLeaf;
                    }
                    else
                    {
                        xmlaCommand.Distribution = this.IsStructureSimilar(command) ? WritecellsDistribution.PercentAllLeafNonrecursive : WritecellsDistribution.PercentAllLeaf;
                    }

                    // This seams to be relevant
                    xmlaCommand.SourceTuple = command.OriginalCommand.SourceTuple;
                    return true;

                case WritebackDistribution.MatchingSourceStructure:
                    xmlaCommand.Distribution = WritecellsDistribution.PercentAllLeaf;

                    // This seams to be relevant
                    xmlaCommand.SourceTuple = command.OriginalCommand.SourceTuple;
                    return true;

                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// The text null is returned rather than a null reference.
        /// </summary>
        protected override object GetNullValueRepresentation()
        {
            return "null";
        }

        protected override bool DetermineFinalValue(DatasourceSpecificWritebackCommand command)
        {
            // DeleteFlag is set for every command, true only for Delete, and Execute passes it to
            // the builder as ValueDelete.
            WritebackDistribution distribution = command.OriginalCommand.Distribution;

            if (distribution == WritebackDistribution.Delete)
            {
                // 715198 - To workaround that previous value is not deleted if a 0 is sent we set the delete flag to true.
                // This means that the new value will be 0 - buta the value is removed from the cube.
                ((DorverenXmlaWritebackCommand)command).DeleteFlag = true;
            }
            else
            {
                ((DorverenXmlaWritebackCommand)command).DeleteFlag = false;
            }

            // For a single value of type S on an ODBO string cell, the tuple value becomes 0 and
            // the original value's text becomes CommandValue, bypassing the base calculation.
            if(command.OriginalCommand.Distribution == WritebackDistribution.SingleValueKeepCellValues &&
                command.OriginalCommand.ValueType == WritebackValueType.S && this.IsStringValue(command))
            {                
                // The string value is sent separatly within the xmla because the command we are dealing with
                // here is overridden and not the same as in the Stringwriteback tool.
                command.NewTupleValue = 0;
                command.CommandValue = command.OriginalCommand.Value.ToString();

                return true;
            }

            return base.DetermineFinalValue(command);
        }    
    
        /// <summary>
        /// NothingToDo commands succeed without touching the database. Only ODBO providers get
        /// extra builder options: a delete on a non-leaf, non-string target forces splashing
        /// options; RelativeNoSpread never deletes on zero; any other distribution follows the
        /// database's OlapServerDoNotDeleteOnZero setting. When the builder cannot fill the
        /// command, an error is pushed on the message stack and false is returned.
        /// </summary>
        protected override bool Execute (DatasourceSpecificWritebackCommand command)
        {
            DorverenXmlaWritebackCommand xmlaCommand = (DorverenXmlaWritebackCommand)command;

            if (xmlaCommand.NothingToDo)
            {
                // The command has no side effect
                return true;
            }
            else
            {
                XMLABuilder builder = new XMLABuilder ();

                builder.Cube = xmlaCommand.CubeName;
                builder.ValueDelete = xmlaCommand.DeleteFlag;

                if (database.Descriptor.Provider == ProviderType.Torvodex_ODBO)
                {
                    if (xmlaCommand.DeleteFlag)
                    {
                        // Workaround to ensure delete is done even if there is a structure in plase
                        if (!command.TargetIsLeafCell && !IsStringValue(command))
                        {
                            builder.ForceSplashingOptions = true;
                        }
                    }
                    else if (xmlaCommand.Distribution == WritecellsDistribution.RelativeNoSpread)
                    {
                        builder.DoNotDeleteOnZero = true;
                    }
                    else
                    {
                        builder.DoNotDeleteOnZero = database.OlapServerDoNotDeleteOnZero;
                    }
                }

                if(builder.FillWritebackCommand(xmlaCommand.Distribution, xmlaCommand.DestinationTuple, xmlaCommand.SourceTuple, xmlaCommand.CommandValue))
                {
                    //// Execute writeback command
                    string command2 = builder.XMLACommand;
                    return database.WriteCell(command2);
                }
                else
                {
                    database.Root.MessageStack.Add(MessageLevel.Error, "Error while creating writeback command.");
                    return false;
                }                
            }
        }

        /// <summary>
        /// Only ODBO cells can be string cells, and the answer is cached in TargetIsStringValue.
        /// Each destination member goes on its own axis with its ELEMENT_TYPE property. For
        /// example, tuple [A].[x], [B].[y] and cube Sales give SELECT {[A].[x]} DIMENSION
        /// PROPERTIES ELEMENT_TYPE ON AXIS(0), {[B].[y]} DIMENSION PROPERTIES ELEMENT_TYPE ON
        /// AXIS(1) FROM [Sales].
        /// </summary>
        private bool IsStringValue (DatasourceSpecificWritebackCommand command)
        {
            if (database.Descriptor.Provider != ProviderType.Torvodex_ODBO)
            {
                return false;
            }

            if (command.TargetIsStringValue != null)
            {
                return command.TargetIsStringValue.Value;
            }

            System.Text.StringBuilder mdx = new System.Text.StringBuilder ();

            mdx.Append ("SELECT ");

            int dim = 0;
            
            foreach (string member in command.DestinationTuple)
            {
                if (dim > 0)
                {
                    mdx.Append (", ");
                }

                mdx.Append ("{");
                mdx.Append (member);
                mdx.Append ("} DIMENSION PROPERTIES ELEMENT_TYPE ON AXIS(");
                mdx.Append (dim);
                mdx.Append (")");
                
                dim ++;
            }

            mdx.Append (" FROM ");

            // Brackets are added only when the cube name is not already enclosed in them.
            if (command.CubeName[0] == '[' && command.CubeName[command.CubeName.Length - 1] == ']')
            {
                mdx.Append (command.CubeName);
            }
            else
            {
                mdx.Append ("[" + command.CubeName + "]");
            }

            IDataSet data = null;

            try
            {
                data = database.ExecuteDataSet(mdx.ToString());

                bool isStringValue = false;

                foreach (Axis axis in data.Axes)
                {
                    ITupleDataReader reader = axis.Tuples;
                    
                    try
                    {
                        if (reader.Read())
                        {
                            // The result is true if the first tuple of any axis reports property
                            // value S.
                            isStringValue |= (reader.GetPropertyValue(0, 0).ToString() == "S");
                        }
                    }
                    finally
                    {
                        reader.Dispose();
                    }
                }

                command.TargetIsStringValue = isStringValue;

                return isStringValue;
            }
            catch (System.Exception ex)
            {
                // On failure the result is not cached, so a later call queries again.
                database.Root.MessageStack.Add(ex);
                database.Root.MessageStack.Add(MessageLevel.Error, "Cannot read value from the database.");

                return false;
            }
            finally
            {
                // The data set is closed whether the query succeeded or threw.
                if (data != null)
                {
                    data.Close();
                    data = null;
                }
            }
        }

        /// <summary>
        /// Carries the XMLA-specific state that the preparation steps set and Execute reads; both
        /// flags start false.
        /// </summary>
        class DorverenXmlaWritebackCommand : DorverenWritebackCommand
        {
            private WritecellsDistribution distribution;
            private bool deleteFlag;
            private bool nothingToDo;

            public DorverenXmlaWritebackCommand(string cubeName, IList<string> destinationTuple, WritebackCommand originalCommand) : 
                base(cubeName, destinationTuple, originalCommand)
            {
                deleteFlag = false;
                nothingToDo = false;
            }

            public bool DeleteFlag
            {
                get { return this.deleteFlag; }
                set { this.deleteFlag = value; }
            }

            public WritecellsDistribution Distribution
            {
                get { return this.distribution; }
                set { this.distribution = value; }
            }

            public bool NothingToDo
            {
                get { return this.nothingToDo; }
                set { this.nothingToDo = value; }
            }
        }
    }
}

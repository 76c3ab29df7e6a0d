/*
 * Implements writeback spreading for Analysis Services. IsSupported first rejects the
 * distributions the server cannot handle. DetermineFinalValue computes BottomUp values itself and
 * defers every other distribution to the base class. PrepareFinalCommand maps each distribution
 * onto a CellUpdateMethod and, for the weighted leaf-cell and tuple-own cases, onto an MDX weight
 * expression. Execute writes all of this into an UPDATE CUBE statement and runs it on the
 * database. The private command subclass carries the update method and the weight expression from
 * PrepareFinalCommand to Execute.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

using QuateTo.Tools;
using EltaNor.DatabaseInterfaces.Writeback;

namespace EltaNor.DatabaseObjectModel.Olap
{
    class AnalysisServicesSpreading : Spreading
    {
        #region AnalysisServicesWritebackCommand

        /// <summary>
        /// Instances are created only by GetDatasourceSpecificCommand, which is what keeps the
        /// downcasts in PrepareFinalCommand and Execute valid.
        /// </summary>
        private class AnalysisServicesWritebackCommand : DatasourceSpecificWritebackCommand
        {
            private CellUpdateMethod updateMethod;
            private string weightExpression;

            public AnalysisServicesWritebackCommand(string cubeName, IList<string> destinationTuple, WritebackCommand originalCommand)
                : base(cubeName, destinationTuple, originalCommand)
            {
            }

            public CellUpdateMethod UpdateMethod
            {
                get
                {
                    return updateMethod;
                }
                set
                {
                    updateMethod = value;
                }
            }

            public string WeightExpression
            {
                get { return weightExpression; }
                set { weightExpression = value; }
            }
        }

        #endregion

        public AnalysisServicesSpreading(OlapDatabase _database) : base(_database) { }

        protected override bool IsSupported(WritebackCommand command)
        {
            // Percentage values are rejected whatever the distribution.
            if (command.ValueType == WritebackValueType.Percentage)
            {
                // percentages not supported
                return false;
            }

            // AS2000 rejects only WeightedPerTuple, while other servers also reject the two
            // weighted cases. That leaves the WeightedLeafCellValues and WeightedTupleOwnValues
            // branches of PrepareFinalCommand reachable only on AS2000.
            if (database.Descriptor.IsAS2000)
            {
                return (command.Distribution != WritebackDistribution.WeightedPerTuple);
            }
            else
            {
                return
                    command.Distribution != WritebackDistribution.WeightedLeafCellValues
                    && command.Distribution != WritebackDistribution.WeightedPerTuple
                    && command.Distribution != WritebackDistribution.WeightedTupleOwnValues;
            }
        }

        protected override DatasourceSpecificWritebackCommand GetDatasourceSpecificCommand(string cubeName, IList<string> destinationTuple, WritebackCommand originalCommand)
        {
            return new AnalysisServicesWritebackCommand(cubeName, destinationTuple, originalCommand);
        }

        protected override bool DetermineFinalValue(DatasourceSpecificWritebackCommand command)
        {
            if (command.OriginalCommand.Distribution == WritebackDistribution.BottomUp)
            {
                int leafCount;
                List<List<string>> leaves;
                // leafCount is the number of leaf cells under the destination tuple. It multiplies
                // the entered value in the branches below.
                GetLeaves(command.CubeName, command.DestinationTuple, out leafCount, out leaves);
                if (command.OriginalCommand.Type == WritebackType.Overwrite)
                {
                    command.NewTupleValue = command.OriginalCommand.Value;
                    // Overwrite sets each leaf to the value, so the statement writes value times
                    // leafCount. For example, 10 over 4 leaves writes 40.
                    command.CommandValue = command.OriginalCommand.Value * leafCount;
                }
                else
                {
                    double destinationValue;
                    // An increment needs the current target value; a failed read aborts the
                    // command.
                    if (!ReadTargetValue(command, out destinationValue))
                    {
                        return false;
                    }

                    if (command.OriginalCommand.ValueType == WritebackValueType.Absolute)
                    {
                        command.NewTupleValue = destinationValue + command.OriginalCommand.Value;
                        // For example, a target of 100, a value of 5 and 4 leaves give
                        // NewTupleValue 105 and CommandValue 120.
                        command.CommandValue = destinationValue + (command.OriginalCommand.Value * leafCount);
                    }
                    else
                    {
                        // A value of 10 is read as +10%: a target of 100 gives 110 for both
                        // values. leafCount plays no part here.
                        command.NewTupleValue = (destinationValue * (100 + command.OriginalCommand.Value) / 100);
                        command.CommandValue = destinationValue * (100 + command.OriginalCommand.Value) / 100;
                    }
                }

                return true;
            }

            return base.DetermineFinalValue(command);

        }

        protected override bool PrepareFinalCommand(DatasourceSpecificWritebackCommand command)
        {
            AnalysisServicesWritebackCommand azCommand = (AnalysisServicesWritebackCommand)command;

            switch (command.OriginalCommand.Distribution)
            {
                case WritebackDistribution.Proportional:
                case WritebackDistribution.EqualTuples:
                    // A leaf target has nothing below it to spread to, so no allocation clause is
                    // used.
                    if (azCommand.TargetIsLeafCell)
                    {
                        azCommand.UpdateMethod = CellUpdateMethod.NoAllocation;
                    }
                    else
                    {
                        double value;
                        // Equal allocation is chosen only when the read succeeds and the value is
                        // exactly 0. A failed read falls through to weighted allocation.
                        if (ReadValue(azCommand.CubeName, azCommand.DestinationTuple, out value) && value == 0)
                        {
                            // -- target value is zero
                            azCommand.UpdateMethod = CellUpdateMethod.EqualAllocation;
                        }
                        else
                        {
                            azCommand.UpdateMethod = CellUpdateMethod.WeightedAllocation;
                        }
                    }
                    return true;
                case WritebackDistribution.WeightedIncrement:
                    azCommand.UpdateMethod = CellUpdateMethod.WeightedAllocation;
                    return true;
                case WritebackDistribution.EqualIncrement:
                case WritebackDistribution.BottomUp:
                    // Overwrite maps to equal allocation; any other type maps to equal increment.
                    azCommand.UpdateMethod =
                        command.OriginalCommand.Type == WritebackType.Overwrite
                            ? CellUpdateMethod.EqualAllocation
                            : CellUpdateMethod.EqualIncrement;
                    return true;
                case WritebackDistribution.MergDim_Bottomup_DistributeAtLeafLevel:
                case WritebackDistribution.NoSpread:
                    azCommand.UpdateMethod = CellUpdateMethod.NoAllocation;
                    return true;
                case WritebackDistribution.WeightedLeafCellValues:
                    {
                        // Cube names are compared without regard to case. When they differ, no
                        // weight expression is built, so Execute adds no BY clause.
                        if (String.Compare(command.OriginalCommand.SourceCube, command.CubeName, true) != 0)
                        {
                            // -- source and destination cubes are different -> it is not possible to use weight expression!
                            azCommand.UpdateMethod = command.OriginalCommand.Type == WritebackType.Overwrite
                                ? CellUpdateMethod.WeightedAllocation
                                : CellUpdateMethod.WeightedIncrement;

                            return true;
                        }

                        // Same method choice as the branch above. Here the weight expression is
                        // built next, and a failure to build it fails the whole command.
                        azCommand.UpdateMethod = command.OriginalCommand.Type == WritebackType.Overwrite
                   ? CellUpdateMethod.WeightedAllocation
                   : CellUpdateMethod.WeightedIncrement;

                        string weightExpression;
                        if (!GetWeightExpression(azCommand, out weightExpression))
                        {
                            return false;
                        }
                        azCommand.WeightExpression = weightExpression;
                        return true;
                    }
                case WritebackDistribution.WeightedTupleOwnValues:
                    {
                        azCommand.UpdateMethod =
                            command.OriginalCommand.Type == WritebackType.Overwrite
                       ? CellUpdateMethod.WeightedAllocation
                       : CellUpdateMethod.WeightedIncrement;

                        string weightExpression;
                        if (!GetWeightExpression(azCommand, out weightExpression))
                        {
                            return false;
                        }
                        azCommand.WeightExpression = weightExpression;
                        return true;
                    }
                // Any distribution without a mapping fails preparation.
                default:
                    return false;
            }
        }

        protected override object GetNullValueRepresentation()
        {
            // Empty cells are represented as 0.
            return 0;
        }

        private bool GetWeightExpression(
            AnalysisServicesWritebackCommand command,
            out string weightExpression)
        {
            // A weight expression supplied on the original command takes priority, and no
            // expression is built.
            if (command.OriginalCommand.WeightExpression != null)
            {
                weightExpression = command.OriginalCommand.WeightExpression;
                return true;
            }

            ArrayList sourceMembers;
            ArrayList sourceHierarchies;
            // Despite their names, sourceMembers and sourceHierarchies hold the parts of the
            // destination tuple, while the destination lists below hold the parsed source tuple.
            GetMembersAndHierarchies(command.CubeName, command.DestinationTuple, out sourceMembers, out sourceHierarchies, true);

            ArrayList destinationMembers;
            ArrayList destinationHierarchies;
            IList<string> destinationTuple = new List<string>();
            foreach (string member in command.OriginalCommand.SourceTuple)
            {
                destinationTuple.Add(ParseMember(member));
            }
            GetMembersAndHierarchies(command.CubeName, destinationTuple, out destinationMembers, out destinationHierarchies, false);

            #region remove common members
            {
                int sourceIndex;
                // Every hierarchy of the source tuple must appear in the destination tuple; its
                // match is removed there, otherwise building fails. For example, destination
                // [Time, Product, Account] and source [Time, Product] leave [Account].
                for (sourceIndex = 0; sourceIndex < destinationMembers.Count; ++sourceIndex)
                {
                    int destinationIndex = FindInArrayList(sourceHierarchies, destinationHierarchies[sourceIndex]);
                    if (destinationIndex >= 0)
                    {
                        sourceHierarchies.RemoveAt(destinationIndex);
                        sourceMembers.RemoveAt(destinationIndex);
                    }
                    else
                    {
                        weightExpression = null;
                        database.Root.MessageStack.Add(MessageLevel.Error, "Error while building weight expression.");
                        return false;
                    }
                }
            }
            #endregion remove common members

            #region build weight expression
            ArrayList numeratorMembers = new ArrayList();
            ArrayList denominatorMembers = new ArrayList();
            // In the numerator, each source member is either used as is when it is a leaf, or
            // replaced by the cousin of its hierarchy's current member, chosen at run time through
            // StrToMember. The denominator keeps the member unchanged.
            for (int i = 0; i < destinationHierarchies.Count; ++i)
            {
                // add regular members (with destination hierarchy)
                numeratorMembers.Add(
                    "StrToMember(Iif(IsLeaf(" + destinationMembers[i] + "), \"" + destinationMembers[i] + "\", \"Cousin(" + destinationHierarchies[i] + ".CurrentMember, " + destinationMembers[i] + ")\"))");
                denominatorMembers.Add(destinationMembers[i]);
            }

            // Each destination hierarchy missing from the source tuple adds its current member to
            // the numerator and its destination member to the denominator.
            for (int i = 0; i < sourceHierarchies.Count; ++i)
            {
                // add source hierarchies (with currentmember to get leaf-level)
                numeratorMembers.Add(sourceHierarchies[i] + ".CurrentMember");
                denominatorMembers.Add(sourceMembers[i]);
            }

            StringBuilder sb = new StringBuilder();

            //weight expression in the form N/D where N contains members from B as leaf cells and from A without C; D contains all members from B
            sb.Append(GetTupleMdx(numeratorMembers));
            sb.Append("/");
            sb.Append(GetTupleMdx(denominatorMembers));
            // The result is the numerator tuple and the denominator tuple, joined by a slash.
            weightExpression = sb.ToString();
            #endregion build weight expression
            return true;
        }

        protected override bool ReadSourceValue(DatasourceSpecificWritebackCommand command, out double sourceValue)
        {
            IList<string> fullSourceTuple = GetFullSourceTuple(command);

            // For MergDim_Bottomup_DistributeAtLeafLevel, each member gets a .DataMember suffix,
            // so the value read belongs to each member's data member.
            if (fullSourceTuple != null && command.OriginalCommand.Distribution == WritebackDistribution.MergDim_Bottomup_DistributeAtLeafLevel)
            {
                List<string> tuple = new List<string>();
                foreach (string item in fullSourceTuple)
                {
                    tuple.Add(item + ".DataMember");
                }
                fullSourceTuple = tuple;
            }
            if (fullSourceTuple != null)
            {
                // Reads from the source cube when one is set, otherwise from the command's own
                // cube.
                return ReadValue(
                    command.OriginalCommand.SourceCube != null
                        ? command.OriginalCommand.SourceCube
                        : command.CubeName, fullSourceTuple, out sourceValue);
            }

            // A null full source tuple logs an error and reports a source value of 0 along with
            // failure.
            database.Root.MessageStack.Add(MessageLevel.Error, "Source tuple is empty. Cannot read source value.");
            sourceValue = 0;
            return false;
        }

        /// <summary>
        /// Used by Execute to apply the same .DataMember suffix to the target tuple as
        /// ReadSourceValue applies to the source.
        /// </summary>
        private string GetDataMemberTupleMdx(IList<string> tuple)
        {
            List<string> tupleMemberList = new List<string>();

            foreach (string item in tuple)
            {
                tupleMemberList.Add(item + ".DataMember");
            }
            return GetTupleMdx(tupleMemberList);
        }

        protected override bool Execute(DatasourceSpecificWritebackCommand command)
        {
            AnalysisServicesWritebackCommand azCommand = (AnalysisServicesWritebackCommand)command;

            StringBuilder sb = new StringBuilder("UPDATE CUBE ");
            // A name already in brackets is used as is; otherwise it is wrapped, so Sales becomes
            // [Sales].
            if (command.CubeName[0] == '[' && command.CubeName[command.CubeName.Length - 1] == ']')
                sb.Append(command.CubeName);
            else
                sb.Append("[" + command.CubeName + "]");


            sb.Append(" SET ");

            // The MergDim distribution writes to the data members of the destination tuple,
            // matching how its source value was read.
            if (command.OriginalCommand.Distribution == WritebackDistribution.MergDim_Bottomup_DistributeAtLeafLevel)
                sb.Append(GetDataMemberTupleMdx(command.DestinationTuple));
            else
                sb.Append(GetTupleMdx(command.DestinationTuple));

            sb.Append(" = ");
            // The double is appended with invariant formatting, so the decimal separator is always
            // a period.
            sb.Append(Convert.ToString(command.CommandValue, CultureInfo.InvariantCulture));


            // NoAllocation adds no clause. An unknown method returns false without running any
            // statement.
            switch (azCommand.UpdateMethod)
            {
                case CellUpdateMethod.EqualAllocation:
                    sb.Append(" USE_EQUAL_ALLOCATION");
                    break;
                case CellUpdateMethod.WeightedAllocation:
                    sb.Append(" USE_WEIGHTED_ALLOCATION");
                    break;
                case CellUpdateMethod.EqualIncrement:
                    sb.Append(" USE_EQUAL_INCREMENT");
                    break;
                case CellUpdateMethod.WeightedIncrement:
                    sb.Append(" USE_WEIGHTED_INCREMENT");
                    break;
                case CellUpdateMethod.NoAllocation:
                    break;
                default:
                    return false;
            }

            // Only the two weighted cases in PrepareFinalCommand set a weight expression; for
            // those, the BY clause comes after the allocation clause.
            if (azCommand.WeightExpression != null)
            {
                sb.Append(" BY ");
                sb.Append(azCommand.WeightExpression);
            }
            // The statement has the form UPDATE CUBE [Sales] SET <tuple> = 120
            // USE_EQUAL_INCREMENT. Success is whatever the database reports for it.
            return database.ExecuteUpdateQuery(sb.ToString());
        }

    }
}

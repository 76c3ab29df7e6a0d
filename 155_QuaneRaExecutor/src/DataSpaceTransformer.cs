namespace QuaneRa.Executor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using QuaneRa.Executor.ListObjectModel;
    using QuaneRa.Executor.ListToMdx;

    /// <summary>
    /// MDX builder for single dataspace.
    /// </summary>
    internal class DataSpaceTransformer
    {
        #region Fields

        /// <summary>
        /// Definition from the server 
        /// </summary>
        private readonly Dataspace _dataspace;

        #endregion

        #region Fields
        /// <summary>
        /// flag using CrossJoin in result 
        /// </summary>
        private bool _usingCrossjoin;

        /// <summary>
        /// Performs transformation
        /// </summary>
        private ListTransformer _parent;

        /// <summary>
        /// Indicates if the calculation uses cellnote documents. This is arented by Olap connection capabilities
        /// </summary>
        private readonly bool _hasCellNote;
        /// <summary>
        /// Indicates if the generated tuple must include [Dimension].[Hierarchy].CurrentMember as one of the arguments
        /// </summary>
        private readonly bool _addCurrentMember;
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="DataSpaceTransformer"/> class.
        /// </summary>
        /// <param name="listTransformer">
        /// The list transformer.
        /// </param>
        /// <param name="dataspace">
        /// The dataspace.
        /// </param>
        /// <param name="hasCellNote">
        /// The has cell note.
        /// </param>
        /// <param name="addCurrentMember">
        /// The add current Member.
        /// </param>
        /// <param name="canUseNewAleaFilterFunctions">
        /// Indicates if the new alea OLAP SSAS 2008 "EXCEPT" function can be used in the generated MDX
        /// </param>
        public DataSpaceTransformer(ListTransformer listTransformer, Dataspace dataspace, bool hasCellNote, bool addCurrentMember, bool canUseNewAleaFilterFunctions)
        {
            _parent = listTransformer;
            _dataspace = dataspace;
            _hasCellNote = hasCellNote;
            _addCurrentMember = addCurrentMember;
            _canUseNewAleaFilterFunctions = canUseNewAleaFilterFunctions;
            NewAleaFilterFunctionsUsed = false;
            _usingCrossjoin = false;
            CrossjoinUsed = false;
            SingleMembers = new List<string>();
            Result = string.Empty;
            Results = new List<string>();
        }
        #endregion



        #region Properties


        public string Result { get; private set; }

        public List<string> Results { get; private set; }

        /// <summary>
        /// Indicates if funtion CrossJoin is used in the mdx clause. Tuples are the alternate method that doesn't use CrossJoin
        /// </summary>
        public bool CrossjoinUsed { get; private set; }

        public List<string> SingleMembers { get; private set; }

        public bool NewAleaFilterFunctionsUsed { get; private set; }
        #endregion

        #region Methods

        /// <summary>
        /// Performs transformations of dataspace into MDX.
        /// </summary>
        public void Transform()
        {
            // Evaluated again by Count() and by every later pass; under SAP it is a lazy filter
            // over the dataspace dimensions, not a stored list.
            IEnumerable<Dimension> dimensions = GetDimensions();
            if (dimensions.Count() == 0)
            {
                Result = TransformEmptyDimensions();
            }
            else
            {
                this.ExamineDataspace(dimensions);
                Result = TransformDimensions(dimensions);
            }

            // A selection that yields nothing but the outer brackets is reported as empty instead
            // of as an empty tuple.
            if (string.Compare(Result, "()") == 0)
            {
                Result = string.Empty;
            }
            // Results always receives one entry per call, even when Result is empty.
            Results.Add(Result);
        }
        /// <summary>
        /// Indicates if the newer filter functions can be used in the generated MDX
        /// </summary>
        private readonly bool _canUseNewAleaFilterFunctions;

        /// <summary>
        /// Decides the MDX form before any text is built; TransformDimensions and ExtractSets read
        /// the flags set here, so this must run first.
        /// </summary>
        private void ExamineDataspace(IEnumerable<Dimension> dimensions)
        {
            //TORVODEX-18265: in the case that there's only one dimension in Selection that will result in a crossjoin if we don't examine if it contains more than one single members
            //or it has the EntryType of "Set"
            if (_canUseNewAleaFilterFunctions)
            {
                // With the newer functions, exactly one dimension may contribute a multi-member
                // set; with two or more the crossjoin form below is used instead.
                var countOfCrossjoinCandidates = 0;
                foreach (var dimension in dimensions)
                {
                    switch ((DimensionEntryType)dimension.EntryType.Value)
                    {
                        case DimensionEntryType.Element:
                            if ((dimension.Members != null) && (dimension.Members.Count > 1))
                                countOfCrossjoinCandidates++;
                            break;

                        case DimensionEntryType.Set:
                            countOfCrossjoinCandidates++;
                            break;

                        case DimensionEntryType.Tuple:
                            break;

                        default:
                            // Any entry type other than Element, Set or Tuple stops the
                            // transformation.
                            throw new ArgumentOutOfRangeException();
                    }
                }

                if (countOfCrossjoinCandidates == 1)
                    NewAleaFilterFunctionsUsed = true;
            }

            // Without the newer functions, one dimension with more than one member, or one
            // non-empty Set, is enough to switch to crossjoin output.
            if (!NewAleaFilterFunctionsUsed)
            {
                foreach (Dimension dimension in dimensions)
                {
                    if ((dimension.Members != null) && (dimension.Members.Count > 1))
                    {
                        _usingCrossjoin = true;
                        break;

                    }
                    // Reads Members[0] only after checking the count, so a Set dimension without
                    // members does not switch to crossjoin output.
                    if ((dimension.Members != null) && (dimension.EntryType != DimensionEntryType.Element) &&
                        (dimension.Members.Count > 0) && (dimension.Members[0].Value.Length != 0)
                        && (dimension.EntryType == DimensionEntryType.Set))
                    {
                        _usingCrossjoin =
                        true;
                        break;

                    }
                }
            }

            CrossjoinUsed = _usingCrossjoin;
        }

        /// <summary>
        /// Performs transformations of Dataspace dimensions.
        /// </summary>
        /// <returns>MDX representation of the dimensions.</returns>
        private string TransformDimensions(IEnumerable<Dimension> dimensions)
        {
            var result = new StringBuilder(4096);
            // The aggregation function wraps the crossjoin only when no cell-note test is
            // requested; HasNote takes its place.
            if (_usingCrossjoin && !_hasCellNote)
            {
                result.Append(_dataspace.AggregationFunction.ToString());
            }

            if (_hasCellNote)
            {
                result.Append("HasNote(");
            }


            // The newer form emits the tuple and set as separate arguments, so no outer tuple
            // brackets are opened here or closed at the end.
            if (!NewAleaFilterFunctionsUsed)
                result.Append("(");

            // Extract single members.
            IEnumerable<Dimension> elements = dimensions.Where(x => (x.Members == null) ||
                                                                    ((x.Members.Count == 0) && (x.EntryType == DimensionEntryType.Element)) ||
                                                                    ((x.Members.Count == 1) && (x.EntryType != DimensionEntryType.Set)));
            bool hasSets;
            bool hasSingleMembers;
            // Dimensions that are not single members go to sets; for example two Element
            // dimensions with one member each and one Set dimension give a two-part tuple and one
            // set.
            string sets = ExtractSets(dimensions.Except(elements), out hasSets);
            string tuple = ExtractTuple(elements, out hasSingleMembers);
            // Built from the list's own hierarchy, not from any selection dimension.
            string currentMember = string.Format("{0}.CurrentMember", _parent.OlapList.HierarchyUName.Value);
            string setsArgument = hasSets ? ", " + sets : string.Empty;
            if (NewAleaFilterFunctionsUsed)
            {
                // Use newer mdx
                if (hasSingleMembers)
                {
                    if (_addCurrentMember)
                    {
                        // Gives "(tuple, hierarchy.CurrentMember), {set}", the set being braced
                        // because the newer functions are in use.
                        result.AppendFormat("({0}, {1}){2}", tuple, currentMember, setsArgument);
                        SingleMembers.Add(currentMember);
                    }
                    else
                    {
                        result.AppendFormat("({0}){1}", tuple,  setsArgument);
                    }
                }
                else if (_addCurrentMember)
                {
                    result.AppendFormat("({0}){1}", currentMember, setsArgument);
                    SingleMembers.Add(currentMember);
                }
                else
                {
                    result.AppendFormat("{0}", sets);
                }

            }
            else
            {
                result.Append(sets);
                if (hasSingleMembers)
                {
                    if (hasSets)
                    {
                        // The opening bracket added with a crossjoin groups the tuple and current
                        // member as one crossjoin argument; it is closed after the current member.
                        result.Append(",");

                        if (_usingCrossjoin)
                        {
                            result.Append("(");
                        } 
                    }
                }
                result.Append(tuple);

                if (_addCurrentMember)
                {
                    // The comma is needed only if something was already written after the opening
                    // bracket.
                    if (hasSets || hasSingleMembers)
                    {
                        result.Append(", ");
                    }
                    result.Append(currentMember);
                    SingleMembers.Add(currentMember);
                }

                if (hasSingleMembers)
                {
                    if (hasSets && _usingCrossjoin)
                    {
                        result.Append(")");
                    }
                }
            }

            // Closing order mirrors opening order: HasNote first, then the outer bracket opened
            // above.
            if (_hasCellNote)
                result.Append(")");

            if (!NewAleaFilterFunctionsUsed)
                result.Append(")");

            return result.ToString();
        }

        /// <summary>
        /// With no dimensions the result is either the current-member tuple or empty, never an
        /// aggregation or HasNote call.
        /// </summary>
        private string TransformEmptyDimensions()
        {
            var result = new StringBuilder(4096);

            if (_addCurrentMember)
            {
                result.Append("(");
                result.Append(_parent.OlapList.HierarchyUName.Value);
                result.Append(".CurrentMember)");
                // The entry recorded here keeps the closing bracket, unlike the current-member
                // entries added in TransformDimensions.
                SingleMembers.Add(_parent.OlapList.HierarchyUName.Value + ".CurrentMember)");
            }

            return result.ToString();
        }
        /// <summary>
        /// Gets dimensions.
        /// </summary>
        /// <returns>List of Selection Dimensions</returns>
        private IEnumerable<Dimension> GetDimensions()
        {
            if ((_dataspace == null) || (_dataspace.Dimensions == null))
            {
                return new List<Dimension>();
            }

            // SAP dimensions without members are dropped, so they add neither a tuple part nor a
            // CurrentMember reference.
            if (_parent.DbDescriptor.IsSAP)
            {
                // For SAP dimensions with empty defaults (no "...") are removed.
                return _dataspace.Dimensions.Where(x => (x.Members != null) && (x.Members.Count > 0));
            }

            return _dataspace.Dimensions;
        }

        /// <summary>
        /// Extracts single members from selection.
        /// </summary>
        /// <param name="dimensions">
        /// The dimensions.
        /// </param>
        /// <param name="hasSingleMembers">
        /// Return true of there are single members.
        /// </param>
        /// <returns>
        /// Tuple MDX formula.
        /// </returns>
        private string ExtractTuple(IEnumerable<Dimension> dimensions, out bool hasSingleMembers)
        {
            // hierarchy U list 
            var uNames = new List<string>();

            var builder = new StringBuilder(4096);
            foreach (Dimension dimension in dimensions)
            {
                // A dimension without members stands for its own current member; one whose first
                // member is empty adds nothing.
                if ((dimension.Members != null) && (dimension.Members.Count > 0))
                {
                    if (!string.IsNullOrEmpty(dimension.Members[0].Value))
                        uNames.Add((string)dimension.Members[0]);
                }
                else
                {
                    uNames.Add((string)dimension.HierarchyUName + ".CurrentMember");
                }

                //Check if this dimension uses any Formula member, so the result can use CELLVALUE and be auto formatted by OLAP
                if ((dimension.HierarchyUName != null) && (dimension.HierarchyUName.Type == ListObjectModel.ValueType.Formula))
                    _parent.UsesFormula = true;

            }

            if (uNames.Count > 0)
            {
                // Tuple.,
                builder.Append(uNames[0]);
                // SingleMembers gets the members in the same order as they appear in the tuple.
                SingleMembers.Add(uNames[0]);
                for (int i = 1; i < uNames.Count; i++)
                {
                    builder.Append(",");
                    builder.Append(uNames[i]);
                    SingleMembers.Add(uNames[i]);
                }
            }

            // True when at least one part was written, including generated CurrentMember parts.
            hasSingleMembers = uNames.Count > 0;
            return builder.ToString();
        }
        
        /// <summary>
        /// Extracts multi member sets from selection.
        /// </summary>
        /// <param name="dimensions">
        /// The dimensions.
        /// </param>
        /// <param name="hasSets">
        /// Return true of there are sets.
        /// </param>
        /// <returns>
        /// Set MDX formula.
        /// </returns>
        private string ExtractSets(IEnumerable<Dimension> dimensions, out bool hasSets)
        {
            var builder = new StringBuilder(4096);
            string member = null;
            int count = 0;
            foreach (Dimension dim in dimensions)
            {
                var memberBuilder = new StringBuilder(4096);
                // Braces make each member list an MDX set; without crossjoin or the newer
                // functions the members are written bare.
                if (_usingCrossjoin || NewAleaFilterFunctionsUsed)
                {
                    memberBuilder.Append("{");
                }

                bool done = false;
                bool first = false;
                foreach (TypedString uName in dim.Members)
                {
                    if (!string.IsNullOrEmpty(uName.Value))
                    {
                        if (first)
                        {
                            memberBuilder.Append(", ");
                        }
                        else
                        {
                            first = true;
                        }

                        memberBuilder.Append((string)uName);
                        SingleMembers.Add((string)uName);
                    }
                    else
                    {
                        // An empty member name abandons the whole dimension; members already added
                        // to SingleMembers stay there.
                        done = true;
                        break;
                    }

                    //Check if this member uses any Formula member, so the result can use CELLVALUE and be auto formatted by OLAP
                    if (uName.Type == ListObjectModel.ValueType.Formula)
                        _parent.UsesFormula = true;
                }

                if (!done)
                {
                    if (_usingCrossjoin || NewAleaFilterFunctionsUsed)
                    {
                        memberBuilder.Append("}");
                    }

                    // Each finished set except the last is written at once, opened with
                    // "Crossjoin(" in crossjoin mode; for sets A, B, C this gives
                    // "Crossjoin(Crossjoin(A, B, C))" with count 2.
                    if (!string.IsNullOrEmpty(member))
                    {
                        if (_usingCrossjoin)
                        {
                            builder.Append("Crossjoin(");
                            count++;
                        }
                        builder.Append(member);
                        builder.Append(", ");
                    }

                    member = memberBuilder.ToString();
                }
            }

            // The last set is written without a trailing comma, then every opened Crossjoin is
            // closed.
            builder.Append(member);
            while (count-- > 0)
            {
                builder.Append(")");
            }

            // Reports sets only from the last completed dimension; an abandoned one does not
            // count.
            hasSets = !string.IsNullOrEmpty(member);
            return builder.ToString();
        }
       #endregion

    }
}

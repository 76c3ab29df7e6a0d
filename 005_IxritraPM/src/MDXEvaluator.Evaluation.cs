/*
 * Runs a reverse-Polish list of expression elements and writes query results as an XML cellset.
 * Evaluate walks the list in order and sends each element through EvaluateElement, which reuses an
 * operator's pending value, calls the handler that InitializeFunctionTable registered for that
 * operator id, or resolves a reference. Each result is pushed on a stack, and the top of the stack
 * is returned. A reference is looked up first among the named sets, which a child evaluator
 * sharing the slicers, set tables and calculated members evaluates on first use, then among the
 * calculated members, and last through the requester. GetCurrentMember checks a local context map,
 * then the slicer map, then a cache of default members. The writer methods fetch missing member
 * info and dimension attributes through the requester before writing axis hierarchies, tuples and
 * cells.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using Ixritra.PM.Database;
// The evaluator's function ids are the expression's operator ids.
using MDXFunctions = Ixritra.PM.Expression.SupportedOperators;

namespace Ixritra.PM
{
	public partial class MDXEvaluator : Evaluator
	{
		/// <summary>
		/// Operand stack for one Evaluate pass. The result of every element is pushed here, and the
		/// last push is popped as the pass's result. It is cleared at the start of each pass so
		/// values left from an earlier pass never leak into the next one.
		/// </summary>
		Stack<object> _evalStack = new Stack<object>();
		/// <summary>
		/// Cube that the data cache is asked to fetch for while a named set is evaluated. It stays
		/// empty on an evaluator built with the public constructor, and the set-evaluation
		/// constructor sets it.
		/// </summary>
		string _cubeName = string.Empty;

		/// <summary>
		/// Default Member for a dimension or hierarchy - needed to keep Expression Evaluator calls from increaing  after first use
		/// </summary>
		Dictionary<string, MDXMember> _defaultMemberMap = new Dictionary<string, MDXMember>(100);


		/// <summary>
		/// Specifies how the Unique Name of members are determined.
		/// </summary>
        public UniqueMemberNameTypes MemberNameType
        {
            // EvaluateReferenceConstant reads this. With EQL names it strips the reference quotes
            // from a reference before asking the requester for the object, and with any other type
            // it passes the text unchanged. Child set evaluators copy the value from their parent.
            get { return _memberNameType; }
            set { _memberNameType = value; }
        }


		// This got lost when we went to the block mode of evaluation, but it is needed to chain together
		// Viewpoint Calculations.
        public Stack<MDXCell> CalculatedCellStack
        {
            // When a named set is evaluated, the parent hands this exact stack instance to the
            // child evaluator, so both push and pop on the same chain of calculated cells.
            get { return _calculatedCellStack; }
            set { _calculatedCellStack = value; }
        }


		// Public Constructors
        public MDXEvaluator(List<ExpressionElement> rpnList, IOLAPRequester requester)
            : base(rpnList)
        {
            // The requester is mandatory because the data cache, the default-member lookups and
            // the reference lookups all go through it.
            if (requester == null)
            {
                throw new ArgumentNullException("requester");
            }
            this._requester = requester;

            // Only this constructor creates a data cache. The set-evaluation constructor creates
            // none, so a child evaluator gets its cache when BlockEvaluate is called.
            this._dataCache = new MDXDataCache(requester);
			_calculatedCellStack = new Stack<MDXCell>();
			// Slicers and calculated members start empty here. Named-set definitions are left
			// unassigned, and EvaluateReferenceConstant skips the named-set branch while
			// _setRPNLists is null.
			_slicerMap = new Dictionary<string, MDXMember>();

			this._calculatedMembers = new Dictionary<string, MDXCalculatedMember>();

			// Both constructors fill the function table before any evaluation, so every operator
			// id registered there can be dispatched.
			InitializeFunctionTable();

        }
		// This constructor is need for evaluating a named set.
		MDXEvaluator(List<ExpressionElement> rpnList, IOLAPRequester requester, string cubeName, Dictionary<string, MDXMember> slicers,
					 Dictionary<string, List<ExpressionElement>> setRPNLists, Dictionary<string, object> setResults, Dictionary<string, MDXCalculatedMember> calculatedMembers)
			: base(rpnList)
		{
			// Used by EvaluateReferenceConstant to evaluate a named set inside its parent's
			// context. The requester, the cube name and the slicers are checked for null. The set
			// definitions, set results and calculated members are stored as passed without a
			// check, so parent and child share these dictionaries: a nested set the child
			// evaluates is cached where the parent also finds it.
			if (requester == null)
			{
				throw new ArgumentNullException("requester");
			}
			this._requester = requester;

			if (cubeName == null)
			{
				throw new ArgumentNullException("cubeName");
			}
			this._cubeName = cubeName;

			if (slicers == null)
			{
				throw new ArgumentNullException("slicers");
			}

			// The slicer map is shared with the parent, so slicer lookups in the child see the
			// parent's query context.
			this._slicerMap = slicers;
            this._setRPNLists = setRPNLists;
            this._setEvalResults = setResults;
            this._calculatedMembers = calculatedMembers;

			InitializeFunctionTable();
		}

		/// <summary>
		/// Assigning new set definitions also replaces the result cache with an empty one, so a set
		/// name evaluated against an earlier list of definitions is not served from the old
		/// results.
		/// </summary>
		public Dictionary<string, List<ExpressionElement>> NamedSetRPNLists
		{
			set
			{
				_setRPNLists = value;
                _setEvalResults = new Dictionary<string, object>();
			}
		}

        /// <summary>
        /// Only stored here. Evaluate passes it to InitializeCalculatedMembers at the start of
        /// every pass, so it must be assigned before Evaluate is called.
        /// </summary>
        public Dictionary<string, ParsedMDXCalculation> ParsedMdxCalculations
        {
			set
            {
				_parsedMdxCalculations = value;
			}
		}

        /// <summary>
        /// Writes one HierarchyInfo element per member position of the first tuple and names the
        /// property columns that the tuple writer later fills. The shape of tuple 0 stands for the
        /// whole axis, and an axis with no tuples writes nothing. Each column name is the quoted
        /// dimension unique name followed by a suffix such as .[MEMBER_UNIQUE_NAME].
        /// </summary>
        void WriteAxisInfoToCellset(System.Xml.XmlTextWriter writer, MDXAxis axis)
		{
			if (axis.Set.Tuples.Count > 0)
			{
				for(int j = 0; j <(axis.Set.Tuples[0].Members.Count); j++)
				{
					// <HierarchyInfo name="[Occupation].[Occupation].[LEVEL 02]"> 
					string hierarchy = AddReferenceQuotes(axis.Set.Tuples[0].Members[j].ParentLevel.ParentHierarchy.ParentDimension.UniqueName);
					
					writer.WriteStartElement("HierarchyInfo");
					writer.WriteAttributeString("name", hierarchy);
					
					writer.WriteStartElement("UName");
					writer.WriteAttributeString("name", hierarchy + ".[MEMBER_UNIQUE_NAME]");
					writer.WriteEndElement();

					writer.WriteStartElement("Caption");
					writer.WriteAttributeString("name", hierarchy + ".[MEMBER_CAPTION]");
					writer.WriteEndElement();

					writer.WriteStartElement("LName");
					writer.WriteAttributeString("name", hierarchy + ".[LEVEL_UNIQUE_NAME]");
					writer.WriteEndElement();
						
					writer.WriteStartElement("LNum");
					writer.WriteAttributeString("name", hierarchy + ".[LEVEL_NUMBER]");
					writer.WriteEndElement();

	                writer.WriteStartElement("DisplayInfo");
	                writer.WriteAttributeString("name", hierarchy + ".[DISPLAY_INFO]");
	                writer.WriteEndElement();

					// An axis whose Position is -1 declares only the five base columns. Any other
					// axis also declares parent and child-cardinality columns and the requested
					// properties, which matches the same Position check in
					// WriteAxisTuplesToCellset.
					if (axis.Position != -1 )
					{
						writer.WriteStartElement("PARENT_UNIQUE_NAME");
						writer.WriteAttributeString("name", hierarchy + ".[PARENT_UNIQUE_NAME]");
						writer.WriteEndElement();

						writer.WriteStartElement("CHILDREN_CARDINALITY");
						writer.WriteAttributeString("name", hierarchy + ".[CHILDREN_CARDINALITY]");
						writer.WriteEndElement();

	                    if (axis.Properties != null)
	                    {
	                        foreach (MDXProperty prop in axis.Properties)
	                        {
	                            // A property scoped to a dimension is declared only under the
	                            // position whose dimension matches it, ignoring case. An unscoped
	                            // property is declared only if it is MEMBER_NAME or DESCRIPTION,
	                            // and any other unscoped name is ignored.
	                            if (!string.IsNullOrEmpty(prop.Dimension))
	                            {
	                                if (string.Compare(prop.Dimension, axis.Set.Tuples[0].Members[j].ParentLevel.ParentHierarchy.ParentDimension.UniqueName, StringComparison.CurrentCultureIgnoreCase) == 0)
	                                {
	                                    writer.WriteStartElement(prop.Name);
	                                    writer.WriteAttributeString("name", AddReferenceQuotes(prop.UniqueName));
	                                    writer.WriteEndElement();
	                                }
	                            }
	                            else
	                            {
	                                if (string.Compare(prop.Name, "MEMBER_NAME", StringComparison.CurrentCultureIgnoreCase) == 0)
	                                {
	                                    writer.WriteStartElement("MEMBER_NAME");
	                                    writer.WriteAttributeString("name", hierarchy + ".[MEMBER_NAME]");
	                                    writer.WriteEndElement();
	                                }
	                                else if (string.Compare(prop.Name, "DESCRIPTION", StringComparison.CurrentCultureIgnoreCase) == 0)
	                                {
	                                    writer.WriteStartElement("DESCRIPTION");
	                                    writer.WriteAttributeString("name", hierarchy + ".[DESCRIPTION]");
	                                    writer.WriteEndElement();
	                                }
	                            }
	                        }
	                    }
					}
					// Closes the HierarchyInfo element opened at the top of this loop, after all
					// of its child column elements.
					writer.WriteEndElement(); //axis hierarchy end
				}
			}

		}

        /// <summary>
        /// First fills in missing member details in one batch request. Then it groups the requested
        /// properties by hierarchy index and writes each member of each tuple. The member fields
        /// follow the column order declared by WriteAxisInfoToCellset, so the two methods must be
        /// changed together.
        /// </summary>
        void WriteAxisTuplesToCellset(System.Xml.XmlTextWriter writer, MDXAxis axis)
        {
            GetAxisMemberInfo(axis);

            int hierarchyCount = axis.Set.Hierarchies.Count;
            // properties[i] holds the dimension-scoped properties for hierarchy i. It is later
            // read for the member at position i of each tuple, so member position i is taken to
            // belong to hierarchy i.
            List<MDXProperty>[] properties = new List<MDXProperty>[hierarchyCount];
            List<MDXProperty> generalProperties = new List<MDXProperty>();
            // Cache the table which the properties we want to write.
            System.Data.DataView[] attributeView = new System.Data.DataView[hierarchyCount];

            if (axis.Properties != null)
            {
                foreach (MDXProperty prop in axis.Properties)
                {
                    if (!string.IsNullOrEmpty(prop.Dimension))
                    {
                        // A scoped property is attached only to the first hierarchy whose
                        // dimension matches, because of the break. A property whose dimension
                        // matches no hierarchy on the axis is never written.
                        for (int i = 0; i < hierarchyCount; i++)
                        {
                            if (string.Compare(prop.Dimension, axis.Set.Hierarchies[i].ParentDimension.UniqueName, StringComparison.CurrentCultureIgnoreCase) == 0)
                            {
                                if (properties[i] == null)
                                {
                                    properties[i] = new List<MDXProperty>();
                                }
                                properties[i].Add(prop);
                                break;
                            }
                        }
                    }
                    else
                    {
                        generalProperties.Add(prop);
                    }
                }
            }

            writer.WriteStartElement("Tuples");
            for (int j = 0; j < (axis.Set.Tuples.Count); j++)
            {
                writer.WriteStartElement("Tuple");

                for (int i = 0; i < axis.Set.Tuples[j].Members.Count; i++)
                {
                    MDXMember member = axis.Set.Tuples[j].Members[i];
                    writer.WriteStartElement("Member");
                    writer.WriteAttributeString("Hierarchy", AddReferenceQuotes(member.ParentLevel.ParentHierarchy.ParentDimension.UniqueName));
                    writer.WriteElementString("UName", AddReferenceQuotes(member.UniqueName));
                    writer.WriteElementString("Caption", member.Caption);

                    // When the member's level has an empty unique name, the level is fetched again
                    // by hierarchy name and member depth. The fetched level is stored on the
                    // member itself, so a later write of the same member object does not fetch it
                    // again.
                    if (string.IsNullOrEmpty(member.ParentLevel.UniqueName))
                    {
                        member.ParentLevel = _requester.GetLevel(member.ParentLevel.ParentHierarchy.UniqueName, member.LevelDepth, null);
                    }
                    writer.WriteElementString("LName", AddReferenceQuotes(member.ParentLevel.UniqueName));

                    // Need to be careful here. Measures have a LNum of 1.
                    writer.WriteElementString("LNum", member.LevelDepth.ToString());
                    writer.WriteElementString("DisplayInfo", "0");

                    if (axis.Position != -1)
                    {
                        // A member without a parent, or whose parent has an empty unique name,
                        // gets no PARENT_UNIQUE_NAME element at all, rather than an empty one.
                        if (member.Parent != null && !string.IsNullOrEmpty(member.Parent.UniqueName))
                        {
                            writer.WriteElementString("PARENT_UNIQUE_NAME", AddReferenceQuotes(member.Parent.UniqueName));
                        }

                        writer.WriteElementString("CHILDREN_CARDINALITY", member.ChildCount.ToString());
                        if (properties[i] != null)
                        {
                            // If we have not yet cached the dimension, store that table for reuse.
                            if (attributeView[i] == null)
                            {
                                // The attribute table is fetched once per hierarchy index for each
                                // call and wrapped in a DataView that is reused for later tuples.
                                // If the requester returns null, the view stays null, the table is
                                // requested again for the next tuple, and GetPropertyValue returns
                                // null meanwhile.
                                System.Data.DataTable attributes = _requester.GetAttributesForDimension(member.ParentLevel.ParentHierarchy.ParentDimension);
                                if (attributes != null)
                                {
                                    attributeView[i] = new System.Data.DataView(attributes);
                                }
                            }
                            foreach (MDXProperty prop in properties[i])
                            {
                                // A property the attribute table lacks for this member comes back
                                // as null and is still written under the property's name.
                                string val = GetPropertyValue(attributeView[i], prop.Name, member.UniqueName);
                                writer.WriteElementString(prop.Name, val);
                            }
                        }

                        // There shouldn't be any of these.
                        foreach (MDXProperty prop in generalProperties)
                        {
                            // Unscoped properties apply to every member on the axis. Only
                            // MEMBER_NAME and DESCRIPTION produce output, taken directly from the
                            // member object.
                            if (string.Compare(prop.Name, "MEMBER_NAME", StringComparison.CurrentCultureIgnoreCase) == 0)
                            {
                                writer.WriteElementString("MEMBER_NAME", member.Name);
                            }
                            else if (string.Compare(prop.Name, "DESCRIPTION", StringComparison.CurrentCultureIgnoreCase) == 0)
                            {
                                writer.WriteElementString("DESCRIPTION", member.Description);
                            }
                        }
                    }
                    writer.WriteEndElement(); // member
                }
                writer.WriteEndElement(); //tuple;
            }
            writer.WriteEndElement(); //tuples
        }

        /// <summary>
        /// The CellOrdinal of a cell is its index in cellList, and cells whose value is null are
        /// skipped, so the output is sparse. For example, values [5, null, "x"] produce cells with
        /// ordinals 0 and 2 only.
        /// </summary>
        void OutputCellDataSection( System.Xml.XmlTextWriter writer, List<ExpressionElement> cellList)
        {
            writer.WriteStartElement("CellData");
			System.Globalization.CultureInfo cInfo = System.Globalization.CultureInfo.InvariantCulture;

			
			for(int i=0;i< cellList.Count;i++)
			{
				if(cellList[i].Value != null)
				{
					ExpressionElement cellVal = cellList[i];
					string valAsString = string.Empty;
					string valType = string.Empty;
					if(cellVal.Type == ExpressionElement.ElementTypes.NumericConstant)
					{
						// The number is converted to decimal and formatted with the invariant
						// culture, so the decimal separator is always a period whatever the server
						// culture: 1234.5 becomes "1234.5". A value outside the range of decimal
						// makes Convert.ToDecimal throw and ends the whole section.
						valAsString = Convert.ToDecimal(cellList[i].Value).ToString(cInfo.NumberFormat);
						valType = "xsd:double";
					}
					else if(cellVal.Type == ExpressionElement.ElementTypes.StringConstant)
					{
						valAsString = cellVal.Value.ToString();
						valType = "xsd:string";
					}
					else
					{
						// Element types other than numeric and string constants do not throw. They
						// are written as a string cell that carries this error text.
						valAsString = "#Err - unrecognized type";
						valType = "xsd:string";
					}
					writer.WriteStartElement("Cell");
					writer.WriteAttributeString("CellOrdinal",i.ToString());
					writer.WriteStartElement("Value");
					writer.WriteAttributeString("xsi:type",valType);
					writer.WriteString(valAsString);
					writer.WriteEndElement();
					// FmtValue repeats the raw string, because no format string is applied to the
					// cell value.
					writer.WriteElementString("FmtValue",valAsString);
					writer.WriteEndElement();
				}
			}
			writer.WriteEndElement();
		}

        /// <summary>
        /// This function populates Axis sets with property values.
        /// This function was written to accomodate the AtScaleOLAP connector.
        /// </summary>
        void GetAxisMemberInfo(MDXAxis axis)
		{
			// Goes over every member of every tuple and keeps those that MemberNeedsFilling
			// selects, each unique name once. It hands them to the requester in one
			// RetrieveMemberInfo call, which is made even when the list is empty.
			// WriteAxisTuplesToCellset calls this before it reads captions, parents and child
			// counts.
			if (axis == null)
			{
				throw new ArgumentNullException("axis", "The axis object cannot be null.");
			}

			MDXMemberCollection memberList = new MDXMemberCollection();

			for(int j =0;j < (axis.Set.Tuples.Count); j++)
			{
				for(int i=0;i< axis.Set.Tuples[j].Members.Count;i++)
				{
					MDXMember member = axis.Set.Tuples[j].Members[i];
					// Duplicates are checked by unique name, so a member repeated across many
					// tuples is requested only once. Only the first instance found is passed.
					if (!memberList.Contains(member.UniqueName) && MemberNeedsFilling(member))
					{
						memberList.Add(member);
					}
				}
			}
			_requester.RetrieveMemberInfo(memberList);

		}

		#region Utility Functions


        /// <summary>
        /// Finds the row for a member and property pair with DataView.Find, which requires the view
        /// to be sorted on exactly Uniquename then AttributeName, in that order. The sort is
        /// assigned only when it differs, so the index is not rebuilt on every call for the same
        /// view. Returns null when there is no view or no matching row.
        /// </summary>
        string GetPropertyValue(System.Data.DataView attributeView, string propertyName, string memberUniquename)
        {
            if (attributeView == null)
            {
                // No attributes, so just return.
                return null;
            }

            if (attributeView.Sort != "Uniquename, AttributeName")
            {
                attributeView.Sort = "Uniquename, AttributeName";
            }

            // Find returns a negative index when no row has both the member unique name and the
            // property name.
            int i = attributeView.Find(new Object[] { memberUniquename, propertyName });

            // I don't think we want to throw an exception here. If you want to ask a dimension member details,
            // with a property we don't have, you shouldn't get an error.
            if (i < 0)
            {
                return null;
            }

            return attributeView[i]["AttributeValue"].ToString();
        }

        #endregion

        /// <summary>
        /// Evaluates the RPN we have been given as a single thread.
        /// </summary>
        /// <returns></returns>
        public override Object Evaluate()
        {
            // An empty list returns null before block detection, calculated-member setup or any
            // stack work is done.
            if (_rpnList == null)
            {
                throw new ArgumentNullException("_rpnList");
            }

            object resultValue = null;
            ExpressionElement currentElement = null;

            if (_rpnList.Count == 0)
            {
                return null;
            }

            // These two steps run on every pass, before the loop. iMax is read only after them, so
            // any change they make to _rpnList is reflected in the walk.
            DetectAndRemoveBlocks();
            InitializeCalculatedMembers( _parsedMdxCalculations );

            _evalStack.Clear();
            // The element's result is pushed even for operators. The value returned is therefore
            // whatever the last element of the list produced.
            for (int i = 0, iMax = _rpnList.Count; i < iMax; ++i )
            {
                currentElement = _rpnList[i];
                resultValue = EvaluateElement(currentElement);
                _evalStack.Push(resultValue);
            }

            // Only the top value is taken. Anything left below it stays on the stack until the
            // next pass clears it.
            resultValue = _evalStack.Pop();

            return resultValue;
        }

        /// <summary>
        /// The Evaluation function, which allows us to supply a new data cache from the data cache pool.
        /// </summary>
        /// <param name="dataCache"></param>
        /// <returns></returns>
        private Object BlockEvaluate(MDXDataCache dataCache)
        {
            // Replaces the data cache and then runs a full pass. EvaluateReferenceConstant uses
            // this to give a child set evaluator its parent's cache, calling it again while the
            // cache still reports that data is required.
            _dataCache = dataCache;
            return Evaluate();
        }

        /// <summary>
        /// This is used by the BlockEvaluator, and should not be called by outside code.  It is a private function.
        /// Validation is performed in UpdateCell, and should not be needed here.
        /// </summary>
        /// <param name="dataCache">The calculation pass data cache</param>
        /// <returns></returns>
        private ExpressionElement CalcEvaluate(MDXDataCache dataCache)
        {
            // Runs a pass against the given calculation-pass cache and wraps the raw result as a
            // constant element through GetConstantValue.
            object resultValue = BlockEvaluate(dataCache);
            ExpressionElement resEe = GetConstantValue(resultValue);

            return resEe;
        }

		/// <summary>
		/// Registers one handler per operator id, using the enum value cast to int as the index. An
		/// id not registered here has no handler in this evaluator.
		/// </summary>
		void InitializeFunctionTable()
		{
			// Evaluators assigned to the Evaluation Function Table.

			// Literal and Reference Constants are not evaluated.

			// Optimized BlockMode Functions
			_evaluationFunctionTable[(int)MDXFunctions.UnaryMinus] = new EvaluationFunction(EvaluateUnaryMinus);
			_evaluationFunctionTable[(int)MDXFunctions.Select] = new EvaluationFunction(EvaluateSelect);
			_evaluationFunctionTable[(int)MDXFunctions.Axis] = new EvaluationFunction(EvaluateAxis);
			_evaluationFunctionTable[(int)MDXFunctions.Slicer] = new EvaluationFunction(EvaluateSlicer);
			_evaluationFunctionTable[(int)MDXFunctions.DimProp] = new EvaluationFunction(EvaluateDimProp);
			_evaluationFunctionTable[(int)MDXFunctions.Cube] = new EvaluationFunction(EvaluateCubeName);
			_evaluationFunctionTable[(int)MDXFunctions.IsAncestor] = new EvaluationFunction(EvaluateIsAncestor);
			_evaluationFunctionTable[(int)MDXFunctions.IsLeaf] = new EvaluationFunction(EvaluateIsLeaf);
			_evaluationFunctionTable[(int)MDXFunctions.IsGeneration] = new EvaluationFunction(EvaluateIsGeneration);
			_evaluationFunctionTable[(int)MDXFunctions.Is] = new EvaluationFunction(EvaluateIs);
			_evaluationFunctionTable[(int)MDXFunctions.IsSibling] = new EvaluationFunction(EvaluateIsSibling);
			_evaluationFunctionTable[(int)MDXFunctions.Children] = new EvaluationFunction(EvaluateChildren);
			_evaluationFunctionTable[(int)MDXFunctions.FirstChild] = new EvaluationFunction(EvaluateFirstChild);
			_evaluationFunctionTable[(int)MDXFunctions.LastChild] = new EvaluationFunction(EvaluateLastChild);
			_evaluationFunctionTable[(int)MDXFunctions.Siblings] = new EvaluationFunction(EvaluateSiblings);
			_evaluationFunctionTable[(int)MDXFunctions.FirstSibling] = new EvaluationFunction(EvaluateFirstSibling);
			_evaluationFunctionTable[(int)MDXFunctions.LastSibling] = new EvaluationFunction(EvaluateLastSibling);
			_evaluationFunctionTable[(int)MDXFunctions.Lag] = new EvaluationFunction(EvaluateLag);
			_evaluationFunctionTable[(int)MDXFunctions.Lead] = new EvaluationFunction(EvaluateLead);
			_evaluationFunctionTable[(int)MDXFunctions.PrevMember] = new EvaluationFunction(EvaluatePrevMember);
			_evaluationFunctionTable[(int)MDXFunctions.NextMember] = new EvaluationFunction(EvaluateNextMember);
			_evaluationFunctionTable[(int)MDXFunctions.Parent] = new EvaluationFunction(EvaluateParent);
			_evaluationFunctionTable[(int)MDXFunctions.Hierarchy] = new EvaluationFunction(EvaluateHierarchy);
			_evaluationFunctionTable[(int)MDXFunctions.CurrentMember] = new EvaluationFunction(EvaluateCurrentMember);
			_evaluationFunctionTable[(int)MDXFunctions.DataMember] = new EvaluationFunction(EvaluateDataMember);
			_evaluationFunctionTable[(int)MDXFunctions.DefaultMember] = new EvaluationFunction(EvaluateDefaultMember);
			_evaluationFunctionTable[(int)MDXFunctions.Levels] = new EvaluationFunction(EvaluateLevels);
			_evaluationFunctionTable[(int)MDXFunctions.HLevels] = new EvaluationFunction(EvaluateHLevels);
			_evaluationFunctionTable[(int)MDXFunctions.Members] = new EvaluationFunction(EvaluateMembers);
			_evaluationFunctionTable[(int)MDXFunctions.HMembers] = new EvaluationFunction(EvaluateHMembers);
			_evaluationFunctionTable[(int)MDXFunctions.AllMembers] = new EvaluationFunction(EvaluateAllMembers);
			_evaluationFunctionTable[(int)MDXFunctions.RootMembers] = new EvaluationFunction(EvaluateRootMembers);
			_evaluationFunctionTable[(int)MDXFunctions.Descendants] = new EvaluationFunction(EvaluateDescendants);
			_evaluationFunctionTable[(int)MDXFunctions.Distinct] = new EvaluationFunction(EvaluateDistinct);
			_evaluationFunctionTable[(int)MDXFunctions.Except] = new EvaluationFunction(EvaluateExcept);
			_evaluationFunctionTable[(int)MDXFunctions.Hierarchize] = new EvaluationFunction(EvaluateHierarchize);
			_evaluationFunctionTable[(int)MDXFunctions.CrossJoin] = new EvaluationFunction(EvaluateCrossJoin);
			_evaluationFunctionTable[(int)MDXFunctions.Count] = new EvaluationFunction(EvaluateCount);
			_evaluationFunctionTable[(int)MDXFunctions.DotCount] = new EvaluationFunction(EvaluateDotCount);
			_evaluationFunctionTable[(int)MDXFunctions.Set] = new EvaluationFunction(EvaluateSet);
			_evaluationFunctionTable[(int)MDXFunctions.Tuple] = new EvaluationFunction(EvaluateTuple);
			_evaluationFunctionTable[(int)MDXFunctions.UniqueNameFmt] = new EvaluationFunction(EvaluateUniqueNameFmt);
			_evaluationFunctionTable[(int)MDXFunctions.UniqueNameOper] = new EvaluationFunction(EvaluateUniqueNameOper);
			_evaluationFunctionTable[(int)MDXFunctions.MemberToStr] = new EvaluationFunction(EvaluateMemberToStr);
			_evaluationFunctionTable[(int)MDXFunctions.Name] = new EvaluationFunction(EvaluateName);
			_evaluationFunctionTable[(int)MDXFunctions.Level] = new EvaluationFunction(EvaluateLevel);
			_evaluationFunctionTable[(int)MDXFunctions.Item] = new EvaluationFunction(EvaluateItem);
			_evaluationFunctionTable[(int)MDXFunctions.Ordinal] = new EvaluationFunction(EvaluateOrdinal);
			_evaluationFunctionTable[(int)MDXFunctions.AddCalculatedMembers] = new EvaluationFunction(EvaluateAddCalculatedMembers);
			_evaluationFunctionTable[(int)MDXFunctions.StripCalculatedMembers] = new EvaluationFunction(EvaluateStripCalculatedMembers);
			_evaluationFunctionTable[(int)MDXFunctions.LastPeriods] = new EvaluationFunction(EvaluateLastPeriods);
			_evaluationFunctionTable[(int)MDXFunctions.PeriodsToDate] = new EvaluationFunction(EvaluatePeriodsToDate);
			_evaluationFunctionTable[(int)MDXFunctions.OpeningPeriod] = new EvaluationFunction(EvaluateOpeningPeriod);
			_evaluationFunctionTable[(int)MDXFunctions.ClosingPeriod] = new EvaluationFunction(EvaluateClosingPeriod);
			_evaluationFunctionTable[(int)MDXFunctions.Filter] = new EvaluationFunction(EvaluateFilter);
			_evaluationFunctionTable[(int)MDXFunctions.Min] = new EvaluationFunction(EvaluateMin);
			_evaluationFunctionTable[(int)MDXFunctions.Max] = new EvaluationFunction(EvaluateMax);
			_evaluationFunctionTable[(int)MDXFunctions.Avg] = new EvaluationFunction(EvaluateAvg);
			_evaluationFunctionTable[(int)MDXFunctions.MDXSum] = new EvaluationFunction(EvaluateMDXSum);
			_evaluationFunctionTable[(int)MDXFunctions.Median] = new EvaluationFunction(EvaluateMedian);
			_evaluationFunctionTable[(int)MDXFunctions.Variance] = new EvaluationFunction(EvaluateVariance);
			_evaluationFunctionTable[(int)MDXFunctions.VarianceP] = new EvaluationFunction(EvaluateVarianceP);
			_evaluationFunctionTable[(int)MDXFunctions.Stddev] = new EvaluationFunction(EvaluateStdDev);
			_evaluationFunctionTable[(int)MDXFunctions.StddevP] = new EvaluationFunction(EvaluateStdDevP);
			_evaluationFunctionTable[(int)MDXFunctions.Order] = new EvaluationFunction(EvaluateOrder);
			_evaluationFunctionTable[(int)MDXFunctions.StrToMember] = new EvaluationFunction(EvaluateStrToMember);
			_evaluationFunctionTable[(int)MDXFunctions.NameToSet] = new EvaluationFunction(EvaluateNameToSet);
			_evaluationFunctionTable[(int)MDXFunctions.StrToSet] = new EvaluationFunction(EvaluateStrToSet);
			_evaluationFunctionTable[(int)MDXFunctions.StrToValue] = new EvaluationFunction(EvaluateStrToValue);
			_evaluationFunctionTable[(int)MDXFunctions.StrToTuple] = new EvaluationFunction(EvaluateStrToTuple);
			_evaluationFunctionTable[(int)MDXFunctions.BottomCount] = new EvaluationFunction(EvaluateBottomCount);
			_evaluationFunctionTable[(int)MDXFunctions.BottomPercent] = new EvaluationFunction(EvaluateBottomPercent);
			_evaluationFunctionTable[(int)MDXFunctions.BottomSum] = new EvaluationFunction(EvaluateBottomSum);
			_evaluationFunctionTable[(int)MDXFunctions.TopCount] = new EvaluationFunction(EvaluateTopCount);
			_evaluationFunctionTable[(int)MDXFunctions.TopPercent] = new EvaluationFunction(EvaluateTopPercent);
			_evaluationFunctionTable[(int)MDXFunctions.TopSum] = new EvaluationFunction(EvaluateTopSum);
			_evaluationFunctionTable[(int)MDXFunctions.Properties] = new EvaluationFunction(EvaluateProperties);
			_evaluationFunctionTable[(int)MDXFunctions.Head] = new EvaluationFunction(EvaluateHead);
			_evaluationFunctionTable[(int)MDXFunctions.Subset] = new EvaluationFunction(EvaluateSubset);
			_evaluationFunctionTable[(int)MDXFunctions.Tail] = new EvaluationFunction(EvaluateTail);
			_evaluationFunctionTable[(int)MDXFunctions.Ascendants] = new EvaluationFunction(EvaluateAscendants);
			_evaluationFunctionTable[(int)MDXFunctions.Ancestor] = new EvaluationFunction(EvaluateAncestor);
			_evaluationFunctionTable[(int)MDXFunctions.Ancestors] = new EvaluationFunction(EvaluateAncestors);
			_evaluationFunctionTable[(int)MDXFunctions.Cousin] = new EvaluationFunction(EvaluateCousin);
			_evaluationFunctionTable[(int)MDXFunctions.ParallelPeriod] = new EvaluationFunction(EvaluateParallelPeriod);
			_evaluationFunctionTable[(int)MDXFunctions.Generate] = new EvaluationFunction(EvaluateGenerate);
			_evaluationFunctionTable[(int)MDXFunctions.Intersect] = new EvaluationFunction(EvaluateIntersect);
			_evaluationFunctionTable[(int)MDXFunctions.Union] = new EvaluationFunction(EvaluateUnion);
			_evaluationFunctionTable[(int)MDXFunctions.Aggregate] = new EvaluationFunction(EvaluateAggregate);
			_evaluationFunctionTable[(int)MDXFunctions.Dimension] = new EvaluationFunction(EvaluateDimension);
			_evaluationFunctionTable[(int)MDXFunctions.Dimensions] = new EvaluationFunction(EvaluateDimensions);
			_evaluationFunctionTable[(int)MDXFunctions.AllDimensions] = new EvaluationFunction(EvaluateAllDimensions);
			_evaluationFunctionTable[(int)MDXFunctions.CalculationPassValue] = new EvaluationFunction(EvaluateCalculationPassValue);
			_evaluationFunctionTable[(int)MDXFunctions.IsEmpty] = new EvaluationFunction(EvaluateIsEmpty);
			_evaluationFunctionTable[(int)MDXFunctions.NonEmptyCrossjoin] = new EvaluationFunction(EvaluateNonEmptyCrossjoin);
			_evaluationFunctionTable[(int)MDXFunctions.Rank] = new EvaluationFunction(EvaluateRank);
			_evaluationFunctionTable[(int)MDXFunctions.VisualTotals] = new EvaluationFunction(EvaluateVisualTotals);
			_evaluationFunctionTable[(int)MDXFunctions.RefSeparator] = new EvaluationFunction(EvaluateRefSeparator);
			_evaluationFunctionTable[(int)MDXFunctions.ExpressionBlock] = new EvaluationFunction(EvaluateExpressionBlock);
			_evaluationFunctionTable[(int)MDXFunctions.Equal] = new EvaluationFunction(EvaluateEqual);
			_evaluationFunctionTable[(int)MDXFunctions.NotEqual] = new EvaluationFunction(EvaluateNotEqual);
			_evaluationFunctionTable[(int)MDXFunctions.LessThan] = new EvaluationFunction(EvaluateLessThan);
			_evaluationFunctionTable[(int)MDXFunctions.LessThanOrEqual] = new EvaluationFunction(EvaluateLessThanOrEqual);
			_evaluationFunctionTable[(int)MDXFunctions.GreaterThan] = new EvaluationFunction(EvaluateGreaterThan);
			_evaluationFunctionTable[(int)MDXFunctions.GreaterThanOrEqual] = new EvaluationFunction(EvaluateGreaterThanOrEqual);
			// The range operator is registered under RangeSeparator, and its handler is named
			// EvaluateRange.
			_evaluationFunctionTable[(int)MDXFunctions.RangeSeparator] = new EvaluationFunction(EvaluateRange);
			_evaluationFunctionTable[(int)MDXFunctions.Plus] = new EvaluationFunction(EvaluatePlus);
			_evaluationFunctionTable[(int)MDXFunctions.Minus] = new EvaluationFunction(EvaluateMinus);
			_evaluationFunctionTable[(int)MDXFunctions.Multiply] = new EvaluationFunction(EvaluateMultiply);
			_evaluationFunctionTable[(int)MDXFunctions.Divide] = new EvaluationFunction(EvaluateDivide);
			_evaluationFunctionTable[(int)MDXFunctions.And] = new EvaluationFunction(EvaluateAnd);
			_evaluationFunctionTable[(int)MDXFunctions.Or] = new EvaluationFunction(EvaluateOr);
			_evaluationFunctionTable[(int)MDXFunctions.Xor] = new EvaluationFunction(EvaluateXor);
			_evaluationFunctionTable[(int)MDXFunctions.UnaryNot] = new EvaluationFunction(EvaluateUnaryNot);
			// The conditional operator id is IfThenElse, and its handler is EvaluateIif.
			_evaluationFunctionTable[(int)MDXFunctions.IfThenElse] = new EvaluationFunction(EvaluateIif);
			_evaluationFunctionTable[(int)MDXFunctions.Abs] = new EvaluationFunction(EvaluateAbs);
			_evaluationFunctionTable[(int)MDXFunctions.CoalesceEmpty] = new EvaluationFunction(EvaluateCoalesceEmpty);
			_evaluationFunctionTable[(int)MDXFunctions.InStr] = new EvaluationFunction(EvaluateInStr);
			_evaluationFunctionTable[(int)MDXFunctions.Value] = new EvaluationFunction(EvaluateValue);
			_evaluationFunctionTable[(int)MDXFunctions.FinVar] = new EvaluationFunction(EvaluateFinVar);
			_evaluationFunctionTable[(int)MDXFunctions.FinVarPercent] = new EvaluationFunction(EvaluateFinVarPercent);

		}

        #region Element Evaluation Functions

        /// <summary>
        /// This base class can be used to evalulate any element.
        /// </summary>
        /// <param name="ee">The element to evaluate.</param>
        /// <returns>The result of the element evaluation.</returns>
        object EvaluateElement(ExpressionElement ee)
        {
            // An operator that already carries a pending value returns it without running its
            // handler again. String constants, numeric constants and variables return the element
            // itself, so the stack holds ExpressionElement objects for them, while a reference
            // constant is replaced by the object it resolves to. Any other element type throws an
            // ArgumentException.
            if (ee == null)
            {
                throw new ArgumentNullException("ee");
            }


            object returnValue = null;

            switch (ee.Type)
            {
                case ExpressionElement.ElementTypes.Operator:
                    ExpressionOperator exprOp = (ExpressionOperator)ee;

                    if (exprOp.HasPendingValue())
                    {
                        returnValue = exprOp.PendingValue;
                    }
                    else
                    {
                        returnValue = EvaluateOperator(exprOp);
                    }
                    break;
                case ExpressionElement.ElementTypes.ReferenceConstant:
                    returnValue = EvaluateReferenceConstant((ExpressionReferenceConstant)ee);
                    break;
                case ExpressionElement.ElementTypes.StringConstant:
                case ExpressionElement.ElementTypes.NumericConstant:
                // A variable is not resolved here. The element itself is pushed, and any
                // resolution is left to the operator that consumes it.
                case ExpressionElement.ElementTypes.Variable:
                    returnValue = ee;
                    break;
                default:
                    throw new ArgumentException("An attempt was made to evaluate an element that should not be evaluated.", "ee");
            }
            return returnValue;
        }

        /// <summary>
        /// Resolves a reference in a fixed order: a named set, then a calculated member, then an
        /// object looked up by unique name through the requester. Any failure along the way is
        /// rethrown as an MDXEvaluationException that carries the reference text.
        /// </summary>
        protected object EvaluateReferenceConstant(ExpressionReferenceConstant erc)
        {
            if (erc == null)
            {
                throw new ArgumentNullException("erc");
            }

            object retVal = null;
            string strVal = erc.Value.ToString();

            try
            {
                // First check to see if the reference refers to a named set.
                if (_setRPNLists != null && _setRPNLists.ContainsKey(strVal))
                {
                    string setKey = strVal;
                    // Have already evaulated once, just retrieve the set.
                    if (_setEvalResults.ContainsKey(setKey))
                    {
                        retVal = _setEvalResults[setKey];
                    }
                    else
                    {
                        // This function evaluates a set within the context of the current block.
                        MDXEvaluator setEval = new MDXEvaluator(_setRPNLists[setKey], _requester, _cubeName, _slicerMap, _setRPNLists, _setEvalResults, _calculatedMembers);
                        // The child gets a new current-member context from
                        // GetNewCurrentMemberContext, and it shares this evaluator's calculated
                        // cell stack. It also copies the cube name and the member name type.
                        setEval.UpdateCurrentMemberContext(GetNewCurrentMemberContext(null));
                        setEval.CalculatedCellStack = _calculatedCellStack;
                        setEval._cubeName = _cubeName;
                        setEval.MemberNameType = _memberNameType;

                        // Each round asks the cache to fetch data for the cube and then evaluates
                        // the set. The loop repeats while the cache still reports DataRequired, so
                        // the result kept is the one from the last round, after all data has been
                        // fetched.
                        do
                        {
                            _dataCache.GetRequiredData(_cubeName);
                            retVal = setEval.BlockEvaluate(_dataCache);
                        } while (_dataCache.DataRequired);

                        // The result is cached only after the data loop ends. A failure inside the
                        // loop leaves the set uncached, and it is evaluated again the next time it
                        // is referenced.
                        _setEvalResults[setKey] = retVal;
                    }
                }
                else
                {

                    // Not sure if this is the best way to choose here. But we don't want 
                    // to try to evaluate the calculated members as we go along, as they may be references
                    // to members to be populated at the end.
                    if (_calculatedMembers != null && _calculatedMembers.ContainsKey(strVal))
                    {
                        retVal = _calculatedMembers[strVal];
                    }
                    else
                    {
                        // need to strip reference quotes to match the canonical "current member map"
                        string uniqueName = strVal;
                        // EQL names have their reference quotes stripped before the requester
                        // lookup. Any other name type is passed exactly as written in the
                        // expression.
                        if (this._memberNameType == UniqueMemberNameTypes.EQL)
                            uniqueName = StripReferenceQuotes(uniqueName);

                        retVal = _requester.GetObjectFromUniquename(uniqueName);
                    }
                }

            }
            catch (Exception ex)
            {
                throw new MDXEvaluationException("Could not evaluate reference constant '" + strVal + "'", ex);
            }

            return retVal;
        }

		/// <summary>
		/// Returns the current member of a dimension from three layers: the local context map keyed
		/// by dimension object, then the slicer map, then default members keyed by unique name. A
		/// slicer hit is copied into the local map, so the next call stops at the first check. A
		/// default member is cached only when no hierarchy is given. For example, [Time] with no
		/// local or slicer entry and a null hierarchy asks the requester once, after which it is
		/// answered from the local map.
		/// </summary>
		MDXMember GetCurrentMember(MDXDimension dimension, MDXHierarchy hierarchy)
		{
            if (dimension == null)
            {
                throw new ArgumentNullException("dimName", "The dimension can't be null.");
            }
            MDXMember currentMember = null;

            // Check first to see if there is a current overriding local context.
            if( _localContextCurrentMemberMap != null )
                _localContextCurrentMemberMap.TryGetValue( dimension, out currentMember );

            if (currentMember == null)
            {
                // As according to Microsoft, the query context has priority over a cube context.
                if (_slicerMap.ContainsKey(dimension.UniqueName))
                {
                    currentMember = _slicerMap[dimension.UniqueName];
                    if (_localContextCurrentMemberMap != null)
                        _localContextCurrentMemberMap[dimension] = currentMember;
                }
            }

            if (currentMember == null)
            {
                // Cache query is too large, and chews up memory so use a Dictionary cache instead.

                if( hierarchy == null && _defaultMemberMap.ContainsKey(dimension.UniqueName) )
                {
                    currentMember = _defaultMemberMap[dimension.UniqueName];
                }

                if (currentMember == null)
                    currentMember = _requester.GetDefaultMember(dimension, hierarchy);

                if( hierarchy == null )
                {
                    _defaultMemberMap[dimension.UniqueName] = currentMember;
                    if (_localContextCurrentMemberMap != null)
                        _localContextCurrentMemberMap[dimension] = currentMember;
                }
            }

            return currentMember;
		}

        /// <summary>
        /// The map given here replaces any earlier context and is not merged with it. Passing null
        /// turns the local layer off, and GetCurrentMember then falls through to the slicers and
        /// the default members on every call.
        /// </summary>
        void UpdateCurrentMemberContext(Dictionary<MDXDimension, MDXMember> newContext)
        {
            _localContextCurrentMemberMap = newContext;
        }

        #endregion
	}
}

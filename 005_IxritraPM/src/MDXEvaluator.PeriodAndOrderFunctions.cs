using System;
using System.Collections.Generic;
using System.Globalization;
using Ixritra.PM.Database;

namespace Ixritra.PM
{
	public partial class MDXEvaluator : Evaluator
	{
		private object EvaluateItem(ExpressionOperator eo)
		{
			int paramCount = eo.ParameterCount;

			// throw away the function name string constant
			if (paramCount == 0)
			{
				throw new ArgumentException(".Item expected at least one parameter.", "paramCount");
			}

			object[] paramArray = new object[paramCount];
			// Parameters were pushed left to right, so popping from the end restores their
			// original order.
			for (int i=paramCount-1; i>=0; i--)
			{
				paramArray[i] = _evalStack.Pop();
			}
			
			// The object the function is called on sits below the parameters on the stack, so it
			// is taken only after they are popped.
			object thisForFunction = SetupForDotSomethingOperators();

			object returnValue = null;

			if (thisForFunction is MDXTuple) // paramCount > 1
			{
				MDXTuple tupleToIndex = thisForFunction as MDXTuple;

				if (paramCount != 1 || !(paramArray[0] is ExpressionNumericConstant))
				{
					throw new ArgumentException(".Item expected a numeric value.", "paramArray[0]");
				}

				int itemIndex = Convert.ToInt32((paramArray[0] as ExpressionNumericConstant).Value); 
				// Only the upper bound is checked; a negative index is left to the list indexer.
				if (itemIndex >= tupleToIndex.Members.Count)
				{
					throw new ArgumentException(".Item index was out of range.", "paramArray[0]");
				}

				returnValue = tupleToIndex.Members[itemIndex];
			}
			else if (thisForFunction is MDXSet)
			{
				//can be a set of one
				MDXSet setToIndex = thisForFunction as MDXSet;

				if (paramCount == 1 && paramArray[0] is ExpressionNumericConstant)
				{
					// then it is a literal integer that we are treating as a 0 based index
					int itemIndex = Convert.ToInt32((paramArray[0] as ExpressionNumericConstant).Value); 
					if (itemIndex >= setToIndex.Tuples.Count)
					{
						throw new ArgumentException(".Item index was out of range.", "paramArray[0]");
					}

					returnValue = setToIndex.Tuples[itemIndex];
				}
				else
				{
					// assemble a string by concatenating all of strings in paramArray and THEN create tuple
					//  OR create a tuple by appending the member string result from each paramArray index
					MDXTuple tupleToReturn = null;
					if (paramCount == 1 && paramArray[0] is ExpressionStringConstant)
					{
						// A single string is parsed as a full tuple expression, while several
						// strings are each treated as one member name.
						tupleToReturn = (MDXTuple)CreateTupleOrSetFromString((paramArray[0] as ExpressionStringConstant).Value.ToString(), false, false);
					}
					else
					{
						tupleToReturn = new MDXTuple();
						for (int i = 0; i < paramCount; i++)
						{
							if (!(paramArray[i] is ExpressionStringConstant))
							{
								throw new ArgumentException(".Item expected only strings for member names.", "paramArray[i]");
							}

							string memberNameString = (paramArray[i] as ExpressionStringConstant).Value.ToString();

							MDXMember m;
							// Calculated members are looked up by the name as written, before any
							// quote stripping is applied.
							if (_calculatedMembers != null && _calculatedMembers.ContainsKey(memberNameString))
							{
								m = _calculatedMembers[memberNameString];
							}
							else
							{
								if (_memberNameType == UniqueMemberNameTypes.EQL)
								{
									// EQL names are stripped of their reference quotes before the
									// requester resolves them.
									memberNameString = StripReferenceQuotes(memberNameString);
								}

								m = (MDXMember)_requester.GetObjectFromUniquename(memberNameString);
							}

							tupleToReturn.Members.Add(m);
						}
					}

					// find the corresponding tuple in setToIndex
					MDXTuple tupleInSet = setToIndex.Tuples.GetEquivalentTuple(tupleToReturn);
					// now what if there's no tuple in the set? Throw an exception like the docs say should
					// happen for EQL queries? NO - create an empty tuple and return it - this is the correct
					// behavior for EQL
					if (tupleInSet == null)
					{
						// A missing tuple yields an empty tuple instead of an error.
						tupleInSet = new MDXTuple();
					}

					returnValue = tupleInSet;
				}

				// a bit of hackery to return members rather than 1-tuples, all tuples are parts of sets,
				//  so instead of doing return (MDXTuple)returnValue; let's make this easier to use always
				// if a tuple comes back with exactly one member, just return the member
				if (returnValue is MDXTuple && (returnValue as MDXTuple).Members.Count == 1)
				{
					returnValue = (returnValue as MDXTuple).Members[0];
				}
			}
			else
			{
				throw new ArgumentException(".Item expected to operate on a set or a tuple but found something else.", "p1");
			}

			return returnValue;
		}

		private object EvaluateOrdinal(ExpressionOperator eo)
		{
			ExpressionNumericConstant enc = new ExpressionNumericConstant();

			object o = SetupForDotSomethingOperators();
			// A direct cast throws InvalidCastException on a non-level, so the null branch below
			// is reached only when the value is null.
			MDXLevel l = (MDXLevel)o;
			if (l != null)
			{
				enc.Value = l.LevelNumber;
			}
			else
			{
				throw new ArgumentException(".Ordinal expected a level.", "p1");
			}

			return enc;
		}

		private object EvaluateAddCalculatedMembers(ExpressionOperator eo)
		{
			object o = _evalStack.Pop();

			MDXSet setArg = o as MDXSet;
			if (setArg == null)
			{
				throw new System.ArgumentException("The argument to AddCalculatedMembers must be a set.", "p1");
			}

			// don't prepend the Measures. part
			AddCalculatedMembers(setArg, false);
			return setArg;
		}

		private object EvaluateStripCalculatedMembers(ExpressionOperator eo)
		{
			object o = _evalStack.Pop();

			MDXSet setArg = o as MDXSet;
			if (setArg == null)
			{
				throw new System.ArgumentException("The argument to StripCalculatedMembers must be a set.", "p1");
			}

			// according to Microsoft's docs, this only works for a set of one hierarchy - "one or more
			//  tuples, all from the same hierarchy" -
			if (setArg.Hierarchies.Count > 1)
			{
				throw new System.ArgumentOutOfRangeException("The argument to StripCalculatedMembers can reference only one hierarchy");
			}

			int count = setArg.Tuples.Count;
			// Removal runs from the end so earlier indexes stay valid after each RemoveAt.
			for (int idx = count-1; idx >= 0; idx--)
			{
				// since we've already checked that all the tuples reference the same hierarchy, we only need 
				//  to test the first member of the tuple
				if (setArg.Tuples[idx].Members[0] is MDXCalculatedMember)
				{
					setArg.Tuples.RemoveAt(idx);
				}
			}

			return setArg;
		}

		private object EvaluateLag(ExpressionOperator eo)
		{
			// get the numeric constant that says how far back we should go
			object o1 = _evalStack.Pop();

			// The cast throws on a non-numeric value instead of yielding null, so the null check
			// only catches a null entry.
			ExpressionNumericConstant lagAmount = (ExpressionNumericConstant)o1;
			if (lagAmount == null)
			{
				throw new ArgumentException("Parameter to Lag must be a number.");
			}

			int lagWhere = Convert.ToInt32(lagAmount.Value);

			// Lag only apples to a member
			// If a positive integer is used for the index, n, the function returns the n th member that comes before the member specified by member expression .

			object o2 = SetupForDotSomethingOperators();
			MDXMember mToLead = o2 as MDXMember;
			if (mToLead == null)
			{
				throw new ArgumentException(".Lag only applies to a member.");
			}

			// Calculated members have no position in the level, so Lag, Lead, PrevMember and
			// NextMember return null for them.
			if (mToLead is MDXCalculatedMember) return null;

			// The offset is negated so a positive lag walks backwards along the level.
			MDXMemberCollection mFound = _requester.GetMembersAtSameLevel(-lagWhere, mToLead, SelectionType.FixedList);
			
			if (mFound.Count > 0)
			{
				return mFound[0];
			}
			else
			{
				return null;
			}
		}

		private object EvaluateLead(ExpressionOperator eo)
		{
			// get the numeric constant that says how far forward we should go
			object o1 = _evalStack.Pop();

			ExpressionNumericConstant leadAmount = (ExpressionNumericConstant)o1;
			if (leadAmount == null)
			{
				throw new ArgumentException("Parameter to Lead must be a number.");
			}

			int leadWhere = Convert.ToInt32(leadAmount.Value);

			// Lead only apples to a member
			// If a positive integer is used for the index, n, the function returns the n th member that comes after the member specified by member expression .

			object o2 = SetupForDotSomethingOperators();
			MDXMember mToLead = o2 as MDXMember;
			if (mToLead == null)
			{
				throw new ArgumentException(".Lead only applies to a member.");
			}

			if (mToLead is MDXCalculatedMember) return null;

			MDXMemberCollection mFound = _requester.GetMembersAtSameLevel(leadWhere, mToLead, SelectionType.FixedList);
			
			if (mFound.Count > 0)
			{
				return mFound[0];
			}
			else
			{
				return null;
			}
		}

		private object EvaluatePrevMember(ExpressionOperator eo)
		{
			object o = SetupForDotSomethingOperators();

			MDXMember mToLead = o as MDXMember;
			if (mToLead == null)
			{
				throw new ArgumentException(".PrevMember only applies to a member.");
			}

			if (mToLead is MDXCalculatedMember) return null;

			MDXMemberCollection mFound = _requester.GetMembersAtSameLevel(-1, mToLead, SelectionType.FixedList);
			
			if (mFound.Count > 0)
			{
				return mFound[0];
			}
			else 
			{
				return null;
			}
		}

		private object EvaluateNextMember(ExpressionOperator eo)
		{
			object o = SetupForDotSomethingOperators();

			MDXMember mToLead = o as MDXMember;
			if (mToLead == null)
			{
				throw new ArgumentException(".NextMember only applies to a member.");
			}

			if (mToLead is MDXCalculatedMember) return null;

			MDXMemberCollection mFound = _requester.GetMembersAtSameLevel(1, mToLead, SelectionType.FixedList);
			
			if (mFound.Count > 0)
			{
				return mFound[0];
			}
			else 
			{
				return null;
			}
		}

		private object EvaluateLastPeriods(ExpressionOperator eo)
		{
			if (eo.ParameterCount > 2 || eo.ParameterCount < 1)
			{
				throw new ArgumentException("LastPeriods function requires 1 or 2 parameters.");
			}

			// if there are two params, get the period we're calling LastPeriods from
			MDXMember mNow = null;
			object o2;
			if (eo.ParameterCount > 1)
			{
				o2 = _evalStack.Pop();

				mNow = (MDXMember)o2;
				if (mNow == null)
				{
					throw new ArgumentException("Second parameter to LastPeriods must be an MDXMember.");
				}

				// A calculated member has no neighbours at its level, so the result is an empty
				// set rather than an error.
				if (mNow is MDXCalculatedMember) return new MDXSet(); // select against a calc member at this level returns nothing
			}

			// get the numeric constant that says how far back we should go
			object o1 = _evalStack.Pop();

			ExpressionNumericConstant lastBy = (ExpressionNumericConstant)o1;
			if (lastBy == null)
			{
				throw new ArgumentException("First parameter to LastPeriods must be a number.");
			}

			int lastWhere = Convert.ToInt32(lastBy.Value);

			// If a positive integer is used for index, n, the n previous members,
			//  ending with index-expression are included. (This does not include the index-expression)
			// If a negative integer is used for index , (-n), the n members following the index-expression 
			//  (NOT including the index expression) are returned.
			// If index-expression = 0 the empty set is returned
			if (lastWhere == 0) return new MDXSet(); // LastPeriods(0) don't want no periods
			// Moves the count one step toward zero so the span includes the given member.
			// LastPeriods(3) becomes -2, meaning two before through this one; LastPeriods(-3)
			// becomes 2.
			if (lastWhere < 0) lastWhere++; // 0 is not an item in the set done down to -1 otherwise
			else lastWhere--;
			lastWhere = -lastWhere;

			// LastPeriods only applies to members
			//If value-expression is a member expression, the function returns a set of members at the
			//same level that is a member expression that evaluates to the level of the default member. 
			MDXMemberCollection mFound = _requester.GetMembersAtSameLevel(lastWhere, mNow, SelectionType.Periods);
			
			return CreateSetFromMemberCollection(mFound);
		}

		private object EvaluatePeriodsToDate(ExpressionOperator eo)
		{
			MDXLevel mLevel = null;
			MDXMember mMember = null;

			if (eo.ParameterCount > 2)
			{
				throw new ArgumentException("PeriodsToDate can not have more than two parameters.");
			}

			object o2;
			if (eo.ParameterCount == 2)
			{
				o2 = _evalStack.Pop();
				mMember = o2 as MDXMember;
				if (mMember == null)
				{
					throw new ArgumentException("Second parameter to PeriodsToDate must be MDXMember.");
				}
			}

			object o1;
			if (eo.ParameterCount > 0)
			{
				o1 = _evalStack.Pop();
				mLevel = o1 as MDXLevel;
				if (mLevel == null)
				{
					throw new ArgumentException("First parameter to PeriodsToDate must be an MDXLevel.");
				}
			}

			// if the member is a calc member
			if (mMember is MDXCalculatedMember)
			{
				return new MDXSet(); // select against a calc member at this level returns nothing
			}
			
			// PeriodsToDate
			// ... Returns a set of members from the specified level up to and including the specified member.
			MDXMemberCollection mFound = _requester.PeriodsToDate(mLevel, mMember);
			
			return CreateSetFromMemberCollection(mFound);
		}

		private object EvaluateOpeningPeriod(ExpressionOperator eo)
		{
			MDXLevel mLevel = null;
			MDXMember mMember = null;

			if (eo.ParameterCount > 2 || eo.ParameterCount < 1)
			{
				throw new ArgumentException("OpeningPeriod must have one or two parameters. (Does not support a default time level)");
			}

			object o2;
			if (eo.ParameterCount == 2)
			{
				o2 = _evalStack.Pop();
				mMember = o2 as MDXMember;
				if (mMember == null)
				{
					throw new ArgumentException("Second parameter to OpeningPeriod must be MDXMember.");
				}
			}

			object o1;
			if (eo.ParameterCount > 0)
			{
				o1 = _evalStack.Pop();
				mLevel = o1 as MDXLevel;
				if (mLevel == null)
				{
					throw new ArgumentException("First parameter to OpeningPeriod must be an MDXLevel.");
				}
			}

			// change to deal with the defaults - need to know current member state earlier
			if (mMember == null)
			{
				// get the default member
				mMember = _requester.GetDefaultMember(null, mLevel.ParentHierarchy);
			}
	
			// if the member is a calc member
			if (mMember is MDXCalculatedMember)
			{
				return null; // select against a calc member at this level returns nothing
			}

			// OpeningPeriod takes the first descendant at the level from a fixed list;
			// ClosingPeriod uses the leaves selection for the same lookup.
			MDXMemberCollection mFound = _requester.GetDescendants(mMember, mLevel, DescendantsFlags.Self, SelectionType.FixedList);

			MDXMember mReturn = null;

			if (mFound.Count > 0)
			{
				mReturn = mFound[0];
			}

			return mReturn;
		}

		private object EvaluateClosingPeriod(ExpressionOperator eo)
		{
			MDXLevel mLevel = null;
			MDXMember mMember = null;

			if (eo.ParameterCount > 2 || eo.ParameterCount < 1)
			{
				throw new ArgumentException("ClosingPeriod must have one or two parameters. (Does not support a default time level)");
			}

			object o2;
			if (eo.ParameterCount == 2)
			{
				o2 = _evalStack.Pop();
				mMember = o2 as MDXMember;
				if (mMember == null)
				{
					throw new ArgumentException("Second parameter to ClosingPeriod must be MDXMember.");
				}
			}

			object o1;
			if (eo.ParameterCount > 0)
			{
				o1 = _evalStack.Pop();
				mLevel = o1 as MDXLevel;
				if (mLevel == null)
				{
					throw new ArgumentException("First parameter to ClosingPeriod must be an MDXLevel.");
				}
			}

			// change to deal with the defaults - need to know current member state earlier
			if (mMember == null)
			{
				// get the default member
				mMember = _requester.GetDefaultMember(null, mLevel.ParentHierarchy);
			}
	
			// if the member is a calc member
			if (mMember is MDXCalculatedMember)
			{
				return null; // select against a calc member at this level returns nothing
			}

			MDXMemberCollection mFound = _requester.GetDescendants(mMember, mLevel, DescendantsFlags.Self, SelectionType.Leaves);

			MDXMember mReturn = null;

			if (mFound.Count > 0)
			{
				mReturn = mFound[0];
			}

			return mReturn;
		}

		private object EvaluateFilter(ExpressionOperator eo)
		{
			object o2 = _evalStack.Pop();
			object o1 = _evalStack.Pop();
			MDXSet setToFilter = o1 as MDXSet;

			if (setToFilter == null)
			{
				throw new ArgumentException("The first parameter to Filter must be a set.");
			}

			MDXSet returnSet = new MDXSet();
			// The result carries the source hierarchies even when no tuples pass, so an empty
			// result keeps its shape.
			for (int i = 0; i < setToFilter.Hierarchies.Count; i++)
			{
				returnSet.Hierarchies.Add(setToFilter.Hierarchies[i]);
			}

			// A constant condition bypasses per-tuple evaluation: true returns the source set
			// itself, false the empty set.
			if (o2 is ExpressionNumericConstant)
			{
				bool todo = Convert.ToBoolean(((ExpressionNumericConstant)o2).Value);
				if (todo) return setToFilter;
				else return returnSet;
			}

			if (!(o2 is MDXEvaluator))
			{
				throw new ArgumentException("The second parameter to Filter must be a logical expression.");
			}

			MDXEvaluator logicalEvaluator = o2 as MDXEvaluator;

			// One context dictionary is reused and updated per tuple, so the filter expression
			// always sees the current tuple's members.
			Dictionary<MDXDimension, MDXMember> currentMemberContext = GetNewCurrentMemberContext(null);

			logicalEvaluator._cubeName = _cubeName;

			for (int tupleIdx = 0; tupleIdx < setToFilter.Tuples.Count; tupleIdx++)
			{
				ModifyMemberContext(ref currentMemberContext, setToFilter.Tuples[tupleIdx]);
				logicalEvaluator.UpdateCurrentMemberContext(currentMemberContext);

				object result = logicalEvaluator.BlockEvaluate(_dataCache);
				ExpressionNumericConstant logic = (ExpressionNumericConstant)result;
				if (logic == null)
				{
					throw new ArgumentException("The second parameter to Filter must be a logical expression.");
				}

				if (Convert.ToBoolean(logic.Value))
				{
					// Passing tuples are copied so the result does not share tuple instances with
					// the input set.
					returnSet.Tuples.Add(setToFilter.Tuples[tupleIdx].Copy());
				}
			}

			return returnSet;		
		}

		private object EvaluateAvg(ExpressionOperator eo)
		{
			return DoAggregation(eo, AggregationType.Avg);
		}

		private object EvaluateMin(ExpressionOperator eo)
		{
			return DoAggregation(eo, AggregationType.Min);
		}

		private object EvaluateMax(ExpressionOperator eo)
		{
			return DoAggregation(eo, AggregationType.Max);
		}

		private object EvaluateMDXSum(ExpressionOperator eo)
		{
			return DoAggregation(eo, AggregationType.Sum);
		}

		private object EvaluateMedian(ExpressionOperator eo)
		{
			return DoAggregation(eo, AggregationType.Median);
		}

		private object EvaluateVariance(ExpressionOperator eo)
		{
			return DoAggregation(eo, AggregationType.Variance);
		}

		private object EvaluateVarianceP(ExpressionOperator eo)
		{
			return DoAggregation(eo, AggregationType.VarianceP);
		}

		private object EvaluateStdDev(ExpressionOperator eo)
		{
			return DoAggregation(eo, AggregationType.StdDev);
		}

		private object EvaluateStdDevP(ExpressionOperator eo)
		{
			return DoAggregation(eo, AggregationType.StdDevP);
		}

		private object EvaluateOrder(ExpressionOperator eo)
		{
			MDXSet setToReturn = null;
			SortType sortDir = SortType.ASC;

			if (eo.ParameterCount == 3)
			{
				// we have a third paramater
			
				object o3 = _evalStack.Pop();

				ExpressionStringConstant sc = (ExpressionStringConstant)o3;
				if (sc == null)
				{
					throw new ArgumentException("Order expected a string constant for the third parameter and found something else.", "p3");
				}
		
				// Enum.Parse ignores case here and throws on an unknown name; None is rejected
				// explicitly because it would disable sorting.
				sortDir = (SortType)Enum.Parse(typeof(SortType), 
					sc.Value.ToString(), true);
				if (sortDir == SortType.None)
				{
					throw new ArgumentException("Order encountered an unknown sort order flag.", "p3");
				}
			}

			// check for numeric expression
			object o2 = null;

			if (eo.ParameterCount > 1)
			{	
				o2 = _evalStack.Pop();
			}

			// check for set
			object o1 = _evalStack.Pop();

			MDXSet setToOrder = o1 as MDXSet;
			if (setToOrder == null)
			{
				throw new ArgumentException("Order expected the first parameter to be a set but found something else.", "p1");
			}

			// Sets of zero or one tuple are returned as they are, without copying and without
			// evaluating the sort expression.
			if (setToOrder.Tuples.Count < 2) return setToOrder;

			MDXEvaluator valueExpression = null;
			if (o2 != null)
			{
				valueExpression = (MDXEvaluator)o2;
				if (valueExpression == null)
				{
					throw new ArgumentException("The second parameter to Order should be a sub-expression.");
				}
			}

			if (valueExpression != null)
			{
				// The context starts from the first tuple so the first evaluation below needs no
				// ModifyMemberContext call; later tuples modify it in turn.
				Dictionary<MDXDimension, MDXMember> currentMemberContext = GetNewCurrentMemberContext(setToOrder.Tuples[0]);

				valueExpression.UpdateCurrentMemberContext(currentMemberContext);

				valueExpression._cubeName = _cubeName;
				object o = valueExpression.BlockEvaluate(_dataCache);
				// Only the first result decides between string and numeric ordering; every later
				// result is then cast to a string constant.
				if (o is ExpressionStringConstant)
				{
					SortedDictionary<string, List<MDXTuple>> d = new SortedDictionary<string, List<MDXTuple>>();

					List<MDXTuple> l = new List<MDXTuple>();
					l.Add(setToOrder.Tuples[0]);

					d.Add(((ExpressionStringConstant)o).Value.ToString(), l);
					
					for (int tupleIdx = 1; tupleIdx < setToOrder.Tuples.Count; tupleIdx++)
					{
						ModifyMemberContext(ref currentMemberContext, setToOrder.Tuples[tupleIdx]);
						
						valueExpression.UpdateCurrentMemberContext(currentMemberContext);
						o = valueExpression.BlockEvaluate(_dataCache);

						string memberStringValue = ((ExpressionStringConstant)o).Value.ToString();
						if (d.ContainsKey(memberStringValue))
						{
							d[memberStringValue].Add(setToOrder.Tuples[tupleIdx]);
						}
						else
						{
							List<MDXTuple> memberStringList = new List<MDXTuple>();
							memberStringList.Add(setToOrder.Tuples[tupleIdx]);
							d.Add(memberStringValue, memberStringList);
						}
					}

					setToReturn = new MDXSet();

					for (int i = 0; i < setToOrder.Hierarchies.Count; i++)
					{
						setToReturn.Hierarchies.Add(setToOrder.Hierarchies[i]);
					}				

					foreach (KeyValuePair<string, List<MDXTuple>> sortedPair in d)
					{
						foreach (MDXTuple t in sortedPair.Value)
						{
							if (sortDir == SortType.ASC || sortDir == SortType.BASC)
							{ 
								setToReturn.Tuples.Add(t.Copy());
							}
							else
							{
								// descending
								setToReturn.Tuples.Insert(0, t.Copy());
							}
						}
					}

					return setToReturn;
				}
			}

			// OrderSet overwrites this out value; Order uses only the sorted buckets.
			decimal? aggValue = 0;
			SortedDictionary<decimal, List<MDXTuple>> sortedDict = OrderSet(setToOrder, valueExpression, sortDir, AggregationType.Sum, out aggValue);

			setToReturn = new MDXSet();
			for (int i = 0; i < setToOrder.Hierarchies.Count; i++)
			{
				setToReturn.Hierarchies.Add(setToOrder.Hierarchies[i]);
			}				
			
			foreach (KeyValuePair<decimal, List<MDXTuple>> sortedPair in sortedDict)
			{
				foreach (MDXTuple t in sortedPair.Value)
				{
					setToReturn.Tuples.Add(t.Copy());
				}
			}

			return setToReturn;
		}

		/// <summary>
		/// Walks the set once, evaluating each tuple's value under its own member context, buckets
		/// tuples by that value for ordering and accumulates the requested aggregate into aggValue.
		/// </summary>
		private SortedDictionary<decimal, List<MDXTuple>> OrderSet(MDXSet setToOrder, MDXEvaluator valueExpression, SortType sortDir, AggregationType aggType, out decimal? aggValue)
		{
			SortedDictionary<decimal, List<MDXTuple>> returnDict = null;

			// Descending orders use a reversed comparer so enumerating the dictionary yields
			// largest keys first; ties keep set order inside each key's list.
			if (sortDir == SortType.BDESC || sortDir == SortType.DESC)
			{
				returnDict = new SortedDictionary<decimal, List<MDXTuple>>(new Collections.Generic.ReverseComparer<decimal>());
			}
			else
			{
				returnDict = new SortedDictionary<decimal, List<MDXTuple>>();
			}

			List<decimal> allVals = new List<decimal>();

			decimal runningSum = 0;
			decimal runningSumSquared = 0;
			// The set is not modified inside the loop, so this count holds for every iteration.
			int sumCount = setToOrder.Tuples.Count; // get an initial count so that we don't have to recount it for avg
			int cellCount = 0; // how many cells actually have values?
			decimal min = decimal.MaxValue;
			decimal max = decimal.MinValue;
			Dictionary<MDXDimension, MDXMember> currentMemberContext = GetNewCurrentMemberContext(null);

			if (valueExpression != null)
			{
				valueExpression._cubeName = _cubeName;
			}

			for (int tupleIndex = 0; tupleIndex < sumCount; tupleIndex++)
			{
				object valueToOrderWith = null;
				if (valueExpression != null)
				{
					ModifyMemberContext(ref currentMemberContext, setToOrder.Tuples[tupleIndex]);
					
					valueExpression.UpdateCurrentMemberContext(currentMemberContext);
					valueToOrderWith = valueExpression.BlockEvaluate(_dataCache);
				}

				ExpressionNumericConstant enc = null;

				if (valueToOrderWith == null)
				{
					// if we don't have a valueExpression then pull the value from the cube
					enc = GetCellValue(setToOrder.Tuples[tupleIndex]) as ExpressionNumericConstant;
				}
				else
				{				
					// if we're here the valueExpression is probably sitting there
					// make sure value expression is tuple and then do this on the current cue state!!!!!!!!
					// there's no way this is thread safe!

					// we have to handle 4 cases: MDXMember, Tuple that's a subtuple of setToOrder.Tuples[tupleIndex],
					//  a number, and a tuple that's identical to setToOrder.Tuples[tupleIndex]

					if (valueToOrderWith is MDXMember)
					{
						// A bare member is wrapped in a one-member tuple so it takes the same
						// merge-and-lookup path as a tuple.
						MDXTuple memberTuple = new MDXTuple();
						memberTuple.Members.Add(valueToOrderWith as MDXMember);
						valueToOrderWith = memberTuple;
					}

					if (valueToOrderWith is MDXTuple)
					{
						// ok we've got a tuple that may or may not have all the members represented
						//  it should be the shorter of the warring factions, but if it's not cool
						MDXTuple vto = valueToOrderWith as MDXTuple;
						// The value tuple is filled out with the members of the tuple being
						// ordered, so a member or partial tuple is read at that tuple's
						// coordinates.
						vto.MergeTuple(setToOrder.Tuples[tupleIndex]);

						// so what tuple the hell to we use to get the value from the cube? GetCellValue
						// handles that (stolen from modified cube)
						enc = GetCellValue(vto) as ExpressionNumericConstant;
					}

					if (valueToOrderWith is ExpressionNumericConstant)
					{
						enc = valueToOrderWith as ExpressionNumericConstant;
					}
				}

				// A null enc means the value expression produced something other than a member,
				// tuple or number; a nil cell arrives as a non-null constant with a null Value
				// instead.
				if (enc == null) // can't be just != null since Convert.ToDecimal below will fail if enc = nil/na
				{
					throw new ArgumentException("Value sub-expression was not of expected type while ordering a set.");
				}
				
				// Nil or NA cells keep v at zero, so they are ordered with the zero-valued tuples
				// but are excluded from cellCount, sums, min, max and the median list.
				decimal v = 0; // just hold this so we don't have to convert further down
				if (enc.Value != null)
				{
					v = Convert.ToDecimal(enc.Value);
					// don't count nil/na - which are returned when enc.Value == null
					cellCount++;
					runningSum += v;
					if (aggType == AggregationType.Variance || aggType == AggregationType.VarianceP 
						|| aggType == AggregationType.StdDev || aggType == AggregationType.StdDevP)
					{
						runningSumSquared += (decimal)System.Math.Pow((double)v, 2);
					}
					
					if (v > max)
					{
						max = v;
					}

					if (v < min)
					{
						min = v;
					}

					if (aggType == AggregationType.Median)
					{
						allVals.Add(v);
					}
				}

				// nil/na values are ordered with a key of decimal zero

				if (sortDir != SortType.None)
				{
					if (returnDict.ContainsKey(v))
					{
						returnDict[v].Add(setToOrder.Tuples[tupleIndex]);
					}
					else
					{
						List<MDXTuple> l = new List<MDXTuple>();
						l.Add(setToOrder.Tuples[tupleIndex]);
						returnDict.Add(v, l);
					}
				}
			}

			aggValue = null;

			// When every cell is nil or NA, aggValue stays null rather than zero, so the caller
			// can tell an empty aggregate from a real zero.
			if (cellCount > 0)
			{
				if (aggType == AggregationType.Avg)
				{
					aggValue = runningSum / cellCount;
				}
				else if (aggType == AggregationType.Max)
				{
					if (max > decimal.MinValue)
					{
						aggValue = max;
					}
				}
				else if (aggType == AggregationType.Min)
				{
					if (min < decimal.MaxValue)
					{
						aggValue = min;
					}
				}
				else if (aggType == AggregationType.Sum)
				{
					aggValue = runningSum;
				}
				else if (aggType == AggregationType.Median)
				{
					allVals.Sort(delegate(decimal valLeft, decimal valRight) { return valLeft.CompareTo(valRight); });
					// Median index is taken from cellCount, which equals allVals.Count because
					// both grow together only for non-nil cells. Five values pick index 2; four
					// values average indexes 2 and 1.
					decimal medVal = allVals[cellCount/2];
					if ((cellCount % 2) == 0)
					{
						medVal += allVals[(cellCount/2) - 1];
						medVal /= 2;
					}

					aggValue = medVal;
				}
				else if (aggType == AggregationType.Variance || aggType == AggregationType.VarianceP
						|| aggType == AggregationType.StdDev || aggType == AggregationType.StdDevP)
				{
					decimal avg = runningSum / cellCount;
					// Population variance as mean of squares minus square of mean; e.g. values 2
					// and 4 give (4+16)/2 - 3^2 = 1.
					aggValue = runningSumSquared / cellCount - (decimal)System.Math.Pow((double)avg, 2);

					if ((aggType == AggregationType.Variance || aggType == AggregationType.StdDev) && cellCount > 1)
					{
						// initially calculates the variance based on the cell count - but "unbiased" is actually going
						//  to be more relevant - so we get the "Sum Squared --> sum the squaring of [(each value) - (avg)]" then
						//  divide by (cell count - 1)
						aggValue = (aggValue * cellCount) / (cellCount - 1m);
					}

					if (aggType == AggregationType.StdDev || aggType == AggregationType.StdDevP)
					{
						aggValue = (decimal?)System.Math.Sqrt((double)aggValue.Value);
					}
				}
			}

			return returnDict;
		}

		private object EvaluateStrToSet(ExpressionOperator eo)
		{
			object retObj = null;
			bool validFlagParam = false;

			if (eo.ParameterCount == 2)
			{
				// check into the param flag
				object o2 = _evalStack.Pop();

				ExpressionStringConstant sc = (ExpressionStringConstant)o2;
				if (sc == null)
				{
					throw new ArgumentException("StrToSet expected a string constant for the second parameter and found something else.", "p2");
				}

				string flag = sc.Value.ToString();

				// we currently deal with only one flag - "CONSTRAINED" - which does validation on parsing of the MDX
				if (string.Compare(flag, "constrained", StringComparison.InvariantCultureIgnoreCase) != 0)
				{
					throw new ArgumentException("Only the CONSTRAINED flag is supported.", "p2");
				}

				validFlagParam = true;
			}

			// check for set string
			object o1 = _evalStack.Pop();

			ExpressionStringConstant scSet = (ExpressionStringConstant)o1;
			if (scSet == null)
			{
				throw new ArgumentException("StrToSet expected a string constant for the first parameter and found something else.", "p1");
			}

			string setString = scSet.Value.ToString();
			// With CONSTRAINED the string is parsed under validation; the final true asks for a
			// set rather than a tuple.
			retObj = CreateTupleOrSetFromString(setString, validFlagParam, true);

			return retObj;
		}

		private object EvaluateStrToValue(ExpressionOperator eo)
		{
            bool validFlagParam = false;
			if (eo.ParameterCount == 2)
			{
				// check into the param flag
				object o2 = _evalStack.Pop();

				ExpressionStringConstant sc = (ExpressionStringConstant)o2;
				if (sc == null)
				{
					throw new ArgumentException("StrToValue expected a string constant for the second parameter and found something else.", "p2");
				}

				string flag = sc.Value.ToString();

				// we currently deal with only one flag - "CONSTRAINED" - which does validation on parsing of the MDX
				if (string.Compare(flag, "constrained", StringComparison.InvariantCultureIgnoreCase) != 0)
				{
					throw new ArgumentException("Only the CONSTRAINED flag is supported.", "p2");
				}

				validFlagParam = true;
			}

			// check for expression string
			object o1 = _evalStack.Pop();

			ExpressionStringConstant expressionString = (ExpressionStringConstant)o1;
			if (expressionString == null)
			{
				throw new ArgumentException("StrToValue expected a string constant for the first parameter and found something else.", "p1");
			}

			string retrievedExpressionString = expressionString.Value.ToString();
			// With CONSTRAINED the string is not evaluated and is converted directly to a number
			// below.
			object returnedResult = expressionString;

            if (!validFlagParam)
            {
				// now create a new Expression and load it - then get the elements from it
				Expression expr = new Expression();
				expr.LoadExpression(retrievedExpressionString, Expression.SyntaxTypes.MDX);
				List<ExpressionElement> mdxExpressionElements = expr.GetExpressionElements();

				// now create a new mdx evaluator
				MDXEvaluator strEvaluator = new MDXEvaluator(mdxExpressionElements
						, _requester, _cubeName, _slicerMap, _setRPNLists, _setEvalResults, _calculatedMembers);
					
				// set the member name to be what this thing is set to
				strEvaluator.MemberNameType = _memberNameType;
				// The nested evaluator shares the calculated-cell stack and name style so nested
				// calculations resolve as they do here.
				strEvaluator.CalculatedCellStack = _calculatedCellStack;
            
				// don't forget to set the current context to what it is here - default set to all defaults
				strEvaluator.UpdateCurrentMemberContext(GetNewCurrentMemberContext(null));

				// fire it off - preserve the state of this evaluator
				returnedResult = strEvaluator.CalcEvaluate(_dataCache);
			}
				
			// what do we get back? a tuple?
			if (returnedResult is ExpressionNumericConstant)
			{
				return returnedResult;
			}
			else if (returnedResult is ExpressionStringConstant)
			{
				// parse it back to a number
				// Have to use a period for decimal place since this obviously ignores a 
				// "custom" regional context
				System.Globalization.CultureInfo c = System.Globalization.CultureInfo.InvariantCulture;
				decimal dVal = System.Convert.ToDecimal(((ExpressionStringConstant)returnedResult).Value, c.NumberFormat);

				// convert it back to a number
				ExpressionNumericConstant enc = new ExpressionNumericConstant();
				enc.Value = dVal;
				return enc;
			}
			else
			{
				throw new System.ArgumentException("String expression can not be converted to a value in StrToValue.");
			}
		}
	}
}

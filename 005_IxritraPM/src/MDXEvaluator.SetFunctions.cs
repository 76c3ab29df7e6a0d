/*
 * Implements the MDX member, set, navigation and string functions for the evaluator. Each Evaluate
 * method pops its arguments from the shared evaluation stack, where the last argument is on top,
 * so optional trailing arguments are popped and checked first. Arguments are type-checked, then
 * the work goes to the requester for metadata (ancestors, descendants, properties, dimensions), to
 * MDXSet operations, or to shared helpers such as GetConstantValue and GetCousin. Calculated
 * members are handled locally in several places because they are not passed to the requester.
 * Results are sets, members, or ExpressionStringConstant and ExpressionNumericConstant values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ixritra.PM.Database;

namespace Ixritra.PM
{
	/// <summary>
	/// Identifies and evaluates supported MDX functions.
	/// </summary>
	public partial class MDXEvaluator : Evaluator
	{
		/// <summary>
		/// Handles StrToMember(string [, CONSTRAINED]). With two parameters the flag is on top of
		/// the stack, so it is popped before the member string; any flag text other than
		/// "constrained" (any case) is rejected. For StrToMember("[Time].[2003]", CONSTRAINED) the
		/// stack top is "CONSTRAINED", then the member string, and CreateMemberFromString receives
		/// constrained = true.
		/// </summary>
		private object EvaluateStrToMember(ExpressionOperator eo)
		{
			bool constrained = false;
		
			if (eo.ParameterCount == 2)
			{
				object p2 = _evalStack.Pop();
				ExpressionStringConstant esc2 = (ExpressionStringConstant)p2;
				if (esc2 == null)
 				{
					throw new ArgumentException("StrToMember expected a string constant for the second parameter and found something else.", "p2");
				}
				string flag = esc2.Value.ToString();
				if (String.Compare(flag, "constrained", StringComparison.InvariantCultureIgnoreCase) != 0)
				{
					throw new ArgumentException("Only the CONSTRAINED flag is supported.", "p2");
				}
				constrained = true;
			}

			object p1 = _evalStack.Pop();
			ExpressionStringConstant esc1 = (ExpressionStringConstant)p1;
			if (esc1 == null)
			{
				throw new ArgumentException("StrToMember expected a string constant for the first parameter and found something else.", "p1");
			}
			return this.CreateMemberFromString(esc1, constrained);
		}

		/// <summary>
		/// Builds the member with the constrained flag always on, then wraps it in a one-member
		/// set, because NameToSet must return a set rather than a member.
		/// </summary>
		private object EvaluateNameToSet(ExpressionOperator eo)
		{
			object p1 = _evalStack.Pop();
			ExpressionStringConstant esc1 = (ExpressionStringConstant)p1;
			if (esc1 == null)
			{
				throw new ArgumentException("NameToSet expected a string constant for the first parameter and found something else.", "p1");
			}
			MDXMember member = this.CreateMemberFromString(esc1, true);
			List<MDXMember> members = new List<MDXMember>();
			members.Add(member);
			MDXSet ret = new MDXSet(members);
			return ret;
		}

		/// <summary>
		/// Follows the same flag and string popping order as StrToMember, but hands the raw text to
		/// CreateTupleOrSetFromString, passing false as its third argument.
		/// </summary>
		private object EvaluateStrToTuple(ExpressionOperator eo)
		{
			object obj = null;

			bool constrained = false;

			if (eo.ParameterCount == 2)
			{
				object p2 = _evalStack.Pop();
				ExpressionStringConstant esc2 = (ExpressionStringConstant)p2;
				if (esc2 == null)
				{
					throw new ArgumentException("StrToTuple expected a string constant for the second parameter and found something else.", "p2");
				}
				string flag = esc2.Value.ToString();
				if (String.Compare(flag, "constrained", StringComparison.InvariantCultureIgnoreCase) != 0)
				{
					throw new ArgumentException("Only the CONSTRAINED flag is supported.", "p2");
				}
				constrained = true;
			}

			object p1 = _evalStack.Pop();
			ExpressionStringConstant esc1 = (ExpressionStringConstant)p1;
			if (esc1 == null)
			{
				throw new ArgumentException("StrToTuple expected a string constant for the first parameter and found something else.", "p1");
			}
			string tupleString = esc1.Value.ToString();
			obj = this.CreateTupleOrSetFromString(tupleString, constrained, false);
			return obj;
		}
		/// <summary>
		/// The six Top and Bottom functions share DoTopCount. The boolean picks the top (true) or
		/// bottom (false) end, and CountType picks whether the limit is a tuple count, a percentage
		/// or a running sum.
		/// </summary>
		private object EvaluateTopCount(ExpressionOperator eo) {
			return DoTopCount(eo, true, CountType.Count);
		}

		private object EvaluateTopPercent(ExpressionOperator eo) {
			return DoTopCount(eo, true, CountType.Percent);
		}

		private object EvaluateTopSum(ExpressionOperator eo) {
			return DoTopCount(eo, true, CountType.Sum);
		}

		private object EvaluateBottomCount(ExpressionOperator eo) {
			return DoTopCount(eo, false, CountType.Count);
		}

		private object EvaluateBottomPercent(ExpressionOperator eo) {
			return DoTopCount(eo, false, CountType.Percent);
		}

		private object EvaluateBottomSum(ExpressionOperator eo) {
			return DoTopCount(eo, false, CountType.Sum);
		}
		
		/// <summary>
		/// Handles Member.Properties("name"). The property name is popped first, then
		/// SetupForDotSomethingOperators supplies the member the function is applied to. Standard
		/// names are answered from the member's own fields, and any other name is looked up among
		/// the member's stored properties. The result is always a string constant.
		/// </summary>
		private object EvaluateProperties(ExpressionOperator eo) {
			object prop = _evalStack.Pop();
			ExpressionStringConstant propString = (ExpressionStringConstant)prop;

			object member = SetupForDotSomethingOperators();
			MDXMember obj = member as MDXMember;
			if (propString == null) {
				throw new ArgumentException("The argument to the Properties function must be a string.");
			}
			if (obj == null) {
				throw new ArgumentException("The Properties function can only be applied to a Member.");
			}
			bool isCalculatedMember = (obj is MDXCalculatedMember);
			// Properties are loaded lazily, only when the collection has not been filled yet.
			// Calculated members are skipped because their properties are not fetched from the
			// requester.
			if (!isCalculatedMember && obj.Properties == null) {
				_requester.FillProperties(obj);
			}

			string propertyName = propString.Value.ToString();

			// Starts as an empty string, so a missing description, an unset property value or an
			// unknown property on a calculated member all yield "".
			ExpressionStringConstant retVal = new ExpressionStringConstant();
			retVal.Value = string.Empty;
			// Each standard-name branch refreshes the member through RetrieveMemberInfo before
			// reading the field. Calculated members skip this step and use whatever they already
			// hold.
			if  (string.Compare(propertyName, "CAPTION", true) == 0
				|| string.Compare(propertyName, "MEMBER_CAPTION", true) == 0) {
				if (!isCalculatedMember) {
					_requester.RetrieveMemberInfo(obj);
				}
				retVal.Value = obj.Caption;
				return retVal;
			}
			if  (string.Compare(propertyName, "NAME", true) == 0
				|| string.Compare(propertyName, "MEMBER_NAME", true) == 0) {
				if (!isCalculatedMember) {
					_requester.RetrieveMemberInfo(obj);
				}
				retVal.Value = obj.Name;
				return retVal;
			}
			if  (string.Compare(propertyName, "DESCRIPTION", true) == 0) {
				if (!isCalculatedMember) {
					_requester.RetrieveMemberInfo(obj);
				}
				if (obj.Description != null) {
					retVal.Value = obj.Description;
				}
				return retVal;
			}
			if  (string.Compare(propertyName, "MEMBER_UNIQUE_NAME", true) == 0) {
				if (!isCalculatedMember) {
					_requester.RetrieveMemberInfo(obj);
				}
				retVal.Value = obj.UniqueName;
				return retVal;
			}
			// Calculated members have no stored property collection, so any non-standard property
			// name returns the empty string instead of throwing.
			if (isCalculatedMember) {
				return retVal;
			}
			// Resolves the requested name to a property definition, then matches it against the
			// member's properties by unique name, ignoring case under the current culture. A
			// missing match throws rather than returning "".
			MDXProperty p = _requester.GetPropertyObject(propertyName);
			bool found = false;
			foreach (MDXProperty prop2 in obj.Properties) {
				if (string.Compare(prop2.UniqueName, p.UniqueName, StringComparison.CurrentCultureIgnoreCase) == 0) {
					if (prop2.Value != null) {
						retVal.Value = prop2.Value.ToString();
					}
					found = true;
					break;
				}
			}
			if (!found) {
				throw new ArgumentException("Property " + propertyName + " does not exist on member " + obj.UniqueName);
			}
			return retVal;
		}

		/// <summary>
		/// Head(set [, count]) defaults to one tuple when no count is given and takes tuples from
		/// position 0.
		/// </summary>
		private object EvaluateHead(ExpressionOperator eo)
		{
			if (eo.ParameterCount < 1 || eo.ParameterCount > 2)
			{
				throw new ArgumentException("Head must have one or two parameters.");
			}

			int count = 1;

			if (eo.ParameterCount == 2)
			{
				object p2 = _evalStack.Pop();
				ExpressionNumericConstant enc2 = (ExpressionNumericConstant)p2;
				if (enc2 == null)
 				{
					throw new ArgumentException("Second parameter to Head must be a count.");
				}
				count = Convert.ToInt32(enc2.Value);
 			}

			object p1 = _evalStack.Pop();
			MDXSet set1 = (MDXSet)p1;
			if (set1 == null)
			{
				throw new ArgumentException("First parameter to Head must be an MDXSet.");
			}
			
			MDXSet ret = set1.Subset(0, count);

			return ret;
		}
		
		/// <summary>
		/// Subset(set, start [, count]) pops the count, then the start, then the set. Start is a
		/// zero-based position handed straight to MDXSet.Subset.
		/// </summary>
		private object EvaluateSubset(ExpressionOperator eo)
		{
			if (eo.ParameterCount < 2 || eo.ParameterCount > 3)
			{
				throw new ArgumentException("Subset must have two or three parameters.");
			}

			int count = 1;

			bool countSpecified = false;
			if (eo.ParameterCount == 3)
			{
				object p3 = _evalStack.Pop();
				ExpressionNumericConstant enc3 = (ExpressionNumericConstant)p3;
				if (enc3 == null)
 				{
					throw new ArgumentException("Third parameter to Subset must be a count.");
				}
				count = Convert.ToInt32(enc3.Value);
				countSpecified = true;
 			}

			int start = 0;
			object p2 = _evalStack.Pop();
			ExpressionNumericConstant enc2 = (ExpressionNumericConstant)p2;
			if (enc2 == null)
			{
				throw new ArgumentException("Second parameter to Subset must be the start position.");
 			}
			start = Convert.ToInt32(enc2.Value);
			
			object p1 = _evalStack.Pop();
			MDXSet set1 = (MDXSet)p1;
			if (set1 == null)
			{
				throw new ArgumentException("First parameter to Subset must be an MDXSet.");
			}

			// Without a count, the whole size of the set is passed as the count. For example,
			// Subset(set, 2) on a 5-tuple set calls Subset(2, 5).
			if (!countSpecified)
			{
				count = set1.Tuples.Count;
			}
			MDXSet ret = set1.Subset(start, count);

			return ret;
		}

		/// <summary>
		/// Tail(set [, count]) defaults to one tuple and converts the request into a start position
		/// for MDXSet.Subset.
		/// </summary>
		private object EvaluateTail(ExpressionOperator eo)
		{
			if (eo.ParameterCount < 1 || eo.ParameterCount > 2)
			{
				throw new ArgumentException("Tail must have one or two parameters.");
			}

			int count = 1;

			if (eo.ParameterCount == 2)
			{
				object p2 = _evalStack.Pop();
				ExpressionNumericConstant enc2 = (ExpressionNumericConstant)p2;
				if (enc2 == null)
				{
					throw new ArgumentException("Second parameter to Tail must be a count.");
				}
				count = Convert.ToInt32(enc2.Value);
 			}

			object p1 = _evalStack.Pop();
			MDXSet set1 = (MDXSet)p1;
			if (set1 == null)
			{
				throw new ArgumentException("First parameter to Tail must be an MDXSet.");
			}

			// The start is the set size minus the count, clamped at 0. For example, 5 tuples with
			// count 2 give start 3, which means tuples 3 and 4. A count of 7 gives start 0 and
			// still passes 7 as the count.
			int setCount = set1.Tuples.Count;
			int setStart = setCount - count;
			if (setStart < 0) {
				setStart = 0;
			}
			MDXSet ret = set1.Subset(setStart, count);

			return ret;
		}

		/// <summary>
		/// Returns the member and its ancestors as a set, built from the collection returned by the
		/// requester.
		/// </summary>
		private object EvaluateAscendants(ExpressionOperator eo)
		{
			object p1 = _evalStack.Pop();
			MDXMember member1 = p1 as MDXMember;
			if (member1 == null)
			{
				throw new ArgumentException("Argument to EvaluateAscendants must be an MDXMember.");
			}
			MDXMemberCollection mmc;
			// A calculated member is not passed to the requester. Its parent's ascendants are
			// fetched instead and the member is inserted at the front. When it has no parent, the
			// result is a set holding only the member.
			if (member1 is MDXCalculatedMember) {
				if (member1.Parent == null) {
					mmc = new MDXMemberCollection();
				} else {
					mmc = _requester.GetAscendants(member1.Parent);
				}
				mmc.Insert(0, member1);
			} else {
				mmc = _requester.GetAscendants(member1);
			}
			return CreateSetFromMemberCollection(mmc);
		}
		
		/// <summary>
		/// Ancestor(member, level or distance). The second argument may be a level or a numeric
		/// distance. Any other value leaves the distance at 0 and the level null, which asks for
		/// distance 0.
		/// </summary>
		private object EvaluateAncestor(ExpressionOperator eo) {
			if (eo.ParameterCount != 2)
			{
				throw new ArgumentException("Ancestor function must have 2 parameters.", "eo");
			}
			int count = 0;
			MDXLevel level = null;
			object o2 = _evalStack.Pop();
			MDXLevel o2Level = o2 as MDXLevel;
			if (o2Level == null) {
				ExpressionNumericConstant count2 = o2 as ExpressionNumericConstant;
				if (count2 != null) {
					count = Convert.ToInt32(count2.Value);
				}
			} else {
				level = o2Level;
			}
			
			object p1 = _evalStack.Pop();
			MDXMember member1 = (MDXMember)p1;
			if (member1 == null)
			{
				throw new ArgumentException("First parameter to Ancestor must be an MDXMember");
			}
			// For a calculated member, distance 0 or a level equal to the member's own level
			// returns the member itself. A parentless member has no ancestor, so null is returned.
			// Otherwise the search moves one step up and reduces the distance by one: a calculated
			// member with distance 2 becomes a request for distance 1 from its parent.
			if (member1 is MDXCalculatedMember) {
				if (level == null && count == 0) {
					return member1;
				}
				if (level != null && member1.ParentLevel.UniqueName == level.UniqueName) {
					return member1;
				}
				if (member1.Parent == null) {
					return null;
				}
				member1 = member1.Parent;
				count--;
			}
			MDXMember mm;
			if (level != null) {
				mm = _requester.GetAncestor(member1, level);
			} else {
				mm = _requester.GetAncestor(member1, count);
			}
			return mm;
		}
		
		/// <summary>
		/// Reuses Ancestor with the same stacked arguments and wraps the result in a set. A null
		/// ancestor gives an empty set.
		/// </summary>
		private object EvaluateAncestors(ExpressionOperator eo)
		{
			MDXMember member = (MDXMember)EvaluateAncestor(eo);
			List<MDXMember> mmList = new List<MDXMember>();
			if (member != null) {
				mmList.Add(member);
			}
			MDXSet ret = new MDXSet(mmList);
			return ret;
		}
		
		/// <summary>
		/// Cousin(member, ancestor). The ancestor is popped first. Both members are refreshed
		/// before GetCousin, because GetCousin relies on their level depths and parents.
		/// </summary>
		private object EvaluateCousin(ExpressionOperator eo) {
			if (eo.ParameterCount != 2)
			{
				throw new ArgumentException("Cousin function must have 2 parameters.", "eo");
			}
			
			object p2 = _evalStack.Pop();
			MDXMember ancestorMember = p2 as MDXMember;
			if (ancestorMember == null)
			{
				throw new ArgumentException("Second parameter to cousin must be a member.", "eo");
			}

			object p1 = _evalStack.Pop();
			MDXMember member = p1 as MDXMember;
			if (member == null)
			{
				throw new ArgumentException("First parameter to cousin must be a member.", "eo");
			}

			// A calculated member has no position among stored siblings, so no cousin is produced
			// and null is returned.
			if (member is MDXCalculatedMember) {
				return null;
			}
			_requester.RetrieveMemberInfo(member);
			_requester.RetrieveMemberInfo(ancestorMember);
			return GetCousin(member, ancestorMember);
		}
		
		/// <summary>
		/// ParallelPeriod(level, lag, member) pops the member, then the lag, then the level. It
		/// finds the member's ancestor at the given level and shifts it by the lag along that
		/// level. The member's position under the old ancestor is then located under the shifted
		/// ancestor.
		/// </summary>
		private object EvaluateParallelPeriod(ExpressionOperator eo) {
			if (eo.ParameterCount != 3)
			{
				throw new ArgumentException("ParallelPeriod function must have 3 parameters.", "eo");
			}

			object p3 = _evalStack.Pop();
			MDXMember member3 = p3 as MDXMember;
			if (member3 == null)
			{
				throw new ArgumentException("Third parameter to ParallelPeriod must be a member.", "eo");
			}

			object p2 = _evalStack.Pop();
			ExpressionNumericConstant lag2 = p2 as ExpressionNumericConstant;
			if (lag2 == null)
			{
				throw new ArgumentException("Second parameter to ParallelPeriod must be a number.", "eo");
			}

			object p1 = _evalStack.Pop();
			MDXLevel level1 = p1 as MDXLevel;
			if (level1 == null)
			{
				throw new ArgumentException("First parameter to ParallelPeriod must be a level.", "eo");
			}

			if (member3 is MDXCalculatedMember) {
				return null;
			}
			
			MDXMember parentMember = _requester.GetAncestor(member3, level1);
			if (parentMember == null) {
				throw new ArgumentException("Can't get ancestor of member " + member3.UniqueName + " at level " + level1.UniqueName);
			}
			// The lag is negated and passed with SelectionType.Lag. An empty result means the
			// shift runs past the members of that level, so the call fails with
			// IndexOutOfRangeException.
			MDXMemberCollection mmc = _requester.GetMembersAtSameLevel(-Convert.ToInt32(lag2.Value), parentMember, SelectionType.Lag);
			if (mmc.Count == 0) {
				throw new IndexOutOfRangeException("Second parameter to ParallelPeriod is out of range.");
			}
			_requester.RetrieveMemberInfo(member3);
			// When the member is itself at the requested level, the shifted ancestor is the
			// answer. Otherwise GetCousin walks back down to the same relative position, for
			// example from a month in 2003 to the month in the same position in the year the lag
			// points to.
			if (member3.LevelDepth == mmc[0].LevelDepth) {
				return mmc[0];
			}
			return GetCousin(member3, mmc[0]);
		}
		
		/// <summary>
		/// Finds the member under ancestorMember that sits in the same relative position as member
		/// does under its own ancestor at that depth. The ancestor must be strictly shallower than
		/// the member, otherwise the call throws.
		/// </summary>
		private MDXMember GetCousin(MDXMember member, MDXMember ancestorMember) {
			int siblingDiff = member.LevelDepth - ancestorMember.LevelDepth;
			if (siblingDiff <= 0) {
				throw new ArgumentException("The second member of Cousin must be at a higher level than the first member.");
			}
			
			// Holds one child index per level between the two depths. The slot at index 0 is for
			// the level just below the ancestor, and the last slot is for the member's own level.
			int[] siblingOffsets = new int[siblingDiff];
			MDXMember parent = member;
			// Walks up from the member, filling offsets from the deepest level to the shallowest.
			// At each step it records the node's zero-based index among the children of its
			// parent, as listed by GetDescendants at depth 1.
			for (int i = siblingDiff - 1; i >= 0; i--) {
				MDXMemberCollection siblings = _requester.GetDescendants(parent.Parent, 1, DescendantsFlags.SelfBeforeAfter, SelectionType.Index);
				int memberIndex = siblings.IndexOf(parent);
				if (memberIndex < 0) {
					throw new InvalidOperationException("Unable to find member " + parent.UniqueName + " under member " + parent.Parent.UniqueName);
				}
				siblingOffsets[i] = memberIndex;
				parent = parent.Parent;
			}
			// Walks down from ancestorMember and picks, at each level, the child with the recorded
			// index. For example, with offsets [1, 2], it takes the second child, then that
			// child's third child. The call throws when the target parent has too few children.
			parent = ancestorMember;
			for (int i = 0; i < siblingDiff; i++) {
				MDXMemberCollection descendants = _requester.GetDescendants(parent, 1, DescendantsFlags.SelfBeforeAfter, SelectionType.Index);
				if (descendants.Count <= siblingOffsets[i]) {
					throw new ArgumentException("No member exists in the same position under " + ancestorMember.UniqueName);
				}
				parent = descendants[siblingOffsets[i]];
			}
			return parent;
		}

		/// <summary>
		/// Generate(set, block [, delimiter]) runs the block once per tuple of the input set. It
		/// unions the results when the block yields sets, and joins them with the delimiter when it
		/// yields strings. An empty input set is returned unchanged.
		/// </summary>
		private object EvaluateGenerate(ExpressionOperator eo)
		{
			object ret = null;
			
			string delimiter = string.Empty;
			if (eo.ParameterCount == 3)
			{
				object p3 = _evalStack.Pop();
				ExpressionStringConstant p3sc = (ExpressionStringConstant)p3;
				if (p3sc == null)
 				{
					throw new ArgumentException("Generate expected a string constant for the third parameter and found something else.", "p3");
				}
				delimiter = p3sc.Value.ToString();
			}

			// The block arrives either as a nested MDXEvaluator, which is evaluated per tuple, or
			// as a value that was already computed and is reused for every tuple.
			object p2 = _evalStack.Pop();

			object p1 = _evalStack.Pop();
			MDXSet inputSet1 = p1 as MDXSet;
			if (inputSet1 == null)
			{
				throw new ArgumentException("Generate expected the first parameter to be a set but found something else.", "p1");
			}
			if (inputSet1.Tuples.Count < 1) {
				return inputSet1;
			}

			StringBuilder sb = new StringBuilder();
			MDXSet inputSet2 = new MDXSet();
			bool allFlag = false;
			for (int i = 0; i < inputSet1.Tuples.Count; i++) {
				object block = p2;
				// Before each evaluation, the nested evaluator gets this evaluator's cube name and
				// a current-member context built from the tuple, so expressions like CurrentMember
				// resolve to that tuple.
				if (p2 is MDXEvaluator) {
					MDXEvaluator ev = p2 as MDXEvaluator;
					ev._cubeName = this._cubeName;
					ev.UpdateCurrentMemberContext(GetNewCurrentMemberContext(inputSet1.Tuples[i]));
					block = ev.BlockEvaluate(_dataCache);
				}
				if (block is MDXSet) {
					// For set results, a delimiter equal to ALL (any case) is detected on the
					// first tuple and makes every union keep duplicates.
					if (i == 0 && !string.IsNullOrEmpty(delimiter) && string.Compare(delimiter, "ALL", StringComparison.InvariantCultureIgnoreCase) == 0) {
						allFlag = true;
					}
					MDXSet set2 = block as MDXSet;
					inputSet2 = inputSet2.Union(set2, allFlag);
					ret = inputSet2;
				} else if (block is ExpressionStringConstant) {
					// Strings are joined with the delimiter placed between pieces only. For
					// example, "a", "b" and "c" with ", " produce "a, b, c".
					if (i > 0) {
						sb.Append(delimiter);
					}
					sb.Append((block as ExpressionStringConstant).Value.ToString());
					ret = sb;
				} else {
					throw new ArgumentException("Generate expected the second parameter to be a set or string expression but found something else.", "p2");
				}
			}
			if (ret is StringBuilder) {
				ret = (ret as StringBuilder).ToString();
			}
			return ret;
		}
		
		/// <summary>
		/// Intersect(set1, set2 [, ALL]). The optional third argument must be the text ALL (any
		/// case, ordinal comparison), and it is passed to MDXSet.Intersect as the all flag.
		/// </summary>
		private object EvaluateIntersect(ExpressionOperator eo)
		{
			if (eo.ParameterCount < 2 || eo.ParameterCount > 3)
			{
				throw new ArgumentException("Intersect requires 2 or 3 parameters.");
			}

			bool all = false;
			if (eo.ParameterCount == 3)
			{
				object p3 = _evalStack.Pop();
				ExpressionStringConstant esc3 = (ExpressionStringConstant)p3;
				if (esc3 == null || String.Compare(esc3.Value.ToString(), "ALL", StringComparison.OrdinalIgnoreCase) != 0)
 				{
					throw new ArgumentException("Third parameter to Intersect can only be ALL", "p2");
				}
				all = true;
			}

			object p2 = _evalStack.Pop();
			
			object p1 = _evalStack.Pop();
			MDXSet set1 = (MDXSet)p1;
			MDXSet set2 = (MDXSet)p2;
			if (set1 == null || set2 == null)
			{
				throw new ArgumentException("First two parameters to Intersect must be MDXSets.");
			}

			set1 = set1.Intersect(set2, all);

			return set1;
		}
		
		/// <summary>
		/// Union(set1, set2 [, ALL]) follows the same argument rules as Intersect, and the all flag
		/// is passed to MDXSet.Union.
		/// </summary>
		private object EvaluateUnion(ExpressionOperator eo)
		{
			if (eo.ParameterCount < 2 || eo.ParameterCount > 3)
			{
				throw new ArgumentException("Union requires 2 or 3 parameters.");
			}

			bool all = false;
			if (eo.ParameterCount == 3)
			{
				object p3 = _evalStack.Pop();
				ExpressionStringConstant esc3 = (ExpressionStringConstant)p3;
				if (esc3 == null || String.Compare(esc3.Value.ToString(), "ALL", StringComparison.OrdinalIgnoreCase) != 0)
 				{
					throw new ArgumentException("Third parameter to Union can only be ALL", "p2");
				}
				all = true;
			}

			object p2 = _evalStack.Pop();
			
			object p1 = _evalStack.Pop();
			MDXSet set1 = (MDXSet)p1;
			MDXSet set2 = (MDXSet)p2;
			if (set1 == null || set2 == null)
			{
				throw new ArgumentException("First two parameters to Union must be MDXSets.");
			}

			set1 = set1.Union(set2, all);

			return set1;
		}

		/// <summary>
		/// Aggregate is evaluated as a sum through the shared DoAggregation helper.
		/// </summary>
		private object EvaluateAggregate(ExpressionOperator eo)
		{
			return this.DoAggregation(eo, AggregationType.Sum);
		}

		/// <summary>
		/// Pops nothing from the stack and returns the requester's full dimension collection for
		/// the current cube.
		/// </summary>
		private object EvaluateAllDimensions(ExpressionOperator eo)
		{
			MDXDimensionCollection dims = _requester.GetDimensions(_cubeName);
			return dims;
		}

		/// <summary>
		/// Dimensions(index or name). A number is a zero-based index checked against the dimension
		/// count. A string is matched against dimension names ignoring case, and the first match
		/// wins.
		/// </summary>
		private object EvaluateDimensions(ExpressionOperator eo)
		{
			object p1 = _evalStack.Pop();
			MDXDimension dim = null;

			if (p1 is ExpressionNumericConstant)
			{
				MDXDimensionCollection dims = _requester.GetDimensions(_cubeName);
				int count = Convert.ToInt32(((ExpressionNumericConstant)p1).Value);

				if (count < 0 || count >= dims.Count)
				{
					throw new ArgumentOutOfRangeException("index", "Index must be greater than or equal to zero and less than the dimension count.");
				}

				dim = dims[count];
			}
			else if (p1 is ExpressionStringConstant)
			{
				string dimName = ((ExpressionStringConstant)p1).Value.ToString();
				MDXDimensionCollection dims = _requester.GetDimensions(_cubeName);
				for (int i = 0; i < dims.Count; i++)
				{
					if (String.Compare(dims[i].Name, dimName, StringComparison.CurrentCultureIgnoreCase) == 0)
					{
						dim = dims[i];
						break;
					}
				}
			}
			else
			{
				throw new ArgumentException("Parameter to Dimensions function must be a number or a name.");
			}
			// When a name matches no dimension, the result is null rather than an exception.
			return dim;
		}

		private object EvaluateCalculationPassValue(ExpressionOperator eo)
		{
			object ret = null;

			return ret;
		}

		/// <summary>
		/// Resolves the argument to its value through GetConstantValue, such as the cell value of a
		/// member. The result is a numeric constant holding true only when that value is null.
		/// </summary>
		private object EvaluateIsEmpty(ExpressionOperator eo)
		{
			object p1 = _evalStack.Pop();
			
			ExpressionElement value = this.GetConstantValue(p1);

			ExpressionNumericConstant ret = new ExpressionNumericConstant();
			if (value.Value == null) {
				ret.Value = true;
			} else {
				ret.Value = false;
			}
			return ret;
		}

		private object EvaluateIsSibling(ExpressionOperator eo)
		{
			object p2 = _evalStack.Pop();
			object p1 = _evalStack.Pop();
			MDXMember member1 = p1 as MDXMember;
			MDXMember member2 = p2 as MDXMember;
			if ((member1 == null) || (member2 == null))
			{
				throw new ArgumentException("Both parameters to IsSibling must be MDXMembers.");
			}

			ExpressionNumericConstant retVal = new ExpressionNumericConstant();
			retVal.Value = false;

			// Both members are refreshed so their parent and level information is loaded before
			// comparison. Siblings must share both the hierarchy of their level and the same
			// parent.
			RetrieveMemberInfo(member1);
			RetrieveMemberInfo(member2);
			if (member1.ParentLevel.ParentHierarchy == member2.ParentLevel.ParentHierarchy 
				&& member1.Parent == member2.Parent) {
				retVal.Value = true;
			}
			return retVal;
		}

		private object EvaluateNonEmptyCrossjoin(ExpressionOperator eo)
		{
			object ret = null;

			
			return ret;
		}

		/// <summary>
		/// Rank(tuple, set) returns the one-based position of an equivalent tuple in the set, or 0
		/// when the set is empty or holds no equivalent tuple. For example, a match at index 2
		/// gives rank 3.
		/// </summary>
		private object EvaluateRank(ExpressionOperator eo)
		{
			if (eo.ParameterCount != 2)
			{
				throw new ArgumentException("Rank requires 2 parameters.");
			}

			object p2 = _evalStack.Pop();
			object p1 = _evalStack.Pop();
			// A bare member is wrapped in a one-member tuple so that members and tuples are ranked
			// the same way.
			if (p1 is MDXMember) {
				MDXTuple tuple = new MDXTuple();
				tuple.Members.Add((MDXMember)p1);
				p1 = tuple;
			}
			if (!(p1 is MDXTuple))
			{
				throw new ArgumentException("First parameter to Rank must be an MDXTuple");
			}

			MDXSet set2 = (MDXSet)p2;
			if (set2 == null)
			{
				throw new ArgumentException("Second parameter to Rank must be an MDXSet");
			}
			
			ExpressionNumericConstant ret = new ExpressionNumericConstant();
			ret.Value = 0;
			
			if (set2.Tuples.Count < 1) {
				return ret;
			}
			
			MDXTuple foundTuple = set2.Tuples.GetEquivalentTuple(p1 as MDXTuple);
			if (foundTuple == null) {
				return ret;
			}
			ret.Value = set2.Tuples.IndexOf(foundTuple) + 1;
			return ret;
		}

		private object EvaluateVisualTotals(ExpressionOperator eo)
		{
			object ret = null;

			
			return ret;
		}

		/// <summary>
		/// Handles Member.Value: takes the member from SetupForDotSomethingOperators and resolves
		/// it to its value through GetConstantValue.
		/// </summary>
		private object EvaluateValue(ExpressionOperator eo)
		{
			object ret = SetupForDotSomethingOperators();

			if (!(ret is MDXMember)) {
				throw new ArgumentException(".Value only applies to members");
			}

			ret = this.GetConstantValue(ret);

			return ret;
		}

		private object EvaluateFinVar(ExpressionOperator eo)
		{
			// this function returns Account.Value minus Account.[Previous Year].Value.
			object p1 = _evalStack.Pop();
			// The top of the stack holds the last argument, so p1 is the earlier-period value and
			// p2 is the later-period value. Both are resolved to constant values before the type
			// checks.
			object p2 = _evalStack.Pop();

			p2 = this.GetConstantValue(p2);

			p1 = this.GetConstantValue(p1);

			if (!(p2 is ExpressionNumericConstant)) {
				throw new ArgumentException("FinVar applies only to ExpressionNumericConstant", "p1");
			}
			if (!(p1 is ExpressionNumericConstant)) {
				throw new ArgumentException("FinVar applies only to ExpressionNumericConstant", "p2");
			}

			ExpressionNumericConstant ret = new ExpressionNumericConstant();

			ExpressionNumericConstant account1 = (ExpressionNumericConstant)p2;
			ExpressionNumericConstant account2 = (ExpressionNumericConstant)p1;

			// does the cost-center has Expense property?
			MDXDimensionCollection dimensions = _requester.GetDimensions(_cubeName);
			int dimNumber = dimensions.Count;

			bool isExpense = false;

			// Only the first dimension of type Organisation is examined. Its current member's
			// "Expense" property decides the sign of the variance, and when no such property is
			// found the account is treated as non-expense.
			for (int j = 0; j < dimNumber; j++) {
				if (dimensions[j].DimensionType == MDXDimension.DimensionTypeEnum.Organisation) {

					MDXMember costCenter = GetCurrentMember(dimensions[j], null);

					_requester.FillProperties(costCenter);
					int properties = costCenter.Properties.Count;
					for (int i = properties - 1; i >= 0; i--) {
						if (costCenter.Properties[i].Name == "Expense") {
							isExpense = Convert.ToBoolean(costCenter.Properties[i].Value, false);
							break;
						}
					}
					break;
				}
			}

			// When both values are null the variance stays null. For example, later 120 and
			// earlier 100 give 20 for a non-expense account and -20 for an expense account.
			if (account1.Value == null && account2.Value == null) {
				ret.Value = null;
				return ret;
			}

			decimal retValue;

			if (isExpense) {
				retValue = Convert.ToDecimal(account2.Value, 0) - Convert.ToDecimal(account1.Value, 0);
			} else {
				retValue = Convert.ToDecimal(account1.Value, 0) - Convert.ToDecimal(account2.Value, 0);
			}

			
			ret.Value = retValue;

			return ret;
		}
		
		private object EvaluateFinVarPercent(ExpressionOperator eo)
		{
			// this function returns the variance of Account.Value against Account.[Previous Year].Value as a ratio.
			object p1 = _evalStack.Pop();
			object p2 = _evalStack.Pop();

			p2 = this.GetConstantValue(p2);

			p1 = this.GetConstantValue(p1);

			// Argument order and value resolution match FinVar: p2 is the later period and p1 is
			// the earlier period.
			if (!(p2 is ExpressionNumericConstant)) {
				throw new ArgumentException("FinVar applies only to ExpressionNumericConstant", "p1");
			}
			if (!(p1 is ExpressionNumericConstant)) {
				throw new ArgumentException("FinVar applies only to ExpressionNumericConstant", "p2");
			}

			ExpressionNumericConstant ret = new ExpressionNumericConstant();

			ExpressionNumericConstant account1 = (ExpressionNumericConstant)p2;
			ExpressionNumericConstant account2 = (ExpressionNumericConstant)p1;

			// does the cost-center has Expense property?
			MDXDimensionCollection dimensions = _requester.GetDimensions(_cubeName);
			int dimNumber = dimensions.Count;

			bool isExpense = false;

			// Uses the same Expense lookup as FinVar, based on the current member of the first
			// Organisation dimension.
			for (int j = 0; j < dimNumber; j++) {
				if (dimensions[j].DimensionType == MDXDimension.DimensionTypeEnum.Organisation) {

					MDXMember costCenter = GetCurrentMember(dimensions[j], null);

					_requester.FillProperties(costCenter);
					int properties = costCenter.Properties.Count;
					for (int i = properties - 1; i >= 0; i--) {
						if (costCenter.Properties[i].Name == "Expense") {
							isExpense = Convert.ToBoolean(costCenter.Properties[i].Value, false);
							break;
						}
					}
					break;
				}
			}
			
			// The earlier period is the divisor, so a zero earlier value returns a null ratio
			// instead of dividing by zero.
			if (Convert.ToDecimal(account2.Value, 0) == 0) {
				ret.Value = null;
				return ret;
			}
			
			decimal retValue;

			// account1 is the later period (example, Sep-2003)
			// account2 is the earler period (example, Sep-2002)
			// for Expense, variance ratio will be (account2 - account1) / account2
			// for others, (account1 - account2) / account2

			if (isExpense) {
				// For example, a later value of 120 against an earlier value of 100 gives -0.2 for
				// an expense account and 0.2 otherwise.
				retValue = (Convert.ToDecimal(account2.Value, 0) - Convert.ToDecimal(account1.Value, 0)) / Convert.ToDecimal(account2.Value, 0);
			} else {
				retValue = (Convert.ToDecimal(account1.Value, 0) - Convert.ToDecimal(account2.Value, 0)) / Convert.ToDecimal(account2.Value, 0);
			}

			ret.Value = retValue;

			return ret;

		}

		/// <summary>
		/// Handles the separator inside a unique name. The left operand must be an operator, which
		/// is discarded, and the right operand becomes the result.
		/// </summary>
		private object EvaluateRefSeparator(ExpressionOperator eo)
		{
			object p2 = _evalStack.Pop();
			object p1 = _evalStack.Pop();
			
			ExpressionOperator op1 = p1 as ExpressionOperator;
			
			if (op1 != null) 
			{
				return p2;
			} 
			else 
			{
				throw new ArgumentException("Invalid Uniquename encountered.");
			}
		
		}

		/// <summary>
		/// Returns the block held by the operator itself rather than evaluating it, after
		/// confirming that the operator really is an ExpressionBlock.
		/// </summary>
		private object EvaluateExpressionBlock(ExpressionOperator eo)
		{
			object ret = eo.Value;
			if (eo.ID != Expression.SupportedOperators.ExpressionBlock)
			{
				throw new ArgumentException("Evaluate order expected ExpressionBlock operator but found something else.");
			}

			return ret;
		}

	}
}

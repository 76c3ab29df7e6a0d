using System;
using System.Collections.Generic;
using Ixritra.PM.Database;


namespace Ixritra.PM
{
	public partial class MDXEvaluator : Evaluator
	{
		public enum UniqueMemberNameTypes { Unknown, EQL, AnalysisServices }
		public enum AggregationType { Sum, Avg, Min, Max, Median, Variance, VarianceP, StdDev, StdDevP }
		public enum CountType { Count, Percent, Sum }
		
		public enum SortType { None = -1, ASC, DESC, BASC, BDESC }

		#region Member Context
		/// <remarks>
		/// This method will first create a copy of _localContextCurrentMemberMap to avoid corrupting
		/// the context.  It will then modify a context query that shifts 1 or more dimensions to a different region
		/// of the cube.  When the table pointer is moved then passed onto lower levels of mdx evaluation calls.
		/// </remarks>
		Dictionary<MDXDimension,MDXMember> GetNewCurrentMemberContext(MDXTuple tuple)
		{
			// Returns null only when the current context is null or empty and the tuple is null or
			// has no members; otherwise a map is returned.
			if ((_localContextCurrentMemberMap == null) || (_localContextCurrentMemberMap.Count < 1))
			{
				if ((tuple == null) || (tuple.Members.Count <1))
					return null;
			}

			Dictionary<MDXDimension,MDXMember> memberContext;
			if (_localContextCurrentMemberMap != null)
			{
				// The copy keeps shifts made for a nested call from leaking back into this
				// evaluator's own context.
				memberContext = new Dictionary<MDXDimension,MDXMember>(_localContextCurrentMemberMap);
			}
			else
			{
				memberContext = new Dictionary<MDXDimension,MDXMember>();
			}
			ModifyMemberContext(ref memberContext,tuple);

			return memberContext;
		}

		/// <summary>
		/// Points each tuple member's dimension at that member and replaces any earlier entry, so
		/// if a tuple names two members of one dimension, the later one wins. A null map is
		/// replaced through the ref parameter.
		/// </summary>
		void ModifyMemberContext(ref Dictionary<MDXDimension,MDXMember> memberContext,MDXTuple tuple)
		{
			if (tuple == null)
				return;

			if (memberContext == null)
				memberContext = new Dictionary<MDXDimension,MDXMember>();

			int count = tuple.Members.Count;
			for (int i=0;i<count; i++)
			{
				MDXMember member =tuple.Members[i];
				MDXDimension dim = member.ParentLevel.ParentHierarchy.ParentDimension;
				memberContext[dim] = member;

			}


		}
		#endregion

		
		#region Block Calls (Separate Evaluator)
		private void DetectAndRemoveBlocks()
		{
			// Guard so the list is restructured only once per evaluator.
			if (_blocksRemoved)
				return;

			// Reference pairs are merged first, which shrinks the list before block boundaries are
			// worked out from element positions.
			FixReferenceConstants();


			int count = _rpnList.Count;
			for (int i = 0; i < count; i++)
			{
				// The returned index is the operator's position after each of its blocks has
				// collapsed to one element, so scanning resumes right after the operator.
				i = ReplaceBlockForOperator(i);
				//Now we need a new count since the Block itself will be placed in the list
				count = _rpnList.Count;
			}

			_blocksRemoved = true;

		}

		/// <returns>Returns the index of the new block operator in the RPNList</returns>
		private int ReplaceBlockForOperator(int elementIndex)
		{
			ExpressionElement element = _rpnList[elementIndex];

			if (!(element is ExpressionOperator))
				return elementIndex;

			ExpressionOperator theOp = element as ExpressionOperator;

			//find out what we are looking for depending on the operator type 
			//then move to find each block
			int firstBlockParameter = 0;
			int lastBlockParameter = -1;

			// Parameters below firstBlockParameter stay in this list. Those in the range become
			// separate sub-evaluators. For example, Filter keeps parameter 0 and moves parameter
			// 1, and IfThenElse keeps the condition and moves both branches.
			switch (theOp.ID)
			{
				case Expression.SupportedOperators.Filter:
				case Expression.SupportedOperators.Avg:
				case Expression.SupportedOperators.Min:
				case Expression.SupportedOperators.Max:
				case Expression.SupportedOperators.MDXSum:
				case Expression.SupportedOperators.Median:
				case Expression.SupportedOperators.Variance:
				case Expression.SupportedOperators.VarianceP:
				case Expression.SupportedOperators.Stddev:
				case Expression.SupportedOperators.StddevP:
				case Expression.SupportedOperators.Order:
				case Expression.SupportedOperators.Generate:
				case Expression.SupportedOperators.Aggregate:
					firstBlockParameter = 1;
					lastBlockParameter = 1;
					break;
				case Expression.SupportedOperators.BottomCount:
				case Expression.SupportedOperators.BottomPercent:
				case Expression.SupportedOperators.BottomSum:
				case Expression.SupportedOperators.TopCount:
				case Expression.SupportedOperators.TopPercent:
				case Expression.SupportedOperators.TopSum:
				case Expression.SupportedOperators.Axis:
					firstBlockParameter = 2;
					lastBlockParameter = 2;
					break;
				case Expression.SupportedOperators.IfThenElse:
					firstBlockParameter = 1;
					lastBlockParameter = 2;
					break;
				case Expression.SupportedOperators.CoalesceEmpty:
					firstBlockParameter = 1;
					// CoalesceEmpty: every argument after the first becomes a block.
					lastBlockParameter = theOp.ParameterCount -1;
					break;
				default:
					return elementIndex;
					
			}//eoswitch

			int returnIndex = elementIndex;

			for (int blockParam = firstBlockParameter; blockParam <= lastBlockParameter; blockParam++)
			{
				// Stops at the operator's real argument count, so a call with fewer arguments
				// skips the missing slots.
				if(blockParam >= theOp.ParameterCount)
					break;

				ExpressionElement param = theOp.GetParameterObject(blockParam);

				//This if statement checks wheather or not this is already a block
				//that needs to evaluated.  This makes this method idempotent.
				// Or in other words we are checking to see if is has already been Mapped.
				if(!(param is ExpressionOperator) || ((ExpressionOperator)param).ID != Expression.SupportedOperators.ExpressionBlock)
				{
					//Find block starting element by finding the end of the previous element paramter
					int blockStart = (_rpnList.IndexOf(theOp.GetParameterObject(blockParam - 1))+1);
					//and the index of the other side
					int blockEnd =_rpnList.IndexOf(param);
					//And the length of the block
					int blockLength = blockEnd - blockStart + 1;

					//Cut the block out and put it in the new list.
					List<ExpressionElement> blockElements = new List<ExpressionElement>(blockLength);
					for (int i=0;i < blockLength; i++)
					{
						// Always remove at blockStart, because each removal shifts the next block
						// element into that slot.
						blockElements.Add(_rpnList[blockStart]);
						_rpnList.RemoveAt(blockStart);
					}

					// The sub-evaluator shares this evaluator's requester, cube, slicer map, set
					// lists, set results and calculated members. Member name type and calculated
					// cell stack are passed on separately.
					MDXEvaluator newEvaluator = new MDXEvaluator(blockElements,_requester,_cubeName,_slicerMap, _setRPNLists, _setEvalResults, _calculatedMembers);
					newEvaluator.MemberNameType = _memberNameType;
					newEvaluator.CalculatedCellStack = _calculatedCellStack;
					
					ExpressionOperator newOperator = new ExpressionOperator();
					newOperator.Value = newEvaluator;
					newOperator.ID = Expression.SupportedOperators.ExpressionBlock;
					_rpnList.Insert(blockStart, newOperator);
										
					// Repoints the parameter to the block operator so later lookups by identity
					// find it, including the next block's start. Example for the index shift
					// below: an operator at 10 with a 4-element block moves to 10 - 4 + 1 = 7.
					theOp.SetParameterObject(blockParam,newOperator);
					//Move the index back since 1 element was removed and 1 was added
					returnIndex = returnIndex - blockLength + 1;
				}
			}//eofor

			return returnIndex;
		}
		#endregion

		#region Internal evaluation methods

		/// <remarks>
		/// Any ReferenceConstants that are used as members 
		/// need to be changed to their analysis services
		/// equivalents so that they can be used to get a value
		/// It will also change all the unique members to 
		/// be unique.
		/// </remarks>
		private void FixReferenceConstants()
		{
			int count = _rpnList.Count;
			for (int i = 0; i< count; i++)
			{
				ExpressionElement element = _rpnList[i];

				// Values already ending in ']' are left alone, so a second run does not wrap them
				// twice. Example: Sales becomes [Sales], or &[Sales] for a unique name.
				if (element is ExpressionReferenceConstant
					&& !element.Value.ToString().EndsWith("]"))
				{
					
					if ((element as ExpressionReferenceConstant).IsUniqueName)
					{
						element.Value = "&[" +element.Value.ToString()+"]";
					}
					else
					{
						element.Value = "[" +element.Value.ToString()+"]";
					}
				}
				else if (element is ExpressionOperator && (element as ExpressionOperator).ID == Expression.SupportedOperators.RefSeparator)
				{
					// Operands precede their separator in RPN, so both sides are already bracketed
					// here. The merge returns the new constant's index and shortens the list by 2.
					i = CombineRefConstants(i);
					count = _rpnList.Count;
				}
			}
		}

		//combines [foo] and [bar] into [foo].[bar]
		private int CombineRefConstants(int elementIndex)
		{
			// Chains fold left to right. [A]:[B]:[C] in RPN is [A] [B] : [C] :, which becomes
			// [A].[B] [C] : and then [A].[B].[C].
			ExpressionOperator theOp = _rpnList[elementIndex] as ExpressionOperator;

			ExpressionElement lhs = theOp.GetParameterObject(0);
			ExpressionElement rhs = theOp.GetParameterObject(1);
				
			if(!(lhs is ExpressionReferenceConstant) || !(rhs is ExpressionReferenceConstant))
				return elementIndex;

			int newIndex = -1;
			int newRHSIndex = -1;

			newIndex = _rpnList.IndexOf(lhs);
			// Merges only when lhs and rhs sit directly before the separator, that is, both are
			// single constants. Any other shape is left unchanged.
			if (newIndex != (elementIndex - 2) )
				return elementIndex;

			newRHSIndex = _rpnList.IndexOf(rhs);
			if (newRHSIndex != (elementIndex - 1))
				return elementIndex;
			
			//Merge the refconstants as follows:
			//[newIndex + 1] search rest of rpnList for theOp
			//[newIndex] LHS
			//i.e.  [Product]  and [foo] becomes [Product].[foo]
			ExpressionReferenceConstant newRC = new ExpressionReferenceConstant();
			newRC.Value = lhs.Value.ToString() + "." + rhs.Value.ToString();
			// Removing at newIndex twice drops lhs and rhs. The separator then sits at newIndex
			// and is overwritten, which shrinks the list by 2.
			_rpnList.RemoveAt(newIndex);
			_rpnList.RemoveAt(newIndex);
			_rpnList[newIndex] = newRC;
			

			// Whatever consumes the separator comes later in RPN. Only the first operator holding
			// it as a parameter is repointed to the merged constant.
			for (int i = newIndex + 1; i < _rpnList.Count; i++)
			{
				bool found = false;

				ExpressionOperator backRef = _rpnList[i] as ExpressionOperator;

				if (backRef != null )
				{
					for (int j = 0; j < backRef.ParameterCount; j++)
						if(theOp == backRef.GetParameterObject(j))
						{
							backRef.SetParameterObject(j,newRC);
							found = true;
							break;
						}
					
				}
				//We found our nested ref constant and have replace it
				//with out new reference constant
				if (found)
					break;
			}

			return newIndex;
		}
		#endregion
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.XPath;
using Ixritra.PM.Database;


namespace Ixritra.PM
{
	/// <summary>
	/// represent a parser for the MPC flavor of expressions
	/// </summary>
	public class ParseMPC : ParseBase
	{
		
		//Storage for extra tokens in  token queue in GetToken
		private Queue<string> _extraTokens;

		//stack for tracking if, then, else 
		Stack<IfThenElseParts> _ifTrackingStack;
		
		//If the following list changes make sure to change the enum below to keep the orders the same.
		string[] IfThenElseTokens = new string[] {"if","then","else","elseif","endif"};

		/// <summary>
		/// ConvertIfParts casts IF..ENDIF (0..4) to index IfThenElseTokens. NONE is -1, so it is
		/// never used as an index.
		/// </summary>
		private enum IfThenElseParts
		{
			IF,THEN,ELSE,ELSEIF,ENDIF,NONE = -1
		}

		public ParseMPC(string currentDimension,string currentMember)
		{
			_currentDimension = currentDimension;
			_currentMember = currentMember;
			// Set the size of the list,making sure it is large enough.
			// Examples of the operators supported below.
			_operatorMapSize=33;

			// 33 matches the number of entries added below. 33 * 1.33 = 43.89, which rounds to a
			// capacity of 44 and leaves headroom in the table.
			_operatorMap=new Hashtable(Convert.ToInt32(_operatorMapSize*1.33));

			// Populate the list with the supported features
			_operatorMap.Add("+",Expression.SupportedOperators.Plus);
			_operatorMap.Add("-",Expression.SupportedOperators.Minus);
			_operatorMap.Add("*",Expression.SupportedOperators.Multiply);
			_operatorMap.Add("/",Expression.SupportedOperators.Divide);
			_operatorMap.Add("(",Expression.SupportedOperators.LeftParen);
			_operatorMap.Add(")",Expression.SupportedOperators.RightParen);
			// Only "if" is an operator. GetToken rewrites then, else, elseif and endif into commas
			// and parentheses, so they never reach this map.
			_operatorMap.Add("if",Expression.SupportedOperators.IfThenElse);
			_operatorMap.Add("==",Expression.SupportedOperators.Equal);
			_operatorMap.Add("<",Expression.SupportedOperators.LessThan);
			_operatorMap.Add(">",Expression.SupportedOperators.GreaterThan);
			_operatorMap.Add(">=",Expression.SupportedOperators.GreaterThanOrEqual);
			_operatorMap.Add("<=",Expression.SupportedOperators.LessThanOrEqual);
			_operatorMap.Add("<>",Expression.SupportedOperators.NotEqual);
			_operatorMap.Add("not",Expression.SupportedOperators.UnaryNot);
			_operatorMap.Add("and",Expression.SupportedOperators.And);
			_operatorMap.Add("or",Expression.SupportedOperators.Or);
			_operatorMap.Add(":",Expression.SupportedOperators.RefSeparator);
			_operatorMap.Add("tuple",Expression.SupportedOperators.Tuple);
			// A bare '=' is assignment, except in an if or elseif condition, where GetToken turns
			// it into '=='.
			_operatorMap.Add("=",Expression.SupportedOperators.Assignment);
			
			_operatorMap.Add("memberis",Expression.SupportedOperators.MemberIs);
			_operatorMap.Add("descendantof",Expression.SupportedOperators.DescendantOf);
			_operatorMap.Add("childof",Expression.SupportedOperators.ChildOf);
			_operatorMap.Add("parentof",Expression.SupportedOperators.ParentOf);
			_operatorMap.Add("ancestorof",Expression.SupportedOperators.AncestorOf);
			_operatorMap.Add("idescendantof",Expression.SupportedOperators.IDescendantOf);
			_operatorMap.Add("ichildof",Expression.SupportedOperators.IChildOf);
			_operatorMap.Add("iparentof",Expression.SupportedOperators.IParentOf);
			_operatorMap.Add("iancestorof",Expression.SupportedOperators.IAncestorOf);
			_operatorMap.Add("leafdescendantof",Expression.SupportedOperators.LeafDescendantOf);
			_operatorMap.Add("leafchildof",Expression.SupportedOperators.LeafChildOf);
			_operatorMap.Add("countof",Expression.SupportedOperators.CountOf);
			_operatorMap.Add("hierarchyis",Expression.SupportedOperators.HierarchyIs);
			_operatorMap.Add("passcount",Expression.SupportedOperators.PassCount);

			

			//Set the other operator parse options to the specific values.
			_decimalChar='.';
			_parameterSepChar=',';

			//Set the quote chars grouping values for reference, string constants 
			OpenReferenceQuoteChar = '[';
			CloseReferenceQuoteChar = ']';
			OpenStringQuoteChar = '"';
            CloseStringQuoteChar = '"';

			//Set which punctuation marks are part of valid names
			ValidNameChars = "$'%_";
			//Set which characters are part of primary and compound operators.
			PrimaryOperartorChars="+-/*<>=():";
			FirstOfCompoundOperartorChars="<>=";
			SecondOfCompoundOperartorChars=">=";
			ThirdOfCompoundOperartorChars="";

			OpenBlockCommentCharacters = "/*";
			CloseBlockCommentCharacters = "*/";
			LineCommentRegex = "(//.*)";

			// Extra parse storage for appending tokens
			_extraTokens = new Queue<string>();

			_ifTrackingStack = new Stack<IfThenElseParts>();

		}//eofconstructor

		// This will take care of calling the concatenateplusminus function.
		public override bool PreProcessRPNList(List<ExpressionElement> rpnList, bool concatPlusMinus)
		{
			// Base processing runs first so qualification sees its result. Qualification is always
			// called and must stay outside any short-circuit. The result is true if either step
			// changed the list.
			bool changed = base.PreProcessRPNList(rpnList, concatPlusMinus);

			//Qualify any member references that do not have dimension names.
			bool addedReferences = QualifyLoneMemberReferences(rpnList);

			if (changed)
                return changed;
            
            return addedReferences;

		}

		protected override void PreProcessTokens(List<string> tokens)
		{
			string lowerCaseToken = string.Empty;
			bool coundOdd = false;

			for(int i=0; i < tokens.Count; i++)
			{
				lowerCaseToken = tokens[i].ToLower();

				// Whenever we find a raw 'of' keyword, we translate to a "tuple() reference".
				if (lowerCaseToken == "of") 
				{
					// Example: A of B becomes tuple ( [Dim] : A , B ), where Dim is the current
					// dimension, and A of B of C becomes tuple ( [Dim] : A , B , C ). The member
					// is the single token right before "of".
					if(!coundOdd)
					{
						tokens[i] = ",";//replace "of"
						//insert tuple operator and parenthesis
						tokens.Insert(i-1,"tuple");
						tokens.Insert(i,"(");
						//insert reference element as in [Dimension]
						tokens.Insert(i+1,"[" + _currentDimension + "]");
						//insert colon operator to capture the reference
						tokens.Insert(i+2,":");

						//Skip over the tokens we just added.
						i = i+4;

						// We want to dynamically add any necessary closing parenthesis.
						coundOdd = true;
					}
					else
						tokens[i] = ",";//replace "of" with comma for more then 2 tuples
		
				}
				else
				{
					// Close the parenthesis if we need to.
					if (coundOdd)
					{
						// The tuple closes before the first token that is neither ':' nor a
						// reference. For example, A of B + 1 becomes tuple ( [Dim] : A , B ) + 1.
						if(lowerCaseToken != ":" && !(IsReference(lowerCaseToken)))
						{
							tokens.Insert(i,")");
							coundOdd = false;
							i++;
						}//eoif(!
					}//eoif(count
				}//eoifof
			}//eofor

			if(coundOdd)
				// We need an extra trailing parenthesis.
				tokens.Add(")");
		}//eofpreprocess


		/// <summary>
		/// Gets the next token from the formula string.
		/// Note that will throw ExpressionParserException if
		/// the token count is > capacity and if the token was not recognized.
		/// </summary>
		/// <returns></returns>
		protected override string GetToken()
		{
			string token = string.Empty;

			// Tokens queued by an earlier keyword expansion are returned before any new input is
			// read. They are not checked for keywords again, so a queued "if" is never pushed a
			// second time.
			if (_extraTokens.Count > 0)
			{
				token = _extraTokens.Dequeue();
			}
			else
			{
				token = base.GetToken();

				// Check for "=" for equality, based on preceding "if" or "elseif" statement.
				if (token != null && token.Length == 1 && token[0] == '=' && _ifTrackingStack.Count > 0)
				{
					IfThenElseParts lastPart = _ifTrackingStack.Peek();
					if (lastPart == IfThenElseParts.IF || lastPart == IfThenElseParts.ELSEIF)
					{
						token = "==";
					}
				}

				IfThenElseParts itePart = ConvertIfParts(token);

				if (itePart != IfThenElseParts.NONE)
				{
					// Keywords map onto the if operator's argument list: if c then a elseif d then
					// b else e endif becomes if ( c , a , if ( d , b , e ) ).
					switch (itePart)
					{
						case IfThenElseParts.IF:
							_extraTokens.Enqueue("(");
							_ifTrackingStack.Push(itePart);
							break;
						case IfThenElseParts.ELSE:
							token = ",";
							_ifTrackingStack.Push(itePart);
							break;
						case IfThenElseParts.ELSEIF:
							//if( {condition} , {true-result} , if(
							token = ",";
							_extraTokens.Enqueue("if");
							_extraTokens.Enqueue("(");
							_ifTrackingStack.Push(itePart);
							break;
						case IfThenElseParts.THEN:
							token = ",";
							_ifTrackingStack.Push(itePart);
							break;
						case IfThenElseParts.ENDIF:
							// endif pops back to the matching if, queuing one ')' for that if and
							// one for each elseif's nested if. The first ')' is returned now and
							// the rest follow. An endif with no open if throws ArgumentException.
							bool foundIfPart = false;

							while (!foundIfPart)
							{
								if (_ifTrackingStack.Count == 0)
								{
									throw new ArgumentException("IfParts stack empty before finding opening if.");
								}

								itePart = _ifTrackingStack.Pop();

								switch (itePart)
								{
									case IfThenElseParts.IF:
										foundIfPart = true;
										_extraTokens.Enqueue(")");
										break;
									case IfThenElseParts.ELSEIF:
										_extraTokens.Enqueue(")");
										break;
								}
							}
							token = _extraTokens.Dequeue();
							break;
					}//eoswitch
				}//eoif
			} //eoelse

			return token;
		}//eofPreprocess token

		IfThenElseParts ConvertIfParts(string token)
		{
			// Every keyword is at least two characters long, so shorter tokens are never if parts.
			// Matching ignores case.
			if (token == null || token.Length < 2)
				return IfThenElseParts.NONE;

			token = token.ToLower();

			if (token.CompareTo(IfThenElseTokens[(int)IfThenElseParts.IF]) == 0)
			{
				return IfThenElseParts.IF;
			}
			if (token.CompareTo(IfThenElseTokens[(int)IfThenElseParts.ELSE]) == 0)
			{
				return IfThenElseParts.ELSE;
			}
			if (token.CompareTo(IfThenElseTokens[(int)IfThenElseParts.ELSEIF]) == 0)
			{
				return IfThenElseParts.ELSEIF;
			}
			if (token.CompareTo(IfThenElseTokens[(int)IfThenElseParts.THEN]) == 0)
			{
				return IfThenElseParts.THEN;
			}
			if (token.CompareTo(IfThenElseTokens[(int)IfThenElseParts.ENDIF]) == 0)
			{
				return IfThenElseParts.ENDIF;
			}
			else
			{
				return IfThenElseParts.NONE;
			}
		}

		protected override bool IsSeparator(char c)
		{
			// Semicolons split tokens just as whitespace does.
			if (char.IsWhiteSpace(c) || c == ';' || char.IsSeparator(c))
				return true;

			return false;
		}

		/// <summary>
		/// MPC m:m cells do not have dimension qualifiers:
		///	Example: <TransLink, [DimName], Mbr1:Mbr2, [Measures]:[Sales/Fund_Raising]>
		/// This method find reference constant keywords that are not right after
		/// an RefSep operator, and thus do not already have a dimension:member pair
		/// after it in the formula.  As these cases are found, an RefSep definition 
		/// followed by the current dimension name is inserted, forcing MDX to do
		/// the evaluation in the current dimension.
		/// Examples:
		///   LastSibling  --> [PLanU1].LastSibling
		///   First2Months --> [PLanU1].First2Months
		///   PLanU1       --> [PLanU1].PLanU1  (ignores "special" keywords)
		///   AID1.First   --> AID1.First       (does not touch existing dimension:member pairs)
		/// </summary>
		/// <param name="rpnList"></param>
		/// <returns></returns>
		protected bool QualifyLoneMemberReferences(List<ExpressionElement> rpnList)
		{
			// Set up for no fixes to the formula
			bool beenFixed = false;

			// Is there an active dimension to assume?  
			if (_currentDimension == null || _currentDimension == "")
			{
				return beenFixed;
			}

			string currentDimension = _currentDimension;

			// In RPN a qualified pair is [Dim] [Mbr] :, so a constant followed by a separator is
			// the member and a constant two places before a separator is the dimension; both are
			// skipped. Any other constant X becomes CurrentDim X :.
			for (int i = 0; i < rpnList.Count; i++)
			{
				ExpressionElement operand = rpnList[i];
				
				// Look for reference constant types
				if (operand.Type == ExpressionElement.ElementTypes.ReferenceConstant)
				{
					// Is the reference constant preceeded by a RefSep operator?
					if (i + 1 < rpnList.Count)
					{
						ExpressionElement nextElement = rpnList[i + 1];
						if ((nextElement.Type == ExpressionElement.ElementTypes.Operator) &&
							(((ExpressionOperator)nextElement).ID == Expression.SupportedOperators.RefSeparator))
						{
							// Skip this reference constant--it has its own dimension
							i++;
							continue;
						}
					}

					// Is the reference constant folloed by a RefSep operator?
						// NOTE:  in example, above, these first two have no ref seps, so go on to add dimension before them.
					if (i + 2 < rpnList.Count)
					{
						ExpressionElement nextElement = rpnList[i + 2];
						if ((nextElement.Type == ExpressionElement.ElementTypes.Operator) &&
							(((ExpressionOperator)nextElement).ID == Expression.SupportedOperators.RefSeparator))
						{
							// Skip this reference constant and the RefSep--it has its own dimension entry
							i += 2;
							continue;
						}
					}

					// Insert a Dimension-RefSep in front of the reference constant.
					ExpressionReferenceConstant dimensionRC = new ExpressionReferenceConstant();
					// The raw dimension name is used, without brackets.
					dimensionRC.Value = currentDimension;
					rpnList.Insert(i, dimensionRC);

					ExpressionOperator refSepOp = new ExpressionOperator();
                    _expressionInitOperatorFunction(refSepOp, Expression.SupportedOperators.RefSeparator);
					rpnList.Insert(i + 2, refSepOp);

					// Skips to the inserted separator; the loop's increment then moves past it.
					i += 2;
				
					// Mark this expression has having been fixed up a bit
					beenFixed = true;
				}
			}

			return beenFixed;
		}


	}//eofclass
}///eofnamespace

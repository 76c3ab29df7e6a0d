using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Dorveren.Reporting.ExpressionParser
{
	/// <summary>
	/// Expression parser for the Alea expression syntax.
	/// </summary>
	public class ParseAlea : ParseBase
	{
		/// <summary>
		/// This is the constructor for the Expression Parser class.  Initializes the operator hash table, the base class, and the state variables.
		/// </summary>
		public ParseAlea(string currentDimension, string currentMember)
		{
			_currentDimension = currentDimension;
			_currentMember = currentMember;
			
			//NOTE: whenever a new operator is added the _operatorMapSize should be incremented to make the hash better optimized.
			_operatorMapSize = 55;
			// Capacity is a third larger than the expected operator count, so 55 entries ask for
			// 73 slots; adding a key that is already present throws, so each spelling must appear
			// once.
			_operatorMap = new Hashtable(Convert.ToInt32(_operatorMapSize * 1.33));
			_operatorMap.Add(":", Expression.SupportedOperators.RefSeparator);
			_operatorMap.Add("tuple", Expression.SupportedOperators.Tuple);
			_operatorMap.Add("+", Expression.SupportedOperators.Plus);
			_operatorMap.Add("-", Expression.SupportedOperators.Minus);
			_operatorMap.Add("*", Expression.SupportedOperators.Multiply);
			_operatorMap.Add("/", Expression.SupportedOperators.Divide);
			_operatorMap.Add("(", Expression.SupportedOperators.LeftParen);
			_operatorMap.Add(")", Expression.SupportedOperators.RightParen);
			_operatorMap.Add("if", Expression.SupportedOperators.IfThenElse);
			// Both "@=" and "=" map to Equal, and both "<>" and "@<>" map to NotEqual, so either
			// spelling yields the same operator.
			_operatorMap.Add("@=", Expression.SupportedOperators.Equal);
			_operatorMap.Add("=", Expression.SupportedOperators.Equal);
			_operatorMap.Add("<", Expression.SupportedOperators.LessThan);
			_operatorMap.Add(">", Expression.SupportedOperators.GreaterThan);
			_operatorMap.Add(">=", Expression.SupportedOperators.GreaterThanOrEqual);
			_operatorMap.Add("<=", Expression.SupportedOperators.LessThanOrEqual);
			_operatorMap.Add("<>", Expression.SupportedOperators.NotEqual);
			_operatorMap.Add("@<>", Expression.SupportedOperators.NotEqual);
			_operatorMap.Add("not", Expression.SupportedOperators.UnaryNot);
			_operatorMap.Add("and", Expression.SupportedOperators.And);
			_operatorMap.Add("or", Expression.SupportedOperators.Or);
			_operatorMap.Add("null", Expression.SupportedOperators.Null);

			// begin Alea functions
			_operatorMap.Add("child", Expression.SupportedOperators.AleaChild);
			_operatorMap.Add("db", Expression.SupportedOperators.AleaDB);
			_operatorMap.Add("de.childname", Expression.SupportedOperators.AleaDEChildname);
			_operatorMap.Add("de.childrencount", Expression.SupportedOperators.AleaDEChildrenCount);
			_operatorMap.Add("de.descendantcount", Expression.SupportedOperators.AleaDEDescendantCount);
			_operatorMap.Add("de.count", Expression.SupportedOperators.AleaDECount);
			_operatorMap.Add("de.first", Expression.SupportedOperators.AleaDEFirst);
			_operatorMap.Add("de.index", Expression.SupportedOperators.AleaDEIndex);
			_operatorMap.Add("de.ischild", Expression.SupportedOperators.AleaDEIsChild);
			_operatorMap.Add("de.isdescendant", Expression.SupportedOperators.AleaDEIsDescendant);
			_operatorMap.Add("de.leafchildrencount", Expression.SupportedOperators.AleaDELeafChildrenCount);
			_operatorMap.Add("de.leafdescendantcount", Expression.SupportedOperators.AleaDELeafDescendantCount);
			_operatorMap.Add("de.level", Expression.SupportedOperators.AleaDELevel);
			_operatorMap.Add("de.name", Expression.SupportedOperators.AleaDEName);
			_operatorMap.Add("de.next", Expression.SupportedOperators.AleaDENext);
			_operatorMap.Add("de.parentname", Expression.SupportedOperators.AleaDEParentName);
			_operatorMap.Add("de.parentscount", Expression.SupportedOperators.AleaDEParentsCount);
			_operatorMap.Add("de.prev", Expression.SupportedOperators.AleaDEPrev);
			_operatorMap.Add("de.sibling", Expression.SupportedOperators.AleaDESibling);
			_operatorMap.Add("de.type", Expression.SupportedOperators.AleaDEType);
			_operatorMap.Add("de.weight", Expression.SupportedOperators.AleaDEWeight);
			_operatorMap.Add("dimix", Expression.SupportedOperators.AleaDimIx);
			_operatorMap.Add("dimnm", Expression.SupportedOperators.AleaDimNm);
			_operatorMap.Add("dimsiz", Expression.SupportedOperators.AleaDimSz);
			_operatorMap.Add("dim.toplevel", Expression.SupportedOperators.AleaDimTopLevel);
			_operatorMap.Add("getattr", Expression.SupportedOperators.AleaGetAttr);
			_operatorMap.Add("isnull", Expression.SupportedOperators.AleaIsNull);
			_operatorMap.Add("parent", Expression.SupportedOperators.AleaParent);
			_operatorMap.Add("stet", Expression.SupportedOperators.AleaSTET);
			_operatorMap.Add("tdim.name", Expression.SupportedOperators.AleaTDimName);
			// These two keys are the names that PreProcessTokens writes in place of the b:, n: and
			// c: prefixes, so renaming them here means renaming them there too.
			_operatorMap.Add("_rule_mod_b", Expression.SupportedOperators.AleaBaseOnly);
			_operatorMap.Add("_rule_mod_c", Expression.SupportedOperators.AleaConsolidatedOnly);
			_operatorMap.Add("#na", Expression.SupportedOperators.Missing);

			// end Alea functions

			_decimalChar = '.';
			_parameterSepChar = ',';

			// A zero character turns off quoted references; references come from brackets and from
			// later post-processing instead.
			OpenReferenceQuoteChar = '\0';  // not supported
			CloseReferenceQuoteChar = '\0';  // not supported

			OpenStringQuoteChar = '\'';
			CloseStringQuoteChar = '\'';

			ValidNameChars = "!$_#";
			// Every character that can begin an operator must be listed here, including the
			// brackets that PreProcessTokens later rewrites into Tuple calls.
			PrimaryOperartorChars = "+-/*<>=()@:[]";
			FirstOfCompoundOperartorChars = "<>@";
			SecondOfCompoundOperartorChars = "<>=";
			ThirdOfCompoundOperartorChars = ">";

			OpenBlockCommentCharacters = "/*";
			CloseBlockCommentCharacters = "*/";

			OpenLineCommentCharacters = "//";
			// A line comment ends at a carriage return, so text with only line feeds runs the
			// comment on to the end of the input.
			CloseLineCommentCharacters = "\r";
		}

		/// <summary>
		/// This function performs any post-processing of the RPN list needed.  This post-processing handles special situations and conditions that
		/// are not simple to deal with during the initial parsing.  It does the following items:
		///		1. Replaces any strings with references where appropriate.  In the initial parsing before the RPN list is built the parsing package
		///		   has no way to tell if a string constant is a reference until running the RPN list is executed or post-processor is executed.
		///		   During the post-processing all string parameters of the Tuple or the RefSep operators are replaced with reference constants.
		///		2. This step determines if a solitary reference exists in the current RPN list.  A solitary reference is defined as a reference
		///		   that is not followed by a reference separator in the next or the one after next RPN element.  Such references are qualified
		///		   by inserting the dimension being calculated in front of them together with a reference separator.
		///		   If after this process is finished the rpn list was modified then the return value of TRUE will be return as a flag that the RPN list should be
		///		   re-built again.
		/// </summary>
		/// <param name="rpnList">The output Reverse-Polish parsed expression</param>
		/// <param name="concatPlusMinus">Passed on to the base class pre-processing.</param>
		public override bool PreProcessRPNList(List<ExpressionElement> rpnList, bool concatPlusMinus)
		{
			bool retValue;
			bool tempRetValue;

			// The base pass runs first, so the string replacement and qualification below see the
			// list after it has been processed.
			retValue = base.PreProcessRPNList(rpnList, concatPlusMinus);

			// Strings must become references before qualification, because
			// QualifyLoneMemberReferences looks only at reference constants.
			ReplaceStringsWithReferences(rpnList);

			tempRetValue = QualifyLoneMemberReferences(rpnList);

			// The result is true when either pass changed the list, telling the caller to rebuild
			// the RPN.
			if (!retValue)
				retValue = tempRetValue;

			return retValue;
		}

		/// <summary>
		/// The primary objective of this function is to preprocess tokens before they are "parsed" and put into an RPN.  The primary objectives are
		/// to preprocess several common symbols, [. ]., :b, :n to valid symbols or functions.  This may involve merging multiple tokens together (in the [.]. case)
		/// or replacing a token with many entries (in the :b, :n case).
		/// </summary>
		/// <param name="tokens">The list of tokens this function will operate on</param>
		protected override void PreProcessTokens(List<string> tokens)
		{
			string tempToken = string.Empty;

			// Loop over all tokens and check for special cases and replace with appropriate tokens.
			for (int tokenIndex = 0; tokenIndex < tokens.Count; tokenIndex++)
			{
				// get next token and check to see if it is one we need to special case or not
				tempToken = tokens[tokenIndex];

				// An opening bracket becomes the two tokens "Tuple" and "(", and the index steps
				// past the inserted paren so it is not examined again.
				if (tempToken.CompareTo("[") == 0)
				{
					// this is a special token combination and needs a tweak to make it something
					// we can handle later.
					tokens[tokenIndex] = "Tuple";

					// after replacing the current token we now need to insert a left paren after it
					tokens.Insert(++tokenIndex, "(");

					// we don't need to do any more checking so move onto the next token.
					continue;
				}

				// check for end of Tuple replacement.
				if (tempToken.CompareTo("]") == 0)
				{
					// this is a special token combination and needs a tweak to make it something
					// we can handle later.
					tokens[tokenIndex] = ")";

					// we don't need to do any more checking so move onto the next token.
					continue;
				}
				
				// check for a decimal char and see if there is a numeric token on either side of it combine it with those tokens to create a single
				// decimal number token.
				if (tempToken.Length == 1 && tempToken[0] == this._decimalChar)
				{
					// two steps for merging the before and after numbers
					//
					// check to see if there is a number before the decimal and if so incorporate it into the current token
					if (tokenIndex > 0 && IsNumber(tokens[tokenIndex - 1]))
					{
						// append the previous number token before this one and update the current token with the new full string
						tempToken = tokens[tokenIndex - 1] + tempToken;

						// set the value of the current token with the new full string
						// this should never wipe out other decimals because no tokens
						// with decimals in them should exist before we get to this point
						tokens[tokenIndex - 1] = tempToken;

						// now delete the old number token from the list since we just incorporated it
						// into the current token
						tokens.RemoveAt(tokenIndex--);
					}

					// check to see if there is a number after the decimal and if so incorporate it into the current token
					if (tokenIndex + 1 < tokens.Count)
					{
						// same basic process as previous if block above
						if (IsNumber(tokens[tokenIndex + 1]))
						{
							tempToken += tokens[tokenIndex + 1];
							tokens[tokenIndex] = tempToken;
							tokens.RemoveAt(tokenIndex + 1);
						}
					}

					// we are finished except for the last condition so move onto the next token.
					continue;
				}

				// check for the parm sep character
				if (tempToken.Length == 1 && tempToken[0] == _parameterSepChar)
				{
					// check to see if the last thing in the list so far had no parms. if so
					// maybe we can put a null in there
					if (tokenIndex > 0)
					{
						tempToken = tokens[tokenIndex - 1];
						if (tempToken.Length == 1 && tempToken[0] == _parameterSepChar)
						{
							// since last token was a ',' we should put a null in here
							tokens.Insert(tokenIndex++, "null");
						}
					}

					// we are finished except for the last condition so move onto the next token.
					continue;
				}

				// put this last one in here as it is the only token based one that will cause
				// an increase in the token count by 1.  Do not expect to be aded any more as it is
				// clunky this way, but there is no reliable way for the go-between UI to do what we 
				// need and only add one token.
				if (tempToken.Length == 1 && tempToken[0] == ':')
				{
					if (tokenIndex > 0)
					{
						// check to see if the token before this one is 'b' or 'B' or 'n' or 'N'
						// if it is then replace the two tokens with a _rule_mod_b or _rule_mod_c
						// function with the 'b' token being the parm.
						string lastToken = tokens[tokenIndex - 1];
						if (lastToken.Length == 1)
						{
							char lastChar = lastToken[0];
							if (lastChar == 'b' || lastChar == 'B' || lastChar == 'n' || lastChar == 'N' || lastChar == 'c' || lastChar == 'C')
							{
								// replace the current token with n or b base first
								// check for c or C now as well
								if (lastChar == 'c' || lastChar == 'C')
								{
									tempToken = "_rule_mod_c";
								}
								else 
								{
									tempToken = "_rule_mod_b";
								}


								tokens[tokenIndex - 1] = tempToken;
								tokens[tokenIndex] = "(";
								tokens.Add(")");
							}
						}
					}
				}
			}  // end for loop.
		
		}  // end PreProcessTokens function.

		/// <summary>
		/// This routine determines which type of token we are examining.
		/// </summary>
		/// <param name="token">This is the parsed word that we need to determine the type of.</param>
		protected override ExpressionElement.ElementTypes DetermineTokenType(string token)
		{
            ExpressionElement.ElementTypes retValue = base.DetermineTokenType(token);

            // A name the base class calls a variable counts as one only when it starts with '!';
            // any other such name is a member reference.
            if ((retValue == ExpressionElement.ElementTypes.Variable) && !IsVariableNameStartChar(token[0]))
            {
                retValue = ExpressionElement.ElementTypes.ReferenceConstant;
            }

            return retValue;
		}

		/// <summary>
		/// This function determines if the specified char value is a separator character, that is a white space,
		/// a ';' or a Unicode separator character.
		/// </summary>
		/// <param name="c">The character that is tested.</param>
		protected override bool IsSeparator(char c)
		{

			// A semicolon counts as white space, so it splits tokens and never reaches the parser
			// as an operator.
			if (Char.IsWhiteSpace(c) || c == ';' || Char.IsSeparator(c))
				return true;

			// no match found so return false
			return false;
		}

		/// <summary>
		/// This method returns a true value if the char passed to the function is one of the special
		/// characters that are the start of most global variable names.  It does not do any checking for
		/// names with numerics and so forth.  This is the last check after all other tests are conducted.
		/// </summary>
		/// <param name="c">The character to test.</param>
		protected override bool IsVariableNameStartChar(char c)
		{
			// only one match supported. the '!'
			if (c == '!')
				return true;
				
			// this is not a valid variable name to test for return indicating this is not a variable
			else
			    return false;

		}

		/// <summary>
		/// This function removes any named variable identifiers from a token if it exists.
		/// </summary>
		/// <param name="token">The token to have any variable descriptors removed from.</param>
		/// <returns>If no variable descriptors were removed then null is returned.  If
		/// variable descriptors were removed then a new string containing the token is returned.</returns>
		protected override string StripVariableFlags(string token)
		{
			string retValue = null;

            // A lone "!" is not stripped, because the length must be above one; null means the
            // token had no '!' prefix.
            if (token != null && token.Length > 1 && token[0] == '!')
            {
                retValue = token.Substring(1);
            }

			return retValue;
		}

		/// <summary>
		/// This function walks through the given RPN list to replace the ExpressionStringConstants with ExpressionReferenceConstants
		/// where appropriate.  This step is needed because during parsing we have no way to identify that a string is in fact a 
		/// reference we only see it as a string constant.  During this step all string constant parameters of a RefSep 
		/// or Tuple operator are replaced with reference constants.
		/// </summary>
		/// <param name="rpnList">The RPN list of all expression elements.</param>
		protected void ReplaceStringsWithReferences(List<ExpressionElement> rpnList)
		{
			ExpressionElement tempElement;
			ExpressionOperator tempOperator;
			ExpressionElement parm;
			ExpressionReferenceConstant referenceConstant;
			int rpnIndex;
			int parmIndex;

			// For each Tuple or RefSeparator operator, string parameters are swapped both in the
			// list and in the operator, so the two stay the same object.
			for (rpnIndex = 0; rpnIndex < rpnList.Count; rpnIndex++)
			{
				tempElement = rpnList[rpnIndex];

				if (tempElement.Type == ExpressionElement.ElementTypes.Operator)
				{
					tempOperator = (ExpressionOperator)tempElement;

					if (tempOperator.ID == Expression.SupportedOperators.Tuple || tempOperator.ID == Expression.SupportedOperators.RefSeparator)
					{
						// This is a RefSep or Tuple element so now check all parameters for the function
						for (parmIndex = 0; parmIndex < tempOperator.ParameterCount; parmIndex++)
						{
							parm = tempOperator.GetParameterObject(parmIndex);

							// Check if this parameter is a string constant if not we can skip this parameter
							if (parm.Type == ExpressionElement.ElementTypes.StringConstant)
							{
								// This is a string so create a reference for it
								referenceConstant = new ExpressionReferenceConstant(parm.Value.ToString());

								// Now get the index of the string constant in the list
								int stringIndex = rpnList.IndexOf(parm);

								// Now replace the string with the new reference.								
								rpnList[stringIndex] = referenceConstant;
								tempOperator.SetParameterObject(parmIndex, referenceConstant);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// This helper function determines if the function is a Tuple or a list that merely contains commas in it. Scans ahead in the list to make the determination.
		/// </summary>
		/// <param name="tokens">List of tokens</param>
		/// <param name="startIndex">Begining index of the stropped list of tokens</param>
		/// <returns>Returns if the function is Tuple or not. True if found a tuple else returns false.</returns>
		private bool IsStartOfTuple(List<string> tokens, int startIndex)
		{
			bool retValue = false;
			bool foundTerminatingParen = false;
			int parenCount = 0;

			// Loop until we find the terminating paren for the function or we find a ','
			for (int tokenIndex = startIndex + 1; !retValue && !foundTerminatingParen && tokenIndex < tokens.Count; tokenIndex++)
			{
				string tempToken = tokens[tokenIndex];

				// Found a '(' so go one nesting level deeper
				if (tempToken.CompareTo("(") == 0)
				{
					parenCount++;
					continue;
				}

				// Found a ')' so check to see if it is the terminator we are looking for
				if (tempToken.CompareTo(")") == 0)
				{
					if (parenCount == 0)
						retValue = true;
					else
						parenCount--;
					continue;
				}

				// Found a ',' so it is part of a Tuple or we are at a function usage flag level.
				if (tempToken.CompareTo(this._parameterSepChar.ToString()) == 0)
				{
					if (parenCount == 0)
					{
						// Check to see if this is a function start or grouping parens.  If setup properly the PreProcessor should set
						// the previous token to a '(' if this use of parens is a grouping of something instead of a function start.
						if (startIndex == 0 || (!IsValidFunctionName(tokens[startIndex - 1])))
						{
							// Found a Tuple.  It is not a function start paren
							foundTerminatingParen = true;
						}
						else
						{
							retValue = true;
						}
					}
				}
			}

			// Return Tuple or not
			return foundTerminatingParen;
		}
		/// <summary>
		/// This helper function helps take down the function complexity.
		/// Qualify Dim:Member and :Member.
		/// </summary>
		/// <param name="rpnList">List of Reverse polish notations</param>
		/// <returns>Returns if completed change or not</returns>
		protected bool QualifyLoneMemberReferences(List<ExpressionElement> rpnList)
		{
			bool retValue = false;
			ExpressionElement tempElement;
			ExpressionOperator tempOperator;
			ExpressionReferenceConstant tempRef;

			// With no dimension being calculated there is nothing to put in front, so the list is
			// left as it is and false is returned.
			if (_currentDimension == null || _currentDimension == "")
				return retValue;

			for (int rpnIndex = 0; rpnIndex < rpnList.Count; rpnIndex++)
			{
				tempElement = rpnList[rpnIndex];

				// check for solitary member reference
				if ((tempElement.Type == ExpressionElement.ElementTypes.ReferenceConstant))
				{
					// check for :Member user friendly syntax
					if (rpnIndex + 1 < rpnList.Count)
					{
						tempElement = rpnList[rpnIndex + 1];
						if (tempElement.Type == ExpressionElement.ElementTypes.Operator)
						{
							tempOperator = (ExpressionOperator)tempElement;

							if ((tempOperator.ID == Expression.SupportedOperators.RefSeparator))
							{
								// Dim:Member, Dim:Hier:Member, or Dim:Hier : :Member
								rpnIndex += 1;
								continue;
							}
						}
					}

					// This RPN element is standing alone as a reference check it to see if it is a member reference
					// to the dimension being calculated instead of being a variable reference.  If this is a member
					// reference (not prefixed) then mark it with the proper reference syntax.
					if (rpnIndex + 2 < rpnList.Count)
					{
						tempElement = rpnList[rpnIndex + 2];
						if (tempElement.Type == ExpressionElement.ElementTypes.Operator)
						{
							tempOperator = (ExpressionOperator)tempElement;

							if ((tempOperator.ID == Expression.SupportedOperators.RefSeparator))
							{
								// Dim:Dim2:Member 
								rpnIndex += 2;
								continue;
							}
						}
					}

					// The dimension reference goes before the member and the separator after it,
					// giving Dim Member : in RPN, which is Dim:Member.
					tempRef = new ExpressionReferenceConstant();
					tempRef.Value = this._currentDimension;

					rpnList.Insert(rpnIndex, tempRef);

					ExpressionOperator tempOp = new ExpressionOperator();
					_expressionInitOperatorFunction.Invoke(tempOp, Expression.SupportedOperators.RefSeparator);

					rpnList.Insert(rpnIndex + 2, tempOp);

					// jump over these two new entries (new op and dim name reference)
					rpnIndex += 2;

					retValue = true;
				}  // end if solitary membership check
			}  // end for all rpnList elements loop

			return retValue;
		}  // end QualifyLoneMemberReferences function
	}
}

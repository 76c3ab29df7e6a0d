namespace Ixritra.PM
{
	using System.Collections;
	using System.Collections.Generic;


	/// <summary>
	/// Parser for the rule script language: bang-prefixed names are variables, other bare names
	/// become reference constants, and brackets become tuple calls.
	/// </summary>
	public class ParseAlea : ParseBase
	{
		// Allow building the expression relative to a specified member
		public ParseAlea(string currentDimension, string currentMember)
		{
			_currentDimension = currentDimension;
			_currentMember  = currentMember;
			
			// Initialize constants
			_operatorMapSize = 55;
			// Capacity is sized about a third above the entry count so the table stays under its
			// load factor once filled.
			_operatorMap = new Hashtable((int)(_operatorMapSize*1.33));
			
			// Populate and sort the list
			_operatorMap.Add(":", Expression.SupportedOperators.RefSeparator);
			_operatorMap.Add("tuple", Expression.SupportedOperators.Tuple);
	
			// Primary groupings and operations
			_operatorMap.Add("+", Expression.SupportedOperators.Plus);
			_operatorMap.Add("-", Expression.SupportedOperators.Minus);
			_operatorMap.Add("*", Expression.SupportedOperators.Multiply);
			_operatorMap.Add("/", Expression.SupportedOperators.Divide);
			_operatorMap.Add("(", Expression.SupportedOperators.LeftParen);
			_operatorMap.Add(")", Expression.SupportedOperators.RightParen);
			_operatorMap.Add("if", Expression.SupportedOperators.IfThenElse);
			// The at-sign forms are aliases, so @= and = yield the same operator, as do @<> and
			// <>.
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
			
      // Query functions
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
			
			// Rule modifiers
			_operatorMap.Add("_rule_mod_b", Expression.SupportedOperators.AleaBaseOnly);
			_operatorMap.Add("_rule_mod_c", Expression.SupportedOperators.AleaConsolidatedOnly);
			
			// Keywords
			_operatorMap.Add("#na", Expression.SupportedOperators.Missing);

			// Initialize lexer/parser control variables	  
			_decimalChar = '.';
			_parameterSepChar = ',';
			// No reference quote characters, so references are told apart by the missing ! prefix
			// instead.
			OpenReferenceQuoteChar = '\0';	// This class will flag symbols starting with ! as
			CloseReferenceQuoteChar = '\0'; // constants.
			OpenStringQuoteChar = '\'';
			CloseStringQuoteChar = '\'';
			ValidNameChars = "!$_#";
			PrimaryOperartorChars = "+-/*<>=()@:[]";
			FirstOfCompoundOperartorChars = "<>@";
			SecondOfCompoundOperartorChars = "<>=";
			ThirdOfCompoundOperartorChars = ">";
			OpenBlockCommentCharacters = "/*";
			CloseBlockCommentCharacters = "*/";
			LineCommentRegex = "(//.*)";
		}

		// Handle special character repesentation of query-mode tuple references
		public override bool PreProcessRPNList(List<ExpressionElement> rpnList, bool concatPlusMinus)
		{
			bool a;
			
			// The base pass runs first so tuple and separator operators already hold their
			// parameter objects when strings are replaced.
			a = base.PreProcessRPNList(rpnList, concatPlusMinus);
			
			// Handle string references to indicate ref constants
			ReplaceStringsWithReferences(rpnList);
			
			// Handle 'start member only' references
			bool b = QualifyLoneMemberReferences(rpnList);
			
			// Both passes always run; the result reports whether either one changed anything.
			if (a || b)
			{
				return true;
			}
			return false;
		}
		
		// Query-mode tokenization
		protected override void PreProcessTokens(List<string> tokens) 
		{
			string val;
			
			for (int i = 0; i < tokens.Count; i++)
			{
				val = tokens[i];
				
				// OPENING NEW TUPLE
				if (val.CompareTo("[") == 0)
				{
					tokens[i] = "Tuple";
					// Pre-increment skips the inserted paren so the loop resumes after it; "[a,b]"
					// becomes "Tuple ( a , b )".
					tokens.Insert(++i,"(");
				}
					
				// CLOSING TUPLE
				else if (val.CompareTo("]") == 0)
				{
					// The closing bracket pairs with the paren synthesized at the opening bracket.
					tokens[i] = ")"; // eventually a closing tuple, because we synthesized the open tuple
				} 
				
				// DECIMALS
				else if (val.Length==1 && val[0]==_decimalChar) // if we encounter a decimal on its own, it may mean some ninny is adding whitespace to a decimal
				{				
					// Joins a number split by whitespace: "12", ".", "5" first becomes "12." with
					// i moved back, then "12.5".
					if ((i>0) && (IsNumber(tokens[i-1]))) // smoosh the decimal numbers together
					{
						val = tokens[i-1] + val;
						tokens[i-1] = val;
						tokens.RemoveAt(i);
						i--;
					}
					
					if ((i+1<tokens.Count) && (IsNumber(tokens[i+1]))) // do that again for the other side
					{
						val+= tokens[i+1];
						tokens[i]=val;
						tokens.RemoveAt(i+1);
					}
				}
				
				// PARAMETER SEPARATOR
				else if (val.Length==1 && val[0]==_parameterSepChar)
				{
					if (i>0)
					{
						val = tokens[i-1];
						if ((val.Length==1)&&(val[0]==_parameterSepChar))
						{
							// An empty argument between two commas gets an explicit null, so
							// "f(a,,b)" parses as f(a, null, b).
							tokens.Insert(i++, "null");
						}
					}
				}

				// Query-specific Additions
				// RULE MODIFIER
				else if (val.Length==1 && val[0]==':' && i > 0)
				{
					// A lone b, B, n or N becomes base-only and c or C consolidated-only; longer
					// words before a colon are left as dimension names.
					char firstChar = tokens[i-1][0];

					if (tokens[i-1].Length==1 && (firstChar=='b' || firstChar=='B' || firstChar=='n' || firstChar=='N' || firstChar=='c' || firstChar=='C'))
					{
						string modText;
						
						if (firstChar=='c' || firstChar=='C')
			{
							modText = "_rule_mod_c";
						}
						else
						{
							modText = "_rule_mod_b";
						}
						
						// Insert a rule-modifier function at the operator location
						tokens[i-1] = modText;
						// The modifier call is closed at the very end of the list, so it wraps the
						// whole rest of the rule.
						tokens[i] = "(";	// Replace the ':'
						tokens.Add(")"); 
					}
				}
			}
		}

		// Query-specific
		// Colons are reserved for the ref operator
		protected override ExpressionElement.ElementTypes DetermineTokenType(string token)
		{
			ExpressionElement.ElementTypes type = base.DetermineTokenType(token);
			
			// A variable token without the ! prefix is treated as a reference constant, letting
			// bare member names stand as references.
			if ((type == ExpressionElement.ElementTypes.Variable) && (!IsVariableNameStartChar(token[0])))
			{
				type = ExpressionElement.ElementTypes.ReferenceConstant;
			}

			return type;
		}

		// Allow stand-alone reference that don't have the variable flag in
		protected override bool IsSeparator(char c)
		{
			// Semicolons also split tokens here, besides whitespace and Unicode separators.
			if (char.IsWhiteSpace(c) || c == ';' || char.IsSeparator(c))
			{
			    return true;
			}
			return false;
		}
		
		// Query-specific
		// Member or Dimension
		// This method tells the parser that a token begins a variable name.
		// Could be member or dimension name to start a variable.
		protected override bool IsVariableNameStartChar(char c)
		{
			if ((c == '!'))
		  {
		    return true;
		  }
		  return false;
		}
		
		// Query-specific
		// Member or Dimension
		// This method removes the valid characters from the token.
		protected override string StripVariableFlags(string token)
		{
		  // Returns null when the token is a lone character or lacks the ! prefix, so callers must
		  // handle null.
		  string s = null;
		  if ((token != null) && (token.Length > 1))
		  {
		    if ((token[0] == '!'))
		    {
		      s = token.Substring(1);
		    }
		  }
		  return s;
		}

		// Handle string references to indicate ref constant class
		protected void ReplaceStringsWithReferences(List<ExpressionElement> rpnList)
		{		
			for ( int index = 0; index < rpnList.Count; index++)
			{
				ExpressionElement currentElement = rpnList[index];
				
				if (currentElement.Type == ExpressionElement.ElementTypes.Operator)
				{
					ExpressionOperator currentOperator = (ExpressionOperator)currentElement;
					
					// Quoted strings inside tuples or references name members, so they become
					// reference constants in both the list and the operator's parameter slot.
					if (currentOperator.ID == Expression.SupportedOperators.Tuple || currentOperator.ID == Expression.SupportedOperators.RefSeparator)
					{
						for (int i=0; i < currentOperator.ParameterCount; i++)
						{
							ExpressionElement ee = currentOperator.GetParameterObject(i);
							if(ee.Type == ExpressionElement.ElementTypes.StringConstant)
							{
								ExpressionReferenceConstant rc = new ExpressionReferenceConstant(ee.Value.ToString());
								// IndexOf compares references, so the very same element object
								// must already be in the list.
								int idx = rpnList.IndexOf(ee);
								rpnList[idx] = rc;
								currentOperator.SetParameterObject(i,rc);
							}
						}
					}
				}
			}		
		}
		
		/// <summary>
		/// True only when a top-level comma appears before the enclosing paren closes and the token
		/// before the start is not a function name; the comma of a function call ends the scan
		/// instead.
		/// </summary>
		private bool IsStartOfTuple(List<string> tokens, int startIndex)
		{
			bool endOfExpression = false;
			bool paramSepSeen = false;
			int parenCount = 0;
			for (int i=startIndex+1; !endOfExpression && !paramSepSeen && i<tokens.Count; i++)
			{			
				string currentSymbol = tokens[i];
				if (currentSymbol.CompareTo("(")==0)
				{
					parenCount++;
				}
				else if (currentSymbol.CompareTo(")")==0)
				{
					if (parenCount==0)
					{
						endOfExpression = true;
					}
					else
					{
						parenCount--;
					}
				}
				else if (currentSymbol.CompareTo(_parameterSepChar.ToString())==0 && parenCount==0)
				{
					if (startIndex==0 || !IsValidFunctionName(tokens[startIndex-1]))
					{
						paramSepSeen = true;
					}
					else
					{
						endOfExpression = true;
					}
				}
			}
			return paramSepSeen;
		}
		
		// Search the rpnList for references
		protected bool QualifyLoneMemberReferences(List<ExpressionElement> rpnList)
		{	
			bool qualifiedRefsExist = false;

			// Without a current dimension nothing can be qualified, so the list is left unchanged.
			if (_currentDimension == null || _currentDimension == "")
			{
				return qualifiedRefsExist;
			}
    
			for ( int index = 0; index < rpnList.Count; index++)
			{
				ExpressionElement currentElement = rpnList[index];
				if (currentElement.Type == ExpressionElement.ElementTypes.ReferenceConstant)
				{
					ExpressionElement precedent;
					// A reference directly followed by a separator is already the left side of a
					// dim:member pair, so both are skipped.
					if (index+1 < rpnList.Count)
					{
						precedent = rpnList[index+1];
						if (precedent.Type == ExpressionElement.ElementTypes.Operator)
						{
							if (((ExpressionOperator)precedent).ID == Expression.SupportedOperators.RefSeparator)
							{
								index++;
								continue;
							}
						}
					}
					ExpressionElement dueElement;
					// Here the reference is the right side of a pair whose separator comes two
					// places on, so those are skipped too.
					if (index+2 < rpnList.Count)
					{
						dueElement = rpnList[index+2];
						if (dueElement.Type == ExpressionElement.ElementTypes.Operator)
						{
							if (((ExpressionOperator)dueElement).ID == Expression.SupportedOperators.RefSeparator)
							{
								index+=2;
								continue;
							}
						}
					}
					
					// Insert the missing reference to create a qualified reference
					ExpressionReferenceConstant refConst = new ExpressionReferenceConstant();
					refConst.Value = _currentDimension;
					// Inserting at index shifts the member to index+1; the separator goes at
					// index+2, giving "dim member :" in postfix.
					rpnList.Insert(index,refConst);
					
					ExpressionOperator oper = new ExpressionOperator();
					// The operator's init routine is not reachable here directly, so it is called
					// through the delegate.
					_expressionInitOperatorFunction(oper, Expression.SupportedOperators.RefSeparator);	// Private member, need to invoke via a delegate
					rpnList.Insert(index+2,oper);
					// Moves to the new separator so the loop's increment continues past the
					// qualified triple.
					index+=2;
					
					qualifiedRefsExist = true;
				}
			}
			return qualifiedRefsExist;
		}
	}
}

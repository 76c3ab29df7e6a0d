/*
 * Configures the base tokenizer and parser for one formula syntax, then rewrites its input at
 * three stages. The constructor fills the operator table and the quote, comment and separator
 * characters that the base class reads. PreProcessTokens turns "x of y" into a tuple call
 * qualified with the current dimension. GetToken rewrites if/then/elseif/else/endif keywords into
 * a nested if(...) call, using a queue of pending tokens and a stack of open if parts that both
 * persist across calls. PreProcessRPNList then prefixes each lone member reference in the postfix
 * list with the current dimension.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dorveren.Reporting.ExpressionParser
{
  public class ParseMPC : ParseBase
  {
    /// <summary>
    /// Values 0 to 4 follow the order of IfThenElseTokens; NONE = -1 marks a token that is not one
    /// of these keywords.
    /// </summary>
    enum IfThenElseParts { IF, THEN, ELSE, ELSEIF, ENDIF, NONE = -1 };
    /// <summary>
    /// ConvertIfParts looks entries up by index, so this order must stay if, then, else, elseif,
    /// endif to match the enum.
    /// </summary>
    string[] IfThenElseTokens = new string[] { "if", "then", "else", "elseif", "endif" };

    /// <summary>
    /// Tokens that GetToken has made up but not yet returned, such as the "(" after "if" or the
    /// extra ")" from endif; they are served before any new token is read.
    /// </summary>
    Queue<string> _extraTokens;
    /// <summary>
    /// Keyword parts of the if blocks still open, innermost on top; endif pops back to the nearest
    /// IF, and the top entry decides whether "=" means comparison.
    /// </summary>
    Stack<IfThenElseParts> _ifTrackingStack;

    public ParseMPC(string currentDimension, string currentMember)
    {
      _currentDimension = currentDimension;
      _currentMember = currentMember;

      // This value must be updated if any operators are added/removed
      _operatorMapSize = 33;

      // Initialize the operator hashtable with their ID numbers
      _operatorMap = new System.Collections.Hashtable(Convert.ToInt32(_operatorMapSize * 1.33));
      // Keys are lowercase, and the 33 entries match _operatorMapSize; the capacity is 33 * 1.33 =
      // 43.89, which Convert.ToInt32 rounds to 44.
      _operatorMap.Add("+", Expression.SupportedOperators.Plus);
      _operatorMap.Add("-", Expression.SupportedOperators.Minus);
      _operatorMap.Add("*", Expression.SupportedOperators.Multiply);
      _operatorMap.Add("/", Expression.SupportedOperators.Divide);
      _operatorMap.Add("(", Expression.SupportedOperators.LeftParen);
      _operatorMap.Add(")", Expression.SupportedOperators.RightParen);
      // Only "if" is mapped, because GetToken rewrites then, else, elseif and endif into ",",
      // "if", "(" and ")" before they can be looked up.
      _operatorMap.Add("if", Expression.SupportedOperators.IfThenElse);
      _operatorMap.Add("==", Expression.SupportedOperators.Equal);
      _operatorMap.Add("<", Expression.SupportedOperators.LessThan);
      _operatorMap.Add(">", Expression.SupportedOperators.GreaterThan);
      _operatorMap.Add(">=", Expression.SupportedOperators.GreaterThanOrEqual);
      _operatorMap.Add("<=", Expression.SupportedOperators.LessThanOrEqual);
      _operatorMap.Add("<>", Expression.SupportedOperators.NotEqual);
      _operatorMap.Add("not", Expression.SupportedOperators.UnaryNot);
      _operatorMap.Add("and", Expression.SupportedOperators.And);
      _operatorMap.Add("or", Expression.SupportedOperators.Or);
      _operatorMap.Add(":", Expression.SupportedOperators.RefSeparator);
      _operatorMap.Add("tuple", Expression.SupportedOperators.Tuple);
      // "==" is comparison and "=" is assignment; inside an if condition GetToken turns a lone "="
      // into "==".
      _operatorMap.Add("=", Expression.SupportedOperators.Assignment);
      _operatorMap.Add("memberis", Expression.SupportedOperators.MemberIs);
      _operatorMap.Add("descendantof", Expression.SupportedOperators.DescendantOf);
      _operatorMap.Add("childof", Expression.SupportedOperators.ChildOf);
      _operatorMap.Add("parentof", Expression.SupportedOperators.ParentOf);
      _operatorMap.Add("ancestorof", Expression.SupportedOperators.AncestorOf);
      _operatorMap.Add("idescendantof", Expression.SupportedOperators.IDescendantOf);
      _operatorMap.Add("ichildof", Expression.SupportedOperators.IChildOf);
      _operatorMap.Add("iparentof", Expression.SupportedOperators.IParentOf);
      _operatorMap.Add("iancestorof", Expression.SupportedOperators.IAncestorOf);
      _operatorMap.Add("leafdescendantof", Expression.SupportedOperators.LeafDescendantOf);
      _operatorMap.Add("leafchildof", Expression.SupportedOperators.LeafChildOf);
      _operatorMap.Add("countof", Expression.SupportedOperators.CountOf);
      _operatorMap.Add("hierarchyis", Expression.SupportedOperators.HierarchyIs);
      _operatorMap.Add("passcount", Expression.SupportedOperators.PassCount);

      //	-------------------------------------------------------------------------
      //	Initialize these as defaults, can be changed later
      _decimalChar = '.';
      _parameterSepChar = ',';
      OpenReferenceQuoteChar = '[';
      CloseReferenceQuoteChar = ']';
      OpenStringQuoteChar = '\"';
      CloseStringQuoteChar = '\"';

      ValidNameChars = "$'%_";
      PrimaryOperartorChars = "+-/*<>=():";
      // Each two-character key in the map (==, <=, >=, <>) starts with a character from this set
      // and ends with one from the next.
      FirstOfCompoundOperartorChars = "<>=";
      SecondOfCompoundOperartorChars = ">=";
      ThirdOfCompoundOperartorChars = "";
      OpenBlockCommentCharacters = "/*";
      CloseBlockCommentCharacters = "*/";
      OpenLineCommentCharacters = "//";
      CloseLineCommentCharacters = "\r";


      _extraTokens = new Queue<string>();
      _ifTrackingStack = new Stack<IfThenElseParts>();
    }

    public override bool PreProcessRPNList(List<ExpressionElement> rpnList, bool concatPlusMinus)
    {
      // Both passes always run, and the method returns true if either of them changed the list.
      bool replaceSpecials = base.PreProcessRPNList(rpnList, concatPlusMinus);
      bool convertedSpecial = QualifyLoneMemberReferences(rpnList);
      if (replaceSpecials)
      {
        return true;
      }
      else
      {
        return convertedSpecial;

      }
    }

    //article.size.size = "size" of article.size
    protected override void PreProcessTokens(List<string> tokens)
    {
      string tk = string.Empty;
      bool processingOfToken = false;
      // Example with current dimension D: "[a] of [b]" becomes "tuple ( [D] : [a] , [b] )". The
      // "of" turns into ",", and "tuple", "(", "[D]" and ":" go in before the token ahead of it.
      for (int i = 0; i < tokens.Count; i++)
      {
        tk = tokens[i].ToLower();
        if (tk == "of")
        {
          if (processingOfToken == false)
          {
            tokens[i] = ",";
            // Inserting at i - 1 needs a token before "of"; a leading "of" gives index -1, which
            // List.Insert rejects.
            tokens.Insert(i - 1, "tuple");
            tokens.Insert(i, "(");
            tokens.Insert(i + 1, "[" + _currentDimension + "]");
            tokens.Insert(i + 2, ":");
            // After the four inserts, the former "of" (now ",") sits at i + 4, so the loop resumes
            // at the token after it.
            i = i + 4;
            processingOfToken = true;
          }
          else
          {
            // A further "of" in the same run only adds a tuple argument: "[a] of [b] of [c]" gives
            // "tuple ( [D] : [a] , [b] , [c] )".
            tokens[i] = ",";
          }
        }
        else
        {
          if (processingOfToken == true)
          {
            //EndProcessOf
            if ((tk != ":") && (IsReference(tk) == false))
            {
              // The first token that is neither ":" nor a reference closes the tuple just before
              // it.
              tokens.Insert(i, ")");
              i++;
              processingOfToken = false;
            }
          }
        }
      }
      // A run that reaches the end of the list is closed here.
      if (processingOfToken == true)
      {
        tokens.Add(")");
      }
    }

    protected override string GetToken()
    {
      string str = string.Empty;
      // Queued tokens skip both the "=" rewrite and the keyword conversion below.
      if (_extraTokens.Count > 0)
      {
        str = _extraTokens.Dequeue();

      }
      else
      {

        str = base.GetToken();
        //convert equal to EQ if in if-then-else logic
        if (str != null && str.Length == 1 && str[0] == '=' && _ifTrackingStack.Count > 0)
        {
          IfThenElseParts tp = _ifTrackingStack.Peek();
          // Only inside a condition (top is IF or ELSEIF) is "=" a comparison; after then or else
          // it stays an assignment.
          if (tp == IfThenElseParts.IF || tp == IfThenElseParts.ELSEIF)
          {
            str = "==";
          }
        }
        IfThenElseParts p = ConvertIfParts(str);

        if (p != IfThenElseParts.NONE)
        {
          // Worked example: "if c then a elseif d then b else e endif" is returned as "if ( c , a
          // , if ( d , b , e ) )".
          switch (p)
          {
            case IfThenElseParts.IF:
              // The "if" token itself is returned, and its "(" is queued for the next call.
              _extraTokens.Enqueue("(");
              _ifTrackingStack.Push(p);
              break;
            case IfThenElseParts.THEN:
              str = ",";
              _ifTrackingStack.Push(p);
              break;
            case IfThenElseParts.ELSE:
              str = ",";
              _ifTrackingStack.Push(p);
              break;
            case IfThenElseParts.ELSEIF:
              str = ",";
              // elseif becomes "," and opens a nested if call, so its branch is the else argument
              // of the outer call.
              _extraTokens.Enqueue("if");
              _extraTokens.Enqueue("(");
              _ifTrackingStack.Push(p);
              break;
            case IfThenElseParts.ENDIF:
              // Pops back to the nearest IF, queuing one ")" for each ELSEIF passed and one for
              // the IF. In the example above, the stack IF, THEN, ELSEIF, THEN, ELSE yields two
              // ")".
              bool valid = false;
              while (!valid)
              {
                if (_ifTrackingStack.Count == 0)
                {
                  // An endif with no open if ends the parse with this exception.
                  throw new System.ArgumentException("IfParts stack empty before finding opening if.");
                }
                p = _ifTrackingStack.Pop();
                switch (p)
                {
                  case IfThenElseParts.IF:
                    {
                      valid = true;
                      _extraTokens.Enqueue(")");
                      break;
                    }
                  case IfThenElseParts.ELSEIF:
                    {
                      _extraTokens.Enqueue(")");
                      break;
                    }
                }
              }
              // The queue was empty when this branch began, so the first ")" is returned now and
              // the rest on later calls.
              str = _extraTokens.Dequeue();
              break;
          }
        }
      }
      return str;
    }


    ///<summary>
    ///Descriptions:
    ///	Converts a token into the correct ifthenelse part
    ///</summary>
    ///<returns>IfThenElseParts</returns>
    ///<param name="token">String token to convert</param>
    private IfThenElseParts ConvertIfParts(string token)
    {
      // Every keyword has at least two characters, so null and shorter tokens can never match.
      if (token == null || token.Length < 2)
      {
        return IfThenElseParts.NONE;
      }

      // Lowercasing makes keyword matching ignore case.
      token = token.ToLower();
      if (token.CompareTo(IfThenElseTokens[0]) == 0)
      {
        return IfThenElseParts.IF;
      }
      else if (token.CompareTo(IfThenElseTokens[2]) == 0)
      {
        return IfThenElseParts.ELSE;
      }
      else if (token.CompareTo(IfThenElseTokens[3]) == 0)
      {
        return IfThenElseParts.ELSEIF;
      }
      else if (token.CompareTo(IfThenElseTokens[1]) == 0)
      {
        return IfThenElseParts.THEN;
      }
      else if (token.CompareTo(IfThenElseTokens[4]) == 0)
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
      // Whitespace, ";" and Unicode separator characters all count; "," is not among them.
      if (Char.IsWhiteSpace(c) || c == ';' || Char.IsSeparator(c))
      {
        return true;
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// In the postfix list a qualified reference D:m appears as [D] [m] ":". Each reference
    /// constant not already part of such a triple becomes [current dimension] [ref] ":", and the
    /// result says whether any insert happened.
    /// </summary>
    protected bool QualifyLoneMemberReferences(List<ExpressionElement> rpnList)
    {
      bool specialAdded = false;
      if ((_currentDimension == null) || (_currentDimension == ""))
      {
        // We don't have a current dimension, so don't try to process member references
        return specialAdded;
      }

      for (int i = 0; i < rpnList.Count; i++)
      {
        ExpressionElement el = rpnList[i];
        if (el.Type == ExpressionElement.ElementTypes.ReferenceConstant)

        {
          //  Determine if its existing type is 1-dimensional
          // We have a reference that is not an operator, so find its type
          ExpressionElement next, nextNext;
          // A ":" right after the element means it is the member half, so the pair is stepped
          // over.
          if ((i + 1) < rpnList.Count)
          {
            next = rpnList[i + 1];
            if (next.Type == ExpressionElement.ElementTypes.Operator)
            {
              if (((ExpressionOperator)next).ID == Expression.SupportedOperators.RefSeparator)
              {
                i++;
                continue;
              }
            }
          }
          // A ":" two places on means it is the dimension half, so both references are stepped
          // over.
          if ((i + 2) < rpnList.Count)
          {
            nextNext = rpnList[i + 2];
            if (nextNext.Type == ExpressionElement.ElementTypes.Operator)
            {

              if (((ExpressionOperator)nextNext).ID == Expression.SupportedOperators.RefSeparator)
              {
                i += 2;
                continue;
              }
            }
          }
          // we have a single reference, so add the qualifier + ':' to it
          // add the dimension reference constant
          ExpressionReferenceConstant rc = new ExpressionReferenceConstant();
          rc.Value = _currentDimension;
          // Example with dimension D: "[x] [y] +" becomes "[D] [x] : [y] +" after this pass
          // reaches [x], then "[D] [x] : [D] [y] : +".
          rpnList.Insert(i, rc);
          // add the reference separator op
          ExpressionOperator refOperator = new ExpressionOperator();
          // The new operator is set up through the base initializer delegate with the RefSeparator
          // ID.
          _expressionInitOperatorFunction.Invoke(refOperator, Expression.SupportedOperators.RefSeparator);
          rpnList.Insert(i + 2, refOperator);
          // i lands on the new ":", so the loop carries on after it.
          i = i + 2;
          specialAdded = true;
        }
      }
      return specialAdded;
    }


  }
}

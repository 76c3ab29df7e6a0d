using System;
using System.Collections.Generic;
using System.Text;

namespace Dorveren.Reporting.ExpressionParser
{
  /// <summary>
  /// Parser for writeback commands, the syntax WritebackCommandParser reads back:
  /// <c>#( @( +; 100; % ); No?() )</c> allocates 100 percent weighted, <c>&amp;( =( -; 5; % ); ?( [Time].[Q1] ) )</c>
  /// alters by -5 percent spread equally and reallocates on the given members. The root is # (allocate) or
  /// &amp; (alter) with the distribution and the reallocation; a distribution (@ weighted, = equal,
  /// ! base values, ^ data member, &gt; copy, CF copy full, ~ like) takes the sign, the value
  /// (a number or NoValue) and the percent marker, and the copying ones also a WBTouple(...) of
  /// source members. Signs, markers and member names are variables; parameters are separated by ';'.
  /// </summary>
  public class ParseWBCommand : ParseBase
  {
    public ParseWBCommand(string currentDimension, string currentMember)
    {
      _currentDimension = currentDimension;
      _currentMember = currentMember;

      // This value must be updated if any operators are added/removed
      _operatorMapSize = 14;

      _operatorMap = new System.Collections.Hashtable(Convert.ToInt32(_operatorMapSize * 1.33));
      _operatorMap.Add("(", Expression.SupportedOperators.LeftParen);
      _operatorMap.Add(")", Expression.SupportedOperators.RightParen);
      _operatorMap.Add("#", Expression.SupportedOperators.Allocate);
      _operatorMap.Add("&", Expression.SupportedOperators.Alter);
      _operatorMap.Add("@", Expression.SupportedOperators.WeightedDistribution);
      _operatorMap.Add("=", Expression.SupportedOperators.EqualDistribution);
      _operatorMap.Add("!", Expression.SupportedOperators.BaseValuesDistribution);
      _operatorMap.Add("^", Expression.SupportedOperators.DataMemberWriteBack);
      _operatorMap.Add(">", Expression.SupportedOperators.CopyDistribution);
      _operatorMap.Add("cf", Expression.SupportedOperators.CopyFullDistribution);
      _operatorMap.Add("~", Expression.SupportedOperators.LikeDistribution);
      _operatorMap.Add("?", Expression.SupportedOperators.Reallocate);
      _operatorMap.Add("no?", Expression.SupportedOperators.NoReallocate);
      _operatorMap.Add("wbtouple", Expression.SupportedOperators.WBTouple);

      // The parameter separator is ';', so a ',' decimal separator can be used in the value.
      _decimalChar = '.';
      _parameterSepChar = ';';
    }

    /// <summary>
    /// Splits at '(', ')' and ';' and at white space, except inside [...], so a member unique name
    /// such as [Time].[All Time] stays one token.
    /// </summary>
    protected override List<string> ParseIntoTokens(string expression)
    {
      if (expression == null || expression == String.Empty)
      {
        throw new ArgumentOutOfRangeException("expression", expression, "Value must not be null or empty.");
      }

      List<string> tokens = new List<string>();
      StringBuilder token = new StringBuilder();
      int bracketDepth = 0;
      foreach (char c in expression)
      {
        if (bracketDepth == 0 && (c == '(' || c == ')' || c == _parameterSepChar || Char.IsWhiteSpace(c)))
        {
          if (token.Length > 0)
          {
            tokens.Add(token.ToString());
            token.Length = 0;
          }
          if (!Char.IsWhiteSpace(c))
          {
            tokens.Add(c.ToString());
          }
          continue;
        }
        if (c == '[')
        {
          bracketDepth++;
        }
        else if (c == ']' && bracketDepth > 0)
        {
          bracketDepth--;
        }
        token.Append(c);
      }
      if (bracketDepth != 0)
      {
        throw new ArgumentException("Missing ']' in writeback command.");
      }
      if (token.Length > 0)
      {
        tokens.Add(token.ToString());
      }
      return tokens;
    }
  }
}

/*
 * Configures the shared ParseBase tokenizer for BIS formula syntax; the constructor only fills in
 * settings and holds no parsing logic. It records the current dimension and member, and maps each
 * operator's text to an Expression.SupportedOperators value. It also sets the decimal,
 * argument-separator, quote and operator character sets that the base parser reads.
 */
using System;

namespace Dorveren.Reporting.ExpressionParser
{
  /// <summary>
  /// Parser for BIS calculation formulas: arithmetic, comparison and logical operators and
  /// if(condition, then, else) over [column] references, "strings" and numbers.
  /// </summary>
  public class ParseBIS : ParseBase
  {
    public ParseBIS(string currentDimension, string currentMember)
    {
      _currentDimension = currentDimension;
      _currentMember = currentMember;

      // This value must be updated if any operators are added/removed
      _operatorMapSize = 17;

      // The table is sized about a third above the entry count: 17 × 1.33 = 22.61, which
      // Convert.ToInt32 rounds to 23.
      _operatorMap = new System.Collections.Hashtable(Convert.ToInt32(_operatorMapSize * 1.33));
      _operatorMap.Add("+", Expression.SupportedOperators.Plus);
      _operatorMap.Add("-", Expression.SupportedOperators.Minus);
      _operatorMap.Add("*", Expression.SupportedOperators.Multiply);
      _operatorMap.Add("/", Expression.SupportedOperators.Divide);
      _operatorMap.Add("(", Expression.SupportedOperators.LeftParen);
      _operatorMap.Add(")", Expression.SupportedOperators.RightParen);
      // Word operators such as if, not, and and or are keys just like the symbols, so they are
      // looked up by their text.
      _operatorMap.Add("if", Expression.SupportedOperators.IfThenElse);
      _operatorMap.Add("=", Expression.SupportedOperators.Equal);
      _operatorMap.Add("<", Expression.SupportedOperators.LessThan);
      _operatorMap.Add(">", Expression.SupportedOperators.GreaterThan);
      _operatorMap.Add(">=", Expression.SupportedOperators.GreaterThanOrEqual);
      _operatorMap.Add("<=", Expression.SupportedOperators.LessThanOrEqual);
      _operatorMap.Add("<>", Expression.SupportedOperators.NotEqual);
      _operatorMap.Add("not", Expression.SupportedOperators.UnaryNot);
      _operatorMap.Add("and", Expression.SupportedOperators.And);
      _operatorMap.Add("or", Expression.SupportedOperators.Or);
      _operatorMap.Add("&", Expression.SupportedOperators.StringConcat);

      _decimalChar = '.';
      // The parameter separator splits arguments, for example the three parts of if(condition,
      // then, else).
      _parameterSepChar = ',';
      OpenReferenceQuoteChar = '[';
      CloseReferenceQuoteChar = ']';
      OpenStringQuoteChar = '\"';
      CloseStringQuoteChar = '\"';

      ValidNameChars = "_";
      PrimaryOperartorChars = "+-/*<>=()&";
      // The first and second character sets together form the two-character operators in the map:
      // <=, >= and <>. No operator has a third character.
      FirstOfCompoundOperartorChars = "<>";
      SecondOfCompoundOperartorChars = ">=";
      ThirdOfCompoundOperartorChars = "";
    }
  }
}

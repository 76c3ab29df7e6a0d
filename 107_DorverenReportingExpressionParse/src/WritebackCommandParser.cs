/*
 * Turns a writeback command string into a WritebackCommand by parsing it with the Ixritra.PM
 * expression parser and reading the resulting operator tree. The last postfix element is the root
 * operator. Its first parameter is the distribution operator and its second the reallocate
 * operator. The distribution operator's parameters hold sign, value, percent marker and source
 * tuple in positions 0 to 3. Parse builds on ParseAllowInvalid and also requires
 * command.IsValid().
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EltaNor.DatabaseInterfaces.Writeback;
using Ixritra.PM;

namespace Dorveren.Reporting.ExpressionParser
{
  public class WritebackCommandParser
  {
    /// <summary>
    /// Any exception from parsing, or from a cast or index on an unexpected tree, is caught. Its
    /// message goes to errorMessage, command is set to null and false is returned; on success
    /// errorMessage is left untouched.
    /// </summary>
    public static bool ParseAllowInvalid(
      string commandString, 
      char decimalSeparator,
      out WritebackCommand command,
      ref string errorMessage)
    {
      try
      {
        Ixritra.PM.Expression parser = new Expression();
        // The separator applies to the expression parser only; the later double.Parse uses the
        // current thread culture.
        parser.OverrideDecimalSeparator = decimalSeparator;
        parser.LoadExpression(commandString, Ixritra.PM.Expression.SyntaxTypes.WBCommand);
        List<Ixritra.PM.ExpressionElement> rpnList = null;
        rpnList = parser.GetExpressionElements();
        if (rpnList != null)
        {
          command = new WritebackCommand();

          Ixritra.PM.ExpressionOperator op = null;
          // An empty list makes the index -1, which throws into the catch; a last element that is
          // not an operator fails the cast the same way.
          op = (ExpressionOperator)rpnList[rpnList.Count - 1];

          // Type
          command.Type = WritebackType.WriteBack;
          // Any root operator other than Alter leaves the type at WriteBack.
          Ixritra.PM.ExpressionOperator eWBType = op;
          if (eWBType.ID == Ixritra.PM.Expression.SupportedOperators.Allocate)
          {
            command.Type = WritebackType.WriteBack;
          }
          else if (eWBType.ID == Ixritra.PM.Expression.SupportedOperators.Alter)
          {
            command.Type = WritebackType.Alter;
          }

          // Distribution
          command.Distribution = WritebackDistribution.Weighted;
          Ixritra.PM.ExpressionOperator eWBDistribution =
            (Ixritra.PM.ExpressionOperator)op.GetParameterObject(0);
          if (eWBDistribution.ID == Ixritra.PM.Expression.SupportedOperators.WeightedDistribution)
          {
            command.Distribution = WritebackDistribution.Weighted;
          }
          else if (eWBDistribution.ID == Ixritra.PM.Expression.SupportedOperators.EqualDistribution)
          {
            command.Distribution = WritebackDistribution.Equal;
          }
          else if (eWBDistribution.ID == Ixritra.PM.Expression.SupportedOperators.BaseValuesDistribution)
          {
            command.Distribution = WritebackDistribution.Prior;
          }
          else if (eWBDistribution.ID == Ixritra.PM.Expression.SupportedOperators.DataMemberWriteBack)
          {
            command.Distribution = WritebackDistribution.DataMember;
          }
          else
          {
            // Every other distribution ID, including one matching none of the named kinds, keeps
            // the Weighted default but still reads a source tuple from parameter 3.
            if (eWBDistribution.ID == Ixritra.PM.Expression.SupportedOperators.CopyDistribution)
            {
              command.Distribution = WritebackDistribution.Copy;
            }
            else if (eWBDistribution.ID == Ixritra.PM.Expression.SupportedOperators.LikeDistribution)
            {
              command.Distribution = WritebackDistribution.Like;
            }
            else if (eWBDistribution.ID == Ixritra.PM.Expression.SupportedOperators.CopyFullDistribution)
            {
              command.Distribution = WritebackDistribution.CopyFull;
            }

            // Each source parameter must be a variable; its name becomes one tuple entry, in
            // parameter order.
            List<string> sourceTuple = new List<string>();
            Ixritra.PM.ExpressionOperator eWBSource =
              (Ixritra.PM.ExpressionOperator)eWBDistribution.GetParameterObject(3);
            if (eWBSource.ParameterCount > 0)
            {
              for (int j = 0; j < eWBSource.ParameterCount; j++)
              {
                Ixritra.PM.ExpressionVariable eSource =
                  (Ixritra.PM.ExpressionVariable)
                  eWBSource.GetParameterObject(j);
                sourceTuple.Add(eSource.Name);
              }
            }
            command.SourceTuple = sourceTuple;
          }

          // Sign
          bool negativeValue = false;
          Ixritra.PM.ExpressionVariable eWBSign =
            (Ixritra.PM.ExpressionVariable)
            eWBDistribution.GetParameterObject(0);
          // The sign is either a variable named "-" or not; it only flips the parsed value.
          negativeValue = eWBSign.Name == "-";

          // ValueType
          bool bPercent;
          Ixritra.PM.ExpressionVariable eWBPercent =
            (Ixritra.PM.ExpressionVariable)
            eWBDistribution.GetParameterObject(2);
          bPercent = eWBPercent.Name == "%";
          if (bPercent)
          {
            command.ValueType = WritebackValueType.Percent;
          }
          else
          {
            command.ValueType = WritebackValueType.Absolute;
          }

          // Value
          string sVal;
          Ixritra.PM.ExpressionElement valElement =
            eWBDistribution.GetParameterObject(1);
          if (valElement is ExpressionVariable)
          {
            sVal = ((ExpressionVariable)valElement).Name;
          }
          else
          {
            sVal = valElement.Value.ToString();
          }
          double val;
          // "NoValue" overrides the percent or absolute type chosen above and stores 0, so the
          // sign has no effect.
          if (sVal == "NoValue")
          {
            command.ValueType = WritebackValueType.NoValue;
            command.Value = 0;
          }
          else
          {
            // A value that does not parse throws, so the command fails through the catch below.
            val = double.Parse(sVal);

            command.Value = val;
            if (negativeValue)
            {
              // Example: sign "-" and value 25 give Value -25.
              command.Value = -command.Value;
            }
          }

          // Reallocate
          command.Reallocate = false;
          Ixritra.PM.ExpressionOperator eWBReallocate =
            (ExpressionOperator)op.GetParameterObject(1);
          // Without a Reallocate operator, ReallocateMembers is not assigned here.
          if (eWBReallocate.ID == Ixritra.PM.Expression.SupportedOperators.Reallocate)
          {
            command.Reallocate = true;
            List<string> reAllocateMembers = new List<string>();
            if (eWBReallocate.ParameterCount > 0)
            {
              for (int j = 0; j < eWBReallocate.ParameterCount; j++)
              {
                Ixritra.PM.ExpressionVariable eRAVariable =
                  (Ixritra.PM.ExpressionVariable)
                  eWBReallocate.GetParameterObject(j);
                reAllocateMembers.Add(eRAVariable.Name);
              }
            }
            command.ReallocateMembers = reAllocateMembers;
          }

          return true;
        }
        else
        {
          // A null list fails without setting errorMessage.
          command = null;
          return false;
        }
      }
      catch (Exception ex)
      {
        errorMessage = ex.Message;
        command = null;
        return false;
      }
    }

    /// <summary>
    /// A command that parses but fails IsValid is dropped to null with false, and errorMessage
    /// stays as it was.
    /// </summary>
    public static bool Parse(string commandString, char decimalSeparator, out WritebackCommand command, ref string errorMessage)
    {
      // First, parse the command as if it is OK to have invalid names.  If it fails, just return the fail
      if (ParseAllowInvalid(commandString, decimalSeparator, out command, ref errorMessage))
        if (command.IsValid()) // if names have been appropriately found, return true; else we did not parse correctly, so return false
          return true;
        else
        {
          command = null;
          return false;
        }
      else
        return false;
    }
  }
}

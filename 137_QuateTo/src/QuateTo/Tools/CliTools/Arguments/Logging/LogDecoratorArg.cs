/*
 * Parses a comma-separated list of log decorator names and turns each into a decorator object in
 * Settings. IsValueValid and Setup share SplitValues, so a value that passed validation is split
 * the same way when applied; names match case-insensitively and surrounding spaces are ignored.
 * Help output lists the accepted names and the default set from Settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuateTo.Tools.CliTools.Common;
using QuateTo.Tools.CliTools.Help;
using QuateTo.Tools.CliTools.Logging;
using QuateTo.Tools.CliTools.Logging.Decorators;

// ReSharper disable once CheckNamespace
namespace QuateTo.Tools.CliTools.Arguments.Logging
{
  class LogDecoratorArg : Argument, ILogArgument
  {
    public static readonly ArgId ID = ArgId.Create("LogDecorator");
    /// <summary>
    /// Passed as the ignoreCase flag of string.Compare, so "date" matches "Date".
    /// </summary>
    private const bool CmpIgnoreCase = true;

    private static readonly string[] LongNamesList = 
    { 
      "log-decorator",
      "logdecorator",
      "log-decorators",
      "logdecorators"
    };

    private const string DecoratorDateTime = "DateTime";
    private const string DecoratorDate = "Date";
    private const string DecoratorTime = "Time";
    private const string DecoratorCounter = "Counter";
    private const string DecoratorThreadId = "ThreadId";
    private static readonly string[] SupportedValues =
    {
      DecoratorDateTime,
      DecoratorDate,
      DecoratorTime,
      DecoratorCounter,
      DecoratorThreadId
    };

    public override ArgId Id
    {
      get
      {
        return ID;
      }
    }
    
    protected override IEnumerable<string> LongNames
    {
      get
      {
        return LongNamesList;
      }
    }
    
    public override string HelpDescription
    {
      get
      {
        return "Defines details automatically added to each log-entry";
      }
    }

    /// <summary>
    /// Example: "Date, counter" splits to ["Date", "counter"], both are found in SupportedValues,
    /// so the value is valid; an empty string splits to one empty entry, which matches nothing and
    /// is rejected.
    /// </summary>
    protected override bool IsValueValid(string value)
    {
      string[] decorators = SplitValues(value);
      bool isValid = decorators.Length > 0;
      if (isValid)
      {
        if (decorators.Any(val => !SupportedValues.Any(level => string.Compare(level, val, CmpIgnoreCase) == 0)))
        {
          isValid = false;
        }
      }
      return isValid;
    }

    /// <summary>
    /// Each recognised name adds one decorator; Settings.AddDecorator keeps the first decorator per
    /// Id and drops later ones with the same Id. DateTime, Date and Time differ only in the two
    /// flags passed to DateTimeStamp.
    /// </summary>
    public void Setup(Settings settings)
    {
      string[] decorators = SplitValues(Value);
      foreach (string s in decorators)
      {
        if (string.Compare(s, LogDecoratorArg.DecoratorDateTime, LogDecoratorArg.CmpIgnoreCase) == 0)
        {
          settings.AddDecorator(new DateTimeStamp(true, true));
        }
        else if (string.Compare(s, LogDecoratorArg.DecoratorDate, LogDecoratorArg.CmpIgnoreCase) == 0)
        {
          settings.AddDecorator(new DateTimeStamp(true, false));
        }
        else if (string.Compare(s, LogDecoratorArg.DecoratorTime, LogDecoratorArg.CmpIgnoreCase) == 0)
        {
          settings.AddDecorator(new DateTimeStamp(false, true));
        }
        else if (string.Compare(s, LogDecoratorArg.DecoratorCounter, LogDecoratorArg.CmpIgnoreCase) == 0)
        {
          settings.AddDecorator(new MessageCounter());
        }
        else if (string.Compare(s, LogDecoratorArg.DecoratorThreadId, LogDecoratorArg.CmpIgnoreCase) == 0)
        {
          settings.AddDecorator(new ThreadIdDecorator());
        }
      }
    }

    /// <summary>
    /// Trims each entry in place, so "Time , ThreadId" yields ["Time", "ThreadId"]; empty entries
    /// are kept and left to the caller's checks.
    /// </summary>
    private static string[] SplitValues(string values)
    {
      string[] list = values.Split(new[] { ',' });
      for (int i = 0; i < list.Length; i++)
      {
        list[i] = list[i].Trim();
      }
      return list;
    }

    public override void WriteHelp(HelpBuilder hb)
    {
      base.WriteHelp(hb);
      using (hb.AppendPara())
      {
        hb.AppendLine(
          "Any of {0}",
          HelpBuilder.GetStringList(SupportedValues, false));
        // Settings.DefaultDecorators holds no names.
        hb.AppendLine(
          "Default: {0}",
          HelpBuilder.GetStringList(Settings.DefaultDecorators, false));
      }
    }
  }
}

/*
 * Names the log file path; its default value is Settings.DefaultFilename, the entry assembly name
 * plus ".log", and Setup copies Value into Settings.File.
 */
using System.Collections.Generic;
using QuateTo.Tools.CliTools.Help;
using QuateTo.Tools.CliTools.Logging;

// ReSharper disable once CheckNamespace
namespace QuateTo.Tools.CliTools.Arguments.Logging
{
  class LogFileArg : FileArgument, ILogArgument
  {
    public static readonly Common.ArgId ID = Common.ArgId.Create("LogFile");
    private static readonly string[] LongNameList = { "log-file", "logfile" };

    public override Common.ArgId Id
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
        return LongNameList;
      }
    }

    protected override string DefaultValue
    {
      get
      {
        return Settings.DefaultFilename;
      }
    }
    
    public override string HelpDescription
    {
      get
      {
        return "Path and file name of the log file";
      }
    }

    public void Setup(Settings settings)
    {
      settings.File = Value;
    }

    // ReSharper disable once DuplicatedStatements
    public override void WriteHelp(HelpBuilder hb)
    {
      base.WriteHelp(hb);
      using (hb.AppendPara())
      {
        // Appends the default file name after the base help paragraph, so users see where the log
        // goes when the option is omitted.
        hb.AppendLine("Default value: {0}", DefaultValue);
      }
    }
  }
}

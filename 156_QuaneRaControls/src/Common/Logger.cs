/*
 * Provides a process-wide logging facade. Static methods either write a line immediately or
 * collect text in a shared buffer, which is later written as one line or discarded. All calls go
 * through a lazily created singleton. Its constructor reads a key=value settings file and picks
 * either a worker that does nothing or one that adds decorator prefixes to each message and hands
 * it to every configured output. LoadSettings must run before the first logging call for a custom
 * settings file to take effect; otherwise Logger.cfg is searched for in fixed locations.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;


namespace QuaneRaControls.Common
{
  public class Logger
  {
    public static void Log(string message)
    {
      Instance.WriteLog("{0}", message);
    }

    /// <summary>
    /// Here the caller's text is a composite format string, so literal braces must be doubled, and
    /// AppendFormat throws if a placeholder has no matching argument.
    /// </summary>
    public static void Log(string format, params object[] args)
    {
      Instance.WriteLog(format, args);
    }

    public static void LogIf(bool condition, string message)
    {
      if (condition) Log(message);
    }

    public static void LogIf(bool condition, string format, params object[] args)
    {
      if (condition) Log(format, args);
    }

    /// <summary>
    /// Cached pieces go into one buffer shared by all callers, with no separator added between
    /// them, and nothing is written until a Flush or FlushOrEmpty call.
    /// </summary>
    public static void Cache(string message)
    {
      Instance.GetCache.Append(message);
    }

    public static void Cache(string format, params object[] args)
    {
      Instance.GetCache.AppendFormat(format, args);
    }

    public static void CacheIf(bool condition, string message)
    {
      if (condition) Cache(message);
    }

    public static void CacheIf(bool condition, string format, params object[] args)
    {
      if (condition) Cache(format, args);
    }

    public static void Flush()
    {
      if (Instance.GetCache.Length > 0)
      {
        // The whole buffer becomes one message, so the timestamp, thread id and counter are added
        // once to the combined text, not to each cached piece.
        Instance.WriteLog("{0}", Instance.GetCache.ToString());
        Instance.GetCache.Clear();
      }
    }

    public static void Flush(string message)
    {
      Cache(message);
      Flush();
    }

    public static void Flush(string format, params object[] args)
    {
      Cache(format, args);
      Flush();
    }

    /// <summary>
    /// Either way the cached sequence ends: true writes it as one line, false discards it, so the
    /// buffer starts empty next time.
    /// </summary>
    public static void FlushOrEmpty(bool condition)
    {
      if (condition)
        Flush();
      else
        Instance.GetCache.Clear();
    }

    public static void FlushOrEmpty(bool condition, string message)
    {
      if (condition)
        Flush(message);
      else
        Instance.GetCache.Clear();
    }

    public static void FlushOrEmpty(bool condition, string format, params object[] args)
    {
      if (condition)
        Flush(format, args);
      else
        Instance.GetCache.Clear();
    }


    #region Private part

    private Logger()
    {
      _worker = EmptyWorker;
      // The worker is chosen once, here; when Logger.Enable is missing or no settings file is
      // found, the default false keeps the silent worker for the life of the process.
      if (Settings.Instance.GetBool(LoggerEnabled, LoggerEnabledValue))
        _worker = new LoggerWorker();
    }

    private static Logger Instance
    {
      // The first access also triggers Settings.Instance, which loads Logger.cfg unless
      // LoadSettings has already registered a settings object.
      get { return _instance ?? (_instance = new Logger()); }
    }

    private StringBuilder GetCache
    {
      get { return _cache ?? (_cache = new StringBuilder());}
    }

    private void WriteLog(string message, params object[] args)
    {
      _worker.WriteLog(message, args);
    }

    public static void LoadSettings(string filename)
    {
      // This object is singletone, it's carefully initialized
      // need to say Settings to logger code that init had passed, and it's safe to log
      new Settings(filename);
    }

    private interface ILoggerWorker
    {
      void WriteLog(string message, params object[] args);
    }

    private sealed class EmptyLoggerWorker : ILoggerWorker
    {
      public void WriteLog(string message, params object[] args) { }
    }

    private class LoggerWorker: ILoggerWorker
    {
      public LoggerWorker()
      {
        _writers = new List<ILogWriter>();
        _decorators = new List<IMessageDecorator>();

        SetupWriters();
        SetupDecorators();
      }

      private void SetupWriters()
      {
        var s = Settings.Instance;

        // Outputs are independent, so a message goes to every enabled writer; with none enabled,
        // messages are built and then dropped.
        if (s.GetBool(LoggerConsoleEnabled, LoggerConsoleEnabledValue))
          _writers.Add(new ConsoleWriter());

        if (s.GetBool(LoggerDebugOutputEnabled, LoggerDebugOutputEnabledValue))
          _writers.Add(new DebugOutputWriter());

        if (s.GetBool(LoggerFileWriterEnabled, LoggerFileWriterEnabledValue))
          _writers.Add(new FileWriter());

        if (s.GetBool(LoggerFileRotatorEnabled, LoggerFileRotatorEnabledValue))
          _writers.Add(new FileRotatorWriter());
      }

      private void SetupDecorators()
      {
        var s = Settings.Instance;

        var dec = s.GetString(LoggerDecoratorsList, LoggerDecoratorsListValue);
        // "DateTime" is tested first because its text also contains "Date" and "Time"; a list such
        // as "Date,Time" yields a date-only stamp, since the Date test matches next.
        if (dec.Contains("DateTime"))
          _decorators.Add(new DateTimeStamp(true, true));
        else if (dec.Contains("Date"))
          _decorators.Add(new DateTimeStamp(true, false));
        else if (dec.Contains("Time"))
          _decorators.Add(new DateTimeStamp(false, true));

        // Matching is by substring, so any separator works; the prefix order is always timestamp,
        // thread id, then counter, however the list is written.
        if (dec.Contains("ThreadId"))
          _decorators.Add(new ThreadIdDecorator());

        if (dec.Contains("Counter"))
          _decorators.Add(new MessageCounter());
      }

      public void WriteLog(string format, params object[] args)
      {
        var s = new StringBuilder();
        // Each Prepend result is formatted in list order, then the message, then each Append
        // result; the decorators here override only Prepend, so the appended parts are empty.
        foreach (var decorator in _decorators)
        {
          var decoration = decorator.Prepend();
          s.AppendFormat(decoration.Format, decoration.Args);
        }

        // The caller's text is used as a format string only through the overloads that take
        // arguments; Log(message) and Flush pass their text as an argument, so braces stay literal.
        s.AppendFormat(format, args);
        foreach (var decorator in _decorators)
        {
          var decoration = decorator.Append();
          s.AppendFormat(decoration.Format, decoration.Args);
        }

        // The same string goes to each writer in turn; an exception from one writer means the
        // writers after it get nothing.
        string message = s.ToString();
        foreach (var writer in _writers)
          writer.Write(message);
      }

      private readonly List<ILogWriter> _writers;
      private readonly List<IMessageDecorator> _decorators;
    }

    private interface IMessageDecorator
    {
      Decoration Prepend();
      Decoration Append();
    }

    /// <summary>
    /// The single-string constructor passes no arguments, yet WriteLog still calls AppendFormat, so
    /// that string is treated as a format.
    /// </summary>
    private class Decoration
    {
      private static readonly object[] EmptyArray = new object[] {};

      public static readonly Decoration Empty = new EmptyDecoration();

      public Decoration(string message)
      {
        format = message;
        args = EmptyArray;
      }

      public Decoration(string format, Object[] args)
      {
        this.format = format;
        this.args = args;
      }

      private sealed class EmptyDecoration : Decoration
      {
        public EmptyDecoration() : base(string.Empty, EmptyArray) {}
      }

      public string Format
      {
        get { return format; }
      }

      public object[] Args
      {
        get { return args; }
      }

      private readonly string format;
      private readonly object[] args;
    }

    private abstract class MessageDecorator: IMessageDecorator
    {
      protected MessageDecorator() {}

      public virtual Decoration Prepend()
      {
        return Decoration.Empty;
      }

      public virtual Decoration Append()
      {
        return Decoration.Empty;
      }
    }

    private class MessageCounter : MessageDecorator
    {
      public const string Name = "Counter";

      public override Decoration Prepend()
      {
        // The count is incremented before use, so the first message gets 1; the doubled braces are
        // literal, and "00.##" pads to two digits, so the seventh message starts with "{07} ".
        return new Decoration("{{{0}}} ", new object[] {(++_idx).ToString("00.##")});
      }

      private int _idx;
    }

    private class DateTimeStamp : MessageDecorator
    {
      public const string NameDateTime = "DateTime";
      public const string NameDate = "Date";
      public const string NameTime = "Time";

      public DateTimeStamp(bool date , bool time)
      {
        // The chosen patterns are concatenated, and a trailing space is added only if some pattern
        // was chosen; with neither flag the stamp is empty.
        fmt = string.Empty;
        if (date)
          fmt += DateFmt;
        if (time)
          fmt += TimeFmt;

        if (fmt.Length > 0)
          fmt += " ";
      }

      public override Decoration Prepend()
      {
        return new Decoration(DateTime.Now.ToString(fmt));
      }

      private readonly string fmt;

      private const string DateFmt = "yyyy-MM-dd";
      private const string TimeFmt = "HH:mm:ss,ff";
    }

    private class ThreadIdDecorator : MessageDecorator
    {
      public const string Name = "ThreadId";

      public override Decoration Prepend()
      {
        // The id is left-padded to two characters: thread 5 appears as "[ 5] " and thread 12 as
        // "[12] ".
        return new Decoration("[{0}] ", new Object[]
                                    {
                                      Thread.CurrentThread.ManagedThreadId.ToString().PadLeft(2)
                                    });
      }
    }

    private abstract class ILogWriter
    {
      public abstract void Write(string text);
    }

    private class ConsoleWriter : ILogWriter
    {
      public override void Write(string text)
      {
        Console.WriteLine(text);
      }
    }

    private class DebugOutputWriter : ILogWriter
    {
      public override void Write(string text)
      {
        Debug.WriteLine(text);
      }
    }

    private class FileWriter : ILogWriter
    {
      public FileWriter()
      {
        // Filename has not been assigned at this point, so the base name comes from the running
        // module with the text after its last dot removed: "App.exe" becomes "App".
        if (string.IsNullOrEmpty(Filename))
        {
          var name = Process.GetCurrentProcess().MainModule.ModuleName;
          Filename = name.Substring(0, name.LastIndexOf('.'));
        }
        // BaseDir is virtual, so for a FileRotatorWriter the overriding getter runs here and
        // creates the directory; by default the result is c:\App.log.
        Fullname = string.Format("{0}{1}.{2}", BaseDir, Filename, LoggerFileWriterFileSuffix);
      }

      protected virtual string BaseDir
      {
        get
        {
          var dir = Settings.Instance.GetString(LoggerFileBaseDirName,
                                                LoggerFileWriterBaseDir);
          if (!dir.EndsWith("\\"))
            dir = string.Format("{0}\\", dir);
          return dir;
        }
      }

      public override void Write(string text)
      {
        // The file is opened in append mode, created if missing, and closed after every message.
        using (TextWriter writer = new StreamWriter(Fullname, true))
          writer.WriteLine(text);
      }

      protected readonly string Filename;
      protected readonly string Fullname;
    }

    private class FileRotatorWriter : FileWriter
    {
      public FileRotatorWriter()
      {
        // This runs after the base constructor has set Filename and Fullname, so rotation happens
        // before the writer logs anything.
        Rotate();
      }

      protected override string BaseDir
      {
        get
        {
          var dir = Settings.Instance.GetString(LoggerFileBaseDirName,
                                                LoggerFileWriterBaseDir);
          if (!dir.EndsWith("\\"))
            dir = string.Format("{0}\\", dir);
          Directory.CreateDirectory(dir);
          return dir;
        }
      }

      private void Rotate()
      {
        // The doubled braces survive this first Format as a placeholder, leaving a template such
        // as c:\App_{0:D2}.log.
        string template = string.Format("{0}{1}_{{0:D2}}.{2}",
                                        BaseDir,
                                        Filename,
                                        LoggerFileWriterFileSuffix);
        // With the limit of 5, App_05.log is removed first so the next move into that name does
        // not fail.
        string prevFullname = string.Format(template, LoggerFileRotatorMaxLogFilesCount);
        if (File.Exists(prevFullname))
          File.Delete(prevFullname);

        // Copies shift up from the top down (04 to 05, 03 to 04, 02 to 03, 01 to 02); afterwards
        // prevFullname names App_01.log, which is now free.
        for (int i = LoggerFileRotatorMaxLogFilesCount - 1; i > 0; --i)
        {
          string currFullname = prevFullname;
          prevFullname = string.Format(template, i);
          if (File.Exists(prevFullname))
            File.Move(prevFullname, currFullname);
        }

        if (File.Exists(Fullname))
          try
          {
            File.Move(Fullname, prevFullname);
          }
          catch (IOException) // if can't move due to opening by another app (error code 32)
          {
            // If the move throws an IOException, the content is copied to App_01.log and the live
            // file is truncated, so the new session still starts with an empty log.
            File.Copy(Fullname, prevFullname); // replacy by copy a clear file
            using (var fileStream = new FileStream(Fullname, FileMode.Truncate))
            {
              fileStream.SetLength(0);
            }
          }
      }
    }

    private sealed class Settings
    {
      private static class FileLocator
      {
        public static bool TryFind(string filename, out string fullName)
        {
          fullName = string.Empty;
          // Locations are tried in order, current directory first, and the first existing file
          // wins.
          foreach (var loc in SettingsFilenameLocations)
          {
            var name = string.Format("{0}\\{1}", loc, filename);
            if (File.Exists(name))
            {
              fullName = name;
              break;
            }
          }

          return !string.IsNullOrEmpty(fullName);
        }
      }

      private Settings() : this(SettingsFilename) {}

      public Settings(string filename)
      {
        settings = new List<Setting>();
        Load(filename);

        // Registering in the constructor lets LoadSettings replace the shared instance just by
        // constructing one; Instance then returns the most recently constructed object.
        _settingsInstance = this;
      }

      public static Settings Instance
      {
        get { return _settingsInstance ?? (_settingsInstance = new Settings()); }
      }

      private void Load(string filename)
      {
        // A path that exists as given is read directly; otherwise its last part is searched for,
        // and if that fails too, every getter returns its default.
        if (File.Exists(filename))
        {
          ReadFile(filename);
          return;
        }

        int cut = filename.LastIndexOf('\\');
        if (cut > 0)
          filename = filename.Substring(cut);

        string fullname;
        if (FileLocator.TryFind(filename, out fullname))
          ReadFile(fullname);
      }

      private void ReadFile(string fullName)
      {
        using (TextReader reader = new StreamReader(fullName))
        {
          string line;
          while ((line = reader.ReadLine()) != null)
            ParseLine(line);
        }
      }

      private void ParseLine(string line)
      {
        line = line.Trim();
        // Blank lines and lines starting with ';' or '#' after trimming are skipped.
        if (line.Length == 0 || IsCommentChar(line[0]))
          return;

        var setting = Setting.FromLine(line);
        if (setting != Setting.Empty)
          settings.Add(setting);
      }

      private static bool IsCommentChar(char c)
      {
        return LineCommentTokens.Any(token => token == c);
      }

      public bool GetBool(string name, bool defaultValue)
      {
        bool rc = defaultValue;

        // Find returns the first match, so when a name appears twice the earlier line wins; the
        // comparison is exact and case-sensitive.
        var setting = settings.Find(seting => seting.Name == name);
        if (setting != null)
          bool.TryParse(setting.Value, out rc);

        return rc;
      }

      public string GetString(string name, string defaultValue)
      {
        string rc = defaultValue;

        var setting = settings.Find(seting => seting.Name == name);
        if (setting != null)
          rc = setting.Value;

        return rc;
      }

      private readonly List<Setting> settings;

      private const String LineCommentTokens = ";#";

      private static Settings _settingsInstance;
    }

    private class Setting
    {
      private Setting(string name, string value)
      {
        this.name = name;
        this.value = value;
      }

      private sealed class EmptySetting : Setting
      {
        public EmptySetting() : base(string.Empty, string.Empty) {}
      }

      public static Setting FromLine(string line)
      {
        Setting rc = Empty;
        // Exactly two parts are required: "Logger.Enable=true" gives name "Logger.Enable" and
        // value "true", while "a=b=c" or a line without '=' gives Empty; spaces around '=' stay in
        // the name and the value.
        var elems = line.Split('=');
        if (elems.Length == 2)
          rc = new Setting(elems[0], elems[1]);

        return rc;
      }

      public string Name
      {
        get { return name; }
      }

      public string Value
      {
        get { return value; }
      }

      private readonly string name;
      private readonly string value;

      public static readonly Setting Empty = new EmptySetting();
    }

    private readonly ILoggerWorker _worker;

    private static readonly string[] SettingsFilenameLocations = new string[] {@".\", @"c:\"};

    private static readonly ILoggerWorker EmptyWorker = new EmptyLoggerWorker();

    private StringBuilder _cache;

    private static Logger _instance;

    private const string SettingsFilename = "Logger.cfg";

    private const string LoggerEnabled = "Logger.Enable";
    private const string LoggerConsoleEnabled = "Logger.Console.Enable";
    private const string LoggerDebugOutputEnabled = "Logger.DebugOutput.Enable";
    private const string LoggerFileWriterEnabled = "Logger.FileWriter.Enable";
    private const string LoggerFileRotatorEnabled = "Logger.FileRotator.Enable";
    private const string LoggerDecoratorsList = "Logger.Decorators";
    private const string LoggerFileBaseDirName = "Logger.File.BaseDir";

    /// <summary>
    /// Every output defaults to off and the decorator list to empty, so a missing file or key
    /// leaves logging disabled or undecorated.
    /// </summary>
    private const bool LoggerEnabledValue = false;
    private const bool LoggerConsoleEnabledValue = false;
    private const bool LoggerDebugOutputEnabledValue = false;
    private const bool LoggerFileWriterEnabledValue = false;
    private const bool LoggerFileRotatorEnabledValue = false;
    private const string LoggerDecoratorsListValue = "";

    private const string LoggerFileWriterBaseDir = @"c:\";
    private const string LoggerFileWriterFileSuffix = "log";

    /// <summary>
    /// Rotation keeps at most this many numbered copies, App_01 through App_05.
    /// </summary>
    private const int LoggerFileRotatorMaxLogFilesCount = 5;

    #endregion
  }

}

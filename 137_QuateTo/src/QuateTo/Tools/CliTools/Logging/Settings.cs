/*
 * Holds logging configuration that argument Setup methods fill in: level, file path, append flag,
 * rotation count, and the writers and decorators keyed by their Id. A new instance starts from
 * default values, with a console writer already registered. Adding a writer or decorator whose Id
 * is already present keeps the existing one and ignores the new one.
 */
using System.Collections.Generic;
using System.Reflection;
using QuateTo.Tools.CliTools.Logging.Decorators;
using QuateTo.Tools.CliTools.Logging.Writers;

namespace QuateTo.Tools.CliTools.Logging
{
  class Settings
  {
    // --- Default configuration ---
    public const int DefaultRotateCount = 0;
    public const Level DefaultLevel = Level.Info;
    public const bool DefaultFileAppend = false;
    public static readonly string[] DefaultWriters = new[] { "Console" };
    public static readonly string[] DefaultDecorators = new string[0];
    /// <summary>
    /// Evaluated once when the type initializes, from the entry assembly name, so an entry assembly
    /// named X gives "X.log".
    /// </summary>
    public static readonly string DefaultFilename = Assembly.GetEntryAssembly().GetName().Name + ".log";

    private readonly Dictionary<string, ILogWriter> _writers;
    private readonly Dictionary<string, IMessageDecorator> _decorators;
    private Level _level;
    private string _file;
    private bool _appendFile;
    private int _rotateCount;

    public Settings()
    {
      _level = Level.Info;
      _file = DefaultFilename;
      _appendFile = false;
      _rotateCount = DefaultRotateCount;

      _writers = new Dictionary<string, ILogWriter>()
      {
        {"Console", new ConsoleWriter() }
      };

      _decorators = new Dictionary<string, IMessageDecorator>();
    }

    public Level Level
    {
      set { _level = value; }
      get { return _level; }
    }

    public string File
    {
      set { _file = value; }
      get { return _file; }
    }

    public bool AppendFile
    {
      set { _appendFile = value; }
      get { return _appendFile; }
    }

    public int Rotate
    {
      set
      {
        // Negative values are ignored and the previous count is kept; 0 is accepted.
        if (value > -1)
        {
          _rotateCount = value;
        }
      }
      get
      {
        return _rotateCount;
      }
    }

    public IEnumerable<ILogWriter> Writers
    {
      get { return _writers.Values; }
    }

    public IEnumerable<IMessageDecorator> Decorators
    {
      get { return _decorators.Values; }
    }

    public void AddWriter(ILogWriter writer)
    {
      // The constructor registers the console writer under the key "Console", so an added writer
      // whose Id is "Console" is ignored.
      if (!_writers.ContainsKey(writer.Id))
      {
        _writers.Add(writer.Id, writer);
      }
    }

    public void AddDecorator(IMessageDecorator decorator)
    {
      if (!_decorators.ContainsKey(decorator.Id))
      {
        _decorators.Add(decorator.Id, decorator);
      }
    }
  }
}

#region usings

using System.Collections.Generic;

#endregion

namespace ZalneZa.Common.Console.ConsoleTools
{
  /// <summary>
  /// Argument container that listsup the arguments at the constructor, when requested.
  /// For empty container <see cref="Empty"/> should be used instead.
  /// </summary>
  /// <example>
  /// // With a responsibility delegation
  /// private void Execute(IArgumentProvider args)
  /// {
  ///     // ...
  /// }
  /// 
  /// private void Execute(string[] args)
  /// {
  ///     Execute(new ArgumentProvider(new RawArgParser(args));
  /// }
  /// </example>
  public class ArgumentProvider : IArgumentProvider
  {
    #region Public globals

    /// <summary>
    /// Empty argument container that always returns the default value.
    /// </summary>
    public static readonly IArgumentProvider Empty = new EmptyArgumentProvider();

    #endregion

    #region Private members

    /// <summary>
    /// Actual lister.
    /// </summary>
    private readonly IArgumentLister _lister;

    #endregion

    #region Ctor

    /// <summary>
    /// Default ctor.
    /// </summary>
    /// <param name="lister"> Lister that provides the container content. </param>
    public ArgumentProvider(IArgumentLister lister)
    {
      // The lister is kept as given; a null lister is only workable when a descendant overrides
      // TryGetArgument and GetEnumerator, since both base versions call through it.
      _lister = lister;
    }

    /// <summary>
    /// Parameterless ctor. Descendants must override the lister members.
    /// </summary>
    public ArgumentProvider()
    {
    }

    #endregion

    #region Public properties

    /// <summary>
    /// See <see cref="IArgumentProvider"/>.
    /// </summary>
    public Argument GetArgument(ArgId id)
    {
      // Lookup failure is not an error here: the out value from TryGetArgument is returned as is,
      // so a missing argument comes back as whatever the lister leaves in it.
      Argument argument;
      TryGetArgument(id, out argument);

      return argument;
    }

    /// <summary>
    /// See <see cref="IArgumentProvider"/>.
    /// </summary>
    public T GetArgument<T>()
      where T : Argument
    {
      var id = ArgId.FromArgument(typeof(T));
      Argument argument;

      TryGetArgument(id, out argument);

      return argument as T;
    }

    /// <summary>
    /// See <see cref="IArgumentProvider"/>.
    /// </summary>
    public string GetValue(ArgId id)
    {
      // GetArgument(id) is dereferenced directly, so an absent argument is not turned into a
      // default; use the overload with a default value when the argument is optional.
      string result = GetArgument(id).Value;

      return result;
    }

    /// <summary>
    /// See <see cref="IArgumentProvider"/>.
    /// </summary>
    public string GetValue(ArgId id, string defaultValue)
    {
      // Presence is checked first so that a missing argument yields defaultValue instead of
      // reaching the unguarded GetValue(id).
      string result = IsPresent(id) ? GetValue(id) : defaultValue;

      return result;
    }

    /// <summary>
    /// See <see cref="IArgumentProvider"/>.
    /// </summary>
    public T GetValue<T>(ArgId id, T defaultValue)
    {
      T result = defaultValue;

      Argument argument;
      if (TryGetArgument(id, out argument))
      {
        object value = argument.GetValue();
        // A value of another type is ignored rather than converted, so a present argument whose
        // value is not a T still yields defaultValue.
        if (value is T)
        {
          result = (T) value;
        }
      }

      return result;
    }

    /// <summary>
    /// See <see cref="IArgumentProvider"/>.
    /// </summary>
    public virtual bool IsPresent(ArgId id)
    {
      Argument argument;
      bool result = TryGetArgument(id, out argument);
      return result;
    }

    /// <summary>
    /// See <see cref="IArgumentProvider"/>.
    /// </summary>
    public bool TryGetArgument<T>(out T arg)
      where T : Argument
    {
      var id = ArgId.FromArgument(typeof(T));

      arg = null;

      Argument argument;
      if (TryGetArgument(id, out argument))
      {
        // The as-cast means an argument registered under the same id but of another class counts
        // as not found.
        arg = argument as T;
      }

      return arg != null;
    }

    /// <summary>
    /// See <see cref="IArgumentProvider"/>.
    /// </summary>
    public virtual bool TryGetArgument(ArgId id, out Argument argument)
    {
      // Every typed and untyped lookup in this class funnels through here, so overriding this
      // method changes all of them at once.
      bool result = _lister.TryGetArgument(id, out argument);

      return result;
    }

    #endregion

    #region Public method

    /// <summary>
    /// See <see cref="IArgumentLister"/>.
    /// </summary>
    public virtual IEnumerator<Argument> GetEnumerator()
    {
      return _lister.GetEnumerator();
    }

    #endregion

    #region IEnumerable Implementation

    /// <summary>
    /// See <see cref="IArgumentLister"/>.
    /// </summary>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    #endregion

    #region Nested class: EmptyArgumentProvider

    /// <summary>
    /// See <see cref="ArgumentProvider.Empty"/>.
    /// </summary>
    private class EmptyArgumentProvider : IArgumentProvider
    {
      #region Private members

      /// <summary>
      /// One shared empty array serves every enumeration, so the empty provider allocates nothing
      /// per call.
      /// </summary>
      private static readonly IEnumerable<Argument> EmptyArgs = new Argument[] {};

      #endregion

      #region Public methods

      /// <summary>
      /// See <see cref="IArgumentProvider"/>.
      /// </summary>
      Argument IArgumentProvider.GetArgument(ArgId id)
      {
        // Unlike GetValue with a default, these members return null or false without consulting
        // anything, so callers must handle null results.
        return null;
      }

      /// <summary>
      /// See <see cref="IArgumentProvider"/>.
      /// </summary>
      T IArgumentProvider.GetArgument<T>() 
      {
        return default(T);
      }

      /// <summary>
      /// See <see cref="IArgumentProvider"/>.
      /// </summary>
      string IArgumentProvider.GetValue(ArgId id)
      {
        return null;
      }

      /// <summary>
      /// See <see cref="IArgumentProvider"/>.
      /// </summary>
      string IArgumentProvider.GetValue(ArgId id, string defaultValue)
      {
        return defaultValue;
      }

      /// <summary>
      /// See <see cref="IArgumentProvider"/>.
      /// </summary>
      T IArgumentProvider.GetValue<T>(ArgId id, T defaultValue)
      {
        return defaultValue;
      }

      /// <summary>
      /// See <see cref="IArgumentProvider"/>.
      /// </summary>
      bool IArgumentLister.IsPresent(ArgId id)
      {
        return false;
      }

      /// <summary>
      /// See <see cref="IArgumentProvider"/>.
      /// </summary>
      bool IArgumentProvider.TryGetArgument<T>(out T arg)
      {
        arg = default(T);

        return false;
      }

      /// <summary>
      /// See <see cref="IArgumentProvider"/>.
      /// </summary>
      bool IArgumentLister.TryGetArgument(ArgId id, out Argument argument)
      {
        argument = null;
        return false;
      }

      /// <summary>
      /// See <see cref="IArgumentLister"/>.
      /// </summary>
      public IEnumerator<Argument> GetEnumerator()
      {
        return EmptyArgs.GetEnumerator();
      }

      #endregion

      #region IEnumerable Implementation

      /// <summary>
      /// See <see cref="IArgumentLister"/>.
      /// </summary>
      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
        return GetEnumerator();
      }

      #endregion
    }

    #endregion
  }
}

using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Linq;
using QuateTo.Tools.CliTools.Common;
using QuateTo.Tools.CliTools.Help;
using QuateTo.Tools.CliTools.Jobs;
using QuateTo.Tools.CliTools.Registry;

namespace QuateTo.Tools.CliTools.Arguments
{
  /// <summary>
  /// Abstract base class for all Arguments.
  /// (All concrete Arguments derive from this class.)
  /// </summary>
  [DebuggerDisplay(@"{GetType() != null ? GetType().Name : ""null""}: Value={RawArg != null && IsValueValid(RawArg.Value) ? RawArg.Value : """"}")]
  public abstract class Argument : IRegistryValue, IHelpProvider
  {
    public delegate bool ValueValidatorPredicate(string value);

    private static readonly string[] EmptyArray = new string[0];
    private RawArgument _rawArg;
    private Job _job;
    private string _value;
    private ValueValidatorPredicate _validate;

    /// <summary>
    /// Gets the id of special Argument.
    /// </summary>
    public abstract ArgId Id { get; }

    IRegistryKey IRegistryValue.Id
    {
      [Pure]
      get
      {
        return this.Id;
      }
    }

    /// <summary>
    /// Gets a list of names
    /// </summary>
    /// <returns>Returns the list of names.</returns>
    protected abstract IEnumerable<string> LongNames { get; }

    protected Argument()
    {
      // The delegate binds to the most-derived IsValueValid override, even though the derived
      // constructor has not run yet.
      _validate = new ValueValidatorPredicate(IsValueValid);
    }

    protected Argument(RawArgument rawArg)
      : this()
    {
      RawArg = rawArg;
    }

    [ContractInvariantMethod]
    // ReSharper disable once UnusedMember.Local
    private void ContractInvariant()
    {
      Contract.Invariant(_validate != null);
      Contract.Invariant(ShortNames != null);
      Contract.Invariant(LongNames != null);
      // An argument that reports valid must already have a Job.
      Contract.Invariant(IsValid == true ? Job != null : true);
    }

    /// <summary>
    /// Gets or sets list of alternate short names
    /// (also known as flags). See class Description for
    /// defaults.
    /// </summary>
    /// <value>The alternate short names of the Argument. If empty no short names are used.</value>
    protected virtual IEnumerable<string> ShortNames
    {
      get { return EmptyArray; }
    }

    /// <summary>
    /// Gets the value of the Argument.
    /// </summary>
    /// <value>If the Argument has not been parsed, or if this
    /// parameter was not specified on the command line, the
    /// default value is returned.</value>
    public virtual string Value
    {
      get
      {
        // The default is only substituted while no raw argument is set. After a raw argument is
        // assigned, _value comes from the RawArg setter.
        if (_rawArg == null && _value == null)
        {
          _value = DefaultValue;
        }
        return _value;
      }
    }

    /// <summary>
    /// Gets the default value of the Argument.
    /// </summary>
    // ReSharper disable once VirtualMemberNeverOverriden.Global
    protected virtual string DefaultValue
    {
      [Pure]
      get
      {
        return null;
      }
    }

    internal ValueValidatorPredicate Validator
    {
      get
      {
        return Validate;
      }
      set
      {
        _validate = value;
      }
    }

    /// <summary>
    /// Gets or sets the corresponding RawArgument of this Argument.
    /// </summary>
    public RawArgument RawArg
    {
      get
      {
        return _rawArg;
      }

      internal set
      {
        // _rawArg is assigned before DefaultValue is read, so an override that depends on RawArg
        // sees the new argument. For example, a BooleanArgument given "maybe" gets "true". The
        // value must not be null.
        _rawArg = value;
        _value = _rawArg.Value;
        if (!Validate(_value))
        {
          _value = DefaultValue;
        }
      }
    }

    /// <summary>
    /// Gets or sets the corresponding Job of this Argument.
    /// </summary>
    protected internal Job Job
    {
      get
      {
        return _job;
      }
      set
      {
        _job = value;
      }
    }

    /// <summary>
    /// Returns true if the Value is valid; false if not.
    /// </summary>
    public virtual bool IsValid
    {
      [Pure]
      get
      {
        // This checks Value after any fallback, so a rejected input reports valid when the default
        // passes.
        return Validate(Value);
      }
    }

    /// <summary>
    /// Short description of the argument
    /// </summary>
    public virtual string HelpDescription
    {
      [Pure]
      get
      {
        return string.Empty;
      }
    }

    /// <summary>
    /// Gets Validate.
    /// </summary>
    protected ValueValidatorPredicate Validate
    {
      get { return _validate; }
    }
    
    public string HelpName
    {
      [Pure]
      get
      {
        // The first long name is the main name. LongNames must not be empty, or First throws.
        return LongNames.First();
      }
    }

    /// <summary>
    /// This method verifies if the raw argument has valid values.
    /// </summary>
    /// <returns>Returns false if <c>ra</c> is not valid</returns>
    // ReSharper disable once ParameterHidesMember
    internal virtual bool ValidateValue(RawArgument ra)
    {
      // This checks the raw text itself, before any fallback to the default.
      bool isValid = Validate(ra.Value);
      return isValid;
    }

    internal void Reset()
    {
      _rawArg = null;
      _value = null;
      _job = null;
    }

    [Pure]
    protected virtual bool IsValueValid(string v)
    {
      return v != null;
    }

    // ReSharper disable once ParameterHidesMember
    [Pure]
    internal bool IsMatch(RawArgument ra)
    {
      string name = ra.Name;
      // Long names match case-insensitively and short names case-sensitively. "LOG-FILE" matches
      // "log-file", but "LA" does not match "la".
      bool match = ra.IsLongName && IsLongNameMatch(name) || ra.IsShortName && IsShortNameMatch(name);
      return match;
    }

    [Pure]
    // ReSharper disable once ParameterHidesMember
    private bool IsLongNameMatch(string name)
    {
      return LongNames.Any(n => string.Compare(name, n, true) == 0);
    }

    [Pure]
    // ReSharper disable once ParameterHidesMember
    private bool IsShortNameMatch(string name)
    {
      return ShortNames.Any(n => string.Compare(name, n, false) == 0);
    }

    internal bool IsNameConflict(Argument other)
    {
      // Conflicts are found by exact, case-sensitive name equality.
      return LongNames.Intersect(other.LongNames).Count() > 0 || ShortNames.Intersect(other.ShortNames).Count() > 0;
    }

    // ReSharper disable once VirtualMemberNeverOverriden.Global
    public virtual void WriteHelp(HelpBuilder hb)
    {
      var names = LongNames;
      // The raw argument is built only to format the main name as a long option.
      var arg = RawArgument.Create(names.First(), true, null);
      using (var para = hb.AppendPara("{0}: {1}", arg.ToLongNameString(), HelpDescription))
      {
        if (names.Count() > 1)
        {
          // More than the main name available.
          hb.AppendLine("alternate names: {0}", HelpBuilder.GetStringList(names, true));
        }
      }
    }

    /// <summary>
    /// Gets the raw value of the argument. No validation is done!
    /// </summary>
    /// <returns>
    /// Returns the raw value.
    /// </returns>
    // ReSharper disable once VirtualMemberNeverOverriden.Global
    public virtual object GetValue()
    {
      // The base has no typed value. Derived types return one, such as a boxed bool.
      return null;
    }
  }
}

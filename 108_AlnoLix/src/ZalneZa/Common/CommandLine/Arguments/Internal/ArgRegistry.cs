#region usings

using System.Linq;
using System.Reflection;
using ZalneZa.Common.Console.Log;
using ZalneZa.Common.Console.Registry;

#endregion

namespace ZalneZa.Common.Console.Arguments.Internal
{
  /// <summary>
  /// This class is in charge of collecting the supported arguments
  /// at the arguments assembly. See <see cref="ArgumentsAssembly"/>.
  /// </summary>
  internal class ArgRegistry : Registry<ArgId, Argument>, IRegistry
  {
    #region Private members

    /// <summary>
    /// The logger is keyed by the declaring type and shared by every registry instance.
    /// </summary>
    private static readonly ILogger _logger = ZalneZa.Common.Console.Log.Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    #endregion
    #region Ctor

    /// <summary>
    /// Default ctor.
    /// </summary>
    internal ArgRegistry(Assembly argumentsAssembly)
      : base(argumentsAssembly)
    {
    }

    #endregion

    #region Base class overrides

    /// <summary>
    /// See <see cref="Registry{TKey,TValue}"/>.
    /// </summary>
    protected override ILogger Logger
    {
      get { return _logger; }
    }

    /// <summary>
    /// See <see cref="Registry{TKey,TValue}"/>.
    /// </summary>
    protected override bool OnAdding(Argument value)
    {
      bool result = true;

      // At this stage, other arguments are valid (not conflicting).
      // So we'd only need to check against [other].Equals([incoming]) or even [other].Key == Key
      // which would be faster but less connected to the business level.
      Argument incoming = value;
      // Each incoming argument is compared with all already registered ones, so adding n arguments
      // costs about n*n/2 name checks.
      foreach (var other in this)
      {
        if (other.IsNameConflict(incoming))
        {
          result = false;

          _logger.Error(
            "Argument name conflict. {0} vs {1}.\n\tCheck LongNames and ShortNames."
            + "\n\t{1} will not be registered.", 
            other.Id.AsString, 
            incoming.Id.AsString);

          // The first conflict is enough to reject the incoming argument; later conflicts are not
          // reported.
          break;
        }
      }

      return result;
    }

    /// <summary>
    /// Called only after OnAdding accepted the value, so the id for the argument type is built from
    /// a non-conflicting argument.
    /// </summary>
    protected override void OnAdded(Argument value)
    {
      // At this stage everything is verified (see OnAdding)
      ArgId.FromArgument(value.GetType());
    }

    #endregion

    #region IRegistry contract

    /// <summary>
    /// See <see cref="IRegistry"/>.
    /// </summary>
    Argument IRegistry.GetArgument(RawArgument rawArg)
    {
      // When several arguments match the raw argument, the first one in registry order wins; no
      // match yields null.
      Argument result = this.FirstOrDefault(arg => arg.IsMatch(rawArg));

      return result;
    }

    #endregion
  }
}

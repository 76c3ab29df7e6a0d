/*
 * Keeps process-wide lists of message extenders and operation aspects that other code registers,
 * unregisters and enumerates. Registration and removal run under one shared lock. Registering the
 * same object instance a second time throws.
 */
using System.Collections.Generic;
using System.Linq;

using ZalneZa.Common.Exceptions;

namespace ZalneZa.Service.Common.Behaviors
{
  public static class FrameworkBehaviorRegistry
  {
    /// <summary>
    /// This one lock guards both lists in all four register and unregister methods.
    /// </summary>
    private static object _sync;

    private static List<IFrameworkMessageExtender>   _extenders;
    private static List<IFrameworkOperationAspects>  _aspects;
    
    static FrameworkBehaviorRegistry()
    {
      _sync = new object();

      _extenders = new List<IFrameworkMessageExtender>();
      _aspects   = new List<IFrameworkOperationAspects>();
    }

    /// <summary>
    /// Returns the live list rather than a copy, so enumeration is not taken under the lock and
    /// sees later registrations.
    /// </summary>
    public static IEnumerable<IFrameworkMessageExtender> MessageExtenders
    {
      get { return _extenders; }
    }

    public static IEnumerable<IFrameworkOperationAspects> OperationAspects
    {
      get { return _aspects; }
    }

    public static void RegisterMessageExtender(IFrameworkMessageExtender extender)
    {
      lock (_sync)
      {
        // Duplicates are found by reference identity, so two distinct objects that compare equal
        // can both be registered.
        if (_extenders.Any(e => object.ReferenceEquals(e, extender)))
        {
          throw new CommonException(typeof(FrameworkBehaviorRegistry), (int) Error.Invariant, "Message extender is already registered.");
        }
        _extenders.Add(extender);
      }
    }

    public static void UnregisterMessageExtender(IFrameworkMessageExtender extender)
    {
      lock (_sync)
      {
        // List.Remove matches by the element's equality and does nothing when the extender isn't
        // in the list.
        _extenders.Remove(extender);
      }
    }

    public static void RegisterOperationAspects(IFrameworkOperationAspects aspect)
    {
      lock (_sync)
      {
        if (_aspects.Any(e => object.ReferenceEquals(e, aspect)))
        {
          throw new CommonException(typeof(FrameworkBehaviorRegistry), (int) Error.Invariant, "Operation aspect is already registered.");
        }
        _aspects.Add(aspect);
      }
    }

    public static void UnregisterOperationAspects(IFrameworkOperationAspects aspect)
    {
      lock (_sync)
      {
        _aspects.Remove(aspect);
      }
    }
  }
}

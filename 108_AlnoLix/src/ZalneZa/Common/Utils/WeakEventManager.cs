/*
 * Lets the base weak-event manager be used with plain EventHandler delegates. Register and
 * Unregister pass handlers straight to the base class. Raise gives the base a callback that
 * invokes a method on its target with the standard sender and EventArgs pair.
 */
namespace ZalneZa.Common.Utils
{
  using System;
  using System.Reflection;
  using ZalneZa.Common.Validation;

  /// <summary>
  /// <see cref="WeakEventManagerBase"/>.
  /// </summary>
  public class WeakEventManager : WeakEventManagerBase
  {
    /// <summary>
    /// <see cref="WeakEventManagerBase"/>.
    /// </summary>
    public void Register(EventHandler handler)
    {
      base.Register(handler);
    }

    /// <summary>
    /// <see cref="WeakEventManagerBase"/>.
    /// </summary>
    public void Unregister(EventHandler handler)
    {
      base.Unregister(handler);
    }

    /// <summary>
    /// <see cref="WeakEventManagerBase"/>.
    /// </summary>
    public void Raise(object sender, EventArgs e = null)
    {
      // A null sender throws here, before any handler is invoked.
      ArgumentValidator.IsNotNull("sender", sender);

      base.Raise(
        (MethodInfo m, object t) =>
        {
          // A null e is replaced with EventArgs.Empty, so handlers called from here never receive
          // null event arguments.
          m.Invoke(t, new object[] { sender, e ?? EventArgs.Empty });
        });
    }
  }
}

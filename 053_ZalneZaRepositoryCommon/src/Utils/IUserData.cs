using System;

namespace ZalneZa.Repository.Common.Utils
{
  /// <summary>
  /// Helper interface used for the thread specific data storage and disposable objects management.
  /// </summary>
  public interface IUserData : IDisposable
  {
    /// <summary>
    /// Gets the user specific data or set it from the factory method if not exist.
    /// </summary>
    /// <param name="factory">The factory method.</param>
    /// <returns>The specific user data.</returns>
    object GetOrCreate(Func<object> factory);
    /// <summary>
    /// Gets or sets the user specific data.
    /// </summary>
    /// <value>The user specific data.</value>
    object Data { get; set; }
  }
}

using System;

namespace QuaneRaControls.Styles.SafeResources
{
  #region SafeResource Class
  /// <summary>
  /// Provide safe usage of any Disposable resource.
  /// </summary>
  /// <typeparam name="T">
  /// Type of the Disposable resource.
  /// </typeparam>
  internal abstract class SafeResource<T> : IDisposable     
    where T : class, IDisposable
  {
    #region Init
    /// <summary>
    /// Initialize the encapsulated resource to the given <paramref name="obj"/>.
    /// </summary>
    /// <param name="obj">
    /// The Disposable object to be initially encapsulated.
    /// </param>
    /// <param name="mutable">
    /// Whether the given resource should be disposed when <see cref="SafeResource"/> is disposed.
    /// </param>
    protected SafeResource(T obj, bool mutable)
    {
      // Nothing is disposed here; only the reference and the ownership choice are stored.
      Object  = obj;
      Mutable = mutable;
    }
    #endregion Init
    #region IDisposable Members
    /// <summary>
    /// If the encapsulated resource is <see cref="Mutable"/>, it is disposed of
    /// and the encapsulated resource is set to null.
    /// </summary>
    public virtual void Dispose()
    {
      DisposeImpl();
    }
    #endregion IDisposable Members
    #region Properties
    /// <summary>
    /// The encapsulated resource; may be null if no resource provided is mutable.
    /// </summary>
    public T Object
    {
      get
      { 
        return _obj;
      }
      protected set
      { 
        _obj = value;
      }
    }
    /// <summary>
    /// Whether the encapsulated resource should be disposed when this <see cref="SafeResource"/> is disposed.
    /// </summary>
    protected bool Mutable
    {
      get
      { 
        return _mutable;
      }
      set
      { 
        _mutable = value;
      }
    }
    #endregion Properties
    #region Utils Methods
    /// <summary>
    /// Dispose of the old resource if necessary and replace it with the given
    /// <paramref name="obj"/>.
    /// </summary>
    /// <param name="obj">
    /// The Disposable object to be encapsulated.
    /// </param>
    /// <param name="mutable">
    /// Whether the given resource should be disposed when <see cref="SafeResource"/> is disposed.
    /// </param>
    public void SetObject(T obj, bool mutable)
    {
      // Replacing with the same object does nothing, so a held resource is never disposed and then
      // stored again.
      if (Object != obj)
      {
        // The old resource is disposed only if it was owned (Mutable); the new one is stored
        // whatever happens.
        DisposeImpl();
        Object  = obj;
        Mutable = mutable;
      }
    }
    /// <summary>
    /// If the encapsulated resource is <see cref="Mutable"/>, it is disposed of
    /// and the encapsulated resource is set to null.
    /// </summary>
    private void DisposeImpl()
    {
      // A resource that is not owned is left alone and its reference kept; an owned one is
      // disposed once and cleared, so a second call does nothing.
      if (Mutable && (Object != null))
      {
        Object.Dispose();
        Object = null;
      }
    }
    #endregion Utils Methods
    #region Fields
    /// <see cref="Object"/>
    private T _obj;
    /// <see cref="Mutable"/>
    private bool _mutable;
    #endregion
  } // class SafeResource
  #endregion
}

namespace ZalneZa.Common.Collections.Storable
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Linq;
  using System.Threading;
  using ZalneZa.Common.Extenders;

  /// <summary>
  /// Handles all <see cref="IStorableProperty"/> instances and their modification/update conditions.
  /// </summary>
  [DebuggerDisplay("{DebuggerDisplay,nq}")]
  public class StorableManager
  {
    #region Private members

    private readonly IStorableWorker _worker;

    private readonly ReaderWriterLockSlim _lock;
    private readonly HashSet<IStorableProperty> _properties;

    #endregion
    #region Ctor

    /// <summary>
    /// Default ctor. See <see cref="IStorableProperty"/> for details.
    /// </summary>
    /// <param name="worker"></param>
    public StorableManager(IStorableWorker worker)
    {
      _worker = worker;
      _lock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
      _properties = new HashSet<IStorableProperty>();
    }

    #endregion

    #region Properties

    private bool IsModified
    {
      get
      {
        // True when at least one property has a pending change; an empty manager is never
        // modified.
        return _properties.Any(obj => obj.IsModified);
      }
    }

    private string DebuggerDisplay
    {
      get
      {
        return string.Format("{0}: Count:{1}", GetType().Name, _properties.Count);
      }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Initializes a new instance of the <see cref="IStorableProperty{T}"/> class. 
    /// Main benefit is the state awareness of the instance, allowing us to indicate
    /// modifications and update modifications properly.
    /// </summary>
    /// <typeparam name="T">Type to the property value.</typeparam>
    /// <param name="value">Default value the property holds.</param>
    /// <param name="valueComparer">Used to compare the respective value</param>
    public IStorableProperty<T> Create<T>(T value = default(T), IEqualityComparer<T> valueComparer = null)
    {
      // Every property shares the manager's lock, so property access and Save or Update are
      // serialized.
      var result = new StorableProperty<T>(_lock, value, valueComparer);
      _properties.Add(result);
      return result;
    }

    /// <summary>
    /// Updates a set of properties (e.g. by data received).
    /// Storable is locked. After the updater function was
    /// executed this switches off updates to local objects again.
    /// Make sure that you will change to lcoal only 
    /// properties in the updater object.
    /// </summary>
    /// <param name="updater">Updater.</param>
    /// <returns>true if any property has an update.</returns>
    public bool Update(IStorableUpdater updater)
    {
      using (_lock.WriteLock())
      {
        // The switch puts every property into update mode for the updater and takes them all out
        // when disposed, even if the updater throws.
        var switcher = new UpdateModeSwitch(_properties);
        using (switcher)
        {
          updater.Update();
        }
        return switcher.IsUpdated;
      }
    }

    /// <summary>
    /// Saves the properties if there any modification. Make sure you call all
    /// modification inside a locked context, otherwise you will run into
    /// locking order, catch 22, rollbacks when not expected.
    /// </summary>
    public void Save()
    {
      // Nothing is saved and DoSave is never called when no property has changed.
      if (IsModified)
      {
        using (_lock.WriteLock())
        {
          try
          {
            // Prepare, DoSave and Commit run under one write lock, so no property can change
            // between the snapshot and the commit.
            Prepare();
            _worker.DoSave();
            Commit();
          }
          catch (Exception ex)
          {
            // A failure in any of the three steps rolls every property back before the wrapped
            // exception is thrown.
            Rollback();

            throw new Exception(string.Format("Failed to save object"), ex);
          }
        }
      }
    }

    #endregion

    #region Helper methods

    private void Prepare()
    {
      foreach (var prop in _properties)
      {
        prop.Prepare();
      }
    }

    private void Commit()
    {
      foreach (var prop in _properties)
      {
        prop.Commit();
      }
    }

    private void Rollback()
    {
      foreach (var prop in _properties)
      {
        prop.Rollback();
      }
    }
    
    #endregion

    #region Nested class: UpdateModeSwitch

    /// <summary>
    /// Used with using() to switch mode on and off securely.
    /// </summary>
    private class UpdateModeSwitch : IDisposable
    {
      private readonly HashSet<IStorableProperty> _outer;
      private bool _isUpdated;

      internal UpdateModeSwitch(HashSet<IStorableProperty> outer)
      {
        _outer = outer;
        foreach (var obj in _outer)
        {
          obj.BeginUpdate();
        }
      }

      internal bool IsUpdated
      {
        get
        {
          return _isUpdated;
        }
      }

      public void Dispose()
      {
        foreach (var obj in _outer)
        {
          // Every property's IsUpdated is read before FinishUpdate resets that property, so one
          // change anywhere makes the whole update count.
          _isUpdated |= obj.IsUpdated;
          obj.FinishUpdate();
        }
      }
    }

    #endregion
  }
}

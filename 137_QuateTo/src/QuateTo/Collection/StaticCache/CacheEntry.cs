namespace QuateTo.Collection.StaticCache
{
  /// <summary>
  /// CacheEntry holds one key/value object pair.
  /// </summary>
  public struct CacheEntry 
  {
    private object _key;
    private object _value;

    /// <summary>
    /// Get/Set data object key.
    /// </summary>
    public object Key {
      get { 
        return _key; 
      }
      set { 
        _key = value;
      }
    }

    /// <summary>
    /// Get/Set data value.
    /// </summary>
    public object Value {
      get { 
        return _value; 
      }
      set {
        _value = value;
      }
    }

    ///<summary>
    ///Used overwriten string converting of this object.
    ///</summary>
    ///<returns>
    ///CacheEntry printed as a string.
    ///</returns>
    public override string ToString()
    {
      // A null key or value prints as empty text, for example "Key = , Value = 5".
      return string.Format("Key = {0}, Value = {1}", Key, Value);
    }
  }
}

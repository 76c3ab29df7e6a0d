namespace AlnoLix.TreeCache
{
     /// <summary>
     /// An entry in the cache. Stores both a key and a value.
     /// </summary>
     internal struct CacheEntry
     {
         #region Properties

         /// <summary>
         /// This is a struct, so every copy is independent. Setting Key or Value on a copy leaves
         /// the stored entry unchanged.
         /// </summary>
         private object _key;
         private object _value;

         /// <summary>
         /// The key that uniquely identifies this <c>CacheEntry</c>.
         /// </summary>
         public object Key
         {
             get { return _key; }
             set { _key = value; }
         }

         /// <summary>
         /// The value stored in this entry.
         /// </summary>
         public object Value
         {
             get { return _value; }
             set { _value = value; }
         }

         #endregion // Properties


         #region Methods

         /// <summary>
         /// Returns a string representation of this <c>CacheEntry</c>.
         /// </summary>
         /// <returns>
         /// A string representation of this <c>CacheEntry</c>.
         /// </returns>
         public override string ToString()
         {
             // string.Format shows a null Key or Value as empty text.
             return string.Format("Key = {0}, Value = {1}",
                                  Key, Value);
         }

         #endregion // Methods
     }
}

using System;
using System.Collections;


namespace Ixritra.PM.Diagnostics
{
	/// <summary>
	/// Defines behavior of a collection of DetailedTraceWriter objects.
	/// </summary>
	public class DetailedTraceWriterCollection : System.Collections.CollectionBase
	{

        #region Public interface methods

        /// <summary>
		/// Gets or sets the DetailedTraceWriter object at the specified
		/// index.
		/// </summary>
		public DetailedTraceWriter this[int index]  
		{
			get  
			{
				// A null entry is allowed; the cast returns null.
				return( (DetailedTraceWriter) List[index] );
			}
			set  
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// Adds a DetailedTraceWriter object to the end of the collection.
		/// </summary>
		/// <param name="value">The DetailedTraceWriter object to add to the collection.</param>
		/// <returns>The index of the DetailedTraceWriter object that was added to the collection.</returns>
		public int Add(DetailedTraceWriter value)  
		{
			return( List.Add(value) );
		}

		/// <summary>
		/// Returns the index in the collection of the DetailedTraceWriter object.
		/// </summary>
		/// <param name="value">The DetailedTraceWriter object to find in the collection.</param>
		/// <returns>The index in the collection of the DetailedTraceWriter object.</returns>
		public int IndexOf(DetailedTraceWriter value) 
		{
			return( List.IndexOf(value) );
		}

		/// <summary>
		/// Inserts a DetailedTraceWriter object into the collection at the
		/// specified index.
		/// </summary>
		/// <param name="index">The index in the collection where the DetailedTraceWriter object is inserted.</param>
		/// <param name="value">The DetailedTraceWriter object to insert.</param>
		public void Insert(int index, DetailedTraceWriter value) 
		{
			List.Insert(index, value);
		}

		/// <summary>
		/// Removes a DetailedTraceWriter from the collection.
		/// </summary>
		/// <param name="value">The DetailedTraceWriter object to remove from the collection.</param>
		public void Remove(DetailedTraceWriter value) 
		{
	        List.Remove(value);
		}

		/// <summary>
		/// Determines whether the collection contains a particular DetailedTraceWriter
		/// object.
		/// </summary>
		/// <param name="value">The DetailedTraceWriter object to locate.</param>
		/// <returns>True if the collection contains the specified DetailedTraceWriter object; otherwise, false.</returns>
		public bool Contains(DetailedTraceWriter value) 
		{
			return ( List.Contains(value) );
		}
		#endregion

        #region Protected overriden methods

        /// <summary>
        /// Overrides CollectionBase.OnInsert to ensure that the collection only
        /// contains DetailedTraceWriter objects.
        /// </summary>
        /// <param name="index">The index at which to insert the new item.</param>
        /// <param name="value">The new item to insert.</param>
        /// <exception cref="ArgumentException">Thrown if value is not a DetailedTraceWriter.</exception>
        protected override void OnInsert(int index, object value)  
		{
			// Null passes validation, so the collection can hold null entries.
			if ( (value != null) && ( ! (value is DetailedTraceWriter) ) ) 
			{
				throw new ArgumentException("The value must be of type Ixritra.PM.Diagnostics.DetailedTraceWriter.", "value");
			}
		}

        /// <summary>
        /// Overrides CollectionBase.OnSet to ensure that the collection only
        /// contains DetailedTraceWriter objects.
        /// </summary>
        /// <param name="index">The index at which to replace the current value with the new value.</param>
        /// <param name="oldValue">The item to be replaced.</param>
        /// <param name="newValue">The new item with which to replace the existing item.</param>
        /// <exception cref="ArgumentException">Thrown if newValue is not a DetailedTraceWriter.</exception>
        protected override void OnSet(int index, object oldValue, object newValue)  
		{
			if ( (newValue != null) && ( ! (newValue is DetailedTraceWriter) ) )
			{
				throw new ArgumentException("The new value must be of type Ixritra.PM.Diagnostics.DetailedTraceWriter.", "newValue");
			}
		}

        /// <summary>
        /// Overrides CollectionBase.OnValidate to ensure that the collection only
        /// contains DetailedTraceWriter objects.
        /// </summary>
        /// <param name="value">The item to be validated.</param>
        /// <exception cref="ArgumentException">Thrown if value is not a DetailedTraceWriter.</exception>
        protected override void OnValidate(object value)  
		{
			// CollectionBase calls this before insert, set and remove, so the type check applies
			// to every change.
			if ((value != null) && ( ! (value is DetailedTraceWriter) ) )
			{
				throw new ArgumentException("The value must be of type Ixritra.PM.Diagnostics.DetailedTraceWriter.");
			}
        }

        #endregion
    }
}

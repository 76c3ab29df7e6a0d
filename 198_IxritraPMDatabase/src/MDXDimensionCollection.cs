namespace Ixritra.PM.Database
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;

    /// <summary>
    /// Stores an ordered collection of MDXDimension objects.
    /// </summary>
    public class MDXDimensionCollection : CollectionBase
    {
        /// <summary>
        /// Lookup by unique name. Add, Insert, Remove and Clear keep it in step with the list.
        /// </summary>
        private Dictionary<string, MDXDimension> _uniqueNamesToDimensions = new Dictionary<string, MDXDimension>();

        /// <summary>
        /// Gets and sets a dimension in a collection based on its index.
        /// </summary>
        public MDXDimension this[int index]
        {
            get
            {
                return (MDXDimension)InnerList[index];
            }

            set
            {
                // Writes InnerList directly, so the validation hooks are not involved; the name map
                // is updated here.
                MDXDimension old = (MDXDimension)InnerList[index];
                if (old != null && old.UniqueName != null)
                    this._uniqueNamesToDimensions.Remove(old.UniqueName);
                if (value != null && value.UniqueName != null)
                    this._uniqueNamesToDimensions[value.UniqueName] = value;
                InnerList[index] = value;
            }
        }

        /// <summary>
        /// Add a new dimension to the end of the collection.
        /// </summary>
        /// <param name="dimension"></param>
        /// <returns></returns>
        public int Add(MDXDimension dimension)
        {
            if (dimension == null)
                throw new ArgumentNullException("dimension");

            if (String.IsNullOrEmpty(dimension.UniqueName))
                throw new ArgumentNullException("uniquename");

            // Dictionary.Add throws on a duplicate unique name before the list is touched, so a
            // rejected dimension is never stored.
            this._uniqueNamesToDimensions.Add(dimension.UniqueName, dimension);

            //add the dimension to the collection and store returned index
            return InnerList.Add(dimension);
        }

        /// <summary>
        /// Determine the index of a specific MDXDimension in the collection.
        /// </summary>
        /// <param name="dimension"></param>
        /// <returns></returns>
        public int IndexOf(MDXDimension dimension)
        {
            if (dimension == null)
                throw new ArgumentNullException("dimension");

            //pass method to inner list object
            return InnerList.IndexOf(dimension);
        }

        public int IndexOf(string uniqueName)
        {
            MDXDimension dim;
            // An unknown or null name yields -1 instead of throwing.
            if (uniqueName == null || !this._uniqueNamesToDimensions.TryGetValue(uniqueName, out dim) || dim == null)
            {
                return -1;
            }

            // The map holds the instance, so the list search finds its position.
            return InnerList.IndexOf(dim);
        }

        /// <summary>
        /// Insert an MDXDimension into the collection at the specified index.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="dimension"></param>
        public void Insert(int index, MDXDimension dimension)
        {
            if (dimension == null)
                throw new ArgumentNullException("member");

            if (String.IsNullOrEmpty(dimension.UniqueName))
                throw new ArgumentNullException("uniquename");

            // Same duplicate check as Add. A duplicate leaves both the map and the list unchanged.
            this._uniqueNamesToDimensions.Add(dimension.UniqueName, dimension);

            InnerList.Insert(index, dimension);
        }

        public void Remove(MDXDimension dimension)
        {
            if (dimension == null)
                throw new ArgumentNullException("member");

            if (String.IsNullOrEmpty(dimension.UniqueName))
                throw new ArgumentNullException("uniquename");

            // Both removals are no-ops if the dimension is absent, so no error is raised.
            this._uniqueNamesToDimensions.Remove(dimension.UniqueName);

            InnerList.Remove(dimension);
        }

        /// <summary>
        /// Remove a specific dimension from the collection.
        /// </summary>
        /// <param name="uniqueName"></param>
        public void Remove(string uniqueName)
        {
            if (string.IsNullOrEmpty(uniqueName))
                throw new ArgumentNullException("uniquename");

            // Unlike the overload taking a dimension, an unknown name throws here.
            if (!this._uniqueNamesToDimensions.ContainsKey(uniqueName))
                throw new ArgumentOutOfRangeException("uniqueName", uniqueName,
                                                      "The member to be deleted was not in the collection.");

            MDXDimension dim = this._uniqueNamesToDimensions[uniqueName];
            this._uniqueNamesToDimensions.Remove(uniqueName);
            InnerList.Remove(dim);
        }

        /// <summary>
        /// Determine whether a dimension is in the collection.
        /// </summary>
        /// <param name="dimension"></param>
        /// <returns></returns>
        public bool Contains(MDXDimension dimension)
        {
            //pass method to inner list object
            return InnerList.Contains(dimension);
        }

        /// <summary>
        /// Determine whether a dimension is in the collection.
        /// </summary>
        /// <param name="uniqueName"></param>
        /// <returns></returns>
        public bool Contains(string uniqueName)
        {
            // A null name throws ArgumentNullException from the dictionary.
            return this._uniqueNamesToDimensions.ContainsKey(uniqueName);
        }

        /// <summary>
        /// Invoked when the "collection" object is validated.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value">the value to be inserted</param>
        override protected void OnInsert(int index, object value)
        {
            if (value != null && (!(value is MDXDimension)))
                throw new ArgumentException("The value must be of type " +
                                            "namespace Ixritra.PM.Database.MDXDimension.", "value");
        }

        /// <summary>
        /// Invoked when the value in the "collection" is set.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="oldValue">the value that was in the collection previously</param>
        /// <param name="newValue">the value for that was just set</param>
        override protected void OnSet(int index, object oldValue, object newValue)
        {
            if (newValue != null && (!(newValue is MDXDimension)))
                throw new ArgumentException("The new value must be of type " +
                                            "namespace Ixritra.PM.Database.MDXDimension.", "newValue");
        }

        /// <summary>
        /// Invoked when a value in the collection is validated.
        /// </summary>
        /// <param name="value">the value chose to be validated</param>
        override protected void OnValidate(object value)
        {
            if (value != null && (!(value is MDXDimension)))
                throw new ArgumentException("The value must be of type " +
                                            "namespace Ixritra.PM.Database.MDXDimension.");
        }

        override protected void OnClear()
        {
            // CollectionBase.Clear calls this, keeping the name map empty with the list.
            this._uniqueNamesToDimensions.Clear();
        }

        override protected void OnRemoveComplete(int index, object value)
        {
            MDXDimension dim = value as MDXDimension;
            if (dim != null && dim.UniqueName != null)
                this._uniqueNamesToDimensions.Remove(dim.UniqueName);
        }
    }
}

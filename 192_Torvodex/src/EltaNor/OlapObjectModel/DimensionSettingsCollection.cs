namespace EltaNor.OlapObjectModel
{
    using System;
    using System.Linq;
    using AlnoLix.Tree;
    using Torvodex.Olap.ObjectModel;
    using AlnoLix.ObjectModel;

    /// <summary>
    /// The class represents a collection of custom dimension attributes.
    /// </summary>
    internal class DimensionSettingsCollection : ProjectDimensionAttributes, IDimensionSettingsCollection
    {
        private DatabaseAlias _parent;

        public event EventHandler<DimensionAttributeEventArgs> Added;

        public event EventHandler<System.EventArgs> Refreshed;

        /// <summary>
        /// Initializes a new instance of the DimensionSettingsCollection class.
        /// </summary>
        /// <param name="parent">The parent object.</param>
        public DimensionSettingsCollection(DataObjectBase parent)
            : base(parent, false)
        {
            // The parent must be a ProjectAlias or the cast throws InvalidCastException. Alias is
            // null when the data source is not a DatabaseAlias.
            _parent = ((ProjectAlias)parent).ProjectDataSource as DatabaseAlias;
        }

        /// <summary>
        /// Gets a custom dimension attribute at a given index.
        /// </summary>
        /// <param name="index">The index of the dimension attribute to return.</param>
        /// <returns>The custom dimension attribute at the specified index</returns>
        public IDimensionSettings this[int index]
        {
            get
            {
                return base[index] as IDimensionSettings;
            }
        }

        /// <summary>
        /// Returns the file settings for a custom attribute that uses specified cube and dimension.
        /// </summary>
        /// <param name="cube">The cube.</param>
        /// <param name="dimension">The dimension.</param>
        /// <returns>The file settings for the custom attribute.</returns>
        public IDimensionSettings Find(string cube, string dimension)
        {
            foreach (var dimensionSetting in this)
            {
                // Both names compare case-insensitively and the first match wins. Returns null
                // when nothing matches.
                if (string.Compare(dimensionSetting.CubeName, cube, true) == 0
                    && string.Compare(dimensionSetting.DimensionName, dimension, true) == 0)
                    return dimensionSetting;
            }
            return null;
        }

        /// <summary>
        /// Adds a new custom dimension attribute to the project.
        /// </summary>
        /// <returns>The added custom dimension attribute.</returns>
        public IDimensionSettings Add(string cube, string dimension)
        {
            // The cube attribute is now meaningless, but must be supported to avoid further
            // violations of the contracts.
            if (string.IsNullOrEmpty(dimension))
            {
                // Only the dimension is required; a null or empty cube is accepted and stored as
                // given.
                throw new InvalidOperationException("Dimension name cannot be empty.");
            }
            return AddInternal(cube, dimension);
        }

        /// <summary>
        /// Refreshes the collection.
        /// </summary>
        /// <returns>true on success; false otherwise</returns>
        public bool Refresh()
        {
            base.Refresh(true);
            // Refreshed fires only after the base reload. The method returns true whenever the
            // reload doesn't throw.
            if (Refreshed != null)
            {
                Refreshed(this, System.EventArgs.Empty);
            }
            return true;
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>An enumerator that can be used to iterate through the collection.</returns>
        public System.Collections.Generic.IEnumerator<IDimensionSettings> GetEnumerator()
        {
            return Dictionary.Values.Cast<IDimensionSettings>().GetEnumerator();
        }

        /// <summary>
        /// The non-generic enumerator yields the raw dictionary values without casting them to
        /// IDimensionSettings.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return Dictionary.Values.GetEnumerator();
        }

        public DatabaseAlias Alias
        {
            get { return _parent; }
        }

        private DimensionSettings AddInternal(string cube, string dimension)
        {
            try
            {
                // The transaction covers dimension attribute objects only. The new entry is filled
                // in and written before the commit.
                Root().BeginTransaction(new string[] { ProjectDimensionAttribute.ObjectName() });
                DimensionSettings newDimension = Add() as DimensionSettings;
                newDimension.CubeName = cube;
                newDimension.DimensionName = dimension;
                // New entries start at display level 1, with attribute cache off and a private
                // cache type.
                newDimension.DisplayLevel = 1;
                newDimension.IsAttributeCache = false;
                newDimension.ProjectCacheTypeEnum = EProjectCacheType.User;
                newDimension.RefreshDefinition = " ";
                DWCoreObjectUpdater.Update(newDimension);
                Root().CommitTransaction();
                // Added fires only after the commit has succeeded.
                if (Added != null)
                {
                    Added(this, new DimensionAttributeEventArgs(newDimension));
                }
                return newDimension;
            }
            catch (Exception)
            {
                // Any failure while adding or saving rolls back the transaction and rethrows the
                // original exception with its stack intact.
                Root().RollbackTransaction();
                throw;
            }
        }

        int IDimensionSettingsCollection.Count { get { return base.Count; } }
    }
}

/*
 * Wraps the project's cube-attribute collection as cube settings, with each item typed as
 * ICubeSettings. Lookup and enumeration read the base Dictionary values. Add validates the name,
 * then AddInternal creates and fills the object inside a transaction, commits it and raises Added.
 * Refresh reloads through the base class before raising Refreshed.
 */
namespace EltaNor.OlapObjectModel
{
    using System;
    using System.Linq;
    using AlnoLix.ObjectModel;
    using AlnoLix.Tree;
    using Torvodex.Olap.ObjectModel;

    using EventHandler_Added = System.EventHandler<CubeSettingsEventArgs>;
    using EventHandler_Refreshed = System.EventHandler<System.EventArgs>;

    /// <summary>
    /// Represents a collection of CubeSettings objects.
    /// </summary>
    internal class CubeSettingsCollection : ProjectCubeAttributes, ICubeSettingsCollection
    {
        #region Events...
        public event EventHandler_Added Added;

        public event EventHandler_Refreshed Refreshed;
        #endregion

        private DatabaseAlias _parent;

        /// <inheritdoc />
        public CubeSettingsCollection(DataObjectBase parent)
            : base(parent, false)
        {
            // The cast throws if parent is not a ProjectAlias; the 'as' leaves _parent null when
            // the data source is not a DatabaseAlias.
            _parent = ((ProjectAlias)parent).ProjectDataSource as DatabaseAlias;
            
        }

        /// <inheritdoc />
        public ICubeSettings this[int index]
        {
            get
            {
                return base[index] as ICubeSettings;
            }
        }

        /// <inheritdoc />
        public ICubeSettings Find(string cube)
        {
            // The name match ignores case, so "Sales" finds "SALES"; the first match wins, and
            // null is returned when nothing matches.
            var result = Dictionary.Values.Cast<ICubeSettings>().FirstOrDefault(x => string.Compare(x.CubeName, cube, true) == 0);
            return result;
        }

        /// <inheritdoc />
        public ICubeSettings Add(string cube)
        {
            // A null or empty name is rejected before any transaction is opened.
            if (string.IsNullOrEmpty(cube))
            {
                throw new InvalidOperationException("Cube name cannot be empty.");
            }
            return AddInternal(cube);
        }

        /// <summary>
        /// Refreshes the collection.
        /// </summary>
        /// <returns>true on success; false otherwise</returns>
        public bool Refresh()
        {
            // Subscribers are notified only after the base reload has finished; the method returns
            // true in every case that reaches the end.
            base.Refresh(true);
            if (Refreshed != null)
            {
                Refreshed(this, System.EventArgs.Empty);
            }
            return true;
        }

        public DatabaseAlias Alias
        {
            get { return _parent; } 
        }

        private CubeSettings AddInternal(string cube)
        {
            try
            {
                // The transaction is scoped to the cube-attribute object name, so the create, the
                // field defaults and the update commit or roll back together.
                Root().BeginTransaction(new string[] { ProjectCubeAttribute.ObjectName() });
                CubeSettings newCube = Add() as CubeSettings;
                newCube.CubeName = cube;
                newCube.DisplayLevel = 1;
                newCube.IsListResultCache = false;
                newCube.ProjectCacheTypeEnum = EProjectCacheType.User;
                newCube.RefreshDefinition = " ";
                DWCoreObjectUpdater.Update(newCube);
                Root().CommitTransaction();
                // Added is raised only after the commit, so handlers see the saved object.
                if (Added != null)
                {
                    Added(this, new CubeSettingsEventArgs(newCube));
                }
                return newCube;
            }
            catch (Exception)
            {
                // Any failure in the steps above rolls the transaction back, and the bare throw
                // keeps the original stack trace.
                Root().RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>An enumerator that can be used to iterate through the collection.</returns>
        public System.Collections.Generic.IEnumerator<ICubeSettings> GetEnumerator()
        {
            return Dictionary.Values.Cast<ICubeSettings>().GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator returns the raw dictionary values without casting them to
            // ICubeSettings.
            return Dictionary.Values.GetEnumerator();
        }

        /// <inheritdoc />
        int ICubeSettingsCollection.Count { get { return base.Count; } }
    }
}

/*
 * Holds the OLAP subsystem's database providers as a list. It adds lookups by position, by ID and
 * by alias type, and an Add by type that skips types already present.
 */
namespace Torvodex.Olap.ObjectModel
{
    using System;
    using System.Collections.Generic;
    using AlnoLix.ObjectModel;
    /// <summary>
    /// Extended olap project providers collection supporting the object model
    /// </summary>
    internal class DatabaseProvidersEx : List<IDatabaseProvider>, IDatabaseProviders
    {
        #region Member Variables ======================
        OlapSubSystem parent;
        #endregion

        #region Constructors ==========================
        public DatabaseProvidersEx(OlapSubSystem _parent)
        {
            parent = _parent;
        }

        #endregion

        #region Properties ============================

        /// <summary>
        /// Hides the List indexer only when called through this type, and it is read-only.
        /// </summary>
        public new IDatabaseProvider this[int index]
        {
            get
            {
                // An out-of-range index gives null rather than an exception; with three items,
                // index 3 returns null.
                if (index < 0 || index >= Count)
                    return null;
                return base[index];
            }
        }

        public IDatabaseProvider this[Guid id]
        {
            get
            {
                // Linear scan that returns the first provider with a matching ID, or null.
                foreach (IDatabaseProvider provider in this)
                {
                    if (provider.ID == id)
                        return provider;
                }
                return null;
            }

        }

        public IDatabaseProvider this[DatabaseAliasType type]
        {
            get
            {
                foreach (IDatabaseProvider item in this)
                {
                    if (item.Type == type)
                        return item;
                }
                return null;
            }
        }
        #endregion

        #region Public Member functions ======================

        public void Add(DatabaseAliasType type)
        {
            // Uses the type indexer to test for an existing entry, so this overload adds at most
            // one provider per alias type.
            if (this[type] == null)
                this.Add(new DatabaseProviderEx(parent, type));
        }

        #endregion
    }
}

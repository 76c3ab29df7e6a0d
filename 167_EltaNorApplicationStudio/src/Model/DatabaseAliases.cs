/*
 * Exposes the repository's aliases as DatabaseAlias wrappers. Each indexer first asks the
 * repository, then maps the result to a cached wrapper through Get. The cache is rebuilt on
 * construction and whenever the repository raises Refreshed, and it gains an entry when Added
 * fires. Count reads the repository while enumeration walks the cache, so the two can disagree if
 * the repository changes without raising either event.
 */
using Torvodex.Olap.ObjectModel;
using System;
using System.Collections;
using System.Collections.Generic;

namespace EltaNor.ApplicationStudio.Model
{
    /// <summary>
    /// Wraps the repository's alias collection and caches one DatabaseAlias per ID, so callers get
    /// the same wrapper for the same alias while the repository still holds it.
    /// </summary>
    class DatabaseAliases : IDatabaseAliases
    {
        private Torvodex.Olap.ObjectModel.IDatabaseAliases mtAliases;
        private Dictionary<Guid, DatabaseAlias> aliases;

        public DatabaseAliases(Torvodex.Olap.ObjectModel.IDatabaseAliases _aliases)
        {
            mtAliases = _aliases;

            mtAliases.Refreshed += new EventHandler<EventArgs>(mtAliases_Refreshed);
            mtAliases.Added += new EventHandler<Torvodex.Olap.ObjectModel.DatabaseAliasEventArgs>(mtAliases_Added);
            aliases = new Dictionary<Guid, DatabaseAlias>();
            // Filling the cache here lets enumeration return wrappers right away, without an
            // earlier indexer call or Refresh.
            RefreshInternal();
        }

        public int Count
        {
            get
            {
                return (mtAliases.Count);
            }
        }

        public IDatabaseAlias this[Guid id]
        {
            get
            {
                // If the repository lookup yields null, Get returns null as well.
                return Get(mtAliases[id]);
            }
        }

        public IDatabaseAlias this[int index]
        {
            get
            {
                return Get(mtAliases[index]);
            }
        }

        public IDatabaseAlias this[string name]
        {
            get
            {
                return Get(mtAliases[name]);
            }
        }

        public void Refresh()
        {
            // Only asks the repository to reload; the cache follows when its Refreshed event calls
            // RefreshInternal.
            mtAliases.Refresh();
        }

        public IEnumerator<IDatabaseAlias> GetEnumerator()
        {
            // Yields cached wrappers in dictionary order, not in repository index order.
            foreach (DatabaseAlias alias in aliases.Values)
            {
                yield return alias;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            foreach (DatabaseAlias alias in aliases.Values)
            {
                yield return alias;
            }
        }

        private IDatabaseAlias Get(Torvodex.Olap.ObjectModel.IDatabaseAlias alias)
        {
            if (alias != null)
            {
                // A miss rebuilds the whole cache; for example, an alias that reached the
                // repository without an Added event gets its wrapper here.
                if (!aliases.ContainsKey(alias.ID))
                {
                    RefreshInternal();
                }

                // If the ID is still missing after the rebuild, this lookup throws
                // KeyNotFoundException.
                return aliases[alias.ID];
            }

            return null;
        }

        private void RefreshInternal()
        {
            // Wrappers for IDs the repository still holds are kept; the others are disposed so
            // they detach their login handlers and stop forwarding events.
            Dictionary<Guid, DatabaseAlias> old = aliases;
            aliases = new Dictionary<Guid, DatabaseAlias>();

            foreach (Torvodex.Olap.ObjectModel.IDatabaseAlias alias in mtAliases)
            {
                DatabaseAlias existing;
                // Reusing the wrapper keeps its event subscribers attached. Removing it from old
                // leaves only the wrappers for aliases that have gone.
                if (old.TryGetValue(alias.ID, out existing))
                {
                    old.Remove(alias.ID);
                    aliases.Add(alias.ID, existing);
                }
                else
                {
                    aliases.Add(alias.ID, new DatabaseAlias(alias));
                }
            }

            foreach (DatabaseAlias alias in old.Values)
            {
                alias.Dispose();
            }
        }

        private void mtAliases_Added(object sender, Torvodex.Olap.ObjectModel.DatabaseAliasEventArgs e)
        {
            // Dictionary.Add throws ArgumentException if a wrapper for this ID is already cached.
            aliases.Add(e.Object.ID, new DatabaseAlias(e.Object));
        }

        private void mtAliases_Refreshed(object sender, EventArgs e)
        {
            RefreshInternal();
        }
    }
}

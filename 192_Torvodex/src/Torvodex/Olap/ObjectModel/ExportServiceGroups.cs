/*
 * Builds the child-group list of one export service group lazily. The first call to Count, the
 * name indexer or either enumerator wraps every provider group from parent.BISGroup.Groups in a
 * new ExportServiceGroup that shares the parent's alias, and later calls reuse that list. Nothing
 * clears the list, so provider groups added after that first call do not appear.
 */
using System.Collections.Generic;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// The sub groups of an export service group, wrapped from the provider group's groups on
    /// first access, as ExportServices wraps its services.
    /// </summary>
    class ExportServiceGroups : IExportServiceGroups
    {
        private ExportServiceGroup parent;

        private List<IExportServiceGroup> groups;

        public ExportServiceGroups(ExportServiceGroup _parent)
        {
            parent = _parent;
        }

        public int Count
        {
            get
            {
                OnAccess();

                return groups.Count;
            }
        }

        public IExportServiceGroup this[string name]
        {
            get
            {
                OnAccess();

                foreach (IExportServiceGroup group in groups)
                {
                    // Case-insensitive match on UniqueName; the first match in provider order
                    // wins, and null means no group has that name.
                    if (string.Compare(name, group.UniqueName, true) == 0)
                    {
                        return group;
                    }
                }

                return null;
            }
        }

        public IEnumerator<IExportServiceGroup> GetEnumerator()
        {
            OnAccess();

            return groups.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            OnAccess();

            return groups.GetEnumerator();
        }

        private void OnAccess()
        {
            // A non-null list means the wrappers are already built.
            if (groups != null)
            {
                return;
            }

            groups = new List<IExportServiceGroup>();

            foreach (global::Dorveren.Reporting.DataProvider.IExportServiceGroup bisGroup in parent.BISGroup.Groups)
            {
                // Each wrapper gets the parent's alias, cast to DatabaseAlias, and the parent
                // itself, so the wrapper knows its place in the group tree.
                groups.Add(new ExportServiceGroup((DatabaseAlias)parent.Alias, parent, bisGroup));
            }
        }
    }
}

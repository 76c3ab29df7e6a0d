/*
 * Keeps an ordered list of Filter objects and picks out those that apply to a given log object.
 * Filters can be looked up by position or by name, with the name lookup ignoring case. Copying,
 * saving and loading pass through the list in order and hand each element to Filter's own methods.
 * Add does not check for duplicates, so two filters can share a name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AlnoLix.LogAPI;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Xml;

namespace AlnoLix.Tools.Configuration {
    public class Filters : IEnumerable<Filter> {
        private List<Filter> _filters;

        internal Filters() {
            _filters = new List<Filter>();
        }

        public int Count {
            get { return _filters.Count; }
        }

        public Filter this[int index] {
            get { return _filters[index]; }
        }

        public Filter this[string name] {
            get {
                // Returns the first filter whose name matches with case ignored, or null when none
                // matches.
                return _filters.FirstOrDefault(filter => {
                    return String.Compare(filter.Name, name, true) == 0;
                });
            }
        }

        public void Add(Filter filter) {
            _filters.Add(filter);
        }

        public void Remove(Filter filter) {
            _filters.Remove(filter);
        }

        public void Clear() {
            _filters.Clear();
        }

        /// <summary>
        /// Builds a new list on every call, keeps the order of the filters, and looks only at
        /// enabled filters.
        /// </summary>
        public IEnumerable<Filter> GetMatches(ILogObject logObject) {
            List<Filter> Retval = new List<Filter>();

            foreach (Filter item in _filters.Where(f => f.Enabled == true)) {

                // Filters set to FullTrace, Warning or Error match on level alone. The >= test
                // relies on the order of LogLevelType values, and their IDs are never consulted.
                if (item.LogLevel == LogLevelType.FullTrace || item.LogLevel == LogLevelType.Warning || item.LogLevel == LogLevelType.Error) {
                    if (item.LogLevel >= logObject.Level) {
                        Retval.Add(item);
                        continue;
                    }

                }

                // Filters at any other level must pass the same level test and also have at least
                // one ID whose InRange accepts the log object. An empty IDs set therefore never
                // matches.
                if (item.LogLevel >= logObject.Level) {
                    IDs IDs = item.IDs;

                    if (IDs.Any(id => id.InRange(logObject))) {
                        Retval.Add(item);
                    }
                }
            }

            return Retval;
        }

        /// <summary>
        /// Hands out the enumerator of the inner list, so changing the collection while looping
        /// over it fails as it does for List.
        /// </summary>
        public IEnumerator<Filter> GetEnumerator() {
            return _filters.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return this.GetEnumerator();
        }

        internal Filters DeepCopy() {
            Filters Retval = new Filters();

            foreach (Filter item in _filters) {
                Retval.Add(item.DeepCopy());
            }

            return Retval;
        }

        internal void Save(XmlBuilder builder) {
            builder.BeginElement("Filters");

            foreach (Filter filter in _filters) {
                filter.Save(builder);
            }

            builder.EndElement();
        }

        /// <summary>
        /// Appends to any filters already present rather than replacing them. When there is no
        /// Filters element, nothing changes.
        /// </summary>
        internal void Load(XmlLoader loader) {
            if (loader.SelectElement("Filters")) {
                loader.ForEachChildElement(
                    () => {
                        // Each child element gets a filter from the internal constructor, and
                        // Filter.Load fills in its fields.
                        Filter filter = new Filter();

                        filter.Load(loader);
                        _filters.Add(filter);
                    });

                // Pairs with the successful SelectElement and is reached only on that branch.
                loader.UnselectElement();
            }
        }
    }
}

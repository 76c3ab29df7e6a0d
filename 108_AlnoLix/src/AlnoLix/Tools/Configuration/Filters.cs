namespace AlnoLix.Tools.Configuration {
    using AlnoLix.LogAPI;
    using System.Data;
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using global::ZalneZa.Common.Xml;

    /// <summary>
    /// Represents a collection of Filter objects.
    /// </summary>
    public class Filters : IEnumerable<Filter> {
        /// <summary>
        /// Insertion order is kept and duplicates are allowed.
        /// </summary>
        private List<Filter> _filters;

        #region Construct

        internal Filters() {
            _filters = new List<Filter>();
        }

        #endregion

        #region Properties

        public int Count {
            get { return _filters.Count; }
        }

        public Filter this[int index] {
            get { return _filters[index]; }
        }

        /// <summary>
        /// The lookup ignores case. The first match wins when names repeat, and the result is null
        /// when nothing matches.
        /// </summary>
        public Filter this[string name] {
            get { return _filters.FirstOrDefault(filter => String.Compare(filter.Name, name, true) == 0); }
        }

        #endregion

        #region Public Methods & Functions

        /// <summary>
        /// Adds a new Filter object to the collection
        /// </summary>
        public void Add(Filter filter) {
            _filters.Add(filter);
        }

        /// <summary>
        /// Remoes a Filter object from the collection
        /// </summary>
        public void Remove(Filter filter) {
            _filters.Remove(filter);
        }

        /// <summary>
        /// Removes all Filter objects from the collection
        /// </summary>
        public void Clear() {
            _filters.Clear();
        }

        /// <summary>
        /// Retrieves all filters in this collection which
        /// match the conditions expressed in the supplied
        /// log object.
        /// </summary>
        public IEnumerable<Filter> GetMatches(ILogObject logObject) {
            // Disabled filters never match. A filter passes when its LogLevel value is >= the
            // event's Level value. Warning, Error and CriticalError filters need only that; other
            // filters also need an ID range that contains the event.
            List<Filter> result = new List<Filter>();

            foreach (Filter filter in _filters.Where(f => { return f.Enabled; })) {
                // For log levels critical error, error, and warning, we don't allow the other log levels to 'win', which means that
                // the event is logged.
                if (filter.LogLevel == LogLevelType.CriticalError || filter.LogLevel == LogLevelType.Error || filter.LogLevel == LogLevelType.Warning) {
                    if (filter.LogLevel >= logObject.Level) {
                        result.Add(filter);
                        // Skipping ahead stops the ID check below from adding the same filter a
                        // second time.
                        continue;
                    }
                }

				if( filter.LogLevel >= logObject.Level )
				{
					var ids = filter.IDs;

					// An empty ID list never matches here.
					if( ids.Any( id => id.InRange( logObject ) ) )
					{
						result.Add( filter );
					}
				}
            }

            return result;
        }

        #endregion

        #region IEnumerable Implementation

        public IEnumerator<Filter> GetEnumerator() {
            return _filters.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        #endregion

        #region Copy Operations

        /// <summary>
        /// Every filter is copied, and the order is kept.
        /// </summary>
        internal Filters DeepCopy() {
            Filters result = new Filters();

            foreach (Filter filter in _filters) {
                result.Add(filter.DeepCopy());
            }

            return result;
        }

        #endregion

        #region Save Operations

        internal void Save(XmlBuilder builder) {
            builder.BeginElement("Filters");

            foreach (Filter filter in _filters) {
                filter.Save(builder);
            }

            builder.EndElement();
        }

        #endregion

        #region Load Operations

        /// <summary>
        /// Loaded filters are appended without clearing, so loading twice duplicates entries. A
        /// missing Filters element changes nothing.
        /// </summary>
        internal void Load(XmlLoader loader) {
            if (loader.SelectElement("Filters")) {
                loader.ForEachChildElement(() => {
                    Filter filter = new Filter();
                    filter.Load(loader);
                    _filters.Add(filter);
                });

                loader.UnselectElement();
            }
        }

        #endregion
    }
}

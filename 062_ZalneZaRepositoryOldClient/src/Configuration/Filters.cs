using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.Xml;
using AlnoLix.LogAPI;

namespace ZalneZa.Repository.OldClient.Configuration
{
	/// <summary>
	/// Contains the list of all available filters.
	/// </summary>
	public class Filters : IEnumerable<Filter>
	{
		#region Fields

		private List<Filter> _filters;

		#endregion
		#region Properties

		/// <summary>
		/// Gets the number of filters contained in the list.
		/// </summary>
		public int Count
		{
			get { return _filters.Count; }
		}

		/// <summary>
		/// Gets a filter contained in the collection at the given index.
		/// </summary>
		/// <param name="index">Index of the filter to get.</param>
		/// <returns>Filter at specified index.</returns>
		public Filter this[int index]
		{
			get { return _filters[index]; }
		}

		/// <summary>
		/// Gets the filter with the specified name.
		/// </summary>
		/// <param name="name">Name of the filter to get.</param>
		/// <returns>Filter with specified name.</returns>
		public Filter this[string name]
		{
			get { return _filters.FirstOrDefault(filter => string.Compare(filter.Name, name, true) == 0); }
		}

		#endregion
		#region Ctor

		internal Filters()
		{
			_filters = new List<Filter>();
		}

		#endregion
		#region Public methods

		/// <summary>
		/// Adds the specified filter to the collection.
		/// </summary>
		/// <param name="filter">Filter to add.</param>
		public void Add(Filter filter)
		{
			_filters.Add(filter);
		}

		/// <summary>
		/// Removes the specified filter from the collection.
		/// </summary>
		/// <param name="filter">Filter to remove.</param>
		public void Remove(Filter filter)
		{
			_filters.Remove(filter);
		}

		/// <summary>
		/// Removes all filters from the collection.
		/// </summary>
		public void Clear()
		{
			_filters.Clear();
		}

		/// <summary>
		/// Gets matching filters.
		/// </summary>
		/// <param name="logObject">Log object.</param>
		/// <returns>List of maching filters.</returns>
		public IEnumerable<Filter> GetMatches(ILogObject logObject)
		{
			var list = new List<Filter>();
			// Disabled filters never match, whatever their level or IDs.
			foreach (var filter in _filters.Where(f => f.Enabled))
			{
				// For the error levels (Error, CriticalError) the level check alone is enough and
				// the ID list is ignored.
				if (filter.LogLevel == LogLevelType.Error || 
					filter.LogLevel == LogLevelType.CriticalError)
				{
					if (filter.LogLevel >= logObject.Level)
					{
						list.Add(filter);
						continue;
					}
				}

				// Any other level also needs an ID or range that contains the entry's ID; with an
				// empty ID list it never matches.
				if (filter.LogLevel >= logObject.Level)
				{
					IDs ids = filter.IDs;
					if (ids.Any(id => id.InRange(logObject)))
					{
						list.Add(filter);
					}
				}
			}
			return list;
		}

		#endregion
		#region IEnumerable implementation

		/// <summary>
		/// Returns an enumerator that iterates through the filters.
		/// </summary>
		/// <returns>Enumerator of the filters.</returns>
		public IEnumerator<Filter> GetEnumerator()
		{
			return _filters.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion
		#region Internal methods

		internal Filters DeepCopy()
		{
			Filters filters = new Filters();
			foreach (Filter filter in _filters)
			{
				filters.Add(filter.DeepCopy());
			}
			return filters;
		}

		internal void Save(XmlBuilder builder)
		{
			builder.BeginElement("Filters");
			foreach (Filter filter in _filters)
			{
				filter.Save(builder);
			}
			builder.EndElement();
		}

		internal void Load(XmlLoader loader)
		{
			// A missing Filters element leaves the current list unchanged; filters read from XML
			// are appended, not replaced.
			if (loader.SelectElement("Filters"))
			{
				loader.ForEachChildElement(() => CreateFilter(loader));
				loader.UnselectElement();
			}
		}

		/// <summary>
		/// Existing filters are matched by name and updated in place, so outside references to them
		/// stay valid; unknown names become new filters.
		/// </summary>
		internal void Refresh(XmlLoader loader)
		{
			if (loader.SelectElement("Filters"))
			{
				var refreshed = new List<Filter>();
				loader.ForEachChildElement(() =>
				{
					var filter = Filter.FindByCurrentElement(_filters, loader);
					if (filter == null)
					{
						refreshed.Add(CreateFilter(loader));
					}
					else
					{
						filter.Refresh(loader);
						refreshed.Add(filter);
					}
				});
				loader.UnselectElement();
				// Drops every filter whose name was absent from the XML. New ones were already
				// added by CreateFilter, and since their names are in refreshed they survive.
				_filters.RemoveAll(f => !refreshed.Any(r => r.Name.Equals(f.Name, StringComparison.OrdinalIgnoreCase)));
			}
		}

		/// <summary>
		/// Adds the filter to the list itself; callers must not add it again.
		/// </summary>
		private Filter CreateFilter(XmlLoader loader)
		{
			Filter newFilter = new Filter();
			newFilter.Load(loader);
			_filters.Add(newFilter);
			return newFilter;
		}
		#endregion
	}
}

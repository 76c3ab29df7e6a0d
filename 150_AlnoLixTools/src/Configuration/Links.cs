/*
 * Keeps the ordered list of Link items that belong to a Configuration and exposes it as a
 * read-only indexed enumerable. It saves the list as a "Links" XML element, and loads it back by
 * turning each child element into one Link.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common.Xml;

namespace AlnoLix.Tools.Configuration
{
	public class Links : IEnumerable<Link>
	{
		private List<Link> _links;

		internal Links(Configuration parent)
		{
			Parent = parent;
			_links = new List<Link>();
		}

		public int Count
		{
			get { return _links.Count; }
		}

		public Link this[int index]
		{
			get { return _links[index]; }
		}

		public void Add(Link link)
		{
			link.Parent = this;
			_links.Add(link);
		}

		public void Remove(Link link)
		{
			_links.Remove(link);
		}

		public void Clear()
		{
			_links.Clear();
		}

		public IEnumerator<Link> GetEnumerator()
		{
			return _links.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		internal Configuration Parent
		{
			get;
			private set;
		}

		internal Links DeepCopy()
		{
			// The copy keeps the same parent Configuration; only the items are copied.
			Links deepCopy = new Links(Parent);
			foreach (Link item in _links)
			{
				deepCopy.Add(item.DeepCopy());
			}
			return deepCopy;
		}

		internal void Save(XmlBuilder builder)
		{
			builder.BeginElement("Links");
			foreach (Link item in _links)
			{
				item.Save(builder);
			}
			builder.EndElement();
		}

		internal void Load(XmlLoader loader)
		{
			// Without a Links element nothing is loaded and the current items stay. With one, each
			// child element is read into a new Link and appended after any items already present.
			if (loader.SelectElement("Links"))
			{
				Action link = new Action(() =>
				{
					Link l = new Link(this);
					l.Load(loader, this);
					_links.Add(l);
				});
				loader.ForEachChildElement(link);
				loader.UnselectElement();
			}
		}
	}
}

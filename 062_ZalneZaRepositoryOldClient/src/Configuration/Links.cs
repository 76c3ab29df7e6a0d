using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Xml;

namespace ZalneZa.Repository.OldClient.Configuration
{
    /// <summary>
    /// Represents a collection of logger links
    /// </summary>
    public class Links : IEnumerable<Link>
    {
        private List<Link> _links;

        /// <summary>
        /// Creates collection
        /// </summary>
        /// <param name="parent">Parent of the links</param>
        internal Links(Configuration parent)
        {
            Parent = parent;
            _links = new List<Link>();
        }

        /// <summary>
        /// Count of loggers in the collection
        /// </summary>
        public int Count
        {
            get { return _links.Count; }
        }

        /// <summary>
        /// Returns link by index
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>Link at selected index</returns>
        public Link this[int index]
        {
            get { return _links[index]; }
        }

        /// <summary>
        /// Adds a link to the collection
        /// </summary>
        /// <param name="link">Link to its added</param>
        public void Add(Link link)
        {
            // Adding re-parents the link to this collection, so a link from another collection
            // points here afterwards.
            link.Parent = this;
            _links.Add(link);
        }

        /// <summary>
        /// Removes link from the collection
        /// </summary>
        /// <param name="link">Link to remove</param>
        public void Remove(Link link)
        {
            _links.Remove(link);
        }

        /// <summary>
        /// Clears the collection
        /// </summary>
        public void Clear()
        {
            _links.Clear();
        }

        #region IEnumerable<Link> Members

        /// <summary>
        /// Gets enumerator for the collection
        /// </summary>
        public IEnumerator<Link> GetEnumerator()
        {
            return _links.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Parent object
        /// </summary>
        internal Configuration Parent
        {
            get;
            private set;
        }

        /// <summary>
        /// Deep copy of the object
        /// </summary>
        /// <returns>Copied object</returns>
        internal Links DeepCopy()
        {
            // The copy shares the parent Configuration, and each link is re-parented to the copy
            // through Add.
            Links copy = new Links(Parent);
            foreach (Link link in _links)
            {
                copy.Add(link.DeepCopy());
            }
            return copy;
        }

        /// <summary>
        /// Saves object to a ConfigureAPI tree builder
        /// </summary>
        /// <param name="builder">Builder</param>
        internal void Save(XmlBuilder builder)
        {
            builder.BeginElement("Links");
            foreach (Link link in _links)
            {
                link.Save(builder);
            }
            builder.EndElement();
        }

        /// <summary>
        /// Converts XML configuration node into internal representation
        /// </summary>
        /// <param name="loader">XML reader</param>
        internal void Load(XmlLoader loader)
        {
            if (loader.SelectElement("Links"))
            {
                // Links read from XML are appended to whatever the collection already holds.
                loader.ForEachChildElement(() =>
                {
                    Link link = new Link(this);
                    link.Load(loader, this);
                    _links.Add(link);
                });
                loader.UnselectElement();
            }
        }
    }
}

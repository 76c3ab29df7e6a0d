/*
 * Holds the elements of one array-valued XML node, loaded in document order and exposed only
 * through enumeration. Each item is created with the array's owning element as its parent, not
 * with the array itself. When there is no array, a single shared instance with no parent stands
 * in.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace EvroLix.WebServices.Application.Classes.Document
{
    /// <summary>
    /// An array child of an element: its children, in order, each loaded as an element.
    /// </summary>
    class Array : IEnumerable<Element>
    {
        private readonly List<Element> _items = new List<Element>();
        private readonly Element _parent;
        private readonly bool _isEmpty;

        private static readonly Array _empty = new Array(null, true);

        /// <summary>The shared sentinel returned for a missing array; callers test IsEmpty.</summary>
        internal static Array Empty
        {
            get { return _empty; }
        }

        private Array(Element parent, bool isEmpty)
        {
            _parent = parent;
            _isEmpty = isEmpty;
        }

        internal Array(Element parent)
            : this(parent, false)
        {
        }

        public bool IsEmpty
        {
            get { return _isEmpty; }
        }

        internal void LoadFromXml(XmlElement xmlElement)
        {
            // The node's value type must be Array, or a DocumentException is thrown. Every child
            // node must be an element, because the foreach cast throws InvalidCastException on
            // text or comment nodes.
            if (ElementHelpers.GetValueType(xmlElement) != ElementValueType.Array)
            {
                throw new DocumentException("Invalid XmlElement type");
            }
            foreach (XmlElement child in xmlElement.ChildNodes)
            {
                Element item = new Element(_parent);
                item.LoadFromXml(child);
                // Items are appended, so loading twice doubles the list. The shared Empty instance
                // must not be loaded, or every holder of it would see the items.
                _items.Add(item);
            }
        }

        public IEnumerator<Element> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

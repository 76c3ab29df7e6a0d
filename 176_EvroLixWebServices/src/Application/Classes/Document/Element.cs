/*
 * Builds a tree of objects from an XmlElement. LoadFromXml first checks that the node is
 * classified as an element. It then sorts each child, by the type ElementHelpers reports, into one
 * of three name-keyed maps: scalar values, nested Elements and Arrays. Nested Elements and Arrays
 * are built with this element as their parent, and each nested Element loads its own children the
 * same way. The getters look up a child by name and return a shared Empty instance instead of null
 * when the name is absent, so lookups can be chained without null checks.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace EvroLix.WebServices.Application.Classes.Document
{
    class Element
    {
        private XmlElement _innerXmlElement;
        private Dictionary<string, Element> _elements;
        private Dictionary<string, ElementValue> _values;
        private Dictionary<string, Array> _arrays;
        
        private bool _isEmpty;
        /// <summary>
        /// Shared sentinel that GetElement returns for a missing name; its maps stay empty, so any
        /// lookup on it again yields the matching Empty sentinel.
        /// </summary>
        internal static Element Empty
        {
            get { return _empty; }
        }
        public bool IsEmpty
        {
            get { return _isEmpty; }
        }

        private Element _parent;
        internal Element Parent
        {
            get { return _parent; }
        }
        /// <summary>
        /// True only for an element built without a parent, i.e. the root of a loaded tree.
        /// </summary>
        internal bool IsParent
        {
            get { return _parent == null; }
        }

        internal string Name
        {
            get { return _innerXmlElement.Name; }
        }

        /// <summary>
        /// Built through the private constructor, so it has empty maps and no inner XmlElement.
        /// </summary>
        private static Element _empty = new Element(true); 

        /// <summary>
        /// Creates the three maps for every instance, including the sentinel, so the getters never
        /// see a null dictionary.
        /// </summary>
        private Element(bool isEmpty)
        {
            _isEmpty = isEmpty;
            _elements = new Dictionary<string, Element>();
            _values = new Dictionary<string, ElementValue>();
            _arrays = new Dictionary<string, Array>();
        }

        internal Element(Element parent)
            : this(false)
        {
            _parent = parent;
        }

        internal void LoadFromXml(XmlElement xmlElement)
        {
            // Kept so that Name can read the tag name later; it must be set before the type check,
            // which reads it.
            _innerXmlElement = xmlElement;

            //verify type
            ElementValueType type = ElementHelpers.GetValueType(_innerXmlElement);
            if (type != ElementValueType.Element)
            {
                throw new DocumentException("Invalid XmlElement type");
            }

            // Children are keyed by tag name, and Dictionary.Add throws ArgumentException when two
            // children of the same kind share a name.
            foreach (XmlElement child in _innerXmlElement.ChildNodes)
            {
                ElementValueType childType = ElementHelpers.GetValueType(child);
                switch (childType)
                {
                    case ElementValueType.Null:
                    case ElementValueType.Boolean:
                    case ElementValueType.Int:
                    case ElementValueType.Long:
                    case ElementValueType.Double:
                    case ElementValueType.String:
                        _values.Add(child.Name, ElementValue.createFromXml(child));
                        break;
                    case ElementValueType.Element:
                        // The child receives this element as its parent before it loads, so each
                        // level of the recursion links back up the tree.
                        Element childElement = new Element(this);
                        childElement.LoadFromXml(child);
                        _elements.Add(child.Name, childElement);
                        break;
                    case ElementValueType.Array:
                        Array childArray = new Array(this);
                        childArray.LoadFromXml(child);
                        _arrays.Add(child.Name, childArray);
                        break;
                }
            }
        }

        /// <summary>
        /// A name stored only as an element or an array is not found here; this lookup also yields
        /// ElementValue.Empty in that case.
        /// </summary>
        internal ElementValue GetValue(string name)
        {
            if (!_values.ContainsKey(name))
            {
                return ElementValue.Empty;
            }
            return _values[name];
        }

        internal Element GetElement(string name)
        {
            if (!_elements.ContainsKey(name))
            {
                return Element.Empty;
            }
            return _elements[name];
        }


        internal Array GetArray(string name)
        {
            if (!_arrays.ContainsKey(name))
            {
                return Array.Empty;
            }
            return _arrays[name];
        }
    }
}

/*
 * Holds one sparkline dataspace hierarchy in a form XmlSerializer can read and write: a unique
 * name stored as an ElementDefinition, a caption, a current element and an in-memory list of
 * preselected elements that the serializer skips. Older documents stored the name as a plain
 * string attribute; on read, that string is wrapped in an ElementDefinitionName. Clone deep-copies
 * the elements so that the copy's current element points into the copy's own list.
 * ImaginaryHierarchy builds a separate hierarchy, named with a fresh GUID, that carries only a
 * current element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.ElementsDefinition;
using EltaNor.ObjectModel;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo
{
    [XmlInclude(typeof(ElementDefinitionFormula))]
    [XmlInclude(typeof(ElementDefinitionMember))]
    public class Hierarchy
    {
        protected Dimension m_dimension = null;
        protected string m_caption = string.Empty;
        readonly private IList<ElementDefinition> _preselectedElements = new List<ElementDefinition>(0);   // several elements are longwinded and have to be defined in excel
        protected ElementDefinition m_uniqueName;
        protected ElementDefinition m_currentElement = null;

        [XmlIgnore]
        public Dimension Dimension
        {
            get { return m_dimension; }
            set { m_dimension = value; }
        }

        /// <summary>
        /// The getter always returns an empty string. The setter acts only on non-empty input, so
        /// reading an old attribute replaces m_uniqueName, while an empty or missing one keeps the
        /// name already set.
        /// </summary>
        [XmlAttribute("uniqeName")]
        [Obsolete("Originally was used for storing name as string. Will be removed!")]
        public string OldStoredUniqueName
        {
            get { return string.Empty; }
            set 
            {
                if (!string.IsNullOrEmpty(value))
                {
                   m_uniqueName = new ElementDefinitionName(value);
                }
            }
        }
        [XmlElement("uniqueNameElement")]
        public ElementDefinition UniqueName
        {
            get { return m_uniqueName; }
            set { m_uniqueName = value; }
        }
        [XmlAttribute("caption")]
        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value; }
        }

        [XmlIgnore]
        public IList<ElementDefinition> PreselectedElements
        {
            get { return _preselectedElements; }
        }

        /// <summary>
        /// Builds a new list on every read, in the same order, dropping any element that compares
        /// equal (==) to the current element. Changes to the returned list do not affect the
        /// hierarchy.
        /// </summary>
        public IList<ElementDefinition> PreselectedElementsWithoutCurrent
        {
            get
            {
                var tmp = new List<ElementDefinition>(_preselectedElements.Count);
                tmp.AddRange(_preselectedElements.Where(element => element!=m_currentElement));
                return tmp;
            }
        }

        [XmlElement("CurrentElement")]
        public ElementDefinition CurrentElement
        {
            get { return m_currentElement; }
            set { m_currentElement = value; }
        }

        /// <summary>
        /// XmlSerializer needs a parameterless constructor; this one starts from the empty name
        /// given by ElementDefinitionName.CreateEmpty.
        /// </summary>
        public Hierarchy() : this(ElementDefinitionName.CreateEmpty)
        { }

        public Hierarchy(ElementDefinition mUniqueName)
        {
            m_uniqueName = mUniqueName;
        }

        /// <summary>
        /// Needs a non-null unique name, because it reads Definition directly.
        /// </summary>
        public override string ToString()
        {
            return m_uniqueName.Definition;
        }

        /// <summary>
        /// Duplicates, as judged by the list's Contains, are ignored, so adding the same element
        /// twice leaves one entry.
        /// </summary>
        public void AddPreselectedElement(ElementDefinition preselectedElement)
        {
            if(!_preselectedElements.Contains(preselectedElement))
                _preselectedElements.Add(preselectedElement);
        }


        /// <summary>
        /// If the element is not in the list, the list is unchanged, but the current element is
        /// still cleared when it is that same element.
        /// </summary>
        internal void RemovePreselectedElement(ElementDefinition preselectedElement)
        {
            _preselectedElements.Remove(preselectedElement);
            // set current element to null if necessary
            if(m_currentElement == preselectedElement)
                m_currentElement = null;
        }

        /// <summary>
        /// Each preselected element is cloned, and a clone becomes the copy's current element when
        /// its source was the current one. The unique name reference is passed on uncloned, and
        /// Dimension is not copied.
        /// </summary>
        internal virtual Hierarchy Clone()
        {
            var newHierarchy = new Hierarchy(m_uniqueName);
            newHierarchy.m_caption = m_caption;
            foreach (ElementDefinition preselectedElement in _preselectedElements)
            {
                var newElement = preselectedElement.Clone();
                newHierarchy._preselectedElements.Add(newElement);
                if (preselectedElement == m_currentElement)
                    newHierarchy.CurrentElement = newElement;
            }
            // probably restore current element if it is not contained in the list
            if (m_currentElement != null && newHierarchy.m_currentElement == null)
            {
                newHierarchy.m_currentElement = m_currentElement.Clone();
            }
            return newHierarchy;
        }

        internal bool ContainsElement(ElementDefinition element)
        {
            return _preselectedElements.Contains(element);
        }
    }

    public class ImaginaryHierarchy : Hierarchy
    {
        /// <summary>
        /// Only the current element of the given hierarchy is copied. With a null hierarchy or no
        /// current element, the new hierarchy starts from a new ElementDefinitionCustomFormula; the
        /// GUID suffix gives each call a distinct name.
        /// </summary>
        public static Hierarchy FromHierarchy(Hierarchy hierarchy)
        {
            var uniqeHierarchyName = "ImHierarchy_" + Guid.NewGuid().ToString();
            var imaginaryHierachy = new ImaginaryHierarchy(new ElementDefinitionName(uniqeHierarchyName));
            if (hierarchy != null && hierarchy.CurrentElement != null)
                imaginaryHierachy.m_currentElement = hierarchy.CurrentElement.Clone();
            else
                imaginaryHierachy.m_currentElement = new ElementDefinitionCustomFormula();
            return imaginaryHierachy;
        }
        public ImaginaryHierarchy()
            : base(ElementDefinitionName.CreateEmpty) { }

        public ImaginaryHierarchy(ElementDefinition uniqeName)
            : base(uniqeName) { }

        /// <summary>
        /// Copies the name and caption and clones the current element, but leaves the preselected
        /// list empty.
        /// </summary>
        internal override Hierarchy Clone()
        {
            var newHierarchy = new ImaginaryHierarchy(m_uniqueName);
            newHierarchy.m_caption = m_caption;
            if(m_currentElement != null)
                newHierarchy.m_currentElement = m_currentElement.Clone();
            return newHierarchy;
        }
    }
}

/*
 * Keeps the variable links of one database alias in a two-level dictionary keyed by cube name and
 * then by variable name, so each cube and variable pair has at most one linked Guid. Load replaces
 * all links from XML by way of AddLink, Save writes them back in the same element and attribute
 * layout, and FindLink answers lookups. Removing a link checks out the owning alias first.
 */
using QuateTo.Tools.Xml;
using System;
using EltaNor.Common;
using System.Collections.Generic;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// Stores the mapping between the Dorveren Variables and SAP variables.
    /// </summary>
    internal sealed class SapVariableLinks
    {
        /// <summary>
        /// The outer key is the cube name and the inner key the variable name, both compared
        /// case-sensitively; an inner dictionary is dropped as soon as it becomes empty, so no cube
        /// is kept without links.
        /// </summary>
        private Dictionary<string, Dictionary<string, SapVariableLink>> links;
        private DatabaseAlias parent;

        public SapVariableLinks(DatabaseAlias _parent)
        {
            this.parent = _parent;
            
            links = new Dictionary<string, Dictionary<string, SapVariableLink>>();
        }

        public void Load(string xml)
        {
            // Existing links are cleared first, so a null or empty string leaves the collection
            // empty.
            links.Clear();

            if (String.IsNullOrEmpty(xml))
            {
                return;
            }

            XmlLoader loader = new XmlLoader(xml);
            loader.ForEachChildElement(delegate
            {
                Guid linkedVariable;
                // Each child element's text is read as the linked Guid, and its two attributes
                // give the cube and variable names.
                loader.ReadElement<Guid>(out linkedVariable);

                string cube;
                loader.ReadAttribute<string>("SAPCubeName", out cube);

                string sapVariable;
                loader.ReadAttribute<string>("SAPVariableName", out sapVariable);

                AddLink(cube, sapVariable, linkedVariable);
            });
        }

        public string Save()
        {
            XmlBuilder builder = new XmlBuilder("VariableLinks");
            foreach (Dictionary<string, SapVariableLink> mapping in links.Values)
            {
                foreach (SapVariableLink link in mapping.Values)
                {
                    // Links are written grouped by cube, one element per link with the Guid as its
                    // text, which Load reads back into the same structure.
                    builder.BeginElement("VariableLink", link.LinkedVariable.ToString());
                    builder.AddAttribute("SAPCubeName", link.Cube);
                    builder.AddAttribute("SAPVariableName", link.SapVariable);
                    builder.EndElement();
                }
            }
            return builder.Result;
        }

        public Guid FindLink(string cube, string sapVariable)
        {
            // A missing cube or variable returns Guid.Empty instead of throwing.
            if (!links.ContainsKey(cube))
            {
                return Guid.Empty ;
            }

            Dictionary<string, SapVariableLink> mapping = links[cube];
            if (!mapping.ContainsKey(sapVariable))
            {
                return Guid.Empty ;
            }

            SapVariableLink link = mapping[sapVariable];
            return link.LinkedVariable;
        }

        public void AddLink(string cube, string sapVariable, Guid linkedVariable)
        {
            // An empty Guid is handled as a removal of the pair, so storing it never creates an
            // entry.
            if (linkedVariable == Guid.Empty)
            {
                RemoveLink(cube, sapVariable);
                return;
            }

            Dictionary<string, SapVariableLink> mapping = null;
            if (!links.ContainsKey(cube))
            {
                mapping = new Dictionary<string, SapVariableLink>();
                links.Add(cube, mapping);
            }
            else
            {
                mapping = links[cube];
            }

            SapVariableLink link = null;
            if (!mapping.ContainsKey(sapVariable))
            {
                link = new SapVariableLink(cube, sapVariable, linkedVariable);
                mapping.Add(sapVariable, link);
            }
            else
            {
                link = mapping[sapVariable];
            }

            // An existing pair is overwritten; for example, AddLink("C", "V", a) followed by
            // AddLink("C", "V", b) leaves one link pointing to b.
            link.LinkedVariable = linkedVariable;
        }

        public void RemoveLink(string cube, string sapVariable)
        {
            if (!links.ContainsKey(cube))
            {
                return;
            }

            // The alias is checked out whenever the cube has links, even if the variable is not
            // among them; removing the last variable of a cube also removes the cube entry.
            parent.CheckOut();

            Dictionary<string, SapVariableLink> mapping = links[cube];
            mapping.Remove(sapVariable);
            if (mapping.Count == 0)
            {
                links.Remove(cube);
            }
        }
    }
}

// Stand-in for SharePoint's server object model (Microsoft.SharePoint.dll): features and feature
// receivers. Activating a feature whose definition names a receiver runs that receiver, as SharePoint does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.SharePoint.Administration;

namespace Microsoft.SharePoint
{
    /// <summary>
    /// Installed definitions live in the farm's collection, and each SPFeatureCollection belongs to
    /// a site or a web. Add looks the definition up in SPFarm.Local and records the feature, unless
    /// force re-activates one that is already active. It then provisions the manifest into the
    /// site's root web or into the web, and runs the receiver's FeatureActivated. Remove runs
    /// FeatureDeactivating before dropping the feature and leaves provisioned items in place.
    /// Receivers are created anew by reflection for each call.
    /// </summary>
    public enum SPFeatureScope
    {
        ScopeInvalid,
        Farm,
        WebApplication,
        Site,
        Web
    }

    public class SPFeatureDefinition
    {
        public SPFeatureDefinition(Guid id, string displayName, SPFeatureScope scope, string receiverAssembly, string receiverClass)
        {
            Id = id;
            DisplayName = displayName;
            Scope = scope;
            ReceiverAssembly = receiverAssembly;
            ReceiverClass = receiverClass;
        }

        public Guid Id { get; private set; }
        public string DisplayName { get; private set; }
        public SPFeatureScope Scope { get; private set; }
        public string ReceiverAssembly { get; private set; }
        public string ReceiverClass { get; private set; }
        public bool Hidden { get; set; }

        /// <summary>Path of the feature's element manifest (Elements.xml), provisioned before the receiver runs.</summary>
        public string ElementManifest { get; set; }
        public Guid SolutionId { get; set; }

        /// <summary>
        /// The culture is ignored here and the display name is returned, whereas SharePoint returns
        /// the title localized for that culture.
        /// </summary>
        public string GetTitle(System.Globalization.CultureInfo cultureInfo)
        {
            return DisplayName;
        }

        /// <summary>
        /// Provisions the manifest's site columns (Field), content types (ContentType with FieldRefs)
        /// and list-template item receivers (Receivers) in the web, skipping those it already has.
        /// </summary>
        internal void Provision(SPWeb web)
        {
            // Only Field, ContentType and Receivers elements are read in this stub, while
            // SharePoint also provisions the other kinds of element a manifest can hold, such as
            // ListInstance, Module or CustomAction.
            if (ElementManifest == null)
            {
                return;
            }
            XElement elements = XDocument.Load(ElementManifest).Root;
            foreach (XElement field in Children(elements, "Field"))
            {
                if (web.Fields.TryGetFieldByStaticName((string)field.Attribute("Name")) == null)
                {
                    web.Fields.AddFieldAsXml(field.ToString());
                }
            }
            foreach (XElement contentType in Children(elements, "ContentType"))
            {
                var id = new SPContentTypeId((string)contentType.Attribute("ID"));
                if (web.ContentTypes[id] == null)
                {
                    var added = new SPContentType(id, web.ContentTypes, (string)contentType.Attribute("Name")) { Group = (string)contentType.Attribute("Group") };
                    foreach (XElement fieldRef in contentType.Descendants().Where(e => e.Name.LocalName == "FieldRef"))
                    {
                        added.FieldLinks.Add(new SPFieldLink(web.Fields.GetFieldByInternalName((string)fieldRef.Attribute("Name"))));
                    }
                    web.ContentTypes.Add(added);
                }
            }
            foreach (XElement receivers in Children(elements, "Receivers"))
            {
                var template = (SPListTemplateType)(int)receivers.Attribute("ListTemplateId");
                SPEventReceiverDefinitionCollection bound;
                if (!web.TemplateReceivers.TryGetValue(template, out bound))
                {
                    bound = new SPEventReceiverDefinitionCollection();
                    web.TemplateReceivers[template] = bound;
                }
                foreach (XElement receiver in Children(receivers, "Receiver"))
                {
                    var type = (SPEventReceiverType)Enum.Parse(typeof(SPEventReceiverType), Children(receiver, "Type").First().Value);
                    string assembly = Children(receiver, "Assembly").First().Value;
                    string className = Children(receiver, "Class").First().Value;
                    if (!bound.Cast<SPEventReceiverDefinition>().Any(d => d.Type == type && d.Class == className))
                    {
                        bound.Add(type, assembly, className);
                    }
                }
            }
        }

        private static IEnumerable<XElement> Children(XElement element, string localName)
        {
            return element.Elements().Where(e => e.Name.LocalName == localName);
        }

        internal SPFeatureReceiver CreateReceiver()
        {
            return string.IsNullOrEmpty(ReceiverClass) ? null
                : (SPFeatureReceiver)Activator.CreateInstance(Type.GetType(ReceiverClass + ", " + ReceiverAssembly, true));
        }
    }

    public class SPFeatureDefinitionCollection : IEnumerable
    {
        private readonly List<SPFeatureDefinition> definitions = new List<SPFeatureDefinition>();

        public SPFeatureDefinition this[Guid featureId] => definitions.FirstOrDefault(d => d.Id == featureId);

        /// <summary>Installs a feature definition in the farm.</summary>
        public void Add(SPFeatureDefinition definition)
        {
            definitions.RemoveAll(d => d.Id == definition.Id);
            definitions.Add(definition);
        }

        public IEnumerator GetEnumerator()
        {
            return definitions.ToList().GetEnumerator();
        }
    }

    public class SPFeature
    {
        internal SPFeature(object parent, SPFeatureDefinition definition)
        {
            Parent = parent;
            Definition = definition;
        }

        public object Parent { get; private set; }
        public SPFeatureDefinition Definition { get; private set; }
        public Guid DefinitionId => Definition.Id;
    }

    public class SPFeatureCollection : IEnumerable
    {
        private readonly List<SPFeature> features = new List<SPFeature>();
        private readonly object parent;

        internal SPFeatureCollection(object parent)
        {
            this.parent = parent;
        }

        public int Count => features.Count;

        /// <summary>The active feature, or null when it is not active here.</summary>
        public SPFeature this[Guid featureId] => features.FirstOrDefault(f => f.DefinitionId == featureId);

        public SPFeature Add(Guid featureId)
        {
            return Add(featureId, false);
        }

        /// <summary>Activates an installed feature and runs its receiver's FeatureActivated.</summary>
        public SPFeature Add(Guid featureId, bool force)
        {
            SPFeature active = this[featureId];
            if (active != null && !force)
            {
                throw new InvalidOperationException("Feature '" + featureId + "' is already activated at scope '" + parent + "'.");
            }
            SPFeatureDefinition definition = SPFarm.Local.FeatureDefinitions[featureId]
                ?? throw new InvalidOperationException("Feature '" + featureId + "' is not installed in this farm, and the add is not supported.");
            var feature = active ?? new SPFeature(parent, definition);
            if (active == null)
            {
                features.Add(feature);
            }
            definition.Provision(parent is SPSite ? ((SPSite)parent).RootWeb : (SPWeb)parent);
            definition.CreateReceiver()?.FeatureActivated(new SPFeatureReceiverProperties { Feature = feature, Definition = definition });
            return feature;
        }

        public void Remove(Guid featureId)
        {
            Remove(featureId, false);
        }

        /// <summary>Runs the receiver's FeatureDeactivating and deactivates the feature.</summary>
        public void Remove(Guid featureId, bool force)
        {
            SPFeature feature = this[featureId];
            if (feature == null)
            {
                throw new InvalidOperationException("Feature '" + featureId + "' is not activated at this scope.");
            }
            feature.Definition.CreateReceiver()?.FeatureDeactivating(new SPFeatureReceiverProperties { Feature = feature, Definition = feature.Definition });
            features.Remove(feature);
        }

        public IEnumerator GetEnumerator()
        {
            return features.ToList().GetEnumerator();
        }
    }

    public class SPFeatureReceiverProperties
    {
        public SPFeature Feature { get; set; }
        public SPFeatureDefinition Definition { get; set; }
    }

    public abstract class SPFeatureReceiver
    {
        public virtual void FeatureActivated(SPFeatureReceiverProperties properties)
        {
        }

        public virtual void FeatureDeactivating(SPFeatureReceiverProperties properties)
        {
        }

        public virtual void FeatureInstalled(SPFeatureReceiverProperties properties)
        {
        }

        public virtual void FeatureUpgrading(SPFeatureReceiverProperties properties, string upgradeActionName, IDictionary<string, string> parameters)
        {
        }
    }
}

/*
 * Keeps a report's parameter tree, its list of supported styles and an optional description in
 * memory, and converts them to and from the XML template text stored on the parent report's
 * DWReport. LoadXml rebuilds the tree and style list from that text. It runs from the constructor
 * when asked, and from Refresh, Paste, the Definition setter and LoadParameters. SaveXml writes
 * the current in-memory state back out for Copy and the Definition getter. The styles list stays
 * null until the first load, and the style members treat null as an empty list.
 */
using QuateTo.Tools.Xml;
using System;
using System.Collections.Generic;
using System.Linq;

using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using EltaNor.Common;
using EltaNor.Common.Exceptions;
using EltaNor.ObjectModel.Internal;



namespace EltaNor.ObjectModel.bridaLor
{
    internal class ReportParameters : IReportParameters, IReportStyles
    {
        /// <summary>
        /// Owning report; it supplies the stored template, the definition context and, through its
        /// parent, the catalog used to resolve styles.
        /// </summary>
        private ReportBase parent = null;
        /// <summary>
        /// Parent-less parameter whose children are the loaded parameters; each LoadXml replaces
        /// it.
        /// </summary>
        private ReportParameter root = null;
        private IString description = null;
        /// <summary>
        /// Null until LoadXml runs, then a fresh list on every load.
        /// </summary>
        private List<IReportStyle> styles = null; 

        public ReportParameters(ReportBase _parent, bool load)
        {
            parent = _parent;

            // With load false, root and styles stay null until LoadParameters, Refresh, Paste or
            // the Definition setter loads them.
            if (load)
            {
                LoadXml(parent.DWReport.XMLTemplateContext, null);
            }
        }

        #region IReportParameters Members

        public IString UserDescription
        {
            get 
            {
                // Drops a reference to a string that has since been deleted, so callers get null;
                // once cleared, SaveXml also stops writing the Description element.
                if (description != null && description.IsDeleted)
                {
                    description = null;
                }

                return description; 
            }

            set { description = value; }
        }

        public IReportParameter RootParameter
        {
            get { return root; }
        }

        public IReportStyles AvailableStyles
        {
            get { return this; }
        }

        public void Update()
        {
            // AutoCheckIn is switched off only for this UpdateSingle call and is then set to true,
            // not back to whatever value it held before.
            DWCoreObjectUpdater.AutoCheckIn = false;

            parent.UpdateSingle(UpdateMode.XmlTemplateContext);

            DWCoreObjectUpdater.AutoCheckIn = true;
        }

        public void Refresh()
        {
            // throw away the xml template context
            LoadXml(parent.DWReport.XMLTemplateContext, null);

            // The reload above has already built new parameter objects, and each one is then
            // refreshed.
            foreach (ReportParameter parameter in root)
            {
                parameter.Refresh();
            }
        }

        public string Copy()
        {
            // Serializes the in-memory state rather than returning the stored template, so style
            // edits made since the last load are included.
            return SaveXml();
        }

        public void Paste(string xml, ContextObjectIDManager updater)
        {
            // Storing EmptyDefinition instead of nothing means the template always has both
            // sections, so LoadXml parses it rather than taking its empty-input shortcut.
            if (string.IsNullOrEmpty(xml))
            {
                parent.DWReport.XMLTemplateContext = EmptyDefinition;
            }
            else
            {
                parent.DWReport.XMLTemplateContext = xml;
            }

            // The updater is passed on so GUIDs in the pasted XML, such as the description ID, are
            // remapped before lookup.
            LoadXml(parent.DWReport.XMLTemplateContext, updater);
        }

        #endregion

        #region IReportStyles Members

        public int Count
        {
            get
            {
                if (styles == null)
                {
                    return 0;
                }
                else
                {
                    return styles.Count;
                }
            }
        }

        public IReportStyle this[int index]
        {
            get 
            {
                // An out-of-range index returns null instead of throwing, for example index 3 on a
                // two-style list.
                if(styles == null || index < 0 || index >= styles.Count)
                {
                    return null;
                }    
                
                return styles[index];
            }
        }

        public IReportStyle this[string uniqueName]
        {
            get 
            {
                if (styles == null)
                {
                    return null;
                }

                foreach (IReportStyle style in styles)
                {
                    // Case-insensitive comparison; the first matching style wins.
                    if (string.Compare(style.UniqueName, uniqueName, true) == 0)
                    {
                        return style;
                    }
                }

                return null;
            }
        }

        public void Add(IReportStyle style)
        {
            // Before the first load there is no list, so the style is silently dropped.
            if(styles == null)
            {
                return;
            }

            //Don't add duplicate styles
            if (!styles.Contains(style))
            {
                styles.Add(style);
            }
        }

        public void Remove(int index)
        {
            if(styles != null)
            {
                // Unlike the indexer, List.RemoveAt throws ArgumentOutOfRangeException for an
                // index outside the list.
                styles.RemoveAt(index);
            }
        }

        public void Remove(string uniqueName)
        {
            // Goes through the case-insensitive indexer, which also returns null when styles is
            // null, so the Remove below only runs on a real list.
            IReportStyle styleToRemove = this[uniqueName];

            if (styleToRemove != null)
            {
                styles.Remove(styleToRemove);
            }
        }

        public void Remove(IReportStyle style)
        {
            if (styles != null)
            {
                styles.Remove(style);
            }
        }

        public void RemoveAll()
        {
            if (styles != null)
            {
                styles.Clear();
            }
        }

        #endregion

        #region IEnumerable<IReportStyle> Members

        public IEnumerator<IReportStyle> GetEnumerator()
        {
            if (styles != null)
            {
                return styles.GetEnumerator();
            }

            return null;
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            if (styles != null)
            {
                return styles.GetEnumerator();
            }

            return null;
        }
        
        #endregion

        public static string EmptyDefinition
        {
            get 
            {
                // Built fresh on each call with the same root element and empty sections that
                // SaveXml writes, but with no Description element.
                XmlBuilder xmlBuilder = new XmlBuilder("ExtendedReportContext", 1);
                xmlBuilder.BeginElement("ReportParameters");
                xmlBuilder.EndElement();

                xmlBuilder.BeginElement("SupportedStyles");
                xmlBuilder.EndElement();
                
                return xmlBuilder.Result; 
            }
        }

        public string Definition 
        { 
            get 
            {
                return SaveXml(); 
            }
            set 
            {
                // Nulling the fields first makes LoadXml skip RemoveAll and Clear on the old
                // objects, so a root handed out earlier by RootParameter keeps its children.
                root = null;
                styles = null;
                parent.DWReport.XMLTemplateContext = value;
                LoadXml(parent.DWReport.XMLTemplateContext, null);
            }
        }

        #region Methods required for the edit region

        /// <summary>
        /// loads the parameters from the report definition
        /// </summary>
        public void LoadParameters(ContextObjectIDManager updater)
        {
            // Same reload as Refresh, but with an updater so IDs read from the XML are remapped.
            LoadXml(parent.DWReport.XMLTemplateContext, updater);
        }

        /// <summary>
        /// collects all dependent objects
        /// </summary>
        public void CollectDependencies(ContextObjectIDManager collector)
        {
            if(description != null)
            {
                // The description's ID is collected first, then each top-level parameter adds its
                // own dependencies.
                collector.Add(description.ContextObject.ID);
            }

            foreach (ReportParameter parameter in root)
            {
                parameter.CollectDependencies(collector);
            }
        }

        #endregion

        private bool LoadXml(string xml, ContextObjectIDManager updater)
        {
            // The old root is emptied before it is replaced, so anyone still holding it sees an
            // empty tree.
            if(root != null)
            {
                root.RemoveAll();
            }

            // The context is cast with as, so a definition context of another type reaches the
            // parameters as null.
            root = new ReportParameter(parent.ReportDefinitionContext as ReportContext, null);

            if(styles != null)
            {
                styles.Clear();
            }

            styles = new List<IReportStyle>();

            // no xml: return empty parameter list
            if(xml == null || xml.Length == 0)
            {
                return true;
            }

            XmlLoader loader = new XmlLoader(xml, true);

            if (false == loader.SelectElement("ReportParameters"))
            {
                // A template without ReportParameters returns false, leaving root and styles
                // freshly emptied.
                return false;
            }

            if(false == loader.ForEachChildElement(
                delegate()
                {
                    // Each child element becomes a parameter under root and loads itself from the
                    // loader's current element; it is added only if that load succeeds.
                    ReportParameter parameter = new ReportParameter(parent.ReportDefinitionContext as ReportContext, root);

                    if (false == parameter.LoadXml(loader, updater))
                    {
                        // A failed parameter leaves root empty until a successful reload.
                        root.RemoveAll();
                        return false;
                    }

                    root.AddChild(parameter);
                    return true;
                }))
            {
                // None of the callers in this class read LoadXml's result, so a false return shows
                // up only as an empty or partial state.
                return false;
            }

            // Steps back out of ReportParameters so the next SelectElement can find its sibling
            // SupportedStyles, the layout that SaveXml and EmptyDefinition produce.
            loader.UnselectElement();

            if(false == loader.SelectElement("SupportedStyles"))
            {
                return false;
            }

            // This delegate returns nothing and the loop's result is not checked, so a bad style
            // entry never fails the load.
            loader.ForEachChildElement(
                delegate()
                {
                    string uniqueName;
                    loader.ReadAttribute<string>("UniqueName", out uniqueName);

                    // A style is stored only by unique name and resolved through the catalog; an
                    // entry that is not found, or is not of type Style, is dropped, and the next
                    // SaveXml leaves it out.
                    IReportBase report = parent.Parent.Catalog.FindReport(uniqueName);

                    if (report != null && report.Type == ReportType.Style)
                    {
                        styles.Add(report as IReportStyle);
                    }
                });

            loader.UnselectElement();

            // The description is assigned only when a Description element exists, so a load
            // without one keeps the previous value.
            Guid descriptionID;
            if (loader.ReadElement("Description", out descriptionID))
            {
                if (updater != null)
                {
                    // When pasting, the stored GUID may refer to a copied string, and the updater
                    // rewrites it to the local ID before lookup.
                    updater.Update(ContextObjectType.String, ref descriptionID);
                }

                ICommonSubSystem common = parent.Parent.Catalog.Parent.SubSystems[SubSystemType.Common] as ICommonSubSystem;
                // The text itself lives in the common subsystem's string table; only its ID is
                // kept in the template.
                description = common.Strings[descriptionID];
            }

            return true;
        }

        private string SaveXml()
        {
            XmlBuilder xmlBuilder = new XmlBuilder("ExtendedReportContext", 1);

            xmlBuilder.BeginElement("ReportParameters");
            foreach(ReportParameter parameter in root)
            {
                // Parameters with no Variable are not written, so they disappear on the next load.
                if(parameter.Variable != null)
                {
                    parameter.SaveXml(xmlBuilder);
                }
            }
            xmlBuilder.EndElement();

            xmlBuilder.BeginElement("SupportedStyles");
            foreach (IReportStyle style in styles)
            {
                // Each style is written as a Style element with a UniqueName attribute, the form
                // LoadXml reads back.
                xmlBuilder.AddElement("Style", "UniqueName", style.UniqueName);
            }
            xmlBuilder.EndElement();

            if (description != null)
            {
                xmlBuilder.AddElement("Description", description.ID);
            }

            return xmlBuilder.Result;
        }
    }
}

/*
 * Upgrades list definitions stored as XML strings to newer formats, handing the result back
 * through the ref string argument. For server lists, UpdateServerList creates an instance and
 * InternalUpdateServerList reads the version, then runs each migration step in ascending order.
 * Each step parses the current string into an XmlLoader and writes its output back to the string,
 * so the next step works on that output. BIS lists have a single step, which UpdateBisList applies
 * only below version 2. The 2→3 and 4→5 steps both use MemberPropertyTypeV3Resolver to sort member
 * property names into the three categories of MemberPropertyTypeV3.
 */
using System;
using System.Collections.Generic;
using System.Text;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.Common;
using QuateTo.Tools.Xml;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;

namespace EltaNor.Convertor
{
    /// <summary>
    /// Holds one converter per server list step. The constructor is private, so instances come only
    /// from UpdateServerList, which builds a new updater for each call.
    /// </summary>
    public class ListDefinitionUpdater
    {
        /// <summary>
        /// These converters keep no per-document state: each Convert call builds its own XmlLoader
        /// from the string it is given.
        /// </summary>
        private readonly FilterConverter_To2 filterConverter_To2 =
            new FilterConverter_To2();

        private readonly MemberPropertiesConverter_From2To3 memberPropertiesConverter_From2To3 =
            new MemberPropertiesConverter_From2To3();

        private readonly MemberPropertiesConverter_From3To4 memberPropertiesConverter_From3To4 =
            new MemberPropertiesConverter_From3To4();

        private readonly MemberPropertiesConverter_From4To5 memberPropertiesConverter_From4To5 =
            new MemberPropertiesConverter_From4To5();

        /// <summary>
        /// In the shown code, the source only matters in InternalUpdateServerList. There, V101
        /// combined with list version 1 skips the 1→5 steps.
        /// </summary>
        public enum SourceConvertor
        {
            V52,
            V101
        }

        private ListDefinitionUpdater()
        {
        }

        /// <summary>
        /// Step 1→2 for filters. It renames the Value1 and Operator1 children of every Filter found
        /// under SimpleSet/Filters, descending into nested Filters groups.
        /// </summary>
        private class FilterConverter_To2
        {
            #region Public Methods

            public void Convert(ref string xml)
            {
                // This converter runs after the text replacements in InternalUpdateServerList have
                // turned Set into SimpleSet; otherwise this select would find nothing.
                XmlLoader loader = new XmlLoader(xml, false);
                if (loader.SelectElement("SimpleSet"))
                {
                    if (loader.SelectElement("Filters"))
                    {
                        SearchForFilters(loader);
                        loader.UnselectElement();
                        // The string is replaced only when both SimpleSet and Filters exist;
                        // otherwise the caller's xml is left as it was.
                        xml = loader.Xml;
                    }

                    loader.UnselectElement();
                }
            }

            #endregion

            #region Private Methods

            /// <summary>
            /// The two renames are independent: a Filter that has only one of Value1 or Operator1
            /// still gets that one renamed, and a missing element is simply skipped.
            /// </summary>
            private static void ConvertFilterDefinition(XmlLoader loader)
            {
                if (loader.SelectElement("Value1"))
                {
                    loader.RenameElement("Value");
                    loader.UnselectElement();
                }

                if (loader.SelectElement("Operator1"))
                {
                    loader.RenameElement("Operator");
                    loader.UnselectElement();
                }
            }

            /// <summary>
            /// Walks one Filters group, handing Filter children to ConvertFilterDefinition and
            /// recursing into nested Filters children, so groups of any depth are reached.
            /// </summary>
            private static void SearchForFilters(XmlLoader loader)
            {
                // The predicate accepts only the child names Filter and Filters. The
                // UnselectElement at the end of this method pairs with this insertion, so the
                // caller's focus is back where it was on return.
                loader.InsertElement("Filters", delegate(string name)
                                                {
                                                    return name.CompareTo("Filter") == 0 || name.CompareTo("Filters") == 0;
                                                });

                // Children whose NodeName is null or empty, and children with any other name, are
                // skipped.
                loader.ForEachChildElement(delegate
                                           {
                                               string elementName = loader.NodeName;
                                               if (string.IsNullOrEmpty(elementName) == false)
                                               {
                                                   if (elementName.CompareTo("Filters") == 0)
                                                   {
                                                       SearchForFilters(loader);
                                                   }
                                                   else if (elementName.CompareTo("Filter") == 0)
                                                   {
                                                       ConvertFilterDefinition(loader);
                                                   }
                                               }
                                           });
                loader.UnselectElement();
            }

            #endregion
        }

        /// <summary>
        /// One collected member property: the typed value read from the old XML, plus the category
        /// resolved for it. It is kept in memory while the MemberProperties element is emptied and
        /// rewritten.
        /// </summary>
        private class MemberPropertyV3
        {
            private MemberPropertyTypeV3 _type;
            private TypedString _value;

            public MemberPropertyTypeV3 Type
            {
                get { return this._type; }
                set { this._type = value; }
            }

            public TypedString Value
            {
                get { return this._value; }
                set { this._value = value; }
            }
        }

        /// <summary>
        /// The member names are written into the XML as text through ToString, so renaming a member
        /// changes the Type attribute values that the converters produce.
        /// </summary>
        public enum MemberPropertyTypeV3
        {
            IntrinsicContextSensitive,
            IntrinsicNonContextSensitive,
            UserDefined
        }

        /// <summary>
        /// Step 2→3 for member properties. It reads the old Enable flag and property list, clears
        /// MemberProperties, and writes them back in the category/Value layout.
        /// </summary>
        private class MemberPropertiesConverter_From2To3
        {
            #region Internal fields

            /// <summary>
            /// Member property names that are dropped during conversion; filled by Initialize and
            /// read by IsSupported.
            /// </summary>
            private List<string> _notSupportedMemberProperties;

            #endregion

            #region Constructors

            public MemberPropertiesConverter_From2To3()
            {
                Initialize();
            }

            #endregion

            #region Internal Methods

            /// <summary>
            /// Everything is read before WriteElementXml(string.Empty) empties MemberProperties,
            /// because the rebuilt content comes only from the collected state. The string is
            /// reassigned even when no MemberProperties element exists.
            /// </summary>
            public void Convert(ref string xml)
            {
                XmlLoader loader = new XmlLoader(xml, false);

                if (loader.SelectElement("MemberProperties"))
                {
                    List<MemberPropertyV3> memberProperties = new List<MemberPropertyV3>();
                    bool enableState = true;
                    string enableValue;
                    // The flag is false only when the text parses as an integer 0 or equals
                    // "false" ignoring case. For example, "0" and "FALSE" disable, while "1",
                    // "yes" and empty text leave it enabled. Enable is removed here and written
                    // back later only when it is false.
                    if (loader.SelectElement("Enable") && loader.ReadElement(out enableValue))
                    {
                        if (string.IsNullOrEmpty(enableValue) == false)
                        {
                            int value;
                            if (Int32.TryParse(enableValue, out value))
                            {
                                if (value == 0)
                                {
                                    enableState = false;
                                }
                            }
                            else if (string.Compare(enableValue, "false", true) == 0)
                            {
                                enableState = false;
                            }
                        }

                        loader.RemoveElement();
                    }

                    // Properties may or may not wrap the MemberProperty children. When it is
                    // missing, the loop below iterates the children of MemberProperties directly,
                    // and only a successful select is undone afterwards.
                    bool changeFocus = loader.SelectElement("Properties");

                    loader.ForEachChildElement(delegate()
                                               {
                                                   if (string.IsNullOrEmpty(loader.NodeName) == false
                                                       && loader.NodeName.CompareTo("MemberProperty") == 0)
                                                   {
                                                       // A missing or unreadable Type attribute defaults to
                                                       // ValueType.Value, so plain text is treated as a
                                                       // named property rather than an expression.
                                                       ValueType memberPropertyType;
                                                       if (!
                                                            loader.ReadAttribute(
                                                                "Type",
                                                                out memberPropertyType))
                                                       {
                                                           memberPropertyType = ValueType.Value;
                                                       }

                                                       string memberPropertyValue;
                                                       // Properties with empty text or a name listed in
                                                       // _notSupportedMemberProperties are dropped rather
                                                       // than converted.
                                                       if (loader.ReadElement(out memberPropertyValue)
                                                           && string.IsNullOrEmpty(memberPropertyValue) == false
                                                           && IsSupported(memberPropertyValue))
                                                       {
                                                           MemberPropertyV3 memberProperty = new MemberPropertyV3();
                                                           memberProperty.Value =
                                                               new TypedString(memberPropertyValue, memberPropertyType);
                                                           memberProperty.Type =
                                                               MemberPropertyTypeV3Resolver.Resolve(memberProperty.Value);

                                                           memberProperties.Add(memberProperty);
                                                       }
                                                   }
                                               });
                    if (changeFocus)
                    {
                        loader.UnselectElement();
                    }

                    // This clears the old children, including Properties and anything else inside
                    // MemberProperties, so only what is written below remains.
                    loader.WriteElementXml(string.Empty);

                    // An enabled state is shown by the absence of Enable, so the element is
                    // written only for false.
                    if (enableState == false)
                    {
                        loader.InsertElement("Enable");
                        loader.WriteElementValue(false.ToString());
                        loader.UnselectElement();
                    }

                    // With no surviving properties, no empty Properties wrapper is written.
                    if (memberProperties.Count > 0)
                    {
                        loader.InsertElement("Properties");
                        foreach (MemberPropertyV3 memberProperty in memberProperties)
                        {
                            // For example, text NAME of type Value becomes a MemberProperty with
                            // Type "IntrinsicContextSensitive" and a Value child holding NAME. An
                            // expression gets Type "UserDefined", and its Value child carries Type
                            // "Expression".
                            loader.InsertElement("MemberProperty");
                            loader.WriteAttributeValue(
                                "Type",
                                memberProperty.Type.ToString());

                            loader.InsertElement("Value");
                            if (memberProperty.Value.Type == ValueType.Expression)
                            {
                                loader.WriteAttributeValue(
                                    "Type",
                                    ValueType.Expression.ToString());
                            }
                            loader.WriteElementValue(memberProperty.Value.Value);
                            loader.UnselectElement();

                            loader.UnselectElement();
                        }

                        loader.UnselectElement();
                    }
                }

                xml = loader.Xml;
            }

            #endregion

            #region Private Methods

            /// <summary>
            /// Adding a name here drops it during conversion; IsSupported matches by exact
            /// comparison of the whole name.
            /// </summary>
            private void Initialize()
            {
                _notSupportedMemberProperties = new List<string>();
                _notSupportedMemberProperties.Add("MEMBER_ORDINAL");
                _notSupportedMemberProperties.Add("PARENT_COUNT");
            }

            /// <summary>
            /// A linear scan over the short list; it returns false on the first equal entry and
            /// true otherwise.
            /// </summary>
            private bool IsSupported(string memberPropertyValue)
            {
                foreach (string notSupportedMemberProperty in _notSupportedMemberProperties)
                {
                    if (notSupportedMemberProperty.CompareTo(memberPropertyValue) == 0)
                    {
                        return false;
                    }
                }

                return true;
            }

            #endregion
        }

        /// <summary>
        /// Step 3→4. It rewrites the misspelled category values InitrnsicContextSensitive and
        /// InitrnsicNonContextSensitive in the Type attributes under MemberProperties/Properties,
        /// the layout produced by step 2→3.
        /// </summary>
        private class MemberPropertiesConverter_From3To4
        {
            #region Internal Methods

            public void Convert(ref string xml)
            {
                XmlLoader loader = new XmlLoader(xml, false);
                // Counts rewritten attributes so the string is replaced only when something
                // changed; with zero corrections the caller's xml is left as it was.
                int correctionsCount = 0;
                if (loader.SelectElement("MemberProperties"))
                {
                    if (loader.SelectElement("Properties"))
                    {
                        loader.ForEachChildElement(delegate
                                                   {
                                                       string memberType;
                                                       if (loader.NodeName.CompareTo("MemberProperty") == 0
                                                           && loader.ReadAttribute("Type", out memberType)
                                                           && CorrectMemberType(ref memberType))
                                                       {
                                                           loader.WriteAttributeValue("Type", memberType);
                                                           correctionsCount++;
                                                       }
                                                   });

                        loader.UnselectElement();
                    }

                    loader.UnselectElement();
                }

                if (correctionsCount > 0)
                {
                    xml = loader.Xml;
                }
            }

            /// <summary>
            /// Maps the two misspelled names to the enum spellings and returns true only when a
            /// mapping applied, which signals the caller to write the attribute back. Any other
            /// value, including a correct one, returns false and stays unchanged.
            /// </summary>
            private static bool CorrectMemberType(ref string memberType)
            {
                if (memberType.CompareTo("InitrnsicContextSensitive") == 0)
                {
                    memberType = "IntrinsicContextSensitive";
                    return true;
                }

                if (memberType.CompareTo("InitrnsicNonContextSensitive") == 0)
                {
                    memberType = "IntrinsicNonContextSensitive";
                    return true;
                }

                return false;
            }

            #endregion
        }

        /// <summary>
        /// Step 4→5. It converts the MemberProperty inside each Filter, at any nesting depth of
        /// Filters, and inside each child of Sorting, all under SimpleSet, into the category/Value
        /// layout.
        /// </summary>
        private class MemberPropertiesConverter_From4To5
        {
            #region Public Methods

            public void Convert(ref string xml)
            {
                XmlLoader loader = new XmlLoader(xml, false);
                if (loader.SelectElement("SimpleSet"))
                {
                    if (loader.SelectElement("Filters"))
                    {
                        SearchForFilters(loader);
                        loader.UnselectElement();
                    }

                    if (loader.SelectElement("Sorting"))
                    {
                        SearchForCriterias(loader);
                        loader.UnselectElement();
                    }

                    loader.UnselectElement();
                }

                // Reassigned whether or not SimpleSet was found.
                xml = loader.Xml;
            }

            #endregion

            #region Private Methods

            /// <summary>
            /// Every child of Sorting is passed on regardless of its name; a child without a
            /// MemberProperty element is left unchanged by ConvertMemberPropertyDefinition.
            /// </summary>
            private static void SearchForCriterias(XmlLoader loader)
            {
                loader.ForEachChildElement(delegate
                                           {
                                               ConvertMemberPropertyDefinition(loader);
                                           });
            }

            /// <summary>
            /// Same recursive walk as the filter step 1→2, but each Filter gets its MemberProperty
            /// converted instead of its children renamed.
            /// </summary>
            private static void SearchForFilters(XmlLoader loader)
            {
                loader.ForEachChildElement(delegate
                                           {
                                               string elementName = loader.NodeName;
                                               if (string.IsNullOrEmpty(elementName) == false)
                                               {
                                                   if (elementName.CompareTo("Filters") == 0)
                                                   {
                                                       SearchForFilters(loader);
                                                   }
                                                   else if (elementName.CompareTo("Filter") == 0)
                                                   {
                                                       ConvertMemberPropertyDefinition(loader);
                                                   }
                                               }
                                           });
            }

            /// <summary>
            /// Replaces the old MemberProperty, whose Type attribute was a ValueType and whose text
            /// was the name, with a new one whose Type is the resolved category and whose name sits
            /// in a Value child.
            /// </summary>
            private static void ConvertMemberPropertyDefinition(XmlLoader loader)
            {
                if (loader.SelectElement("MemberProperty"))
                {
                    TypedString memberPropertyValue = new TypedString();
                    ValueType memberPropertyType;
                    // With no readable Type attribute the value is treated as ValueType.Value,
                    // which matters because an expression always resolves to UserDefined.
                    if (loader.ReadAttribute("Type", out memberPropertyType))
                    {
                        memberPropertyValue.Type = memberPropertyType;
                    }
                    else
                    {
                        memberPropertyValue.Type = ValueType.Value;
                    }

                    string memberPropertyCaption;
                    loader.ReadElement(out memberPropertyCaption);
                    memberPropertyValue.Value = memberPropertyCaption;

                    // The old element has to be gone before the new one with the same name is
                    // inserted; all needed data is already held in memberPropertyValue.
                    loader.RemoveElement();
                    if (loader.InsertElement("MemberProperty"))
                    {
                        MemberPropertyTypeV3 type = MemberPropertyTypeV3Resolver.Resolve(
                            memberPropertyValue);
                        loader.WriteAttributeValue("Type", type.ToString());

                        if (loader.InsertElement("Value"))
                        {
                            // Only expressions carry a Type attribute on Value; for ordinary
                            // values the attribute is omitted.
                            if (memberPropertyValue.Type == ValueType.Expression)
                            {
                                loader.WriteAttributeValue("Type", memberPropertyValue.Type.ToString());
                            }
                            loader.WriteElementValue(memberPropertyValue.Caption);
                            loader.UnselectElement();
                        }

                        loader.UnselectElement();
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Classifies a member property name into a MemberPropertyTypeV3 category using a fixed
        /// table built in the constructor.
        /// </summary>
        private class MemberPropertyTypeV3Resolver
        {
            #region Private fields

            /// <summary>
            /// The key is the property name, and lookup uses the dictionary's default comparer,
            /// which is case-sensitive. So "NAME" is found and "name" is not.
            /// </summary>
            private Dictionary<string, MemberPropertyTypeV3> _map;

            #endregion

            #region Public Methods

            /// <summary>
            /// Expressions are UserDefined before any lookup. Otherwise a name in the table gets
            /// its listed category and any other name falls back to UserDefined. For example,
            /// MEMBER_CAPTION gives IntrinsicNonContextSensitive and an expression with text NAME
            /// gives UserDefined.
            /// </summary>
            public static MemberPropertyTypeV3 Resolve(TypedBase value)
            {
                MemberPropertyTypeV3Resolver instance = SingletonProvider<MemberPropertyTypeV3Resolver>.GetInstance();

                if (value.Type == ValueType.Expression)
                {
                    return MemberPropertyTypeV3.UserDefined;
                }

                if (instance._map.ContainsKey(value.Caption))
                {
                    return instance._map[value.Caption];
                }

                return MemberPropertyTypeV3.UserDefined;
            }

            #endregion

            #region Public Constructors

            public MemberPropertyTypeV3Resolver()
            {
                Initialize();
            }

            #endregion

            #region Private Methods

            /// <summary>
            /// Dictionary.Add throws on a duplicate key, so each name may appear only once in this
            /// list.
            /// </summary>
            private void Initialize()
            {
                _map = new Dictionary<string, MemberPropertyTypeV3>();
                _map.Add("NAME", MemberPropertyTypeV3.IntrinsicContextSensitive);
                _map.Add("KEY", MemberPropertyTypeV3.IntrinsicContextSensitive);
                _map.Add("ID", MemberPropertyTypeV3.IntrinsicContextSensitive);
                _map.Add("CHILDREN_CARDINALITY", MemberPropertyTypeV3.IntrinsicNonContextSensitive);
                _map.Add("DESCRIPTION", MemberPropertyTypeV3.IntrinsicNonContextSensitive);
                _map.Add("LEVEL_NUMBER", MemberPropertyTypeV3.IntrinsicNonContextSensitive);
                _map.Add("LEVEL_UNIQUE_NAME", MemberPropertyTypeV3.IntrinsicNonContextSensitive);
                _map.Add("MEMBER_CAPTION", MemberPropertyTypeV3.IntrinsicNonContextSensitive);
                _map.Add("MEMBER_TYPE", MemberPropertyTypeV3.IntrinsicNonContextSensitive);
                _map.Add("MEMBER_UNIQUE_NAME", MemberPropertyTypeV3.IntrinsicNonContextSensitive);
                _map.Add("MEMBER_NAME", MemberPropertyTypeV3.IntrinsicNonContextSensitive);
                _map.Add("PARENT_LEVEL", MemberPropertyTypeV3.IntrinsicNonContextSensitive);
                _map.Add("PARENT_UNIQUE_NAME", MemberPropertyTypeV3.IntrinsicNonContextSensitive);
            }

            #endregion
        }

        #region Public Methods

        /// <summary>
        /// Entry point for server lists; xml is replaced with the upgraded text, or left as it was
        /// when the list is already version 6 or newer.
        /// </summary>
        public static void UpdateServerList(ref string xml, bool changeVersion, SourceConvertor sourceConvertor)
        {
            ListDefinitionUpdater updater = new ListDefinitionUpdater();
            updater.InternalUpdateServerList(ref xml, changeVersion, sourceConvertor);
        }

        /// <summary>
        /// Entry point for BIS lists. Version 2 or newer returns at once, leaving xml untouched
        /// even when changeVersion is true.
        /// </summary>
        public static void UpdateBisList(ref string xml, bool changeVersion)
        {
            XmlLoader loader = new XmlLoader(xml, true);

            int listVersion = loader.CustomVersion;
            if (listVersion >= 2)
            {
                return;
            }

            if (listVersion < 2)
            {
                // Sorting is edited as raw inner XML text: the Criterias wrapper tags are removed,
                // then each BISListModelSortingCriteria is renamed to Criteria. The second write
                // reads the inner XML produced by the first, so the edits stack. Only exact tag
                // text matches, so a Criterias tag with attributes keeps its wrapper.
                if (loader.SelectElement("Sorting"))
                {
                    loader.WriteElementXml(
                        loader.NodeInnerXml.Replace(
                            "<Criterias>", string.Empty).Replace("</Criterias>", string.Empty));

                    loader.WriteElementXml(
                        loader.NodeInnerXml.Replace(
                            "<BISListModelSortingCriteria>", "<Criteria>").Replace("</BISListModelSortingCriteria>",
                                                                                   "</Criteria>"));

                    loader.UnselectElement();
                }

                // The parameter values under HierarchyNodes and under List are both reshaped by
                // the same text edits.
                if (loader.SelectElement("Parameters"))
                {
                    RecomposeListParameters_From1To2(loader, "HierarchyNodes");
                    RecomposeListParameters_From1To2(loader, "List");

                    loader.UnselectElement();
                }
            }

            // The version written here is 2, matching the only step this method has.
            if (changeVersion)
            {
                loader.WriteAttributeValue(
                    "Version", 2.ToString());
            }

            xml = loader.Xml;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Uses a separate loader only to read the version before any step changes the string.
        /// </summary>
        private static int GetListVersion(string xml)
        {
            XmlLoader loader = new XmlLoader(xml, true);
            int listVersion = loader.CustomVersion;

            return listVersion;
        }

        /// <summary>
        /// Each step runs when listVersion is below its target, then raises listVersion, so a list
        /// enters at its own version and passes through every later step in order. For example,
        /// version 3 runs steps 4, 5 and 6. The order matters because each step expects the layout
        /// the previous one wrote.
        /// </summary>
        private void InternalUpdateServerList(ref string xml, bool changeVersion, SourceConvertor sourceConvertor)
        {
            int listVersion = GetListVersion(xml);

            if (listVersion >= 6)
            {
                return;
            }

            // For the V101 source, version 1 is treated as version 5, so only the 5→6 step runs.
            // For V52, version 1 runs all five steps.
            if (sourceConvertor == SourceConvertor.V101 && listVersion == 1)
            {
                listVersion = 5;
            }

            // Step 1→2 starts with plain text replacements: the root is renamed to ServerList, the
            // Sets wrapper is dropped, Set becomes SimpleSet, and the Dimnesion and DataSpace tags
            // are renamed. The "<OlapList" match has no closing bracket, so a root tag with
            // attributes is also renamed, whereas the other opening tags match only without
            // attributes.
            if (listVersion < 2)
            {
                xml = xml.Replace("<OlapList", "<ServerList");
                xml = xml.Replace("</OlapList>", "</ServerList>");
                xml = xml.Replace("<Sets>", string.Empty);
                xml = xml.Replace("</Sets>", string.Empty);
                xml = xml.Replace("<Set>", "<SimpleSet>");
                xml = xml.Replace("</Set>", "</SimpleSet>");
                xml = xml.Replace("<Dimnesion>", "<Dimension>");
                xml = xml.Replace("</Dimnesion>", "</Dimension>");
                xml = xml.Replace("<DataSpace>", "<Dataspace>");
                xml = xml.Replace("</DataSpace>", "</Dataspace>");

                // Runs after the renames because the filter converter looks for SimpleSet.
                filterConverter_To2.Convert(ref xml);

                listVersion = 2;
            }

            if (listVersion < 3)
            {
                memberPropertiesConverter_From2To3.Convert(ref xml);
                listVersion = 3;
            }

            if (listVersion < 4)
            {
                memberPropertiesConverter_From3To4.Convert(ref xml);
                listVersion = 4;
            }

            if (listVersion < 5)
            {
                memberPropertiesConverter_From4To5.Convert(ref xml);
                listVersion = 5;
            }

            // Step 5→6. It removes the Properties wrapper so that MemberProperty elements sit
            // directly under MemberProperties. It then reshapes the MemberUName, LevelUName and
            // SetUName elements under SimpleSet/StructureSelection.
            if (listVersion < 6)
            {
                var loader = new XmlLoader(xml, true);
                if (loader.SelectElement("MemberProperties"))
                {
                    loader.WriteElementXml(
                        loader.NodeInnerXml.Replace(
                            "<Properties>", string.Empty).Replace("</Properties>", string.Empty));

                    loader.UnselectElement();
                }

                // Each element name is paired with its new element name: MemberUName with Member,
                // LevelUName with Level, SetUName with Set.
                if (loader.SelectElement("SimpleSet"))
                {
                    if (loader.SelectElement("StructureSelection"))
                    {
                        //selection
                        RecomposeStructureSelection_From5To6(loader,
                            "MemberUName",
                            "Member");

                        RecomposeStructureSelection_From5To6(loader,
                            "LevelUName",
                            "Level");

                        RecomposeStructureSelection_From5To6(loader,
                            "SetUName",
                            "Set");

                        loader.UnselectElement();
                    }

                    loader.UnselectElement();
                }

                xml = loader.Xml;
                listVersion = 6;
            }

            // Any path that reaches this point has passed step 5→6, so the written Version is 6. A
            // separate loader is used because the string was already rewritten above.
            if (changeVersion)
            {
                XmlLoader loader = new XmlLoader(xml, true);
                loader.WriteAttributeValue(
                    "Version", listVersion.ToString());
                xml = loader.Xml;
            }
        }

        /// <summary>
        /// For every element with the given name, removes the List wrapper tags and renames
        /// TypedString tags to ListItem, working on the inner XML text. "&lt;TypedString" is
        /// matched without its closing bracket, so any attributes are kept. Each pass ends with
        /// UnselectElement, following the select/unselect pairing used throughout this class.
        /// </summary>
        private static void RecomposeListParameters_From1To2(XmlLoader xmlLoader, string rooElementName)
        {
            XmlLoader.Nodes nodes = xmlLoader.FindElements(rooElementName);
            while(nodes.SelectNextNode())
            {
                xmlLoader.WriteElementXml(
                    xmlLoader.NodeInnerXml.Replace(
                        "<List>", string.Empty).Replace("</List>", string.Empty));

                xmlLoader.WriteElementXml(
                    xmlLoader.NodeInnerXml.Replace(
                        "<TypedString", "<ListItem").Replace("</TypedString", "</ListItem"));
                xmlLoader.UnselectElement();
            }
        }

        /// <summary>
        /// For every element named originalElementName, calls MoveElementUnderNewElement with
        /// newElementName, then unselects before moving to the next found element.
        /// </summary>
        private static void RecomposeStructureSelection_From5To6(XmlLoader xmlLoader, string originalElementName, string newElementName)
        {
            XmlLoader.Nodes nodes = xmlLoader.FindElements(originalElementName);
            while (nodes.SelectNextNode())
            {
                xmlLoader.MoveElementUnderNewElement(newElementName);
                xmlLoader.UnselectElement();
            }
        }
        
        #endregion
    }
}

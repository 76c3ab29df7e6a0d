/*
 * Runs list definitions against an OLAP database: a ServerListModel is turned into MDX by
 * ListTransformer, the query is executed, and a member reader is returned. Calculate is the
 * central path. It can fix variables through the formula evaluator, then transforms the list and
 * builds a "With ... Select ... on columns, {...} on rows From cube" query. After execution it
 * sets up the reader with the transformer's outputs. GetDefaultMember, ValidateMembers,
 * ValidateMember and GetExpandAllDrillPath only set an AdditionalOperation and read Calculate's
 * reader. FixDrillPath and GetAttributeForUniqueName build their own queries. The static helpers
 * look up cube, dimension, hierarchy and property by case-insensitive unique name and yield null
 * when any step is missing.
 */
namespace QuaneRa.Executor
    {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using AlnoLix.Tools;
    using EltaNor.Common;
    using EltaNor.DatabaseObjectModel;
    using EltaNor.DatabaseObjectModel.Olap;
    using EltaNor.DatabaseInterfaces;
    using QuaneRa.Executor.ListObjectModel;

    internal sealed class ServerListExecutor : IListExecutor
        {
        /// <summary>
        /// Calculate, GetMDXForList and FixDrillPath refuse to run while this is null, reporting
        /// that the database alias is an unresolved formula.
        /// </summary>
        private IOlapDatabase m_database;

        private IObjectModelRoot m_root;

        /// <summary>
        /// The only use here is as a switch: variables are fixed in the list only when this is
        /// non-null.
        /// </summary>
        private IListExecutorCallback m_callback;

        public IObjectModelRoot Root
            {
            get
                {
                return m_root;
                }
            }

        public IOlapDatabase Database
            {
            get
                {
                return m_database;
                }
            }

        public ServerListExecutor(IObjectModelRoot root, IOlapDatabase database, IListExecutorCallback callback)
            {
            m_root = root;
            m_database = database;
            m_callback = callback;
            }

        /// <summary>
        /// Returns an open reader over the list's members; callers read it and close it, as the
        /// wrappers below do. The list is expected to be a ServerListModel, since its properties
        /// are read straight after the cast. Exceptions from the transformer or the database are
        /// not caught here.
        /// </summary>
        public IMemberDataReader Calculate(ListModel list, CalculationParameters parameters, IContextObject context)
            {
            if (m_database == null)
                throw new DWCoreException("ListExecutor: The database alias is a formula, we have to calculate formulas first.");

            // A null context is accepted only when variables are not being fixed;
            // GetExpandAllDrillPath relies on this by clearing FixVariables.
            if (context == null && parameters.FixVariables == true)
                throw new DWCoreException("ListExecutor: Context is null");

            if (parameters.FixVariables == true && m_callback != null)
                list = (ListModel)this.m_root.FormulaEvaluator.FixVariablesInList(list, context);

            QuaneRa.Executor.ListObjectModel.ServerListModel serverList = list as QuaneRa.Executor.ListObjectModel.ServerListModel;
            // For the expand-all drill path the list is transformed with InvertHierarchy off. This
            // is a change to the model object itself, so the original value is saved here and
            // written back once Transform has returned.
            bool invertHierarchy = serverList.InvertHierarchy;
            if (parameters.AdditionalOperation == AdditionalOperation.GetExpandAllDrillPath)
                {
                serverList.InvertHierarchy = false;
                }

            QuaneRa.Executor.ListToMdx.ListTransformer listTransformer = new QuaneRa.Executor.ListToMdx.ListTransformer(m_root, m_database);

            // Transform fills Set, NamedSets, DimensionProperties, CubeName, Properties and the
            // flags read below, so it must run before any query text is assembled.
            listTransformer.Transform(serverList, parameters, m_database.Descriptor);
            if (parameters.AdditionalOperation == AdditionalOperation.GetExpandAllDrillPath)
                serverList.InvertHierarchy = invertHierarchy;

            // A list that uses a formula is rejected only when the application type is
            // ReportAndDictionaryEditor; other applications run it.
            if (listTransformer.UsesFormula == true && this.m_root.ApplicationInfo.Type == EltaNor.Common.ApplicationType.ReportAndDictionaryEditor)
                {
                throw new ExceptionFormulaInList();
                }

            StringBuilder sbMdx = new StringBuilder(4096);
            // NamedSets holds the definitions produced during Transform (for example VisualTotals
            // sets); the WITH keyword is written only when there is at least one.
            if (listTransformer.NamedSets != null && listTransformer.NamedSets.Length > 0)
                {
                sbMdx.Append("With ");
                sbMdx.Append(listTransformer.NamedSets);
                }

            string set;
            // With an expanded member, an extra named set restricts the list set to that member's
            // descendants. Brackets are stripped from the hierarchy name, so "[H].[X]" gives the
            // set name "[__H.X_Descendants]".
            if (parameters.AdditionalOperation == AdditionalOperation.GetExpandAllDrillPath &&
                parameters.ExpandedMemberDrillPath != null)
                {
                if (listTransformer.NamedSets == null ||
                    listTransformer.NamedSets.Length == 0)
                    {
                    // WITH has not been written yet when the transformer produced no named sets,
                    // so it is added here before the first definition.
                    sbMdx.Append("With ");
                    }
                set = "[__" + serverList.HierarchyUName.Value.Replace("[", "").Replace("]", "") + "_Descendants]";
                sbMdx.Append("Set ");
                sbMdx.Append(set);
                sbMdx.Append(" As 'Intersect(Descendants(");
                // The drill path is embedded in a single-quoted definition, so its single quotes
                // are doubled.
                sbMdx.Append(parameters.ExpandedMemberDrillPath.Replace("'", "''"));
                sbMdx.Append("),");
                sbMdx.Append(listTransformer.Set);
                sbMdx.Append(")'");
                }
            else
                set = listTransformer.Set;

            sbMdx.Append(" Select   ");
            if (parameters.SupressEmptyMembers == true)
                sbMdx.Append("non empty ");

            // Keeps members whose next element in the set is one of their descendants, that is,
            // members shown expanded. The default member is appended so the last element has a
            // successor. Rank is 1-based and Item is 0-based, so Item(Rank(m)) is the element
            // after m. Example with set {All, A, A1, B}, where A1 is a child of A: for A, Rank 2
            // gives Item(2) = A1, whose ascendants include A, so A is kept. For A1 the successor
            // is B, so A1 is dropped. For B the successor is the default member.
            if (parameters.AdditionalOperation == AdditionalOperation.GetExpandAllDrillPath)
                {
                sbMdx.Append("Filter(");
                sbMdx.Append(set);
                sbMdx.Append(",Count(Intersect({");
                sbMdx.Append(serverList.HierarchyUName.Value);
                sbMdx.Append(".CurrentMember},Ascendants({");                
                sbMdx.Append(set);
                sbMdx.Append(",");
                sbMdx.Append(serverList.HierarchyUName.Value); 
                sbMdx.Append(".DefaultMember}");
                sbMdx.Append(".Item(Rank(");
                sbMdx.Append(serverList.HierarchyUName.Value); 
                sbMdx.Append(".CurrentMember,");
                sbMdx.Append(set);
                sbMdx.Append("))))) = 1)");
                }
            else
                {
                if (m_database.Descriptor.IsSAP == true && listTransformer.SapDummyMemberUsed == true)
                    {
                    // For SAP sources the dummy member that the transformer added is removed again
                    // with Except before the set goes on columns.
                    sbMdx.Append(string.Format("Except({0}, {{{1}}})", listTransformer.Set, listTransformer.SapDummyMemberUniqueName));
                    }
                else
                    sbMdx.Append(listTransformer.Set);
                // The transformer's requested member properties are fetched along with the column
                // members.
                if (listTransformer.DimensionProperties.Length > 0)
                    {
                    sbMdx.Append(" Dimension Properties ");
                    sbMdx.Append(listTransformer.DimensionProperties);
                    }
                }
            sbMdx.Append(" on columns,   {");
                
            // When empty members are suppressed, the rows axis gets a measure so NON EMPTY has
            // cells to test. A list on a measure dimension uses Dimensions(1).DefaultMember.
            // Otherwise the default member of the first measure dimension is used. If none is
            // found, rows stay as {}.
            if (parameters.SupressEmptyMembers == true)
                {
                ICube cube = GetCubeFromDatabase(m_database, listTransformer.CubeName);
                if (IsDimensionMeasure(cube, serverList.DimensionUName.Value))
                    {
                    sbMdx.Append("Dimensions(1).DefaultMember");
                    }
                else
                    {
                    IDimension measure = GetMeasureFromCube(cube, null);
                    if (measure != null)
                        {
                        sbMdx.Append(measure.UniqueName);
                        sbMdx.Append(".DefaultMember");
                        }
                    }
                }

            sbMdx.Append("} on rows From ");
            sbMdx.Append(QuaneRa.Executor.ListToMdx.ListTransformer.BracketCubeName(listTransformer.CubeName));

            DataTable properties = new DataTable();
            // The expand-all drill path sends an empty property table even when the transformer
            // produced one.
            if (listTransformer.Properties != null && parameters.AdditionalOperation != AdditionalOperation.GetExpandAllDrillPath)
                {
                properties = listTransformer.Properties;
                }

            // Alias, cube, cacheable flag, DependsOnData and property table are handed to
            // ExecuteQuery together with the MDX text.
            CalcProperties calcProperties = new CalcProperties(serverList.Alias.Value, serverList.CubeUName.Value, serverList.Cacheable, listTransformer.DependsOnData, properties);
            IMemberDataReader memberDataReader = m_database.ExecuteQuery(sbMdx.ToString(), calcProperties);
            // A null reader from the database is turned into an exception, so callers never
            // receive null from this method.
            if (memberDataReader == null)
                throw new DWCoreException("Execution of MDX failed.");

            // The reader is configured only after execution: the property and level mapping,
            // BreakHierarchy, and Flatten, which is set whenever the list is not hierarchized.
            memberDataReader.PropertiesAndLevels = listTransformer.PropertiesAndLevels;
            memberDataReader.BreakHierarchy = listTransformer.BreakHierarchy;
            memberDataReader.Flatten = !serverList.Hierarchized;
            
            return memberDataReader;
            }

        /// <summary>
        /// Returns MDX for the list's simple set alone, not a full query, built with default
        /// CalculationParameters and without fixing variables.
        /// </summary>
        public string GetMDXForList(ListModel list, bool onlyStructureSelection)
            {
            if (m_database == null)
                throw new DWCoreException("ListExecutor: The database alias is a formula, we have to calculate formulas first.");

            QuaneRa.Executor.ListObjectModel.ServerListModel serverList = list as QuaneRa.Executor.ListObjectModel.ServerListModel;
            QuaneRa.Executor.ListToMdx.ListTransformer listTransformer = new QuaneRa.Executor.ListToMdx.ListTransformer(m_root, m_database);
            CalculationParameters parameters = new CalculationParameters();

            // DoubleQuotes is cleared before Transform so no quote doubling is applied to the
            // returned text.
            listTransformer.DoubleQuotes = false;
            listTransformer.Transform(serverList, parameters, m_database.Descriptor);
            // MakeOneSet is set after Transform, so it affects only the structure-selection or set
            // transformer that runs next.
            listTransformer.MakeOneSet = true;

            // Structure-selection MDX is produced only when requested and a SimpleSet exists;
            // every other case goes through SetTransformer with the SimpleSet.
            if (onlyStructureSelection == true && serverList.SimpleSet != null)
                {
                QuaneRa.Executor.ListToMdx.StructureSelectionTransformer structureSelectionTransformer = new QuaneRa.Executor.ListToMdx.StructureSelectionTransformer();
                structureSelectionTransformer.Transform(listTransformer, serverList.SimpleSet.StructureSelection);
                return structureSelectionTransformer.Result;
                }
            else
                {
                QuaneRa.Executor.ListToMdx.SetTransformer setTransformer = new QuaneRa.Executor.ListToMdx.SetTransformer();
                setTransformer.Transform(listTransformer, serverList.SimpleSet);
                return setTransformer.Result;
                }
            }

        /// <summary>
        /// Any exception from Calculate is swallowed and null is returned, so callers must check
        /// for null and close a non-null reader.
        /// </summary>
        public IMemberDataReader GetDefaultMember(ListModel list, IContextObject context)
            {
            CalculationParameters parameters = new CalculationParameters();
            parameters.AdditionalOperation = AdditionalOperation.GetDefaultMember;

            IMemberDataReader memberDataReader = null;
            try
                {
                memberDataReader = Calculate(list, parameters, context);
                }
            catch (Exception)
                {
                }
            
            return memberDataReader;
            }

        /// <summary>
        /// Validates one name through ValidateMembers and reports true only when the first returned
        /// name equals it exactly (ordinal, case-sensitive). Any exception, duplicate or null input
        /// included, yields false instead of propagating.
        /// </summary>
        public bool ValidateMember(ListModel list, string memberUniqueName, IContextObject context)
            {
            bool bExists = false;
            List<string> listPath = new List<string>(1);
            listPath.Add(memberUniqueName);

            try
                {
                List<string> listPathFixed = ValidateMembers(list, listPath, context );

                if(list != null && listPathFixed.Count > 0 && listPathFixed[0] == memberUniqueName)
                    bExists = true;
                }
            catch (Exception)
                {
                return false;
                }

            return bExists;
            }


        /// <summary>
        /// Returns those requested names that the list query actually yields, in reader order.
        /// ValidatedMembers goes to the transformer through the parameters, and the dictionary
        /// filters the reader's rows by exact, case-sensitive name. Duplicate or null names make
        /// Dictionary.Add throw before any query runs. Exceptions from Calculate propagate.
        /// </summary>
        public List<string> ValidateMembers(ListModel list, List<string> validatedMembers, IContextObject context)
            {
            CalculationParameters parameters = new CalculationParameters();
            Dictionary<string,string> dictOfMembers = new Dictionary<string,string>();
            foreach(string strMember in validatedMembers)
                {
                dictOfMembers.Add(strMember, null);
                }


            parameters.AdditionalOperation = AdditionalOperation.ValidateListOfMembers;
            parameters.ValidatedMembers = validatedMembers;
            IMemberDataReader memberDataReader = Calculate(list, parameters, context);
            List<string> listResult = new List<string>();
            if (memberDataReader != null)
                {
                // The reader is read to the end here and then closed.
                while (memberDataReader.Read() == true)
                    {
                    if (dictOfMembers.ContainsKey(memberDataReader.MEMBER_UNIQUE_NAME) == true)
                        {
                        listResult.Add(memberDataReader.MEMBER_UNIQUE_NAME);
                        }
                    }
                memberDataReader.Close();
                }

            return listResult;
            }

        /// <summary>
        /// Reads one property value of a single member. The list is transformed only to get its
        /// member properties, hierarchy and cube name. Returns the first non-empty value found, or
        /// null.
        /// </summary>
        public string GetAttributeForUniqueName(ListModel list, IContextObject context, string uniqueName, string attributeName)
            {
            string strAttributeValue = null;
            QuaneRa.Executor.ListToMdx.ListTransformer listTransformer = new QuaneRa.Executor.ListToMdx.ListTransformer(m_root, m_database);
            CalculationParameters parameters = new CalculationParameters();

            listTransformer.Transform((QuaneRa.Executor.ListObjectModel.ServerListModel)list, parameters, m_database.Descriptor);

            List<string> listOfLevels = new List<string>();
            // Only the first property whose value equals attributeName (case-sensitive) is
            // handled; every branch inside ends the loop.
            foreach (MemberProperty property in listTransformer.OlapList.MemberProperties.Items)
                {
                if(property.Value.Value == attributeName)
                    {
                    // For ATScube providers the property is queried by its bare name, without
                    // level qualification.
                    if (Database.Descriptor.Provider == ProviderType.ProviderTypeATScube)
                        {
                        listOfLevels.Add(property.Value.Value);
                        break;
                        }

                    List<string> propertyLevels = GetPropertyLevels(listTransformer.Database, listTransformer.OlapList.CubeUName, listTransformer.OlapList.DimensionUName, listTransformer.OlapList.HierarchyUName, property.Value.Value);
                    if (propertyLevels == null)
                        {
                        // property with this propertyName has been recently deleted from Dimension!!
                        break;
                        }
                    foreach(string item in propertyLevels)
                        { 
                        // Each level that defines the property gets a qualified name: level
                        // "[P].[Category]" and property "Color" give "[P].[Category].[Color]".
                        string mdx = item + ".[" + property.Value.Value + "]";
                        listOfLevels.Add(mdx);
                        }
                    break;
                    }
                }

            StringBuilder sbMdx = new StringBuilder(4096); 
            sbMdx.Append("Select {");
            sbMdx.Append(uniqueName);
            // With no qualified properties the query asks for the member alone, so the loop below
            // finds nothing and null is returned.
            if (listOfLevels.Count > 0)
                {
                sbMdx.Append("} Dimension Properties ");
                foreach (string level in listOfLevels)
                    {
                    sbMdx.Append(level);
                    sbMdx.Append(", ");
                    }
                // remove last comma and space
                sbMdx.Remove(sbMdx.Length - 2, 2);
                }
            else
                sbMdx.Append("}");
            // The rows axis is the empty set {}; only the requested member on columns matters.
            sbMdx.Append(" on columns, {} on rows From ");
            sbMdx.Append(QuaneRa.Executor.ListToMdx.ListTransformer.BracketCubeName(listTransformer.CubeName));

            IDataSet result = null;
            ITupleDataReader tupleDataReader = null;
            try
                {
                result = m_database.ExecuteDataSet(sbMdx.ToString());
                if (result != null)
                    {
                    tupleDataReader = result.ColumnAxis.CachedTupleDataReader;
                    // Only the first column tuple is inspected.
                    if (tupleDataReader != null && tupleDataReader.Read() == true)
                        {
                        foreach (string level in listOfLevels)
                            {
                            // Levels are tried in order. Only an empty string moves on to the next
                            // level; any other value, null included, is returned at once.
                            strAttributeValue = tupleDataReader.GetPropertyValueAsString(level);
                            if (strAttributeValue != string.Empty) // we found correct attribute
                                return strAttributeValue;
                            }
                        }
                    }
                }
            finally
                {
                // The reader and then the data set are closed on every exit, including the early
                // return above.
                if (tupleDataReader != null)
                    tupleDataReader.Close();
                if (result != null)
                    result.Close();
                }

            return null;
            }

        /// <summary>
        /// Works out which drilled-down members should stay drilled. Members no longer in the list
        /// are dropped unless OnlyRemoveChildrenOfCollapsedMember is set. Members under
        /// CollapsedMember are removed, and the surviving unique names are returned. Unlike
        /// Calculate, a null context always throws, and variables are fixed whenever a callback
        /// exists.
        /// </summary>
        public List<string> FixDrillPath(ListModel list, FixDrillPathParameters parameters, IContextObject context)
            {
            if (m_database == null)
                throw new DWCoreException("ListExecutor: The database alias is a formula, we have to calculate formulas first.");

            if (context == null)
                throw new DWCoreException("ListExecutor: Context is null");

            if (m_callback != null)
                list = (ListModel)this.m_root.FormulaEvaluator.FixVariablesInList(list, context);

            QuaneRa.Executor.ListObjectModel.ServerListModel serverList = list as QuaneRa.Executor.ListObjectModel.ServerListModel;

            StringBuilder sbMdx = new StringBuilder(4096);

            sbMdx.Append("With ");

            // Brackets are stripped from the hierarchy name, so "[H].[X]" names the set
            // "[__H.X_DrilledDownMembers]".
            string drilledDown = "[__" + serverList.HierarchyUName.Value.Replace("[", "").Replace("]", "") + "_DrilledDownMembers]";
            sbMdx.Append("  Set ");
            sbMdx.Append(drilledDown);
            sbMdx.Append(" As '{");
            for (int i = 0; i < parameters.DrilledDownMembers.Length; ++i )
                {
                // Null entries are skipped, and a separator is added only after a member already
                // written to the set.
                if (parameters.DrilledDownMembers[i] != null)
                    {
                    if (sbMdx[sbMdx.Length - 1] != '{')
                        sbMdx.Append(", ");
                    // Names sit inside a single-quoted definition, so single quotes are always
                    // doubled; double quotes are doubled only for the SQLServer2005SSAS provider.
                    string escapedMemberName = parameters.DrilledDownMembers[i].Replace("'", "''");
                    // check for doublequote
                    if (Database.Descriptor.Provider == ProviderType.SQLServer2005SSAS)
                        {
                        escapedMemberName = escapedMemberName.Replace("\"", "\"\"");
                        }
                    sbMdx.Append(escapedMemberName);
                    }
                }
            sbMdx.Append("}' ");
            
            
            string FixedDrilledDownName = "";
            QuaneRa.Executor.ListToMdx.ListTransformer listTransformer = new QuaneRa.Executor.ListToMdx.ListTransformer(m_root, m_database);

            if (parameters.OnlyRemoveChildrenOfCollapsedMember == false)
                {
                CalculationParameters calculationParameters = new CalculationParameters();
                
                // Dynamic mode, used for SQLServer2005SSAS and Alea103 sources, makes transformer
                // definitions such as VisualTotals into hidden members referenced through
                // StrToSet(CStr(...)).
                listTransformer.DynamicMode = Database.Descriptor.Provider == ProviderType.SQLServer2005SSAS || Database.Descriptor.IsAlea103;
                listTransformer.Transform(serverList, calculationParameters, m_database.Descriptor);

                // The transformer's named sets are appended after the drilled-down set, since the
                // intersection below refers to the list set they define.
                sbMdx.Append(listTransformer.NamedSets);
                
                string setName = "[__" + listTransformer.PartOfSetName + "_FixedDrilledDownMembers]";
                sbMdx.Append("  Set ");
                sbMdx.Append(setName);
                // Intersecting with the list set keeps only drilled members that the current list
                // still contains.
                sbMdx.Append(" As '{Intersect(");
                sbMdx.Append(drilledDown);
                sbMdx.Append(",");
                sbMdx.Append(listTransformer.Set);
                sbMdx.Append(")}' ");
                FixedDrilledDownName = setName;
                }
            else
                {
                // With OnlyRemoveChildrenOfCollapsedMember the list is not transformed, and the
                // drilled members are used as given.
                FixedDrilledDownName = drilledDown;
                }

            sbMdx.Append(" Select ");

            // Ascendants includes the member itself, so this drops the collapsed member and all
            // its descendants. With drilled {A, A1, B}, where A1 is a child of A, and
            // CollapsedMember A, only B remains.
            if (parameters.CollapsedMember != null && parameters.CollapsedMember.Length > 0)
                {
                sbMdx.Append("{Filter(");
                sbMdx.Append(FixedDrilledDownName);
                sbMdx.Append(",");
                sbMdx.Append("Intersect({");
                sbMdx.Append(parameters.CollapsedMember);
                sbMdx.Append("}, Ascendants(");
                sbMdx.Append(serverList.HierarchyUName);
                sbMdx.Append(".CurrentMember)).Count = 0) } ");
                }
            else
                {
                sbMdx.Append("{");
                sbMdx.Append(FixedDrilledDownName);
                sbMdx.Append("} ");    
                }
            sbMdx.Append("on columns,   {} on rows From ");
            sbMdx.Append(QuaneRa.Executor.ListToMdx.ListTransformer.BracketCubeName(serverList.CubeUName.Value));
            // The property table is null here. When the list was not transformed, DependsOnData is
            // read from an untransformed transformer.
            CalcProperties calcProperties = new CalcProperties(serverList.Alias.Value, serverList.CubeUName.Value, serverList.Cacheable, listTransformer.DependsOnData, null);
            IMemberDataReader memberDataReader = m_database.ExecuteQuery(sbMdx.ToString(), calcProperties);
            if (memberDataReader == null)
                throw new DWCoreException("Execution of MDX failed.");

            if (parameters.OnlyRemoveChildrenOfCollapsedMember == false)
                {               
                // The level mapping is only available when the transformer ran, so it is applied
                // only in that case.
                memberDataReader.PropertiesAndLevels = listTransformer.PropertiesAndLevels;
                }

            List<string> listResult = new List<string>();
            while (memberDataReader.Read() == true)
                {
                listResult.Add(memberDataReader.MEMBER_UNIQUE_NAME);
                }

            memberDataReader.Close();

            return listResult;
            }

        /// <summary>
        /// Returns the members shown expanded within the subtree of expandedMember, using
        /// Calculate's expand-all filter. Any exception yields an empty list or the names read
        /// before the failure.
        /// </summary>
        public List <string> GetExpandAllDrillPath(ListModel list, string expandedMember, IContextObject context)
            {
            CalculationParameters parameters = new CalculationParameters();

            parameters.AdditionalOperation = AdditionalOperation.GetExpandAllDrillPath;
            parameters.ExpandedMemberDrillPath = expandedMember;

            // Without a context, variable fixing is switched off so Calculate does not throw for
            // the null context.
            if (context == null)
                parameters.FixVariables = false;

            List<string> listResult = new List<string>();
            try
                {
                IMemberDataReader memberDataReader = Calculate(list, parameters, context);
                if (memberDataReader != null)
                    {
                    while (memberDataReader.Read() == true)
                        {
                        listResult.Add(memberDataReader.MEMBER_UNIQUE_NAME);
                        }
                    memberDataReader.Close();
                    }
                }
            catch (Exception)
                {
                }

            return listResult;
            }

        /// <summary>
        /// Delegates to ListTransformer.GetMDXStatement, using this executor's database descriptor.
        /// </summary>
        public string GetListMDX(ProviderType providerType, ListObjectModel.ServerListModel list, ListToMdx.MdxFormat format)
            {
            QuaneRa.Executor.ListToMdx.ListTransformer listTransformer = new QuaneRa.Executor.ListToMdx.ListTransformer(m_root, m_database);
            return listTransformer.GetMDXStatement(list, format, m_database.Descriptor);
            }

        /// <summary>
        /// Gets cube from database.
        /// </summary>
        /// <param name="database">The database.</param>
        /// <param name="cubeUName"></param>
        /// <returns>Cube or null.</returns>
        private static ICube GetCubeFromDatabase(IOlapDatabase database, string cubeUName)
            {
            if (database != null)
                {
                return database.Cubes[cubeUName];
                }

            return null;
            }

        /// <summary>
        /// Gets a dimension from given cube.
        /// </summary>
        /// <param name="cube">The cube.</param>
        /// <param name="dimensionUName">Name of the dimension.</param>
        /// <returns>Dimension or null.</returns>
        private static IDimension GetDimensionFromCube(ICube cube, string dimensionUName, out bool bIsMeasure)
            {
            IDimension result = null;
            bIsMeasure = false;
            if (cube != null)
                {
                IDimensions dimensions = cube.Dimensions;
                // Two passes: first the regular Dimensions, then MeasureDimensions. bIsMeasure is
                // set before the second pass, so a lookup that fails in both leaves it true while
                // returning null.
                for (int measureDimension = 0; measureDimension < 2; ++measureDimension)
                    {
                    if (dimensions != null)
                        {
                        foreach (IDimension dimension in dimensions)
                            {
                            if (string.Compare(dimension.UniqueName, dimensionUName, true) == 0)
                                {
                                result = dimension;
                                break;
                                }
                            }
                        }

                    if (result != null)
                        break;

                    dimensions = cube.MeasureDimensions;
                    bIsMeasure = true;
                    }
                }

            return result;
            }

        /// <summary>
        /// A null measureUName selects the first measure dimension; otherwise the match is
        /// case-insensitive. Returns null when there is no cube, no measure dimensions or no match.
        /// </summary>
        private static IDimension GetMeasureFromCube(ICube cube, string measureUName)
            {
            IDimension result = null;
            if (cube != null)
                {
                IDimensions dimensions = cube.MeasureDimensions;
                if (dimensions != null)
                    {
                    foreach (IDimension dimension in dimensions)
                        {
                        if (measureUName == null ||
                            string.Compare(dimension.UniqueName, measureUName, true) == 0)
                            {
                            result = dimension;
                            break;
                            }
                        }
                    }
                }

            return result;
            }


        /// <summary>
        /// Determines whether the given dimension is a measure dimension of the cube.
        /// </summary>
        /// <param name="cube">The cube.</param>
        /// <param name="dimensionUName">Name of the dimension.</param>
        /// <returns>True if the dimension is a measure dimension.</returns>
        private static bool IsDimensionMeasure(ICube cube, string dimensionUName)
            {
            if (cube != null)
                {
                IDimensions dimensions = cube.MeasureDimensions;
                if (dimensions != null)
                    {
                    foreach (IDimension dimension in dimensions)
                        {
                        if (string.Compare(dimension.UniqueName, dimensionUName, true) == 0)
                            {
                            return true;
                            }
                        }
                    }
                }

            return false;
            }

        /// <summary>
        /// Gets a hierarchy from given dimension.
        /// </summary>
        /// <param name="dimension">The dimension.</param>
        /// <param name="hierarchyUName">Name of the hierarchy.</param>
        /// <returns>Hierarchy or null.</returns>
        private static IHierarchy GetHierarchyFromDimension(IDimension dimension, string hierarchyUName)
            {
            IHierarchy result = null;
            if (dimension != null)
            {
                IHierarchies hierarchies = dimension.Hierarchies;
                foreach (IHierarchy hierarchy in hierarchies)
                {
                    if (string.Compare(hierarchy.UniqueName, hierarchyUName, true) == 0)
                    {
                        result = hierarchy;
                        break;
                    }
                }
            }

            return result;
            }

        /// <summary>
        /// Returns the unique names of the levels on which the named property is defined. Returns
        /// null when the cube, dimension, hierarchy or property cannot be found, which
        /// GetAttributeForUniqueName treats as a deleted property. The list can be empty if the
        /// property has no levels.
        /// </summary>
        public static List<string> GetPropertyLevels(IOlapDatabase database, string cubeUName, string dimensionUName, string hierarchyUName, string propertyName)
            {
            List<string> listResult = null;
            ICube cube = GetCubeFromDatabase(database, cubeUName);
            bool bIsMeasure; 
            IHierarchy hierarchy = GetHierarchyFromDimension(GetDimensionFromCube(cube, dimensionUName, out bIsMeasure), hierarchyUName);
            if (hierarchy != null)
                {
                IHierarchyProperties hierarchyProperties = hierarchy.HierarchyProperties;
                IHierarchyProperty hierarchyProperty = hierarchyProperties.TryFindProperty(propertyName);
                
                if (hierarchyProperty != null)
                    {
                    listResult = new List<string>();
                    foreach (ILevel level in hierarchyProperty.Levels)
                        {
                        listResult.Add(level.UniqueName);
                        }
                    }
                }

            return listResult;
            }

        /// <summary>
        /// Falls back to System.String when any lookup step fails or the property reports no data
        /// type, so the result is never null.
        /// </summary>
        public static Type GetPropertyType(IOlapDatabase database, string cubeUName, string dimensionUName, string hierarchyUName, string propertyName)
            {
            Type type = null;
            ICube cube = GetCubeFromDatabase(database, cubeUName);
            bool bIsMeasure;
            IHierarchy hierarchy = GetHierarchyFromDimension(GetDimensionFromCube(cube, dimensionUName, out bIsMeasure), hierarchyUName);
            if (hierarchy != null)
                {
                IHierarchyProperties hierarchyProperties = hierarchy.HierarchyProperties;
                IHierarchyProperty hierarchyProperty = hierarchyProperties.TryFindProperty(propertyName);

                if (hierarchyProperty != null)
                    {
                    type = hierarchyProperty.Property.DataType;
                    }
                }

            if (type == null)
                type = Type.GetType("System.String");

            return type;
            }

        /// <summary>
        /// GetPropertyType never returns null, so a missing property counts as String and yields
        /// false; the type name is compared case-insensitively.
        /// </summary>
        public static bool IsPropertyBoolean(IOlapDatabase database, string cubeUName, string dimensionUName, string hierarchyUName, string propertyName)
            {
            bool bIsBoolean = false;
            Type type = GetPropertyType(database, cubeUName, dimensionUName, hierarchyUName, propertyName);
            if (type != null)
                {
                bIsBoolean = string.Compare(type.Name, "Boolean", true) == 0;
                }

            return bIsBoolean;
            }

        /// <summary>
        /// Only a Double type counts; other numeric types such as Int32 or Decimal yield false.
        /// </summary>
        public static bool IsPropertyDouble(IOlapDatabase database, string cubeUName, string dimensionUName, string hierarchyUName, string propertyName)
            {
            bool bIsNumeric = false;
            Type type = GetPropertyType(database, cubeUName, dimensionUName, hierarchyUName, propertyName);
            if (type != null)
                {
                bIsNumeric = string.Compare(type.Name, "Double", true) == 0;
                }

            return bIsNumeric;
            }

        /// <summary>
        /// Returns null, not an empty list, when the hierarchy cannot be found or has no levels;
        /// otherwise the level unique names in enumeration order.
        /// </summary>
        public static List<string> GetLevels(IOlapDatabase database, string cubeUName, string dimensionUName, string hierarchyUName)
            {
            List<string> listResult = null;
            bool bIsMeasure;
            ICube cube = GetCubeFromDatabase(database, cubeUName);
            IHierarchy hierarchy = GetHierarchyFromDimension(GetDimensionFromCube(cube, dimensionUName, out bIsMeasure), hierarchyUName);
            if (hierarchy != null)
                {
                ILevels levels = hierarchy.Levels;
                foreach (ILevel level in levels)
                    {
                    if (listResult == null)
                        listResult = new List<string>();
                    listResult.Add(level.UniqueName);
                    }
                }

            return listResult;
            }
        }
    }

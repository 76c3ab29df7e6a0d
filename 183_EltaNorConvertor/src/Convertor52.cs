/*
 * Upgrades a stored project's repository data in place. Convert runs three phases in a fixed
 * order: project variables, then lists, then database aliases. Each phase walks one repository
 * collection and reports progress and messages through the base Convertor, and a false result from
 * any phase stops the run before project.Upgrade is called. List conversion goes through the
 * shared static ConvertList and through ConvertClientList, which subclasses supply. Alias
 * conversion parses legacy connection strings with the regex fields and maps provider IDs with
 * GetAliasType.
 */
using System.Collections.Generic;
using System.IO;
using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Forms;
using System;
using QuateTo.Tools.Xml;
using System.IO.Compression;
using EltaNor.OlapObjectModel;
using EltaNor.DatabaseInterfaces;
using System.Text.RegularExpressions;
using QuaneRa.Executor.ListObjectModel;
using AlnoLix.ServerAPI;
using EltaNor.ObjectModel;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;

namespace EltaNor.Convertor
{
    /// <summary>
    /// Abstract converter for projects whose UpgradeVersion is between 2 and 11 inclusive;
    /// subclasses only have to supply ConvertClientList.
    /// </summary>
    public abstract class Convertor52 : Convertor
    {
        #region GUIDs of DatabaseProviders
        /// <summary>
        /// Provider IDs that GetAliasType compares against a data source's DatabaseProviderID to
        /// choose the DatabaseAliasType branch in UpdateDatabaseAlias.
        /// </summary>
        private static Guid Provider_AS = new Guid("49424F6F-367E-4D30-BD00-220D0FC9ED46");
        private static Guid Provider_Alea = new Guid("00397FC2-0D7B-429B-B3E7-27D4182A8699");
        private static Guid Provider_SAP = new Guid("3B36F941-53C8-47E0-BC28-0AC447462F8F");
        private static Guid Provider_TM1 = new Guid("1B0DA7A7-EA1C-44DE-A252-692116F88DE1");
        private static Guid Provider_Yukon = new Guid("DED54FC6-F93E-4B9E-A54C-514EDFBD3347");
        private static Guid Provider_MPC = new Guid("C87B7B46-9D59-4D99-AC4A-803EB28C57C1");
        private static Guid Provider_Relational = new Guid("24124297-F06B-48E8-9BB5-E75CF894C77D");
        private static Guid Provider_Datalink = new Guid("F712B947-65C9-4F66-93D5-CC55BE0D38F5");
        private static Guid Provider_BIS = new Guid("69B28FB4-5895-42DF-A0CE-3647EA8FC6C7");
        #endregion

        #region Regular Expressions
        /// <summary>
        /// Each pattern captures one key's value into the group "Value", up to the next ';', and
        /// also consumes the trailing semicolons, so Replace with "" drops the whole key/value pair
        /// from the connection string. Matching ignores case, so "Provider=" and "PROVIDER =" both
        /// match.
        /// </summary>
        private Regex regexProvider = new Regex(
            @"provider\s*=\s*(?<Value>[^;]+);*",
            RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace |
            RegexOptions.CultureInvariant
            );

        /// <summary>
        /// The key words must be separated by whitespace, so "Data Source" and "data  source" match
        /// but "DataSource" does not; the same applies to "Initial Catalog" and "User ID" below.
        /// </summary>
        private Regex regexDataSource = new Regex(
            @"data\s+source\s*=\s*(?<Value>[^;]+);*",
            RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace |
            RegexOptions.CultureInvariant
            );

        private Regex regexCatalog = new Regex(
            @"initial\s+catalog\s*=\s*(?<Value>[^;]+);*",
            RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace |
            RegexOptions.CultureInvariant
            );

        private Regex regexUser = new Regex(
            @"user\s+id\s*=\s*(?<Value>[^;]+);*",
            RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace |
            RegexOptions.CultureInvariant
            );

        /// <summary>
        /// This pattern also matches the tail of keys that end in "password", which is why
        /// UpdateDatabaseAlias treats "Jet OLEDB:Database Password" separately.
        /// </summary>
        private Regex regexPassword = new Regex(
            @"password\s*=\s*(?<Value>[^;]+);*",
            RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace |
            RegexOptions.CultureInvariant
            );
        #endregion

        public Convertor52(ConversionContext _context, ProgressWindow _progress)
            : base(_context, _progress)
        {
        }

        /// <summary>
        /// Implementations build ListData from a client OLAP list that still has a binary Stream;
        /// UpdateProjectLists passes the result straight to ConvertList, so ListType, ListXml and
        /// the relational fields must be filled for the chosen branch.
        /// </summary>
        protected abstract ListData ConvertClientList(IClientOlapList list);

        /// <summary>
        /// Must equal the number of progress.NextPhase calls made during Convert: variables, lists
        /// and aliases.
        /// </summary>
        public override int ConvertProjectPhases
        {
            get { return 3; }
        }

        protected override string ConvertorMajorVersion
        {
            get { return "5.2"; }
        }

        /// <summary>
        /// Example: UpgradeVersion 1 gives Old, 12 gives New, and anything from 2 to 11 gives
        /// Convertable.
        /// </summary>
        protected override ConvertorVersion CanConvert(IProject project)
        {
            int upgradeVersion = (project as Project).UpgradeVersion;
            if (upgradeVersion < 2)
                return ConvertorVersion.Old;
            if (upgradeVersion > 11)
                return ConvertorVersion.New;
            return ConvertorVersion.Convertable;
        }

        protected override bool Convert(IProject project)
        {
            // Phases run in order and a false result ends the conversion at once, leaving later
            // phases undone and the project not upgraded.
            try
            {
                ICommonSubSystem css = project.SubSystems[SubSystemType.Common] as ICommonSubSystem;
                IOlapSubSystem oss = project.SubSystems[SubSystemType.Olap] as IOlapSubSystem;

                if (!UpdateVariables(css))
                    return false;

                if (!UpdateProjectLists(oss))
                    return false;

                if (!UpdateAliases(oss))
                    return false;
            }
            catch (Exception e)
            {
                // Any exception from a phase becomes an error message and a false result rather
                // than propagating to the caller.
                EmitMessage(ConvertorMessageLevel.Error, "Exception occured during conversion:\n{0}", e);
                return false;
            }
            finally
            {
                // The finally block runs on every path, including the early returns above, so the
                // collection happens whether conversion succeeded or not.
                GC.Collect();
            }

            // Reached only when all three phases returned true; the final result then depends on
            // the project's own Upgrade.
            return project.Upgrade();
        }

        /// <summary>
        /// Returns the list definition XML to store for one ListData, or null when data is null.
        /// Server lists have their XML passed through ListDefinitionUpdater. Relational and client
        /// lists have it replaced by a freshly built and serialized ListModel, and the original XML
        /// is kept only when ConvertList returns null.
        /// </summary>
        public string UpdateListXML(ListData data)
        {
            if (data == null)
                return null;

            string mergeListDefinition = data.ListXml;
            // Only server lists with non-empty XML are rewritten here, and UpdateVersion tells the
            // updater how to treat the definition.
            if ((data.ListType & ListType.Server) == ListType.Server && !string.IsNullOrEmpty(mergeListDefinition))
                ListDefinitionUpdater.UpdateServerList(ref mergeListDefinition, data.UpdateVersion,
                                                       ListDefinitionUpdater.SourceConvertor.V52);

            if ((data.ListType & ListType.Relational) == ListType.Relational)
            {
                ListModel relational = ConvertList(data);
                if (relational != null)
                    mergeListDefinition = relational.Serialize();
            }

            // When both Relational and Client flags are set, this second ConvertList call also
            // takes the relational branch, because that flag is tested first there, so the result
            // is the same relational model.
            if ((data.ListType & ListType.Client) == ListType.Client)
            {
                ListModel client = ConvertList(data);
                if (client != null)
                    mergeListDefinition = client.Serialize();
            }

            return mergeListDefinition;
        }

        #region Update Repository Collections

        /// <summary>
        /// For every variable that has no current global value, adds a role value whose content is
        /// taken from the default reporting user's own value when one exists. System user variables
        /// that still end up empty get the first language's value.
        /// </summary>
        private bool UpdateVariables(ICommonSubSystem css)
        {
            progress.NextPhase(Resources.Strings.Msg_UpdatingVariables, Resources.Strings.Msg_CurrentProgress,
                               css.Variables.Count);
            EmitMessage(ConvertorMessageLevel.StartPhase, Resources.Strings.Msg_UpdatingVariables);

            Project project = css.Parent as Project;
            AuthorizationObject defaultUser = null;
            // The default user is looked up only when the setting exists and has a non-empty
            // default value; otherwise defaultUser stays null and new role values keep "" unless
            // the language fallback below applies.
            Setting defaultUserSetting = project.Root().Settings[SettingID.Reporting.Reporting_DefaultUserName];
            if (defaultUserSetting != null && !string.IsNullOrEmpty(defaultUserSetting.DefaultValue))
                defaultUser = project.Root().AuthorizationObjects[defaultUserSetting.DefaultValue];

            int upgradeVersion = project.UpgradeVersion;

            foreach (IVariable variable in css.Variables)
            {
                ProjectVariable projectVariable = (ProjectVariable)variable;

                // Plain system variables are skipped; ordinary variables and system user variables
                // qualify.
                if (projectVariable.CurrentGlobalValue() == null &&
                    (!variable.IsSystemVariable || variable.IsSystemUserVariable))
                {
                    ProjectVariableRoleValue roleValue = projectVariable.ProjectVariableRoleValues.Add();
                    roleValue.ProjectVariable = projectVariable;
                    roleValue.Content = "";

                    if (defaultUser != null)
                    {
                        // Only the first value whose AuthorizationObjectID equals the default
                        // user's ID is copied.
                        foreach (ProjectVariableValue value in projectVariable.ProjectVariableValues)
                        {
                            if (value.AuthorizationObjectID == defaultUser.ID)
                            {
                                roleValue.Content = value.Content;
                                break;
                            }
                        }
                    }

                    // Example: a system user variable with no value for the default user and
                    // Languages [en, de] gets the content of Languages[0].
                    if (variable.IsSystemUserVariable && string.IsNullOrEmpty(roleValue.Content) && css.Languages.Count > 0)
                        roleValue.Content = css.Languages[0].Value;

                    // The role value is saved and checked in before moving on, so each variable is
                    // persisted on its own.
                    roleValue.Update();
                    roleValue.Checkin();
                }

                // Projects at UpgradeVersion 10 or lower also get their non-system and system user
                // variables marked persistent; projects at 11 skip this.
                if (upgradeVersion <= 10 && (!variable.IsSystemVariable || variable.IsSystemUserVariable))
                {
                    variable.IsPersistent = true;
                    variable.Update();
                }

                progress.NextStep(Resources.Strings.Msg_CurrentProgress);
            }

            EmitMessage(ConvertorMessageLevel.EndPhase, Resources.Strings.Msg_UpdatingVariables);
            return true;
        }

        /// <summary>
        /// Rewrites every global OLAP list into a current ListModel. Server lists are updated from
        /// their XML, and client lists stored as a Stream are converted through ConvertClientList
        /// and ConvertList. Lists with no definition are collected and deleted after the loop, so
        /// oss.Lists is not changed while it is being enumerated.
        /// </summary>
        private bool UpdateProjectLists(IOlapSubSystem oss)
        {
            progress.NextPhase(Resources.Strings.Msg_UpdatingLists, Resources.Strings.Msg_CurrentProgress,
                               oss.Lists.Count);
            EmitMessage(ConvertorMessageLevel.StartPhase, Resources.Strings.Msg_UpdatingLists);

            List<IGlobalList> corruptedLists = new List<IGlobalList>();

            foreach (IGlobalList list in oss.Lists)
            {
                ProjectList projectList = list as ProjectList;
                // Every list in the collection is expected to be a ProjectList; any other kind
                // aborts the whole conversion through the exception handler in Convert.
                if (projectList == null)
                    throw new InvalidOperationException();

                // Type is compared for equality with the full flag combination, so a list carrying
                // any extra flag takes neither branch and only goes through UpdateListIDs and
                // Update.
                if (list.Type == (ListType.Olap | ListType.Server | ListType.Global))
                {
                    string xml = projectList.XML;
                    if (string.IsNullOrEmpty(xml))
                    {
                        EmitMessage(ConvertorMessageLevel.Warning, "Corrupted list '{0}' detected which has no XML definition. It will be removed from repository.", list.UniqueName);
                        corruptedLists.Add(list);
                        progress.NextStep(Resources.Strings.Msg_CurrentProgress);
                        // A server list without XML skips UpdateListIDs and Update and is only
                        // deleted later.
                        continue;
                    }

                    // Passing true is the UpdateVersion argument that UpdateListXML takes from
                    // ListData.UpdateVersion.
                    ListDefinitionUpdater.UpdateServerList(ref xml, true, 
                        ListDefinitionUpdater.SourceConvertor.V52);
                    list.Model = ListModel.Deserialize(xml);
                }

                if (list.Type == (ListType.Olap | ListType.Client | ListType.Global))
                {
                    // A client list without a Stream is already in model form. If its XML is also
                    // empty it is queued for deletion, but unlike the server case it still goes
                    // through UpdateListIDs and Update below.
                    if (projectList.Stream == null)
                    {
                        if (string.IsNullOrEmpty(projectList.XML))
                        {
                            EmitMessage(ConvertorMessageLevel.Warning, "Corrupted list '{0}' detected which has no XML definition. It will be removed from repository.", list.UniqueName);
                            corruptedLists.Add(list);
                        }
                        list.Model = list.Model;
                    }
                    else
                    {
                        ListData data = ConvertClientList(list as IClientOlapList);
                        ListModel model = ConvertList(data);
                        
                        // The list is checked out before its Stream is cleared and its model
                        // replaced, so the changes are written by list.Update.
                        list.CheckOut();
                        projectList.Stream = null;
                        // A client list that ConvertList turned into a relational model also has
                        // its stored type changed to RelationalList.
                        if (model is RelationalListModel)
                            projectList.ProjectListTypeEnum = EProjectListType.RelationalList;
                        list.Model = model;
                    }
                }

                // Failing here or in Update returns at once, so corrupted lists gathered so far
                // are not deleted.
                if (!UpdateListIDs(list))
                {
                    EmitMessage(ConvertorMessageLevel.Error, "Update of definition of list '{0}' failed.", list.UniqueName);
                    return false;
                }

                if (!list.Update())
                    return false;

                progress.NextStep(Resources.Strings.Msg_CurrentProgress);
            }

            try
            {
                // Deletion runs only after every list has been processed; an exception here fails
                // the phase.
                foreach(IGlobalList list in corruptedLists)
                    list.Delete();
            }
            catch (Exception e)
            {
                EmitMessage(ConvertorMessageLevel.Error, "Failed to remove corrupted lists.\n{0}", e);
                return false;
            }

            EmitMessage(ConvertorMessageLevel.EndPhase, Resources.Strings.Msg_UpdatingLists);
            return true;
        }

        /// <summary>
        /// Resolves formula unique names in the list model to stored formula text. It returns false
        /// only when a formula is found while running in a client application, which cannot resolve
        /// them.
        /// </summary>
        private bool UpdateListIDs(IList list)
        {
            IListModelScanner scanner = list.Model.GetScanner(false, null);

            foreach (TypedBase holder in scanner.Formulas)
            {
                // Holders without a FormulaUName are left unchanged, which also guarantees the
                // index [0] below has a character to read.
                if (!string.IsNullOrEmpty(holder.FormulaUName))
                {
                    if (context.Context.ApplicationInfo.Type == ApplicationType.Client)
                    {
                        EmitMessage(ConvertorMessageLevel.Error, Resources.Strings.Error_ListDefinitionContainsFormula,
                                    list.UniqueName);
                        return false;
                    }

                    IFormula formula = context.Context.FormulaParser.ParseUniqueName(holder.FormulaUName, null);
                    string formulaDefinition = formula.PersistentDefinition;
                    // When the parser gives no persistent definition, a name starting with '=' is
                    // treated as inline formula text and a name without it becomes a plain value.
                    // Example: "=Year(Now)" becomes the definition "Year(Now)".
                    if (string.IsNullOrEmpty(formulaDefinition))
                    {
                        if (holder.FormulaUName[0] != '=')
                        {
                            holder.Type = ValueType.Value;
                            continue;
                        }
                        formulaDefinition = holder.FormulaUName.Substring(1);
                    }

                    // The definition is written through whichever typed holder applies: string,
                    // bool or enum. Holders of any other type keep their previous value.
                    TypedString holderString = holder as TypedString;
                    if (holderString != null)
                        holderString.Value = formulaDefinition;
                    else
                    {
                        TypedBool holderBool = holder as TypedBool;
                        if (holderBool != null)
                            holderBool.StringValue = formulaDefinition;
                        else
                        {
                            TypedEnum holderEnum = holder as TypedEnum;
                            if (holderEnum != null)
                                holderEnum.StringValue = formulaDefinition;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Builds a new model from ListData. The relational flag is tested first, so it wins when
        /// both flags are set, and null is returned when neither flag is set.
        /// </summary>
        private static ListModel ConvertList(ListData data)
        {
            if ((data.ListType & ListType.Relational) == ListType.Relational)
            {
                RelationalListModel model = new RelationalListModel();
                
                model.Alias = new TypedString();
                // A leading '=' marks the alias as a formula, otherwise it is a literal value.
                // RelationalAlias must be non-empty because its first character is read.
                model.Alias.Type = (data.RelationalAlias[0] == '=') ? ValueType.Formula : ValueType.Value;
                model.Alias.Value = data.RelationalAlias;

                // The default query is set only when a query text exists, using the same '=' rule
                // as the alias.
                if (!string.IsNullOrEmpty(data.RelationalQuery))
                {
                    model.DefaultQuery.Query = new TypedString();
                    model.DefaultQuery.Query.Type = (data.RelationalQuery[0] == '=') ? ValueType.Formula : ValueType.Value;
                    model.DefaultQuery.Query.Value = data.RelationalQuery;
                }

                model.LineNumberAsIndex = new TypedBool();
                model.LineNumberAsIndex = data.RelationalIndex;
                
                return model;
            }
            if ((data.ListType & ListType.Client) == ListType.Client)
            {
                // The client list XML is deserialized as a ClientListModel, and a hierarchy name
                // is derived from the dimension name when none is stored.
                ClientListModel model = ListModel.Deserialize(data.ListXml) as ClientListModel;
                if (string.IsNullOrEmpty(model.HierarchyUName.Value))
                {
                    // A formula dimension name is copied unchanged into the hierarchy as a formula
                    // too, because its text cannot be split.
                    if (model.DimensionUName.Type == ValueType.Formula)
                    {
                        model.HierarchyUName.Type = ValueType.Formula;
                        model.HierarchyUName.Value = model.DimensionUName.Value;
                    }
                    else
                    {
                        // The literal name is split at its first backslash. Example:
                        // "Time\Calendar" gives dimension "Time" and hierarchy "Calendar", "A\B\C"
                        // gives "A" and "B\C", and "Time" with no backslash gives "Time" for both.
                        int slashIndex = model.DimensionUName.Value.IndexOf('\\');
                        model.HierarchyUName.Type = ValueType.Value;
                        if (slashIndex == -1)
                            model.HierarchyUName.Value = model.DimensionUName.Value;
                        else
                        {
                            model.HierarchyUName.Value = model.DimensionUName.Value.Substring(slashIndex + 1);
                            model.DimensionUName.Value = model.DimensionUName.Value.Substring(0, slashIndex);
                        }
                    }
                }

                return model;
            }
            return null;
        }

        /// <summary>
        /// The AS and Yukon provider IDs both map to DatabaseAliasType.AS. An unknown ID gives -1,
        /// which matches no case in UpdateDatabaseAlias's switch, so such aliases are only saved.
        /// </summary>
        private static DatabaseAliasType GetAliasType(ProjectDataSource alias)
        {
            if (alias.DatabaseProviderID == Provider_Alea)
                return DatabaseAliasType.Alea;
            if (alias.DatabaseProviderID == Provider_AS ||
                alias.DatabaseProviderID == Provider_Yukon)
                return DatabaseAliasType.AS;
            if (alias.DatabaseProviderID == Provider_BIS)
                return DatabaseAliasType.BIS;
            if (alias.DatabaseProviderID == Provider_Datalink)
                return DatabaseAliasType.DataLink;
            if (alias.DatabaseProviderID == Provider_MPC)
                return DatabaseAliasType.MPC;
            if (alias.DatabaseProviderID == Provider_Relational)
                return DatabaseAliasType.Relational;
            if (alias.DatabaseProviderID == Provider_SAP)
                return DatabaseAliasType.Sap;
            if (alias.DatabaseProviderID == Provider_TM1)
                return DatabaseAliasType.TM1;

            return (DatabaseAliasType)(-1);
        }

        /// <summary>
        /// First deletes data sources that have no alias, then converts each remaining database
        /// alias. The first alias that fails stops the phase with an error.
        /// </summary>
        private bool UpdateAliases(IOlapSubSystem oss)
        {
            progress.NextPhase(Resources.Strings.Msg_UpdatingDBAliases, Resources.Strings.Msg_CurrentProgress,
                               oss.DatabaseAliases.Count);
            EmitMessage(ConvertorMessageLevel.StartPhase, Resources.Strings.Msg_UpdatingDBAliases);

            List<ProjectDataSource> corruptedAliases = new List<ProjectDataSource>();
            // Corrupted entries are only collected here and removed in a separate loop, so
            // ProjectDataSources is not modified during enumeration.
            foreach (ProjectDataSource dataObject in (oss.Parent as Project).ProjectDataSources)
                if (dataObject.ProjectAliass.Count == 0)
                {
                    EmitMessage(ConvertorMessageLevel.Warning, "Corrupted datasource found '{0}'. It will be deleted.", dataObject.ID);
                    corruptedAliases.Add(dataObject);
                }

            try
            {
                foreach (ProjectDataSource dataObject in corruptedAliases)
                {
                    // Each data source is checked out, deleted and checked in recursively, so the
                    // deletion is committed along with its children.
                    dataObject.CheckoutRecursive(true);
                    dataObject.DeleteRecursive(true);
                    dataObject.CheckinRecursive(true);
                    progress.NextStep(Resources.Strings.Msg_CurrentProgress);
                }
            }
            catch (Exception e)
            {
                EmitMessage(ConvertorMessageLevel.Error, "Failed to remove corrupted data sources.\n{0}", e);
                return false;
            }

            // This enumeration runs after the deletions, so the removed data sources are not
            // visited.
            foreach (IDatabaseAlias alias in oss.DatabaseAliases)
            {
                if (!UpdateDatabaseAlias(alias))
                {
                    EmitMessage(ConvertorMessageLevel.Error, "Update failed for alias '{0}'.", alias.UniqueName);
                    return false;
                }
                progress.NextStep(Resources.Strings.Msg_CurrentProgress);
            }

            EmitMessage(ConvertorMessageLevel.EndPhase, Resources.Strings.Msg_UpdatingDBAliases);
            return true;
        }

        /// <summary>
        /// Moves settings from a data source's legacy XML and connection string onto the typed
        /// alias properties, then saves the alias. Aliases whose XML already has CustomVersion 1 or
        /// higher are returned as successful without changes.
        /// </summary>
        private bool UpdateDatabaseAlias(IDatabaseAlias alias)
        {
            ProjectDataSource dataObject = alias.Service<ProjectDataSource>();
            
            Guid Provider_Alea = new Guid("00397FC2-0D7B-429B-B3E7-27D4182A8699"); 
            Guid Provider_Alea_MDAL51 = new Guid("EC700708-01A5-418C-99AC-2E76AF8869C8");

            XmlLoader xml = new XmlLoader(dataObject.XML, true);
            if (xml.CustomVersion >= 1)
                return true;        // Already updated

            bool XMLADriver = false;
            // These defaults apply when the XML lacks a Common/XMLADriver or AS/LanguageIdentifier
            // element: the ODBO driver and locale 1033.
            int localeIdentifier = 1033;

            if (xml.SelectElement("Common"))
            {
                xml.ReadElement("XMLADriver", out XMLADriver);
                xml.UnselectElement();
            }
            if (xml.SelectElement("AS"))
            {
                xml.ReadElement("LanguageIdentifier", out localeIdentifier);
            }

            bool deleteProvider = false;
            // Data sources on the MDAL51 provider are moved to the Alea provider first.
            // deleteProvider records this so the Alea case below converts them to the native
            // driver.
            if (dataObject.DatabaseProvider.ID == Provider_Alea_MDAL51)
            {
                deleteProvider = true;
                dataObject.Checkout();
                dataObject.DatabaseProvider = dataObject.Root().DatabaseProviders[Provider_Alea];
            }

            switch (GetAliasType(dataObject))
            {
                case DatabaseAliasType.AS:
                    alias.Driver = XMLADriver ? ProviderDriver.XMLA : ProviderDriver.ODBO;
                    (alias.Settings as IASSettings).LanguageIdentifier = localeIdentifier;
                    break;

                case DatabaseAliasType.Relational:
                    // A relational alias must contain a NonODBOProvider element; otherwise
                    // conversion fails and the XML is shown in the error.
                    if (xml.SelectElement("NonODBOProvider"))
                    {
                        // The connection string is read before it is cleared on the data source,
                        // and the XML is reset to an empty Common section.
                        string connectionString = dataObject.ConnectionString;
                        dataObject.Checkout();
                        dataObject.XML = "<ConnectionProperties><Common/></ConnectionProperties>";
                        dataObject.ConnectionString = null;

                        IRelationalDatabaseAlias relational = alias as IRelationalDatabaseAlias;
                        
                        // The check is case-sensitive at position 0. Example: "DSN=Sales" gives
                        // the ODBC driver, no server and database "Sales", the text after the
                        // first '=', trimmed.
                        if (connectionString.IndexOf("DSN=") == 0)
                        {
                            relational.Driver = ProviderDriver.ODBC;
                            relational.ServerName = null;
                            relational.DatabaseName = connectionString.Substring(connectionString.IndexOf('=') + 1).Trim();
                            break;
                        }

                        relational.Driver = ProviderDriver.OLEDB;
                        // Aliases whose unique name contains "_COSData" only get the OLEDB driver,
                        // and their connection string is not parsed.
                        if (relational.UniqueName.IndexOf("_COSData") >= 0)
                            break;

                        IRelationalSettings settings = relational.Settings as IRelationalSettings;
                        IDatabaseAliasUserSettings userSettings = relational.DefaultUserSettings;

                        Match matchProvider = regexProvider.Match(connectionString);
                        Match matchDataSource = regexDataSource.Match(connectionString);
                        Match matchCatalog = regexCatalog.Match(connectionString);
                        Match matchUserID = regexUser.Match(connectionString);
                        Match matchPassword = regexPassword.Match(connectionString);

                        // A Provider key is required to parse the string; Data Source, Initial
                        // Catalog, User ID and Password are optional.
                        if (matchProvider != null && matchProvider.Success && matchDataSource != null && matchCatalog != null)
                        {
                            settings.Provider = matchProvider.Groups["Value"].Value.Trim();
                            
                            if (matchDataSource.Success)
                                relational.ServerName = matchDataSource.Groups["Value"].Value.Trim();
                            
                            if (matchCatalog.Success)
                                relational.DatabaseName = matchCatalog.Groups["Value"].Value.Trim();
                            else
                                relational.DatabaseName = null;

                            if (matchUserID != null && matchUserID.Success)
                            {
                                userSettings.RememberUserName = true;
                                userSettings.UserName = matchUserID.Groups["Value"].Value.Trim();
                            }
                            
                            if (matchPassword != null && matchPassword.Success)
                            {
                                // When the string contains the Jet database password key, the
                                // password pattern would have matched that key, so no password is
                                // stored and matchPassword is cleared to keep the key in
                                // CustomProperties.
                                if (connectionString.IndexOf("Jet OLEDB:Database Password", StringComparison.InvariantCultureIgnoreCase) < 0)
                                {
                                    userSettings.RememberPassword = true;
                                    userSettings.Password = matchPassword.Groups["Value"].Value.Trim();
                                }
                                else
                                    matchPassword = null;
                            }

                            // Example: "Provider=P;Data Source=srv;Initial Catalog=db;Timeout=5"
                            // gives provider P, server srv, database db and custom properties
                            // "Timeout=5".
                            connectionString = regexProvider.Replace(connectionString, "");
                            connectionString = regexDataSource.Replace(connectionString, "");
                            connectionString = regexCatalog.Replace(connectionString, "");
                            connectionString = regexUser.Replace(connectionString, "");
                            if (matchPassword != null)
                                connectionString = regexPassword.Replace(connectionString, "");

                            settings.CustomProperties = connectionString;
                        }
                        else
                        {
                            EmitMessage(ConvertorMessageLevel.Warning, 
                                "Unable to decipher connection string for database alias '{0}'. Converting to custom alias.", 
                                relational.UniqueName);
                            // Without a Provider key the whole original string is kept as a custom
                            // connection string.
                            relational.Driver = ProviderDriver.Custom;
                            settings.CustomConnectionString = connectionString;
                        }
                    }
                    else
                    {
                        EmitMessage(ConvertorMessageLevel.Error, "XML definition of relational alias is incorrect. Definition was: '{0}'", dataObject.XML);
                        return false;
                    }
                    break;

                case DatabaseAliasType.Alea:
                    if (deleteProvider)
                    {
                        // A native alias needs a NonODBOProvider element whose DatabaseName has
                        // the form server/database.
                        if (xml.SelectElement("NonODBOProvider"))
                        {
                            string database;
                            xml.ReadElement("DatabaseName", out database);
                            xml.UnselectElement();
                            
                            dataObject.Checkout();
                            dataObject.XML = "<ConnectionProperties><Common/></ConnectionProperties>";
                            alias.Driver = ProviderDriver.Native;

                            // The slash must not be the first character. Example: "srv/db" gives
                            // server "srv" and database "db", while "db" or "/db" fails with an
                            // error.
                            int index = database.IndexOf('/');
                            if (index > 0)
                            {
                                alias.ServerName = database.Substring(0, index).Trim();
                                alias.DatabaseName = database.Substring(index + 1).Trim();
                            }
                            else
                            {
                                EmitMessage(ConvertorMessageLevel.Error, "XML definition of Alea native alias is incorrect. Database was: '{0}'", database);
                                return false;
                            }
                        }
                        else
                        {
                            EmitMessage(ConvertorMessageLevel.Error, "XML definition of Alea native alias is incorrect. Definition was: '{0}'", dataObject.XML);
                            return false;
                        }
                    }
                    else
                        alias.Driver = ProviderDriver.ODBO;
                    break;
            }

            IDatabaseAliasSettings settings2 = alias.Settings;

            // Every path that gets past the CustomVersion check and is not rejected in the switch
            // ends here, so the converted alias is saved and Update's result becomes the method's
            // result.
            return alias.Update();
        }
        #endregion
    }
}

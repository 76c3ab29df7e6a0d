/*
 * Reads two SharePoint lists in the site collection's root web and turns them into lookup
 * dictionaries keyed by entity type and logical-id prefix. One list holds standard entity types,
 * each of which gets a translated display text from the resource file. The other maps an
 * application entity type under a logical-id prefix to a standard type. GetEntitiesInformation
 * builds the dictionaries from every row through GetEntityInformation, while
 * GetRequestedEntitiesInformation resolves only the requested entities through
 * GetEntityInformationForSpecificEntities. Every method reads SPContext.Current, so each one needs
 * a SharePoint request context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System.Web;

namespace Dorveren.CompanyOn.Core
{
    /// <summary>
    /// EntityType holds the StringToLower form of the type. EntityTypeDescription gets that same
    /// form in GetStandardEntityTypes but the secondary-column value in
    /// GetEntityInformationForSpecificEntities. TranslatedEntityType is the resource text or its
    /// fallback.
    /// </summary>
    public struct DorverenStandardEntityTypes
    {
        public string EntityType;
        public string EntityTypeDescription;
        public string TranslatedEntityType;

        public DorverenStandardEntityTypes(string entityType, string entityTypeDescription, string translatedEntityType)
        {
            this.EntityType = entityType;
            this.EntityTypeDescription = entityTypeDescription;
            this.TranslatedEntityType = translatedEntityType;
        }
    }

    /// <summary>
    /// Links an application entity type under a logical-id prefix to a standard entity type.
    /// Because this is a struct, a FirstOrDefault miss returns an instance whose fields are all
    /// null, and callers test for that through DorverenEntityType.
    /// </summary>
    public struct DorverenApplicationEntityType
    {
        public string LogicalIdPrefix;
        public string ApplicationEntityType;
        public string DorverenEntityType;

        public DorverenApplicationEntityType(string logicalIdPrefix, string applicationEntityType, string dorverenEntityType)
        {
            this.LogicalIdPrefix = logicalIdPrefix;
            this.ApplicationEntityType = applicationEntityType;
            this.DorverenEntityType = dorverenEntityType;
        }
    }

    /// <summary>
    /// Pairs the two lists that the Entities methods build. GetEntityInformation and
    /// GetEntityInformationForSpecificEntities fill it through its fields, not through this
    /// constructor.
    /// </summary>
    public struct CombinedEntityInformation
    {
        public List<DorverenStandardEntityTypes> StandardEntityTypes;
        public List<DorverenApplicationEntityType> ApplicationSpecificEntityTypes;

        public CombinedEntityInformation(List<DorverenStandardEntityTypes> _lstStandardTypes, 
            List<DorverenApplicationEntityType> _lstApplicationEntityTypes)
        {
            this.StandardEntityTypes = _lstStandardTypes;
            this.ApplicationSpecificEntityTypes = _lstApplicationEntityTypes;
        }
    }

    public class RequestEntityInformation
    {
        public List<EntityInformation> EntityInformation = new List<EntityInformation>();
    }

    public class RequestInformation
    {
        private List<EntityInformation> EntityInformation = new List<EntityInformation>();
    }

    /// <summary>
    /// Outside Entities this is the class the name resolves to; inside Entities the nested class of
    /// the same shape takes precedence.
    /// </summary>
    public class EntityInformation
    {
        public string ApplicationEntity { set; get; }
        public string LogicalIdPrefix { set; get; }
    }

    /// <summary>
    /// The methods here neither read nor assign the public list fields; every call reads the
    /// SharePoint lists again.
    /// </summary>
    public class Entities
    {
        public List<DorverenStandardEntityTypes> lstStandardTypes;
        public List<DorverenApplicationEntityType> lstApplicationEntityTypes;

        /// <summary>
        /// Returns one entry per row of the mapping list. The application type and Dorveren type
        /// are run through StringToLower, while the prefix is kept as stored. A missing list gives
        /// an empty result, and any exception is logged and the rows read so far are returned.
        /// </summary>
        private List<DorverenApplicationEntityType> GetApplicationEntityTypes()
        {
            List<DorverenApplicationEntityType> lstApplicationEntityTypes = new List<DorverenApplicationEntityType>();

            try
            {
                //Get the site collection object 
                SPWeb _web = SPContext.Current.Site.RootWeb;
                //check exist or not on the site collection
                SPList _Entitymanagermaplist = _web.Lists.Cast<SPList>()
                    .FirstOrDefault(list => list.Title == Constants.DorverenBusinessContextEntityTypeMapping);

                if (_Entitymanagermaplist != null)
                {
                    SPQuery spQuery = new SPQuery();
                    // Limits the query to the three columns read below. These are internal column
                    // names, in which _x0020_ stands for a space.
                    spQuery.ViewFields = "<FieldRef Name='Dorveren_x0020_Entity_x0020_Type' />"
                                                + "<FieldRef Name='Application_x0020_Entity_x0020_T' />"
                                                + "<FieldRef Name='Logical_x0020_Id_x0020_Prefix' />";
                    spQuery.ViewFieldsOnly = true;

                    string dorverenEntityType = string.Empty;

                    // A DataTable gives DBNull for empty cells, and DBNull's ToString is the empty
                    // string, so empty columns become empty strings instead of failing.
                    var entities = _Entitymanagermaplist.GetItems(spQuery).GetDataTable();

                    if (entities != null)
                    {
                        foreach (System.Data.DataRow listItem in entities.Rows)
                        {
                            dorverenEntityType = Utilities.StringToLower(listItem[
                                columnName: "Dorveren_x0020_Entity_x0020_Type"].ToString());
                            lstApplicationEntityTypes.Add(new DorverenApplicationEntityType(
                                logicalIdPrefix: listItem[columnName: "Logical_x0020_Id_x0020_Prefix"].ToString(),
                                applicationEntityType: Utilities.StringToLower(
                                    listItem[columnName: "Application_x0020_Entity_x0020_T"].ToString()),
                                dorverenEntityType: dorverenEntityType));
                        }
                    }
                }
            }
            catch (Exception operationException)
            {
                Logger.LogToOperations(operationException, "Error occured while populating the Dorveren Application Specific Entity Types",
                    0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            return lstApplicationEntityTypes;
        }

        /// <summary>
        /// Returns one entry per row of the standard types list. EntityType and the description
        /// both take the StringToLower form of the type column, and the translated text comes from
        /// the resource file with a fallback chosen below. A null type column makes ToString throw;
        /// the catch logs it and returns the entries added so far.
        /// </summary>
        private List<DorverenStandardEntityTypes> GetStandardEntityTypes()
        {
            List<DorverenStandardEntityTypes> lstStandardTypes = new List<DorverenStandardEntityTypes>();

            try
            {
                //Get the site collection object 
                SPWeb _web = SPContext.Current.Site.RootWeb;
                //check exist or not on the site collection
                SPList _standardEntityTypes = _web.Lists.Cast<SPList>()
                    .FirstOrDefault(list => list.Title == Constants.DorverenBusinessContextStandardEntityTypes);

                string resourceValue = string.Empty;
                string entityType = string.Empty;
                string dorverenEntityType = string.Empty;
                string translatedEntityType = string.Empty;
                string otherLanguageExists = string.Empty;
                string finalDorverenEntityType = string.Empty;
                string entityColType = string.Empty;
                if (_standardEntityTypes != null)
                {
                    SPQuery spQuery = new SPQuery();
                    spQuery.ViewFields = "<FieldRef Name='Dorveren_x0020_Entity_x0020_Type' />"
                                                + "<FieldRef Name='Dorveren_x0020_Entity_x0020_Type_x0' />";
                    spQuery.ViewFieldsOnly = true;
                    SPListItemCollection entities = _standardEntityTypes.GetItems(spQuery);

                    foreach (SPListItem listItem in entities)
                    {
                        entityColType = listItem["Dorveren_x0020_Entity_x0020_Type"].ToString();
                        dorverenEntityType = Utilities.StringToLower(entityColType);

                        // The fallback runs in this order: the secondary column when it is
                        // non-null and non-empty, then the StringToLower type, then the raw type
                        // column. For example, type "Customer" with a null secondary column uses
                        // the StringToLower form as the default text.
                        otherLanguageExists = listItem["Dorveren_x0020_Entity_x0020_Type_x0"] != null ? listItem[
                            "Dorveren_x0020_Entity_x0020_Type_x0"].ToString() : dorverenEntityType;
                        if (string.IsNullOrEmpty(value: otherLanguageExists))
                        {
                            //If otherLanguageExist is null 
                            //then set finalDorverenEntityType to dorverenEntityType
                            finalDorverenEntityType = dorverenEntityType;
                        }
                        else
                        {
                            //Otherwise set finalDorverenEntityType to otherLanguageExists
                            finalDorverenEntityType = otherLanguageExists;
                        }

                        if (string.IsNullOrEmpty(value: finalDorverenEntityType))
                        {
                            //If finalDorverenEntityType is null or empty
                            //assign it to entityType, the value taken from Dorveren_x0020_Entity_x0020_Type
                            finalDorverenEntityType = entityColType;
                        }

                        //The resource file value is used when it exists, otherwise finalDorverenEntityType
                        resourceValue = Utilities.GetLocalizedStringWithDefault(
                            key: "$Resources:Shell_StandardEntityTypes_" + entityColType,
                            resourceFile: Constants.CompanyOnResourceFile,
                            defaultValue: finalDorverenEntityType);

                        translatedEntityType = resourceValue;

                        //Entities of type Standard
                        lstStandardTypes.Add(new DorverenStandardEntityTypes(entityType: dorverenEntityType, entityTypeDescription: dorverenEntityType,
                            translatedEntityType: translatedEntityType));
                    }
                }
            }
            catch (Exception standardEntityException)
            {
                Logger.LogToOperations(standardEntityException, "Error Fetching the Standard Entity Types", 0,
                    EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            return lstStandardTypes;
        }

        /// <summary>
        /// Reads both lists in full. Each reader catches and logs its own errors, so a failure in
        /// one still leaves the other list filled.
        /// </summary>
        public CombinedEntityInformation GetEntityInformation()
        {
            CombinedEntityInformation entityInformation = new CombinedEntityInformation
            {
                StandardEntityTypes = GetStandardEntityTypes(),
                ApplicationSpecificEntityTypes = GetApplicationEntityTypes()
            };

            return entityInformation;
        }

        /// <summary>
        /// For each requested entity, first looks for a standard type whose name equals the
        /// requested application entity, compared through StringToLower; a hit adds only a standard
        /// entry. Otherwise it finds mapping rows that match both prefix and application type, and
        /// records the application entry plus the standard type it maps to. Both lists are fetched
        /// by the name indexer outside any try, so a missing list throws to the caller.
        /// </summary>
        public CombinedEntityInformation GetEntityInformationForSpecificEntities(
            List<EntityInformation> entlst)
        {
            CombinedEntityInformation entityInformation = new CombinedEntityInformation();
            List<DorverenApplicationEntityType> lstApplicationEntityTypes = new List<DorverenApplicationEntityType>();
            List<DorverenStandardEntityTypes> lstStandardTypes = new List<DorverenStandardEntityTypes>();

            string appEntityType = string.Empty;
            string appLogicalIdPrefix = string.Empty;

            SPWeb _web = SPContext.Current.Site.RootWeb;
            SPList _standardEntityTypes = _web.Lists[Constants.DorverenBusinessContextStandardEntityTypes];
            SPList _entityMapping = _web.Lists[Constants.DorverenBusinessContextEntityTypeMapping];

            string finalDorverenEntityType = string.Empty;
            string translatedEntityType = string.Empty;
            // Items is read inside this loop, so both lists are queried again for every entry in
            // entlst.
            foreach (EntityInformation entity in entlst)
            {
                string otherLanguageColValue = string.Empty;
                appEntityType = entity.ApplicationEntity;
                appLogicalIdPrefix = entity.LogicalIdPrefix;



                //Standard Entity Type
                var entities_stdmaping = _standardEntityTypes.Items.Cast<SPListItem>().AsEnumerable().Where(listItem =>
                    listItem["Dorveren_x0020_Entity_x0020_Type"] != null
                    && Utilities.StringToLower(listItem["Dorveren_x0020_Entity_x0020_Type"].ToString()) == Utilities.StringToLower(appEntityType));

                // Only the first matching row is used: the inner test repeats the Where filter, so
                // it holds for that row and the break follows. The continue then skips the
                // mapping-list lookup for this entity.
                if (entities_stdmaping.Count() > 0)
                {
                    foreach (SPListItem entrytype in entities_stdmaping)
                    {
                        if (Utilities.StringToLower(entrytype["Dorveren_x0020_Entity_x0020_Type"].ToString()).Equals(Utilities.StringToLower(appEntityType)))
                        {
                            finalDorverenEntityType = string.Empty;
                            translatedEntityType = string.Empty;
                            string entityType = entrytype["Dorveren_x0020_Entity_x0020_Type"].ToString();

                            // This is the same fallback chain as in GetStandardEntityTypes, but it
                            // is seeded with the requested name. For example, a request for
                            // "customer" against a row with a null secondary column gives
                            // "customer" as both the default text and the description.
                            otherLanguageColValue = entrytype["Dorveren_x0020_Entity_x0020_Type_x0"] != null ? entrytype["Dorveren_x0020_Entity_x0020_Type_x0"].ToString() : appEntityType;

                            if (string.IsNullOrEmpty(value: otherLanguageColValue))
                            {
                                //If otherLanguageExist is null 
                                //then set finalDorverenEntityType to dorverenEntityType
                                finalDorverenEntityType = appEntityType;
                            }
                            else
                            {
                                //Otherwise set finalDorverenEntityType to otherLanguageExists
                                finalDorverenEntityType = otherLanguageColValue;
                            }

                            if (string.IsNullOrEmpty(value: finalDorverenEntityType))
                            {
                                //If finalDorverenEntityType is null or empty
                                //assign it to entityType, the value taken from Dorveren_x0020_Entity_x0020_Type
                                finalDorverenEntityType = entityType;
                            }

                            translatedEntityType = Utilities.GetLocalizedStringWithDefault(
                                key: "$Resources:Shell_StandardEntityTypes_" + entityType,
                                resourceFile: Constants.CompanyOnResourceFile,
                                defaultValue: finalDorverenEntityType);


                            // EntityType is the StringToLower form of the requested name. The
                            // description is the secondary-column value, or the requested name
                            // when that column is null.
                            lstStandardTypes.Add(new DorverenStandardEntityTypes(
                                Utilities.StringToLower(appEntityType),
                                otherLanguageColValue,
                                translatedEntityType));

                            break;
                        }
                    }
                    continue;
                }



                var entities_brctxmapping = _entityMapping.Items.Cast<SPListItem>().AsEnumerable().Where(listItem =>
                    (listItem["Logical_x0020_Id_x0020_Prefix"] != null && listItem["Application_x0020_Entity_x0020_T"] != null)
                    && Utilities.StringToLower(listItem["Logical_x0020_Id_x0020_Prefix"].ToString()) == Utilities.StringToLower(appLogicalIdPrefix)
                    && Utilities.StringToLower(listItem["Application_x0020_Entity_x0020_T"].ToString()) == Utilities.StringToLower(appEntityType));

                // With no mapping row, the entity is still recorded with an empty Dorveren type
                // and with its prefix and type run through StringToLower, so
                // GetRequestedEntitiesInformation can still find it.
                if (entities_brctxmapping.Count() == 0)
                {
                    lstApplicationEntityTypes.Add(new DorverenApplicationEntityType(
                        logicalIdPrefix: Utilities.StringToLower(appLogicalIdPrefix),
                        applicationEntityType: Utilities.StringToLower(appEntityType),
                        dorverenEntityType: string.Empty));
                }

                // Only the first matching row is handled, because every path through the body ends
                // in break.
                foreach (SPListItem listItem in entities_brctxmapping)
                {
                    // The Dorveren type column is a lookup field here. SPFieldLookupValue parses
                    // its "id;#value" text, and LookupValue is the display value.
                    var fieldValue = new SPFieldLookupValue(listItem["Dorveren_x0020_Entity_x0020_Type"].ToString());
                    String entityType = fieldValue.LookupValue;

                    lstApplicationEntityTypes.Add(new DorverenApplicationEntityType(
                        logicalIdPrefix: listItem["Logical_x0020_Id_x0020_Prefix"].ToString(),
                        applicationEntityType: Utilities.StringToLower(listItem["Application_x0020_Entity_x0020_T"].ToString()),
                        dorverenEntityType: Utilities.StringToLower(entityType)));

                    // If lstStandardTypes already holds the mapped type, the application entry
                    // above is kept and no second standard entry is added. A default struct has a
                    // null EntityType, so the null test detects a miss.
                    DorverenStandardEntityTypes dorverenStdTypes = lstStandardTypes
                        .FirstOrDefault(o => Utilities.StringToLower(o.EntityType).Equals(Utilities.StringToLower(entityType)));

                    if (dorverenStdTypes.EntityType != null)
                        break;

                    otherLanguageColValue = string.Empty;
                    translatedEntityType = Utilities.GetLocalizedStringWithDefault(
                        key: "$Resources:Shell_StandardEntityTypes_" + entityType,
                        resourceFile: Constants.CompanyOnResourceFile,
                        defaultValue: entityType);

                    // The resource lookup returns entityType itself when no resource exists, and
                    // only then is the translated text taken from the standard list's secondary
                    // column, falling back to entityType. If the mapped type has no row in the
                    // standard list, the translated text stays entityType and the description
                    // stays empty.
                    if (translatedEntityType.Equals(entityType))
                    {
                        var standard_entities_brctxmapping = _standardEntityTypes.Items.Cast<SPListItem>()
                            .AsEnumerable().Where(standardItem =>
                            (standardItem["Dorveren_x0020_Entity_x0020_Type"] != null)
                            && Utilities.StringToLower(standardItem["Dorveren_x0020_Entity_x0020_Type"].ToString()) == Utilities.StringToLower(entityType));

                        foreach (SPListItem stditem in standard_entities_brctxmapping)
                        {
                            otherLanguageColValue = stditem["Dorveren_x0020_Entity_x0020_Type_x0"] != null ? stditem["Dorveren_x0020_Entity_x0020_Type_x0"].ToString() : entityType;

                            finalDorverenEntityType = string.Empty;

                            if (string.IsNullOrEmpty(value: otherLanguageColValue)) 
                            {
                                finalDorverenEntityType = entityType;
                            }
                            else
                            {
                                finalDorverenEntityType = otherLanguageColValue;
                            }

                            if (string.IsNullOrEmpty(value: finalDorverenEntityType))
                            {
                                finalDorverenEntityType = entityType;
                            }

                            translatedEntityType = finalDorverenEntityType;
                            break;
                        }
                    }
                    // The mapped standard type is added even when the standard list has no row for
                    // it.
                    lstStandardTypes.Add(new DorverenStandardEntityTypes(
                        Utilities.StringToLower(entityType), 
                        otherLanguageColValue,
                        translatedEntityType));
                    break;
                }
            }

            entityInformation.StandardEntityTypes = lstStandardTypes;
            entityInformation.ApplicationSpecificEntityTypes = lstApplicationEntityTypes;

            return entityInformation;
        }

        /// <summary>
        /// Builds the dictionaries only for entlst. A request that matches a standard type goes
        /// into standardEntities; otherwise its mapping goes under its StringToLower prefix, and
        /// the mapped standard type, when found, also goes into standardEntities. Each entity has
        /// its own try, so a failure is logged and the loop moves on. For example, requesting the
        /// same standard type twice adds it once, and the second Add throws an ArgumentException
        /// that is logged.
        /// </summary>
        public DorverenEntities GetRequestedEntitiesInformation(List<EntityInformation> entlst)
        {
            DorverenEntities entitiesInformation = new DorverenEntities();

            Dictionary<string, StandardEntityDetails> standardEntities = new Dictionary<string, StandardEntityDetails>();
            Dictionary<string, Dictionary<string, string>> applicationSpecEntities = 
                new Dictionary<string, Dictionary<string, string>>();

            // This call sits outside the per-entity try, so its exceptions reach the caller.
            CombinedEntityInformation entityInformation = GetEntityInformationForSpecificEntities(entlst);

            foreach (EntityInformation ent in entlst)
            {
                try
                {
                    bool addApplicationEntity = false;
                    DorverenStandardEntityTypes reqStandardEntity = entityInformation.StandardEntityTypes
                        .FirstOrDefault(i => Utilities.StringToLower(i.EntityType).Equals(Utilities.StringToLower(ent.ApplicationEntity)));
                    if (reqStandardEntity.EntityType != null)
                    {
                        standardEntities.Add(
                            reqStandardEntity.EntityType,
                            new StandardEntityDetails(translatedText: reqStandardEntity.TranslatedEntityType));
                        addApplicationEntity = true;
                    }

                    if (!addApplicationEntity)
                    {
                        // The prefix is compared with ToLower against the stored value: mapped
                        // entries keep the list's prefix casing, and unmapped ones hold the
                        // StringToLower form. A null requested prefix throws here and is caught by
                        // the per-entity catch.
                        DorverenApplicationEntityType application = entityInformation.ApplicationSpecificEntityTypes
                            .FirstOrDefault(i => i.LogicalIdPrefix.ToLower().Equals(ent.LogicalIdPrefix.ToLower()) && 
                            i.ApplicationEntityType.ToLower().Equals(ent.ApplicationEntity.ToLower()));
                        // Unmapped entries carry an empty, not null, Dorveren type, so they pass
                        // this test and are stored with an empty value.
                        if (application.DorverenEntityType != null)
                        {
                            if (!applicationSpecEntities.ContainsKey(Utilities.StringToLower(application.LogicalIdPrefix)))
                            {
                                // TryGetValue returns the dictionary just stored, so the Add below
                                // fills the instance held in applicationSpecEntities. The new
                                // dictionary first assigned to appEntities is replaced by the out
                                // value.
                                applicationSpecEntities.Add(Utilities.StringToLower(application.LogicalIdPrefix), new Dictionary<string, string>());

                                Dictionary<string, string> appEntities = new Dictionary<string, string>();
                                applicationSpecEntities.TryGetValue(Utilities.StringToLower(application.LogicalIdPrefix), out appEntities);
                                appEntities.Add(application.ApplicationEntityType, application.DorverenEntityType);
                            }
                            else
                            {
                                Dictionary<string, string> appEntities = new Dictionary<string, string>();
                                applicationSpecEntities.TryGetValue(Utilities.StringToLower(application.LogicalIdPrefix), out appEntities);
                                // Two requests with the same prefix and application type make this
                                // Add throw; the catch logs it and that entity is skipped.
                                appEntities.Add(application.ApplicationEntityType, application.DorverenEntityType);
                            }

                            DorverenStandardEntityTypes reqStdEntityType = entityInformation.StandardEntityTypes
                                .FirstOrDefault(i => Utilities.StringToLower(i.EntityType).Equals(Utilities.StringToLower(application.DorverenEntityType)));

                            if (reqStdEntityType.EntityType != null)
                            {
                                // If an earlier request already added the mapped type, this Add
                                // throws after the application entry above has been stored, so
                                // that entry stays.
                                standardEntities.Add(
                                    reqStdEntityType.EntityType,
                                    new StandardEntityDetails(translatedText: reqStdEntityType.TranslatedEntityType));
                            }
                        }
                    }

                }
                catch (Exception operationException)
                {
                    Logger.LogToOperations(operationException, "Error occured while fetching the entities information",
                            0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);              
                }
            }

            entitiesInformation.standardEntities = standardEntities;
            entitiesInformation.applicationSpecificEntities = applicationSpecEntities;

            return entitiesInformation;
        }

        /// <summary>
        /// Builds the full dictionaries from every row of both lists. Any exception ends the whole
        /// build, for example two standard rows with the same type or two mapping rows with the
        /// same application type under one prefix. Because the fields are assigned only at the end,
        /// the caller then gets a DorverenEntities whose dictionaries are both empty.
        /// </summary>
        public DorverenEntities GetEntitiesInformation()
        {
            DorverenEntities entitiesInformation = new DorverenEntities();

            try
            {

                Dictionary<string, StandardEntityDetails> standardEntities = new Dictionary<string, StandardEntityDetails>();
                Dictionary<string, Dictionary<string, string>> applicationSpecEntities = new Dictionary<string, Dictionary<string, string>>();

                CombinedEntityInformation entityInformation = GetEntityInformation();

                foreach (DorverenStandardEntityTypes type in entityInformation.StandardEntityTypes)
                {
                    standardEntities.Add(
                        type.EntityType,
                        new StandardEntityDetails(translatedText: type.TranslatedEntityType));
                }

                // Yields each distinct prefix exactly as stored, so prefixes that differ only in
                // case become separate keys.
                var lst = entityInformation.ApplicationSpecificEntityTypes.GroupBy(i => i.LogicalIdPrefix).Where(i => i.Count() >= 1).Select(i => i.Key);
                foreach (var i in lst)
                {
                    Dictionary<string, string> appEntities = new Dictionary<string, string>();
                    // FindAll rescans the whole list for each prefix, using the same
                    // case-sensitive Equals as the grouping.
                    var list = entityInformation.ApplicationSpecificEntityTypes.FindAll(s => s.LogicalIdPrefix.Equals(i));
                    
                    foreach (DorverenApplicationEntityType dorverenApp in list)
                    {
                        appEntities.Add(dorverenApp.ApplicationEntityType, dorverenApp.DorverenEntityType);
                    }

                    if (appEntities.Count > 0)
                    {
                        applicationSpecEntities.Add(i, appEntities);
                    }
                }

                entitiesInformation.standardEntities = standardEntities;
                entitiesInformation.applicationSpecificEntities = applicationSpecEntities;
            }
            catch (Exception operationException)
            {
                Logger.LogToOperations(operationException, "Error occured while fetching the entities information",
                    0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            return entitiesInformation;
        }

        /// <summary>
        /// standardEntities maps a standard type to its display text. applicationSpecificEntities
        /// maps a prefix to a map from application entity type to standard type. Both start empty,
        /// so a failed build still returns empty dictionaries rather than null.
        /// </summary>
        public class DorverenEntities
        {
            public Dictionary<string, StandardEntityDetails> standardEntities = new Dictionary<string, StandardEntityDetails>();
            public Dictionary<string, Dictionary<string, string>> applicationSpecificEntities = new Dictionary<string, Dictionary<string, string>>();
        }

        public class StandardEntityDetails
        {
            /// <summary>
            /// Holds the translated display text passed to the constructor.
            /// </summary>
            public string DN { get; set; }

            public StandardEntityDetails(string translatedText)
            {
                this.DN = translatedText;
            }
        }

        /// <summary>
        /// Inside Entities, the name EntityInformation resolves to this nested class, so the
        /// request methods take lists of it rather than of the namespace-level class of the same
        /// shape.
        /// </summary>
        public class EntityInformation
        {
            public string ApplicationEntity { set; get; }
            public string LogicalIdPrefix { set; get; }
        }

        public class RootObject
        {
            public List<EntityInformation> EntityInformation { set; get; }
        }
    }
}

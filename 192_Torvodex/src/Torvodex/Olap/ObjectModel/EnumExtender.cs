using System;
using System.Reflection;
using AlnoLix.Tree;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// Extension methods that join the OLAP object model's enumerations to the repository's
    /// (the identifications of its database providers, authentication types and list types).
    /// </summary>
    internal static class EnumExtender
    {
        /// <summary>
        /// The identification of the repository's database provider of the alias type;
        /// Guid.Empty for Unknown.
        /// </summary>
        internal static Guid Identification(this DatabaseAliasType type)
        {
            switch (type)
            {
                case DatabaseAliasType.AS: return new Guid("49424F6F-367E-4D30-BD00-220D0FC9ED46");
                case DatabaseAliasType.Alea: return new Guid("00397FC2-0D7B-429B-B3E7-27D4182A8699");
                case DatabaseAliasType.Sap: return new Guid("3B36F941-53C8-47E0-BC28-0AC447462F8F");
                case DatabaseAliasType.TM1: return new Guid("1B0DA7A7-EA1C-44DE-A252-692116F88DE1");
                case DatabaseAliasType.MPC: return new Guid("C87B7B46-9D59-4D99-AC4A-803EB28C57C1");
                case DatabaseAliasType.Relational: return new Guid("24124297-F06B-48E8-9BB5-E75CF894C77D");
                case DatabaseAliasType.DataLink: return new Guid("F712B947-65C9-4F66-93D5-CC55BE0D38F5");
                case DatabaseAliasType.BIS: return new Guid("69B28FB4-5895-42DF-A0CE-3647EA8FC6C7");
                default: return Guid.Empty;
            }
        }

        internal static string Caption(this DatabaseAliasType type)
        {
            switch (type)
            {
                case DatabaseAliasType.AS: return "Analysis Services";
                case DatabaseAliasType.Sap: return "SAP BW";
                default: return type.ToString();
            }
        }

        /// <summary>
        /// The identification of the repository's authentication type with the same number
        /// (DecisionWare stands where the repository has Existingconnection).
        /// </summary>
        internal static Guid Identification(this AuthenticationType type)
        {
            FieldInfo field = typeof(EDatabaseAuthenticationType).GetField(((EDatabaseAuthenticationType)(int)type).ToString());
            if (field == null)
                return Guid.Empty;
            foreach (EnumMetaIdentificationAttribute attribute in field.GetCustomAttributes(typeof(EnumMetaIdentificationAttribute), false))
                return new Guid(attribute.ID);
            return Guid.Empty;
        }

        /// <summary>
        /// The repository list type of a global list type; Unknown for any other.
        /// </summary>
        internal static EProjectListType RepositoryValue(this ListType type)
        {
            switch (type & ~ListType.Global)
            {
                case ListType.Olap | ListType.Server: return EProjectListType.OLAPList;
                case ListType.Olap | ListType.Client: return EProjectListType.onVisionClientList;
                case ListType.String: return EProjectListType.StringHierarchyList;
                case ListType.Relational: return EProjectListType.RelationalList;
                case ListType.DataLink: return EProjectListType.SerductList;
                case ListType.BIS: return EProjectListType.BISList;
                default: return EProjectListType.Unknown;
            }
        }

        internal static Guid Identification(this ListType type)
        {
            return type.RepositoryValue().Id();
        }

        /// <summary>
        /// Inverse of RepositoryValue(ListType): the repository's lists are global.
        /// </summary>
        internal static ListType ReportingValue(this EProjectListType type)
        {
            switch (type)
            {
                case EProjectListType.OLAPList:
                case EProjectListType.MDXList:
                    return ListType.Olap | ListType.Server | ListType.Global;
                case EProjectListType.onVisionClientList: return ListType.Olap | ListType.Client | ListType.Global;
                case EProjectListType.StringHierarchyList: return ListType.String | ListType.Global;
                case EProjectListType.RelationalList:
                case EProjectListType.SQLList:
                    return ListType.Relational | ListType.Global;
                case EProjectListType.SerductList: return ListType.DataLink | ListType.Global;
                case EProjectListType.BISList: return ListType.BIS | ListType.Global;
                default: return ListType.Unknown;
            }
        }
    }
}

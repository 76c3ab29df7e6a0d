/*
 * Classifies modeling hierarchies by business role, such as time, measure, accounts, currency or
 * organization.
 */
#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
    public enum EModelingHierarchyType
    {
        /// <summary>
        /// Unknown is 0, the value a default-initialized field takes; Unused (4) is a separate
        /// named member.
        /// </summary>
        Unknown = 0,
        Time = 1,
        Measure = 2,
        Other = 3,
        Unused = 4,
        Quantitative = 5,
        Accounts = 6,
        Customers = 7,
        Products = 8,
        Scenario = 9,
        Utility = 10,
        Currency = 11,
        Rates = 12,
        Channel = 13,
        Promotion = 14,
        Organization = 15,
        BillOfMaterials = 16,
        Geograhpy = 17,
    }
}

#pragma warning restore 1591

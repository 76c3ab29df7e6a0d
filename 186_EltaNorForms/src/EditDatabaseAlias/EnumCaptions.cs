/*
 * Extension methods that turn provider drivers and authentication kinds into the texts shown on
 * the alias form. The overload that takes an alias type gives a special caption for one
 * combination and otherwise uses the plain driver caption.
 */
using EltaNor.DatabaseInterfaces;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.Forms.EditDatabaseAlias
{
    /// <summary>The texts the alias form shows for drivers and authentication kinds.</summary>
    internal static class EnumCaptions
    {
        internal static string Caption(this ProviderDriver driver)
        {
            switch (driver)
            {
                case ProviderDriver.Relational_ODBC: return "ODBC";
                case ProviderDriver.Relational_OLEDB: return "OLE DB";
                case ProviderDriver.Relational_Custom: return "Custom";
                case ProviderDriver.NetProvider: return ".NET provider";
                case ProviderDriver.MultiSourcing: return "Multi-sourcing";
                case ProviderDriver.Native: return "Native";
                // A driver without a caption of its own is shown by its enum name.
                default: return driver.ToString();
            }
        }

        /// <summary>The driver's text for an alias type: multi-sourcing is MPC's own driver.</summary>
        internal static string Caption(this ProviderDriver driver, DatabaseAliasType aliasType)
        {
            // For example, MultiSourcing with an MPC alias gives "MPC", and with any other alias
            // type it gives "Multi-sourcing".
            return driver == ProviderDriver.MultiSourcing && aliasType == DatabaseAliasType.MPC ? "MPC" : driver.Caption();
        }

        internal static string Caption(this AuthenticationType authentication)
        {
            // Authentication kinds are shown by their enum member names, unchanged.
            return authentication.ToString();
        }
    }
}

/*
 * Holds caption and menu resource-key names shared by several forms, and each constant's value is
 * the same text as its own name. Keys with the Cap_ prefix name captions and those with Mnu_ name
 * menu entries.
 */
using System;

namespace AlnoLix.Admin.SnapIn.Constants
{
    /// <summary>
    /// General Constants used by multiple forms
    /// </summary>
    public class GeneralConstants
    {
        #region General

        public const string Cap_Help = "Cap_Help";
        public const string Cap_Save = "Cap_Save";
        public const string Cap_OK = "Cap_OK";
        public const string Cap_Cancel = "Cap_Cancel";

        /// <summary>
        /// There is a normal and a debug variant of the snap-in description key, so a caller can
        /// pick one of the two texts.
        /// </summary>
        public const string Cap_SnapInDescription = "Cap_SnapInDescription";
        public const string Cap_SnapInDescriptionDebug = "Cap_SnapInDescriptionDebug";

        public const string Cap_Name = "Cap_Name";
        public const string Cap_ReportingHeader = "Cap_ReportingHeader";
        public const string Cap_Description = "Cap_Description";
        public const string Cap_UserID = "Cap_UserID";
        public const string Cap_NewConnection = "Cap_NewConnection";
        public const string Cap_EditConnection = "Cap_EditConnection";
        /// <summary>
        /// Mnu_ keys sit beside their Cap_ counterparts, so a menu entry and a dialog caption for
        /// the same action can read differently.
        /// </summary>
        public const string Mnu_NewConnection = "Mnu_NewConnection";
        public const string Cap_NewReporting = "Cap_NewReporting";
        public const string Cap_Delete = "Cap_Delete";
        public const string Mnu_Delete = "Mnu_Delete";
        public const string Mnu_Properties = "Mnu_Properties";
        /// <summary>
        /// FormDWServer.Cap_ConnectionString has the same value, so both constants select the same
        /// resource string.
        /// </summary>
        public const string Cap_ConnectionString = "Cap_ConnectionString";
        public const string Cap_TestConnectionString = "Cap_TestConnectionString";
        public const string Cap_Localization = "Cap_Localization";
        public const string Cap_Permissions = "Cap_Permissions";
        public const string Cap_Projects = "Cap_Projects";
        public const string Cap_Refresh = "Cap_Refresh";
        public const string Cap_Type = "Cap_Type";
        public const string Cap_Primary = "Cap_Primary";
        public const string Cap_Status = "Cap_Status";

        public const string Cap_DynamicProperties = "Cap_DynamicProperties";

        public const string Cap_History = "Cap_History";
        public const string Cap_ImportExport = "Cap_ImportExport";

        public const string Cap_Reportings = "Cap_Reportings";
        public const string Cap_Users = "Cap_Users";

        #endregion

        /// <summary>
        /// Snapin Version number
        /// </summary>
        public const string Cap_Version = "Cap_Version";

    }
}

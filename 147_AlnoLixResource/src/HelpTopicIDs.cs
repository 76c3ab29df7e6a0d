/*
 * Holds string constants for help topic entries, in two groups marked by comment banners,
 * Administration and COS, where each value equals its identifier. Every task key in both groups
 * has a matching key with a _Description suffix. Being const, the values are copied into
 * referencing assemblies at compile time.
 */
using System;

namespace AlnoLix.Resource
{
	/// <summary>
	/// Only constants are declared, so callers read them as HelpTopicIDs.Name without an instance.
	/// </summary>
	public class HelpTopicIDs
	{
        //
        // Administration
        //
        public const String Administration_Header = "Administration_Header";
        public const String Administration_Description = "Administration_Description";
        /// <summary>
        /// In this group each task key is directly followed by its _Description key, so a new task
        /// should be added as such a pair.
        /// </summary>
        public const String Administration_Task_COS = "Administration_Task_COS";
        public const String Administration_Task_COS_Description = "Administration_Task_COS_Description";
        public const String Administration_Task_Dependencies = "Administration_Task_Dependencies";
        public const String Administration_Task_Dependencies_Description = "Administration_Task_Dependencies_Description";
        public const String Administration_Task_ApplicationLog = "Administration_Task_ApplicationLog";
        public const String Administration_Task_ApplicationLog_Description = "Administration_Task_ApplicationLog_Description";
        public const String Administration_Task_ServerLog = "Administration_Task_ServerLog";
        public const String Administration_Task_ServerLog_Description = "Administration_Task_ServerLog_Description";
        public const String Administration_Task_WebService = "Administration_Task_WebService";
        public const String Administration_Task_WebService_Description = "Administration_Task_WebService_Description";

        //
        // COS
        //
        public const String Cos_Header = "Cos_Header";
        /// <summary>
        /// Cos_DefaultViewCheckbox has no _Description partner, unlike the Cos task keys.
        /// </summary>
        public const String Cos_Description = "Cos_Description";
        public const String Cos_DefaultViewCheckbox = "Cos_DefaultViewCheckbox";
        public const String Cos_Task_Connect = "Cos_Task_Connect";
        public const String Cos_Task_Disconnect = "Cos_Task_Disconnect";
        public const String Cos_Task_PermissionManagement = "Cos_Task_PermissionManagement";
        public const String Cos_Task_RegistrationProperties = "Cos_Task_RegistrationProperties";
        
        /// <summary>
        /// The four Cos task descriptions come after all four tasks instead of beside each one;
        /// declaration order does not affect the values.
        /// </summary>
        public const String Cos_Task_Connect_Description = "Cos_Task_Connect_Description";
        public const String Cos_Task_Disconnect_Description = "Cos_Task_Disconnect_Description";
        public const String Cos_Task_PermissionManagement_Description = "Cos_Task_PermissionManagement_Description";
        public const String Cos_Task_RegistrationProperties_Description = "Cos_Task_RegistrationProperties_Description";
	}
}

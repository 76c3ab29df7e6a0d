/*
 * Maps log level, log type and configuration scope values to display captions from the localized
 * Strings_Controls and Strings_Tools resources. Each Caption overload is an extension method that
 * switches over its enum. A value not listed falls through to string.Empty instead of throwing.
 */
using System.Runtime.CompilerServices;
using ZalneZa.Repository.OldClient.Configuration;
using ZalneZa.Repository.Resources;
using AlnoLix.LogAPI;

namespace ZalneZa.Repository.OldClient {
	public static class EnumExtenders {
		
        public static string Caption(this LogLevelType type) {
			switch (type) {
				// None is shown with the Off caption.
				case LogLevelType.None: return Strings_Controls.Cap_Off;
				case LogLevelType.CriticalError: return Strings_Controls.Cap_CriticalError;
				case LogLevelType.Error: return Strings_Controls.Cap_Error;
				case LogLevelType.Warning: return Strings_Controls.Cap_Warning;
				case LogLevelType.Info: return Strings_Controls.Cap_Info;
				case LogLevelType.Debug: return Strings_Controls.Cap_Debug;
			}
			return string.Empty;
        }
        
		public static string Caption(this LogType type) {
			switch (type) {
				case LogType.TextFile: return Strings_Controls.Cap_TextFile;
				case LogType.System: return Strings_Controls.Cap_SystemEventLog;
				case LogType.CustomSink: return Strings_Controls.Cap_Log_Custom;
				case LogType.LogService: return Strings_Controls.Cap_Log_Service;
				case LogType.DebugOutput: return Strings_Controls.Cap_Debug_Output;
			}
			return string.Empty;
		}
		
		public static string Caption(this ConfigurationScope type) {
			switch (type) {
				case ConfigurationScope.User: return Strings_Tools.ConfigurationScope_User;
				case ConfigurationScope.Machine: return Strings_Tools.ConfigurationScope_Machine;
				case ConfigurationScope.Enterprise: return Strings_Tools.ConfigurationScope_Enterprise;
                case ConfigurationScope.Service: return Strings_Tools.ConfigurationScope_Service;
            }
			return string.Empty;
		}
		/// <summary>
		/// Works like the overload above, but the Enterprise and Service scopes append the given
		/// name in brackets. User and Machine ignore the name.
		/// </summary>
		public static string Caption(this ConfigurationScope type, string name) {
			switch (type) {
				case ConfigurationScope.User: return Strings_Tools.ConfigurationScope_User;
				case ConfigurationScope.Machine: return Strings_Tools.ConfigurationScope_Machine;
				// Example: with the name "Main", this gives the Enterprise caption followed by "
				// [Main]". A null name gives empty brackets.
				case ConfigurationScope.Enterprise: return string.Format("{0} [{1}]", Strings_Tools.ConfigurationScope_Enterprise, name);
                case ConfigurationScope.Service: return string.Format("{0} [{1}]", Strings_Tools.ConfigurationScope_Service, name);
            }
			return string.Empty;
		}
	}
}

/*
 * Turns log levels, log types and configuration scopes into display captions for the user
 * interface. Log values are looked up by resource key through StringResource.Singleton, while
 * scope captions come straight from Strings_Tools properties. Any value without a case yields
 * String.Empty instead of throwing.
 */
namespace AlnoLix.Tools
{
	using log = AlnoLix.LogAPI;
	using System;
	using AlnoLix.Resource;
	using QuateTo.Resources;
	using AlnoLix.Tools.Configuration;

	/// <summary>
	/// Provides extension methods for Enumerations
	/// </summary>
	public static class EnumExtenders
	{
		/// <summary>
		/// Returns the LogLevelType string representation
		/// </summary>
		public static string Caption(this log::LogLevelType type)
		{
			// A value outside the listed members, such as an integer cast to the enum, falls to
			// the default and gives an empty caption.
			switch (type)
			{
				case AlnoLix.LogAPI.LogLevelType.Off:
					return StringResource.Singleton.GetString("Cap_Off");
				case AlnoLix.LogAPI.LogLevelType.CriticalError:
					return StringResource.Singleton.GetString("Cap_CriticalError");
				case AlnoLix.LogAPI.LogLevelType.Error:
					return StringResource.Singleton.GetString("Cap_Error");
				case AlnoLix.LogAPI.LogLevelType.Warning:
					return StringResource.Singleton.GetString("Cap_Warning");
				case AlnoLix.LogAPI.LogLevelType.Info:
					return StringResource.Singleton.GetString("Cap_Info");
				case AlnoLix.LogAPI.LogLevelType.Debug:
					return StringResource.Singleton.GetString("Cap_Debug");
				default:
					return String.Empty;
			}
		}

		/// <summary>
		/// Returns the LogType string representation
		/// </summary>
		public static string Caption(this log::LogType type)
		{
			// Several keys do not follow the member names (TextFilePool reads "Cap_TextFile"), so
			// a new member needs both a case here and a matching resource key.
			switch (type)
			{
				case AlnoLix.LogAPI.LogType.TextFilePool:
					return StringResource.Singleton.GetString("Cap_TextFile");
				case AlnoLix.LogAPI.LogType.SystemEventLog:
					return StringResource.Singleton.GetString("Cap_SystemEventLog");
				case AlnoLix.LogAPI.LogType.Custom:
					return StringResource.Singleton.GetString("Cap_Log_Custom");
				case AlnoLix.LogAPI.LogType.LogService:
					return StringResource.Singleton.GetString("Cap_Log_Service");
				case AlnoLix.LogAPI.LogType.DebugOutput:
					return StringResource.Singleton.GetString("Cap_Debug_Output");
				default:
					return String.Empty;
			}
		}

		public static string Caption(this ConfigurationScope type)
		{
			switch (type)
			{
				case ConfigurationScope.User:
					return Strings_Tools.ConfigurationScope_User;
				case ConfigurationScope.Machine:
					return Strings_Tools.ConfigurationScope_Machine;
				case ConfigurationScope.Enterprise:
					return Strings_Tools.ConfigurationScope_Enterprise;
				case ConfigurationScope.Service:
					return Strings_Tools.ConfigurationScope_Service;
				default:
					return String.Empty;
			}
		}

		/// <summary>
		/// Enterprise and Service configurations are looked up by name in DWCoreConfiguration, so
		/// this overload adds the name to tell them apart, while User and Machine ignore it.
		/// </summary>
		public static string Caption(this ConfigurationScope type, string name)
		{
			switch (type)
			{
				case ConfigurationScope.User:
					return Strings_Tools.ConfigurationScope_User;
				case ConfigurationScope.Machine:
					return Strings_Tools.ConfigurationScope_Machine;
				case ConfigurationScope.Enterprise:
					// For the name "Sales" this gives the Enterprise caption followed by "
					// [Sales]"; a null name leaves the brackets empty.
					return string.Format("{0} [{1}]", Strings_Tools.ConfigurationScope_Enterprise, name);
				case ConfigurationScope.Service:
					return string.Format("{0} [{1}]", Strings_Tools.ConfigurationScope_Service, name);
				default:
					return String.Empty;
			}
		}

	}
}

/*
 * Declares two enums with no behavior of their own. Each member carries an EnumMember attribute
 * whose first argument is a string beginning with Cap_, and whose other two arguments are empty.
 */
using System.Diagnostics;

namespace AlnoLix.Global
{
	#region enums
	
	public enum LogFilterType
	{
        [EnumMember("Cap_TextFile", "", "")]
        TextFile,
        [EnumMember("Cap_SystemEventLog", "", "")]
        SystemEventLog,
        [EnumMember("Cap_Log_Custom", "", "")]
        Custom,
        [EnumMember("Cap_Debug_Output", "", "")]
        DebugOutput,
        [EnumMember("Cap_Log_Service", "", "")]
        LogServer
	}

	/// <summary>
	/// No member has an explicit value, so Off is 0 and Debug is 5. Any numeric comparison between
	/// levels depends on this declaration order.
	/// </summary>
	public enum LogLevel
	{
        [EnumMember("Cap_Off", "", "")]
        Off,
        [EnumMember("Cap_CriticalError", "", "")]
        CriticalError,
        [EnumMember("Cap_Error", "", "")]
        Error,
        [EnumMember("Cap_Warning", "", "")]
        Warning,
        [EnumMember("Cap_Info", "", "")]
        Info,
        [EnumMember("Cap_Debug", "", "")]
        Debug
	}

	#endregion

}

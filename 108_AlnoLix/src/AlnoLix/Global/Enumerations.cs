/*
 * Declares enumerations whose members carry an EnumMember attribute with three string arguments;
 * the log enums fill only the first, and the culture and database enums fill only the second and
 * third. The culture members have no explicit values, so they take 0 to 5 in declaration order,
 * and inserting a member shifts every later value.
 */
using System.Diagnostics;

namespace AlnoLix.Global {
    /// <summary>
    /// Values differ from LogType: DebugOutput is 3 here but 4 there, so convert between them by
    /// name.
    /// </summary>
    public enum LogFilterType {
        [EnumMember("Cap_TextFile", "", "")]
        TextFile = 0,
        [EnumMember("Cap_SystemEventLog", "", "")]
        SystemEventLog = 1,
        [EnumMember("Cap_Log_Custom", "", "")]
        Custom = 2,
        [EnumMember("Cap_Debug_Output", "", "")]
        DebugOutput = 3,
        [EnumMember("Cap_Log_Service", "", "")]
        LogServer = 4
    }

    /// <summary>
    /// Names and values match LogLevelType one for one, from Off at 0 to Debug at 5, so a cast by
    /// number between the two keeps the level.
    /// </summary>
    public enum LogLevel {
        [EnumMember("Cap_Off", "", "")]
        Off = 0,
        [EnumMember("Cap_CriticalError", "", "")]
        CriticalError = 1,
        [EnumMember("Cap_Error", "", "")]
        Error = 2,
        [EnumMember("Cap_Warning", "", "")]
        Warning = 3,
        [EnumMember("Cap_Info", "", "")]
        Info = 4,
        [EnumMember("Cap_Debug", "", "")]
        Debug = 5
    }

    /// <summary>
    /// Each member carries its own display name and culture code.
    /// </summary>
    public enum enumCultures {
        [EnumMember("", "English", "en")]
        English,
        [EnumMember("", "German", "de")]
        German,
        [EnumMember("", "French", "fr")]
        French,
        [EnumMember("", "Spanish", "es")]
        Spanish,
        [EnumMember("", "Italian", "it")]
        Italian,
        [EnumMember("", "Czech", "cs")]
        Cestina
    }

    public enum enumDatabaseTypes {
        [EnumMember("", "SQL Server", "SQL Server")]
        SQLServer = 0,
        [EnumMember("", "Oracle8i", "Oracle8i")]
        Oracle8i = 1,
        [EnumMember("", "Oracle9i", "Oracle9i")]
        Oracle9i = 2
    }
}

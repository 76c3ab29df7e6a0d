using System.Collections.Generic;
using System.Diagnostics;

namespace AlnoLix.Tools.Log
{
  /// <summary>
  /// List of predefined log object ids
  /// </summary>
  public enum LogDWCore
  {
    // critical errors - error level 1
    CriticalError = 1,      // application shutdown required
 
    // errors - error level 2
    Error = 2,               // serious error

    // warnings - error level 3
    Warning = 3,

    // information - error level 4
    // runtime information
    Info = 100,              // messages of an information flow 
    /// <summary>
    /// Values 100 to 199 are informational. The numbers are stored as identifiers, so existing
    /// values must never be changed.
    /// </summary>
    Debug = 101,             // messages for development only
    System = 150,           // messages of system events

    // configuration - level 5
    Configuration = 200,

    // logout - level 6
    Logout = 201,            // log the logout

    // login - level 7
    Login = 202,             // log the login
    /// <summary>
    /// Logs a login performed on behalf of another user.
    /// </summary>
    LoginAs = 203,           // log the login instead of 
    BadLogin = 204,          // failed login attempt
    Replication = 205,       // logging replications and their deadlock retries
    /// <summary>
    /// Logs each retry made after SQL Server picked the command as a deadlock victim.
    /// </summary>
    DeadlockRetry = 206,     // Deadlock retry serialized to SQL Server
    REPLICATIONContent = 207,               // content replication (export, import, transfer)
    PermissionAndSettingsReplication = 208, // replication of permissions and settings
    STARTIMPEX = 209,                       // object export and import

    /// <summary>
    /// EnterFunction and LeaveFunction are meant to be written in pairs around a call.
    /// </summary>
    EnterFunction = 300,      // log function entries
    LeaveFunction = 301,      // log function exits

    FastLoadTableCount = 400,
    FastLoadTableNotFound = 401,

    TransactionDuration = 500,    // Duration of the Transaction

    /// <summary>
    /// SqlServerCommand and SqlServerCommandFinished mark the start and end of one command; the
    /// Oracle pair at 511 and 512 does the same.
    /// </summary>
    SqlServerCommand = 501,    // started SQL Server command
    SqlServerCommandFinished = 502,   // finished SQL Server command

    OracleCommand = 511,      
    OracleCommandFinished = 512,  
   
    InsertUserSecurityFailed = 600, // failed to insert into _User when using Security Service

    TransferCOSData = 700, // Transfer of Time dimension and projects and countries to ANOTHER repository after conversion

    VFPump = 800, //Information in VFPump for a table

    // 900: space for cache management
    Cache = 900 // Logs for caching 
  }

  //--- interface ILogObject___________________________________________________
  /// <summary>
  /// Interface with a minimum set of functions a tracing tool must support to be able to log traces
  /// </summary>
  public interface ILogTest
  {
    // log a single debug message
    void LogDebug(int num, string text);
  }


  /// <summary>
  /// COnstants used to identify time measurement objects
  /// </summary>
  public static class LogConstants
  {
    /// <summary>
    /// The ID prefix added to each time measurement object's id
    /// </summary>
    public const string TimeMeasurementIdSuffix = "*";
    /// <summary>
    /// The message suffix indicating the begin of a time measurement
    /// </summary>
    public const string TimeMeasurementStart = " - starting";
    /// <summary>
    /// The message suffix indicating the end of a time measurement
    /// </summary>
    public const string TimeMeasurementEnd = " - done in ";
  }
}

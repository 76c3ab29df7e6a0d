using System;
using System.Collections.Generic;

namespace AlnoLix.ServerAPI.Log
{
    /// <summary>
    /// List of EventLog typaes which are supported.
    /// </summary>
    public enum EEventLogType
    {
        /// <summary>An error event. This event indicates a significant problem the user should know about; usually a loss of functionality or data.</summary>
        Error = 1,

        /// <summary>A warning event. This event indicates a problem that is not immediately significant, but that may signify conditions that could cause future problems.</summary>
        Warning = 2,

        /// <summary>An information event. This event indicates a significant, successful operation.</summary> 
        Info = 3,

        /// <summary>A success audit event. This event indicates a security event that occurs when an audited access attempt is successful; for example, logging on successfully.</summary>
        SuccessAudit = 4,

        /// <summary>A failure audit event. This event indicates a security event that occurs when an audited access attempt fails; for example, a failed attempt to open a file.</summary>
        FailAudit = 5
    }


    /// <summary>
    /// The mist common used attributes from DWCore eventlog table.
    /// </summary>
    /// 
    public interface IDWCoreEventLog : IDWCoreEventLogContext
    {
        /// <summary>
        /// ID which also works as an PK
        /// </summary>
        /// 
        long ID
        {
            get;
        }

        /// <summary>
        /// Event description
        /// </summary>
        /// 
        string Description
        {
            get;
        }

        /// <summary>
        /// Event type
        /// </summary>
        /// 
        EEventLogType Type
        {
            get;
        }

        /// <summary>
        /// Event source
        /// </summary>
        /// 
        string Source
        {
            get;
        }

        /// <summary>
        /// Event importance 1 - 5, 5 is the highest importance
        /// </summary>
        /// 
        int Level
        {
            get;
        }

        /// <summary>
        /// Stores the user culture as well. It is very useful when UserCulture is different from Session.Culture (Display On Demand messages).
        /// </summary>
        /// 
        string Culture
        {
            get;
        }

    }
}

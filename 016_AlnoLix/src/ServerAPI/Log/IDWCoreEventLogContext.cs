using System;

namespace AlnoLix.ServerAPI.Log
{
    /// <summary>
    /// Some additionals, the complete logcontext
    /// </summary>
    public interface IDWCoreEventLogContext
    {
        /// <summary>
        /// Name of the user who caused the event
        /// </summary>
        /// 
        string UserName
        {
            get;
        }

        /// <summary>
        /// ID of the session
        /// </summary>
        /// 
        long SessionID
        {
            get;
        }

        /// <summary>
        /// User culture
        /// </summary>
        /// 
        string UserCulture
        {
            get;
        }

        /// <summary>
        /// Application type (Viewer, Designer, Console etc.)
        /// </summary>
        /// 
        string AppType
        {
            get;
        }

    }

}

/*
 * Holds one logged event, with its id, text, type, source and level, together with the culture,
 * user, session and application type it was raised under. One constructor takes all ten values;
 * the shorter one fills the context half with fixed defaults. The private setters mean outside
 * code cannot change any value after construction, and one object serves as both the event and its
 * context.
 */
using System;

namespace AlnoLix.ServerAPI.Log
{
    [Serializable]
    public class DWCoreEventLog : IDWCoreEventLog, IDWCoreEventLogContext
    {
        public DWCoreEventLog(long id, string description, EEventLogType type, string source, int level,
           string culture, string userName, long sessionId, string userCulture, string appType)
        {
            Id = id;
            Description = description;
            Type = type;
            Source = source;
            Level = level;
            Culture = culture;
            UserName = userName;
            SessionId = sessionId;
            UserCulture = userCulture;
            AppType = appType;
        }

        /// <summary>
        /// Used when there is no user context: culture and user culture become "en", user name and
        /// app type are empty, and session id is 0.
        /// </summary>
        public DWCoreEventLog(long id, string description, EEventLogType type, string source, int level)
        {
            Id = id;
            Description = description;
            Type = type;
            Source = source;
            Level = level;
            Culture = "en";
            UserName = string.Empty;
            SessionId = 0;
            UserCulture = "en" ;
            AppType = String.Empty;
        }

        public long Id { get; private set; }
        public string Description { get; private set; }
        public EEventLogType Type { get; private set; }
        public string Source { get; private set; }
        public int Level { get; private set; }
        public string Culture { get; private set; }
        public string UserName { get; private set; }
        public long SessionId { get; private set; }
        public string UserCulture { get; private set; }
        public string AppType { get; private set; }
    }
}

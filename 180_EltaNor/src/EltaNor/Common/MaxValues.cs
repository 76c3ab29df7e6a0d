/*
 * Holds length limits for stored strings and trims a string in place to a given limit, logging a
 * warning when it does.
 */
namespace EltaNor.Common
{
    public static class MaxValues
    {
        public const int MaximumSharedStringLength = 255;
        public const int MaximumDescriptionLength = 200;
        public const int MaximumVariableValueLength = int.MaxValue;
        public const int MaximumUniqueNameLength = 50;
        public const int MaximumScheduleMessageLength = 2000;

        public static void EnsureStringMaxLength(ref string value, int maxLen, IApplicationLog log)
        {
            // A limit equal to MaximumVariableValueLength, which is int.MaxValue, means no limit.
            if (maxLen == MaximumVariableValueLength) return;

            if (value != null && value.Length > maxLen)
            {
                string msg = string.Format("Value length is bigger than {0}; string will be automatically truncated.", maxLen);
                if (log != null) log.Warning(LogId.MaxValueExceeded, msg);
                // Keeps the first maxLen characters; a null value passes unchanged.
                value = value.Remove(maxLen);
            }
        }
    }
}

namespace EltaNor.DatabaseObjectModel.Cache
{
    /// <summary>
    /// Log ids of the OLAP cache's activity messages.
    /// </summary>
    internal static class CommonLogIds
    {
        public const int CACHE_ACTIVITY_LOG_ID = (int)EltaNor.Common.LogId.Cache;
    }
}

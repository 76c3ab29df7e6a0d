namespace EltaNor.Common
{
    /// <summary>
    /// Hands out one shared instance of T per process, created on first use (callers: 183's list definition updater).
    /// </summary>
    public static class SingletonProvider<T> where T : new()
    {
        private static readonly object sync = new object();
        private static T instance;
        private static bool created;

        public static T GetInstance()
        {
            lock (sync)
            {
                if (!created)
                {
                    instance = new T();
                    created = true;
                }
                return instance;
            }
        }
    }
}

namespace ZalneZa.Repository.Metadata
{
    using System;
    using ZalneZa.Common.Application;
    using ZalneZa.Common.Utils;

    /// <summary>
    /// Utility class to perform profiling of various repository actions.
    /// </summary>
    internal static class Profiler
    {
        /// <summary>
        /// Measures time needed to execute the code block in time block provided by <see cref="IDisposable"/>.
        /// </summary>
        /// <param name="action">Profiling action to use for profiling internal log-ging.</param>
        /// <param name="eventId">The event id to use for profiling internal log-ging.</param>
        public static IDisposable Profile(string action, int eventId)
        {
            // With no usable application context or log, a no-op disposable is returned so callers
            // can always use a using block.
            if (!ApplicationContext.IsValid || ApplicationContext.Log == null)
                return new ZalneZa.Common.EasyDispose(() => { });

            // A null action falls back to a label built from the event id.
            return ApplicationContext.Log.Time(typeof(Profiler), eventId, action ?? string.Format("Event: {0}", eventId));
        }
    }
}

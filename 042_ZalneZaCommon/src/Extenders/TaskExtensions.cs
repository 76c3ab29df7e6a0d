using System;
using System.Threading.Tasks;

namespace ZalneZa.Common.Extenders
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Runs an asynchronous operation to its end on the thread pool, so a caller holding a
        /// synchronization context cannot deadlock, and rethrows its exception unwrapped.
        /// </summary>
        public static void Execute(Func<Task> operation)
        {
            Task.Run(operation).GetAwaiter().GetResult();
        }
    }
}

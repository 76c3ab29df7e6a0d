using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

using ZalneZa.Common.Validation;




namespace ZalneZa.Common.Extenders
{
    /// <summary>
    /// An awaitable object that can keep track of the current culture
    /// </summary>
    public class CultureAwaiter : INotifyCompletion
    {
        /// <summary>
        /// Keeps the caller's culture and UI culture when it is constructed, and puts them back on
        /// whatever thread resumes after the await.
        /// </summary>
        private readonly TaskAwaiter _awaiter;

        private readonly CultureInfo _culture;

        private readonly CultureInfo _cultureResource;


        /// <summary>
        /// Initializes a new instance of the <see cref="CultureAwaiter"/> class.
        /// </summary>
        /// <param name="task">The task.</param>
        public CultureAwaiter(Task task)
        {
            ArgumentValidator.IsNotNull(nameof(task), task);

            // The cultures are captured on the constructing thread, so the awaiter has to be
            // created before the await, on the thread whose culture should carry over.
            _culture = Thread.CurrentThread.CurrentCulture;
            _cultureResource = Thread.CurrentThread.CurrentUICulture;

            _awaiter = task.GetAwaiter();
        }
        
        /// <summary>
        /// Gets the awaiter.
        /// </summary>
        /// <returns>The awaiter.</returns>
        public CultureAwaiter GetAwaiter()
        {
            return this;
        }


        /// <summary>
        /// Gets a value indicating whether the asynchronous operation is completed or not.
        /// </summary>
        /// <value>True if the operation is completed, otherwise false.</value>
        public bool IsCompleted
        {
            get { return _awaiter.IsCompleted; }
        }


        /// <summary>
        /// Schedules the continuation.
        /// </summary>
        /// <param name="continuation">The continuation.</param>
        public void OnCompleted(Action continuation)
        {
            // Sets the culture before the continuation runs, because the continuation may run on a
            // thread-pool thread with a different culture.
            _awaiter.OnCompleted(() =>
            {
                SetCulture();

                continuation();
            });
        }


        /// <summary>
        /// Gets the result.
        /// </summary>
        public void GetResult()
        {
            // The culture is set even when the task faulted, so exception handlers in the caller
            // also see the caller's culture.
            SetCulture();
            _awaiter.GetResult();
        }


        /// <summary>
        /// Changes the current thread's culture; it is not put back afterwards.
        /// </summary>
        void SetCulture()
        {
            Thread.CurrentThread.CurrentCulture = _culture;
            Thread.CurrentThread.CurrentUICulture = _cultureResource;
        }
    }


    /// <summary>
    /// An awaitable object that can keep track of the current culture
    /// </summary>
    public class CultureAwaiter<T> : INotifyCompletion
    {
        /// <summary>
        /// A version for tasks with a result, keeping the caller's culture across the await in the
        /// same way.
        /// </summary>
        private readonly TaskAwaiter<T> _awaiter;

        private readonly CultureInfo _culture;

        private readonly CultureInfo _cultureResource;


        /// <summary>
        /// Initializes a new instance of the <see cref="CultureAwaiter{T}"/> class.
        /// </summary>
        /// <param name="task">The task.</param>
        public CultureAwaiter(Task<T> task)
        {
            ArgumentValidator.IsNotNull(nameof(task), task);

            // Here the awaiter is taken before the cultures, unlike the non-generic version; the
            // cultures are still read on the constructing thread.
            _awaiter = task.GetAwaiter();
            _culture = Thread.CurrentThread.CurrentCulture;
            _cultureResource = Thread.CurrentThread.CurrentUICulture;
        }


        /// <summary>
        /// Gets the awaiter.
        /// </summary>
        /// <returns>The awaiter.</returns>
        public CultureAwaiter<T> GetAwaiter()
        {
            return this;
        }


        /// <summary>
        /// Gets a value indicating whether the asynchronous operation is completed or not.
        /// </summary>
        /// <value>True if the operation is completed, otherwise false.</value>
        public bool IsCompleted
        {
            get { return _awaiter.IsCompleted; }
        }


        /// <summary>
        /// Schedules the continuation.
        /// </summary>
        /// <param name="continuation">The continuation.</param>
        public void OnCompleted(Action continuation)
        {
            _awaiter.OnCompleted(() =>
                                 {
                                     SetCulture();

                                     continuation();
                                 });
        }

        /// <summary>
        /// Gets the result.
        /// </summary>
        public T GetResult()
        {
            // Sets the culture before the result is read, so a faulted task raises its exception
            // under the caller's culture.
            SetCulture();

            return _awaiter.GetResult();
        }


        void SetCulture()
        {
            Thread.CurrentThread.CurrentCulture = _culture;
            Thread.CurrentThread.CurrentUICulture = _cultureResource;
        }
    }
}

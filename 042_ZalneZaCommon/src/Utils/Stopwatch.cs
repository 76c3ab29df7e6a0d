/*
 * Wraps System.Diagnostics.Stopwatch in a disposable object: after Dispose or finalization, every
 * timing member except ToString throws ObjectDisposedException. The _isAlive flag is the shared
 * state; the constructor sets it, Dispose(bool) clears it once, and CheckAlive tests it before
 * each call to the inner stopwatch.
 */
using System;
using System.Diagnostics;

namespace ZalneZa.Common.Utils
{
    public class Stopwatch : IDisposable
    {
        private readonly System.Diagnostics.Stopwatch _sw;

        private bool _isAlive;

        public Stopwatch()
        {
            _sw = new System.Diagnostics.Stopwatch();
            this._isAlive = true;
        }

        /// <summary>
        /// The finalizer passes false, so it only clears _isAlive and does not stop the inner
        /// stopwatch.
        /// </summary>
        ~Stopwatch()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Cleanup is already done, so the finalizer is skipped and Dispose(false) does not run
            // later.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Checking _isAlive first turns any repeated Dispose call into a no-op.
            if (this._isAlive)
            {
                if (disposing)
                {
                    this._sw.Stop();
                }
                this._isAlive = false;
            }
        }

        public bool IsRunning
        {
            get
            {
                this.CheckAlive();
                return this._sw.IsRunning;
            }
        }

        public TimeSpan Elapsed
        {
            get
            {
                this.CheckAlive();
                return this._sw.Elapsed;
            }
        }

        public long ElapsedMilliseconds
        {
            get
            {
                this.CheckAlive();
                return this._sw.ElapsedMilliseconds;
            }
        }

        public long ElapsedTicks
        {
            get
            {
                this.CheckAlive();
                return this._sw.ElapsedTicks;
            }
        }

        /// <summary>
        /// The constructor leaves the timer stopped; this returns an instance that is already
        /// running.
        /// </summary>
        public static Stopwatch StartNew()
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            return sw;
        }


        public void Start()
        {
            this.CheckAlive();
            this._sw.Start();
        }

        public void Stop()
        {
            this.CheckAlive();
            this._sw.Stop();
        }

        public void Restart()
        {
            this.CheckAlive();
            this._sw.Restart();
        }

        public void Reset()
        {
            this.CheckAlive();
            this._sw.Reset();
        }

        private void CheckAlive()
        {
            if(!this._isAlive)
            {
                throw new ObjectDisposedException("It's gone..");
            }
        }

        /// <summary>
        /// ToString does not call CheckAlive, so it still works after disposal.
        /// </summary>
        public override string ToString()
        {
            return this._sw.ToString();
        }

    }
}

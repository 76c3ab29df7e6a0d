/*
 * Decouples log producers from the router: callers append log objects to a locked list, and one
 * background thread started by the constructor drains it in batches of up to 500, writes each
 * batch to the LogRouter singleton outside the lock, and flushes the router after a run of idle
 * waits. The list is both the shared queue and the monitor object used for Enter, Wait and Pulse.
 * KillCache has to come last, because it lets the worker empty the list and only then closes the
 * router.
 */
using System;
using System.Collections;
using System.Threading;
using AlnoLix.LogAPI;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.Log;

namespace AlnoLix.Log.Service
{
    class Cache
    {
        public Cache()
        {
            m_Logrouter = LogRouter.SingletonService;
            // The worker starts at once, so the cache accepts objects as soon as it is
            // constructed; both Add methods check that this thread is alive.
            m_refThread = new Thread(new ThreadStart(ConsumeCache));
            m_refThread.Priority = ThreadPriority.Normal;

            m_refThread.Start();
        }

        /// <summary>
        /// Caps one batch: with 1200 objects queued, successive passes route 500, 500 and then 200.
        /// </summary>
        private const int MAX_OBJECTS_PER_CYCLE = 500;
        /// <summary>
        /// Bounds each idle Wait so the loop re-checks the stop flag at least every half second.
        /// </summary>
        private const int MAX_WAIT_MILLISECOND = 500;
        /// <summary>
        /// Ten consecutive empty passes, roughly five seconds with nothing arriving, trigger one
        /// router Flush.
        /// </summary>
        private const int MAX_EMPTYLOOPS_FLUSH = 10;

        ArrayList m_alstLogObjects = new ArrayList();

        Thread m_refThread;
        /// <summary>
        /// Set by KillCache; even after it is set, the worker keeps running until the list is
        /// empty.
        /// </summary>
        bool m_workerThreadStopped;
        /// <summary>
        /// Used only by the worker thread, and reset whenever a batch is routed or a flush happens.
        /// </summary>
        int m_EmptyLoopCount;

        LogRouter m_Logrouter;

        public void Add(ILogObject logObject)
        {
            // Once the worker has exited, objects are dropped silently rather than queued where
            // nothing would route them.
            if (m_refThread.IsAlive)
            {
                //Start Lock
                Monitor.Enter(m_alstLogObjects);
                try
                {
                    m_alstLogObjects.Add(logObject);
                    // Wakes the worker if it is blocked in Wait on an empty list.
                    Monitor.Pulse(m_alstLogObjects);
                }
                finally
                {
                    //End Lock
                    try
                    {
                        Monitor.Exit(m_alstLogObjects);
                    }
                    catch (Exception e)
                    { }
                }
            }
        }

        public void Add(ILogObject[] logObjects)
        {
            // A null array is ignored; an empty one still takes the lock and pulses but adds
            // nothing.
            if (logObjects != null && m_refThread.IsAlive)
            {
                //Start Lock
                Monitor.Enter(m_alstLogObjects);
                try
                {
                    // All elements go in under one lock, so they stay contiguous and in their
                    // array order relative to other adds.
                    foreach (ILogObject oLog in logObjects)
                    {
                        m_alstLogObjects.Add(oLog);
                    }

                    Monitor.Pulse(m_alstLogObjects);
                }
                finally
                {
                    //End Lock
                    try
                    {
                        Monitor.Exit(m_alstLogObjects);
                    }
                    catch (Exception e)
                    { }
                }
            }
        }

        public void KillCache()
        {
            try
            {
                // Join blocks until ConsumeCache has routed everything still queued, since its
                // loop keeps running while the list is non-empty.
                if (m_refThread != null)
                {
                    //Set worker thread flag to stop
                    m_workerThreadStopped = true;

                    //Wait for worker thread to process the outstanding log objects
                    m_refThread.Join();
                    
                    //Dispose worker thread
                    m_refThread = null;
                }
            }
            catch (Exception e)
            { }
            finally
            {
                m_refThread = null;
                // The router is closed only after the worker has finished, so no routed Write
                // comes after this Close.
                if (m_Logrouter != null)
                {
                    m_Logrouter.Close();
                    m_Logrouter = null;
                }
            }
			
        }

        protected void ConsumeCache()
        {
            // Keeps looping until a stop is requested and the list is drained; the Count read here
            // is unlocked, but it is checked again under the lock.
            while (!m_workerThreadStopped ||
                   (m_alstLogObjects.Count > 0)
                )
            {
                ILogObject[] logObjects2Route = null;

                //Start Lock
                Monitor.Enter(m_alstLogObjects);

                try
                {
					// Wait releases the lock while sleeping and takes it back on a pulse or after
					// 500 ms, which is why Count is tested again below.
					if(m_alstLogObjects.Count == 0)
					{
                        // Wait for new arrivals but give up periodically to check if we have 
                        // to break the while block and get out
                        Monitor.Wait(m_alstLogObjects, MAX_WAIT_MILLISECOND);
					}

                    if (m_alstLogObjects.Count > 0)
                    {
                        int iObjCount = m_alstLogObjects.Count;
                        
                        if (iObjCount > MAX_OBJECTS_PER_CYCLE) 
                                iObjCount = MAX_OBJECTS_PER_CYCLE;

                        logObjects2Route = new ILogObject[iObjCount];

                        //Take items out of the cache and push them into the router
                        for (int i=0; i < logObjects2Route.Length; i++)
                        {
                            // Items are copied from the front, oldest first, and the same number
                            // are then removed, which keeps FIFO order across batches.
                            logObjects2Route[i] = (ILogObject) m_alstLogObjects[i];
                        }

                        //Remove the same number of elements that were popped to the router
                        m_alstLogObjects.RemoveRange(0,logObjects2Route.Length);

                        //Notify the producer that there's space in the cache
                        Monitor.Pulse(m_alstLogObjects);
                    }
                    else
                    {
                        // Counts only the passes where the wait ended with nothing queued.
                        m_EmptyLoopCount++;
                    }
                }
                finally
                {
                    //End Lock
                    try
                    {
                        Monitor.Exit(m_alstLogObjects);
                    }
                    catch (Exception e)
                    { }
                }

                //If arrays have been popped then route the message
                if(logObjects2Route != null && m_Logrouter!=null)										
                {
                    // Routing happens after the lock is released, so producers can keep adding
                    // while the router writes.
                    m_Logrouter.Write(logObjects2Route);
                    m_EmptyLoopCount = 0;
                }
                else if(m_EmptyLoopCount >= MAX_EMPTYLOOPS_FLUSH)
                {
                    m_EmptyLoopCount = 0;
                    if(m_Logrouter != null) m_Logrouter.Flush();
                }
            }
        }
    }
}

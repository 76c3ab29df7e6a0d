using System;
using System.Collections.Generic;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.Common.Exceptions;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// Implementation of a collection of objects of type <see cref="Torvodex.Olap.ObjectModel.IHierarchyFolder"/>
    /// </summary>
    internal sealed class HierarchyFolders : LinkedDictionary<string, IHierarchyFolder>, IHierarchyFolders
    {
        private EventHandler<EventArgs> sourcesRefreshed;
		/// <summary>
		/// Function to refresh the hierarchy folders.
		/// </summary>
		/// <returns>True on success</returns>
        public bool Refresh()
        {
            // A refresh only raises the event. The folders themselves are not reloaded, and the
            // result is always true.
            if (sourcesRefreshed != null)
            {
                sourcesRefreshed(this, System.EventArgs.Empty);
            }

            return true;
        }
        /// <summary>
        /// The event will get fired when the hierarchy folders list is refreshed.
        /// </summary>
        public event EventHandler<EventArgs> Refreshed
        {
            // Add new event for when the hierarchy folders list is refreshed
            add
            {
                EventHandler<EventArgs> headSources = sourcesRefreshed;
                EventHandler<EventArgs> headTarget;
                // Retries until the CompareExchange succeeds, so handlers added at the same time
                // on other threads are not lost.
                do
                {
                    headTarget = headSources;
                    EventHandler<EventArgs> combinedEventSources = (EventHandler<EventArgs>)Delegate.Combine(headTarget, value);
                    headSources = System.Threading.Interlocked.CompareExchange(ref sourcesRefreshed, combinedEventSources, headTarget);
                }
                while (headSources != headTarget);
            }

            // Remove an existing event
            remove
            {
                EventHandler<EventArgs> headSources = sourcesRefreshed;
                EventHandler<EventArgs> headTarget;
                do
                {
                    headTarget = headSources;
                    EventHandler<EventArgs> combinedEventSources = (EventHandler<EventArgs>)Delegate.Remove(headTarget, value);
                    headSources = System.Threading.Interlocked.CompareExchange(ref sourcesRefreshed, combinedEventSources, headTarget);
                }
                while (headSources != headTarget);
            }
        }

        // Implement the explicit interface member
        int IOlapObjects<IHierarchyFolder>.Count
        {
            get { return this.Count; }
        }
    }
}

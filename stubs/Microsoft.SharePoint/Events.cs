// Stand-in for SharePoint's server object model (Microsoft.SharePoint.dll): item event receivers.
// A list runs the receivers registered on it before it adds, updates or deletes an item; a receiver
// that sets Cancel refuses the change, and the caller gets an SPException with its message.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.SharePoint
{
    /// <summary>
    /// Keeps item receiver definitions in memory. Run creates a fresh receiver by reflection for
    /// each definition of the event's type and calls its method. The first receiver left with
    /// Cancel set stops the loop, and the SPException carries the redirect URL for
    /// CancelWithRedirectUrl, else the error message.
    /// </summary>
    public enum SPEventReceiverType
    {
        ItemAdding = 1,
        ItemUpdating = 2,
        ItemDeleting = 3
    }

    public enum SPEventReceiverStatus
    {
        Continue,
        CancelNoError,
        CancelWithError,
        CancelWithRedirectUrl
    }

    public class SPEventReceiverDefinition
    {
        public SPEventReceiverType Type { get; internal set; }
        public string Assembly { get; internal set; }
        public string Class { get; internal set; }
    }

    public class SPEventReceiverDefinitionCollection : IEnumerable
    {
        private readonly List<SPEventReceiverDefinition> definitions = new List<SPEventReceiverDefinition>();

        public int Count => definitions.Count;

        public void Add(SPEventReceiverType receiverType, string assembly, string className)
        {
            definitions.Add(new SPEventReceiverDefinition { Type = receiverType, Assembly = assembly, Class = className });
        }

        internal void Run(SPItemEventProperties properties)
        {
            foreach (SPEventReceiverDefinition definition in definitions.Where(d => d.Type == properties.EventType))
            {
                var receiver = (SPItemEventReceiver)Activator.CreateInstance(Type.GetType(definition.Class + ", " + definition.Assembly, true));
                switch (properties.EventType)
                {
                    case SPEventReceiverType.ItemAdding:
                        receiver.ItemAdding(properties);
                        break;
                    case SPEventReceiverType.ItemUpdating:
                        receiver.ItemUpdating(properties);
                        break;
                    case SPEventReceiverType.ItemDeleting:
                        receiver.ItemDeleting(properties);
                        break;
                }
                if (properties.Cancel)
                {
                    throw new SPException(properties.Status == SPEventReceiverStatus.CancelWithRedirectUrl
                        ? properties.RedirectUrl : properties.ErrorMessage);
                }
            }
        }

        public IEnumerator GetEnumerator()
        {
            return definitions.ToList().GetEnumerator();
        }
    }

    /// <summary>Field values of an item in an event, by internal name.</summary>
    public class SPItemEventDataCollection : IEnumerable
    {
        private readonly Hashtable values = new Hashtable();

        public object this[string fieldName]
        {
            get { return values[fieldName]; }
            set { values[fieldName] = value; }
        }

        public IEnumerator GetEnumerator()
        {
            return new Hashtable(values).GetEnumerator();
        }
    }

    public class SPItemEventProperties
    {
        private readonly SPList list;
        private bool cancel;

        internal SPItemEventProperties(SPList list, SPListItem item, SPEventReceiverType eventType)
        {
            this.list = list;
            ListItem = item;
            EventType = eventType;
        }

        public SPEventReceiverType EventType { get; private set; }
        public SPList List => list;
        public string ListTitle => list.Title;
        public SPListItem ListItem { get; private set; }
        public SPItemEventDataCollection AfterProperties { get; } = new SPItemEventDataCollection();
        public string ErrorMessage { get; set; }
        public string RedirectUrl { get; set; }
        public SPEventReceiverStatus Status { get; set; }

        public bool Cancel
        {
            get { return cancel; }
            set
            {
                cancel = value;
                if (value && Status == SPEventReceiverStatus.Continue)
                {
                    Status = SPEventReceiverStatus.CancelWithError;
                }
            }
        }

        /// <summary>
        /// This stub hands back the list's own parent web, whereas SharePoint's OpenWeb opens a new
        /// SPWeb that the caller must dispose.
        /// </summary>
        public SPWeb OpenWeb()
        {
            return list.ParentWeb;
        }
    }

    public abstract class SPItemEventReceiver
    {
        public virtual void ItemAdding(SPItemEventProperties properties)
        {
        }

        public virtual void ItemUpdating(SPItemEventProperties properties)
        {
        }

        public virtual void ItemDeleting(SPItemEventProperties properties)
        {
        }
    }
}

/*
 * Declares a change event and a hierarchy-change delegate.
 */
using System;

namespace QuaneRa.Designers
{
    internal delegate void HierarchyChangedEventHandler(object sender, EventArgs e);

    public interface IChangeableObject
    {
        event EventHandler<EventArgs> Changed;
    }
}

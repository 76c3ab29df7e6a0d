/*
 * Abstract base for delivery settings. Subclasses implement Load and Save against a loader or
 * builder the caller has already positioned, and the type has no root element or string entry
 * point of its own.
 */
using QuateTo.Tools.Xml;

namespace EvroLix.WSDataProvider.Schedules
{
    using System.Runtime.Serialization;

    [DataContract]
    public abstract class ScheduledTaskDelivery
    {
#region Private methods

        internal abstract void Load(XmlLoader loader);

        internal abstract void Save(XmlBuilder builder);

        #endregion //Private methods

        #region Initialize
        protected ScheduledTaskDelivery()
        {
        }
        #endregion //Initialize
    }
}

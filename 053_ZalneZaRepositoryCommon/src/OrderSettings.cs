using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalneZa.Common.Validation;

// ReSharper disable CheckNamespace
namespace ZalneZa.Repository.Common
{
    /// <summary>
    /// This class represent a order setting.
    /// </summary>
    [DataContract]
    public class OrderSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OrderSettings" /> class.
        /// </summary>
        public OrderSettings()
        {
            // Starts empty so Add works at once; an empty list means no ordering is applied.
            Settings = new List<KeyValuePair<PropertyDescriptor, OrderDirection>>();
        }

        /// <summary>
        /// Gets the settings.
        /// </summary>
        [DataMember]
        public List<KeyValuePair<PropertyDescriptor, OrderDirection>> Settings { get; private set; }

        /// <summary>
        /// Adds the specified property.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="direction">The order direction. By default it is set to <see cref="OrderDirection.Ascending" /></param>
        public void Add(
            PropertyDescriptor property,
            OrderDirection direction = OrderDirection.Ascending)
        {
            // Entries keep insertion order, which sets sort priority: the first added property is
            // the primary key. Duplicates are not rejected.
            Settings.Add(new KeyValuePair<PropertyDescriptor, OrderDirection>(property, direction));
        }
    }
}

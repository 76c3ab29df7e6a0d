using System.Collections;
using System.Collections.Generic;

namespace ZalneZa.Repository.Common.Metadata
{
    /// <summary>
    /// Base of the generated *Properties classes: the property descriptors of one object type, in
    /// the order they were registered, starting with the Id every stored object has.
    /// </summary>
    public abstract class ObjectProperties : IEnumerable<PropertyDescriptor>
    {
        /// <summary>
        /// The Id property, the first column of every object type.
        /// </summary>
        public static readonly PropertyDescriptor IdProperty = new PropertyDescriptor("Id", 0, 0, false, 0, true, null);

        /// <summary>
        /// The history stamps of a version, in the order of the engine's system columns (StampTime,
        /// StampStatus, StampActor, StampVersion, StampComment) after the Id in a status row.
        /// </summary>
        public static readonly PropertyDescriptor HistoryStampTimeProperty = new PropertyDescriptor("StampTime", 1, 1, false, 0, true, null);
        public static readonly PropertyDescriptor HistoryStampStatusProperty = new PropertyDescriptor("StampStatus", 2, 2, false, 0, true, null);
        public static readonly PropertyDescriptor HistoryStampActorProperty = new PropertyDescriptor("StampActor", 3, 3, true, 0, true, null);
        public static readonly PropertyDescriptor HistoryStampVersionProperty = new PropertyDescriptor("StampVersion", 4, 4, false, 0, true, null);
        public static readonly PropertyDescriptor HistoryStampCommentProperty = new PropertyDescriptor("StampComment", 5, 5, true, 0, true, null);

        /// <summary>
        /// The parent (catalog) id column every stored object has, the last of the engine's system columns.
        /// </summary>
        public static readonly PropertyDescriptor UcParentIdProperty = new PropertyDescriptor("UcParentId", 0, 0, true, 0, true, null);

        private readonly List<PropertyDescriptor> _properties = new List<PropertyDescriptor>();

        protected ObjectProperties(PropertyOwnerDescriptor owner)
        {
            Id = RegisterProperty(new PropertyDescriptor(IdProperty.Name, IdProperty.Index, IdProperty.OrdinalIndex, false, 0, true, owner));
        }

        public readonly PropertyDescriptor Id;

        protected PropertyDescriptor RegisterProperty(PropertyDescriptor property)
        {
            _properties.Add(property);
            return property;
        }

        public IEnumerator<PropertyDescriptor> GetEnumerator()
        {
            return _properties.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

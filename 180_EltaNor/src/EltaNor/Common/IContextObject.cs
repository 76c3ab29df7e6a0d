namespace EltaNor.Common
{
    public interface IContextObject
    {
        /// <summary>
        /// Together with ID.ID, this forms the ContextObjectID key that the ID manager maps.
        /// </summary>
        ContextObjectType Type { get; }

        /// <summary>
        /// The parent context used to resolve relative lookups.
        /// </summary>
        IContextObject Parent { get; }

        // The ID of the context object - should not change once
        // the object has been created (since pending objects need to keep
        // the original value to be able to resolve the referenced ID)
        ContextObjectID ID { get; }

        // This the field that can be set or changed via the UI
        // and is serialized to the database as is
        string UniqueName { get; }

        // This is the name to show to the user (e.g. an engine-generated
        // name of a list item), else it is the same as the unique name
       string ContextName { get; }

        // By definition, this property must never return null, it must have default implementation if this
        object InnerObject { get; }

        /// <summary>
        /// Named or indexed property access.
        /// </summary>
        IContextObjectProperties Properties { get; }
    }
}

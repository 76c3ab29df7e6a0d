namespace EltaNor.Common
{
    /// <summary>
    /// A generic interface for each context object's property.
    /// </summary>
    public interface IContextObjectProperty
    {
        /// <summary>
        /// The context object that owns this property.
        /// </summary>
        IContextObject Parent { get; }

        string Caption { get; }

        string Name { get; }

         // Decides whether the property can be written. If ReadOnly = true, setting the property value
         // will do nothing
        bool ReadOnly { get; }

        /// <summary>
        /// This tells the caller whether the value is a string, a number or an object.
        /// </summary>
        ContextObjectPropertyType ValueType { get; }
    }
}

namespace EltaNor.ObjectProperties.Common
{
    /// <summary>
    /// Extends IObjectProperties so that an editor can also react to a single modified property,
    /// named by string.
    /// </summary>
    public interface IEnhancedObjectProperties : IObjectProperties
    {
        
        /// <summary>
        /// Lets the editor handle the given modified property.
        /// </summary>
        /// <param name="property">Property that will be handled.</param>
        void HandleModifiedProperty(string property);
    }
}

namespace EltaNor.ObjectProperties.Common {
    /// <summary>
    /// Answers, for each PropertiesTypes value, whether that property is enabled or shown. Both
    /// methods must be implemented.
    /// </summary>
    public interface IPropertyStateResolver {
        /// <summary>
        /// Required method
        /// Indicates if a property is enabled in the properties grid
        /// </summary>
        bool IsEnabled(PropertiesTypes propertyType);

        /// <summary>
        /// Required method
        /// Indicates if a property is visible in the Properties Editor
        /// </summary>
        bool IsVisible(PropertiesTypes propertyType);
    }
}

using QuateTo.ObjectModel;
using System;
namespace EltaNor.ObjectModel
{
    /// <summary>
    /// An interface representing a object with a localizable name and description.
    /// </summary>
    public interface ILocalizableObject
    {
        /// <summary>
        /// String wrapping object for the name
        /// </summary>
        IString Name { get; }
        /// <summary>
        /// The name of the report.
        /// </summary>
        string LocalizedName { get; set; }
        /// <summary>
        /// String wrapping object for the description. May be null or empty.
        /// </summary>
        IString LocalizedDescription { get; }
    }
}

using System;

namespace EltaNor.ObjectProperties.Common
{
    /// <summary>
    /// When implemented indicates that the object allows itself to be notified
    /// upon a change in its properties
    /// </summary>
    public interface IChangeable
    {
        /// <summary>
        /// Raised by the object when a property changes, to inform the other
        /// objects reacting on that change
        /// </summary>
        event EventHandler<PropertyChangedEventArgs> Changed;
    }
}

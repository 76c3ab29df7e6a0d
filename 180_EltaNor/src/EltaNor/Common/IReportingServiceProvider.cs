using System;

namespace EltaNor.Common
{
    // Defines an interface used to get services provided
    // by an instance. If the relatedObject has same value than Guid.Empty
    // then object refers object model.
    public interface IReportingServiceProvider : IServiceProvider
    {
        /// <summary>
        /// Passing Guid.Empty as relatedObject targets the object model itself.
        /// </summary>
        object GetService(Type serviceType, Guid relatedObject);
    }
}

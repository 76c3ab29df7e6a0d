using System;
using AlnoLix.ObjectModel;

namespace EltaNor.ObjectModel
{
    /// <summary>
    /// Represents a subsystem that provides project report catalogs.
    /// </summary>
    public interface IReportingSubSystem : ISubSystem, IDisposable
    {
        /// <summary>
        /// Catalogs of the project provided by this subsystem.
        /// </summary>
        IReportCatalogCollection ReportCatalogs { get; }
    }
}

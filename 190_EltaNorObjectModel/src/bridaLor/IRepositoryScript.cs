using AlnoLix.ObjectModel;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary> Script provided through the repository that can be referenced through given IDs by reports </summary>
    public interface IRepositoryScript : IScript
    {
        /// <summary>
        /// Catalog that owns the script.
        /// </summary>
        IReportCatalog Parent { get; }
    }
}

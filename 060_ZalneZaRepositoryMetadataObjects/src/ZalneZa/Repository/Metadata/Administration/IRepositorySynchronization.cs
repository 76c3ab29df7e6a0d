/*
 * A single-method contract for running a repository synchronization.
 */
namespace ZalneZa.Repository.Metadata.Administration
{
    public interface IRepositorySynchronization
    {
        void Synchronize();
    }
}

using System.ServiceModel;

namespace ZalneZa.Repository.Contracts
{
    /// <summary>
    /// The task-based side of the admin contract that IRepositoryAccessAsync joins; no admin
    /// operation is called asynchronously.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Allowed)]
    public interface IRepositoryAdminAsync
    {
    }
}

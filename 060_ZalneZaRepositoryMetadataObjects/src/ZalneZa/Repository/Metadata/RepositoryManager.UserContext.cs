using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata
{
    public partial class RepositoryManager
    {
        /// <summary>
        /// The library's user context, which the in-process engine asks (not in service mode) for the user and the
        /// transaction it works for: the user authenticated on the repository worked on last.
        /// </summary>
        private sealed class LibraryUserContext : UserContext, IRepositoryUserContext
        {
            public LibraryUserContext() : base(true)
            {
            }

            public UserDescriptor CurrentUser
            {
                get
                {
                    var repositoryId = RepositoryLibraryUserContext.CurrentRepository;
                    return repositoryId == null ? null : RepositoryLibraryUserContext.GetRepositoryUser(repositoryId);
                }
            }

            public ObjectId CurrentTransaction { get; set; }

            public bool IsUserAvailable
            {
                get { return CurrentUser != null; }
            }

            protected override UserContextData CreateContextData(SessionId sessionId)
            {
                return new UserContextData(sessionId);
            }
        }
    }
}

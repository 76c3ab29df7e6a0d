/*
 * Answers the old-client service's request for the SSO provider types registered in a repository,
 * using the repository manager assigned through Manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.OldClient.Service;

namespace SolviTix.Repository.AdminTools {

    internal class OldClientCallback : IOldClientCallback {
        private ZalneZa.Repository.Metadata.RepositoryManager _manager;
        
        public RepositoryManager Manager {
            get { 
                return _manager;
            }
            internal set {
                _manager = value;
            }
        }

        
        /// <summary>
        /// Returns null for a null or empty id, an unknown registration, a repository that cannot
        /// be opened, or any exception, including one caused by an unset Manager. Select is
        /// deferred, so providers are read when the caller enumerates, outside this try block.
        /// </summary>
        public IEnumerable<ObjectId> GetSsoProviders(ObjectId repositoryId) {
            if (repositoryId == null || repositoryId == ObjectId.Empty) {
                return null;
            }

            try {
                var repositoryInfo = _manager.Registrations[repositoryId];
                if (repositoryInfo == null) {
                    return null;
                }

                var repo = _manager.GetRepository(repositoryInfo);
                if (repo != null) {
                    return repo.SsoProviders.Select((p) => p.Type.Id);
                }
                
            } catch {
            }

            return null;
        }
    }
}

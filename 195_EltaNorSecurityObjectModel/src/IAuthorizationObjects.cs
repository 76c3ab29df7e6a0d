using System;
using System.Collections.Generic;

namespace EltaNor.SecurityObjectModel
{
    /// <summary>
    /// A user or group from the security store, with its role memberships per project or catalog.
    /// </summary>
    public interface IAuthorizationObject : AlnoLix.ObjectModel.ISecurityEntity
    {
        #region Properties (1) 

        AlnoLix.ObjectModel.ISsoProvider SsoType { get; }

        #endregion Properties 

        #region Methods (4) 

        // Public Methods (4) 

        IRoles GetRoles(AlnoLix.ObjectModel.IProject project);

#if ELTANOR_OBJECTMODEL
        IRoles GetRoles(EltaNor.ObjectModel.IReportCatalog catalog);
#endif

        /// <summary>
        /// Effective roles, unlike GetRoles, return a plain sequence with no refresh or lookup.
        /// </summary>
        IEnumerable<IRole> GetEffectiveRoles(AlnoLix.ObjectModel.IProject project);

#if ELTANOR_OBJECTMODEL
        IEnumerable<IRole> GetEffectiveRoles(EltaNor.ObjectModel.IReportCatalog catalog);
#endif

        #endregion Methods 
    }

    /// <summary>
    /// Covariant so a collection of users can be passed where
    /// IAuthorizationObjects&lt;IAuthorizationObject&gt; is expected.
    /// </summary>
    public interface IAuthorizationObjects<out T> : IEnumerable<T>
        where T : class, IAuthorizationObject
    {
        #region Properties (3) 

        int Count { get; }

        T this[int index] { get; }

        /// <summary>
        /// Lookup by ID; implementations shown return null when no visible entry matches.
        /// </summary>
        T this[Guid id] { get;}

        #endregion Properties 

        #region Methods (1) 

        // Public Methods (1) 

        bool Refresh();

        #endregion Methods 

        #region Events (1) 

        // Events (1) 

        event EventHandler<EventArgs> Refreshed;

        #endregion Events 
    }

    /// <summary>
    /// A user also exposes the groups it belongs to.
    /// </summary>
    public interface IUser : IAuthorizationObject, AlnoLix.ObjectModel.IRepositoryObjectServiceProvider
    {
        IGroups Groups { get; }
    }
}

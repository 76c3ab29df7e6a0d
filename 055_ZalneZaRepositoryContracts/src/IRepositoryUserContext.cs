#region Using

using ZalneZa.Repository.Contracts.DataContracts;

#endregion

namespace ZalneZa.Repository.Contracts
{
    /// <summary>
    /// Repsitory user context interface
    /// </summary>
    public interface IRepositoryUserContext
    {
        /// <summary>
        /// Gets the current user.
        /// </summary>
        /// <value>
        /// The current user.
        /// </value>
        UserDescriptor CurrentUser { get; }

        /// <summary>
        /// Gets or sets the current transaction.
        /// </summary>
        /// <value>
        /// The current transaction.
        /// </value>
        ZalneZa.Common.ObjectId CurrentTransaction { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance has user available.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has user available otherwise, <c>false</c>.
        /// </value>
        bool IsUserAvailable { get; }
    }
}

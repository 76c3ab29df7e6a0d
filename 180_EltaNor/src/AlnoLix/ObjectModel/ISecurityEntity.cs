using System;

namespace AlnoLix.ObjectModel
{
    // This interface represents any entity with name, description
    // and user-id that can be authenticated with SSO component
    public interface ISecurityEntity : IRepositoryObjectServiceProvider
    {
        // Returns the unique identifier of the security entity
        Guid ID { get; }

        /// <summary>
        /// Unknown (-1) is returned when the entity cannot be classified as a group, role or user.
        /// </summary>
        SecurityEntityType Type { get; }

        // The name of the security entity
        string Name { get; }

        // The description of the security entity
        string Description { get; }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using ZalneZa.Repository.SsoApi;

namespace ZalneZa.Repository.Sso
{
    /// <summary>
    /// this interface provides all public funtionality that belongs to the
    /// sso provider
    /// </summary>
    public interface ISsoProviderInformation : IDisposable
    {
        #region Properties

        /// <summary>
        /// short identifier to access this object, not all there is a well
        /// known guid identifier to access this sso-provider. this id
        /// should be used to get access to this particular object
        /// </summary>
        SsoDefinition.Provider Type { get; }
        
        /// <summary>
        /// guid that identifies the user the authentication process you can use
        /// for this sso al well as all users behind you can use because the identifier
        /// is well known it is done so to access the sso-backend anywhere in your
        /// application very fast
        /// </summary>
        Guid ProviderType { get; }

        /// <summary>
        /// guid that identifies the user type the authentication process you can use
        /// for this sso al well as all users behind you can use because the identifier
        /// is well known it is done so to access the sso-backend anywhere in your
        /// application very fast
        /// </summary>
        Guid ProviderUserType { get; }

        /// <summary>
        /// guid that identifies the group type the authentication process you can use
        /// for this sso al well as all groups behind you can use because the identifier
        /// is well known it is done so to access the sso-backend anywhere in your
        /// application very fast
        /// </summary>
        Guid ProviderGroupType { get; }

        /// <summary>
        /// flag to determine if a user is needed to work with the provider
        /// </summary>
        bool NeedsUserName { get; }

        /// <summary>
        /// flag to determine if a password is needed to pass the provider 
        /// authentication process
        /// </summary>
        bool NeedsUserPassword { get; }

        /// <summary>
        /// tells whether you can get the current logged in user or not
        /// by calling GetCurrentUser
        /// </summary>
        bool SupportsCurrentUser { get; }

        /// <summary>
        /// name of the provider
        /// </summary>
        string Name { get; }

        /// <summary>
        /// description of the provider
        /// </summary>
        string Description { get; }

        /// <summary>
        /// version string of the provider
        /// </summary>
        string Version { get; }

        /// <summary>
        /// company name of the creating vendor
        /// </summary>
        string Company {get;}

        /// <summary>
        /// use this string for seriazliation purpose
        /// the property can be used to return additional information
        /// specific to the provider not covered from this interface
        /// </summary>
        string ExtendedInformation { get; }

        /// <summary>
        /// avisible name of the assembly like AlnoLix.ServerAPI
        /// </summary>
        string AssemblyName { get; }

        /// <summary>
        /// flag to determine if the provider is wokring or not based on
        /// missing files or invalid configurations
        /// </summary>
        bool IsWorking { get; }

        /// <summary>
        /// a 32 x 32 image to display the provider within the user interface
        /// </summary>
        Image ProviderIconLarge { get; }

        /// <summary>
        /// a 16 x 16 image to display the provider within the user interface
        /// </summary>
        Image ProviderIconSmall { get; }

        /// <summary>
        /// a 32 x 32 image to display the provider within the user interface
        /// </summary>
        Image UserIconLarge { get; }

        /// <summary>
        /// a 16 x 16 image to display the provider within the user interface
        /// </summary>
        Image UserIconSmall { get; }

        /// <summary>
        /// a 32 x 32 image to display the provider within the user interface
        /// </summary>
        Image GroupIconLarge { get; }

        /// <summary>
        /// a 16 x 16 image to display the provider within the user interface
        /// </summary>
        Image GroupIconSmall { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the configuration definition.
        /// Item 1. is the Description
        /// Item 2. is the Expected Type
        /// </summary>
        List<Tuple<string, Type>> GetConfigurationDefinition();

        /// <summary>
        /// Saves the configuration.
        /// Item 1. is the Key
        /// Item 2. is the Value
        /// </summary>
        /// <param name="values">The values.</param>
        void SaveConfiguration(List<Tuple<string, string>> values);

        /// <summary>
        /// this is the main logon to the provider, if user and or password not
        /// needed then just pass 2 empty strings
        /// </summary>
        /// <param name="additionalParameters">The additional Parameters</param>
        /// <returns>true if logon was successful, otherwise false</returns>
        bool SetUserContext(string userName, string password, string[] additionalParameters);

        /// <summary>
        /// this is the alternative logon to the provider by a provider-ticket
        /// like receiving it from the windows-environment. The method behaves
        /// like the other context logon
        /// </summary>
        bool SetUserContext(string ticket);

        /// <summary>
        /// this method checks if the given member is still valid against the provider
        /// this can be a user or a group
        /// </summary>
        bool IsValid(SsoMember member);

        /// <summary>
        /// this method is called to get the associated user to the current
        /// logged in user. if something goes wrong then null is returned
        /// </summary>
        /// <param name="providerTicket">the provider ticket</param>
        SsoUser GetCurrentUser(out string providerTicket);

        /// <summary>
        /// this method is called to go get all groups of the provider user
        /// </summary>
        IEnumerable<SsoGroup> GetUserGroups(SsoUser user, IEnumerable<SsoGroup> registeredGroups);

        /// <summary>
        /// this method is called to get all users related to a group
        /// in a newer provider version also subgroups may come back
        /// </summary>
        IEnumerable<SsoUser> GetGroupUsers(SsoGroup group);

        /// <summary>
        /// this method is called to update a group or a user. the given sso-member
        /// contains the object id of the user or group within the providers
        /// sso-backend database
        /// </summary>
        /// <param name="member">sso-member containing the provider object id of the user or group</param>
        /// <returns>the refreshed member, if something is wrong first object is returned</returns>
        SsoMember UpdateMember(SsoMember member);

        /// <summary>
        /// this method is called to show provider specific sso-settings 
        /// if something goes wrong then return false
        /// </summary>
        /// <param name="repository">the repository registration</param>
        bool ShowSettingsDialog(ISsoProviderMessage messages, ISsoProviderHelp providerHelp, AlnoLix.Tools.Configuration.IRepositoryRegistration repository );

        /// <summary>
        /// this method can be called when the sso system supports the possibility
        /// to search for users and or groups in the sso-provider to add the
        /// results to the brisde security-database. the resulting list of members
        /// may contain user and or groups.
        /// no automatic synchronization is done on the bridge for the selected members
        /// so you have to call the appropriate operation to get the members of a
        /// group manually if needed
        /// </summary>
        bool ShowAddDialog(ISsoProviderMessage messages, ISsoProviderHelp providerHelp, out IEnumerable<SsoMember> members);

        /// <summary>
        /// Gets the service.
        /// </summary>
        T Service<T>() where T: class;

        #endregion
    }
}

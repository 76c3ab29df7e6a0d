/*
 * Holds the read-only state of one signed-in session: who the user is, which repository and SSO
 * identity it belongs to, when it was created and when it expires. One public constructor builds a
 * ticket for a name-and-password user. The other builds a ticket from an SSO user with its custom
 * and manual groups. Each picks the AuthenticationType that later decides which authorization
 * objects are produced. A session is extended through IncreaseValidity, which returns a new ticket
 * and leaves this one unchanged, and AuthorizationObjects turns the ticket into a fresh list of
 * user and group entries on every read.
 */
using System;
using System.Text;
using ZalneZa.Repository.Contracts;
using ZalneZa.Common;
using SsoApi = ZalneZa.Repository.SsoApi;
using SsoInterface = ZalneZa.Repository.SsoApi.ISsoProvider;
using SsoProviderDefinitions = ZalneZa.Repository.SsoApi.SsoProviderDefinitions;
using ZalneZa.Common.Security;

namespace ZalneZa.Repository.Core.Authentication
{
  internal sealed class AuthenticationTicket
  {
    public const short ClassVersion = 0;

    #region Constructors

    /// <summary>
    /// Copies every field, including the custom groups of the original.
    /// </summary>
    private AuthenticationTicket(AuthenticationTicket existing, TimeSpan validityIncrease)
    {
      // Fields are assigned by reference, so the new ticket shares the arrays and the CustomGroups
      // instance with the original; only the two dates differ.
      _authenticationType = existing._authenticationType;
      _customGroups = existing._customGroups;
      _ssoId = existing._ssoId;
      _validMinutes = existing._validMinutes;
      _repository = existing._repository;
      _name = existing._name;
      _identifier = existing._identifier;
      _password = existing._password;
      _groups = existing._groups;
      _passwordLifeTime = existing._passwordLifeTime;
      // The creation date moves forward by the increase and the expiry is recomputed from it with
      // the same minutes: a ticket created at 10:00 with 30 minutes expires at 10:30, and after a
      // 15 minute increase it is created at 10:15 and expires at 10:45.
      _creationDate = existing._creationDate + validityIncrease;
      _expirationDate = _creationDate.AddMinutes(_validMinutes);
      _applicationContexts = existing._applicationContexts;
      _additionParameters = existing._additionParameters;
      _ssoProviderUserTypeName = existing._ssoProviderUserTypeName;
      _ssoProviderUserType = existing._ssoProviderUserType;
      _ssoProviderType = existing._ssoProviderType;
      _customUserIdentifier = existing._customUserIdentifier;
      _providerTicket = existing._providerTicket;
    }

    /// <summary>
    /// Builds a ticket for a user who signs in with name and password rather than through an SSO
    /// provider: the provider type is empty, the custom identifier and provider ticket are empty
    /// strings, and the user type is a fixed id named ManualUser.
    /// </summary>
    public  AuthenticationTicket(string ssoId, long validMinutes, DateTime creationDateTime, string repositoryName, string userName, string password, string[] userGroups, int passwordLifeTime, string[] appcontext)
    {
      CheckRoleBasedSecurity();

      _authenticationType = AuthenticationType.UserPassword;
      _customGroups = new CustomGroups();

      _ssoId = ssoId;
      _validMinutes = validMinutes;
      _repository = repositoryName;

      _name = userName;
      // The identifier is the user name with the MU: prefix, so the user admin becomes MU:admin;
      // GetAuthoObjects uses it as the manual user's identifier.
      _identifier = "MU:" + userName;
      _password = password;

      _groups = userGroups;

      _passwordLifeTime = passwordLifeTime;
      _creationDate = creationDateTime;
      _expirationDate = _creationDate.AddMinutes(_validMinutes);

      _applicationContexts = appcontext;
      _additionParameters = null;

      _ssoProviderUserTypeName = "ManualUser";
      _ssoProviderUserType = new ObjectId("CBDF3849-24F6-4162-A1CF-40820E174BFA");
      _ssoProviderType = ObjectId.Empty;
      _customUserIdentifier = string.Empty;
      _providerTicket = string.Empty;
      
    }

    /// <summary>
    /// Builds a ticket from a user resolved by an SSO provider; unlike the other constructor, it
    /// stores the SSO id in upper case, and a null password becomes an empty string while null
    /// additional parameters stay null.
    /// </summary>
    public  AuthenticationTicket
        (
          string ssoId, 
          long validMinutes, 
          DateTime creationDateTime, 
          string repositoryName,
          bool windowsAccountExists,
          SsoApi.SsoUser ssoUser, 
          CustomGroups custGroups, 
          string[] manualGroups,
          string providerTicket,
          ObjectId ssoProviderUserType,
          string ssoProviderUserTypeName,
          string password, // optional, can be null
          string[] additionalParameters, // optional, can be null
          string[] appcontext
        )
    {
      CheckRoleBasedSecurity();

      // Without a Windows account the ticket is authorized through custom groups only; with one,
      // it becomes CustomUserAndGroups when at least one custom group is given and CustomUser
      // otherwise, and custGroups.Count is read only in that second case.
      if (!windowsAccountExists)
      {
        _authenticationType = AuthenticationType.CustomGroups;
      }
      else if (custGroups.Count > 0)
      {
        _authenticationType = AuthenticationType.CustomUserAndGroups;
      }
      else
      {
        _authenticationType = AuthenticationType.CustomUser;
      }

      _ssoId = ssoId.ToUpper();
      _validMinutes = validMinutes;
      _repository = repositoryName;

      // The provider type id is read through the SSO user's Provider and its Type, so all three
      // must be non-null here.
      _ssoProviderType = ssoUser.Provider.Type.Id;
      _providerTicket = providerTicket;
      _ssoProviderUserType = ssoProviderUserType;
      _ssoProviderUserTypeName = ssoProviderUserTypeName;
      _name = ssoUser.Name;
      _password = password ?? string.Empty;

      // The SSO user's identifier serves both as the ticket identifier and as the custom
      // identifier.
      _identifier = ssoUser.Identifier;
      _customUserIdentifier = ssoUser.Identifier; 

      _groups = manualGroups;
      _customGroups = custGroups;

      _creationDate = creationDateTime;
      _expirationDate = _creationDate.AddMinutes(_validMinutes);

      _applicationContexts = appcontext;
      _additionParameters = additionalParameters;

      _passwordLifeTime = 99999; // as it is opaque, we set this here to make it valid for the long run

    }

    #endregion

    #region Fields

    private readonly AuthenticationType _authenticationType;

    private readonly string _ssoId;
    private readonly DateTime _creationDate;
    private readonly long _validMinutes;
    private readonly string _repository;

    private readonly ObjectId _ssoProviderType;
    private readonly ObjectId _ssoProviderUserType;
    private readonly string _ssoProviderUserTypeName;
    private readonly string _name;
    private readonly string _identifier;
    private readonly string _password;

    private readonly int _passwordLifeTime;

    private readonly string[] _additionParameters;

    private readonly string[] _applicationContexts;
    
    private readonly string _customUserIdentifier;

    private readonly string[] _groups;

    private readonly CustomGroups _customGroups;

    private readonly DateTime _expirationDate;

    private readonly string _providerTicket;

    #endregion

    #region Properties

    public ObjectId SsoProviderType
    {
      get { return _ssoProviderType; }
    }

    public ObjectId SsoProviderUserType
    {
      get { return _ssoProviderUserType; }
    }

    public string SsoProviderUserTypeName
    {
      get { return _ssoProviderUserTypeName; }
    }

    public string SsoProviderTicket
    {
      get { return _providerTicket; }
    }

    public DateTime CreationDateTime
    {
      get { return _creationDate; }
    }

    public DateTime ExpirationDateTime
    {
      get { return _expirationDate; }
    }

    public AuthenticationType Authentication
    {
      get { return _authenticationType; }
    }

    public long ValidMinutes
    {
      get { return _validMinutes; }
    }

    public string Repository
    {
      get { return _repository; }
    }

    public string SsoID
    {
      get { return _ssoId; }
    }

    public string Identifier
    {
      get { return _identifier; }
    }

    public string ShortName
    {
      // Computed from Identifier through Cryptography.Hash11 on every read.
      get { return Cryptography.Hash11(_identifier); }
    }

    public string Name
    {
      get { return _name; }
    }

    public string Password
    {
      get { return _password; }
    }

    public int PasswordLifeTime
    {
      get { return _passwordLifeTime; }
    }

    public string[] AdditionParameters
    {
      get { return _additionParameters; }
    }

    public string CustomIdentifier
    {
      get { return _customUserIdentifier; }
    }
     
    public CustomGroups CustomGroups
    {
      get { return _customGroups; }
    }

    public string[] Groups
    {
      get { return _groups; }
    }

    public string[] ApplicationContexts
    {
      get { return _applicationContexts; }
    }

    /// <summary>
    /// Joins the contexts with semicolons: {"a", "b"} gives "a;b" and an empty array gives an empty
    /// string; a null array cannot be joined.
    /// </summary>
    public string ApplicationContext
    {
      get
      {
        StringBuilder stringBuilder = new StringBuilder();
        for (int contextCount = 0; contextCount < _applicationContexts.Length; ++contextCount)
        {
          if (contextCount > 0)
            stringBuilder.Append(";");
          stringBuilder.Append(_applicationContexts[contextCount]);
        }
        return stringBuilder.ToString();
      }
    }

    /// <summary>
    /// A new list is built on every read, so changes to the returned list do not reach the ticket.
    /// </summary>
    public AuthorizationObjects AuthorizationObjects
    {
      get { return GetAuthoObjects(); }  
    }

    #endregion

    #region Methods

    /// <summary>
    /// The expiry is compared with DateTime.UtcNow, so creation times given to the constructors are
    /// read as UTC; the ticket counts as expired from the exact expiry instant on.
    /// </summary>
    public bool IsExpired 
    {
    	get
      {
        bool expired = DateTime.Compare(DateTime.UtcNow, _expirationDate) >= 0;
        return expired; 
      }
    }

    public AuthenticationTicket IncreaseValidity(TimeSpan timeSpan)
    {
      return new AuthenticationTicket(this, timeSpan);
    }

    private void CheckRoleBasedSecurity()
    {
    }

    #endregion


    /// <summary>
    /// Adds at most one person entry, chosen by authentication type: a manual user for
    /// UserPassword, a custom user for CustomUser or CustomUserAndGroups, and none for
    /// CustomGroups; every manual group follows, then every custom group.
    /// </summary>
    private AuthorizationObjects GetAuthoObjects()
    {
      AuthorizationObjects authoObject = new AuthorizationObjects();

      AuthorizationObject personObject;
      if((int)_authenticationType == (int)AuthenticationType.UserPassword)
      {
        personObject = new AuthorizationObject(
          _name, 
          _identifier,
          AuthorizationObjectType.ManualUser);
        authoObject.Add(personObject);
      }

      if ((int)_authenticationType == (int)AuthenticationType.CustomUser
        || (int) _authenticationType == (int) AuthenticationType.CustomUserAndGroups)
      {
        personObject = new AuthorizationObject(
          _name, 
          _identifier, 
          AuthorizationObjectType.CustomUser);
        authoObject.Add(personObject);
      }


      ///Get the MG objects
      foreach (string group in _groups)
      {
        // Manual groups get the MG: prefix in their identifier, so the group Editors becomes
        // MG:Editors, while custom groups keep the identifier they already carry.
        AuthorizationObject groupObject = new AuthorizationObject(
          group, 
          "MG:" + group, 
          AuthorizationObjectType.ManualGroup);
        authoObject.Add(groupObject);
      }

      foreach (CustomGroup curGroup in _customGroups)
      {
        AuthorizationObject groupObject = new AuthorizationObject(
          curGroup.Name, 
          curGroup.Identifier, 
          AuthorizationObjectType.CustomGroup);
        authoObject.Add(groupObject);
      }
      return (authoObject);
    }
  }
}

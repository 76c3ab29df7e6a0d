/*
 * Holds one data source's connection and login settings and converts them to and from XML through
 * the XmlObject Load and Save overrides. ID and Name are attributes of the current element, and
 * the other scalar settings are child elements written and read in the same order. The supported
 * authentication types go into an Authentications element, with one Authentication child per
 * entry. AddAuthentication fills that list from code, and Load also appends to it.
 */
using System;
using System.Collections.Generic;
using QuateTo.Tools.Xml;
using XmlLoader = QuateTo.Tools.Xml.XmlLoader;
using XmlBuilder = QuateTo.Tools.Xml.XmlBuilder;

namespace EvroLix.WSDataProvider
{
  /// <summary>
  /// Pairs a display name with an authentication type; entries of this type fill
  /// SupportedAuthentications.
  /// </summary>
  public class Authentication
  {
    public string Name;
    public WSAuthenticationType Value;
  }

  public class DataSourceUserSettings : XmlObject
  {
    /// <summary>
    /// Without a loaded value, AliasID is Guid.Empty, Authentication is Unknown, AleaEVAState is
    /// Error and the list of supported authentications is empty; string and bool settings keep
    /// their type defaults of null and false.
    /// </summary>
    public DataSourceUserSettings()
    {
      AliasID = Guid.Empty;
      Authentication = WSAuthenticationType.Unknown;
      AleaEVAState = WSEventAgentState.Error;

      SupportedAuthentications = new List<Authentication>();
    }

    #region Properties

    public Guid AliasID { get; set; }

    public string Name { get; set; }

    public bool Changed { get; set; }

    public string LoginError { get; set; }

    public bool Connect { get; set; }

    public WSAuthenticationType Authentication { get; set; }

    public string UserName { get; set; }

    public string Password { get; set; }

    public bool RememberUserName { get; set; }

    public bool RememberPassword { get; set; }

    public string SAPClient { get; set; }

    public string SAPLanguage { get; set; }

    public WSEventAgentState AleaEVAState { get; set; }

    public List<Authentication> SupportedAuthentications { get; private set; }

    #endregion

    #region Own Methods

    /// <summary>
    /// Appends without checking for an entry of the same type or name, so duplicates are kept.
    /// </summary>
    public void AddAuthentication(WSAuthenticationType type, string name)
    {
      SupportedAuthentications.Add(new Authentication() { Name = name, Value = type });
    }

    #endregion

    #region XmlObject implementation

    protected override void Load(XmlLoader loader)
    {
      loader.ReadAttribute<Guid>("ID", value => AliasID = value);
      loader.ReadAttribute<string>("Name", value => Name = value);
      loader.ReadElement<bool>("Changed", value => Changed = value);
      loader.ReadElement<string>("LoginError", value => LoginError = value);
      loader.ReadElement<bool>("Connect", value => Connect = value);
      loader.ReadElement<WSAuthenticationType>("Authentication", value => Authentication = value);
      loader.ReadElement<string>("UserName", value => UserName = value);
      loader.ReadElement<string>("Password", value => Password = value);
      loader.ReadElement<bool>("RememberUserName", value => RememberUserName = value);
      loader.ReadElement<bool>("RememberPassword", value => RememberPassword = value);
      loader.ReadElement<string>("SAPClient", value => SAPClient = value);
      loader.ReadElement<string>("SAPLanguage", value => SAPLanguage = value);
      loader.ReadElement<WSEventAgentState>("AleaEVAState", value => AleaEVAState = value);
      // Each child of Authentications becomes one entry whatever its element name, with Name and
      // Value read from its attributes; when the element is absent the list keeps whatever it
      // already held.
      if (loader.SelectElement("Authentications"))
      {
        Authentication authentication;
        loader.ForEachChildElement(() => {
          authentication = new Authentication();
          loader.ReadAttribute<string>("Name", value => authentication.Name = value);
          loader.ReadAttribute<WSAuthenticationType>("Value", value => authentication.Value = value);
          SupportedAuthentications.Add(authentication);
        });
        loader.UnselectElement();
      }
    }

    protected override void Save(XmlBuilder builder)
    {
      builder.AddAttribute("ID", AliasID);
      builder.AddAttribute("Name", Name);
      builder.AddElement("Changed", Changed);
      builder.AddElement("LoginError", LoginError);
      builder.AddElement("Connect", Connect);
      builder.AddElement("Authentication", Authentication);
      builder.AddElement("UserName", UserName);
      builder.AddElement("Password", Password);
      builder.AddElement("RememberUserName", RememberUserName);
      builder.AddElement("RememberPassword", RememberPassword);
      builder.AddElement("SAPClient", SAPClient);
      builder.AddElement("SAPLanguage", SAPLanguage);
      builder.AddElement("AleaEVAState", AleaEVAState);
      // The Authentications element is written even when the list is empty, so Save output always
      // contains it.
      builder.BeginElement("Authentications");
      foreach (Authentication authentication in SupportedAuthentications)
      {
        builder.BeginElement("Authentication");
        builder.AddAttribute("Name", authentication.Name);
        builder.AddAttribute("Value", authentication.Value);
        builder.EndElement();
      }
      builder.EndElement();
    }

    #endregion
  }
}

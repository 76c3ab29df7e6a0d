/*
 * Edits an ASP.NET web.config file in memory with LINQ to XML. It switches a web application to
 * WS-Federation sign-in through Microsoft.IdentityModel and WCF federation bindings, and can
 * switch it back. Open loads the file, or starts an empty configuration root, and caches Root,
 * appSettings and system.web; every other public method assumes Open has already run. Each method
 * changes that shared XDocument and returns the same instance so calls can be chained, and Write
 * saves the result back to the opened path. Add methods find or create each element on a path and
 * then set attributes, so running them again updates entries instead of duplicating them. Remove
 * methods take out the same entries and then prune any container left with no attributes and no
 * children.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;


namespace EvroLix.WebConfiguration.Configuration
{
    /// <summary>
    /// One instance holds one opened document. The cached element properties point into it, so
    /// calling Open again replaces all of them along with the target path.
    /// </summary>
    public class IFSWebConfigUpdater
    {
        /// <summary>
        /// Written as the assembly attribute under compilation/assemblies. AddAssembly and
        /// RemoveAssembly match it by exact, case-sensitive comparison, so this spelling must stay
        /// identical in both places.
        /// </summary>
        const string MicrosoftIdentityAssembly = "Microsoft.IdentityModel, Version=3.5.0.0, Culture=neutral, PublicKeyToken=31BF3856AD364E35";

        /// <summary>
        /// Used as the name attribute of module entries; the same names are what RemoveModules
        /// looks up, so renaming one here orphans entries already written.
        /// </summary>
        const string Key_WSFederationAuthenticationModule = "WSFederationAuthenticationModule";
        const string Key_SessionAuthenticationModule = "SessionAuthenticationModule";
        /// <summary>
        /// Used both as the element name directly under the configuration root and as the section
        /// name registered in configSections; both must match for the section to be recognised.
        /// </summary>
        const string Key_MicrosoftIdentityModel = "microsoft.identityModel";
        const string Key_FederationMetadataLocation = "FederationMetadataLocation";
        const string Key_FederationMetadata = "FederationMetadata";
        /// <summary>
        /// Registered as a behavior extension name and also created as an empty element inside the
        /// federation behavior, so the two uses must stay in step.
        /// </summary>
        const string Key_FederatedServiceHostConfiguration = "federatedServiceHostConfiguration";

        /// <summary>
        /// Type string written into configSections for the identity-model section by
        /// AddMicrosoftIdentityConfigSection.
        /// </summary>
        const string Section_MicrosoftIdentityModel = "Microsoft.IdentityModel.Configuration.MicrosoftIdentityModelSection, Microsoft.IdentityModel, Version=3.5.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";

        /// <summary>
        /// Assembly-qualified type names written as the type attribute of the module, issuer
        /// registry, token handler and behavior extension entries.
        /// </summary>
        const string Namespace_WSFederationAuthenticationModule = "Microsoft.IdentityModel.Web.WSFederationAuthenticationModule, Microsoft.IdentityModel, Version=3.5.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        const string Namespace_SessionAuthenticationModule = "Microsoft.IdentityModel.Web.SessionAuthenticationModule, Microsoft.IdentityModel, Version=3.5.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        const string NameSpace_IssuerNameRegistry = "Microsoft.IdentityModel.Tokens.ConfigurationBasedIssuerNameRegistry, Microsoft.IdentityModel, Version=3.5.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        const string NameSpace_SecurityTokenHandlers11 = "Microsoft.IdentityModel.Tokens.Saml11.Saml11SecurityTokenHandler, Microsoft.IdentityModel, Version=3.5.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        const string NameSpace_SecurityTokenHandlers2 = "Microsoft.IdentityModel.Tokens.Saml2.Saml2SecurityTokenHandler, Microsoft.IdentityModel, Version=3.5.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        const string NameSpace_ServiceHostConfiguration = "Microsoft.IdentityModel.Configuration.ConfigureServiceHostBehaviorExtensionElement, Microsoft.IdentityModel, Version=3.5.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";

        /// <summary>
        /// Element and attribute names shared by the lookups and writers below; GetByAttribute
        /// compares against them case-sensitively.
        /// </summary>
        const string Section_SystemWeb = "system.web";
        const string Section_AppSettings = "appSettings";
        const string Section_Configuration = "configuration";

        const string Element_Add = "add";
        const string Attribute_Name = "name";
        const string Attribute_Scheme = "scheme";
        const string Attribute_Type = "type";
        const string Attribute_Value = "value";
        const string Element_Remove = "remove";
        const string Element_ClaimType = "claimType";

        /// <summary>
        /// Path passed to Open; Write saves to it, which creates the file when Open found none.
        /// </summary>
        private string _location;

        /// <summary>
        /// Set only by Open. AppSettings and SystemWeb are created under Root when missing, so
        /// after a successful Open they are never null.
        /// </summary>
        public XElement AppSettings { get; private set; }
        public XElement Root { get; private set; }
        public XElement SystemWeb { get; private set; }
        public XDocument WebConfigDoc { get; private set; }

        /// <summary>
        /// Must be called before any other method, since every other method reads Root, SystemWeb
        /// or WebConfigDoc.
        /// </summary>
        public IFSWebConfigUpdater Open (string location)
        {
            _location = location;
            if (!File.Exists(_location))
            {
                // A missing file yields a document holding only an empty configuration element;
                // nothing touches the disk until Write.
                WebConfigDoc = new XDocument(new XElement(Section_Configuration));
            }
            else
            {
                WebConfigDoc = XDocument.Load(_location);
            }
            // Root is the configuration element that all later lookups search from.
            Root = WebConfigDoc.Element(Section_Configuration);
            // Because these two sections are created eagerly, even a file that is otherwise left
            // alone gains empty appSettings and system.web elements if it is written.
            AppSettings = GetElementCreateIfNotExists(Root, Section_AppSettings);
            SystemWeb = GetElementCreateIfNotExists(Root, Section_SystemWeb);
            return this;
        }

        /// <summary>
        /// Serialises the whole in-memory document over the path given to Open; any earlier content
        /// of that file is replaced.
        /// </summary>
        public IFSWebConfigUpdater Write ()
        {
            WebConfigDoc.Save(_location);
            return this;
        }

        /// <summary>
        /// Writes impersonate="false" on system.web/identity, creating identity if needed.
        /// </summary>
        public IFSWebConfigUpdater TurnOffImpersonation()
        {
            SetIdentityImpersonation(false);
            return this;
        }

        public IFSWebConfigUpdater TurnOnImpersonation()
        {
            SetIdentityImpersonation(true);
            return this;
        }

        /// <summary>
        /// Checks only for a direct child of Root, not for the section anywhere deeper in the file.
        /// </summary>
        public bool HasMicrosoftIdentityModel()
        {
            return DoesElementExist (Root, Key_MicrosoftIdentityModel);
        }

        /// <summary>
        /// Builds or updates the microsoft.identityModel/service tree. Each element is found or
        /// created, so existing siblings are kept and only the attributes named here are
        /// overwritten.
        /// </summary>
        public IFSWebConfigUpdater AddMicrosoftIdentityModel (
                                                                string audienceUri,
                                                                string realmCertificateThumbprint,
                                                                string issuer,
                                                                string realm,
                                                                string issuerCertificateThumbprint,
                                                                string issuerTrustUrl
                                                             )
        {
            XElement mt = GetElementCreateIfNotExists(Root, Key_MicrosoftIdentityModel);
            XElement service = GetElementCreateIfNotExists(mt, "service");
            XElement appService = GetElementCreateIfNotExists(service, "applicationService");
            XElement claimTypeRequired = GetElementCreateIfNotExists(appService, "claimTypeRequired");

            // Fills claimTypeRequired with claimType elements keyed by their type attribute, each
            // marked optional="true".
            AddClaims (claimTypeRequired, Element_ClaimType, Attribute_Type, "optional");

            XElement audienceUris = GetElementCreateIfNotExists(service, "audienceUris");
            // An audience entry is keyed by its own value. When it already exists, setting the
            // same value changes nothing; otherwise it is appended, so any other audience URIs
            // already present are kept.
            var keys = GetByAttribute (audienceUris, Element_Add, Attribute_Value, audienceUri);
            AddElementOrSetAttribute(audienceUris, keys, Element_Add, Attribute_Value, audienceUri);
            
            XElement certValid = GetElementCreateIfNotExists(service, "certificateValidation");
            // Overwrites any certificate validation mode already in the file.
            certValid.SetAttributeValue("certificateValidationMode", "None");

            XElement serviceCert = GetElementCreateIfNotExists(service, "serviceCertificate");
            // The certificate is looked up by thumbprint in the LocalMachine My store. All four
            // attributes are overwritten, so an earlier reference by another find type is
            // replaced.
            XElement certRef = GetElementCreateIfNotExists(serviceCert, "certificateReference");
            certRef.SetAttributeValue("x509FindType", "FindByThumbprint");
            certRef.SetAttributeValue("findValue", realmCertificateThumbprint);
            certRef.SetAttributeValue("storeLocation", "LocalMachine");
            certRef.SetAttributeValue("storeName", "My");

            XElement fedAuth = GetElementCreateIfNotExists(service, "federatedAuthentication");
            XElement wsFed = GetElementCreateIfNotExists(fedAuth, "wsFederation");
            wsFed.SetAttributeValue("passiveRedirectEnabled", "true");
            wsFed.SetAttributeValue("issuer", issuer);
            wsFed.SetAttributeValue("realm", realm);
            wsFed.SetAttributeValue("requireHttps", "true");

            // The cookie name and the SSL requirement are set on the first cookieHandler element,
            // replacing any values already there.
            XElement cookieHandler = GetElementCreateIfNotExists(fedAuth, "cookieHandler");
            // A bool passed to SetAttributeValue is converted with XmlConvert, so the attribute
            // text is "true".
            cookieHandler.SetAttributeValue("requireSsl", true);
            cookieHandler.SetAttributeValue(Attribute_Name, "IFS_FedAuth");

            XElement issuerNameRegistry = GetElementCreateIfNotExists(service, "issuerNameRegistry");
            issuerNameRegistry.SetAttributeValue(Attribute_Type, NameSpace_IssuerNameRegistry);
            XElement trustedIssuers = GetElementCreateIfNotExists(issuerNameRegistry, "trustedIssuers");
            // A trusted issuer is keyed by name=issuerTrustUrl. Rerunning with the same URL
            // replaces only that entry's thumbprint, while issuers with other URLs stay.
            keys = GetByAttribute (trustedIssuers, Element_Add, Attribute_Name, issuerTrustUrl);
            AddElementOrSetAttributePair(trustedIssuers, keys, Element_Add, Attribute_Name, issuerTrustUrl, "thumbprint", issuerCertificateThumbprint);
            
            return this;
        }

        /// <summary>
        /// Adds the WCF federation setup under system.serviceModel: a behavior extension, a named
        /// service behavior with a service certificate, an http protocol mapping, a
        /// ws2007FederationHttpBinding binding and hosting-environment flags.
        /// </summary>
        public IFSWebConfigUpdater AddSystemServiceModel(string issuerCertificateThumbprint, string issureMexAddress)
        {
            var systemServiceModel = GetElementCreateIfNotExists(Root, "system.serviceModel");

            XElement extensions = GetElementCreateIfNotExists(systemServiceModel, "extensions");
            XElement behaviorExtensions = GetElementCreateIfNotExists(extensions, "behaviorExtensions");
            var keys = GetByAttribute(behaviorExtensions, Element_Add, Attribute_Name, Key_FederatedServiceHostConfiguration);
            // Registers or updates the behavior extension so the marker element created inside the
            // behavior below can be resolved.
            AddElementOrSetAttributePair(behaviorExtensions, keys, Element_Add, Attribute_Name, Key_FederatedServiceHostConfiguration, Attribute_Type, NameSpace_ServiceHostConfiguration);

            XElement behaviors = GetElementCreateIfNotExists(systemServiceModel, "behaviors");
            XElement serviceBehaviors = GetElementCreateIfNotExists(behaviors, "serviceBehaviors");
            // Finds the behavior whose name is ws2007FederationBehavior, or appends a new one, so
            // behaviors with other names are left alone.
            XElement behavior = GetElementCreateIfNotExists(serviceBehaviors, "behavior", Attribute_Name, "ws2007FederationBehavior");
            // Empty marker element whose name must equal the behavior extension name registered
            // above.
            GetElementCreateIfNotExists(behavior, Key_FederatedServiceHostConfiguration);

            XElement serviceCredentials = GetElementCreateIfNotExists(behavior, "serviceCredentials");
            XElement serviceCertificate = GetElementCreateIfNotExists(serviceCredentials, "serviceCertificate");
            // The certificate is located by thumbprint in the LocalMachine My store, with any
            // existing values replaced.
            serviceCertificate.SetAttributeValue("findValue", issuerCertificateThumbprint);
            serviceCertificate.SetAttributeValue("storeLocation", "LocalMachine");
            serviceCertificate.SetAttributeValue("storeName", "My");
            serviceCertificate.SetAttributeValue("x509FindType", "FindByThumbprint");

            XElement protocolMapping = GetElementCreateIfNotExists(systemServiceModel, "protocolMapping");
            keys = GetByAttribute(protocolMapping, Element_Add, Attribute_Scheme, "http");
            // Maps the http scheme to ws2007FederationHttpBinding; an existing http mapping has
            // its binding replaced, not duplicated.
            AddElementOrSetAttributePair(protocolMapping, keys, Element_Add, Attribute_Scheme, "http", "binding", "ws2007FederationHttpBinding");

            XElement bindings = GetElementCreateIfNotExists(systemServiceModel, "bindings");
            XElement fedBinding = GetElementCreateIfNotExists(bindings, "ws2007FederationHttpBinding");
            // The first binding element is reused whatever its name, so an existing binding under
            // ws2007FederationHttpBinding is changed in place.
            XElement binding = GetElementCreateIfNotExists(fedBinding, "binding");
            XElement security = GetElementCreateIfNotExists(binding, "security");
            security.SetAttributeValue("mode", "Message");
            XElement message = GetElementCreateIfNotExists(security, "message");
            XElement issuerMetadata = GetElementCreateIfNotExists(message, "issuerMetadata");
            issuerMetadata.SetAttributeValue("address", issureMexAddress);
            XElement claimTypeRequirements = GetElementCreateIfNotExists(message, "claimTypeRequirements");

            // Unlike the identity model, this binding lists claims as add elements keyed by a
            // claimType attribute and marked isOptional="true".
            AddClaims (claimTypeRequirements, Element_Add, Element_ClaimType, "isOptional");

            XElement serviceHostingEnvironment = GetElementCreateIfNotExists(systemServiceModel, "serviceHostingEnvironment");
            serviceHostingEnvironment.SetAttributeValue("aspNetCompatibilityEnabled", "true");
            serviceHostingEnvironment.SetAttributeValue("multipleSiteBindingsEnabled", "true");

            return this;
        }

        /// <summary>
        /// For system.webServer/modules the entries also get preCondition="managedHandler"; the
        /// httpModules variant below does not.
        /// </summary>
        public IFSWebConfigUpdater AddWebServerModules ()
        {
            XElement webserver = GetElementCreateIfNotExists (Root, "system.webServer");
            AddModules(webserver, "modules", true);
            return this;
        }

        public IFSWebConfigUpdater AddHttpModules()
        {
            AddModules(SystemWeb, "httpModules", false);
            return this;
        }

        /// <summary>
        /// The caller picks the element to change. The first deny element under authorization is
        /// reused whatever its current users value, and set to "?", which ASP.NET reads as
        /// anonymous users.
        /// </summary>
        public IFSWebConfigUpdater AddDenyUsers (XElement root)
        {
            XElement authorization = GetElementCreateIfNotExists (root, "authorization");
            XElement deny = GetElementCreateIfNotExists(authorization, "deny");
            deny.SetAttributeValue("users", "?");
            return this;
        }

        /// <summary>
        /// Adds the Microsoft.IdentityModel assembly under compilation/assemblies once; a matching
        /// entry already present is left as it is.
        /// </summary>
        public IFSWebConfigUpdater AddAssembly (XElement systemWeb)
        {
            XElement compilation = GetElementCreateIfNotExists (systemWeb, "compilation");
            XElement assemblies = GetElementCreateIfNotExists(compilation, "assemblies");
            var keys = GetByAttribute (assemblies, Element_Add, "assembly", MicrosoftIdentityAssembly);
            AddElementOrSetAttribute (assemblies, keys, Element_Add, "assembly", MicrosoftIdentityAssembly);
            return this;
        }

        /// <summary>
        /// Creates or reuses a location element for the FederationMetadata path and allows
        /// users="*", meaning all users, on the first allow element there.
        /// </summary>
        public IFSWebConfigUpdater AddFederationMetadataLocationAllowUsers()
        {
            XElement location = AddLocation (Key_FederationMetadata);
            XElement systemWeb = GetElementCreateIfNotExists (location, Section_SystemWeb);
            XElement authorization = GetElementCreateIfNotExists (systemWeb, "authorization");
            XElement allow = GetElementCreateIfNotExists (authorization, "allow");
            allow.SetAttributeValue("users", "*");
            return this;
        }

        public IFSWebConfigUpdater AddFederationMetadataLocationSetting (string value)
        {
            return AddSetting(Key_FederationMetadataLocation, value);
        }

        /// <summary>
        /// Upserts an appSettings entry. For example, with &lt;add key="A" value="old"/&gt;
        /// present, AddSetting("A","new") rewrites value to "new"; with no match, a new add element
        /// is appended. Only the first duplicate key is touched.
        /// </summary>
        public IFSWebConfigUpdater AddSetting (string key, string value)
        {
            // Looked up again, not read from AppSettings, so this still works if appSettings was
            // pruned by RemoveSetting since Open.
            XElement appSettings = GetElementCreateIfNotExists(Root, Section_AppSettings);
            var keys = GetByAttribute(appSettings, Element_Add, "key", key);
            AddElementOrSetAttributePair(appSettings, keys, Element_Add, "key", key, Attribute_Value, value);
            return this;
        }

        /// <summary>
        /// Sets validateRequest="false" on the pages element of the system.web element the caller
        /// supplies.
        /// </summary>
        public IFSWebConfigUpdater AddPagesValidationRequest(XElement systemWeb)
        {
            XElement pages = GetElementCreateIfNotExists(systemWeb, "pages");
            pages.SetAttributeValue("validateRequest", "false");
            return this;
        }

        public IFSWebConfigUpdater AddMicrosoftIdentityConfigSection ()
        {
            return AddConfigSection (Key_MicrosoftIdentityModel, Section_MicrosoftIdentityModel);
        }

        /// <summary>
        /// Sets requestValidationType on httpRuntime to the value as given, creating httpRuntime if
        /// needed.
        /// </summary>
        public IFSWebConfigUpdater AddHttpRunTimeRequestValidator(XElement systemWeb)
        {
            XElement httpRuntime = GetElementCreateIfNotExists(systemWeb, "httpRuntime");
            httpRuntime.SetAttributeValue("requestValidationType", "IfsRequestValidator");
            return this;
        }

        /// <summary>
        /// Registers or updates a section entry by name. Its type is overwritten when the name
        /// already exists.
        /// </summary>
        public IFSWebConfigUpdater AddConfigSection (string name, string type)
        {
            // configSections is inserted as the first child because .NET configuration requires it
            // to come before every other section.
            XElement configSections = GetElementCreateIfNotExists(Root, "configSections", true);
            var keys = GetByAttribute(configSections, "section", Attribute_Name, name);
            AddElementOrSetAttributePair(configSections, keys, "section", Attribute_Name, name, Attribute_Type, type);
            return this;
        }

        /// <summary>
        /// Removes only the validateRequest attribute; the pages element stays even when it is left
        /// empty.
        /// </summary>
        public IFSWebConfigUpdater RemovePagesValidationRequest(XElement systemWeb)
        {
            XElement pages;
            if (TryGetElement(systemWeb, "pages", out pages))
            {
                RemoveAttribute(pages, "validateRequest");
            }
            return this;
        }

        public IFSWebConfigUpdater RemoveHttpRunTimeRequestValidator(XElement systemWeb)
        {
            XElement httpRuntime;
            if (TryGetElement(systemWeb, "httpRuntime", out httpRuntime))
            {
                RemoveAttribute(httpRuntime, "requestValidationType");
            }
            return this;
        }

        /// <summary>
        /// Removes the first microsoft.identityModel child of Root. When none exists, one is
        /// created and removed at once, so the document ends unchanged.
        /// </summary>
        public IFSWebConfigUpdater RemoveMicrosoftIdentityModel ()
        {
            XElement microsoftIdentityModel = GetElementCreateIfNotExists(Root, Key_MicrosoftIdentityModel);
            microsoftIdentityModel.Remove();
            return this;
        }

        /// <summary>
        /// Reverses AddSystemServiceModel one branch at a time, removing only the entries that
        /// method adds. Each container is pruned only when nothing else is left in it.
        /// </summary>
        public IFSWebConfigUpdater RemoveSystemServiceModel()
        {
            XElement systemServicemodeles;
            // Nothing to undo when the section is absent.
            if (!TryGetElement(Root, "system.serviceModel", out systemServicemodeles))
            {
                return this;
            }

            XElement extensions, behaviorExtensions;
            if (TryGetElement(systemServicemodeles, "extensions", out extensions))
            {
                if (TryGetElement (extensions, "behaviorExtensions", out behaviorExtensions))
                {
                    var keys = GetByAttribute(behaviorExtensions, Element_Add, Attribute_Name, Key_FederatedServiceHostConfiguration);
                    RemoveFirstElement(keys);
                }
                // behaviorExtensions is null when TryGetElement failed; the pruning helper accepts
                // null.
                RemoveWhenNoChildrenAndNoAttributes(behaviorExtensions);
                RemoveWhenNoChildrenAndNoAttributes(extensions);
            }

            XElement behaviors, serviceBehaviors;
            if (TryGetElement(systemServicemodeles, "behaviors", out behaviors))
            {
                if (TryGetElement(behaviors, "serviceBehaviors", out serviceBehaviors))
                {
                    var keys = GetByAttribute(serviceBehaviors, "behavior", Attribute_Name, "ws2007FederationBehavior");
                    // Removes the named federation behavior together with its credentials and
                    // marker element.
                    RemoveFirstElement(keys);
                }
                RemoveWhenNoChildrenAndNoAttributes(serviceBehaviors);
                RemoveWhenNoChildrenAndNoAttributes(behaviors);
            }

            XElement protocolMapping;
            if (TryGetElement(systemServicemodeles, "protocolMapping", out protocolMapping))
            {
                RemoveFirstElement(GetByAttribute(protocolMapping, Element_Add, Attribute_Scheme, "http"));
                RemoveWhenNoChildrenAndNoAttributes(protocolMapping);
            }

            XElement bindings;
            if (TryGetElement(systemServicemodeles, "bindings", out bindings))
            {
                XElement fedBinding;
                if (TryGetElement(bindings, "ws2007FederationHttpBinding", out fedBinding))
                {
                    // Removes the whole ws2007FederationHttpBinding element, including any
                    // bindings of that type not added by this class.
                    fedBinding.Remove();
                }
                RemoveWhenNoChildrenAndNoAttributes(bindings);
            }

            // system.serviceModel goes only if every child and attribute is gone, which keeps
            // sections that still hold other settings.
            RemoveWhenNoChildrenAndNoAttributes(systemServicemodeles);
            return this;
        }

        /// <summary>
        /// Pruning in RemoveModules can also remove system.web itself if it ends up empty.
        /// </summary>
        public IFSWebConfigUpdater RemoveHttpModules()
        {
            RemoveModules(SystemWeb, "httpModules");
            return this;
        }

        public IFSWebConfigUpdater RemoveWebServerModules()
        {
            // system.webServer is created if it is missing and is left in place when no modules
            // element is found under it.
            XElement webserver = GetElementCreateIfNotExists(Root, "system.webServer");
            RemoveModules(webserver, "modules");
            return this;
        }

        /// <summary>
        /// Removes the first matching assembly entry, then prunes assemblies and compilation when
        /// they are left empty.
        /// </summary>
        public IFSWebConfigUpdater RemoveAssembly(XElement systemWeb)
        {
            XElement compilation;
            if (TryGetElement (systemWeb, "compilation", out compilation))
            {
                XElement assemblies;
                if (TryGetElement(compilation, "assemblies", out assemblies))
                {
                    var keys = GetByAttribute(assemblies, Element_Add, "assembly", MicrosoftIdentityAssembly);
                    if (keys.Count() > 0)
                    {
                        XElement element = keys.First();
                        element.Remove();
                    }
                    RemoveWhenNoChildrenAndNoAttributes(assemblies);
                }
                RemoveWhenNoChildrenAndNoAttributes(compilation);
            }
            return this;
        }

        /// <summary>
        /// Removes only the first location whose path matches exactly; other duplicates remain.
        /// </summary>
        public IFSWebConfigUpdater RemoveLocation(string path)
        {
            var keys = GetByAttribute(Root, "location", "path", path);
            if (keys.Count() > 0)
            {
                XElement element = keys.First();
                element.Remove();
            }
            return this;
        }

        /// <summary>
        /// Removes only a deny entry whose users value is exactly "?"; deny rules for other users
        /// are kept.
        /// </summary>
        public IFSWebConfigUpdater RemoveDenyUsers(XElement root)
        {
            XElement authorization;
            if (TryGetElement(root, "authorization", out authorization))
            {
                RemoveFirstElement(GetByAttribute(authorization, "deny", "users", "?"));
                RemoveWhenNoChildrenAndNoAttributes(authorization);
            }
            return this;
        }

        public IFSWebConfigUpdater RemoveFederationMetadataLocation ()
        {
            return RemoveLocation (Key_FederationMetadata);
        }

        public IFSWebConfigUpdater RemoveFederationMetadataLocationSetting ()
        {
            return RemoveSetting(Key_FederationMetadataLocation);
        }

        /// <summary>
        /// Removes the first add entry with this key and drops appSettings if it becomes empty.
        /// </summary>
        public IFSWebConfigUpdater RemoveSetting (string key)
        {
            XElement appSettings;
            if (TryGetElement(Root, Section_AppSettings, out appSettings))
            {
                var keys = GetByAttribute(appSettings, Element_Add, "key", key);
                RemoveFirstElement(keys);
                RemoveWhenNoChildrenAndNoAttributes(appSettings);
            }
            return this;
        }

        public IFSWebConfigUpdater RemoveMicrosoftIdentityConfigSection ()
        {
            return RemoveConfigSection(Key_MicrosoftIdentityModel);
        }

        /// <summary>
        /// Removes the first section entry with this name; configSections is dropped when nothing
        /// is left in it.
        /// </summary>
        public IFSWebConfigUpdater RemoveConfigSection(string name)
        {
            XElement configSections;
            if (TryGetElement(Root, "configSections", out configSections))
            {
                var keys = GetByAttribute(configSections, "section", Attribute_Name, name);
                RemoveFirstElement(keys);
                RemoveWhenNoChildrenAndNoAttributes(configSections);
            }
            return this;
        }

        #region Private functions

        private void AddMicrosoftIdentityModel_AddSecurityTokenHandlers(XElement service, string nameSpace)
        {
            XElement securityTokenHandlers = GetElementCreateIfNotExists(service, "securityTokenHandlers");
            var keys = GetByAttribute(securityTokenHandlers, Element_Remove, Attribute_Type, nameSpace);
            AddElementOrSetAttribute(securityTokenHandlers, keys, Element_Remove, Attribute_Type, nameSpace);

            keys = GetByAttribute(securityTokenHandlers, Element_Add, Attribute_Type, nameSpace);
            var add = AddElementOrSetAttribute(securityTokenHandlers, keys, Element_Add, Attribute_Type, nameSpace);
            XElement samlSecurityToken = GetElementCreateIfNotExists (add, "samlSecurityTokenRequirement");
            samlSecurityToken.SetAttributeValue ("mapToWindows", "true");
            samlSecurityToken.SetAttributeValue ("useWindowsTokenService", "true");
        }

        /// <summary>
        /// Upserts the fixed list of claim URIs under parent. The element and attribute names come
        /// from the caller, so the same list serves both the identity-model and the WCF binding
        /// formats.
        /// </summary>
        private void AddClaims (XElement parent, string elementName, string attributeName, string optionalAttributeName)
        {
            var claimTypes = new string[]
            {
                "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name",
                "http://schemas.microsoft.com/ws/2008/06/identity/claims/role",
                "http://schemas.dorveren.com/claims/Customer",
                "http://schemas.dorveren.com/claims/EnvironmentType",
                "http://schemas.dorveren.com/claims/Tenant",
                "http://schemas.dorveren.com/claims/Identity",
                "http://schemas.dorveren.com/claims/SecurityRole",
                "http://schemas.dorveren.com/claims/AccountingEntity",
                "http://schemas.dorveren.com/claims/ApplicationInstance",
                "http://schemas.dorveren.com/claims/EAMTemplate",
                "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/emailaddress",
                "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/givenname",
                "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/upn",
                "http://schemas.xmlsoap.org/claims/CommonName",
                "http://schemas.xmlsoap.org/claims/EmailAddress",
                "http://schemas.xmlsoap.org/claims/Group",
                "http://schemas.xmlsoap.org/claims/UPN",
                "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/surname",
                "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/privatepersonalidentifier",
                "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier",
                "http://schemas.microsoft.com/ws/2008/06/identity/claims/authenticationinstant",
                "http://schemas.microsoft.com/ws/2008/06/identity/claims/authenticationmethod",
                "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/denyonlysid",
                "http://schemas.microsoft.com/ws/2008/06/identity/claims/denyonlyprimarysid",
                "http://schemas.microsoft.com/ws/2008/06/identity/claims/denyonlyprimarygroupsid",
                "http://schemas.microsoft.com/ws/2008/06/identity/claims/groupsid",
                "http://schemas.microsoft.com/ws/2008/06/identity/claims/primarygroupsid",
                "http://schemas.microsoft.com/ws/2008/06/identity/claims/primarysid",
                "http://schemas.microsoft.com/ws/2008/06/identity/claims/windowsaccountname",
            };
            // Each claim is matched on its own, so claims already present are only re-marked
            // optional and missing ones are appended in list order.
            foreach (string claimType in claimTypes)
            {
                var keys = GetByAttribute(parent, elementName, attributeName, claimType);
                AddElementOrSetAttributePair (parent, keys, elementName, attributeName, claimType, optionalAttributeName, "true");
            }
        }

        /// <summary>
        /// Upserts an add entry keyed by name, sets its type, and adds preCondition only when
        /// asked; it never removes an existing preCondition.
        /// </summary>
        private void AddModule (XElement modules, IEnumerable<XElement> keys, bool setPreCondition, string key, string value)
        {
            XElement element = AddElementOrSetAttributePair(modules, keys, Element_Add, Attribute_Name, key, Attribute_Type, value);
            if (setPreCondition)
            {
                element.SetAttributeValue ("preCondition", "managedHandler");
            }
        }

        /// <summary>
        /// Runs the same upsert for both modules, so each module name ends with exactly one matched
        /// entry carrying the current type.
        /// </summary>
        private void AddModules(XElement parent, string modulesName, bool setPreCondition)
        {
            XElement modules = GetElementCreateIfNotExists(parent, modulesName);
            var keys = GetByAttribute(modules, Element_Add, Attribute_Name, Key_WSFederationAuthenticationModule);
            AddModule (modules, keys, setPreCondition, Key_WSFederationAuthenticationModule, Namespace_WSFederationAuthenticationModule);
            keys = GetByAttribute(modules, Element_Add, Attribute_Name, Key_SessionAuthenticationModule);
            AddModule (modules, keys, setPreCondition, Key_SessionAuthenticationModule, Namespace_SessionAuthenticationModule);
        }

        /// <summary>
        /// Returns the first matching element or a newly appended one. Callers pass the lookup they
        /// built for the same element and attribute, so on a match setting the attribute rewrites
        /// the value it already has.
        /// </summary>
        private XElement AddElementOrSetAttribute(XElement parent, IEnumerable<XElement> keys, string elementName, string attributeNameKey, string attributeNameValue)
        {
            XElement result = null;
            // keys is a deferred query; Count and First each enumerate it again, reading the
            // parent's children as they are at that moment.
            if (keys.Count() == 0)
            {
                result = new XElement(elementName);
                result.Add(new XAttribute(attributeNameKey, attributeNameValue));
                parent.Add(result);
                return result;
            }
            result = keys.First();
            result.SetAttributeValue(attributeNameKey, attributeNameValue);
            return result;
        }

        /// <summary>
        /// Like AddElementOrSetAttribute, but also sets a second attribute. For example, with key
        /// A→old present, calling it with A and value "new" updates the value attribute on the
        /// existing element and appends nothing.
        /// </summary>
        private XElement AddElementOrSetAttributePair(XElement parent, IEnumerable<XElement> keys, string elementName, string attributeNameKey, string attributeNameValue, string attributeValueKey, string attributeValueValue)
        {
            XElement result = null;
            if (keys.Count() == 0)
            {
                result = new XElement(elementName);
                result.Add(new XAttribute(attributeNameKey, attributeNameValue));
                result.Add(new XAttribute(attributeValueKey, attributeValueValue));
                parent.Add(result);
                return result;
            }
            result = keys.First();
            result.SetAttributeValue(attributeNameKey, attributeNameValue);
            result.SetAttributeValue(attributeValueKey, attributeValueValue);

            return result;
        }

        /// <summary>
        /// Returns the location element for this path, appending one to Root when none exists.
        /// Re-setting path on a found element leaves it unchanged.
        /// </summary>
        private XElement AddLocation (string path)
        {
            var keys = GetByAttribute(Root, "location", "path", path);
            if (keys.Count() == 0)
            {
                var location = new XElement("location");
                location.Add(new XAttribute("path", path));
                Root.Add(location);
                return location;
            }

            var element = keys.First();
            element.SetAttributeValue ("path", path);
            return element;
        }

        /// <summary>
        /// Removes both module entries, then prunes the modules element and then parent if each is
        /// left empty, in that order so the parent check sees the removal.
        /// </summary>
        private void RemoveModules(XElement parent, string modulesName)
        {
            XElement modules;
            if (TryGetElement(parent, modulesName, out modules))
            {
                var keys = GetByAttribute(modules, Element_Add, Attribute_Name, Key_WSFederationAuthenticationModule);
                RemoveFirstElement(keys);
                keys = GetByAttribute(modules, Element_Add, Attribute_Name, Key_SessionAuthenticationModule);
                RemoveFirstElement(keys);
                RemoveWhenNoChildrenAndNoAttributes(modules);
                RemoveWhenNoChildrenAndNoAttributes(parent);
            }
        }

        /// <summary>
        /// Removes only the first match, so duplicate entries need repeated calls.
        /// </summary>
        private void RemoveFirstElement(IEnumerable<XElement> keys)
        {
            if (keys.Count() == 0)
            {
                return;
            }
            XElement element = keys.First();
            element.Remove();
        }

        /// <summary>
        /// A missing attribute is ignored.
        /// </summary>
        private void RemoveAttribute(XElement element, string attributeName)
        {
            XAttribute attribute = element.Attribute(attributeName);
            if (attribute != null)
            {
                attribute.Remove();
            }
        }

        /// <summary>
        /// Accepts null so callers can pass the result of a failed TryGetElement without checking
        /// it.
        /// </summary>
        private void RemoveWhenNoChildrenAndNoAttributes(XElement element)
        {
            if (element != null && element.Attributes().Count() == 0 && element.Elements().Count() == 0)
            {
                element.Remove();
            }
        }

        private bool HasElement (XElement root, string key)
        {
            XElement microsoftIdModule = root.Element(key);
            return microsoftIdModule == null;
        }

        /// <summary>
        /// result is set even on failure, which is null then, so callers can still pass it on.
        /// </summary>
        private bool TryGetElement(XElement root, string key, out XElement result)
        {
            result = root.Element(key);
            return result != null;
        }

        /// <summary>
        /// Looks only among the direct children of root.
        /// </summary>
        private bool DoesElementExist(XElement root, string key)
        {
            XElement microsoftIdModule = root.Element(key);
            return microsoftIdModule != null;
        }

        /// <summary>
        /// Returns the first child with this name, or creates one; addFirst puts a new child at the
        /// front, otherwise it is appended at the end.
        /// </summary>
        private XElement GetElementCreateIfNotExists(XElement root, string key, bool addFirst)
        {
            XElement result = root.Element(key);
            if (result == null)
            {
                result = new XElement(key);
                if (addFirst)
                {
                    root.AddFirst(result);
                }
                else
                {
                    root.Add(result);
                }
            }
            return result;
        }

        private XElement GetElementCreateIfNotExists(XElement root, string key)
        {
            return GetElementCreateIfNotExists(root, key, false);
        }

        /// <summary>
        /// Finds the first child named key whose attributeName equals attributeValue; if none
        /// matches, an element is appended and the attribute is then set on it. Children of the
        /// same name with other values are ignored.
        /// </summary>
        private XElement GetElementCreateIfNotExists(XElement root, string key, string attributeName, string attributeValue)
        {
            XElement result;
            var elements = GetByAttribute(root, key, attributeName, attributeValue);
            if (elements.Count() == 0)
            {
                result = new XElement(key);
                root.Add(result);
            }
            else
            {
                result = elements.First();
            }
            result.SetAttributeValue(attributeName, attributeValue);
            return result;
        }

        /// <summary>
        /// Searches only direct children named itemKey and compares the attribute value by exact,
        /// case-sensitive string equality. Elements without the attribute never match. The result
        /// is lazy and reflects later changes to searchFrom.
        /// </summary>
        private IEnumerable<XElement> GetByAttribute(XElement searchFrom, string itemKey, string attributeKey, string attributeValue)
        {
            var items = searchFrom.Elements(itemKey);
            return items.Where(elm =>
            {
                var attribute = elm.Attribute(attributeKey);
                if (attribute == null)
                {
                    return false;
                }
                return attribute.Value == attributeValue;
            });
        }

        /// <summary>
        /// bool.ToString gives "True" or "False", lowered here to the "true" or "false" that the
        /// impersonate attribute expects.
        /// </summary>
        private void SetIdentityImpersonation(bool value)
        {
            XElement identity = GetElementCreateIfNotExists(SystemWeb, "identity");
            identity.SetAttributeValue("impersonate", value.ToString().ToLower());
        }

        #endregion
    }
}

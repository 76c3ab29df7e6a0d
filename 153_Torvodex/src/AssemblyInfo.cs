using System.Reflection;

// The provider's user interface entry point, found by the server library's loader by the attribute's name;
// the loader finds the provider engine (DorverenSsoProvider) among the exported types.
[assembly: AssemblyTitle("Torvodex.Dorveren.SsoProvider")]
[assembly: SsoAttributeUI()]

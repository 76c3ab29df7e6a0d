using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using AlnoLix.SsoProvider;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle("AlnoLix.LdapSsoProvider")]
[assembly: AssemblyDescription("AlnoLix SSO module to acess LDAP directory service")]

// This sets the default COM visibility of types in the assembly to invisible.
// If you need to expose a type to COM, use [ComVisible(true)] on that type.
[assembly: ComVisible(false)]

// The assembly version has following format :
//
// Major.Minor.Build.Revision
[assembly: AssemblyVersion("10.3.0.48")]
[assembly: AssemblyFileVersion(AlnoLixVersionInfo.Torvodex_5X_Line_4Assemblies_FileVersion_1012)]

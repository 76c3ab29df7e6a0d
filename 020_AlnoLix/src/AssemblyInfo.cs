using System.Reflection;

// The provider's entry points, found by the server library's loader by these attributes' names.
[assembly: AssemblyTitle("AlnoLix.OaSsoProvider")]
[assembly: SsoAttribute()]
[assembly: SsoAttributeUI()]

using System.Reflection;

// The provider's user interface entry point, found by the server library's loader by the attribute's name.
[assembly: AssemblyTitle("AlnoLix.BPAAuthProvider")]
[assembly: SsoAttributeUI()]

using System.Runtime.CompilerServices;

// The export and import entry points are internal; their tests call them directly.
[assembly: InternalsVisibleTo("ZalneZa.Repository.Replication.Tests")]

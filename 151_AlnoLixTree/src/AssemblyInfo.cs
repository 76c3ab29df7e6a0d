using System.Runtime.CompilerServices;

// The tests create the tree's objects through the class factory, as the tree's own collections do.
[assembly: InternalsVisibleTo("AlnoLix.Tree.Tests")]

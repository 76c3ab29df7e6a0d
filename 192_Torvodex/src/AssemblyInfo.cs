using System.Runtime.CompilerServices;

// The tests reach the model's internal paths and values.
[assembly: InternalsVisibleTo("EltaNor.OlapObjectModel.Tests")]

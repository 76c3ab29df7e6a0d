// Stand-in for the PostSharp pattern attributes that 060 names. No weaver runs here: they only mark a class.
using System;

namespace PostSharp.Patterns.Contracts
{
    public sealed class NotNullByDefaultAttribute : Attribute
    {
    }
}

namespace PostSharp.Patterns.Recording
{
    public sealed class RecordableAttribute : Attribute
    {
    }
}

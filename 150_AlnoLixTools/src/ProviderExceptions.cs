using System;
using AlnoLix.Resource;

namespace AlnoLix.Tools
{
    /// <summary>A database provider was handed a connection of another provider's type.</summary>
    [Serializable]
    public class InvalidConnectionTypeException : DWCoreException
    {
        public InvalidConnectionTypeException() : base(1900 + 1, Strings_Exceptions.Exp_InvalidConnectionTypeException) { }
    }

    /// <summary>A database provider was handed a data adapter of another provider's type.</summary>
    [Serializable]
    public class InvalidDataAdapterTypeException : DWCoreException
    {
        public InvalidDataAdapterTypeException() : base(1900 + 2, Strings_Exceptions.Exp_InvalidDataAdapterTypeException) { }
    }
}

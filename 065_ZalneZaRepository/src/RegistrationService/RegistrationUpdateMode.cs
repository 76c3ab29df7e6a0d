/*
 * Flag set choosing which parts of a registration an update touches. Values combine bitwise: for
 * example, Definition | Filters is 5, and Full is 15, which covers all four parts.
 */
namespace ZalneZa.Repository.RegistrationService
{
    using System;
    using System.Runtime.Serialization;
        
    [DataContract]
    [Flags]
    public enum RegistrationUpdateMode
    {
        [EnumMember]
        Definition = 1,
        [EnumMember]
        Authentications = 2,
        [EnumMember]
        Filters = 4,
        [EnumMember]
        Defaults = 8,
        [EnumMember]
        Full = Definition | Authentications | Filters | Defaults
    } 
}

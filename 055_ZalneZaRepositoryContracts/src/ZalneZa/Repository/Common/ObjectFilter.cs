/*
 * Carries one filter definition string as a serializable data contract; the constructor sets the
 * string, and outside code can only read it afterwards.
 */
using System;

using System.ServiceModel;
using System.Runtime.Serialization;


namespace ZalneZa.Repository.Common
{
    [DataContract]
    public class ObjectFilter
    {
        public ObjectFilter(String filter)
        {
            FilterDefinition = filter;
        }

        [DataMember]
        public string FilterDefinition
        {
            get;
            private set;
        }

    }
}

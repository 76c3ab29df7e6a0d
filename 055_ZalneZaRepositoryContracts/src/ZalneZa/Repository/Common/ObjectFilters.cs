/*
 * Bundles a list of ObjectFilter values into one data contract; the constructor keeps the given
 * list reference as it is, without copying it, so a null list stays null.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.Serialization;


namespace ZalneZa.Repository.Common {
    [DataContract]
    public class ObjectFilters {
        public ObjectFilters(List<ObjectFilter> filters) {
            Filters = filters;
        }

        [DataMember]
        public List<ObjectFilter> Filters {
            get;
            private set;
        }
    }
}

using System;
using System.Runtime.Serialization;
using System.ServiceModel;

using Dorveren.CompanyOn.Core.Interfaces;
 

namespace Dorveren.CompanyOn.Core.Impl
{
    /// <summary>
    /// Implimentation, Address With Country Class.
    /// </summary>
    [DataContractAttribute]
    public class AddressWithCountryImpl : IAddressWithCountry
    {
        #region Serializable Properties

        /// <summary>
        ///  Serialized streert data member
        /// </summary>
	    [DataMemberAttribute(Name = "street")]
        public string Street
        {
            // The wire names stay lowercase while the properties are Pascal case; keep the Name
            // values to stay compatible with AddressImpl payloads.
            get { return street; }
            set { street = value; }
        }

        /// <summary>
        /// Serialized city data member
        /// </summary>
	    [DataMemberAttribute(Name = "city")]
        public string City
        {
            get { return city; }
            set { city = value; }
        }

        /// <summary>
        /// Serialized state data member
        /// </summary>
	    [DataMemberAttribute(Name = "state")]
        public string State
        {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        ///  Serialized zipCode data member 
        /// </summary>
	    [DataMemberAttribute(Name = "zipCode")]
        public string ZipCode
        {
            get { return zipCode; }
            set { zipCode = value; }
        }

        /// <summary>
        ///  Serialized Country data member
        /// </summary> 
	    [DataMemberAttribute(Name = "country")]
        public string Country
        {
            get { return country; }
            set { country = value; }
        }
         
        /// <summary>
        /// Serialized coordinates data member.
        /// </summary>
	    [DataMemberAttribute(Name = "coordinates")]
        public string Coordinates
        {
            // Accepts any string; the coordinate format is not checked.
            get { return coordinates; }
            set { coordinates = value; }
        }

        #endregion

        #region Member Variables

        // Address bindable variables
        private String street = string.Empty;
        /// <summary>
        /// Fields start as empty strings, unlike AddressImpl whose fields start as null, so unset
        /// members serialize as "".
        /// </summary>
        private String city = string.Empty;
        private String state = string.Empty;
        private String zipCode = string.Empty;
        private String country = string.Empty;
        private String coordinates = string.Empty;

        #endregion
    }
}

/*
 * Holds a postal address as five plain strings that a data contract serializer writes and reads
 * under the names street, city, state, zipCode and coordinates. Each property reads and writes its
 * own private field with no checks, so any value, including null or an empty string, passes
 * through unchanged. Because the class carries DataContract, only members marked DataMember take
 * part in serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Dorveren.CompanyOn.Core
{
    /// <summary>
    /// Implimentation, Address Class.
    /// </summary>
    [DataContract]
    public class AddressImpl  : IAddress
    {
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public AddressImpl() { }

        #region IAddress Members

        //serializable data members

        /// <summary>
        /// Street.
        /// </summary>
        [DataMember(Name = "street")]
        public String street
        {
            get
            {
                return _street;
            }
            set
            {
                _street = value;
            }
        }

        /// <summary>
        ///  city.
        /// </summary>
        [DataMember(Name = "city")]
        public String city
        {
            get
            {
                return _city;
            }
            set
            {
                _city = value;
            }
        }
         
        /// <summary>
        /// state
        /// </summary>
        [DataMember(Name = "state")]
        public String state
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
            }
        }

        /// <summary>
        /// zipcode
        /// </summary>
        [DataMember(Name = "zipCode")]
        public String zipCode
        {
            get
            {
                return _zipCode;
            }
            set
            {
                _zipCode = value;
            }
        }

        /// <summary>
        /// geo coordinates, in the following format: &lt;latitude&gt;,&lt;longitude&gt;(,&lt;altitude&gt;)?. For example: "-12.0770318,-77.0009106,154m".
        /// </summary>
        [DataMember(Name = "coordinates")]
        public String coordinates
        {
            // No parsing or format check happens here, so a string that does not follow the
            // latitude,longitude(,altitude) form is stored and serialized exactly as given.
            get
            {
                return _coordinates;
            }
            set
            {
                _coordinates = value;
            }
        }

        // member variables
        private String _street;
        /// <summary>
        /// These fields have no initializer, so each property reads null until it is set or filled
        /// by deserialization.
        /// </summary>
        private String _zipCode;
        private String _city;
        private String _state;
        private String _coordinates;

        #endregion

    }
}

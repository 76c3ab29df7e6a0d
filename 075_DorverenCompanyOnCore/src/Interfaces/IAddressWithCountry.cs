/*
 * Address shape with capitalized property names that adds a Country field, unlike IAddress; every
 * part, coordinates included, is a plain string property.
 */
using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.Core.Impl;
using Microsoft.Practices.ServiceLocation;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace Dorveren.CompanyOn.Core.Interfaces
{
    public interface IAddressWithCountry
    {
        string Street { get; set; }
        string City { get; set; }
        string State { get; set; }
        string ZipCode { get; set; }
        string Country { get; set; }
        string Coordinates { get; set; }
    }
}

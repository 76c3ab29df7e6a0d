/*
 * Holds street address fields plus coordinates, all as strings, with no country.
 */
namespace Dorveren.CompanyOn.Core{
    public interface IAddress
    {
        string street { get; set; }
        string city { get; set; }
        string state { get; set; }
        string zipCode { get; set; }
        string coordinates { get; set; }
    }
}

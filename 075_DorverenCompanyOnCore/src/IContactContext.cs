/*
 * Names a contact person together with their company.
 */
namespace Dorveren.CompanyOn.Core{
    public interface IContactContext
    {
        string contactName { get; set; }
        string companyName { get; set; }
    }
}

/*
 * Describes a currency conversion as source currency, amount and target currency.
 */
namespace Dorveren.CompanyOn.Core.Context.Data
{
    public interface ICurrencyExchange
    {
        string baseCurrency { get; set; }
        double baseValue { get; set; }
        string targetCurrency { get; set; }
    }
}

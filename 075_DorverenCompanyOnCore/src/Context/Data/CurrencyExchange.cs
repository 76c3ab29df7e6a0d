namespace Dorveren.CompanyOn.Core.Context.Data
{
    /// <summary>
    /// Currency exchange inmplimentation
    /// </summary>
    public class CurrencyExchange:ICurrencyExchange
    {
        #region member variables
        /// <summary>
        /// Backing fields start at null and 0.0 until set; nothing checks that the two currency
        /// codes differ.
        /// </summary>
        private string localBaseCurrency;
        private string localTargetCurrency;
        /// <summary>
        /// A double holds the base value, so amounts carry binary rounding rather than exact
        /// decimal cents.
        /// </summary>
        private double localBaseValue;
        #endregion
        #region constructer
        /// <summary>
        /// Default construter
        /// </summary>
        public CurrencyExchange()
        {
            
        }
        #endregion

        #region ICurrencyExchange Members
        /// <summary>
        /// This unique value represent base currency
        /// </summary>
        public string baseCurrency
        {
            get
            {
                return localBaseCurrency;
            }
            set
            {
                localBaseCurrency = value;
            }
        }
        /// <summary>
        /// This unique value represent target currency
        /// </summary>
        public string targetCurrency
        {
            get
            {
                return localTargetCurrency;
            }
            set
            {
                localTargetCurrency = value;
            }
        }
        /// <summary>
        /// Curreny base value
        /// </summary>
        public double baseValue
        {
            // Plain pass-through; no validation of negative or zero values.
            get
            {
                return localBaseValue;
            }
            set
            {
                localBaseValue = value;
            }
        }
        #endregion
    }
}

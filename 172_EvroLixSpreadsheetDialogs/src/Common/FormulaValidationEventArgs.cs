namespace EvroLix.SpreadsheetDialogs.Common
{
    using System.ComponentModel;

    /// <summary>
    /// Represents FormulaValidationEventArgs class.
    /// </summary>
    public class FormulaValidationEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Handlers set Cancel to reject the formula; the text itself cannot be changed.
        /// </summary>
        private readonly string _formula;

        /// <summary>
        /// Represents consructor for FormulaValidationEventArgs.
        /// </summary>
        /// <param name="formula">Argument to get the Formula</param>
        public FormulaValidationEventArgs(string formula)
        {
            // Stored as given; null is not replaced.
            _formula = formula;
        }

        /// <summary>
        /// Represents Formula property.
        /// </summary>
        public string Formula
        {
            get
            {
                return _formula;
            }
        }
    }
}

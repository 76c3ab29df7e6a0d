namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Services
{
    /// <summary>
    /// An enum describing the type of criterion run on a variable.
    /// Currently variable criteria variations include checking
    /// if a variable should exist or have a value filter applied to it.
    /// </summary>
    public enum VariableCriterionType
    {
        /// <summary>
        /// A context criterion would check for existence or a specific value
        /// of an ISS context or a variable of another report instance
        /// </summary>
        Context,

        /// <summary>
        /// A report variable existence criterion would check for the
        /// existence of a variable across a set of report instances
        /// </summary>
        ReportVariableExistence,

        /// <summary>
        /// A report variable value criterion would check for the
        /// existence of a specific value across a set of report instances
        /// </summary>
        ReportVariableValue
    }
}

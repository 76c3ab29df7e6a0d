namespace EvroLix.Application
{
    /// <summary>
    /// The kind of one record of a parsed formula.
    /// </summary>
    public enum FormulaRecordType
    {
        Object,
        Property,
        Function,
        FunctionExec,
        Argument,
        Text
    }
}

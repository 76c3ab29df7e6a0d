namespace ZalneZa.Common.Console.Registry
{
    /// <summary>
    /// Key of a registered job or argument.
    /// </summary>
    public interface IRegistryKey
    {
        string AsString { get; }
    }

    /// <summary>
    /// A registered job or argument, stored under its key.
    /// </summary>
    public interface IRegistryValue
    {
        IRegistryKey Id { get; }
    }

    /// <summary>
    /// Finds the registered argument that a command-line argument names.
    /// </summary>
    internal interface IRegistry
    {
        Argument GetArgument(RawArgument rawArg);
    }
}

namespace ZalneZa.Common.Console
{
    /// <summary>
    /// Typed access to a set of arguments and their values.
    /// </summary>
    public interface IArgumentProvider : IArgumentLister
    {
        Argument GetArgument(ArgId id);

        T GetArgument<T>() where T : Argument;

        bool TryGetArgument<T>(out T arg) where T : Argument;

        string GetValue(ArgId id);

        string GetValue(ArgId id, string defaultValue);

        T GetValue<T>(ArgId id, T defaultValue);
    }
}

namespace ZalneZa.Common.Console.Arguments
{
    /// <summary>
    /// Named item of a list argument.
    /// </summary>
    public interface IListItem<TValue>
    {
        string Name { get; }

        TValue Value { get; }
    }

    /// <summary>
    /// Converts a command-line value into a list item.
    /// </summary>
    public interface IListItemConverter<TValue>
    {
        bool TryConvert(string value, out IListItem<TValue> item);
    }

    /// <summary>
    /// Set of values a list argument accepts.
    /// </summary>
    public interface IItemUniverse
    {
        /// <summary>Number of possible entries (-1 for unlimited).</summary>
        int Count { get; }

        /// <summary>Adds a value with special meaning, e.g. 'default'.</summary>
        bool Add(string item);

        bool Remove(string item);
    }

    /// <summary>
    /// How many items a list argument takes: exactly one, or one or more.
    /// </summary>
    public enum SelectionType
    {
        Single,
        Multi
    }
}

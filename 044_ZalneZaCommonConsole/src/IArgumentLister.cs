using System.Collections.Generic;

namespace ZalneZa.Common.Console
{
    /// <summary>
    /// A set of arguments that can be listed and looked up by <see cref="ArgId"/>.
    /// </summary>
    public interface IArgumentLister : IEnumerable<Argument>
    {
        /// <summary>Looks the argument up; <c>false</c> and <c>null</c> when it is not in the set.</summary>
        bool TryGetArgument(ArgId id, out Argument argument);

        /// <summary>Is the argument in the set?</summary>
        bool IsPresent(ArgId id);
    }
}

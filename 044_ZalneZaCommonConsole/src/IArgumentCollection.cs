using System.Collections.Generic;

namespace ZalneZa.Common.Console
{
    /// <summary>
    /// Distinct list of argument ids (the mandatory or optional arguments of a job).
    /// </summary>
    public interface IArgumentCollection : IEnumerable<ArgId>
    {
        int Count { get; }

        void Add(ArgId id);

        void AddRange(IEnumerable<ArgId> ids);

        void Remove(ArgId id);

        void RemoveRange(IEnumerable<ArgId> ids);

        void AddRange(params ArgId[] ids);

        void RemoveRange(params ArgId[] ids);

        void Clear();

        ArgId[] ToArray();
    }
}

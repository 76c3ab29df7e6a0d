/*
 * A context object's property list, which can be enumerated and read by index or by name.
 */
using System.Collections.Generic;

namespace EltaNor.Common
{
    public interface IContextObjectProperties : IEnumerable<IContextObjectProperty>
    {
        int Count { get; }
        IContextObjectProperty this[int index] { get; }
        IContextObjectProperty this[string name] { get; }
    }
}

/*
 * Describes a setting by exposing only its read-only name.
 */
using System.Data.Common;

namespace ZalneZa.Common.Descriptors
{
    public interface ISettingDescriptor
    {
        string Name { get; }
    }
}

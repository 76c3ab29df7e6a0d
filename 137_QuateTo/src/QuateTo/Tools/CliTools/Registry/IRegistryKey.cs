/*
 * Declares a key whose single member is the string property AsString.
 */
namespace QuateTo.Tools.CliTools.Registry
{
    internal interface IRegistryKey
    {
        string AsString { get; }
    }
}

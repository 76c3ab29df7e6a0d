/*
 * Declares a value identified by an IRegistryKey through its Id property.
 */
namespace QuateTo.Tools.CliTools.Registry
{
    internal interface IRegistryValue
    {
        IRegistryKey Id { get; }
    }
}

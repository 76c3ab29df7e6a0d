using ZalneZa.Common.Console.Log.Internal;

namespace ZalneZa.Common.Console.Log.Arguments
{
    /// <summary>
    /// Argument that configures the logging settings.
    /// </summary>
    internal interface ILogArgument
    {
        ArgId Id { get; }

        void Setup(Settings settings);
    }
}

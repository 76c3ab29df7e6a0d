/*
 * Abstract Argument base that adds nothing but a protected parameterless constructor.
 */
namespace ZalneZa.Common.CommandLine.Arguments.Internal
{
    internal abstract class ArgumentContract : Argument
    {
        protected ArgumentContract()
        {
        }
    }
}

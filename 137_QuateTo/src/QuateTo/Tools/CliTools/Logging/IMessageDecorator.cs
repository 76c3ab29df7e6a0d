/*
 * Exposes an Id and Prepend and Append methods returning Decoration values.
 */
using QuateTo.Tools.CliTools.Logging.Decorators;

namespace QuateTo.Tools.CliTools.Logging
{
    internal interface IMessageDecorator
    {
        string Id { get; }
        Decoration Prepend();
        Decoration Append();
    }
}

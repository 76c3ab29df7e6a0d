/*
 * Pairs a MessageLevel with a text; IMessageStack enumerates and indexes these.
 */
using System;

namespace QuateTo.Tools
{
    public interface IMessage
    {
        MessageLevel Level { get; }
        String Text { get; }
    }
}

using System;
using System.Collections.Generic;

namespace QuateTo.Tools
{
    /// <summary>
    /// Represents a stack which stores messages and exceptions in a structured collection.
    /// </summary>
    public interface IMessageStack : IEnumerable<IMessage>
    {
        /// <summary>
        /// Gets the message at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the message.</param>
        /// <returns>The message at the specified index.</returns>
        IMessage this[int index] { get; }
        /// <summary>
        /// Overloads without a level supply no severity of their own; the level stored for them is
        /// chosen by the implementation.
        /// </summary>
        void Add(String message);
        void Add(String format, params Object[] values);
        void Add(MessageLevel level, String message);
        void Add(MessageLevel level, String format, params Object[] values);
        /// <summary>
        /// Records an exception as a message so that it can be enumerated along with text messages.
        /// </summary>
        void Add(Exception e);
        Int32 Count { get; }
        /// <summary>
        /// Removes every stored message, after which Count is zero.
        /// </summary>
        void Clear();
    }
}

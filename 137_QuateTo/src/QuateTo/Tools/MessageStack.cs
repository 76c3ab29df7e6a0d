/*
 * A Message is a level and a text fixed when it is created. MessageStack keeps such messages in a
 * list and exposes them by index and through enumeration. All Add overloads that take text end in
 * Add(level, text), so a subclass that overrides AddInternal sees each of those messages once.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace QuateTo.Tools
{
    /// <summary>
    /// A message with its level, as collected by <see cref="MessageStack"/>.
    /// </summary>
    public class Message : IMessage
    {
        public Message(MessageLevel level, String text)
        {
            Level = level;
            Text = text;
        }

        /// <summary>
        /// Private setters mean a stored message cannot change after it is created.
        /// </summary>
        public MessageLevel Level { get; private set; }

        public String Text { get; private set; }
    }

    /// <summary>
    /// Collects messages in the order they are added; plain texts are informations, exceptions
    /// errors. Every message passes AddInternal.
    /// </summary>
    public class MessageStack : IMessageStack
    {
        private readonly List<IMessage> _messages = new List<IMessage>();

        public IMessage this[int index]
        {
            get { return _messages[index]; }
        }

        public Int32 Count
        {
            get { return _messages.Count; }
        }

        public void Add(String message)
        {
            Add(MessageLevel.Information, message);
        }

        public void Add(String format, params Object[] values)
        {
            Add(MessageLevel.Information, format, values);
        }

        public void Add(MessageLevel level, String message)
        {
            AddInternal(new Message(level, message));
        }

        public void Add(MessageLevel level, String format, params Object[] values)
        {
            // The text is formatted before it is stored; a format with placeholders that have no
            // matching values throws here and nothing is added.
            Add(level, String.Format(format, values));
        }

        public virtual void Add(Exception e)
        {
            // Only the exception's message is kept, not its type or stack trace; the method is
            // virtual so a subclass can record more.
            Add(MessageLevel.Error, e.Message);
        }

        public void Clear()
        {
            // Empties the list directly, without passing through AddInternal.
            _messages.Clear();
        }

        protected virtual void AddInternal(Message message)
        {
            _messages.Add(message);
        }

        public IEnumerator<IMessage> GetEnumerator()
        {
            return _messages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

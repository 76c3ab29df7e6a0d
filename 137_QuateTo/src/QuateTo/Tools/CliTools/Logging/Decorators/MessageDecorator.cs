using System.Threading;

namespace QuateTo.Tools.CliTools.Logging.Decorators
{
    /// <summary>
    /// Заготовка под все реализации <see cref="IMessageDecorator"/> внутри текущего проекта.
    /// </summary>
    internal abstract class MessageDecorator : IMessageDecorator
    {
        public abstract string Id { get; }

        /// <summary>
        /// Дополнительные префиксы к сообщению.
        /// </summary>
        public virtual Decoration Prepend() { return Decoration.Empty; }

        /// <summary>
        /// Дополнительные постфиксы к сообщению.
        /// </summary>
        public virtual Decoration Append() { return Decoration.Empty; }
    }

    /// <summary>
    /// Добавление префикса с идентификатором текущей нити для каждого сообщения сообщения.<para/>
    /// Идентификатор зарегистрирован внутри <see cref="LogDecoratorProvider"/> как "ThreadId". 
    /// </summary>
    internal class ThreadIdDecorator : MessageDecorator
    {
        public override string Id { get { return "ThreadId"; } }

        /// <inheritdoc/>
        public override Decoration Prepend()
        {
            // PadLeft(2) keeps one- and two-digit ids the same width: thread 5 gives "[ 5] ",
            // thread 12 gives "[12] ".
            return new Decoration("[{0}] "
                , Thread.CurrentThread.ManagedThreadId.ToString().PadLeft(2));
        }
    }

    /// <summary>
    /// Добавление уникального номера сообщения к каждому сообщениию.
    /// </summary>
    internal class MessageCounter : MessageDecorator
    {
        public override string Id { get { return "Counter"; } }

        /// <summary>
        /// Starts at zero and counts per instance, so the first message is numbered 01.
        /// </summary>
        private int _idx;

        /// <inheritdoc/>
        public override Decoration Prepend()
        {
            // Doubled braces are literal in a composite format, and "00.##" pads to two digits:
            // message 7 reads "{07} ", message 123 reads "{123} ".
            return new Decoration("{{{0}}} ", (++_idx).ToString("00.##"));
        }
    }
}

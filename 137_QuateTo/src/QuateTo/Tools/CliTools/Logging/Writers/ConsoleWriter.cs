using System;

namespace QuateTo.Tools.CliTools.Logging.Writers
{
    /// <summary>
    /// &#8220;Простая&#8221; реализация <see cref="ILogWriter"/>.<para/>
    /// Выводит сообщения в <see cref="Console.Out"/> с помощью <see cref="Console.WriteLine(string)"/>.
    /// </summary>
    internal class ConsoleWriter : ILogWriter
    {
        /// <summary>
        /// Идентификатор, под которым регистрируется <see cref="ConsoleWriter"/> в <see cref="LogWriterProvider"/>.
        /// </summary>
        public const string ID = "Console";

        /// <summary>
        /// Returns the constant, so the instance id and the registration key always agree.
        /// </summary>
        public string Id { get { return ID; } }

        /// <summary>
        /// A null text prints an empty line.
        /// </summary>
        public void Write(string text) { Console.WriteLine(text); }
    }
}

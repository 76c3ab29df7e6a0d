namespace QuateTo.Tools.CliTools.Logging.Decorators
{
    /// <summary>
    /// A format string with its arguments, added before or after a log message.
    /// </summary>
    internal class Decoration
    {
        public static readonly Decoration Empty = new Decoration(string.Empty);

        private readonly string _format;
        private readonly object[] _args;

        public Decoration(string format, params object[] args)
        {
            _format = format;
            _args = args ?? new object[0];
        }

        public override string ToString()
        {
            return string.Format(_format, _args);
        }
    }
}

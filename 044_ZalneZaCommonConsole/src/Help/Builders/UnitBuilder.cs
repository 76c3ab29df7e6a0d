/*
 * Provides static factory helpers that derived builders use to create text, example, group, job,
 * argument and indentation units. The id overloads take the id's AsString and upper-case it first
 * when toUpper is set.
 */
namespace ZalneZa.Common.Console.Help.Builders
{
    using System;

    using ConsoleTools;
    using TextUnits;
    using Utils;
    using Validation;

    internal class UnitBuilder
    {
        protected static TextUnit Text(string text)
        {
            return new TextUnit(text);
        }

        protected static TextUnit Text(FormattingFlags flags, string text)
        {
            return new TextUnit(flags, text);
        }

        /// <summary>
        /// The format string and its arguments are handed to TextUnit unchanged.
        /// </summary>
        protected static TextUnit Text(string format, params object[] args)
        {
            return new TextUnit(format, args);
        }

        protected static TextUnit Example(string format, params object[] args)
        {
            return new ExampleUnit(format, args);
        }

        protected static TextUnit Group(ConsoleTools.Help.GroupId id, bool toUpper = false)
        {
            return new GroupUnit(toUpper ? id.AsString.ToUpper() : id.AsString);
        }

        protected static TextUnit Job(JobId id, bool toUpper = false)
        {
            return new JobUnit(toUpper ? id.AsString.ToUpper() : id.AsString);
        }

        protected static TextUnit Job(string text)
        {
            return new JobUnit(text);
        }

        protected static TextUnit Argument(ArgId id, bool toUpper = false)
        {
            return new ArgUnit(toUpper ? id.AsString.ToUpper() : id.AsString);
        }

        protected static TextUnit Argument(string text)
        {
            return new ArgUnit(text);
        }

        /// <summary>
        /// The level is stored as given; Builder uses this for its absolute leading indent, while
        /// IndentUnits passed inside a line are rebased.
        /// </summary>
        protected static TextUnit Indentation(int identation)
        {
            return new IndentUnit(identation);
        }
    }
}

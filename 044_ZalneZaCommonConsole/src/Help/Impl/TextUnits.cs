namespace ZalneZa.Common.Console.Help.Impl
{
    using System.Collections.Generic;

    /// <summary>
    /// List of units forming one line of help text.
    /// </summary>
    internal class TextUnits : List<TextUnit>, ITextUnits
    {
        internal TextUnits()
        {
        }

        internal TextUnits(string text)
        {
            Add(new TextUnit(text));
        }

        internal TextUnits(IEnumerable<TextUnit> units)
            : base(units)
        {
        }
    }

    /// <summary>
    /// Notes of a help document, one line each.
    /// </summary>
    internal class DocumentNotes : List<ITextUnits>, IDocumentNotes
    {
        public void Add(params TextUnit[] units)
        {
            base.Add(new TextUnits(units));
        }

        public void Add(IEnumerable<TextUnit> units)
        {
            base.Add(new TextUnits(units));
        }
    }
}

using System.Collections.Generic;
using ZalneZa.Common.Console.ConsoleTools;
using ZalneZa.Common.Console.ConsoleTools.Help;

namespace ZalneZa.Common.Console.Help
{
    /// <summary>
    /// Sequence of units forming one line of help text.
    /// </summary>
    public interface ITextUnits : IEnumerable<TextUnit>
    {
        int Count { get; }
    }

    /// <summary>
    /// Notes of a help document, one line each.
    /// </summary>
    public interface IDocumentNotes : IEnumerable<ITextUnits>
    {
        int Count { get; }

        void Add(params TextUnit[] units);

        void Add(IEnumerable<TextUnit> units);

        void Clear();
    }

    /// <summary>
    /// Help document: a description and notes.
    /// </summary>
    public interface IDocument
    {
        ITextUnits Description { get; }

        IDocumentNotes Notes { get; }
    }

    /// <summary>
    /// Help of one argument, as built by <see cref="Argument.BuildHelp"/>.
    /// </summary>
    public interface IArgumentDocument : IDocument
    {
        ArgId Id { get; }

        bool IsMandatory { get; set; }

        bool IsDefaultValue { get; }

        string DefaultValue { get; }
    }

    /// <summary>
    /// Argument documents of a job, in the order they were added.
    /// </summary>
    public interface IArgumentDocuments : IEnumerable<IArgumentDocument>
    {
        void Add(IArgumentDocument argument);

        bool TryGet(ArgId id, out IArgumentDocument argument);
    }

    /// <summary>
    /// Help of one job, as built by <see cref="Job.BuildHelp"/>.
    /// </summary>
    public interface IJobDocument : IDocument
    {
        JobId Id { get; }

        GroupId Group { get; }

        IArgumentDocuments Arguments { get; }
    }
}

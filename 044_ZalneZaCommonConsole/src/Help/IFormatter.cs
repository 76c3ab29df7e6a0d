using System;
using System.Collections.Generic;
using ZalneZa.Common.Console.ConsoleTools;

namespace ZalneZa.Common.Console.Help
{
    /// <summary>
    /// Destination of help text (console or file).
    /// </summary>
    public interface IWriter : IDisposable
    {
        void Write(string text);

        void Write(string format, params object[] args);

        void WriteLine();

        void WriteLine(string text);

        void WriteLine(string format, params object[] args);

        void Close();
    }

    /// <summary>
    /// Lays help documents out as text units.
    /// </summary>
    public interface IDocumentBuilder
    {
        IReadOnlyList<TextUnit> Job(IJobDocument document);

        IReadOnlyList<TextUnit> SupportedJobs(IJobProvider jobProvider);

        IReadOnlyList<TextUnit> Usage(IJobProvider jobProvider);
    }

    /// <summary>
    /// Renders help (plain text, html, wiki) to a writer.
    /// </summary>
    public interface IFormatter : IDisposable
    {
        void Jobs(IWriter writer, IJobProvider jobProvider, IArgumentProvider argumentProvider);

        void Job(IWriter writer, Job job, IArgumentProvider argumentProvider);

        void Usage(IWriter writer, IJobProvider jobProvider);

        void SupportedJobs(IWriter writer, IJobProvider jobProvider);

        void NoSuchJob(IWriter writer, string jobName, IJobProvider jobProvider);

        void Write(IWriter writer, IReadOnlyList<TextUnit> units);
    }
}

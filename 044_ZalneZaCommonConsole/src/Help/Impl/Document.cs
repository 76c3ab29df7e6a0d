/*
 * Base for help documents, holding a description and a notes collection; a null description is
 * replaced by an empty one, and notes always start empty.
 */
namespace ZalneZa.Common.Console.Help.Impl
{
    using System;

    internal abstract class Document : IDocument
    {
        private readonly TextUnits _description;
        private readonly DocumentNotes _notes;

        protected Document(TextUnits description)
        {
            _description = description ?? new TextUnits();
            _notes = new DocumentNotes();
        }

        public ITextUnits Description
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _description; }
        }

        public IDocumentNotes Notes
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _notes; }
        }
    }
}

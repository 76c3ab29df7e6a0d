/*
 * Declares a captioned page with a help id that wraps an IEditor. It can activate, validate, save
 * and clear, and it declares GotDirty and Modified events.
 */
using System;
using EltaNor.Common;

namespace EvroLix.Forms
{
    public interface IEditorPage
    {
        string Caption { get; }
        bool ReadOnly { get; set; }
        bool IsDirty { get; }
        HelpIDs HelpId { get; }
        IEditor Editor { get; }

        void Activate();
        bool ValidateData();
        void Save();
        void Clear();

        void OnObjectPropertyChanged(string property, object value);

        event EventHandler<EventArgs> GotDirty;
        event EventHandler<EventArgs> Modified;
    }
}

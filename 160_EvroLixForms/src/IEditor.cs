/*
 * Declares an editor hosted in a WinForms Control. It loads an IEditorObject with an optional
 * initial value, saves, clears or discards it, and offers clipboard, undo and redo commands. Its
 * Update methods pass each command's state to an IUpdateCommandHandler, and it declares a GotDirty
 * event.
 */
using System;
using System.Windows.Forms;
using EvroLix.Application;

namespace EvroLix.Forms
{
    public interface IEditor
    {
        Control Control { get; }
        bool ReadOnly { get; set; }
        bool IsDirty { get;}
        IEditorObject Object { get; }

        bool Load(IEditorObject o, object initValue = null);
        ActionResult Save(bool explicitSave);
        void Clear();
        void Discard();

        void Copy();
        void Cut();
        void Paste();
        void Undo();
        void Redo();

        void UpdateCopy(IUpdateCommandHandler handler);
        void UpdateCut(IUpdateCommandHandler handler);
        void UpdatePaste(IUpdateCommandHandler handler);
        void UpdateUndo(IUpdateCommandHandler handler);
        void UpdateRedo(IUpdateCommandHandler handler);

        void OnHelp();

        void OnObjectPropertyChanged(string property, object value);

        event EventHandler<EventArgs> GotDirty;
    }
}

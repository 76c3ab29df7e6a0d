/*
 * Edits a report book as a tabbed editor whose pages depend on the mode flags. On load it passes
 * the book definition to each page, and it writes back or refreshes the book only in definition
 * mode.
 */
using System;
using System.Windows.Forms;
using EvroLix.Application;
using EvroLix.Forms.Resources;
using EltaNor.Forms;
using EltaNor.ObjectModel.bridaLor;

namespace EvroLix.Forms.ReportBooks
{
    /// <summary>
    /// Manages a book of report.
    /// Implements the application's edit commands: copy, paste etc.
    /// </summary>
    public class ReportBookEditor : Editor
    {
        public ReportBookEditor(EltaNor.Common.IApplicationConnection connection, ISpreadsheetCallback spreadsheetCallback, ReportBookEditorMode mode, bool helpButton = true)
            : base(connection.Parent, true, helpButton)
        {
            Connection = connection;
            Mode = mode;
            // The properties page appears only when defining a whole book. The tab and page order
            // is then properties, selection, layout, header and footer, or the same without
            // properties.
            if (IsDefinitionMode && !IsSingleReport)
            {
                AddPage(new ReportBookProperties(connection, Mode));
            }
            AddPage(new ReportSelection(connection, Mode));
            AddPage(new LayoutSettingsControl(connection, spreadsheetCallback, Mode));
            AddPage(new HeaderFooterControl(connection, Mode));
        }

        #region Public properties

        public EltaNor.Common.IApplicationConnection Connection
        {
            get;
            private set;
        }

        public ReportBookEditorMode Mode
        {
            get;
            private set;
        }

        #endregion
        #region Private and protected methods

        protected override bool LoadInternal(IEditorObject editorObject)
        {
            // Each page must be a BaseControl and receives the object's IBookDefinition value;
            // loading always reports success.
            this.AssignObject<IBookDefinition, BaseControl>(editorObject,
                (page, o) =>
                {
                    page.ReportBook = o;
                }
            );
            return true;
        }

        protected override bool SaveInternal()
        {
            // Outside definition mode, or without an IBook value, nothing is written and saving
            // succeeds; otherwise the result of Update decides.
            if (IsDefinitionMode)
            {
                IBook book = Object.Value<IBook>();
                if (book != null)
                {
                    return book.Update();
                }
            }
            return true;
        }

        protected override void ClearInternal()
        {
            Object = null;
        }

        protected override void DiscardInternal()
        {
            // Refresh runs only in definition mode with a loaded object, and Editor.Discard
            // swallows anything it throws.
            if (!IsDefinitionMode || (Object == null))
            {
                return;
            }
            IBook book = Object.Value<IBook>();
            book.Refresh();
        }

        #endregion
        #region private properties

        bool IsDefinitionMode
        {
            // Mode is a flag set in which Definition and Report are tested independently, so both
            // can be set at once.
            get { return (Mode & ReportBookEditorMode.Definition) == ReportBookEditorMode.Definition; }
        }

        bool IsSingleReport
        {
            get { return (Mode & ReportBookEditorMode.Report) == ReportBookEditorMode.Report; }
        }

        #endregion
    }
}

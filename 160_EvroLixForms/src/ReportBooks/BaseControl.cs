/*
 * Edits a report book definition as a wizard page. Assigning ReportBook clears the controls and
 * reloads them through the base editor. Every Mode assignment calls the ApplyMode hook, and
 * subclasses read Mode through the bitwise flag properties.
 */
using EltaNor.ObjectModel.bridaLor;
using EvroLix.Forms;
using EltaNor.Common;

namespace EvroLix.Forms.ReportBooks
{
    class BaseControl : EditorWizardControl
    {
        IBookDefinition _book;
        ReportBookEditorMode _mode;

        public BaseControl() { }

        protected BaseControl(IApplicationConnection connection, ReportBookEditorMode mode) :
            base(connection)
        {
            // Mode is set only after the base constructor has finished, so ApplyMode runs after
            // Initialize, combo preselection and event sinking.
            Mode = mode;
        }

        public ReportBookEditorMode Mode 
        {
            get { return _mode; }
            set
            {
                _mode = value;
                ApplyMode();
            }
        }

        public IBookDefinition ReportBook
        {
            get { return _book; }
            // AssignObject clears the page, stores the value and reloads only when it is non-null,
            // so null leaves an empty page.
            set { AssignObject(value, o => _book = o); }
        }

        /// <summary>
        /// Each test needs every bit of its flag set, so several of these properties can be true
        /// when Mode combines flags.
        /// </summary>
        protected bool IsSingleReportMode { get { return (Mode & ReportBookEditorMode.Report) == ReportBookEditorMode.Report; } }
        protected bool IsDefinitionMode { get { return (Mode & ReportBookEditorMode.Definition) == ReportBookEditorMode.Definition; } }

        protected bool ForPrintTask { get { return (Mode & ReportBookEditorMode.PrintTask) == ReportBookEditorMode.PrintTask; } }
        protected bool ForExportTask { get { return (Mode & ReportBookEditorMode.ExportTask) == ReportBookEditorMode.ExportTask; } }

        protected virtual void ApplyMode() { }
    }
}

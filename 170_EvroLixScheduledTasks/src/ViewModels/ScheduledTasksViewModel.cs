/*
 * Drives a task list and task editor that talk to a scheduled-tasks web service. The constructor
 * builds the service address from the hosting page, creates one client shared by every command and
 * registers the commands for invalidation. It then starts the initial loads and exposes itself to
 * page script. Commands read and write the bound properties, and each setter notifies the UI and
 * calls InvalidateCommands so CanExecute is re-evaluated. Service failures come back through one
 * handler, which picks a dialog by fault type and, for session or unhandled faults, calls the
 * page's onFatalError function.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Input;

using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

using Dorveren.Common.Controls;
using EvroLix.ScheduledTasks.Common.Helpers;
using EvroLix.ScheduledTasks.Common.Commands;
using EvroLix.ScheduledTasks.Commands;
using EvroLix.ScheduledTasks.Resources;
using EvroLix.ScheduledTasks.ScheduledTasksService;
using EvroLix.ScheduledTasks.Validators;
using EvroLix.ScheduledTasks.Views;

using m=EvroLix.ScheduledTasks.ScheduledTasksService;
using cmd=EvroLix.ScheduledTasks.Commands;

namespace EvroLix.ScheduledTasks.ViewModels
{
    /// <summary>
    /// Most commands receive this instance and the shared client, and they update the view model
    /// through its public and internal members.
    /// </summary>
    public class ScheduledTasksViewModel : ViewModelBase
    {
        #region Members
        /// <summary>
        /// Every command here gets this client and attaches its handlers to the client's completion
        /// events.
        /// </summary>
        private ScheduledTasksServiceClient _client;

        #region Command definitions

        private ICommand _getScheduledTasksContextCommand;
        private ICommand _getScheduledTasksCommand;
        private ICommand _addScheduleTaskForBookCommand;
        private ICommand _addScheduleTaskForReportCommand;
        private ICommand _createReportBookForSingleReportCommand;
        private ICommand _getScheduledTaskDefinitionCommand;
        private ICommand _saveTaskCommand;
        private ICommand _deleteTaskCommand;
        private ICommand _getBookTreeCommand;
        private ICommand _getReportTreeCommand;
        private ICommand _refreshTaskListCommand;
        private ICommand _showTaskListCommand;
        private ICommand _showTaskEditorCommand;
        private ICommand _newTaskCommand;
        private ICommand _reportTreeAcceptedItemSettingsCommand;
        private ICommand _bookTreeAcceptedItemSettingsCommand;
        private ICommand _expandReportTreeCommand;
        private ICommand _validateTaskCommand;
        private ICommand _validateAndSaveTaskCommand;
        private ICommand _getReportBookDefinitionCommand;
        private ICommand _expandBookTreeCommand;
        private ICommand _helpCommand;

        #endregion Command definition

        #region Data definitions

        private ScheduledTasksContext _tasksContext;
        private ObservableCollection<ScheduledTask> _tasks;
        private ScheduledTask _currentTask;
        private ScheduledTaskDefinition _taskDef=null;
        private LodReportTreeNode _reportTree=null;
        private BookFolder _bookTree=null;

        #endregion Data definitions

        #region PRIVATE PROPERTIES

        /// <summary>
        /// ID of current application context instance. By storing this member we can invalidate long running operation
        /// wich are left unnoticed
        /// </summary>
        private int _instanceId;

        #endregion PRIVATE PROPERTIES

        /// <summary>
        /// Indicates weather currently edited Task has never been saved
        /// </summary>
        private bool _isEditing;

        #endregion Members

        #region C'tors

        public ScheduledTasksViewModel(RegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer container)
            : base(regionManager, eventAggregator, container)
        {
            Log.Info("Entered ScheduledTasksViewModel.ctor");
            // The service address is built relative to the application's source. For example, a
            // source ending in /ClientBin/App.xap over https becomes
            // .../ClientBin/../Services/ScheduledTasksService.svc/HTTPS.
            String uriString = Application.Current.Host.Source.AbsoluteUri;
            String schema = Application.Current.Host.Source.Scheme.ToUpperInvariant();
            uriString = uriString.Substring(0, uriString.LastIndexOf('/')) + "/../Services/ScheduledTasksService.svc/" + schema;

            // The upper-cased scheme is passed to the client both as its first argument and as the
            // final segment of the address.
            _client = new ScheduledTasksServiceClient(schema, uriString);

            _currentTask = null;
            _tasksContext = null;
            _taskDef = null;
            _bookTree = null;
            _reportTree = null;

            #region Command definition

            // Each command gets the same success and failure callbacks, so every service error
            // ends in CommandExecutionFailed.
            _addScheduleTaskForBookCommand = AddScheduledTaskForBookCommand.GetCommand(this, _client, CommandExecutionComplete, CommandExectionFailed);
            _addScheduleTaskForReportCommand = AddScheduledTaskForReportCommand.GetCommand(this, _client, CommandExecutionComplete, CommandExectionFailed);
            _bookTreeAcceptedItemSettingsCommand = cmd.BookTreeAcceptedItemSettingsCommand.GetCommand(this, _client, CommandExecutionComplete, CommandExectionFailed);
            _createReportBookForSingleReportCommand = CreateReportBookForSingleReportCommand.GetCommand(this, _client, CommandExecutionComplete, CommandExectionFailed);
            _deleteTaskCommand = DeleteScheduledTaskCommand.GetCommand(this, _client, CommandExecutionComplete, CommandExectionFailed);
            _expandReportTreeCommand = cmd.ExpandReportTreeCommand.GetCommand(this, _client, CommandExecutionComplete, CommandExectionFailed);
            _getScheduledTaskDefinitionCommand = GetScheduledTaskDefinitionCommand.GetCommand(this, _client, CommandExecutionComplete, CommandExectionFailed);
            _getScheduledTasksContextCommand = GetScheduledTasksContextCommand.GetCommand(this, _client, CommandExecutionComplete, CommandExectionFailed);
            _getScheduledTasksCommand = GetScheduledTasksCommand.GetCommand(this, _client, CommandExecutionComplete, CommandExectionFailed);
            _getBookTreeCommand = cmd.GetBookTreeCommand.GetCommand(this, _client, CommandExecutionComplete, CommandExectionFailed);
            _getReportTreeCommand = GetReportTreeCommand.GetCommand(this, _client, CommandExecutionComplete, CommandExectionFailed);
            _newTaskCommand = cmd.NewTaskCommand.GetCommand(this, _client, CommandExecutionComplete, CommandExectionFailed);
            _reportTreeAcceptedItemSettingsCommand = cmd.ReportTreeAcceptedItemSettingsCommand.GetCommand(this, _client, CommandExecutionComplete, CommandExectionFailed);
            _refreshTaskListCommand = RefreshScheduledTaskListCommand.GetCommand(this, _client, CommandExecutionComplete, CommandExectionFailed);
            _saveTaskCommand = SaveScheduledTaskCommand.GetCommand(this, _client, CommandExecutionComplete, CommandExectionFailed);
            _showTaskListCommand = cmd.ShowTaskListCommand.GetCommand(this, _client, CommandExecutionComplete, CommandExectionFailed);
            _showTaskEditorCommand = cmd.ShowTaskEditorCommand.GetCommand(this, _client, CommandExecutionComplete, CommandExectionFailed);
            _validateAndSaveTaskCommand = ValidateAndSaveScheduledTaskCommand.GetCommand(this, _client, CommandExecutionComplete, CommandExectionFailed);
            _validateTaskCommand = ValidateScheduledTaskCommand.GetCommand(this, _client, CommandExecutionComplete, CommandExectionFailed);
            _getReportBookDefinitionCommand=GetReportBookDefinitionCommand.GetCommand(this, _client, CommandExecutionComplete, CommandExectionFailed);
            _expandBookTreeCommand = cmd.ExpandBookTreeCommand.GetCommand(this, _client, CommandExecutionComplete, CommandExectionFailed);
            // The help command is the only one built without callbacks.
            _helpCommand = cmd.HelpCommand.GetCommand(this, _client, null, null);
            // Each command must implement IInvalidateCommand, or Cast throws when AddRange
            // enumerates it. Only commands in this list take part in InvalidateCommands.
            Commands.AddRange(new ICommand[] { _addScheduleTaskForBookCommand,
                                                        _addScheduleTaskForReportCommand,
                                                        _bookTreeAcceptedItemSettingsCommand,
                                                        _createReportBookForSingleReportCommand,
                                                        _deleteTaskCommand,
                                                        _expandReportTreeCommand,
                                                        _getBookTreeCommand,
                                                        _getReportTreeCommand,
                                                        _getScheduledTaskDefinitionCommand,
                                                        _getScheduledTasksCommand,
                                                        _newTaskCommand,
                                                        _refreshTaskListCommand,
                                                        _reportTreeAcceptedItemSettingsCommand,
                                                        _saveTaskCommand,
                                                        _showTaskEditorCommand,
                                                        _showTaskListCommand,
                                                        _validateAndSaveTaskCommand,
                                                        _validateTaskCommand,
                                                        _getReportBookDefinitionCommand,
                                                        _helpCommand}.Cast<IInvalidateCommand>());

            #endregion Command definition

            // The instance ID is read before the initial commands run, so any of them that read
            // InstanceId see the page's value rather than the field default of 0.
            _instanceId = GetInstanceId();

            // Four loads start with a null parameter: context, task list, book tree and report
            // tree.
            _getScheduledTasksContextCommand.Execute(null);
            _getScheduledTasksCommand.Execute(null);
            _getBookTreeCommand.Execute(null); // Load Tree content
            _getReportTreeCommand.Execute(null); // Load Tree content

            // Registering under this name lets page script call members marked ScriptableMember,
            // such as JsUpdateReportBook.
            HtmlPage.RegisterScriptableObject("ScheduledTasksViewModel", this);
        }

        #region Instance ID handling

        /// <summary>
        /// Get the current instance ID by asking the web page which is responsible for this.
        /// </summary>
        private int GetInstanceId()
        {
            // Calls the page's global getInstanceId function. Script numbers arrive as double, so
            // the value is cast to double and then truncated to int (3.0 becomes 3).
            try
            {
                HtmlWindow currentWindow = HtmlPage.Window;
                ScriptObject getInstanceFunction = ((ScriptObject)currentWindow.GetProperty("getInstanceId"));
                Object resultObject = getInstanceFunction.InvokeSelf();
                int result= (int)((double)resultObject);
                return result;
            }
            catch (Exception e)
            {
                // Any failure falls back to an ID of 1, such as a missing function giving a null
                // ScriptObject or a result that is not a number.
                return 1;
            }
        }

        /// <summary>
        /// Called from page script. A new command instance is built on each call, and the script's
        /// result code is passed as its parameter.
        /// </summary>
        [ScriptableMember]
        public void JsUpdateReportBook(Object resultCode)
        {
            ICommand getTreeCommand = GetReportBookForSettingsCommand.GetCommand(this, _client, CommandExecutionComplete, CommandExectionFailed);
            getTreeCommand.Execute(resultCode);
        }

        #endregion Instance ID handling

        #endregion C'tors

        #region Command Handling

        /// <summary>
        /// Success needs no shared handling here.
        /// </summary>
        private void CommandExecutionComplete(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Passes the asynchronous failure's Error on to the shared exception handler.
        /// </summary>
        private void CommandExectionFailed(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            CommandExecutionFailed(e.Error);
        }

        /// <summary>
        /// Logs the message and then chooses the dialog by exception type. The order matters only
        /// in that the else branch catches anything not matched above.
        /// </summary>
        private void CommandExecutionFailed(Exception e)
        {
            Log.Error("An exeption occurred: {0}", e.Message);

            // A not-logged-in fault shows its detail message, then hands the session-timeout text
            // to the page's onFatalError function.
            if (e is FaultException<UserIsNotLoggedInFault>)
            {
                var fault = e as FaultException<UserIsNotLoggedInFault>;
                ShowExceptionDialog(fault.Detail.Message);

                HtmlWindow currentWindow = HtmlPage.Window;
                ScriptObject onFatalError = ((ScriptObject)currentWindow.GetProperty("onFatalError"));
                onFatalError.InvokeSelf(Resources.ScheduledTasksStrings.ERROR_SESSIONTIMEOUT);
            }
            else if (e is FaultException<UnhandledServiceFault>)
            {
                // An unhandled service fault follows the same steps, with the general fatal-error
                // text.
                var fault = e as FaultException< UnhandledServiceFault>;
                ShowExceptionDialog(fault.Detail.Message);

                HtmlWindow currentWindow = HtmlPage.Window;
                ScriptObject onFatalError = ((ScriptObject)currentWindow.GetProperty("onFatalError"));
                onFatalError.InvokeSelf(Resources.ScheduledTasksStrings.ERROR_GENERALFATALERROR);
            }
            else if (e is FaultException<CommandExecutionFault>)
            {
                // A command fault shows its Error alone when Description is blank. Otherwise it
                // appends the details label and one tab-indented line for each non-blank line of
                // Description.
                var fault = e as FaultException<CommandExecutionFault>;
                StringBuilder taskErrorMsg = new StringBuilder();
                if (string.IsNullOrWhiteSpace(fault.Detail.Description))
                {
                    taskErrorMsg.Append(fault.Detail.Error);
                    ShowExceptionDialog(taskErrorMsg.ToString());
                }
                else
                {
                    // Splitting on both characters turns a CRLF pair into a line and an empty
                    // string. The empty entries are dropped later by the whitespace check.
                    string[] msgOk = fault.Detail.Description.Split(new char[] { '\n', '\r' });
                    taskErrorMsg.Append(fault.Detail.Error);
                    taskErrorMsg.Append("\n\n");
                    taskErrorMsg.Append(Resources.ScheduledTasksStrings.LABEL_DETAILS);
                    taskErrorMsg.Append(":\n");
                    string line;
                    int posStart, posEnd;
                    int i0;
                    int i1;
                    int length;
                    foreach (string msg in msgOk)
                    {
                        // A line containing an onVisionInfo element is reduced to the element's
                        // inner text, and any text around the element on that line is discarded.
                        line = msg.Trim(); posStart = line.IndexOf("<onVisionInfo");
                        if (posStart >= 0)
                        {
                            // The search starts 13 characters after the tag start, the length of
                            // "<onVisionInfo", so it finds the '>' that closes the opening tag
                            // even when the tag has attributes.
                            posStart = line.IndexOf(">", posStart + 13);
                            // The closing tag is looked for only after that '>'. posEnd is -1 if
                            // either part is missing.
                            posEnd = posStart >= 0 ? line.IndexOf("</onVisionInfo>", posStart) : -1;
                            i0 = posStart + 1;
                            i1 = posEnd - posStart - 1;
                            // A missing closing tag makes i1 negative, and the line becomes empty
                            // and is skipped. For "<onVisionInfo>abc</onVisionInfo>", posStart is
                            // 13 and posEnd is 17, so Substring(14, 3) gives "abc".
                            if (i1 < 0 || i0 >= line.Length)
                                line = string.Empty;
                            else
                                line = line.Substring(posStart + 1, posEnd - posStart - 1);
                        }
                        if (!string.IsNullOrWhiteSpace(line))
                        {
                            taskErrorMsg.Append('\t');
                            taskErrorMsg.Append(line);
                            taskErrorMsg.Append('\n');
                        }
                    }
                    ShowExceptionDialog(taskErrorMsg.ToString());
                }
            }
            else if (e is System.ComponentModel.DataAnnotations.ValidationException)
            {
                ShowValidationErrorsOccurredDialog();
            }
            else
                ShowExceptionDialog(e.Message);
        }
        #endregion Command Handling

        #region Commands

        public ICommand GetBookTreeCommand { get { return _getBookTreeCommand; } }

        public ICommand ExpandBookTreeCommand { get { return _expandBookTreeCommand; } }

        public ICommand ExpandReportTreeCommand { get { return _expandReportTreeCommand; } }

        public ICommand ShowTaskListCommand { get { return _showTaskListCommand; } }

        public ICommand ShowTaskEditorCommand { get { return _showTaskEditorCommand; } }

        public ICommand RefreshTaskListCommand { get { return _refreshTaskListCommand; } }

        public ICommand DeleteTaskCommand { get { return _deleteTaskCommand; } }

        /// <summary>
        /// The bound save command is the validate-and-save command. The plain save command is
        /// reached only through the Commands list.
        /// </summary>
        public ICommand SaveTaskCommand { get { return _validateAndSaveTaskCommand; } }

        public ICommand NewTaskCommand { get { return _newTaskCommand; } }

        public ICommand ReportTreeAcceptedItemSettingsCommand { get { return _reportTreeAcceptedItemSettingsCommand; } }

        public ICommand BookTreeAcceptedItemSettingsCommand { get { return _bookTreeAcceptedItemSettingsCommand; } }

        public ICommand HelpCommand { get { return _helpCommand; } }

        #endregion Commands

        #region Interface Bindings

        /// <summary>
        /// Setting it raises no change notification and invalidates no commands. Commands whose
        /// CanExecute reads it, such as the save command, are re-evaluated only on the next
        /// InvalidateCommands.
        /// </summary>
        public bool IsEditing { get { return _isEditing; } set { _isEditing = value; } }

        /// <summary>
        /// The instance ID is used to verify in some methods if incoming calls are from a running process or generated by an idle one.
        /// </summary>
        public int InstanceId { get { return _instanceId; } }

        /// <summary>
        /// The getter returns the field whether or not it is null.
        /// </summary>
        public ScheduledTasksContext TasksContext
        {
            get {
                if (_tasksContext != null) return _tasksContext;
                return null;
            }
            set
            {
                _tasksContext = value;
                NotifyPropertyChanged("TasksContext");
                InvalidateCommands();
            }
        }
        
        public ObservableCollection<ScheduledTask> Tasks
        {
            get
            {
                return _tasks;
            }
            set
            {
                _tasks = value;
                NotifyPropertyChanged("Tasks");
                InvalidateCommands();
            }
        }

        public ScheduledTask CurrentTask
        {
            get {
                return _currentTask;
            }
            set
            {
                _currentTask = value;
                NotifyPropertyChanged("CurrentTask");
                InvalidateCommands();
            }
        }

        public m.BookFolder BookTree
        {
            get
            {
                return _bookTree;
            }
            set
            {
                _bookTree = value;
                NotifyPropertyChanged("BookTree");
                InvalidateCommands();
            }
        }

        public m.LodReportTreeNode ReportTree
        {
            get
            {
                return _reportTree;
            }
            set
            {
                _reportTree = value;
                NotifyPropertyChanged("ReportTree");
                InvalidateCommands();
            }
        }

        /// <summary>
        /// A plain auto-property that raises no notification and invalidates no commands.
        /// </summary>
        public Object SelectedRecords { get; set; }
        
        /// <summary>
        /// The setter moves the PropertyChanged subscription from the old definition to the new
        /// one, so only the current definition can trigger command invalidation.
        /// </summary>
        public m.ScheduledTaskDefinition TaskDefinition
        {
            get {
                return _taskDef;
            }
            set {
                var oldValue = _taskDef;
                if (oldValue != null)
                    oldValue.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_taskDef_PropertyChanged);
                _taskDef = value;
                // Null replacing null returns early, with no notification and no invalidation.
                if (oldValue == null && value == null)
                    return;

                if (_taskDef != null)
                    _taskDef.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_taskDef_PropertyChanged);
                // The branch runs only for a SingleReport definition whose book has at least one
                // report.
                if (_taskDef != null && _taskDef.Book != null &&
                    _taskDef.BookType != ScheduledTaskBookType.GlobalBook &&
                    _taskDef.BookType != ScheduledTaskBookType.LocalBook &&
                    _taskDef.BookType == ScheduledTaskBookType.SingleReport &&
                    _taskDef.Book.Reports.Count>=1 )
                {
                    Guid rptId = _taskDef.Book.Reports[0].ID;
                    // The first report's ID is looked up in the loaded report tree. When no tree
                    // is loaded, the lookup is skipped and counts as not found.
                    LodReportTreeNode rptNode = (ReportTree!=null) ? LodReportTreeNode.FindNode(rptId, ReportTree) : null;
                    if (rptNode==null)
                    {
                        // If the node is not found, a fresh report-tree command is executed with
                        // the report ID as a string. SingleReport is not set in that case.
                        ICommand getTreeCommand = GetReportTreeCommand.GetCommand(this, _client, CommandExecutionComplete, CommandExectionFailed);
                        getTreeCommand.Execute(_taskDef.Book.Reports[0].ID.ToString());
                    }
                    else
                        _taskDef.SingleReport = rptNode;
                }
                NotifyPropertyChanged("TaskDefinition");
                InvalidateCommands();
            }
        }

        /// <summary>
        /// Only the three named properties trigger invalidation, and the names are compared
        /// case-insensitively. Other edits leave CanExecute states unchanged.
        /// </summary>
        void _taskDef_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (string.Compare(e.PropertyName, "BookType", StringComparison.InvariantCultureIgnoreCase) == 0 ||
                string.Compare(e.PropertyName, "SingleReport", StringComparison.InvariantCultureIgnoreCase) == 0 ||
                string.Compare(e.PropertyName, "ReportBook", StringComparison.InvariantCultureIgnoreCase) == 0)
                InvalidateCommands();
        }
        #endregion Interface Bindings

        /// <summary>
        /// The editor is added to ContentArea only if the region does not already contain it, then
        /// activated. Visibility is swapped by hand and the first editor part is selected.
        /// </summary>
        internal void ActivateEditor()
        {
            TaskList ctlTaskList = Container.Resolve<TaskList>();
            TaskEditor ctlTaskEditor = Container.Resolve<TaskEditor>();
            if (!RegionManager.Regions["ContentArea"].Views.Contains(ctlTaskEditor))
                RegionManager.AddToRegion("ContentArea", ctlTaskEditor);

            RegionManager.Regions["ContentArea"].Activate(ctlTaskEditor);
            ctlTaskList.Visibility = Visibility.Collapsed;
            ctlTaskEditor.Visibility = Visibility.Visible;
            ctlTaskEditor.editorParts.SelectedIndex = 0;
        }

        /// <summary>
        /// The list is activated but not added, so it must already be in ContentArea.
        /// </summary>
        internal void ActivateTaskList()
        {
            TaskList ctlTaskList = Container.Resolve<TaskList>();
            TaskEditor ctlTaskEditor = Container.Resolve<TaskEditor>();

            RegionManager.Regions["ContentArea"].Activate(ctlTaskList);
            ctlTaskEditor.Visibility = Visibility.Collapsed;
            ctlTaskList.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Repeated messages are removed with case-sensitive string.Compare, keeping first
        /// occurrences in order. For example, errors A, B, A give "A\nB\n". This reads
        /// TaskDefinition, so it expects a definition to be loaded.
        /// </summary>
        private void ShowValidationErrorsOccurredDialog()
        {
            string title = ScheduledTasksEditorStrings.TITLE_VALIDATION_ERROR;
            var validationErrors = TaskDefinition.ValidationErrors;
            StringBuilder errMsg = new StringBuilder();
            List<ValidationErrorInfo> deduplicatedErrorList = new List<ValidationErrorInfo>();
            bool isAlreadyKnownError;
            foreach (ValidationErrorInfo validationError in validationErrors)
            {
                isAlreadyKnownError = false;
                foreach (ValidationErrorInfo knownError in deduplicatedErrorList)
                {
                    if (string.Compare(knownError.ErrorMessage, validationError.ErrorMessage) == 0)
                    {
                        isAlreadyKnownError = true;
                        break;
                    }
                }
                if (isAlreadyKnownError)
                    continue;
                errMsg.Append(validationError.ErrorMessage).Append("\n");
                deduplicatedErrorList.Add(validationError);
            }
            ShowMessage(title, errMsg.ToString(), MessageType.Exclamation, 10);
        }

        /// <summary>
        /// Every exception dialog uses the same title and the same message arguments as the
        /// validation dialog.
        /// </summary>
        private void ShowExceptionDialog(string message)
        {
            string title = ScheduledTasksEditorStrings.TITLE_EXCEPTION;
            ShowMessage(title, message, MessageType.Exclamation, 10);
        }
    }
}

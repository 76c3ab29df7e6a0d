/*
 * Opens the help window through a JavaScript function named openHelpWindow on the hosting page,
 * passing it the folder one level above the folder the plug-in package was loaded from. The view
 * model's IsLocked flag gates the command, and it reports its outcome through OnExecuteCompleted
 * or OnExecuteFailed.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Input;
using EvroLix.ScheduledTasks.ScheduledTasksService;
using EvroLix.ScheduledTasks.ViewModels;


namespace EvroLix.ScheduledTasks.Commands
{
	public class HelpCommand : CommandBase 
	{
        protected HelpCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client,
                              EventHandler<EventArgs> completed,
                              EventHandler<AsyncCompletedEventArgs> failed) : base(viewModel, client, completed, failed) { }

        public static ICommand GetCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client,
                              EventHandler<EventArgs> completed,
                              EventHandler<AsyncCompletedEventArgs> failed)
        {
            return new HelpCommand(viewModel, client, completed, failed);
        }

        public override void Execute(object param)
        {
            try
		    {
                string baseSource = Application.Current.Host.Source.AbsoluteUri;

                int beginIndex = 0;
                // Substring(0, endIndex) takes endIndex characters, so the last slash is dropped
                // before "/../" is added: ".../ClientBin/App.xap" becomes ".../ClientBin/../".
                // With no slash, endIndex is -1 and Substring throws.
                int endIndex = baseSource.LastIndexOf('/');
                baseSource = baseSource.Substring(beginIndex, endIndex) + "/../";

                var window = HtmlPage.Window;
		        ScriptObject openHelpWindow = (ScriptObject) window.GetProperty("openHelpWindow");
		        // The empty second argument is passed unchanged to the page function.
		        openHelpWindow.InvokeSelf(new object[] {baseSource, "" });

                OnExecuteCompleted();
		    }
		    catch (Exception ex)
		    {
                // Any exception here, including a failed cast or call on the page function, is
                // reported as a failure rather than thrown.
                OnExecuteFailed(new AsyncCompletedEventArgs(ex, false, null));
		    }
        }

        public override bool CanExecute(object parameter)
        {
            if (ViewModel.IsLocked)
                return false;
            return true;
        }
	}
}

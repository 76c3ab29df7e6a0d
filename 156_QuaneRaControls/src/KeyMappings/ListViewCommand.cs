/*
 * Key-mapping command that hands one fixed list-view command to the tree's ExecuteCommand and
 * always reports itself as handled.
 */
using System;

namespace QuaneRaControls.KeyMappings
{
    internal class ListViewCommand : ICommand
    {
        private readonly ListViewTree _view;
        private readonly ListViewCommands _command;

        public ListViewCommand(ListViewTree view, ListViewCommands command)
        {
            _view = view;
            _command = command;
        }

        public override bool Execute()
        {
            _view.ExecuteCommand(_command);

            return true;
        }

        /// <summary>
        /// Gives the class name followed by the command value.
        /// </summary>
        public override String ToString()
        {
            return String.Format("{0}: command:{1}", GetType().Name, _command);
        }
    }
}

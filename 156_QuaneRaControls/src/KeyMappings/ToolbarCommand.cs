/*
 * Key-mapping command that sends a stored toolbar command id to the tree's toolbar data, passing
 * -1 as the second argument.
 */
using System;

namespace QuaneRaControls.KeyMappings
{
    internal class ToolbarCommand : ICommand
    {
        private readonly int _id;
        private readonly ListViewTree _view;

        public ToolbarCommand(ListViewTree view, int id)
        {
            _view = view;
            _id = id;
        }

        /// <summary>
        /// Reports false and does nothing when the tree has no toolbar data.
        /// </summary>
        public override bool Execute()
        {
            bool result = false;
            if (_view.ToolbarData != null)
            {
                _view.ToolbarData.OnCommand(_id, -1);
                result = true;
            }

            return result;
        }

        public override String ToString()
        {
            return String.Format("{0}: commandId:{1}", GetType().Name, _id);
        }
    }
}

/*
 * Maps key combinations to commands for a ListViewTree, loading default bindings in the
 * constructor and resolving a pressed key through Get. Every Add overload writes into the same
 * dictionary, so binding a Keys value again replaces its earlier command.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuaneRaControls.KeyMappings
{
    public class KeyMapping
    {
        private readonly ListViewTree _view;

        private readonly Dictionary<Keys, ICommand> _keyMap;
        private bool _enabled;

        public KeyMapping(ListViewTree view)
        {
            _view = view;
            _enabled = true;
            _keyMap = new Dictionary<Keys, ICommand>();
            Add(Keys.Return, ListViewCommands.AddNode);
            Add(Keys.Insert, ListViewCommands.AddNode);
            Add(Keys.Delete, ListViewCommands.RemoveNode);
            Add(Keys.F1, ListViewCommands.Help);
            Add(Keys.F2, ListViewCommands.EditNode);
            Add(Keys.F5, ListViewCommands.Refresh);
            // Modifier flags are part of the dictionary key, so Shift+Return needs its own entry
            // next to plain Return.
            Add(Keys.Return | Keys.Shift, ListViewCommands.AddNode);
            Add(Keys.C | Keys.Control, ListViewCommands.CopyNode);
            Add(Keys.X | Keys.Control, ListViewCommands.CutNode);
            Add(Keys.V | Keys.Control, ListViewCommands.PasteNode);
        }

        public bool IsEnabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public void Add(Keys keys, ICommand command)
        {
            _keyMap[keys] = command ?? ICommand.Empty;
        }

        public void Add(Keys key, ListViewCommands command)
        {
            _keyMap[key] = new ListViewCommand(_view, command);
        }

        /// <summary>
        /// Wraps the numeric id in a ToolbarCommand tied to the same view and stores it through the
        /// ICommand overload.
        /// </summary>
        public void Add(Keys key, int id)
        {
            var command = new ToolbarCommand(_view, id);
            Add(key, command);
        }

        internal ICommand Get(Keys keyData)
        {
            ICommand command;
            // Matching is exact, so Control+Shift+C finds no entry even though Control+C is
            // mapped. While disabled, every key yields Empty and the map itself is left intact.
            if (!_enabled || !_keyMap.TryGetValue(keyData, out command))
                command = ICommand.Empty;
            return command;
        }

        public void Remove(Keys key)
        {
            if (_keyMap.ContainsKey(key))
                _keyMap.Remove(key);
        }
    }
}

/*
 * Keeps a registry of command descriptors (display name, tooltip, icon, shortcut) and turns them
 * into item lists for menus and toolbars, stored by Type. The constructor registers nine list-view
 * commands, and callers register their own TCommand values through the public AddCommand
 * overloads. To build a list, a caller calls BeginMenu or BeginToolbar, then AddItem, AddSeparator
 * and the submenu calls, and finally EndMenu or EndToolbar with the Type to store it under.
 * GetMenu and GetToolbar return those lists later. Menu and toolbar building share one container
 * field, so only one Begin/End pair should be open at a time.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using EltaNor.Common;
using EltaNor.Panes.Resources;
using ListViewCommands = QuaneRaControls.ListViewCommands;
using System;

namespace EltaNor.Panes
{
    internal sealed class CommandManager<TCommand> : ICommandCreator<TCommand>, ICommandRegistrator<TCommand>
        where TCommand : struct
    {

        /// <summary>
        /// Finished item lists per Type. EndMenu and EndToolbar use Dictionary.Add, so building a
        /// second list for the same Type throws ArgumentException.
        /// </summary>
        private Dictionary<Type, List<ToolStripItem>> menus= new Dictionary<Type, List<ToolStripItem>>();
        private Dictionary<Type, List<ToolStripItem>> toolbars = new Dictionary<Type, List<ToolStripItem>>();

        /// <summary>
        /// Descriptors for caller-registered commands. Each value can be registered once; a
        /// repeated AddCommand for the same value throws from Dictionary.Add.
        /// </summary>
        private Dictionary<TCommand, CommandDescriptor> commands = new Dictionary<TCommand, CommandDescriptor>();
        /// <summary>
        /// Descriptors for the built-in list-view commands, filled only by the constructor and
        /// changed in place by ModifyCommand.
        /// </summary>
        private Dictionary<ListViewCommands, CommandDescriptor> lvCommands = new Dictionary<ListViewCommands, CommandDescriptor>();

        /// <summary>
        /// Whichever builder is non-null tells AddItem and AddSeparator whether items go to a menu
        /// or a toolbar. Both are null outside a Begin/End pair.
        /// </summary>
        private MenuBuilder menuBuilder;
        ToolbarBuilder toolbarBuilder;
        /// <summary>
        /// Container returned by the active builder's CreateContainer. The builder adds items into
        /// it, and EndMenu or EndToolbar copies them out.
        /// </summary>
        System.Collections.IList container;

        /// <summary>
        /// Backs EmptyItems, so callers get an enumerator with no items instead of null.
        /// </summary>
        List<ToolStripItem> empty = new List<ToolStripItem> {};

        public CommandManager()
        {
            // Add, Edit and Expand get no shortcut keys. The others are bound to the listed keys,
            // which only menu items receive.
            AddCommand(ListViewCommands.Add, Strings.Command_Add, Strings.Command_Add_Tooltip, Images.iNew);
            AddCommand(ListViewCommands.Copy, Strings.Command_Copy, Strings.Command_Copy_Tooltip, Images.iCopy, Keys.Control | Keys.C);
            AddCommand(ListViewCommands.Cut, Strings.Command_Cut, Strings.Command_Cut_Tooltip, Images.iCut, Keys.Control | Keys.X);
            AddCommand(ListViewCommands.Paste, Strings.Command_Paste, Strings.Command_Paste_Tooltip, Images.iPaste, Keys.Control | Keys.V);
            AddCommand(ListViewCommands.Edit, Strings.Command_Edit, Strings.Command_Edit_Tooltip, Images.iEdit);
            AddCommand(ListViewCommands.Expand, Strings.Command_Expand, Strings.Command_Expand_Tooltip, Images.iTick);
            AddCommand(ListViewCommands.Refresh, Strings.Command_Refresh, Strings.Command_Refresh_Tooltip, Images.iRefresh, Keys.F5);
            AddCommand(ListViewCommands.Remove, Strings.Command_Remove, Strings.Command_Remove_Tooltip, Images.iDelete, Keys.Delete);
            AddCommand(ListViewCommands.Help, Strings.Command_Help, Strings.Command_Help_Tooltip, Images.iHelp, Keys.F1);
        }

        public IEnumerator<ToolStripItem> EmptyItems
        {
            get { return empty.GetEnumerator(); }
        }

        public bool HasMenu(Type type)
        {
            return menus.ContainsKey(type);
        }

        public bool HasToolbar(Type type)
        {
            return toolbars.ContainsKey(type);
        }

        /// <summary>
        /// Returns null rather than throwing when no menu was built for the type; HasMenu can tell
        /// the two cases apart beforehand.
        /// </summary>
        public List<ToolStripItem> GetMenu(Type type)
        {
            List<ToolStripItem> list;
            if (menus.TryGetValue(type, out list))
                return list;
            return null;
        }

        public List<ToolStripItem> GetToolbar(Type type)
        {
            List<ToolStripItem> list;
            if (toolbars.TryGetValue(type, out list))
                return list;
            return null;
        }

        public void BeginMenu()
        {
            // The container is created before any item is added, so every later AddItem call lands
            // in it.
            menuBuilder = new MenuBuilder();
            container = menuBuilder.CreateContainer();
        }

        public void EndMenu(Type type)
        {
            // Copies the container's items into a new list, then clears the builder and container,
            // so AddItem after this point adds nothing. Calling this without BeginMenu leaves
            // container null, and the Cast call throws.
            menus.Add(type, new List<ToolStripItem>(System.Linq.Enumerable.Cast<ToolStripItem>(container)));
            menuBuilder = null;
            container = null;
        }

        public void BeginToolbar()
        {
            toolbarBuilder = new ToolbarBuilder();
            container = toolbarBuilder.CreateContainer();
        }

        public void EndToolbar(Type type)
        {
            toolbars.Add(type, new List<ToolStripItem>(System.Linq.Enumerable.Cast<ToolStripItem>(container)));
            toolbarBuilder = null;
            container = null;
        }

        public void AddItem(ListViewCommands command)
        {
            // An unregistered command leaves descriptor null, and the private AddItem then adds
            // nothing instead of throwing.
            CommandDescriptor descriptor = null;
            lvCommands.TryGetValue(command, out descriptor);
            AddItem(descriptor);
        }

        public void AddItem(TCommand command)
        {
            CommandDescriptor descriptor = null;
            commands.TryGetValue(command, out descriptor);
            AddItem(descriptor);
        }

        public void AddSeparator()
        {
            // When both builders are set, the menu gets the separator; when neither is set, the
            // call does nothing.
            if (menuBuilder != null)
                menuBuilder.AddSeparator();
            else if (toolbarBuilder != null)
                toolbarBuilder.AddSeparator();
        }

        public void BeginSubMenu(string name)
        {
            // Valid only between BeginMenu and EndMenu; outside that, menuBuilder is null and this
            // throws NullReferenceException.
            menuBuilder.BeginSubMenu(name);
        }

        public void EndSubMenu()
        {
            menuBuilder.EndSubMenu();
        }

        public void AddCommand(TCommand command, string name)
        {
            // Images.iRevisionNone marks a command with no icon, which AddItem adds to menus but
            // never to toolbars. The null argument selects the overload that takes a tooltip,
            // leaving the tooltip empty.
            AddCommand(command, name, null, Images.iRevisionNone);
        }

        public void AddCommand(TCommand command, string name, Keys shortcutKeys)
        {
            // command as Enum yields null when TCommand is a struct that is not an enum type.
            commands.Add(command, new CommandDescriptor()
            {
                Command = command as Enum,
                Name = name,
                ShortcutKeys = shortcutKeys
            });
        }

        public void AddCommand(TCommand command, string name, Images icon)
        {
            AddCommand(command, name, null, icon);
        }

        public void AddCommand(TCommand command, string name, Images icon, Keys shortcutKeys)
        {
            commands.Add(command, new CommandDescriptor()
            {
                Command = command as Enum,
                Icon = icon,
                Name = name,
                ShortcutKeys = shortcutKeys
            });
        }

        public void AddCommand(TCommand command, string name, string tooltip, Images icon)
        {
            var descriptor = new CommandDescriptor();
            descriptor.Command = command as Enum;
            descriptor.Name = name;
            descriptor.Tooltip = tooltip;
            descriptor.Icon = icon;
            commands.Add(command, descriptor);
        }

        public void AddCommand(TCommand command, string name, string tooltip, Images icon, Keys shortcutKeys)
        {
            commands.Add(command, new CommandDescriptor()
            {
                Command = command as Enum,
                Icon = icon,
                Tooltip = tooltip,
                Name = name,
                ShortcutKeys = shortcutKeys
            });
        }

        public void ModifyCommand(ListViewCommands command, string name, string tooltip, Images icon, Keys shortcutKeys)
        {
            // The indexer throws KeyNotFoundException for a command the constructor did not
            // register. The descriptor is edited in place, so only menus and toolbars built after
            // this call show the new values; lists already stored keep their old items.
            CommandDescriptor descriptor = lvCommands[command];
            descriptor.Name = name;
            descriptor.Tooltip = tooltip;
            descriptor.Icon = icon;
            descriptor.ShortcutKeys = shortcutKeys;
        }

        /// <summary>
        /// Same as the other ModifyCommand, but the existing ShortcutKeys are left unchanged.
        /// </summary>
        public void ModifyCommand(ListViewCommands command, string name, string tooltip, Images icon)
        {
            CommandDescriptor descriptor = lvCommands[command];
            descriptor.Name = name;
            descriptor.Tooltip = tooltip;
            descriptor.Icon = icon;
        }

        private void AddCommand(ListViewCommands command, string name, string tooltip, Images icon, Keys shortcutKeys)
        {
            var descriptor = new CommandDescriptor();
            descriptor.Command = command;
            descriptor.Name = name;
            descriptor.Tooltip = tooltip;
            descriptor.Icon = icon;
            descriptor.ShortcutKeys = shortcutKeys;
            lvCommands.Add(command, descriptor);
        }

        private void AddCommand(ListViewCommands command, string name, string tooltip, Images icon)
        {
            var descriptor = new CommandDescriptor();
            descriptor.Command = command;
            descriptor.Name = name;
            descriptor.Tooltip = tooltip;
            descriptor.Icon = icon;
            lvCommands.Add(command, descriptor);
        }

        private void AddItem(CommandDescriptor descriptor)
        {
            System.Windows.Forms.ToolStripMenuItem menu = null;
            if (descriptor != null)
            {
                // Example: while building a menu, a descriptor with iRevisionNone becomes a menu
                // item without an image, and while building a toolbar it is skipped. A descriptor
                // with an icon becomes a menu item, or a toolbar button carrying its tooltip.
                if (descriptor.Icon != Images.iRevisionNone)
                {
                    if (menuBuilder != null)
                        menu = menuBuilder.AddItem(descriptor.Name, descriptor.Command, (int)descriptor.Icon);
                    else if (toolbarBuilder != null)
                        toolbarBuilder.AddButton(descriptor.Command, (int)descriptor.Icon, descriptor.Tooltip);
                }
                else
                {
                    if (menuBuilder != null)
                        menu = menuBuilder.AddItem(descriptor.Name, descriptor.Command);
                }

                // Only menu items get shortcut keys. The toolbar path never assigns menu, so
                // buttons are created without them.
                if (menu != null)
                {
                    menu.ShortcutKeys = descriptor.ShortcutKeys;
                }
            }
        }

        /// <summary>
        /// Mutable holder of a command's display data. Command is the boxed enum value passed to
        /// the builders along with the name, icon and tooltip.
        /// </summary>
        private sealed class CommandDescriptor
        {
            public Enum Command { get; set; }
            public string Name { get; set; }
            public string Tooltip { get; set; }
            public Images Icon { get; set; }
            public Keys ShortcutKeys { get; set; }
        }
    }
}

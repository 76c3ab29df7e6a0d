/*
 * Lists repository objects that can no longer be reached and lets the user delete them. These are
 * either inaccessible global lists, shown with the alias, cube, dimension and hierarchy their
 * model points at, or inaccessible calculations of OLAP database aliases. Initialize fills the
 * view from whichever source is set, with Lists taking precedence, and keeps each row's object in
 * its Tag. DeleteSelected deletes the tagged objects and gathers the failures into one message.
 * ApplicationContext must be set before deleting.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using EltaNor.Common;
using EltaNor.Controls.Resources;
using QuaneRa.Executor.ListObjectModel;
using QuateTo.Controls;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.Controls
{
    /// <summary>
    /// Shows the global lists (when Lists is set) or the calculations of the database aliases whose
    /// database alias, cube, dimension or hierarchy is no longer available, and deletes the selected ones.
    /// </summary>
    public class UnusedListsControl : UserControl
    {
        private readonly ListView _items;
        private readonly Button _btnDelete;

        public UnusedListsControl()
        {
            _items = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
            _items.Columns.Add(Strings.NameColumnCaption, 150);
            _items.Columns.Add(Strings.UnusedLists_Alias, 100);
            _items.Columns.Add(Strings.UnusedLists_Cube, 100);
            _items.Columns.Add(Strings.UnusedLists_Dimension, 100);
            _items.Columns.Add(Strings.UnusedLists_Hierarchy, 100);
            // The button is created below, but this handler only runs after the constructor has
            // assigned it.
            _items.SelectedIndexChanged += (sender, e) => _btnDelete.Enabled = _items.SelectedItems.Count > 0;

            // Starts disabled until a row is selected.
            _btnDelete = new Button { Text = Strings.UnusedLists_DeleteLists, Dock = DockStyle.Bottom, Enabled = false };
            _btnDelete.Click += (sender, e) => DeleteSelected();

            Controls.Add(_items);
            Controls.Add(_btnDelete);
        }

        public IApplicationContext ApplicationContext { get; set; }

        /// <summary>The lists to check; when null, the calculations of DatabaseAliases are shown.</summary>
        public ILists Lists { get; set; }

        public IDatabaseAliases DatabaseAliases { get; set; }

        public void Initialize()
        {
            // BeginUpdate suspends repainting while the rows are rebuilt; the finally block
            // restores it even when enumeration throws.
            _items.BeginUpdate();
            try {
                _items.Items.Clear();
                if (Lists != null) {
                    foreach (IList list in Lists) {
                        IGlobalList globalList = list as IGlobalList;
                        // Only global lists that are not accessible are shown; all other lists are
                        // skipped.
                        if (globalList == null || globalList.IsAccessible) {
                            continue;
                        }
                        // Server and client models both carry the four names; any other model
                        // leaves those columns empty.
                        ServerListModel server = list.Model as ServerListModel;
                        ClientListModel client = list.Model as ClientListModel;
                        if (server != null) {
                            AddItem(list, server.Alias, server.CubeUName, server.DimensionUName, server.HierarchyUName);
                        }
                        else if (client != null) {
                            AddItem(list, client.Alias, client.CubeUName, client.DimensionUName, client.HierarchyUName);
                        }
                        else {
                            AddItem(list, null, null, null, null);
                        }
                    }
                }
                else if (DatabaseAliases != null) {
                    foreach (IDatabaseAlias alias in DatabaseAliases) {
                        IOlapDatabaseAlias olapAlias = alias as IOlapDatabaseAlias;
                        // Aliases that are not OLAP aliases, or that have no calculations,
                        // contribute no rows.
                        if (olapAlias == null || olapAlias.Calculations == null) {
                            continue;
                        }
                        foreach (ICalculation calculation in olapAlias.Calculations) {
                            if (!calculation.IsAccessible) {
                                _items.Items.Add(new ListViewItem(new[] { calculation.UniqueName, alias.UniqueName, calculation.CubeName, calculation.DimensionName, calculation.HierarchyName }) { Tag = calculation });
                            }
                        }
                    }
                }
            }
            finally {
                _items.EndUpdate();
            }
        }

        private void AddItem(IList list, TypedString alias, TypedString cube, TypedString dimension, TypedString hierarchy)
        {
            _items.Items.Add(new ListViewItem(new[] { list.UniqueName, Caption(alias), Caption(cube), Caption(dimension), Caption(hierarchy) }) { Tag = list });
        }

        private static string Caption(TypedString name)
        {
            // A missing name shows as an empty cell.
            return name == null ? string.Empty : name.Caption;
        }

        /// <summary>Deletes the selected rows' objects; a list or calculation that stays is reported.</summary>
        public void DeleteSelected()
        {
            if (_items.SelectedItems.Count == 0) {
                return;
            }
            // Only deleting calculations asks for confirmation; lists are deleted without asking.
            if (Lists == null && ApplicationContext.Messages.Question(QuestionButtons.YesNo, Strings.UnusedLists_Msg_DeleteCalculationsQuestion) != QuestionResult.Yes) {
                return;
            }
            // The selection is copied first because removing a row changes SelectedItems while it
            // is being walked.
            foreach (ListViewItem item in new List<ListViewItem>(SelectedItems())) {
                AlnoLix.ObjectModel.INamedRepositoryObject obj = (AlnoLix.ObjectModel.INamedRepositoryObject)item.Tag;
                // A row is removed only when its object reports a successful delete; otherwise the
                // object's name is added to the message stack.
                if (obj.Delete()) {
                    _items.Items.Remove(item);
                }
                else {
                    ApplicationContext.Messages.Stack.Add(String.Format(Lists != null ? Strings.UnusedLists_ListStillUsedException : Strings.UnusedLists_Msg_CalculationNotDeleted, obj.UniqueName));
                }
            }
            // All failures are shown together after the loop, not as one dialog per object.
            if (ApplicationContext.Messages.Stack.Count > 0) {
                ApplicationContext.Messages.ShowStack();
            }
        }

        private IEnumerable<ListViewItem> SelectedItems()
        {
            // Yields lazily, so the caller copies the result before changing the view.
            foreach (ListViewItem item in _items.SelectedItems) {
                yield return item;
            }
        }
    }
}

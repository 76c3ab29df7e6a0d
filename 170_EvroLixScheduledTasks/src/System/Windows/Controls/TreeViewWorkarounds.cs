/*
 * These extension methods map between tree items and their TreeViewItem containers by walking the
 * nested ItemContainerGenerators depth-first. Each generator only knows containers for its own
 * direct children. Every lookup first asks the tree's root generator, then recurses level by level
 * through each realized child container's generator and Items. ContainerPreparedEventArgs pairs a
 * TreeViewItemExtended container with its item for event handlers.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace System.Windows.Controls
{
    public static class TreeViewWorkarounds
    {

        /// <summary>
        /// find the TreeViewItem, to which predicate condition gets true
        /// </summary>
        public static TreeViewItem FindContainer(this TreeView treeView, Predicate<TreeViewItem> condition)
        {
            // The search starts from the tree's own generator and items.
            return FindContainer(treeView.ItemContainerGenerator, treeView.Items, condition);
        }

        private static TreeViewItem FindContainer(ItemContainerGenerator parentItemContainerGenerator, ItemCollection itemCollection, Predicate<TreeViewItem> condition)
        {
            foreach (var item in itemCollection)
            {
                // ContainerFromItem yields null when no container has been generated for that
                // item. The whole search then ends with null, and later siblings at any level are
                // not examined.
                var itemContainer = (TreeViewItem)parentItemContainerGenerator.ContainerFromItem(item);
                if (itemContainer == null)
                {
                    return null;
                }

                // The condition is tested on a container before its children. For a tree A(A1,
                // A2), B, the checks run A, A1, A2, B, and the first match wins.
                if (condition(itemContainer))
                {
                    return itemContainer;
                }

                // Recursion uses the child container's own generator, because a nested item's
                // container is registered only there.
                var child = FindContainer(itemContainer.ItemContainerGenerator, itemContainer.Items, condition);

                if (child != null)
                {
                    return child;
                }
            }

            return null;
        }

        public static TreeViewItem ContainerFromItem(this TreeView treeView, object item)
        {
            // This is the fast path for top-level items, which the tree view's generator knows
            // directly.
            var container = (TreeViewItem)treeView.ItemContainerGenerator.ContainerFromItem(item);
            if (container != null)
            {
                return container;
            }
            return ContainerFromItem(treeView.ItemContainerGenerator, treeView.Items, item);
        }

        private static TreeViewItem ContainerFromItem(ItemContainerGenerator parentItemContainerGenerator, ItemCollection itemCollection, object item)
        {
            foreach (var child in itemCollection)
            {
                var parentContainer = (TreeViewItem)parentItemContainerGenerator.ContainerFromItem(child);
                if (parentContainer == null)
                {
                    return null;
                }

                // Each realized container's generator is asked for the target before the search
                // descends. An item under A is found here while visiting A, without recursing into
                // A's children.
                var container = (TreeViewItem)parentContainer.ItemContainerGenerator.ContainerFromItem(item);
                if (container != null)
                {
                    return container;
                }

                var child2 = ContainerFromItem(parentContainer.ItemContainerGenerator, parentContainer.Items, item);

                if (child2 != null)
                {
                    return child2;
                }
            }


            return null;
        }

        public static object ItemFromContainer(this TreeView treeView, TreeViewItem container)
        {
            // Only a container produced by the root generator resolves here; any other container
            // sends the search down the nested levels.
            var item = treeView.ItemContainerGenerator.ItemFromContainer(container);
            if (item != null && item != DependencyProperty.UnsetValue)
            {
                return item;
            }
            return ItemFromContainer(treeView.ItemContainerGenerator, treeView.Items, container);

        }

        private static object ItemFromContainer(ItemContainerGenerator parentItemContainerGenerator, ItemCollection itemCollection, TreeViewItem container)
        {
            foreach (var child in itemCollection)
            {
                var parentContainer = (TreeViewItem)parentItemContainerGenerator.ContainerFromItem(child);
                if (parentContainer == null)
                {
                    return null;
                }

                // The generator returns the unset marker when the container is not one of its own,
                // so that result is skipped here.
                var item = parentContainer.ItemContainerGenerator.ItemFromContainer(container);
                if (item != null && item != DependencyProperty.UnsetValue)
                {
                    return item;
                }

                var item2 = ItemFromContainer(parentContainer.ItemContainerGenerator, parentContainer.Items, container);

                // A null check is enough, because the nested call never returns the unset marker:
                // it filters that marker out or returns null.
                if (item2 != null)
                {
                    return item2;
                }
            }


            return null;
        }
    }

    /// <summary>
    /// Event arguments with the newly generated or recycled containers/items pair.
    /// </summary>
    public class ContainerPreparedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ContainerPreparedEventArgs"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="item">The item.</param>
        public ContainerPreparedEventArgs(TreeViewItemExtended container, object item)
        {
            this.Container = container;
            this.Item = item;
        }

        /// <summary>
        /// Gets or sets the container.
        /// </summary>
        /// <value>
        /// The container.
        /// </value>
        public TreeViewItemExtended Container { get; set; }

        /// <summary>
        /// Gets or sets the item.
        /// </summary>
        /// <value>
        /// The item.
        /// </value>
        public object Item { get; set; }
    }
}

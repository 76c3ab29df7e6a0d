/*
 * Builds ToolStrip items either directly onto a new toolbar or into a plain list for use
 * elsewhere. CreateToolbar and CreateContainer each clear the other's target, so every Add call
 * routes its item to whichever was created last; an item built before either one is only returned.
 * Each item's Tag carries the caller's Enum id so that one click handler can tell items apart.
 * That handler, captured by CreateToolbar, is also attached to drop-down buttons added in toolbar
 * mode, whose children resolve image indexes against the toolbar's image list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalneZa.Common.UserInterface.Controls {
    public class ToolbarBuilder {
        private ToolStrip _toolbar;
        private List<ToolStripItem> _container;
        /// <summary>
        /// Click handler from the last CreateToolbar call, reused for drop-down children.
        /// </summary>
        private ToolStripItemClickedEventHandler _handler;

        public ToolStrip CreateToolbar(Control parent, ImageList imageList, ToolStripItemClickedEventHandler click) {
            _container = null;
            // ToolStripEx lets go of the caller's image list on disposal. The hidden grip and
            // overflow layout keep buttons in one row and move those that do not fit into the
            // overflow menu.
            _toolbar = new ToolStripEx();
            _toolbar.ImageList = imageList;
            _toolbar.ItemClicked += click;
            _toolbar.GripStyle = ToolStripGripStyle.Hidden;
            _toolbar.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            _toolbar.ShowItemToolTips = true;
            _handler = click;
            // parent must not be null, because the toolbar is added as one of its child controls.
            parent.Controls.Add(_toolbar);
            return _toolbar;
        }

        /// <summary>
        /// No image list is set, so ImageIndex on items added later has no list to resolve against.
        /// </summary>
        internal ToolStrip CreateToolbar(Control parent, ToolStripItemClickedEventHandler click) {
            CreateToolbar(parent, null, click);
            return _toolbar;
        }

        public List<ToolStripItem> CreateContainer() {
            _toolbar = null;
            _container = new List<ToolStripItem>();
            return _container;
        }

        /// <summary>
        /// The text is kept on the item but not drawn, since the display style is image only.
        /// </summary>
        public ToolStripButton AddButton(string text, Enum id, int icon, string tooltip) {
            ToolStripButton item = new ToolStripButton(text);
            item.Tag = id;
            item.ImageIndex = icon;
            item.ToolTipText = tooltip;
            item.DisplayStyle = ToolStripItemDisplayStyle.Image;

            if (_toolbar != null)
                _toolbar.Items.Add(item);
            else if (_container != null)
                _container.Add(item);
            return item;
        }

        public ToolStripButton AddButton(string text, Enum id, int icon, string tooltip, bool toggle) {
            ToolStripButton item = new ToolStripButton(text);
            item.Tag = id;
            item.ImageIndex = icon;
            item.ToolTipText = tooltip;
            // Toggle button: toggle sets the starting checked state, and CheckOnClick flips it on
            // each click.
            item.Checked = toggle;
            item.CheckOnClick = true;
            item.DisplayStyle = ToolStripItemDisplayStyle.Image;

            if (_toolbar != null)
                _toolbar.Items.Add(item);
            else if (_container != null)
                _container.Add(item);
            return item;
        }

        public ToolStripButton AddButton(Enum id, int icon, string tooltip) {
            ToolStripButton item = new ToolStripButton();
            item.Tag = id;
            item.ImageIndex = icon;
            item.ToolTipText = tooltip;
            item.DisplayStyle = ToolStripItemDisplayStyle.Image;
            if (_toolbar != null)
                _toolbar.Items.Add(item);
            else if (_container != null)
                _container.Add(item);
            return item;
        }

        public ToolStripButton AddButton(Enum id, int icon, string tooltip, bool toggle) {
            ToolStripButton item = new ToolStripButton();
            item.Tag = id;
            item.ImageIndex = icon;
            item.ToolTipText = tooltip;
            item.Checked = toggle;
            item.CheckOnClick = true;
            item.DisplayStyle = ToolStripItemDisplayStyle.Image;
            if (_toolbar != null)
                _toolbar.Items.Add(item);
            else if (_container != null)
                _container.Add(item);
            return item;
        }

        /// <summary>
        /// items must not be null here, unlike the List overload. In container mode the drop-down
        /// gets neither the image list nor the click handler.
        /// </summary>
        public ToolStripDropDownButton AddButton(Enum id, int icon, string tooltip, ToolStripItem[] items) {
            ToolStripDropDownButton item = new ToolStripDropDownButton();
            item.Tag = id;
            item.ImageIndex = icon;
            item.ToolTipText = tooltip;
            item.DisplayStyle = ToolStripItemDisplayStyle.Image;
            item.ShowDropDownArrow = true;
            foreach (var child in items)
                item.DropDownItems.Add(child);
            if (_toolbar != null) {
                _toolbar.Items.Add(item);
                // The children's image indexes resolve against the toolbar's list; like
                // ToolStripEx, the drop-down lets go of the shared list when disposed.
                item.DropDown.ImageList = _toolbar.ImageList;
                item.DropDown.Disposed += (s, e) => ((ToolStrip)s).ImageList = null;
                // Clicks on drop-down children raise DropDownItemClicked, not the toolbar's
                // ItemClicked, so the same handler is attached here.
                item.DropDownItemClicked += _handler;
            } else if (_container != null)
                _container.Add(item);
            return item;
        }

        public ToolStripDropDownButton AddButton(Enum id, int icon, string tooltip, List<ToolStripItem> items) {
            ToolStripDropDownButton item = new ToolStripDropDownButton();
            item.Tag = id;
            item.ImageIndex = icon;
            item.ToolTipText = tooltip;
            item.DisplayStyle = ToolStripItemDisplayStyle.Image;
            item.ShowDropDownArrow = true;
            // A null list yields a drop-down with no children.
            if (items != null) {
                foreach (var child in items)
                    item.DropDownItems.Add(child);
            }
            if (_toolbar != null) {
                _toolbar.Items.Add(item);
                // Same image list sharing and handler wiring as the array overload.
                item.DropDown.ImageList = _toolbar.ImageList;
                item.DropDown.Disposed += (s, e) => ((ToolStrip)s).ImageList = null;
                item.DropDownItemClicked += _handler;
            } else if (_container != null)
                _container.Add(item);
            return item;
        }

        /// <summary>
        /// Unlike buttons, the label shows its text and sizes itself to it.
        /// </summary>
        public ToolStripLabel AddLabel(string text, string tooltip) {
            ToolStripLabel item = new ToolStripLabel();
            item.Text = text;
            item.ToolTipText = tooltip;
            if (_toolbar != null)
                _toolbar.Items.Add(item);
            else if (_container != null)
                _container.Add(item);
            return item;
        }

        public ToolStripLabel AddLabel(string text, string tooltip, int width) {
            ToolStripLabel item = new ToolStripLabel();
            item.Text = text;
            item.ToolTipText = tooltip;
            // AutoSize is turned off so the given width is kept instead of being recomputed from
            // the text.
            item.Width = width;
            item.AutoSize = false;
            if (_toolbar != null)
                _toolbar.Items.Add(item);
            else if (_container != null)
                _container.Add(item);
            return item;
        }

        public ToolStripTextBox AddTextBox(int width) {
            ToolStripTextBox item = new ToolStripTextBox();
            // AutoSize is off so the box keeps the requested width.
            item.AutoCompleteMode = AutoCompleteMode.None;
            item.AutoSize = false;
            item.Width = width;
            if (_toolbar != null)
                _toolbar.Items.Add(item);
            else if (_container != null)
                _container.Add(item);
            return item;
        }

        public ToolStripTextBox AddTextBox(int width, EventHandler textChangedHandler) {
            ToolStripTextBox item = new ToolStripTextBox();
            item.AutoCompleteMode = AutoCompleteMode.None;
            item.AutoSize = false;
            item.Width = width;
            item.TextChanged += textChangedHandler;
            if (_toolbar != null)
                _toolbar.Items.Add(item);
            else if (_container != null)
                _container.Add(item);
            return item;
        }

        /// <summary>
        /// Separators carry no id and are routed like every other item.
        /// </summary>
        public ToolStripSeparator AddSeparator() {
            ToolStripSeparator item = new ToolStripSeparator();
            if (_toolbar != null)
                _toolbar.Items.Add(item);
            else if (_container != null)
                _container.Add(item);
            return item;
        }

        /// <summary>
        /// Clears its ImageList reference when disposed, before base disposal runs, so the caller's
        /// list is no longer held by the disposed toolbar.
        /// </summary>
        internal class ToolStripEx : ToolStrip {
            protected override void Dispose(bool disposing) {
                if (disposing)
                    this.ImageList = null;
                base.Dispose(disposing);
            }
        }
    }
}

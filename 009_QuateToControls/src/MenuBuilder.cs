/*
 * Builds context menus, submenus and loose item lists step by step around one current target.
 * CreateMenu, CreateContainer and the Attach overloads each set one target and clear the others.
 * BeginSubMenu makes a new submenu the target until EndSubMenu clears it again. Every add checks
 * the open submenu first, then the menu, then the list; an item with no target is returned without
 * being placed. The click handler given to CreateMenu is kept both in the builder and on the menu,
 * so that submenus begun later, even after a fresh Attach, report clicks to the same handler.
 */
using System;

namespace QuateTo.Controls {
    using System.Windows.Forms;
    using System.Collections;

    public class MenuBuilder {
        private ContextMenuStrip menu;

        private ToolStripMenuItem submenu;

        private ArrayList container;

        /// <summary>
        /// Hooked to each submenu begun under a menu, because clicks in a submenu's drop-down do
        /// not raise the menu's ItemClicked.
        /// </summary>
        private ToolStripItemClickedEventHandler handler;

        public ContextMenuStrip CreateMenu( Control parent, ImageList imageList, ToolStripItemClickedEventHandler click ) {
            // Clearing the container and the submenu makes the new menu the only target.
            this.container = null;
            this.submenu = null;
            this.menu = new ContextMenuStripEx();
            this.menu.ImageList = imageList;
            this.menu.ItemClicked += click;
            this.handler = click;
            ( (ContextMenuStripEx)this.menu ).ItemClickedHandler = click;
            if( parent != null ) {
                // As the parent's ContextMenuStrip, the menu appears when that control is
                // right-clicked.
                parent.ContextMenuStrip = this.menu;
            }
            return this.menu;
        }

        internal ContextMenuStrip CreateMenu( Control parent, ToolStripItemClickedEventHandler click ) {
            this.CreateMenu( parent, null, click );
            return this.menu;
        }

        public ArrayList CreateContainer() {
            this.menu = null;
            this.submenu = null;
            // The list collects plain ToolStripItems for a caller to place elsewhere; no click
            // handler is wired to them.
            this.container = new ArrayList();
            return this.container;
        }

        public void Attach( ArrayList parent ) {
            this.menu = null;
            this.submenu = null;
            // The caller's own list is shared, so later items are appended to it directly.
            this.container = parent;
        }

        public void Attach( ContextMenuStrip parent ) {
            this.menu = parent;
            this.submenu = null;
            this.container = null;
            // Submenus begun next take the handler the menu was created with; a menu no builder
            // created brings none.
            ContextMenuStripEx created = parent as ContextMenuStripEx;
            this.handler = created != null ? created.ItemClickedHandler : null;
        }

        public void Attach( ToolStripMenuItem parent ) {
            this.menu = null;
            // Items now go to this item's drop-down; the builder's stored handler is left as it
            // was.
            this.submenu = parent;
            this.container = null;
        }

        public ToolStripMenuItem BeginSubMenu( String text ) {
            // The new submenu replaces any open one rather than nesting inside it. It goes to the
            // menu when one is set, otherwise to the list, and with only a submenu attached it
            // stays unplaced. Only under a menu does it share the image list and get the click
            // handler.
            this.submenu = new ToolStripMenuItem( text );
            this.submenu.CheckOnClick = false;
            if( this.menu != null ) {
                this.menu.Items.Add( this.submenu );
                this.submenu.DropDown.ImageList = this.menu.ImageList;
                this.submenu.DropDownItemClicked += this.handler;
            } else if( this.container != null ) {
                this.container.Add( this.submenu );
            }
            return this.submenu;
        }

        public void EndSubMenu() {
            // Later items fall back to the menu or the list; the submenu itself stays where it was
            // added.
            this.submenu = null;
        }

        public ToolStripMenuItem AddItem( String name, Object id, Int32 icon ) {
            ToolStripMenuItem item = new ToolStripMenuItem( name );
            item.Tag = id;
            // The index refers to the ImageList of whatever strip ends up holding the item; an
            // item collected in the list shows no image until it is placed.
            item.ImageIndex = icon;
            if( this.submenu != null ) {
                this.submenu.DropDownItems.Add( item );
            } else if( this.menu != null ) {
                this.menu.Items.Add( item );
            } else if( this.container != null ) {
                this.container.Add( item );
            }
            return item;
        }

        public ToolStripMenuItem AddItem( String name, Object id, Int32 icon, Keys shortcut ) {
            ToolStripMenuItem item = new ToolStripMenuItem( name );
            item.Tag = id;
            item.ImageIndex = icon;
            item.ShortcutKeys = shortcut;
            if( this.submenu != null ) {
                this.submenu.DropDownItems.Add( item );
            } else if( this.menu != null ) {
                this.menu.Items.Add( item );
            } else if( this.container != null ) {
                this.container.Add( item );
            }
            return item;
        }

        /// <summary>
        /// The form the client's panes (193) call: the picture as an image enum value or an index,
        /// the shortcut optional.
        /// </summary>
        public ToolStripMenuItem AddItem( String name, Object id, Object imageIndex, Keys? shortcut = null ) {
            // Convert.ToInt32 turns a boxed enum member or a number into the index, e.g. an enum
            // member with value 3 gives 3; a value that cannot be converted throws.
            if( shortcut.HasValue ) {
                return this.AddItem( name, id, Convert.ToInt32( imageIndex ), shortcut.Value );
            }
            return this.AddItem( name, id, Convert.ToInt32( imageIndex ) );
        }

        public ToolStripMenuItem AddItem( String name, Object id ) {
            ToolStripMenuItem item = new ToolStripMenuItem( name );
            item.Tag = id;
            if( this.submenu != null ) {
                this.submenu.DropDownItems.Add( item );
            } else if( this.menu != null ) {
                this.menu.Items.Add( item );
            } else if( this.container != null ) {
                this.container.Add( item );
            }
            return item;
        }

        public ToolStripMenuItem AddItem( String name, Object id, Keys shortcut ) {
            ToolStripMenuItem item = new ToolStripMenuItem( name );
            item.Tag = id;
            item.ShortcutKeys = shortcut;
            if( this.submenu != null ) {
                this.submenu.DropDownItems.Add( item );
            } else if( this.menu != null ) {
                this.menu.Items.Add( item );
            } else if( this.container != null ) {
                this.container.Add( item );
            }
            return item;
        }

        public ToolStripMenuItem AddItem( String name, Object id, Int32 icon, Boolean check ) {
            ToolStripMenuItem item = new ToolStripMenuItem( name );
            item.Tag = id;
            item.ImageIndex = icon;
            // CheckOnClick makes each click flip Checked; check only sets the starting state.
            item.CheckOnClick = true;
            item.Checked = check;
            if( this.submenu != null ) {
                this.submenu.DropDownItems.Add( item );
            } else if( this.menu != null ) {
                // The check margin is set only when the item goes straight onto the menu, not for
                // submenu or list targets.
                this.menu.ShowCheckMargin = true;
                this.menu.Items.Add( item );
            } else if( this.container != null ) {
                this.container.Add( item );
            }
            return item;
        }

        public ToolStripMenuItem AddItem( String name, Object id, Boolean check ) {
            ToolStripMenuItem item = new ToolStripMenuItem( name );
            item.Tag = id;
            // Unlike the overload with an icon, this one never sets ShowCheckMargin.
            item.CheckOnClick = true;
            item.Checked = check;
            if( this.submenu != null ) {
                this.submenu.DropDownItems.Add( item );
            } else if( this.menu != null ) {
                this.menu.Items.Add( item );
            } else if( this.container != null ) {
                this.container.Add( item );
            }
            return item;
        }

        public ToolStripSeparator AddSeparator() {
            ToolStripSeparator item = new ToolStripSeparator();
            if( this.submenu != null ) {
                this.submenu.DropDownItems.Add( item );
            } else if( this.menu != null ) {
                this.menu.Items.Add( item );
            } else if( this.container != null ) {
                this.container.Add( item );
            }
            return item;
        }

        /// <summary>
        /// Menu type made by CreateMenu; it carries the click handler so that a builder attached to
        /// it later can wire new submenus the same way.
        /// </summary>
        internal class ContextMenuStripEx : ContextMenuStrip {
            // The click handler CreateMenu gave this menu, for a builder attached to it later.
            internal ToolStripItemClickedEventHandler ItemClickedHandler;

            protected override void Dispose( bool disposing ) {
                if( disposing ) {
                    // Clearing the ImageList before base disposal detaches the menu from the list
                    // the caller supplied.
                    this.ImageList = null;
                }
                base.Dispose( disposing );
            }
        } // class
    }
}

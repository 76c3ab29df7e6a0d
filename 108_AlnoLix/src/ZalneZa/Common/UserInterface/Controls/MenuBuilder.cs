/*
 * Builds WinForms context menus through one stateful builder. CreateMenu, CreateContainer or an
 * Attach overload picks the current target, and BeginSubMenu and EndSubMenu open and close a
 * submenu. Each AddItem or AddSeparator then appends to the open submenu first, else the menu,
 * else the list. With no target set, items are made and returned but added nowhere. The click
 * handler given to CreateMenu is kept on the builder and on the menu it creates, so submenus begun
 * later raise the same handler, even when begun by another builder attached to that menu.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalneZa.Common.UserInterface.Controls
{
  public class MenuBuilder
  {
    /// <summary>
    /// Each target-picking method leaves at most one of _menu and _container set, and _subMenu,
    /// when set, takes precedence over both for added items.
    /// </summary>
    private ContextMenuStrip _menu = null;
    private ToolStripMenuItem _subMenu = null;
    private List<ToolStripItem> _container = null;
    /// <summary>
    /// CreateContainer and the list and menu-item Attach overloads do not reset this, but only
    /// BeginSubMenu under a menu uses it.
    /// </summary>
    private ToolStripItemClickedEventHandler _handler = null;

    public ContextMenuStrip CreateMenu(Control parent, ImageList imageList, ToolStripItemClickedEventHandler click)
    {
      // Clearing the other targets makes later adds go to the new menu rather than to a list or
      // submenu left from earlier use.
      _container = null;
      _subMenu = null;

      _menu = new ContextMenuStripEx();
      _menu.ImageList = imageList;
      _menu.ItemClicked += click; 
      // The handler is kept in two places: the field serves BeginSubMenu now, and the copy on the
      // menu lets Attach restore it later.
      _handler = click;
      ((ContextMenuStripEx)_menu).ItemClickedHandler = click;
      // With a null parent the menu is only returned, and the caller must show or assign it.
      if (parent != null)
      {
        parent.ContextMenuStrip = _menu;
      }
      return _menu;
    }

    internal ContextMenuStrip CreateMenu(Control parent, ToolStripItemClickedEventHandler click)
    {     
      // No image list is passed, so icon indexes on items have no images to draw from.
      CreateMenu(parent, null, click);
      return _menu;
    }

    public List<ToolStripItem> CreateContainer()
    {
      _menu = null;
      _subMenu = null;
      _container = new List<ToolStripItem>();
      return _container;
    }

    public void Attach(List<ToolStripItem> parent)
    {
      _menu = null;
      _subMenu = null;
      _container = parent;
    }

    public void Attach(ContextMenuStrip parent)
    {
      _menu = parent;
      _subMenu = null;
      _container = null;
      // Submenus begun next take the handler the menu was created with; a menu no builder created
      // brings none.
      ContextMenuStripEx created = parent as ContextMenuStripEx;
      _handler = created != null ? created.ItemClickedHandler : null;
    }

    public void Attach(ToolStripMenuItem parent)
    {
      _menu = null;
      _subMenu = parent;
      _container = null;
    }

    public ToolStripMenuItem BeginSubMenu(String text)
    {
      // Only one submenu is open at a time: beginning another replaces it, and an enclosing
      // submenu is not remembered.
      _subMenu = new ToolStripMenuItem(text);
      _subMenu.CheckOnClick = false;

      if (_menu != null)
      {
        _menu.Items.Add(_subMenu);
        _subMenu.DropDown.ImageList = _menu.ImageList;
        // The top-level ItemClicked does not fire for dropdown items, so the handler is also
        // hooked to this submenu's clicks. Copying the ImageList lets icon indexes there resolve
        // against the same images.
        _subMenu.DropDownItemClicked += _handler;
      }
      else if (_container != null)
      {
        // Under a list, the submenu gets neither the handler nor an image list.
        _container.Add(_subMenu);
      }
      return _subMenu;
    }

    public void EndSubMenu()
    {
      // Returns to the top-level menu or list, not to an enclosing submenu. After Attach to a menu
      // item, this leaves no target at all.
      _subMenu = null;
    }

    public ToolStripMenuItem AddItem(String name, Object id, int icon)
    {
      ToolStripMenuItem item = new ToolStripMenuItem(name);
      // Tag holds the caller's id, which the clicked item carries to the handler.
      item.Tag = id;
      item.ImageIndex = icon;      
                 
      // The order is submenu, then menu, then list; the same order holds in every add method
      // below.
      if (_subMenu != null)
      {
        _subMenu.DropDownItems.Add(item);
      }
      else if (_menu != null)
      {
        _menu.Items.Add(item);
      }
      else if (_container != null)
      {
        _container.Add(item);
      }

      return item;
    }

    public ToolStripMenuItem AddItem(String name, Object id, int icon, Keys shortcut)
    {
      ToolStripMenuItem item = new ToolStripMenuItem(name);
      item.Tag = id;
      item.ImageIndex = icon;      
      item.ShortcutKeys = shortcut;      

      if (_subMenu != null)
      {
        _subMenu.DropDownItems.Add(item);
      }
      else if (_menu != null)
      {
        _menu.Items.Add(item);
      }
      else if (_container != null)
      {
        _container.Add(item);
      }

      return item;
    }

    public ToolStripMenuItem AddItem(String name, Object id)
    {
      ToolStripMenuItem item = new ToolStripMenuItem(name);
      item.Tag = id;

      if (_subMenu != null)
      {
        _subMenu.DropDownItems.Add(item);
      }
      else if (_menu != null)
      {
        _menu.Items.Add(item);
      }
      else if (_container != null)
      {
        _container.Add(item);
      }

      return item;            
    }

    public ToolStripMenuItem AddItem(String name, Object id, Keys shortcut)
    {
      ToolStripMenuItem item = new ToolStripMenuItem(name);
      item.Tag = id;
      item.ShortcutKeys = shortcut;

      if (_subMenu != null)
      {
        _subMenu.DropDownItems.Add(item);
      }
      else if (_menu != null)
      {
        _menu.Items.Add(item);
      }
      else if (_container != null)
      {
        _container.Add(item);
      }

      return item;
    }

    public ToolStripMenuItem AddItem(String name, Object id, int icon, bool check)
    {
      ToolStripMenuItem item = new ToolStripMenuItem(name);
      item.Tag = id;
      item.ImageIndex = icon;
      // CheckOnClick makes each click flip Checked; check only sets the starting state.
      item.CheckOnClick = true;
      item.Checked = check;

      if (_subMenu != null)
      {
        _subMenu.DropDownItems.Add(item);
      }
      else if (_menu != null)
      {
        // The check margin is turned on only when the item goes straight onto the menu, not into a
        // submenu or list.
        _menu.ShowCheckMargin = true;
        _menu.Items.Add(item);
      }
      else if (_container != null)
      {
        _container.Add(item);
      }

      return item;
    }

    public ToolStripMenuItem AddItem(String name, Object id, bool check)
    {
      ToolStripMenuItem item = new ToolStripMenuItem(name);
      item.Tag = id;     
      // Unlike the overload with an icon, this one never turns on the menu's check margin.
      item.CheckOnClick = true;
      item.Checked = check;

      if (_subMenu != null)
      {
        _subMenu.DropDownItems.Add(item);
      }
      else if (_menu != null)
      {
        _menu.Items.Add(item);
      }
      else if (_container != null)
      {
        _container.Add(item);
      }

      return item;
    }
    
    public ToolStripSeparator AddSeparator()
    {
      ToolStripSeparator sep = new ToolStripSeparator();

      if (_subMenu != null)
      {
        _subMenu.DropDownItems.Add(sep);
      }
      else if (_menu != null)
      {
        _menu.Items.Add(sep);
      }
      else if (_container != null)
      {
        // A separator in a list keeps its place among the items once the list is handed to a menu.
        _container.Add(sep);
      }


      return sep;
    }

    internal class ContextMenuStripEx : ContextMenuStrip
    {
      // The click handler CreateMenu gave this menu, for a builder attached to it later.
      internal ToolStripItemClickedEventHandler ItemClickedHandler;

      protected override void Dispose(bool disposing)
      {
        if (disposing)
        {
          // This drops the menu's link to the image list CreateMenu was given, which the caller
          // supplied and may share with other controls.
          this.ImageList = null;          
        }
        base.Dispose(disposing);
      }
    }
  }
}

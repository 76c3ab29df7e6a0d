/*
 * DrawObject is an empty base. DrawObjectEx adds a parent window and the current property object,
 * axObject, which subclasses replace when they load their data. CreateTabs adds an appearance tab
 * for the object data and then a properties tab bound to axObject.
 */
using System.Windows.Forms;
using EvroLix.SpreadsheetDialogs.Resources;
using EvroLix.SpreadsheetDialogs.Common;

using EvroLix.Application;
using EvroLix.SpreadsheetDialogs.Actions;
using EvroLix.ObjectModel.DrawObjects;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor.Engine;
using Torvodex.Olap.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.Common;

namespace EvroLix.SpreadsheetDialogs
{
  public class DrawObject
  {

    public DrawObject()
    { }
  }

  public class DrawObjectEx : DrawObject
  {
    NativeWindow parentHwnd = null;

    /// <summary>
    /// Set by subclasses from their stored data. CreateTabs hands over whichever instance is
    /// current, so it must be set before the dialog is built.
    /// </summary>
    protected ActiveXObjectProperties axObject = null;

    /// <summary>
    ///  window where the dialog should be created
    /// </summary>
    public NativeWindow ParentHwnd
    { 
      get { return parentHwnd; }
      set { parentHwnd = value; }
    }

    /// <summary>
    /// Tabs appear in the order they are added, so these two follow any tabs the caller adds first.
    /// </summary>
    protected virtual void CreateTabs(ObjectPropertiesDialog objPropDlg,
      DrawObjectData data, IApplicationConnection connection)
    {
      // create tabs passed by an object manager
      AppearanceTabControl tmpApTab = new AppearanceTabControl(data, objPropDlg);
      objPropDlg.AddTab(Strings.APPEARANCETABCTRL_TABNAME, tmpApTab);

      // create properties shown by an object manager
      PropertiesTabControl tmpPrTab = new PropertiesTabControl(axObject);
      objPropDlg.AddTab(Strings.PROPERTIESTABCTRL_TABNAME, tmpPrTab);
    }
  }
}

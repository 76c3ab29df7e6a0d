/*
 * Holds one OLAP block of a spreadsheet while its property dialogs are open. The constructor
 * stores the session and block, splits the tab-separated filling styles and builds display formats
 * from the connection. ShowPropertiesDialog and ShowIdxCellDialog each first resolve the block's
 * context object from the report catalog, using the report GUID, the engine context and the
 * block's Name. Only then do they open a dialog, and they pass this object into it. The dialogs
 * read and change the same DrawOlapBlockData instance in place through the properties and the list
 * and caption helpers here.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using EvroLix.Application;
using EltaNor.Common;
using EvroLix.ObjectModel;
using EvroLix.ObjectModel.DrawObjects;
using Torvodex.Olap.ObjectModel;
using AlnoLix.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel.bridaLor.Engine;
using EltaNor.CommonObjectModel;

namespace EvroLix.SpreadsheetDialogs
{
  #region DrawHyperblockObject
  public class DrawHyperblockObject : DrawObject
  {
    #region private fields
    OVSession _session;
    IContextObject _contextObject;
    DrawOlapBlockData _olapBlock;
    IntPtr _recalcObj;
    /// <summary>
    /// Set only by ShowPropertiesDialog and IntPtr.Zero until then; ShowIdxCellDialog leaves it
    /// unchanged.
    /// </summary>
    IntPtr _listManager;
    string[] _fillingStyles;
    ElementsDisplayFormats _displayFormats;
    /// <summary>
    /// Overwritten each time a dialog is shown and false before that.
    /// </summary>
    bool _A1RefMode;
    #endregion
    #region properties
    public IContextObject ContextObject 
    {
      get { return _contextObject; }
      set { _contextObject = value; }
    }
    /// <summary>
    /// No setter: this is the instance given to the constructor, and dialogs change it in place.
    /// </summary>
    public DrawOlapBlockData OlapBlock { get { return _olapBlock; } }
    /// <summary>Gets or sets OLAP block type - list/hyperblock.</summary>
    public bool PickList
    {
      get { return _olapBlock.IsPickList; }
      set { _olapBlock.IsPickList = value; }
    }
    public IntPtr RecalcObj { get { return _recalcObj; } }
    public IntPtr ListManager { get { return _listManager; } }
    public string[] FillingStyles { get { return _fillingStyles; } }
    public ElementsDisplayFormats DisplayFormats { get { return _displayFormats; } }
    public bool A1RefMode { get { return _A1RefMode; } }
    #endregion
    /// <summary>Contructing object for editing hyperblockdata object.</summary>
    /// <param name="session">OlapView session.</param>
    /// <param name="olapBlock">Hyperblockdata object.</param>
    /// <param name="fillingStyles">Output format string.</param>
    /// <param name="recalcObj">Pointer to recalc engine object.</param>
    public DrawHyperblockObject(OVSession session, DrawOlapBlockData olapBlock, string fillingStyles, IntPtr recalcObj)
    {      
      _session = session;
      _olapBlock = olapBlock;
      // The styles arrive as one tab-separated string, so "A\tB" becomes two entries; a null
      // argument throws here.
      _fillingStyles = fillingStyles.Split('\t');
      _recalcObj = recalcObj;
      _displayFormats = new ElementsDisplayFormats(_session.Connection.Connection);
    }
    #region helpers:
    /// <summary>Gets currnet list, depends on list property.</summary>
    IList GetCurrentList()
    {
      // For an own list, a new local list is created from the serialized XML on every call, but
      // only once ContextObject is set. A sub-report list is looked up by its context ID. Any
      // other type, or an own list without a context, returns null.
      if (OlapBlock.ListType == OlapBlockListType.OwnList)
      {
        if (ContextObject != null)
        {
          IOlapSubSystem olap = _session.Connection.Connection.OlapSubSystem;
          IReportObject repObj = ContextObject.InnerObject as IReportObject;
          return olap.Lists.CreateLocalList(repObj.CreateLocalListName(), OlapBlock.listSerialization.XmlStrList, ContextObject);
        }
      }
      else if (OlapBlock.ListType == OlapBlockListType.SubReportList)
      {
        IOlapSubSystem olap = _session.Connection.Connection.OlapSubSystem;
        return olap.Lists[OlapBlock.ListId.GetContexID().ID];
      }
      return null;
    }
    /// <summary>Updates sinlge list serialization data.</summary>
    public void UpdateListSerialization(IList list)
    {
      // Turns the block into an own list: the list model is serialized into fresh data, and
      // ListType and ListId are reset so that GetCurrentList takes the own-list branch afterwards.
      ListSerializationData data = new ListSerializationData();
      data.XmlStrList = list.Model.Serialize();

      //if the list is a server list, mark its serialization as such
      data.IsClientSerialization = (list.Type & ListType.ServerList) == ListType.ServerList;

      _olapBlock.listSerialization = data;
      _olapBlock.ListType = OlapBlockListType.OwnList;
      _olapBlock.ListId = null;
    }
    /// <summary>Initializes ContextObject for this draw object.</summary>
    /// <param name="engine">Engine, which executes filling process.</param>
    /// <param name="reportID">Guid in string format.</param>
    bool InitContextObject(EngineContextID engine, string reportID)
    {
      // Any exception while finding the report is swallowed and reported as false, including the
      // FormatException from Guid when reportID is not a valid GUID string. A missing report also
      // gives false.
      IReportObject reportObject = null;
      try
      {
        IReportCatalog catalog = _session.Connection.Connection.ReportCatalog.RealReporting;
        IReportBase report = catalog.FindReport(new Guid(reportID));
        if (report != null)
          reportObject = report.FindContext(engine).ReportObjects[_olapBlock.Name];
      }
      catch (Exception ex)
      {
      }
      if (reportObject == null)
        return false;
      // ContextObject is replaced only on success; after a failure it keeps its previous value.
      _contextObject = reportObject.ContextObject;
      return true;
    }
    /// <summary>Finds and initializes draw block object properties, if it crashes returns control.</summary>
    /// <param name="engine">Engine item.</param>
    /// <param name="reportID">Id of runing report as string.</param>
    public bool ShowPropertiesDialog(EngineContextID engine, string reportID, IntPtr listManager, bool A1RefMode)
    {
      // Stored before the lookup, so these values are kept even when the method returns false.
      _A1RefMode = A1RefMode;
      _listManager = listManager;
      if (!InitContextObject(engine, reportID))
        return false;
      IReportObject reportObject = ContextObject.InnerObject as IReportObject;
      if (reportObject == null)
        return false;
      using (ObjectPropertiesDialog propertiesForm = new ObjectPropertiesDialog(_session, engine, this))
      {
        // The general tab is added before the appearance tab. The appearance tab gets the color
        // table from the spreadsheet callback of this engine.
        HyperblockGeneralTabControl generalTab = new HyperblockGeneralTabControl(reportObject, this, propertiesForm);
        propertiesForm.AddTab(Resources.Strings.HYPERBLOCKGENERAL_TABNAME, generalTab);
        HyperblockAppearenceTabControl appearenceTab = new HyperblockAppearenceTabControl(this);
        appearenceTab.SetColorTable(_session.Application.Callbacks.GetSpreadsheetCallback(engine.Engine).GetColorTable(engine));
        propertiesForm.AddTab(Resources.Strings.APPEARANCETABCTRL_TABNAME, appearenceTab);
        if (propertiesForm.ShowDialog(_session.Application.Context.MainWindow) == System.Windows.Forms.DialogResult.OK)
        {
          //the serialization is kept only for an own list
          if (_olapBlock.ListType != OlapBlockListType.OwnList)
            _olapBlock.listSerialization = null;
          // Returns true only on OK; any other dialog result falls through to false.
          return true;
        }
      }
      return false;
    }
    /// <summary>Finds and initializes draw block object output properties, if it crashes returns control.</summary>
    /// <param name="engine">Engine item.</param>
    /// <param name="reportID">Id of runing report as string.</param>
    /// <param name="cellIndex">Index of output cell to edit.</param>
    public bool ShowIdxCellDialog(EngineContextID engine, string reportID, int cellIndex, bool A1RefMode)
    {
      // Unlike ShowPropertiesDialog, A1RefMode is stored only after the context is found, and the
      // list manager is not touched.
      if (!InitContextObject(engine, reportID))
        return false;
      _A1RefMode = A1RefMode;
      IList list = GetCurrentList();
      // The display formats are refreshed from the current list, which may be null, before the
      // output cell dialog reads them.
      DisplayFormats.Update(list);      
      using (HyperblockOutputProperties properties = new HyperblockOutputProperties(_session.Connection.Connection, engine, this, OlapBlock.OutputCells[cellIndex], list))
      {
        return properties.ShowDialog(_session.Application.Context.MainWindow) == System.Windows.Forms.DialogResult.OK;
      }
    }
    /// <summary>Gets caption for custom attribute from ddf file.</summary>
    public string GetCaption(OutputCellData cell, IList list)
    {
      // FmlCustomAttrib and FmlValue both take their caption from customAttribValue, while
      // FmlUserDefined uses userDefinedValue. Every other value type has no caption and gives
      // null.
      switch (cell.outputValue)
      {
        case EOutputCellValue.FmlCustomAttrib:
          return DisplayFormats.GetCustomAttribCaption(cell.customAttribValue, list);
        case EOutputCellValue.FmlValue:
          return DisplayFormats.GetFormulaCaption(cell.customAttribValue, list);
        case EOutputCellValue.FmlUserDefined:
          return DisplayFormats.GetFormulaCaption(cell.userDefinedValue, list);
        default:
          return null;
      }
    }

    /// <summary>
    /// Maps a display-format index to an output value type. Only a custom-attribute or value type
    /// updates the cell, by setting its type and the attribute's unique name; any other type leaves
    /// the cell unchanged.
    /// </summary>
    public void SetCustomAttrib(OutputCellData outputCell, int displayFormatIndex)
    {
      EOutputCellValue cellValueType = DisplayFormats.GetOutputCellValue(displayFormatIndex);
      if (cellValueType == EOutputCellValue.FmlCustomAttrib || cellValueType == EOutputCellValue.FmlValue)
      {
        outputCell.outputValue = cellValueType;
        outputCell.customAttribValue = DisplayFormats.GetCustomAttribUniqueName(displayFormatIndex);
      }
    }
    #endregion
  }
  #endregion //DrawHyperblockObject

}

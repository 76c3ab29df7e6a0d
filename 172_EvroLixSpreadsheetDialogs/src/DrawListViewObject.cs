using System;
using System.Collections.Generic;
using System.Windows.Forms;

using EvroLix.Application;
using EvroLix.SpreadsheetDialogs.Actions;
using EvroLix.ObjectModel.DrawObjects;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EvroLix;
using EvroLix.SpreadsheetDialogs.Resources;
using EltaNor.ObjectModel.bridaLor.Engine;
using EvroLix.SpreadsheetDialogs.Common;
using System.Runtime.InteropServices;

namespace EvroLix.SpreadsheetDialogs
{
    /// <summary>
    /// Listview active X wrapper. Adds data, allows to create the properties dialog
    /// </summary>
    public class DrawListViewObject : DrawObjectEx
    {
        /// <summary>
        /// the report which we base upon by this moment we assume it is a
        /// normal report
        /// </summary>
        string _reportID;

        /// <summary>
        /// is it 'pick list' report?
        /// </summary>
        bool _pickList;

        /// <summary>
        /// should we use actions list, i.e. List action & button? or it is a listview with the 
        /// actions representing some internal functionality of ov, like cutomizable datasource
        /// selector?
        /// </summary>
        bool _useActions;

        /// <summary>
        /// list of actions composing "OnDoubleClick" event
        /// </summary>
        private ActionsList _actions = null;

        /// <summary>
        /// pointer to the native list manager we use
        /// </summary>
        IntPtr _listManager;

        /// <summary>
        /// Zero until set through RecalcObjPtr.
        /// </summary>
        IntPtr _recalcObjPtr = IntPtr.Zero;

        /// <summary>
        /// Listview active X data 
        /// </summary>
        private DrawListViewActiveXData _data;

        #region Properties

        public string ReportID
        {
            get { return _reportID; }
        }

        public bool PickList
        {
            get { return _pickList; }
            set { _pickList = value; }
        }

        public bool UseActions
        {
            get { return _useActions; }
            set { _useActions = value; }
        }

        /// <summary>
        /// list of actions composing "OnDoubleClick" event
        /// </summary>
        public ActionsList Actions
        {
            get { return _actions; }
            set { _actions = value; }
        }

        #region IDrawConcreteObject Members

        /// <summary>
        /// pointer to the native list manager we use
        /// </summary>
        public IntPtr ListManager
        {
            get { return _listManager; }
        }

        public IntPtr RecalcObjPtr
        {
            get { return _recalcObjPtr; }
            set { _recalcObjPtr = value; }
        }

        /// <summary>
        /// Listview active X data
        /// </summary>
        public DrawListViewActiveXData Data
        {
            get { return _data; }
            set { _data = value; }
        }
        #endregion
        #endregion

        /// <summary>
        /// represents an object that can serialize itself and has its own properties dialog
        /// </summary>
        public DrawListViewObject(string reportID, DrawListViewActiveXData data)
        {
            _reportID = reportID;
            _data = data;
        }

        public bool ShowPropertiesDialog(OVSession session, EngineContextID engine,
          EventHandler<AreaEventArgs> areaValidation)
        {
          bool bRetOK = false;

          IReportBase tmpReport = null;
          // An invalid or malformed ID, or a lookup failure, leaves tmpReport null and makes the
          // dialog return false without showing.
          try
          {
            tmpReport = session.Connection.Connection.ReportCatalog.RealReporting.
              FindReport(new Guid(_reportID));
          }
          catch { }

          // look for the list object in the report                        
          IReportObject reportObj = null;
          if (tmpReport != null)
          {
            // A missing engine context or list name can still throw here.
            reportObj = tmpReport.FindContext(engine).ReportObjects[Data.Name];
          }

          // the report must have the list now!?
          if (reportObj == null)
              return false;

          _listManager = session.Application.Callbacks.Native.GetNativeListManager();

          // temporarily set the PickList to know if we are going to modify it, see properties
          // dialog
          _pickList = reportObj.PickedMembers.IsPickList;

          #region Dialog Tabs

          using (ObjectPropertiesDialog tmpPropDlg = new ObjectPropertiesDialog(session, engine, this))
          {
            // create a listview tab passed by the parent UICtrlListView class
            ListviewTabControl tmpListTab = new ListviewTabControl(reportObj, this, tmpPropDlg);
            tmpListTab.AreaValidation += areaValidation;
            tmpPropDlg.AddTab(Strings.LISTVIEWTABCTRL_TABNAME, tmpListTab);

            // create object manager tabs passed by its parent object manager control
            CreateTabs(tmpPropDlg, Data, session.Connection.Connection);

            // show dialog
            if (tmpPropDlg.ShowDialog() == DialogResult.OK)
            {
              if (!_pickList)
              {
                // turn off the enforced mode back
                reportObj.PickedMembers.IsPickList = false;
              }

              // update items which could have changed in the dialog
              IList selList = tmpListTab.SelectedList;
              // The dialog's selected list replaces the report's list only on OK; Cancel leaves
              // the report's list unchanged.
              reportObj.List = selList;

              // Should be recreated in next time from new List
              Data.ListSerialization = new ListSerializationData();
              Data.ListId = new SObjectContextId();

              bRetOK = true;
            }
          }

          #endregion

          return bRetOK;
        }


        #region Serialization and Deserialization

        // serializes itself
        public string Serialize()
        {
          // When actions are unused, any stored action XML is cleared so stale actions are not
          // saved.
          if (UseActions && Actions != null)
          {
            Data.XmlStrActions = Actions.Serialize();
          }
          else
          {
            Data.XmlStrActions = string.Empty;
          }

          UpdateDataFromActiveX();

          return Data.Serialize();
        }

        // instantiate from Xml string
        public static DrawListViewObject Deserialize(IApplicationConnection appConnection, EngineContextID engineId, string xmlStr)
        {
            // The report ID comes from the engine's current report, not from the XML.
            IEngineContext engine = appConnection.ReportCatalog.RealReporting.Engines[engineId.Engine];
            IReportBase report = engine.ActualReport;
            DrawListViewActiveXData listData = DrawListViewActiveXData.Deserialize(xmlStr);

            DrawListViewObject listObject = new DrawListViewObject(report.ID.ToString(), listData);
            listObject.Actions = ActionsList.Deserialize(appConnection, engineId,
                listData.XmlStrActions, ActionHolders.Listview);
            // UseActions follows whether action XML produced a list, so a load-then-save round
            // trip keeps the same action state.
            listObject.UseActions = (listObject.Actions != null);

            // update active X
            listObject.UpdateActiveXFromData();

            return listObject;
        }

        #endregion


      private void UpdateDataFromActiveX()
      {
        ActiveXListViewProperties oldAxObject = axObject as ActiveXListViewProperties;

        // update data according to the listview AxProp
        Data.Font.Font = oldAxObject.Font;
        Data.Enabled = (byte)((oldAxObject.Enabled) ? 1 : 0);
        Data.FontColor = oldAxObject.FontColor;
        Data.BackgroundColor = oldAxObject.BackgroundColor;
        Data.DropDownButtonArrowColor = oldAxObject.DropDownButtonArrowColor;
        Data.DropDownButtonBackColor = oldAxObject.DropDownButtonBackColor;
        // default format does not support button setting, though still need to store it
        bool dropDown = false;
        Data.DropDownButtonDefault = (byte)((dropDown) ? 1 : 0);
        Data.BorderType = oldAxObject.BorderType;
        Data.ControlType = oldAxObject.ControlType;
        // Throws if axObject is missing or is not the list property type.
        Data.DisplayLinesCount = oldAxObject.DisplayLines;
        Data.OutlineVisible = (byte)((oldAxObject.OutlineVisible) ? 1 : 0);
      }

      private void UpdateActiveXFromData()
      {
        // create new listview AxProp with the 'base' data from DrawListViewActiveXData
        ActiveXListViewProperties newAxObject = new ActiveXListViewProperties();
        newAxObject.Enabled = (Data.Enabled == 0) ? false : true;
        newAxObject.Font = Data.Font.Font;
        newAxObject.FontColor = Data.FontColor;
        newAxObject.BackgroundColor = Data.BackgroundColor;
        newAxObject.DropDownButtonArrowColor = Data.DropDownButtonArrowColor;
        newAxObject.DropDownButtonBackColor = Data.DropDownButtonBackColor;

        // fill additional listview data from DrawListViewActiveXData
        newAxObject.BorderType = Data.BorderType;
        newAxObject.ControlType = Data.ControlType;
        newAxObject.DisplayLines = Data.DisplayLinesCount;
        newAxObject.OutlineVisible = (Data.OutlineVisible == 0) ? false : true;

        axObject = newAxObject;
      }
    }
}

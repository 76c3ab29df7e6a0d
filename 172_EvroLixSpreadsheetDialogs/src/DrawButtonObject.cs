using System;
using System.Windows.Forms;
using EvroLix.SpreadsheetDialogs;
using EvroLix.SpreadsheetDialogs.Resources;
using EvroLix.Application;
using EvroLix.SpreadsheetDialogs.Actions;
using EvroLix.ObjectModel.DrawObjects;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using Torvodex.Olap.ObjectModel;
using EvroLix.SpreadsheetDialogs.Common;
using EltaNor.ObjectModel.bridaLor.Engine;
using EltaNor.Common;

namespace EvroLix.SpreadsheetDialogs
{
  /// <summary>
  /// "Button" active X wrapper. Adds data, allows to create the properties dialog
  /// </summary>
  public class DrawButtonObject : DrawObjectEx
  {
    /// <summary>
    /// list of actions composing "OnClick" event
    /// </summary>
    private ActionsList _actions = null;
    private bool enablePickListButton = false;

    /// <summary>
    /// Button active X data 
    /// </summary>
    private DrawButtonActiveXData _data;

    #region Properties

    /// <summary>
    /// list of actions composing "OnClick" event
    /// </summary>
    public ActionsList Actions
    {
        get { return _actions; }
        set { _actions = value; }
    }

    /// <summary>
    /// enable the 'select data source from picklist'-button
    /// </summary>
    public bool EnablePickListButton
    {
        get { return enablePickListButton; }
        set { enablePickListButton = value; }
    }

    #region IDrawConcreteObject Members

    /// <summary>
    /// Button active X data
    /// </summary>
    public DrawButtonActiveXData Data
    {
        get { return _data; }
        set { _data = value; }
    }

    #endregion
    #endregion

    /// <summary>
    /// represents an object that can serialize itself and has its own properties dialog
    /// </summary>
    public DrawButtonObject(DrawButtonActiveXData data)
    {
      // Actions stay null until Deserialize or a caller sets them; Serialize then keeps whatever
      // XmlStrActions the data already holds.
      Actions = null;
      _data = data;
    }

    /// <summary>
    /// This public instance is separate from the axObject the tabs and serialization use.
    /// </summary>
    public ActiveXButtonProperties activeX = new ActiveXButtonProperties();

    public bool ShowPropertiesDialog(OVSession session, EngineContextID engine, EventHandler<AreaEventArgs> areaValidation)
    {
      bool bRetOK = false;

      // Returns true only for OK; the tabs write their edits during the dialog, so Cancel does not
      // undo changes that were already written.
      using (ObjectPropertiesDialog tmpPropDlg = new ObjectPropertiesDialog(session, engine, this))
      {
        // create a button action manager tab passed by the parent UICtrlButton class
        ButtonTabControl tmpButtonTab = new ButtonTabControl(this, tmpPropDlg);
        tmpButtonTab.AreaValidation += areaValidation;
        tmpPropDlg.AddTab(Strings.BUTTONTABCTRL_TABNAME, tmpButtonTab);

        // create object manager tabs passed by its parent object manager control
        CreateTabs(tmpPropDlg, Data, session.Connection.Connection);

        // show dialog
        if (tmpPropDlg.ShowDialog() == DialogResult.OK)
        {
          bRetOK = true;
        }
      }

      return bRetOK;
    }

    #region Serialization and Deserialization

    // serializes itself
    public string Serialize()
    {
        // Actions must be written into Data before Data.Serialize, because the XML is built only
        // from Data.
        if (Actions != null)
        {
            Data.XmlStrActions = Actions.Serialize();
        }

        // Throws if axObject is null or is not the button property type, for example when the
        // object was not built by Deserialize.
        UpdateDataFromActiveX();

        return Data.Serialize();
    }

    // instantiate from Xml string
    public static DrawButtonObject Deserialize(IApplicationConnection appConnection, EngineContextID engineId, string xmlStr)
    {
        DrawButtonActiveXData buttonData = DrawButtonActiveXData.Deserialize(xmlStr);

        DrawButtonObject buttonObject = new DrawButtonObject(buttonData);
        // Action XML is read from the data just parsed, so actions round-trip through
        // XmlStrActions.
        buttonObject.Actions = ActionsList.Deserialize(appConnection, engineId,
            buttonData.XmlStrActions, ActionHolders.Button);

        // update active X
        buttonObject.UpdateActiveXFromData();

        return buttonObject;
    }

    #endregion

    private void UpdateDataFromActiveX()
    {
        ActiveXButtonProperties oldAxObject = axObject as ActiveXButtonProperties;

        // update data according to the button AxProp
        Data.Font.Font = oldAxObject.Font;
        // Flags and enums are stored as byte and integer codes; UpdateActiveXFromData must cast
        // them back with the same encodings.
        Data.Enabled = (byte)((oldAxObject.Enabled) ? 1 : 0);
        Data.ForeColor = oldAxObject.ForegroundColor;
        Data.BackColor = oldAxObject.BackgroundColor;
        Data.BorderType = (uint)oldAxObject.BorderType;
        Data.FitPicToButton = (int)oldAxObject.FitPictureToButtonSize;
        Data.TextPosition = (short)oldAxObject.TextPosition;

        Data.Picture.Image = oldAxObject.Picture;
        Data.HotSpotPicture.Image = oldAxObject.PictureHotSpot;
        Data.HorizontalAlignment = (short)oldAxObject.HorizontalAlignment;
        Data.VerticalAlignment = (short)oldAxObject.VerticalAlignment;
    }

    /// <summary>
    /// Replaces axObject completely instead of updating it, so any earlier property object is
    /// dropped.
    /// </summary>
    private void UpdateActiveXFromData()
    {
        // create new button AxProp with the 'base' data from DrawButtonActiveXData
        ActiveXButtonProperties newAxObject = new ActiveXButtonProperties();
        // Any non-zero byte reads as enabled.
        newAxObject.Enabled = (Data.Enabled == 0) ? false : true;
        newAxObject.Font = Data.Font.Font;
        newAxObject.ForegroundColor = Data.ForeColor;
        newAxObject.BackgroundColor = Data.BackColor;

        // fill additional button-data from DrawButtonActiveXData
        newAxObject.BorderType = (ActiveXButtonProperties.BorderStyles)Data.BorderType;
        newAxObject.FitPictureToButtonSize = (ActiveXButtonProperties.PictureSize)Data.FitPicToButton;
        newAxObject.TextPosition = (ActiveXButtonProperties.TextPositions)Data.TextPosition;
        newAxObject.Picture = Data.Picture.Image;
        newAxObject.PictureHotSpot = Data.HotSpotPicture.Image;
        newAxObject.HorizontalAlignment = (ActiveXButtonProperties.CaptionHorizontalAlignment)Data.HorizontalAlignment;
        newAxObject.VerticalAlignment = (ActiveXButtonProperties.CaptionVerticalAlignment)Data.VerticalAlignment;

        axObject = newAxObject;
    }
  }
}

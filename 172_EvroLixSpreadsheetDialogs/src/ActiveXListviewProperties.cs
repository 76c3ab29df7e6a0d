using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using EvroLix.SpreadsheetDialogs.Resources;
using System.Windows.Forms;

namespace EvroLix.SpreadsheetDialogs
{
  /// <summary>
  /// The grid lists this class's properties under translated names.
  /// </summary>
  [TypeConverter(typeof(TranslationConverter))]
  public class ActiveXListViewProperties : ActiveXObjectProperties
  {
    // lists correspond to the Cb enums

    public enum ColumnStyles
    {
        olLeftAlign         = 0x00000000,
        olColumnLine        = 0x00000001,
        olColumnVisible     = 0x00000002,
        olColumnProtected   = 0x00000004,
        olCenterAlign       = 0x00000008,
        olRightAlign        = 0x00000010,
        olDragDrop          = 0x00000020,
        olBold              = 0x00000040,
        olDefaultFromParent = 0x00000080,
        olDefaultFromParentColumn = 0x00000100,
        olDragDrop3State    = 0x00000200,
        olDragDropHeaderInsert = 0x00000400,  // this drop-support will automatically insert the member if it doesn't exist, before doing the projection
        olNoSorting = 0x00000800,
        olAlphaSorting = 0x00001000,
        olNumSorting = 0x00002000,
        olColumnButton = 0x00004000,
        olNoRecursiveSorting = 0x00008000,
    }

    public enum DeleteModes
    {
        olDeleteModeDefault = 0,
        olDeleteModeOnlyFirstColumn = 1,
    }

    public enum SelectionTypes
    {
        olSingle = 0,
        olMultiple = 1,
        olExtended = 2,
    }

    /// <summary>
    /// Fields start at zero or false, not at the DefaultValue attributes, until
    /// UpdateActiveXFromData fills them.
    /// </summary>
    private EvroLix.Spreadsheet.Objects.BorderType borderType;
    private EvroLix.Spreadsheet.Objects.ControlType controlType;
    private int    displayLines;
    private Color  dropDownButtonBackColor;
    private Color  dropDownButtonArrowColor;
    private bool   outlineVisible;
    private Color  fontColor;

    public EvroLix.Spreadsheet.Objects.BorderType BorderType 
    {
      get { return borderType; }
      set { borderType = value; }
    }

    public EvroLix.Spreadsheet.Objects.ControlType ControlType
    {
      get { return controlType; }
      set { controlType = value; }
    }

    [DefaultValue(12)]
    public int DisplayLines
    {
      get { return displayLines; }
      set { displayLines = value; }
    }

    /// <summary>
    /// This RGB string is parsed through the colour converter into an unnamed colour, so the grid
    /// treats only that exact colour as the default.
    /// </summary>
    [DefaultValue(typeof(Color), "212, 208, 200")]
    public Color DropDownButtonBackColor
    {
      get { return dropDownButtonBackColor; }
      set { dropDownButtonBackColor = value; }
    }

    [DefaultValue(typeof(Color), "Black")]
    public Color DropDownButtonArrowColor
    {
      get { return dropDownButtonArrowColor; }
      set { dropDownButtonArrowColor = value; }
    }

    [DefaultValue(true)]
    public bool OutlineVisible
    {
      get { return outlineVisible; }
      set { outlineVisible = value; }
    }

    [DefaultValue(typeof(Color), "Black")]
    public Color FontColor
    {
      get { return fontColor; }
      set { fontColor = value; }
    }

    #region Default and Should functions
    /// <summary>
    /// Always false, so the grid never shows ControlType as changed from its default or writes it
    /// out.
    /// </summary>
    private bool ShouldSerializeControlType()
    {
      // nothing to show
      return false;
    }

    protected override bool ShouldSerializeBackgroundColor()
    {
      Color bkColor = BackgroundColor;
      // Java version seems to serialize the color always
      // but if choose list then draw the gray button default so just hack it
      if ((bkColor.Name.Equals("White") && 
        this.ControlType != EvroLix.Spreadsheet.Objects.ControlType.ChooseList) || 
        (this.ControlType == EvroLix.Spreadsheet.Objects.ControlType.ChooseList &&
        this.BackgroundColor.Name.Equals("Control")))
      {
        return false;
      }
      return true;
    }

    protected override bool ShouldSerializeFont()
    {
      // in Java this is distinguished and rendered only if it indeed differs from the
      // existing control property; in .NET we can not learn about the control
      // properties straightforward; therefore compare with the default font
      if (Font.Name.Equals("Tahoma") && Font.SizeInPoints == 8.25F &&
        Font.Underline == false &&  Font.Strikeout == false &&
        Font.Bold == false && Font.Italic == false &&
        Font.GdiVerticalFont == false)
      {
        return false;
      }

      return true;
    }

    private bool ShouldSerializeBorderType()
    {
        // we hack here, since neither fixed single should be drawn nor
        // the plain border if choose list is selected
        if ((this.ControlType != EvroLix.Spreadsheet.Objects.ControlType.ChooseList &&
            this.BorderType == EvroLix.Spreadsheet.Objects.BorderType.Fixed_single)
            ||
            (this.ControlType == EvroLix.Spreadsheet.Objects.ControlType.ChooseList &&
            this.BorderType == EvroLix.Spreadsheet.Objects.BorderType.Plain))
        {
          return false;
        }
        return true;
    }

    #endregion
  }
}

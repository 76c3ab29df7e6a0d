/*
 * Supplies the button-specific settings that a property grid edits and that the button drawing
 * object copies to and from its stored data. Both image properties share one modal editor. It
 * opens a file dialog, records the chosen path in a hidden file-name property and loads the image
 * from that file. A matching converter shows only the image's type name in place of its value, and
 * lists the image's sub-properties without Tag. The ShouldSerialize methods, found by the
 * component model through their names, leave default-looking values out of serialization.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using EvroLix.SpreadsheetDialogs.Resources;
using System.Windows.Forms;
using System.Globalization;

namespace EvroLix.SpreadsheetDialogs
{
  /// <summary>
  /// With this class-level converter the grid lists every property through a TranslationDescriptor,
  /// so each name is looked up in the resources.
  /// </summary>
  [TypeConverter(typeof(TranslationConverter))]
  public class ActiveXButtonProperties : ActiveXObjectProperties
  {
    #region Button UI Type editors and converters

    /// <summary>
    /// UITypeEditor for display of picture properties
    /// </summary>
    public class PictureEditor : UITypeEditor
    {
      // Methods
      public override object EditValue(ITypeDescriptorContext context,
         IServiceProvider provider, object value)
      {
        // Without a grid context or an owning instance there is nothing to write the file name to,
        // so the base editor handles the value.
        if ((context == null) || (provider == null) || (context.Instance == null))
        {
          return base.EditValue(provider, value);
        }

        // The open-file dialog may change the process working directory, so it is saved here and
        // restored after the dialog closes, whether or not a file was chosen.
        string sTmpDir = System.Environment.CurrentDirectory;
        using(FileDialog fileDlg = new OpenFileDialog())
        {
          fileDlg.Filter = Strings.BUTTONTABCTRL_AXPROP_IMAGEFILTER;
          // FilterIndex is 1-based, so the first filter in the resource string is preselected.
          fileDlg.FilterIndex = 1;

          if (fileDlg.ShowDialog() == DialogResult.OK)
          {
            // One editor serves both image properties, and the descriptor name picks which hidden
            // file-name property records the path. A property with any other name gets the image
            // but no file name.
            if( context.PropertyDescriptor.Name == "Picture" )
              ((ActiveXButtonProperties)context.Instance).PictureFileName = fileDlg.FileName;
            if (context.PropertyDescriptor.Name == "PictureHotSpot")
              ((ActiveXButtonProperties)context.Instance).PictureHotSpotFileName = fileDlg.FileName;

            // On cancel the incoming value is returned unchanged. On OK the grid receives a new
            // image loaded from the chosen file.
            value = Image.FromFile(fileDlg.FileName);
          }
        }

        System.Environment.CurrentDirectory = sTmpDir;
        return value;
      }

      /// <summary>
      /// Modal makes the grid show an ellipsis button that calls EditValue. Without an instance no
      /// editing is offered.
      /// </summary>
      public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
      {
        if ((context != null) && (context.Instance != null))
        {
          return UITypeEditorEditStyle.Modal;
        }
        return UITypeEditorEditStyle.None;
      }

    }

    /// <summary>
    /// TypeConverter for proper display of picture properties (without values)
    /// </summary>
    public class PictureConvertor : TranslationConverter
    {
      // Methods
      public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
      {
        // Returning false means text typed into the grid cell cannot become an image, so images
        // arrive only through PictureEditor.
        return false;
      }

      public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
      {
        return true;
      }

      // convert the image to its type name for display in the property editor
      public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
                                       object value, Type destinationType)
      {
        Image tmpImg = null;

        // The value argument is ignored and the image is read from the owning instance by property
        // name. For any other property name tmpImg stays null and the cell is blank.
        if (context.PropertyDescriptor.Name == "Picture")
          tmpImg = ((ActiveXButtonProperties)context.Instance).Picture;
        if (context.PropertyDescriptor.Name == "PictureHotSpot")
          tmpImg = ((ActiveXButtonProperties)context.Instance).PictureHotSpot;

        if (tmpImg == null)
        {
          return string.Empty;
        }
        // A loaded bitmap file, for example, shows as "System.Drawing.Bitmap".
        return tmpImg.GetType().ToString();
      }

      // get the property collection and filter out the Tag property as it is internally used
      public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context,
                                      object value, Attribute[] attributes)
      {
        // Reached when the user expands an image entry; the collection holds the properties of the
        // image itself.
        PropertyDescriptorCollection originalCollection =
            TypeDescriptor.GetProperties(value, attributes);

        // ...set up an array of PropertyDescriptors to hold our interpreted values...
        // tag has to be filtered out
        PropertyDescriptor[] properties =
            new PropertyDescriptor[originalCollection.Count - 1];

        // The array has one slot fewer than the collection because exactly one entry, Tag, is left
        // out below.
        int i = 0; // ...and a way to track which array element we're setting...

        // ...go through each property we were passed in...
        foreach (PropertyDescriptor oProperty in originalCollection)
        {
          // Matching is on the display name, so the entry shown as Tag is the one skipped.
          if (oProperty.DisplayName != "Tag")
          {
            // ...and wrap it in an instance of our TranslationDescriptor class...
            properties[i++] = new TranslationDescriptor(oProperty);
          }
        }

        // ...and return the collection of wrapped descriptors
        return new PropertyDescriptorCollection(properties);
      }

    }
    #endregion


    // table of legal values for Cb usage
    public enum BorderStyles
    {
      /// <summary>
      /// DrawButtonObject casts these numeric values straight into and out of its stored data, so
      /// renumbering any of these enums would misread saved buttons.
      /// </summary>
      btnBorderNone = 0,
      btnBorderSystem = 1,
    }

    public enum PictureSize
    {
      btnFitTo = 0,
      btnKeepPictureSize = 1,
      btnFitToBothDirections = 2,
      btnFitHorizontally = 3,
      btnFitVertically = 4
    }

    public enum TextPositions
    {
      Through = 0,
      NextTo = 1,
    }

    public enum CaptionHorizontalAlignment
    {
      Left,
      Center,
      Right,
    }
    public enum CaptionVerticalAlignment
    {
      Top,
      Center,
      Bottom,
    }

    private Image picture = default(Image);
    private BorderStyles borderType;
    private Image pictureHotSpot = default(Image);
    private PictureSize fitPictureToButtonSize = PictureSize.btnFitTo;
    private TextPositions textPosition = TextPositions.Through;
    private Color foregroundColor = default(Color);

    /// <summary>
    /// These paths are not shown in the grid (Browsable false) and are set only by PictureEditor
    /// when a file is chosen.
    /// </summary>
    private string pictureFileName = null;
    private string pictureHotSpotFileName = null;

    /// <summary>
    /// DefaultValue lets the grid show a differing value in bold and offer Reset back to it.
    /// </summary>
    [DefaultValue(BorderStyles.btnBorderSystem)]
    public BorderStyles BorderType
    {
      get { return borderType; }
      set { borderType = value; }
    }

    [Editor(typeof(PictureEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(PictureConvertor))]
    public Image Picture
    {
      get { return picture;  }
      set { picture = value; }
    }

    [TypeConverter(typeof(PictureConvertor))]
    [Editor(typeof(PictureEditor), typeof(UITypeEditor))]
    public Image PictureHotSpot
    {
      get { return pictureHotSpot; }
      set { pictureHotSpot = value; }
    }

    [DefaultValue(PictureSize.btnFitTo)]
    public PictureSize FitPictureToButtonSize
    {
      get { return fitPictureToButtonSize; }
      set { fitPictureToButtonSize = value; }
    }

    [DefaultValue(TextPositions.Through)]
    public TextPositions TextPosition
    {
      get { return textPosition; }
      set { textPosition = value; }
    }

    [DefaultValue(typeof(Color), "ControlText")]
    public Color ForegroundColor
    {
      get { return foregroundColor;   }
      set { foregroundColor = value;  }
    }

    [Browsable(false)]
    public string PictureFileName
    {
      get { return pictureFileName; }
      set { pictureFileName = value; }
    }

    [Browsable(false)]
    public string PictureHotSpotFileName
    {
      get { return pictureHotSpotFileName; }
      set { pictureHotSpotFileName = value; }
    }

    [DefaultValue(CaptionHorizontalAlignment.Center)]
    public CaptionHorizontalAlignment HorizontalAlignment { get; set; }

    [DefaultValue(CaptionVerticalAlignment.Center)]
    public CaptionVerticalAlignment VerticalAlignment { get; set; }

    #region Should functions
    /// <summary>
    /// The default is matched by color name, so the system color Control is skipped. A color built
    /// from the same RGB values has a different Name and is still serialized.
    /// </summary>
    protected override bool ShouldSerializeBackgroundColor()
    {
      if (BackgroundColor.Name.Equals("Control"))
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Every check must hold to skip the font, e.g. Arial 8.25 pt bold with no other style. A 9 pt
    /// or non-bold Arial is serialized.
    /// </summary>
    protected override bool ShouldSerializeFont()
    {
      // in Java this is distinguished and rendered only if it indeed differs from the
      // existing control property; in .NET we can not learn about the control
      // properties straightforward; therefore compare with the default font
      if (Font.Name.Equals("Arial") && Font.SizeInPoints == 8.25F &&
        Font.Bold == true && Font.Underline == false &&
        Font.Strikeout == false && Font.Italic == false &&
        Font.GdiVerticalFont == false)
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Found by name through reflection despite being private; a null picture is left out.
    /// </summary>
    private bool ShouldSerializePicture()
    {
      if (Picture == null)
      {
        return false;
      }
      return true;
    }

    private bool ShouldSerializePictureHotSpot()
    {
      if (PictureHotSpot == null)
      {
        return false;
      }
      return true;
    }

    #endregion


  }
}

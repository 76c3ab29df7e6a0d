/*
 * Holds the settings shared by every ActiveX-style object, which are font, enabled state and
 * background color, along with the grid editor and converter used for the font. Subclasses add
 * their own properties and override the virtual ShouldSerialize methods to decide when a value
 * counts as default. FontEditor and FontConverterAx both read the font from the owning instance
 * rather than from the value the grid passes in.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing.Design;
using EvroLix.SpreadsheetDialogs.Resources;

namespace EvroLix.SpreadsheetDialogs
{
  public class ActiveXObjectProperties
  {
    #region UI Type Editors and Converters

    /// <summary>
    /// UITypeEditor for display of font properties
    /// </summary>
    public class FontEditor : UITypeEditor
    {
      // Methods
      public override object EditValue(ITypeDescriptorContext context,
         IServiceProvider provider, object value)
      {
        // Without a context or instance there is no object to write the font to, so the base
        // editor's behavior is used.
        if ((context == null) || (provider == null) || (context.Instance == null))
        {
          return base.EditValue(provider, value);
        }

        using (FontDialog fontDlg = new FontDialog())
        {
          fontDlg.AllowScriptChange = true;
          // Vertical fonts are not offered, which fits the subclasses' default-font checks that
          // expect GdiVerticalFont to be false.
          fontDlg.AllowVerticalFonts = false;

          // The dialog starts from the instance's current font, and a confirmed choice is written
          // straight back to the instance. The method itself returns the value it was given.
          fontDlg.Font = ((ActiveXObjectProperties)context.Instance).Font;

          if (fontDlg.ShowDialog() == DialogResult.OK)
            ((ActiveXObjectProperties)context.Instance).Font = fontDlg.Font;
        }
        return value;
      }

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
    /// TypeConverter for proper display of font properties (with values)
    /// </summary>
    public class FontConverterAx : TypeConverter
    {
      // Methods
      public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
      {
        return false;
      }

      /// <summary>
      /// Conversion to any type is accepted, but ConvertTo always produces a string.
      /// </summary>
      public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
      {
        return true;
      }

      public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
                                       object value, Type destinationType)
      {
        string sRet = string.Empty;
        Font fnt = ((ActiveXObjectProperties)context.Instance).Font;   // Font is taken from the parent instance, not from 'value'

        sRet = fnt.Name + ", ";
        // SizeInPoints is formatted with the current culture, so 8.25 may appear as "8,25" on some
        // systems.
        sRet = sRet + fnt.SizeInPoints.ToString() + "pt";

        // skip the Style property if the font does not use one
        if (fnt.Bold || fnt.Italic || fnt.Underline || fnt.Strikeout)
        {
          // For a bold italic Arial 8.25 font the result reads "Arial, 8.25pt, " then the resource
          // style label, "=", the bold word, ", " and the italic word.
          sRet = sRet + ", " + Strings.AXOBJECTPROPERTIES_STYLE + "=";
          if (fnt.Bold)
            sRet += Strings.AXOBJECTPROPERTIES_BOLD;
          if (fnt.Italic)
          {
            // A comma is added only if an earlier style word has already been written, so the list
            // never starts with a separator.
            if (fnt.Bold)
              sRet += ", ";
            sRet += Strings.AXOBJECTPROPERTIES_ITALIC;
          }
          if (fnt.Underline)
          {
            if (fnt.Bold || fnt.Italic)
              sRet += ", ";
            sRet += Strings.AXOBJECTPROPERTIES_UNDERLINE;
          }
          if (fnt.Strikeout)
          {
            if (fnt.Bold || fnt.Italic || fnt.Underline)
              sRet += ", ";
            sRet += Strings.AXOBJECTPROPERTIES_STRIKEOUT;
          }
        }
        return sRet;
      }
    }
    #endregion


    private bool enabled;
    private Font font = default(Font);
    private Color backgroundColor = default(Color);

    #region Properties
    

    [TypeConverter(typeof(FontConverterAx))]
    [Editor(typeof(FontEditor), typeof(UITypeEditor))]
    public Font Font
    {
      get { return font; }
      set { font = value; }
    }

    [DefaultValue(true)]
    public bool Enabled
    {
      get { return enabled; }
      set { enabled = value; }
    }

    /// <summary>
    /// No DefaultValue is declared here; whether the color is written is decided only by
    /// ShouldSerializeBackgroundColor.
    /// </summary>
    public Color BackgroundColor
    {
      get { return backgroundColor; }
      set { backgroundColor = value; }
    }

    #endregion


    #region Should-serialize-and-reset for properties

    // Default attribute is not suitable for non-base types. Therefore use these methods
    protected virtual bool ShouldSerializeBackgroundColor()
    {
      // The base class always serializes. Subclasses override this to skip their own default
      // values.
      return true;
    }

    protected virtual bool ShouldSerializeFont()
    {
      return true;
    }

  #endregion
  }
}

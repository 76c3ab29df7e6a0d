/*
 * Base visual style that paints scrollbar and combo buttons, list and tree view cells, and header
 * columns with GDI+. The constructor builds brushes, pens and fonts from system colors, and the
 * public properties recolor those same objects in place. Derived styles implement the abstract
 * button and scrollbar painting and may call the protected helpers. Per-cell painting gets its
 * text color, background brush and font through FindResource, which asks the node styles that
 * StylesEnumerable yields for a draw info, in order. The focus frame uses two checkerboard pens
 * that CreateFocusPens builds from a color and rebuilds when FocusPenColor changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using QuateTo.Controls;
using QuaneRaControls.Buttons;
using System.Windows.Forms;
using QuaneRaControls.NodeStyles;
using QuaneRaControls.Styles.SafeResources;


namespace QuaneRaControls.Styles
{
  /// <summary>
  /// The INodeStyle members return the same view font and item brushes that the public properties
  /// edit, so a change through either surface is seen through both.
  /// </summary>
  internal abstract class AbstractVisualStyle : IVisualStyle, IDisposable, INodeStyle
  {
    private readonly XPStyle _name;
    /// <summary>
    /// Starts as XPStyle.Standard and is only stored and returned here, through FallbackStyle.
    /// </summary>
    private XPStyle _fallbackStyle;

    // Vars used for creating all scrollbar controls
    private readonly Brush _scrollbarArrowBrush;
    /// <summary>
    /// DrawComboButton passes one of the two arrow brushes to DrawButtonArrow, depending on whether
    /// the button is disabled.
    /// </summary>
    private readonly Brush _scrollbarArrowBrushDisabled;

    private readonly SafePen _scrollbarStdPen;
    private readonly SafePen _scrollbarSelPen;
    /// <summary>
    /// These two brushes are not set by the constructor and stay null until a derived style assigns
    /// them through the protected setters. DrawComboButton reads .Object from them, so they must be
    /// assigned before a combo button is painted.
    /// </summary>
    private SafeBrush _scrollbarStdBrush;
    private SafeBrush _scrollbarHltBrush;
    /// <summary>
    /// A 50 percent hatch of white over the system control color, which derived styles read through
    /// ScrollbarBackBrush.
    /// </summary>
    private readonly HatchBrush _scrollbarBackBrush;

    // Vars for ListView background    
    private readonly SafeSolidBrush _viewBackBrush;
    /// <summary>
    /// Fills views and combos while they are disabled. DrawRowLine also borrows its color for row
    /// lines in a disabled view.
    /// </summary>
    private readonly SafeSolidBrush _viewBackBrushDisabled;
    
    /// <summary>
    /// Its color seeds the focus pens at construction. Setting SelectionColor later does not
    /// rebuild those pens; only FocusPenColor does.
    /// </summary>
    private readonly SafeSolidBrush _viewSelectionBrushBg;
    private readonly SafeSolidBrush _viewSelectionBrushBgInact;

    private readonly SafeFont _viewFont;
    private readonly SafePen _viewBackPen;

    /// <summary>
    /// Holds the static ViewRowLinesPen itself, so RowLinesColor and RowLinesWidth change that
    /// shared pen and so affect every style instance.
    /// </summary>
    private readonly Pen _viewRowLinesPen;
    /// <summary>
    /// Unlike the row lines pen, each instance owns this one, and it starts dotted.
    /// </summary>
    private readonly Pen _viewTreeLinesPen;
    /// <summary>
    /// Not readonly because CreateFocusPens disposes and replaces both focus pens.
    /// </summary>
    private SafePen _viewFocusPen;
    private SafePen _viewFocusPenInvert;

    private readonly SafeSolidBrush _itemFontBrush;
    private readonly SafeSolidBrush _itemFontBrushSelected;
    private readonly SafeSolidBrush _itemFontBrushDisabled;
    /// <summary>
    /// Read once from DefaultNodeStyle.Instance in the constructor; later changes to that instance
    /// are not reflected here.
    /// </summary>
    private readonly HorizontalAlignment _itemHorizontalAlignment;

    // Variables used for drawing a header
    private readonly Pen _headerDelimiterDark = new Pen(new SolidBrush(Color.FromArgb(199, 197, 178)), 1.0f);
    private readonly Pen _headerDelimiterLight = new Pen(new SolidBrush(Color.White), 1.0f);
    /// <summary>
    /// A 3 pixel pen whose gradient runs vertically (90 degrees) over a 10 by 7 area.
    /// DrawHeaderColumnGradient draws it as an underline on highlighted columns.
    /// </summary>
    private readonly Pen _headerHighlightPen = new Pen(new LinearGradientBrush(new Rectangle(0, 0, 10, 7), Color.FromArgb(255, 255, 255), Color.FromArgb(255, 60, 0), 90), 3.0f);
        // Pen used in column highlighting;    
    private Brush _headerBackgroundBrush;
    /// <summary>
    /// Translucent control-dark fill (alpha 100) for highlighted header columns. Derived styles can
    /// replace it through HeaderHighlightBackgroundBrush.
    /// </summary>
    private Brush _headerHighlightBackgroundBrush;
    private readonly Pen _headerHighlightBackgroundPen;
    private readonly Pen _headerBackgroundPen;
    /// <summary>
    /// DrawHeaderText uses this font only when the column has no font of its own.
    /// </summary>
    private readonly Font _headerFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
    private readonly SolidBrush _headerTextBrush = new SolidBrush(Color.Black);

    /// <summary>
    /// These static fields cast system brushes to SolidBrush and are shared by all instances. The
    /// constructor wraps them in Safe* holders.
    /// </summary>
    public static readonly SolidBrush SelectionBrush = (SolidBrush) SystemBrushes.Highlight;
    private static readonly SolidBrush SelectionInactiveBrush = (SolidBrush)SystemBrushes.Control;
    public static readonly Font ViewFont = SystemFonts.DefaultFont;
    public static readonly SolidBrush ItemFontBrush = (SolidBrush) SystemBrushes.WindowText;
    public static readonly SolidBrush ItemFontBrushSelected = (SolidBrush) SystemBrushes.HighlightText;
    public static readonly SolidBrush ItemFontBrushDisabled = (SolidBrush) SystemBrushes.GrayText;    
    
    public static readonly Color ViewRowLinesColor = Color.LightGray;    
    public static readonly Pen ViewRowLinesPen = new Pen(ViewRowLinesColor, 1.0f);

    public static readonly Color ViewTreeLinesColor = Color.Gray;
    /// <summary>
    /// Pixels left between adjacent header images and between an image and the column edge in
    /// DrawHeaderColumnImages.
    /// </summary>
    public const int HeaderImageSpacing = 2;
    public const int ViewRowLinesWidth = 1;
    private const int ViewTreeLinesWidth = 1;
    private const int HeaderDelimiterPenWidth = 1;
    private const int HeaderGradientHighlightPenWidth = 3;


    protected AbstractVisualStyle(XPStyle name)
    {
      _name= name;
      _fallbackStyle = XPStyle.Standard;      

      _scrollbarArrowBrush = new SolidBrush(Color.Black);
      _scrollbarArrowBrushDisabled = new SolidBrush(Color.Gray);
      _scrollbarBackBrush = new HatchBrush(HatchStyle.Percent50, Color.White, SystemColors.Control);
      _scrollbarStdPen = new SafePen(new Pen(SystemColors.ControlDark));
      _scrollbarSelPen = new SafePen(new Pen(SystemColors.ControlDarkDark));

      _viewBackBrush = new SafeSolidBrush((SolidBrush) SystemBrushes.Window);
      _viewBackBrushDisabled = new SafeSolidBrush((SolidBrush)SystemBrushes.Control);
      _viewSelectionBrushBg = new SafeSolidBrush(SelectionBrush);
      _viewSelectionBrushBgInact= new SafeSolidBrush(SelectionInactiveBrush);
      _viewBackPen = new SafePen(SystemPens.Window);
      _viewFont = new SafeFont(ViewFont);

      _viewRowLinesPen = ViewRowLinesPen;
      _viewTreeLinesPen = new Pen(ViewTreeLinesColor, 1.0f);
      _viewTreeLinesPen.DashStyle = DashStyle.Dot;

      // Must run after _viewSelectionBrushBg is created, because it reads that brush's color to
      // build the focus pens.
      CreateFocusPens(_viewSelectionBrushBg.Object.Color);      

      _itemFontBrush = new SafeSolidBrush(ItemFontBrush);
      _itemFontBrushSelected= new SafeSolidBrush(ItemFontBrushSelected);
      _itemFontBrushDisabled= new SafeSolidBrush(ItemFontBrushDisabled);

      // The alignment is copied as a value, so it stays fixed for the life of this style.
      INodeStyle nodeStyle = DefaultNodeStyle.Instance;
      _itemHorizontalAlignment = nodeStyle.TextHorizontalAlignment;

      _headerBackgroundBrush= new SolidBrush(SystemColors.ControlLight);
      _headerHighlightBackgroundBrush = new SolidBrush(Color.FromArgb(100, SystemColors.ControlDark));
      _headerBackgroundPen = new Pen(SystemColors.ControlDark);
      _headerHighlightBackgroundPen = new Pen(SystemColors.ControlDarkDark);
    }


    /// <summary>
    /// Derived styles supply the look of scrollbar arrows, thumbs, combo buttons and scrollbar
    /// tracks.
    /// </summary>
    public abstract void DrawButton(Graphics g, ScrollbarButton button);
    public abstract void DrawButton(Graphics g, ThumbButton button);
    public abstract void DrawButton(Graphics g, ComboButton button);
    public abstract void DrawBackground(Graphics g, Scrollbar sbar);

    public virtual void Dispose()
    {}



    public XPStyle Name
    { get { return _name;} }

    public XPStyle FallbackStyle
    {
      get { return _fallbackStyle; }
      set { _fallbackStyle = value; }
    }

    /// <summary>
    /// The setter updates both the background brush and the background pen so the two keep the same
    /// color.
    /// </summary>
    public Color BackColor
    {
      get { return _viewBackBrush.Color; }
      set
      {
        _viewBackBrush.Color = value;
        _viewBackPen.Color = value; 
      }
    }


    public Color BackColorDisabled
    {
      get { return _viewBackBrushDisabled.Color; }
      set
      {
        _viewBackBrushDisabled.Color = value;
      }
    }


    
    public Color SelectionColor
    {
      get { return _viewSelectionBrushBg.Color; }
      set
      {
        _viewSelectionBrushBg.Color = value;
      }
    }


    public Color SelectionInactiveColor
    {
      get { return _viewSelectionBrushBgInact.Color; }
      set
      {
        _viewSelectionBrushBgInact.Color = value;
      }
    }



    /// <summary>
    /// The setter passes the font's own IsSystemFont flag to SetObject. Because it reads that flag,
    /// a null value throws before the holder is touched.
    /// </summary>
    public Font Font
    {
      get { return _viewFont.Object; }
      set
      {
        _viewFont.SetObject(value, value.IsSystemFont);
      }
    }


    public Color RowLinesColor
    {
      get { return _viewRowLinesPen.Color; }
      set
      {
        _viewRowLinesPen.Color = value;
      }
    }

    /// <summary>
    /// The pen width is a float, so the getter truncates it; for example, 1.7 reads back as 1.
    /// </summary>
    public int RowLinesWidth
    {
      get { return (int) _viewRowLinesPen.Width; }
      set { _viewRowLinesPen.Width = value; }
    }

    public Color TreeLinesColor
    {
      get { return _viewTreeLinesPen.Color; }
      set
      {
        _viewTreeLinesPen.Color = value;
      }
    }


    public DashStyle TreeLinesDashStyle
    {
      get { return _viewTreeLinesPen.DashStyle; }
      set
      {
        _viewTreeLinesPen.DashStyle = value;
      }
    }


    public Pen FocusPen
    { get { return _viewFocusPen.Object; }}

    /// <summary>
    /// The getter reads only the regular pen, while the setter applies the style to both pens so
    /// they stay in step.
    /// </summary>
    public DashStyle FocusPenDashStyle
    {
      get { return _viewFocusPen.Object.DashStyle; }
      set
      {
        _viewFocusPen.DashStyle = value;
        _viewFocusPenInvert.DashStyle = value;
      }
    }


    /// <summary>
    /// Assigning a different color rebuilds both focus pens through CreateFocusPens; assigning the
    /// same color does nothing.
    /// </summary>
    public Color FocusPenColor
    {
      get { return _viewFocusPen.Color; }
      set
      {
        if (_viewFocusPen.Color!=value)
        {
          CreateFocusPens(value);
        }
      }
    }


    public SolidBrush ItemBrush
    {
      get { return _itemFontBrush.Object; }
      set
      {
        _itemFontBrush.SetObject(value, true);
      }
    }


    public Color ItemBrushColor
    {
      get { return _itemFontBrush.Color; }
      set
      {
        _itemFontBrush.Color = value;
      }
    }


    public SolidBrush ItemBrushSelected
    {
      get { return _itemFontBrushSelected.Object; }
      set
      {
        _itemFontBrushSelected.SetObject(value, true);
      }
    }


    public Color ItemBrushColorSelected
    {
      get { return _itemFontBrushSelected.Color; }
      set
      {
        _itemFontBrushSelected.Color = value;
      }
    }


    public SolidBrush ItemBrushDisabled
    {
      get { return _itemFontBrushDisabled.Object; }
      set
      {
        _itemFontBrushDisabled.SetObject(value, true);
      }
    }


    public Color ItemBrushColorDisabled
    {
      get { return _itemFontBrushDisabled.Color; }
      set
      {
        _itemFontBrushDisabled.Color = value;
      }
    }

    #region IVisualStyle Members
    /// <summary>
    /// Every instance reports itself as valid.
    /// </summary>
    public bool IsValid { get { return true; } }

    public Brush Background
    {
      get { return _viewBackBrush.Object; }
    }

    Font INodeStyle.Font
    {
      get { return _viewFont.Object; }
    }

    public SolidBrush TextBrush
    {
      get { return _itemFontBrush.Object; }
    }

    public SolidBrush TextBrushSelected
    {
      get { return _itemFontBrushSelected.Object; }
    }

    public SolidBrush TextBrushDisabled
    {
      get { return _itemFontBrushDisabled.Object; }
    }

    public HorizontalAlignment TextHorizontalAlignment
    {
      get { return _itemHorizontalAlignment; }
    }
    #endregion

    protected SafeBrush ScrollbarStdBrush
    {
      get { return _scrollbarStdBrush; }
      set { _scrollbarStdBrush = value; }
    }

    protected SafeBrush ScrollbarHltBrush
    {
      get { return _scrollbarHltBrush; }
      set { _scrollbarHltBrush = value; }
    }

    protected SafePen ScrollbarSelPen
    {
      get { return _scrollbarSelPen; }
    }

    protected HatchBrush ScrollbarBackBrush
    {
      get { return _scrollbarBackBrush; }
    }

    protected SafePen ScrollbarStdPen
    {
      get { return _scrollbarStdPen; }
    }

    protected Brush ScrollbarArrowBrush
    {
      get { return _scrollbarArrowBrush; }
    }

    protected Brush ScrollbarArrowBrushDisabled
    {
      get { return _scrollbarArrowBrushDisabled; }
    }

    /// <summary>
    /// These setters are write-only. They let derived styles swap the header fills that
    /// DrawHeaderColumn and DrawHeaderColumnGradient use.
    /// </summary>
    protected Brush HeaderBackgroundBrush
    {
      set { _headerBackgroundBrush = value; }
    }

    protected Brush HeaderHighlightBackgroundBrush
    {
      set { _headerHighlightBackgroundBrush = value; }
    }


    
    /// <summary>
    /// A disabled box is drawn by ControlPaint at the rectangle's top-left at native size, without
    /// ImageAttributes. An enabled box is scaled into Rect and drawn with the box's
    /// ImageAttributes.
    /// </summary>
    public virtual void DrawCheckBox(Graphics g, InnerCheckBox checkBox)
    {
      Image img = checkBox.Image;
      Point loc = checkBox.Rect.Location;
      if (checkBox.IsDisabled)
      {
        ControlPaint.DrawImageDisabled(g, img, loc.X, loc.Y, BackColor);
      }
      else
      {
        g.DrawImage(img, checkBox.Rect, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, checkBox.ImageAttributes);
      }
    }




    public virtual void DrawBackground(Graphics g, ListViewBase view)
    {
      g.FillRectangle(GetViewBackground(view), view.WorkingRectangle);
    }


    public virtual void DrawBackground(Graphics g, ListViewCombo combo)
    {
      g.FillRectangle(GetComboFaceBackground(combo), combo.ClientRectangle);
    }


    /// <summary>
    /// In an enabled view the fill comes from the node styles. A disabled view ignores per-node
    /// colors and uses the view-wide disabled brush.
    /// </summary>
    public virtual void DrawBackground(Graphics g, ListViewBase.DrawInfo dinfo, Rectangle rect)
    {
      Brush bk;
      if (dinfo.View.Enabled)
      {
        bk = FindResource(dinfo, BackgroundBrushFetcher, BrushValidator, AbstractNodeStyle.Default.Background);
      }
      else
      {
        bk = GetViewBackground(dinfo.View);
      }
      g.FillRectangle(bk, rect);
    }



    /// <summary>
    /// The order matters because each step narrows rect for the next. The separators take one pixel
    /// of width, the highlight takes one row of height, the images take width from the right, and
    /// the text gets what is left.
    /// </summary>
    public virtual void DrawHeaderColumn(Graphics g, HeaderControl.HeaderColumn hcol)
    {
      Rectangle rect = hcol.Rect;

      DrawHeaderColumnSeparators(g, hcol, ref rect);

      //Highlights background if mouse is over the item.
      if (hcol.IsHighlighted)
      {
        // DrawRectangle outlines one pixel past the rectangle's height, so shrinking it first
        // keeps the bottom border inside the column.
        --rect.Height;        
        if (DrawHeaderColumnPushed(hcol))
        {
          g.FillRectangle(_headerBackgroundBrush, rect);
          g.DrawRectangle(_headerBackgroundPen, rect);
        }
        else
        {
          g.FillRectangle(_headerHighlightBackgroundBrush, rect);
          g.DrawRectangle(_headerHighlightBackgroundPen, rect);
        }
      }


      DrawHeaderColumnImages(g, hcol, ref rect);

      DrawHeaderText(g, hcol, rect);
    }




    /// <summary>
    /// Separators are skipped only for the last column when it fits the view. Otherwise a dark line
    /// at Right-1 and a light line at Right run from y=4 to y=Height-4. For example, with X=0,
    /// Width=100 and Height=20, the lines sit at x=99 and x=100 from y=4 to y=16, and Width becomes
    /// 99.
    /// </summary>
    protected void DrawHeaderColumnSeparators(Graphics g, HeaderControl.HeaderColumn hcol, ref Rectangle rect)
    {
      // If enabled, draws the right edge of the header as a ShadowLine if the user chose FitLastColumn.
      // If the user chose not to fit the BhListView last column it draws both shadowlines as two-pixel borders.
      if (!hcol.FitLastColumn || !hcol.IsLast)
      {
        const int verticalPadding = 4;
        int rightLeft = rect.Right - 1;
        int bottom = rect.Height - verticalPadding;
        g.DrawLine(_headerDelimiterDark, rightLeft, verticalPadding, rightLeft, bottom);
        g.DrawLine(_headerDelimiterLight, rect.Right, verticalPadding, rect.Right, bottom);
        --rect.Width;
      }
    }


    /// <summary>
    /// Images are laid out right to left from the column's right edge, and each one takes width
    /// from rect. For example, with 16 pixel images and Right=99, the sort image goes at x=81, the
    /// first help image at x=63, and rect loses 18 pixels per image.
    /// </summary>
    protected static void DrawHeaderColumnImages(Graphics g, HeaderControl.HeaderColumn hcol, ref Rectangle rect)
    {
      CommonImageManager imageManager = CommonImageManager.Singleton;
      int imageWidth = imageManager.ImageList.ImageSize.Width, imageHeight = imageManager.ImageList.ImageSize.Height;
      int right = rect.Right;

      // Draw the Sort and the HeaderVisual images (if fits).
      CommonImages sortImage = hcol.SortImage;
      if (sortImage != CommonImages.Blank)
      {
        right -= imageWidth + HeaderImageSpacing;
        // Integer division rounds the centering down. For example, a height of 19 with a 16 pixel
        // image places it at Top+1.
        int imagesTop = rect.Top + ((rect.Height - imageHeight) / 2);
        g.DrawImage(imageManager.GetImage(sortImage), right, imagesTop, imageWidth, imageHeight);
        rect.Width -= imageWidth + HeaderImageSpacing;
      }

      //Draws the Help images.
      if (hcol.ShowHelpIcons)
      {
        IEnumerable<CommonImages> images = hcol.Images;
        int imagesTop = rect.Top + ((rect.Height - imageHeight) / 2);
        foreach(CommonImages img in images)
        {
          right -= imageWidth + HeaderImageSpacing;
          g.DrawImage(imageManager.GetImage(img), right, imagesTop, imageWidth, imageHeight);
          rect.Width -= imageWidth + HeaderImageSpacing;
        }
      }
    }


    /// <summary>
    /// TextRenderer takes a Color, so only the color of the header text brush is used.
    /// </summary>
    protected void DrawHeaderText(Graphics g, HeaderControl.HeaderColumn hcol, Rectangle rect)
    {
      // Draws the actual header text
      Font font = hcol.Font ?? _headerFont;
      TextRenderer.DrawText(g, hcol.Text, font, rect, _headerTextBrush.Color, hcol.TextFlags);
    }


    /// <summary>
    /// A pushed column gets a solid fill. Otherwise it gets the translucent fill plus the 3 pixel
    /// gradient line drawn 3 pixels above the bottom. rect is passed by reference but is not
    /// changed here.
    /// </summary>
    protected void DrawHeaderColumnGradient(Graphics g, HeaderControl.HeaderColumn hcol, ref Rectangle rect)
    {
      // Fills the background if the item is highlighted.
      // If the column is pushed paint the solid back grey, else uses an liniar-gradient-background. 
      if (hcol.IsHighlighted)
      {
        bool pushed = hcol.IsPushed && !hcol.IsResizing && hcol.IsSortable;        

        if (pushed)
        {
          g.FillRectangle(_headerBackgroundBrush, rect);
        }
        else
        {
          g.FillRectangle(_headerHighlightBackgroundBrush, rect);
          const int margin = 3; //gradient brush width
          int y = rect.Bottom - margin;
          g.DrawLine(_headerHighlightPen, rect.Left, y, rect.Right, y);
        }
      }
    }



    /// <summary>
    /// A press counts as pushed only while the column is not being resized and is sortable.
    /// </summary>
    protected static bool DrawHeaderColumnPushed(HeaderControl.HeaderColumn hcol)
    {
      bool pushed = hcol.IsPushed && !hcol.IsResizing && hcol.IsSortable;
      return pushed;
    }


    /// <summary>
    /// Resolves the same node-style background that DrawBackground uses for a cell in an enabled
    /// view.
    /// </summary>
    public Brush GetDragDropBackgroundRestoreBrush(ListViewBase.DrawInfo dinfo)
    {
      return FindResource(dinfo, BackgroundBrushFetcher, BrushValidator, AbstractNodeStyle.Default.Background);
    }



    /// <summary>
    /// Selection is painted only in an enabled view. The brush is the active selection brush when
    /// the view has focus and the inactive one otherwise.
    /// </summary>
    public virtual void DrawSelection(Graphics g, ListViewBase.DrawInfo dinfo, Rectangle rect)
    {
      if (dinfo.IsCellSelected && dinfo.View.Enabled)
      {
        Brush bk = dinfo.IsViewFocused ? _viewSelectionBrushBg.Object : _viewSelectionBrushBgInact.Object;
        g.FillRectangle(bk, rect);
        DrawActiveNodeFrame(g, dinfo, rect);
      }
    }



    /// <summary>
    /// The frame appears only on the active node of a focused view. The cell must be in the active
    /// column, or have no column, unless full-row select is on. With full-row select, the left edge
    /// is drawn only on column ID 0 or a column-less cell, and the right edge only on the last
    /// column, so the row's cells join into one rectangle.
    /// </summary>
    public void DrawActiveNodeFrame(Graphics g, ListViewBase.DrawInfo dinfo, Rectangle rect)
    {
      if (!dinfo.Node.Active || !dinfo.IsViewFocused)
      {
        return;
      }

      ListViewBase view = dinfo.View;
      bool ok = (dinfo.Column != null && dinfo.Column.Active) || dinfo.Column == null;
      bool fullRowSelect = view.FullRowSelect;
      if (ok || fullRowSelect)
      {        
        // The pen flips with the parity of X+Y. For example, (3,4) gives 7, which is odd, so the
        // inverted pen is used, while (2,4) uses the regular pen. In C# a negative sum such as -1
        // gives -1 % 2 == -1, which selects the regular pen.
        Pen p = (rect.X + rect.Y)%2 == 1 ? _viewFocusPenInvert.Object : _viewFocusPen.Object;
        // Clipping to rect keeps the lines drawn at Right and Bottom inside this cell. The saved
        // clip is put back afterwards.
        Region savedClip = g.Clip;        
        g.Clip = new Region(rect);

        if (!fullRowSelect || dinfo.Column == null || dinfo.Column.ID == 0)
        {
          g.DrawLine(p, rect.Left, rect.Top, rect.Left, rect.Bottom);
        }

        if (!fullRowSelect || dinfo.IsLastColumn)
        {
          // The checked block makes an overflow of Right-1 throw OverflowException instead of
          // wrapping around.
          checked { g.DrawLine(p, rect.Right-1, rect.Top, rect.Right-1, rect.Bottom); }
        }
        
        g.DrawLine(p, rect.Left, rect.Top, rect.Right, rect.Top);
        checked
        {
          g.DrawLine(p, rect.Left, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
        }
        
        g.Clip.Dispose();
        g.Clip = savedClip;
      }
    }


    /// <summary>
    /// A combo shows its own Text when that is non-empty, and otherwise the node text. An
    /// ITreeNodeExt node supplies per-column text by column ID, or 0 without a column. Password
    /// columns always show ten asterisks, whatever the real length.
    /// </summary>
    public void DrawText(Graphics g, ListViewBase.DrawInfo dinfo, Rectangle rect)
    {
      string text;
      
      // Get the text to draw
      TreeNode node = dinfo.Node;
      ColumnNode column = dinfo.Column;      
      if (dinfo.View is ListViewCombo)
      {
        ListViewCombo combo = (ListViewCombo) dinfo.View;
        text = String.IsNullOrEmpty(combo.Text) ? (node != null ? node.Text : String.Empty) : combo.Text;      
      }
      else if (node is ITreeNodeExt)
      {
        int index = column != null ? column.ID : 0;
        ITreeNodeExt ext = (ITreeNodeExt)node;
        text = ext.GetColumnText(index);
        if (node is ITreeNodeExt2 && ((ITreeNodeExt2)node).GetColumnType(index) == ColumnType.PasswordEditBox)
        {
          text = new String('*', 10);
        }
      }
      else
      {
        text = node.Text;
      }

      // Choose the proper colors
      bool enabled = dinfo.View.Enabled && (dinfo.Node == null || !dinfo.Node.Disabled);
      Color textColor = AbstractNodeStyle.Default.TextBrush.Color;
      Color textColorDef = FindResource(dinfo, TextColorFetcher, ColorValidator, textColor);
      Brush backColor = FindResource(dinfo, BackgroundBrushFetcher, BrushValidator, AbstractNodeStyle.Default.Background);
      // The resolved background is cast to SolidBrush to read its color, so a node style with any
      // other brush type makes this throw InvalidCastException.
      textColorDef = enabled ? textColorDef : DisabledTextColor(textColorDef, ((SolidBrush)backColor).Color);

      // Use the proper font
      Font font = GetFont(dinfo);

      // Determine flags
      TextFormatFlags flags = GetTextFlags(dinfo);

      // Draw
      TextRenderer.DrawText(g, text, font, rect, textColorDef, flags);
    }


    /// <summary>
    /// The shared row pen is recolored only for this call and restored at the end. A vertical line
    /// (Width 0) is drawn at x = Left - width/2 + 1. With width 1 that is Left+1 and the bottom is
    /// not extended; with width 3 it is Left and the bottom is extended by 3. A horizontal line
    /// (Height 0) is drawn at y = Top + width/2 + 1, for example Top+1 for width 1. Any other shape
    /// draws nothing.
    /// </summary>
    public void DrawRowLine(Graphics g, ListViewBase.DrawInfo dinfo, Rectangle line)
    {
      int savedWidth= (int) _viewRowLinesPen.Width;
      Color savedColor = _viewRowLinesPen.Color;
      _viewRowLinesPen.Color = dinfo.View.Enabled ? _viewRowLinesPen.Color : _viewBackBrushDisabled.Color;
      if (line.Width == 0)
      { // Printing a vertical line 
        int x = line.Left - (savedWidth/2) + 1;
        int vertAdjust = savedWidth == 1 ? 0 : savedWidth;
        g.DrawLine(_viewRowLinesPen, x, line.Top, x, line.Bottom+vertAdjust);
      }
      else if (line.Height == 0)
      { // Print an horizontal line                
        int y = line.Top + ((savedWidth/2) + 1);
        g.DrawLine(_viewRowLinesPen, line.Left, y, line.Right, y);
      }
      _viewRowLinesPen.Color = savedColor;
    }


    public void DrawTreeLine(Graphics g, int fromX, int fromY, int toX, int toY)
    {      
      g.DrawLine(_viewTreeLinesPen, fromX, fromY, toX, toY);
    }


    /// <summary>
    /// The view's graphics object is created for this measurement and disposed by the using block.
    /// </summary>
    public int GetTextWidth(string text, ListViewBase.DrawInfo dinfo)
    {
      int width;
      using (Graphics g = dinfo.View.GetLVGraphics())
      {
        width = GetTextWidth(g, text, dinfo);
      }
      return width;
    }

    public int GetTextWidth(Graphics g, string text, ListViewBase.DrawInfo dinfo)
    {
      TextFormatFlags flags = GetTextFlags(dinfo);
      Font font = GetFont(dinfo);
      int width = GetTextWidth(g, text, font, flags);      
      return width;
    }

    public int GetTextWidth(Graphics g, string text, Font usedFont, TextFormatFlags flags)
    {
      // With no size limit, the measured width depends only on the text, the font and the flags.
      Size maxSize = new Size(Int32.MaxValue, Int32.MaxValue);
      int width = TextRenderer.MeasureText(g, text, usedFont, maxSize, flags).Width;
      return width;
    }



    /// <summary>
    /// Falls back to the default node style's font when no style is searched at all.
    /// </summary>
    public Font GetFont(ListViewBase.DrawInfo dinfo)
    {
      Font font = FindResource(dinfo, FontFetcher, FontValidator, AbstractNodeStyle.Default.Font);
      return font;
    }


    
    #region Private methods
    private Brush GetViewBackground(ListViewBase view)
    {
      return (view.Enabled ? _viewBackBrush : _viewBackBrushDisabled).Object;
    }

    private Brush GetComboFaceBackground(ListViewCombo combo)
    {
      // A focused, enabled combo uses the selection brush for its face, so it looks selected while
      // it has focus.
      return (combo.Enabled ? (combo.Focused ? _viewSelectionBrushBg : _viewBackBrush) : _viewBackBrushDisabled).Object;
    }

    /// <summary>
    /// Text is single-line, vertically centered, shows &amp; literally, keeps the caller's clip and
    /// ends with an ellipsis when cut off. Horizontal alignment is added only when there is a
    /// column.
    /// </summary>
    private static TextFormatFlags GetTextFlags(ListViewBase.DrawInfo dinfo)
    {
      TextFormatFlags flags = TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;
      flags |= TextFormatFlags.VerticalCenter | TextFormatFlags.PreserveGraphicsClipping;
      if (dinfo.Column != null)
      {
        flags |= Convert(dinfo.Column.ItemAlignment);
      }

      flags |= TextFormatFlags.EndEllipsis;  
      return flags;
    }

    /// <summary>
    /// Left and any unknown value map to TextFormatFlags.Default, which is left-aligned.
    /// </summary>
    private static TextFormatFlags Convert(HorizontalAlignment alignment)
    {
      TextFormatFlags flags;
      switch (alignment)
      {
        case HorizontalAlignment.Left:
          flags = TextFormatFlags.Default;
          break;
        case HorizontalAlignment.Center:
          flags = TextFormatFlags.HorizontalCenter;
          break;
        case HorizontalAlignment.Right:
          flags = TextFormatFlags.Right;
          break;
        default:
          flags = TextFormatFlags.Default;
          break;
      }
      return flags;
    }    

    /// <summary>
    /// Builds a 2 by 2 checkerboard with fgColor1 on the main diagonal and fgColor2 on the other.
    /// For a dark color (brightness at most 0.5) the pixels are black and the inverted color; for
    /// example, navy (0,0,128) pairs black with (255,255,127). For a light color the pixels are
    /// transparent and black. Color.Transparent has RGB 255,255,255 and so brightness 1.0, which
    /// reaches the white-and-black branch. GetBrightness ignores alpha.
    /// </summary>
    private void CreateFocusPens(Color backColor)
    {
      if (_viewFocusPen != null)
      {
        _viewFocusPen.Dispose();    
      }

      if (_viewFocusPenInvert != null)
      {
        _viewFocusPenInvert.Dispose();
      }
      
      Bitmap tmpBitmap = new Bitmap(2,2);             
      Color fgColor1 = Color.Transparent;
      Color fgColor2 = Color.Black;

      // Check if we must not paint focus rectangle with the selection color (!!)
      // i.e. and use black as painting color instead
      const double lightThreshold = 0.5;
      if (backColor.GetBrightness() <= lightThreshold)
      {
        fgColor1 = fgColor2;
        fgColor2 = InvertColor(backColor);
      }
      else if (backColor==Color.Transparent)
      {
        fgColor1 = Color.White;        
      }      

      // Creates first pen (regular)
      tmpBitmap.SetPixel(1, 0, fgColor2);
      tmpBitmap.SetPixel(0, 1, fgColor2);
      tmpBitmap.SetPixel(0, 0, fgColor1);
      tmpBitmap.SetPixel(1, 1, fgColor1);
      Brush penBrush = new TextureBrush(tmpBitmap);
      _viewFocusPen = new SafePen(new Pen(penBrush, 1.0f), true);
      penBrush.Dispose();

      // Creates second pen (inverted)
      tmpBitmap.SetPixel(1, 0, fgColor1);
      tmpBitmap.SetPixel(0, 1, fgColor1);
      tmpBitmap.SetPixel(0, 0, fgColor2);
      tmpBitmap.SetPixel(1, 1, fgColor2);      
      penBrush = new TextureBrush(tmpBitmap);
      _viewFocusPenInvert = new SafePen(new Pen(penBrush, 1.0f), true);
      
      penBrush.Dispose();
      tmpBitmap.Dispose();
    }    

    /// <summary>
    /// Each RGB channel is XORed with 0xff and alpha is kept. For example, (0,0,128) becomes
    /// (255,255,127).
    /// </summary>
    private static Color InvertColor(Color color)
    {
      byte r = (byte)(color.R ^ 0xff);
      byte g = (byte)(color.G ^ 0xff);
      byte b = (byte)(color.B ^ 0xff);
      return Color.FromArgb(color.A, r, g, b);
    }

    /// <summary>
    /// Starts from the disabled item color. If that is too close to the background, it tries a
    /// lighter version of the normal text color. If that is still too close, it uses a lighter
    /// version of the background.
    /// </summary>
    private Color DisabledTextColor(Color textColor, Color backColor)
    {
      Color res = _itemFontBrushDisabled.Color;
      if (IsSimilar(res, backColor))
      { // the system's darker-gray is not distinguishable from the color
        res = ControlPaint.Light(textColor);
        if (IsSimilar(res, backColor))
        { // lighted text color is equals to back color, let's use the background's light color
          res = ControlPaint.Light(backColor);
        }
      }
      return res;
    }

    /// <summary>
    /// Compares the Euclidean distance in RGB, ignoring alpha, with a limit of 9. For example,
    /// (200,200,200) and (205,205,205) are sqrt(75), about 8.66 apart, and count as similar, while
    /// (206,206,206) is sqrt(108), about 10.39 away, and does not.
    /// </summary>
    private static bool IsSimilar(Color x, Color y)
    {
      double contribR = Math.Pow(x.R-y.R,2);
      double contribG = Math.Pow(x.G-y.G, 2);
      double contribB = Math.Pow(x.B-y.B, 2);
      double rgbDistance = Math.Sqrt(contribR + contribG + contribB);
      const double minDistance = 9.0;
      return rgbDistance < minDistance;
    }


    private delegate T ResourceFetcher<out T>(ListViewBase.DrawInfo dinfo, INodeStyle style);
    private delegate bool ResourceValidator<in T>(T obj);

    /// <summary>
    /// Returns the first value that passes validation. The default is returned only when the
    /// enumeration yields no style. If styles exist but none passes, the last fetched value is
    /// returned, so a caller can still receive null or Color.Empty.
    /// </summary>
    private T FindResource<T>(ListViewBase.DrawInfo dinfo, ResourceFetcher<T> fetch, ResourceValidator<T> validate, T defaultValue)
    {
      T result = defaultValue;
      StylesEnumerable stylesEnumerable = new StylesEnumerable(this, dinfo);
      foreach(INodeStyle style in stylesEnumerable)
      {
        result= fetch(dinfo, style);
        if (validate(result))
        {
          break;
        }        
      }
      return result;
    }



    /// <summary>
    /// In a combo, the selected-text brush follows focus alone. In an enabled cell it needs both
    /// selection and focus. A disabled cell uses the disabled brush. A null brush becomes
    /// Color.Empty, which ColorValidator rejects, so the next style is tried.
    /// </summary>
    private static Color TextColorFetcher(ListViewBase.DrawInfo dinfo, INodeStyle style)
    {
      SolidBrush brush;
      if (dinfo.View is ListViewCombo)
      {
        brush = dinfo.IsViewFocused ? style.TextBrushSelected : style.TextBrush;
      }
      else if (dinfo.IsCellEnabled)
      {
        brush = dinfo.IsCellSelected && dinfo.IsViewFocused ? style.TextBrushSelected : style.TextBrush;
      }
      else
      {
        brush = style.TextBrushDisabled;
      }
      return brush == null ? Color.Empty : brush.Color;
    }
    private static bool ColorValidator(Color clr)
    {
      return clr != Color.Empty;
    }


    private static Font FontFetcher(ListViewBase.DrawInfo dinfo, INodeStyle style)
    {
      return style.Font;
    }
    private static bool FontValidator(Font font)
    {
      return font != null;
    }


    private static Brush BackgroundBrushFetcher(ListViewBase.DrawInfo dinfo, INodeStyle style)
    {
      return style.Background;
    }
    private static bool BrushValidator(Brush brush)
    {
      return brush != null;
    }



    /// <summary>
    /// Works on a clone so the button's shared arrow region stays untouched. The clone is moved to
    /// the button's center, filled, moved back and disposed. For example, Rect (10,20,16,16) gives
    /// an offset of (18,28).
    /// </summary>
    protected static void DrawButtonArrow(Graphics g, AbstractButton button, Brush arrowBrush)
    {
      Rectangle rect = button.Rect;
      Region buttonArrow = button.ButtonArrow.Clone();
      checked
      {
        buttonArrow.Translate((rect.X + (rect.Width/2)), (rect.Y + (rect.Height/2)));
      }
      g.FillRegion(arrowBrush, buttonArrow);
      checked
      {
        buttonArrow.Translate(0 - rect.X - (rect.Width/2), 0 - rect.Y - (rect.Height/2));
      }

      buttonArrow.Dispose();
    }


    protected static void DrawButtonWithGradient(Graphics g, ScrollbarButton button, Pen borderPen, LinearGradientBrush fillBrush)
    {
      Rectangle rect = button.Rect;
      float brushAngle = button.Parent.BrushRotation;      
      FillRotated(g, fillBrush, rect, brushAngle);
      
      // Only the pen's color is used for the border; its width and dash style are ignored.
      ControlPaint.DrawBorder(g, button.Rect, borderPen.Color, ButtonBorderStyle.Solid);
    }


    protected static void DrawBackgroundWithGradient(Graphics g, Scrollbar sbar, LinearGradientBrush fillBrush)
    {
      FillRotated(g, fillBrush, sbar.Rect, sbar.BrushRotation);
    }


    /// <summary>
    /// The rotation is undone after the fill so a shared gradient brush reaches its next user with
    /// its original transform.
    /// </summary>
    private static void FillRotated(Graphics g, LinearGradientBrush brush, Rectangle rect, float rotation)
    {
      brush.RotateTransform(rotation);
      g.FillRectangle(brush, rect);
      brush.RotateTransform(-rotation);
    }


    /// <summary>
    /// The method is static but takes the style instance to reach its private brushes and pens. It
    /// needs ScrollbarStdBrush and ScrollbarHltBrush to have been assigned first. A disabled button
    /// uses the view's disabled background. Otherwise the button highlight picks the brush, and
    /// also the pen for the left edge.
    /// </summary>
    protected static void DrawComboButton(Graphics g, ComboButton button, AbstractVisualStyle currentStyle)
    {
      Brush backBrush;
      if (button.IsDisabled)
      {
        backBrush = currentStyle._viewBackBrushDisabled.Object;
      }
      else
      {
        backBrush = (button.IsHighlighted ? currentStyle._scrollbarHltBrush : currentStyle._scrollbarStdBrush).Object;
      }
      g.FillRectangle(backBrush, button.Rect);

      Pen leftPen = button.IsHighlighted ? currentStyle._scrollbarSelPen.Object : currentStyle._scrollbarStdPen.Object;
      g.DrawLine(leftPen, button.Left, button.Top, button.Left, button.Height);

      DrawButtonArrow(g, button, button.IsDisabled ? currentStyle._scrollbarArrowBrushDisabled : currentStyle._scrollbarArrowBrush);
    }
    #endregion
  }
}

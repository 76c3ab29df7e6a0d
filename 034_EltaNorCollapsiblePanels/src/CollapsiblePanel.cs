/*
 * A WinForms panel that owner-draws a Top-docked title label and switches between an expanded and
 * a collapsed height. Left clicks on the label either toggle the title checkbox or flip the expand
 * state. An expand flip goes through OnPanelExpandStateChanging, where handlers may cancel;
 * UpdatePanelExpandState then resizes and raises PanelExpandStateChanged. RecalculateSize caches a
 * rectangle for each title element, and painting and hit-testing only read that cache, so it runs
 * before every label paint and on every label resize. minimalTitleHeight is static, so every
 * instance shares it and each constructor overwrites it. WndProc turns child mouse-downs into
 * PanelActivated and paints its own non-client border.
 */
using EltaNor.WindowsHooks;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using EltaNor.Controls;
using EltaNor.Common;

namespace EltaNor.CollapsiblePanels
{
  /// <summary>
  /// Use this class for collapsible panel instead of <see cref="System.Windows.Forms.Panel"/>
  /// </summary>
  public class CollapsiblePanel : System.Windows.Forms.Panel
  {
    #region Events
    
    /// <summary>
    /// Occures when panel expand state changed;
    /// </summary>
    public event EventHandler<CollapsiblePanelEventArgs> PanelExpandStateChanged;

    /// <summary>
    /// Occurres when user try to change panel expand state. 
    /// </summary>
    public event EventHandler<CollapsiblePanelCancelEventArgs> PanelExpandStateChanging;

    /// <summary>
    /// Occurres when panel checkbox state changed
    /// </summary>
    public event EventHandler<CollapsiblePanelEventArgs> PanelCheckStateChanged;

    /// <summary>
    /// Occurres when panel minimal size is changed;
    /// Minimal size means expended panel size - title height
    /// </summary>
    public event EventHandler<CollapsiblePanelEventArgs> PanelMinimalSizeChanged;

    /// <summary>
    /// Event is generated when user click on any title part
    /// </summary>
    public event EventHandler<EventArgs> PanelActivated;

    #endregion

    #region Private variables

    private const int titleIconBorder = 1;
    private const int titleTextBorder = 1;
    private const int titleCheckBoxBorder = 1;
    private const int titleExpandIconBorder = 1;

    /// <summary>
    /// Mouse handlers write this directly before raising the changing event, so during
    /// PanelExpandStateChanging it already holds the requested state, not the current one.
    /// </summary>
    private PanelExpandState expandState = PanelExpandState.Expanded;
    private PanelCheckState checkState = PanelCheckState.Unchecked;
    private PanelType panelType;
    /// <summary>
    /// Lower bound for the expanded height; the MinimalPanelHeight setter never lets it drop below
    /// minimalTitleHeight.
    /// </summary>
    private int minimalPanelHeight = 18;
    /// <summary>
    /// Height restored when a FullCollapse panel expands; captured just before each collapse and
    /// raised by MinimalPanelHeight while collapsed.
    /// </summary>
    private int expandedPanelHeight = 18;
    private bool showCheckBox;
    private string checkBoxText;
    private bool resizable;
    private Label labelTitle;
    private ImageList titleImageList;
    private ImageList imageListCommon;
    private int titleImageIndex;
    private Color titleExpandedBackgroundStartColour = SystemColors.Control;
    private Color titleExpandedBackgroundEndColour = SystemColors.Control;
    private Color titleCollapsedBackgroundStartColour = SystemColors.Control;
    private Color titleCollapsedBackgroundEndColour = SystemColors.Control;
    private Color titleExpandedTextColour = SystemColors.Control;
    private Color titleCollapsedTextColour = SystemColors.Control;
    /// <summary>
    /// Layout cache written by RecalculateSize in title-label coordinates; a 0x0 rectangle means
    /// the element got no room and is neither drawn nor hit.
    /// </summary>
    private Rectangle panelIconRect;
    private Rectangle panelTitleRect;
    private Rectangle panelTitleUsedRect;
    private Rectangle panelCheckBoxRect;
    private Rectangle panelCheckBoxTextRect;
    private Rectangle panelExpandCollapseIconRect;
    private Color borderColor = SystemColors.ControlDark;
    private float relativeSizeToParent;
    /// <summary>
    /// Height of the expand/collapse icon rectangle; its width instead comes from sizeCheckUncheck
    /// in RecalculateSize.
    /// </summary>
    private Size sizeExpandColapse = new Size(15, 15);
    /// <summary>
    /// Size of the checkbox glyph, and also the source rectangle cut from the shared image list
    /// when drawing it.
    /// </summary>
    private Size sizeCheckUncheck = new Size(11, 11);
    /// <summary>
    /// Static, so one value serves all panels; each constructor replaces it with its own font
    /// measurement.
    /// </summary>
    private static int minimalTitleHeight = 18;
    /// <summary>
    /// Four indexes into the shared image list: 0 and 1 for the expanded and collapsed states when
    /// enabled or active, 2 and 3 for the same states otherwise.
    /// </summary>
    private int[] imageIndexesExpandCollapse = { 322, 288, 324, 289 };
    private bool active = false;
    private bool useExpandCollapseHeader = true;

    #endregion

    #region Constructors/Destructors

    /// <summary>
    /// Default constructor
    /// </summary>
    public CollapsiblePanel()
    {
      // Must run first, because the measurement below reads the label's font and the label is
      // created here.
      this.InitializeComponent();

      //set title height depending of font width
      using (Graphics g = this.CreateGraphics())
      {
        // Measures a sample string in the title font and adds 5 px of padding; a 13 px line height
        // gives 18. Only the height matters, since the Top dock sets the label's width.
        Size size = g.MeasureString("ABCDYy", labelTitle.Font).ToSize();
        minimalTitleHeight = size.Height = size.Height + 5;
        labelTitle.Size = size;
      }

      // The checkbox glyphs and expand/collapse icons are all looked up in this shared list by
      // index, not in TitleImageList.
      imageListCommon = ImageManager.Singleton.ImageList;

      // Double buffering plus user painting in WM_PAINT only, to cut flicker when the panel
      // repaints.
      this.SetStyle(ControlStyles.DoubleBuffer, true);
      this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      this.SetStyle(ControlStyles.UserPaint, true);
      // Seeds the restore height, so an expand that runs before any collapse returns to the
      // construction-time height.
      this.expandedPanelHeight = this.Height;
      this.checkBoxText = null;
    }

    #endregion

    //we need this command for form designer
    /// <summary>
    /// Specifies the <see cref="T:System.Windows.Forms.ContextMenuStrip"/> to use with this control.
    /// </summary>
    /// <value></value>
    /// <returns>
    /// A <see cref="T:System.Windows.Forms.ContextMenuStrip"/> for this control.
    /// </returns>
    [Category("Behavior"), DefaultValue(null)]
    public override ContextMenuStrip ContextMenuStrip
    {
      get
      {
        // Forwarded to the title label, so the menu opens only over the title strip and not over
        // the panel body.
        return this.labelTitle.ContextMenuStrip; 
      }
      set
      {
        this.labelTitle.ContextMenuStrip = value;
      }    
    }

    /// <summary>
    /// Return ToolBar control which could be side of CollapsiblePanelUserControl child control
    /// </summary>
    /// <returns></returns>
    public ToolBar GetToolBar()
    {
      // Returns the toolbar of the first CollapsiblePanelUserControl child in Controls order, or
      // null when there is none.
      foreach (Control childControl in Controls)
      {
        if (childControl is CollapsiblePanelUserControl)
        {
          return (childControl as CollapsiblePanelUserControl).GetToolBar();
        }
      }
      return null;
    }

    /// <summary>
    /// Is panel activated by user
    /// </summary>
    public bool Active
    {
      get { return this.active; }
      set
      {
        // Invalidate(true) also repaints child windows, which the title label needs, because
        // DrawActivatableHeader reads this flag.
        active = value;
        Invalidate(true);
      }
    }

    /// <summary>
    /// Turns expand/collapse header drawing.
    /// </summary>
    /// <remarks>If expand/collapse drawing - <see cref="Active"/> state has no meaning. </remarks>
    public bool UseExpandCollapseHeader
    {
      get { return useExpandCollapseHeader; }
      set { useExpandCollapseHeader = value; }
    }

    /// <summary>
    /// Fires <see cref="PanelActivated"/> event
    /// </summary>
    private void OnActivated()
    {
      // The null check skips raising when no handler is attached.
      if (PanelActivated != null)
      {
        this.PanelActivated(this, new EventArgs());
      }
    }

    /// <summary>
    /// Get/Set panel expand state
    /// </summary>
    public PanelExpandState PanelExpandState
    {
      get
      {
        return this.expandState;
      }
      set
      {
        // Runs only on a real change. This path skips PanelExpandStateChanging, so code setting
        // the state cannot be cancelled, but PanelExpandStateChanged is still raised by
        // UpdatePanelExpandState.
        if (this.expandState != value)
        {
          this.expandState = value;
          this.UpdatePanelExpandState();
        }
      }
    }    

    /// <summary>
    /// Gets the minimal title height
    /// </summary>
    public int MinimalTitleHeight
    {
      get
      {
        // Returns the shared static value, which is the measurement from the most recently
        // constructed panel.
        return minimalTitleHeight;
      }
    }

    #region Properties

    /// <summary>
    /// Gets setpanel title height in pixels;
    /// </summary>
    public int TitleHeight
    {
      get
      {
        // Tracks the label, which TitleImageList can make taller than MinimalTitleHeight.
        return this.labelTitle.Height;
      }
    }

    /// <summary>
    /// Get/Set state of panel check box state
    /// </summary>
    public PanelCheckState PanelCheckState
    {
      get
      {
        return this.checkState;
      }
      set
      {
        if (this.checkState != value)
        {
          // Stores the new state and then raises PanelCheckStateChanged through
          // UpdatePanelCheckState; equal values raise nothing.
          this.checkState = value;
          this.labelTitle.Invalidate();
          this.UpdatePanelCheckState();
        }
      }
    }

    /// <summary>
    /// Panel type - fully collapsible or partially collapsible;
    /// </summary>
    public PanelType PanelType
    {
      get
      {
        return this.panelType;
      }
      set
      {
        if (this.panelType != value)
        {
          this.panelType = value;
        }
      }
    }

    /// <summary>
    /// Get/Set panels title text
    /// </summary>
    public string TitleText
    {
      get
      {
        return this.labelTitle.Text;
      }
      set
      {
        // No explicit relayout is needed here, because every label paint recalculates the title
        // rectangles from the current text.
        this.labelTitle.Text = value;
      }
    }

    /// <summary>
    /// Title font
    /// </summary>
    public Font TitleFont
    {
      get
      {
        return this.labelTitle.Font;
      }
      set
      {
        this.labelTitle.Font = value;
      }
    }


    /// <summary>
    /// Get/Set title start background gradient colour
    /// </summary>
    public Color TitleExpandedBackgroundStartColour
    {
      get
      {
        return this.titleExpandedBackgroundStartColour;
      }
      set
      {
        this.titleExpandedBackgroundStartColour = value;
        // Only the title label is invalidated, because only the header paint code reads these
        // colours.
        this.labelTitle.Invalidate();
      }
    }


    /// <summary>
    /// Get/Set title end background gradient colour
    /// </summary>
    public Color TitleExpandedBackgroundEndColour
    {
      get
      {
        return this.titleExpandedBackgroundEndColour;
      }
      set
      {
        this.titleExpandedBackgroundEndColour = value;
        this.labelTitle.Invalidate();
      }
    }

    /// <summary>
    /// Get/Set title end background gradient colour
    /// </summary>
    public Color TitleCollapsedBackgroundStartColour
    {
      get
      {
        return this.titleCollapsedBackgroundStartColour;
      }
      set
      {
        this.titleCollapsedBackgroundStartColour = value;
        this.labelTitle.Invalidate();
      }
    }


    /// <summary>
    /// Get/Set title end background gradient colour
    /// </summary>
    public Color TitleCollapsedBackgroundEndColour
    {
      get
      {
        return this.titleCollapsedBackgroundEndColour;
      }
      set
      {
        this.titleCollapsedBackgroundEndColour = value;
        this.labelTitle.Invalidate();
      }
    }

    /// <summary>
    /// Get/Set title text colour
    /// </summary>
    public Color TitleExpandedTextColour
    {
      get
      {
        return this.titleExpandedTextColour;
      }
      set
      {
        this.titleExpandedTextColour = value;
        this.labelTitle.Invalidate();
      }
    }

    /// <summary>
    /// Get/Set title text colour
    /// </summary>
    public Color TitleCollapsedTextColour
    {
      get
      {
        return this.titleCollapsedTextColour;
      }
      set
      {
        this.titleCollapsedTextColour = value;
        this.labelTitle.Invalidate();
      }
    }

    /// <summary>
    /// Get/Set title icons list
    /// </summary>
    public ImageList TitleImageList
    {
      get
      {
        return titleImageList;
      }
      set
      {
        this.titleImageList = value;
        //calculate title height depending on image size
        if (value != null)
        {
          // The title becomes image height plus 2 px, floored at minimalTitleHeight: 16 px images
          // give 18, 32 px images give 34. A null list leaves the height as it is.
          this.labelTitle.Height = titleImageList.ImageSize.Height + 2;
          if (labelTitle.Height < minimalTitleHeight)
          {
            labelTitle.Height = minimalTitleHeight;
          }
        }
        this.labelTitle.Invalidate();
      }
    }

    /// <summary>
    /// Get/Set title icon
    /// </summary>
    public int TitleImageIndex
    {
      get
      {
        return titleImageIndex;
      }
      set
      {
        // Any value is accepted; the paint code skips the icon when the index falls outside the
        // image list.
        titleImageIndex = value;
        if (titleImageList != null)
        {
          this.labelTitle.Invalidate();
        }
      }
    }

    /// <summary>
    /// Get/Set expand button state images;
    /// From zero to four used. 
    /// 0,1 for enabled expand collapse button
    /// 2,3 for disabled expand collapse button;
    /// </summary>
    public int[] ImagesExpandCollapse
    {
      get
      {
        return this.imageIndexesExpandCollapse;
      }
      set
      {
        // Exactly four entries are needed, because the draw code indexes 0 to 3 directly. The
        // array is kept by reference, so later edits to the caller's array change the drawn icons.
        if (value == null || value.Length != 4)
        {
          throw new ArgumentException("ExpandCollapseImages must be array of 4 integers!");
        }
        imageIndexesExpandCollapse = value;
      }
    }

    /// <summary>
    /// Determines if panel resizebal
    /// </summary>
    public bool Resizable
    {
      get
      {
        return this.resizable;
      }
      set
      {
        this.resizable = value;
      }
    }

    /// <summary>
    /// Set/Get if panel should shows check box button.
    /// If checkbox is hidded PanelCheckState doesnt have any effect.
    /// </summary>
    public bool ShowCheckBox
    {
      get
      {
        return this.showCheckBox;
      }
      set
      {
        // Invalidating is enough, because the paint handler reruns RecalculateSize, which adds or
        // removes the checkbox widths.
        this.showCheckBox = value;
        this.labelTitle.Invalidate();
      }
    }

    /// <summary>
    /// Get/Set checkbox text
    /// </summary>
    public string CheckBoxText
    {
      get
      {
        return this.checkBoxText;
      }
      set
      {
        this.checkBoxText = value;
        this.labelTitle.Invalidate();
      }
    }

    /// <summary>
    /// Get/Set minimal expanded panel height
    /// Should be more than title height.
    /// </summary>
    public int MinimalPanelHeight
    {
      get
      {
        return this.minimalPanelHeight;
      }
      set
      {
        // The comparison uses the raw value before clamping. With a title height of 18, setting 10
        // stores 18, and setting 10 again still counts as a change and raises the event again.
        if (value != minimalPanelHeight)
        {
          if (value < minimalTitleHeight)
          {
            minimalPanelHeight = minimalTitleHeight;
          }
          else
          {
            minimalPanelHeight = value;
          }
          
          // When expanded, the panel grows at once if it is too short. When collapsed, only the
          // saved restore height is raised, so the next expand respects the new minimum.
          if( this.expandState == PanelExpandState.Expanded ) 
          {
            if( this.Height < minimalPanelHeight ) {
              this.Height = minimalPanelHeight;
            }
          }
          else
          {
            if (this.expandedPanelHeight < minimalPanelHeight)
            {
              this.expandedPanelHeight = this.minimalPanelHeight;
            }
          }       
          
          this.OnPanelMinimalSizeChanged(new CollapsiblePanelEventArgs(this));
        }
      }
    }


    /// <summary>
    /// Set/Get panel border color
    /// </summary>
    public Color BorderColor
    {
      get
      {
        return this.borderColor;
      }
      set
      {
        // Read by the header's bottom line and by OverrideControlBorder during non-client
        // painting.
        borderColor = value;
        this.Invalidate();
      }
    }


    /// <summary>
    /// Get/Set panel relative size to its parent
    /// </summary>
    public float RelativeSizeToParent
    {
      get
      {
        return this.relativeSizeToParent;
      }
      set
      {
        // Values outside 0 to 1 are silently ignored, leaving the previous value in place.
        if (value < 0 || value > 1)
        {
          return;
        }
        this.relativeSizeToParent = value;
      }
    }

    public Size CollapsedPanelSize
    {
      get
      {
        // Title height plus the frame allowance used by a collapse: 0 for None, 2 for FixedSingle,
        // 4 otherwise. An 18 px title with FixedSingle gives 20. The width is the label's width.
        Size s = new Size(labelTitle.Width, labelTitle.Height);
        if (this.BorderStyle == BorderStyle.None)
        {
          s.Height = labelTitle.Height;
        }
        else if (this.BorderStyle == BorderStyle.FixedSingle)
        {
          s.Height = 2 + labelTitle.Height;
        }
        else
        {
          s.Height = 4 + labelTitle.Height;
        }
        return s;
      }
    }

    #endregion

    #region Event Trigging

    /// <summary>
    /// Update panels expand state;
    /// </summary>
    private void UpdatePanelExpandState()
    {
      // Only a FullCollapse panel changes height. Any other panel type keeps its size and changes
      // only the header's look, yet the changed event is raised in every case.
      switch (this.expandState)
      {
        case PanelExpandState.Collapsed:
          if (this.PanelType == PanelType.FullCollapse)
          {
            // Saves the current height before shrinking, so the next expand can restore it.
            this.expandedPanelHeight = this.Height;
            this.ClientSize = new Size(labelTitle.Width, labelTitle.Height);
            // The border allowance mirrors CollapsedPanelSize, so the collapsed height equals that
            // property's Height.
            if (this.BorderStyle == BorderStyle.None)
            {
              this.Height = labelTitle.Height;
            }
            else if (this.BorderStyle == BorderStyle.FixedSingle)
            {
              this.Height = 2 + labelTitle.Height;
            }
            else
            {
              this.Height = 4 + labelTitle.Height;
            }
          }
          break;
        case PanelExpandState.Expanded:
          if (this.PanelType == PanelType.FullCollapse)
          {
            // Restores the height saved at collapse time, or raised since by MinimalPanelHeight.
            this.Height = this.expandedPanelHeight;
          }
          break;
      }
      OnPanelExpandStateChanged(new CollapsiblePanelEventArgs(this));
    }

    /// <summary>
    /// Raise size changed event, and refresh panel, and parents panel
    /// </summary>
    /// <param name="e"></param>
    protected override void OnSizeChanged(EventArgs e)
    {
      // Refreshes the parent so sibling layout and painting follow the new height at once; a panel
      // with no parent only refreshes itself.
      base.OnSizeChanged(e);
      if (this.Parent != null)
      {
        this.Parent.Refresh();
      }
      else
      {
        this.Refresh();
      }
    }

    /// <summary>
    /// Update panel check state;
    /// </summary>
    private void UpdatePanelCheckState()
    {
      // Repaints the title so the checkbox glyph matches the state, then notifies listeners.
      this.labelTitle.Invalidate();
      this.OnPanelCheckStateChanged(new CollapsiblePanelEventArgs(this));
    }

    #endregion

    #region Event firing

    /// <summary>
    /// Fires <see cref="PanelExpandStateChanged"/> event
    /// </summary>
    protected virtual void OnPanelExpandStateChanged(CollapsiblePanelEventArgs e)
    {
      if (PanelExpandStateChanged != null)
      {
        this.PanelExpandStateChanged( this, e ); 
      } 
    }

    /// <summary>
    /// Fires <see cref="PanelExpandStateChanging"/> event
    /// </summary>
    protected virtual void OnPanelExpandStateChanging(CollapsiblePanelCancelEventArgs e)
    {
      // Callers flip expandState before calling this. When a handler cancels, the flip is undone
      // with no resize and no changed event. Otherwise, or when nobody listens, the new state is
      // applied.
      if (PanelExpandStateChanging != null)
      {
        this.PanelExpandStateChanging(this, e);
        if (!e.Cancel)
        {
          this.UpdatePanelExpandState();
        }
        else
        {
          if (this.expandState == PanelExpandState.Collapsed)
          {
            this.expandState = PanelExpandState.Expanded;
          }
          else
          {
            this.expandState = PanelExpandState.Collapsed;
          }
        }
      }
      else
      {
        this.UpdatePanelExpandState();
      }
    }

    /// <summary>
    /// Fires <see cref="PanelCheckStateChanged"/> event
    /// </summary>
    protected virtual void OnPanelCheckStateChanged(CollapsiblePanelEventArgs e)
    {
      if (PanelCheckStateChanged != null)
      {
        this.PanelCheckStateChanged(this, e);
      }
    }

    /// <summary>
    /// Fires <see cref="PanelMinimalSizeChanged"/> event
    /// </summary>
    protected virtual void OnPanelMinimalSizeChanged(CollapsiblePanelEventArgs e)
    {
      if (PanelMinimalSizeChanged != null)
      {
        this.PanelMinimalSizeChanged(this, e);
      }
    }

    #endregion

    #region Title drawing

    #region Get draw rectangles

    /// <summary>
    /// Calculate title icon rectangle
    /// </summary>
    /// <returns></returns>
    private Rectangle GetTitleIconRect()
    {
      // Despite the summary, this only returns the rectangle cached by the last RecalculateSize
      // run.
      return this.panelIconRect;
    }

    /// <summary>
    /// Calculate title text rectangle
    /// </summary>
    /// <returns></returns>
    private Rectangle GetTitleTextRect()
    {
      return this.panelTitleRect;
    }

    /// <summary>
    /// Calculate title CheckBox position
    /// </summary>
    /// <returns></returns>
    private Rectangle GetTitleCheckBoxRect()
    {
      return this.panelCheckBoxRect;
    }

     /// <summary>
    /// Calculate title CheckBox position
    /// </summary>
    /// <returns></returns>
    private Rectangle GetTitleCheckBoxTextRect()
    {
      return this.panelCheckBoxTextRect;
    }

    /// <summary>
    /// Get rectangle used by panel title
    /// </summary>
    /// <returns></returns>
    private Rectangle GetTitleTextUsedRect()
    {
      return this.panelTitleUsedRect;
    }

    /// <summary>
    /// Gets rectangle for collapse/expand icon
    /// </summary>
    /// <returns></returns>
    private Rectangle GetTitleExpandBoxRect()
    {
      return this.panelExpandCollapseIconRect;
    }

    #endregion

    #region Test coordinates

    /// <summary>
    /// Determine if coordinates are on title text
    /// </summary>
    /// <param name="xPos"></param>
    /// <param name="yPos"></param>
    /// <returns></returns>
    private bool IsOverText(int xPos, int yPos)
    {
      // Tests against the used rectangle, which is narrowed to the measured text width, not the
      // whole text slot.
      if (this.GetTitleTextUsedRect().Contains(xPos, yPos))
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Determine if coordinates are on title text or icon
    /// </summary>
    /// <param name="xPos"></param>
    /// <param name="yPos"></param>
    /// <returns></returns>
    private bool IsOverTitle(int xPos, int yPos)
    {
      // Label bounds are in panel client coordinates. The label sits at 0,0, so label-local mouse
      // positions can be tested against them unchanged.
      if (this.labelTitle.Bounds.Contains(xPos, yPos))
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Determine if coordinates are on collapse/expand icon
    /// </summary>
    /// <param name="xPos"></param>
    /// <param name="yPos"></param>
    /// <returns></returns>
    private bool IsOverExpandCollapseIcon(int xPos, int yPos)
    {
      if (GetTitleExpandBoxRect().Contains(xPos, yPos))
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Determine if coordinates are on active part - it's all title except checkbox
    /// </summary>
    /// <param name="xPos"></param>
    /// <param name="yPos"></param>
    /// <returns></returns>
    private bool IsOnExpandCollapseActivePart(int xPos, int yPos)
    {
      // With a checkbox, the title counts from its left edge up to the checkbox's X, plus the
      // expand icon; a checkbox at X = 150 makes x < 150 a hit. Without a checkbox every point
      // counts, with no bounds test.
      Rectangle testRect = labelTitle.Bounds;

      if (showCheckBox)
      {
        testRect.Width = this.GetTitleCheckBoxRect().X;
        if (testRect.Contains(xPos, yPos) || IsOverExpandCollapseIcon(xPos, yPos))
        {
          return true;
        }
        return false;
      }

      return true;
    }

    /// <summary>
    /// Determine if coordinates are on checkbox
    /// </summary>
    /// <param name="xPos"></param>
    /// <param name="yPos"></param>
    /// <returns></returns>
    private bool IsOverCheckBox(int xPos, int yPos)
    {
      if (this.GetTitleCheckBoxRect().Contains(xPos, yPos))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Determine if coordinates are on active part 
    /// - ie.:  on checkbox and checkbox text
    /// </summary>
    /// <param name="xPos"></param>
    /// <param name="yPos"></param>
    /// <returns></returns>
    private bool IsOverCheckBoxActivePart(int xPos, int yPos)
    {
      // The checkbox text rectangle sits just right of the glyph, so widening the glyph rectangle
      // by the text width covers both. With the checkbox hidden both rectangles are empty, so
      // nothing is hit.
      Rectangle checkBoxRect = this.GetTitleCheckBoxRect();
      if (this.checkBoxText != null)
      {
        Rectangle checkBoxTextRect = this.GetTitleCheckBoxTextRect();
        checkBoxRect.Width += checkBoxTextRect.Width;
      }

      if (checkBoxRect.Contains(xPos, yPos))
      {
        return true;
      }
      return false;
    }

    #endregion

    #region Paint event handlers

    /// <summary>
    /// Paint event handler; invoked by panel header label;
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void labelTitle_Paint(object sender, PaintEventArgs e)
    {
      // Recalculating on every paint keeps the cached rectangles in step with the current text,
      // images, checkbox settings and width.
      this.RecalculateSize();

      if (useExpandCollapseHeader)
      {
        this.DrawExpandCollapseHeader(e.Graphics);
      }
      else
      {
        this.DrawActivatableHeader(e.Graphics);
      }
    }

    /// <summary>
    /// Draw panel in the case when panel header is made for expand/collapse action
    /// </summary>
    /// <param name="graphics"></param>
    private void DrawExpandCollapseHeader(Graphics graphics)
    {
      #region Draw background

      // The radius is fixed at 0, so the arc branch never runs and the header path is a plain
      // rectangle.
      int radius = 0;
      Rectangle rect = this.labelTitle.Bounds;

      // The paint rectangle is never shorter than the shared minimal title height.
      if (rect.Height < minimalTitleHeight)
      {
        rect.Height = minimalTitleHeight;
      }
      // Clears the strip with the parent's back colour before filling the gradient, so the panel
      // must have a parent when the title paints.
      SolidBrush backgroundBrush = new SolidBrush(this.Parent.BackColor);
      graphics.FillRectangle(backgroundBrush, rect);

      //create path for drawing
      GraphicsPath graphicsPath = new GraphicsPath();

      //if( radius = 0 ) draw standard rectangle
      if (radius > 0)
      {
        graphicsPath.AddArc(rect.Left, rect.Top, 2 * radius, 2 * radius, 180, 90);
        graphicsPath.AddLine(rect.Left + radius, rect.Top, rect.Right - 2 * radius - 1, rect.Top);
        graphicsPath.AddArc(rect.Right - 2 * radius - 1, rect.Top, 2 * radius, 2 * radius, 270, 90);
        graphicsPath.AddLine(rect.Right, rect.Top + radius, rect.Right, rect.Bottom);
        graphicsPath.AddLine(rect.Right, rect.Bottom, rect.Left - 1, rect.Bottom);
      }
      else
      {
        graphicsPath.AddLine(rect.Left, rect.Top, rect.Right, rect.Top);
        graphicsPath.AddLine(rect.Right, rect.Top, rect.Right, rect.Bottom);
        graphicsPath.AddLine(rect.Right, rect.Bottom, rect.Left, rect.Bottom);
        graphicsPath.AddLine(rect.Left, rect.Bottom, rect.Left, rect.Top);
      }

      // The gradient runs left to right, using the expanded colour pair or the collapsed pair
      // according to the expand state.
      if (this.PanelExpandState == PanelExpandState.Expanded)
      {
        //create gradient brush - must be recreated because of region size;
        LinearGradientBrush gradientBrush = new LinearGradientBrush(rect, titleExpandedBackgroundStartColour, titleExpandedBackgroundEndColour, LinearGradientMode.Horizontal);
        //paint header
        graphics.FillPath(gradientBrush, graphicsPath);
      }
      else
      {
        //create gradient brush - must be recreated because of region size;
        LinearGradientBrush gradientBrush = new LinearGradientBrush(rect, titleCollapsedBackgroundStartColour, titleCollapsedBackgroundEndColour, LinearGradientMode.Horizontal);
        //paint header
        graphics.FillPath(gradientBrush, graphicsPath);
      }

      #endregion

      #region Draw border

      // The bottom separator is drawn when expanded or for PartiallyCollapse; a collapsed
      // FullCollapse header has none.
      if (this.PanelExpandState == PanelExpandState.Expanded ||
          this.PanelType == PanelType.PartiallyCollapse)
      {
        SolidBrush borderBrush = new SolidBrush(borderColor);
        Pen borderPen = new Pen(borderBrush, 1);
        graphicsPath.Reset();
        // Bottom is exclusive, so Bottom - 1 is the last visible pixel row of the strip.
        graphicsPath.AddLine(rect.Left, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
        graphics.DrawPath(borderPen, graphicsPath);
      }

      #endregion

      #region Draw title icon

      // Index checks let an out-of-range TitleImageIndex skip the icon; an empty icon rectangle
      // also skips it.
      GraphicsUnit gu = GraphicsUnit.Pixel;
      Rectangle iconRect = GetTitleIconRect();
      // An out-of-range index skips the icon instead of throwing.
      if (titleImageList != null && titleImageIndex >= 0 && (titleImageIndex < titleImageList.Images.Count))
      {
        if (iconRect.Width > 0)
        {
          RectangleF iconViewPort = titleImageList.Images[titleImageIndex].GetBounds(ref gu);
          if (this.Enabled)
          {
            // The source width equals the destination width, so a narrowed slot crops the image
            // from the left instead of scaling it. A 16 px image in a 10 px slot gets an 8 px
            // rectangle and shows its left 8 px.
            graphics.DrawImage(titleImageList.Images[titleImageIndex],
              iconRect,
              (int)iconViewPort.Left, (int)iconViewPort.Top, iconRect.Width, (int)iconViewPort.Height, gu);
          }
          else
          {
            // DrawImageDisabled draws the whole image at a point, so the clip is narrowed to the
            // icon rectangle first and the saved clip restored afterwards.
            Region clipRegion = graphics.Clip;
            Region displayClip = new Region(iconRect);
            graphics.IntersectClip(displayClip);
            ControlPaint.DrawImageDisabled(graphics, titleImageList.Images[titleImageIndex], iconRect.X, iconRect.Y, SystemPens.ControlLight.Color);
            graphics.SetClip(clipRegion, CombineMode.Replace);
          }
        }
      }

      #endregion

      #region Draw checkbox

      // The glyph index follows the check state; Disabled and any unknown state share the default
      // case.
      Rectangle cbRect = GetTitleCheckBoxRect();
      if (this.showCheckBox)
      {
        if (cbRect.Width > 0)
        {
          Rectangle source = new Rectangle(new Point(0, 0), this.sizeCheckUncheck);
          int checkBoxIconIndex = 60;
          switch (this.checkState)
          {
            case PanelCheckState.Checked:
              checkBoxIconIndex = 357;
              break;
            case PanelCheckState.Unchecked:
              checkBoxIconIndex = 355;
              break;
            case PanelCheckState.Disabled:
            default:
              checkBoxIconIndex = 356;
              break;
          }
          graphics.DrawImage(imageListCommon.Images[checkBoxIconIndex], cbRect, source, gu);
        }
      }

      #endregion

      #region Draw Header string
      // Ellipsis trimming cuts long text to fit the width RecalculateSize allowed.
      Rectangle textRect = GetTitleTextRect();
      StringFormat stringFormat = new StringFormat();
      stringFormat.Trimming = StringTrimming.EllipsisCharacter;
      // The expanded colour is used only when expanded and the text slot is non-empty; otherwise
      // the else branch runs, which may still draw the checkbox text in the collapsed colour.
      if (this.PanelExpandState == PanelExpandState.Expanded && textRect.Width > 0)
      {
        SolidBrush brush = new SolidBrush(this.TitleExpandedTextColour);
        if (textRect.Width > 0)
        {
          graphics.DrawString(labelTitle.Text, labelTitle.Font, brush, textRect, stringFormat);
        }
        if (checkBoxText != null && showCheckBox)
        {
          Rectangle cbtRect = GetTitleCheckBoxTextRect();
          if (cbtRect.Width > 0)
          {
            graphics.DrawString(checkBoxText, labelTitle.Font, brush, cbtRect, stringFormat);
          }
        }
      }
      else
      {
        SolidBrush brush = new SolidBrush(this.TitleCollapsedTextColour);
        if (textRect.Width > 0)
        {
          graphics.DrawString(labelTitle.Text, labelTitle.Font, brush, textRect, stringFormat);
        }
        if (checkBoxText != null && showCheckBox)
        {
          Rectangle cbtRect = GetTitleCheckBoxTextRect();
          if (cbtRect.Width > 0)
          {
            graphics.DrawString(checkBoxText, labelTitle.Font, brush, cbtRect, stringFormat);
          }
        }
      }
      #endregion

      #region Draw Expand/Collapse icon

      // A 16x16 source is scaled into the icon rectangle, which is 11 px wide, from
      // sizeCheckUncheck, and 15 px high.
      Rectangle ecIconViewPort = new Rectangle(0, 0, 16, 16);
      Rectangle ecIconRect = GetTitleExpandBoxRect();

      // Enabled panels use entries 0 and 1, disabled ones 2 and 3; each pair is split by the
      // expand state.
      int ecIconIndex = 60;
      if (this.Enabled)
      {
        switch (this.expandState)
        {
          case PanelExpandState.Expanded:
            ecIconIndex = this.imageIndexesExpandCollapse[0];
            break;
          case PanelExpandState.Collapsed:
          default:
            ecIconIndex = this.imageIndexesExpandCollapse[1];
            break;
        }
      }
      else
      {
        switch (this.expandState)
        {
          case PanelExpandState.Expanded:
            ecIconIndex = this.imageIndexesExpandCollapse[2];
            break;
          case PanelExpandState.Collapsed:
          default:
            ecIconIndex = this.imageIndexesExpandCollapse[3];
            break;
        }
      }

      if (ecIconRect.Width > 0 && ecIconRect.Height > 0)
      {
        graphics.DrawImage(imageListCommon.Images[ecIconIndex], ecIconRect, ecIconViewPort, gu);
      }

      #endregion
    }

    /// <summary>
    /// Draw panel in the case when panel header shows activation state
    /// </summary>
    /// <param name="graphics"></param>
    private void DrawActivatableHeader(Graphics graphics)
    {
      #region Draw background

      // Follows the same steps as DrawExpandCollapseHeader, except that Active, not the expand
      // state or Enabled, picks colours, border and icon pair.
      int radius = 0;
      Rectangle rect = this.labelTitle.Bounds;

      if (rect.Height < minimalTitleHeight)
      {
        rect.Height = minimalTitleHeight;
      }
      SolidBrush backgroundBrush = new SolidBrush(this.Parent.BackColor);
      graphics.FillRectangle(backgroundBrush, rect);

      //create path for drawing
      GraphicsPath graphicsPath = new GraphicsPath();

      //if( radius = 0 ) draw standard rectangle
      if (radius > 0)
      {
        graphicsPath.AddArc(rect.Left, rect.Top, 2 * radius, 2 * radius, 180, 90);
        graphicsPath.AddLine(rect.Left + radius, rect.Top, rect.Right - 2 * radius - 1, rect.Top);
        graphicsPath.AddArc(rect.Right - 2 * radius - 1, rect.Top, 2 * radius, 2 * radius, 270, 90);
        graphicsPath.AddLine(rect.Right, rect.Top + radius, rect.Right, rect.Bottom);
        graphicsPath.AddLine(rect.Right, rect.Bottom, rect.Left - 1, rect.Bottom);
      }
      else
      {
        graphicsPath.AddLine(rect.Left, rect.Top, rect.Right, rect.Top);
        graphicsPath.AddLine(rect.Right, rect.Top, rect.Right, rect.Bottom);
        graphicsPath.AddLine(rect.Right, rect.Bottom, rect.Left, rect.Bottom);
        graphicsPath.AddLine(rect.Left, rect.Bottom, rect.Left, rect.Top);
      }

      // An active panel uses the expanded colour pair and an inactive one the collapsed pair,
      // whatever the expand state.
      if (active)
      {
        //create gradient brush - must be recreated because of region size;
        LinearGradientBrush gradientBrush = new LinearGradientBrush(rect, titleExpandedBackgroundStartColour, titleExpandedBackgroundEndColour, LinearGradientMode.Horizontal);
        //paint header
        graphics.FillPath(gradientBrush, graphicsPath);
      }
      else
      {
        //create gradient brush - must be recreated because of region size;
        LinearGradientBrush gradientBrush = new LinearGradientBrush(rect, titleCollapsedBackgroundStartColour, titleCollapsedBackgroundEndColour, LinearGradientMode.Horizontal);
        //paint header
        graphics.FillPath(gradientBrush, graphicsPath);
      }

      #endregion

      #region Draw border

      // Only an active header gets the bottom separator line.
      if (active)
      {
        SolidBrush borderBrush = new SolidBrush(borderColor);
        Pen borderPen = new Pen(borderBrush, 1);
        graphicsPath.Reset();
        graphicsPath.AddLine(rect.Left, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
        graphics.DrawPath(borderPen, graphicsPath);
      }

      #endregion

      #region Draw title icon

      GraphicsUnit gu = GraphicsUnit.Pixel;
      Rectangle iconRect = GetTitleIconRect();
      // The same index and width guards as the other header skip a missing or out-of-range icon.
      if (titleImageList != null && titleImageIndex >= 0 && (titleImageIndex < titleImageList.Images.Count))
      {
        if (iconRect.Width > 0)
        {
          RectangleF iconViewPort = titleImageList.Images[titleImageIndex].GetBounds(ref gu);
          if (this.Enabled)
          {
            graphics.DrawImage(titleImageList.Images[titleImageIndex],
              iconRect,
              (int)iconViewPort.Left, (int)iconViewPort.Top, iconRect.Width, (int)iconViewPort.Height, gu);
          }
          else
          {
            Region clipRegion = graphics.Clip;
            Region displayClip = new Region(iconRect);
            graphics.IntersectClip(displayClip);
            ControlPaint.DrawImageDisabled(graphics, titleImageList.Images[titleImageIndex], iconRect.X, iconRect.Y, SystemPens.ControlLight.Color);
            graphics.SetClip(clipRegion, CombineMode.Replace);
          }
        }
      }

      #endregion

      #region Draw checkbox

      // Checkbox drawing matches the other header and does not depend on Active.
      Rectangle cbRect = GetTitleCheckBoxRect();
      if (showCheckBox)
      {
        if (cbRect.Width > 0)
        {
          Rectangle source = new Rectangle(new Point(0, 0), this.sizeCheckUncheck);
          int checkBoxIconIndex = 60;
          switch (this.checkState)
          {
            case PanelCheckState.Checked:
              checkBoxIconIndex = 357;
              break;
            case PanelCheckState.Unchecked:
              checkBoxIconIndex = 355;
              break;
            case PanelCheckState.Disabled:
            default:
              checkBoxIconIndex = 356;
              break;
          }
          graphics.DrawImage(imageListCommon.Images[checkBoxIconIndex], cbRect, source, gu);
        }
      }

      #endregion

      #region Draw Header string
      Rectangle textRect = GetTitleTextRect();
      StringFormat stringFormat = new StringFormat();
      stringFormat.Trimming = StringTrimming.EllipsisCharacter;
      // Active headers use the expanded text colour; inactive ones, or an empty text slot, use the
      // collapsed colour.
      if (active && textRect.Width > 0)
      {
        SolidBrush brush = new SolidBrush(this.TitleExpandedTextColour);
        if (textRect.Width > 0)
        {
          graphics.DrawString(labelTitle.Text, labelTitle.Font, brush, textRect, stringFormat);
        }
        if (checkBoxText != null && showCheckBox)
        {
          Rectangle cbtRect = GetTitleCheckBoxTextRect();
          if (cbtRect.Width > 0)
          {
            graphics.DrawString(checkBoxText, labelTitle.Font, brush, cbtRect, stringFormat);
          }
        }
      }
      else
      {
        SolidBrush brush = new SolidBrush(this.TitleCollapsedTextColour);
        if (textRect.Width > 0)
        {
          graphics.DrawString(labelTitle.Text, labelTitle.Font, brush, textRect, stringFormat);
        }
        if (checkBoxText != null && showCheckBox)
        {
          Rectangle cbtRect = GetTitleCheckBoxTextRect();
          if (cbtRect.Width > 0)
          {
            graphics.DrawString(checkBoxText, labelTitle.Font, brush, cbtRect, stringFormat);
          }
        }
      }
      #endregion

      #region Draw Expand/Collapse icon

      Rectangle ecIconViewPort = new Rectangle(0, 0, 16, 16);

      Rectangle ecIconRect = GetTitleExpandBoxRect();

      int ecIconIndex = 60;
      // Activity picks the pair, entries 0 and 1 when active and 2 and 3 when not; the expand
      // state picks within it.
      if (active)
      {
        switch (this.expandState)
        {
          case PanelExpandState.Expanded:
            ecIconIndex = this.imageIndexesExpandCollapse[0];
            break;
          case PanelExpandState.Collapsed:
          default:
            ecIconIndex = this.imageIndexesExpandCollapse[1];
            break;
        }
      }
      else
      {
        switch (this.expandState)
        {
          case PanelExpandState.Expanded:
            ecIconIndex = this.imageIndexesExpandCollapse[2];
            break;
          case PanelExpandState.Collapsed:
          default:
            ecIconIndex = this.imageIndexesExpandCollapse[3];
            break;
        }
      }

      if (ecIconRect.Width > 0 && ecIconRect.Height > 0)
      {
        graphics.DrawImage(imageListCommon.Images[ecIconIndex], ecIconRect, ecIconViewPort, gu);
      }

      #endregion
    }

    #endregion

    /// <summary>
    /// Toggling happens on release, and only for the left button outside the checkbox and its text.
    /// The checkbox itself is handled on press, so a single click toggles one thing, never both.
    /// </summary>
    private void labelTitle_MouseUp(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left)
      {
        if (!this.IsOverCheckBoxActivePart(e.X, e.Y))
        {
          if (this.expandState == PanelExpandState.Collapsed)
          {
            this.expandState = PanelExpandState.Expanded;
          }
          else
          {
            this.expandState = PanelExpandState.Collapsed;
          }

          // The new args start uncancelled; the state is already flipped, and
          // OnPanelExpandStateChanging applies or reverts it.
          this.OnPanelExpandStateChanging(new CollapsiblePanelCancelEventArgs(false, this));
        }
      }
    }
    
    private void labelTitle_MouseMove(object sender, MouseEventArgs e)
    {
      // The hand cursor shows over the whole title, except over a disabled checkbox or its text
      // while no button is held.
      Cursor cursor = Cursors.Hand;
      if (e.Button == MouseButtons.None)
      {
        if (this.showCheckBox)
        {
          if (this.IsOverCheckBoxActivePart(e.X, e.Y))
          {
            if (this.checkState == PanelCheckState.Disabled)
            {
              cursor = Cursors.Default;
            }
          }
        }
      }

      labelTitle.Cursor = cursor;
    }

    private void labelTitle_MouseDown(object sender, MouseEventArgs e)
    {
      // A Disabled checkbox ignores clicks. Otherwise a press on the glyph or its text toggles
      // Checked and Unchecked and raises PanelCheckStateChanged.
      if (e.Button == MouseButtons.Left && this.checkState != PanelCheckState.Disabled)
      {
        if (this.IsOverCheckBoxActivePart(e.X, e.Y))
        {
          if (this.checkState == PanelCheckState.Unchecked)
          {
            this.checkState = PanelCheckState.Checked;
          }
          else
          {
            this.checkState = PanelCheckState.Unchecked;
          }
          this.UpdatePanelCheckState();
        }
      }
    }

    #endregion
    
    #region Component Designer Code

    /// <summary>
    /// Creates the Top-docked title label, 200 px wide and as tall as the shared minimal title
    /// height at this point, then wires the mouse, paint and size handlers the panel relies on.
    /// </summary>
    private void InitializeComponent()
    {
      this.labelTitle = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // labelTitle
      // 
      this.labelTitle.Cursor = System.Windows.Forms.Cursors.Default;
      this.labelTitle.Dock = System.Windows.Forms.DockStyle.Top;
      this.labelTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      this.labelTitle.ForeColor = System.Drawing.Color.Black;
      this.labelTitle.Location = new System.Drawing.Point(0, 0);
      this.labelTitle.Name = "labelTitle";
      this.labelTitle.Size = new System.Drawing.Size(200, minimalTitleHeight);
      this.labelTitle.TabIndex = 0;
      this.labelTitle.Text = "Title";
      this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.labelTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelTitle_MouseDown);
      this.labelTitle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labelTitle_MouseMove);
      this.labelTitle.Paint += new System.Windows.Forms.PaintEventHandler(this.labelTitle_Paint);
      this.labelTitle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelTitle_MouseUp);
      this.labelTitle.SizeChanged += new System.EventHandler(this.labelTitle_SizeChanged);
      // 
      // CollapsiblePanel
      // 
      this.Controls.Add(this.labelTitle);
      this.ResumeLayout(false);

    }

    #endregion

    /// <summary>
    /// Adds ad event handler for updating minimal panel height
    /// </summary>
    /// <param name="e"></param>
    protected override void OnControlAdded(ControlEventArgs e)
    {
      // The base call runs first, so the control is already in Controls when its index is changed
      // below.
      base.OnControlAdded(e);

      // Putting each new child just below the label keeps the label at the highest index. WinForms
      // docks that index first, so the Top-docked title takes its strip before a Fill child takes
      // the rest.
      if (e.Control != this.labelTitle)
      {
        Controls.SetChildIndex(e.Control, this.Controls.Count - 2);
      }

      // Hosted user controls fill the body below the title, drive MinimalPanelHeight through their
      // minimal-size event and hear every expand state change.
      if (e.Control is CollapsiblePanelUserControl)
      {
        e.Control.Anchor = AnchorStyles.Top | AnchorStyles.Left;
        e.Control.Dock = DockStyle.Fill;
        (e.Control as CollapsiblePanelUserControl).MinimalSizeChanged += collapsiblePanelUserControl_MinimalSizeChanged;
        this.PanelExpandStateChanged += (e.Control as CollapsiblePanelUserControl).userControl_ExpandStateChanged;
      }
    }

    /// <summary>
    /// Set minimal panel height as child control height
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void collapsiblePanelUserControl_MinimalSizeChanged(object sender, MinimalSizeChangedEventArgs e)
    {
      // A child needing 100 px under an 18 px title sets the panel minimum to 118.
      this.MinimalPanelHeight = e.MinimalSize.Height + this.MinimalTitleHeight;
    }

    /// <summary>
    /// Relayouts title area when title size changes
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void labelTitle_SizeChanged(object sender, EventArgs e)
    {
      // Keeps the cached rectangles valid when the label is resized, for example by TitleImageList
      // or the dock width.
      this.RecalculateSize();
    }

    /// <summary>
    /// Relayout title area 
    /// </summary>
    public void RecalculateSize()
    {
      #region Calculates optimal rectangle for title elemnts

      // Computes each element's preferred width plus borders, then assigns slots. The expand icon
      // sits at the far right, then the checkbox text and the checkbox leftwards, the title text
      // before them and the image at the left. With no image or checkbox, text measuring 60.4 px
      // needs 65 and the expand icon 13, a total of 78.
      int optimalTitleWidth = 0;
      int optimalIconWidth = 0;
      int optimalTextWidth = 0;
      int optimalCbWidth = 0;
      int optimalCbTextWidth = 0;
      int optimalExpandCollapseWidth = 0;

      if (titleImageList != null)
      {
        Size titleImageSize = this.titleImageList.ImageSize;
        optimalIconWidth = titleImageSize.Width;
        optimalIconWidth += 2; //add border
        optimalTitleWidth += optimalIconWidth;
      }

      //take text width - measure string text
      Graphics textMeasurementsGraphics = Graphics.FromHwnd(labelTitle.Handle);
      SizeF textMeasurementsSize = new SizeF(0, 0);
      // Null or empty title text keeps a zero text width, so it takes no room.
      if (labelTitle.Text != null && labelTitle.Text != "")
      {
        textMeasurementsSize = textMeasurementsGraphics.MeasureString(labelTitle.Text, this.labelTitle.Font);
        optimalTextWidth = (int)textMeasurementsSize.Width + 1;
        optimalTextWidth += 4; //add borders
        optimalTitleWidth += optimalTextWidth;
      }

      if (this.showCheckBox)
      {
        optimalCbWidth = this.sizeCheckUncheck.Width;
        optimalCbWidth += 2; //add borders
        optimalTitleWidth += optimalCbWidth;
      }

      //take check box text - measure string text
      SizeF checkBoxTextMeasurementsSize = new SizeF(0, 0);
      if (this.showCheckBox && checkBoxText != null && checkBoxText != "")
      {
        checkBoxTextMeasurementsSize = textMeasurementsGraphics.MeasureString(checkBoxText, this.labelTitle.Font);
        optimalCbTextWidth = (int)checkBoxTextMeasurementsSize.Width + 1;
        optimalCbTextWidth += 4; //add borders
        optimalTitleWidth += optimalCbTextWidth;
      }


      textMeasurementsGraphics.Dispose();

      //Collapse/Expand
      optimalExpandCollapseWidth = this.sizeCheckUncheck.Width;
      optimalExpandCollapseWidth += 2;
      optimalTitleWidth += optimalExpandCollapseWidth;



      int optimalIconWidthPanel = optimalIconWidth;
      int optimalTextWidthPanel = optimalTextWidth;
      int optimalCbWidthPanel = optimalCbWidth;
      int optimalCbTextWidthPanel = optimalCbTextWidth;
      int optimalExpandCollapseWidthPanel = optimalExpandCollapseWidth;

      //then it exceeds title width
      if (optimalTitleWidth > this.labelTitle.ClientRectangle.Width)
      {
        optimalIconWidthPanel = 0;
        optimalTextWidthPanel = 0;
        optimalCbWidthPanel = 0;
        optimalCbTextWidthPanel = 0;
        optimalExpandCollapseWidthPanel = 0;

        int rest = this.labelTitle.ClientRectangle.Width;

        if (rest >= optimalExpandCollapseWidth)
        {
          optimalExpandCollapseWidthPanel = optimalExpandCollapseWidth;
          rest -= optimalExpandCollapseWidth;
        }
        else
        {
          // A label narrower than the expand slot gives the icon only what exists, leaving nothing
          // for the rest.
          optimalExpandCollapseWidthPanel = rest;
          rest = 0;
        }

        if (optimalIconWidth > 0)
        {
          if (rest > optimalIconWidth)
          {
            optimalIconWidthPanel = optimalIconWidth;
            rest -= optimalIconWidth;
          }
          else
          {
            optimalIconWidthPanel = rest;
            rest = 0;
          }
        }

        if (optimalCbWidth > 0)
        {
          if (rest > optimalCbWidth)
          {
            optimalCbWidthPanel = optimalCbWidth;
            rest -= optimalCbWidth;
          }
          else
          {
            optimalCbWidthPanel = rest;
            rest = 0;
          }
        }

        if (optimalCbTextWidth > 0)
        {
          if (rest > optimalCbTextWidth)
          {
            rest -= optimalCbTextWidth;
            optimalCbTextWidthPanel = optimalCbTextWidth;
          }
          else
          {
            optimalCbTextWidthPanel = rest;
            rest = 0;
          }
        }

        optimalTextWidthPanel = rest;
      }
      else
      {
        // When everything fits, the text slot takes all the slack: a 200 px label with 78 px
        // needed gives the text 200 - 78 + 65 = 187.
        optimalTextWidthPanel = this.labelTitle.ClientRectangle.Width - optimalTitleWidth + optimalTextWidth;
      }

      #endregion

      #region recalculates elements depending of title height

      Rectangle rect = this.labelTitle.ClientRectangle;

      // Icon positions are computed on a rectangle at least the shared minimal title height tall.
      if (rect.Height < minimalTitleHeight)
      {
        rect.Height = minimalTitleHeight;
      }
      #endregion

      #region reset drawing rectangles

      //draw title icon
      if (optimalIconWidthPanel > 2)
      {
        if (titleImageList != null)
        {
          // The image is inset 1 px from the left and centred vertically: a 16 px image in an 18
          // px title gets Y = 1.
          panelIconRect = new Rectangle(
            1,
            (labelTitle.Height - titleImageList.ImageSize.Height) / 2,
            optimalIconWidthPanel - 2,
            titleImageList.ImageSize.Height);
        }
      }
      else
      {
        panelIconRect = new Rectangle(0, 0, 0, 0);
      }

      //draw collapse/expand icon
      if (optimalExpandCollapseWidthPanel > 2)
      {
        // Leaves a 1 px margin on each side of the icon: right edge 200 with a 13 px slot gives X
        // = 188 and width 11. Y = (18 - 15) / 2 = 1.
        int posX = rect.Right - optimalExpandCollapseWidthPanel + 1;
        int posY = (rect.Height - this.sizeExpandColapse.Height) / 2;

        panelExpandCollapseIconRect = new Rectangle(posX,
          posY,
          optimalExpandCollapseWidthPanel - 2,
          this.sizeExpandColapse.Height);
      }
      else
      {
        panelExpandCollapseIconRect = new Rectangle(0, 0, 0, 0);
      }

      //draw checkbox text
      if (optimalCbTextWidthPanel > 4)
      {
        // The checkbox text sits just left of the expand slot, 1 px from the top, one pixel taller
        // than its measured height.
        int posX = rect.Right - optimalExpandCollapseWidthPanel - optimalCbTextWidthPanel;
        this.panelCheckBoxTextRect = new Rectangle(posX, 1, optimalCbTextWidthPanel - 4, (int)checkBoxTextMeasurementsSize.Height + 1);
      }
      else
      {
        panelCheckBoxTextRect = new Rectangle(0, 0, 0, 0);
      }

      //draw checkbox icon
      if (optimalCbWidthPanel > 2)
      {
        // The checkbox glyph is placed left of its text and centred vertically: (18 - 11) / 2 = 3.
        int posX = rect.Right - optimalExpandCollapseWidthPanel - optimalCbTextWidthPanel - optimalCbWidthPanel + 1;
        int posY = (labelTitle.Height - this.sizeCheckUncheck.Height) / 2;
        panelCheckBoxRect = new Rectangle(posX, posY, optimalCbWidthPanel - 2, this.sizeCheckUncheck.Height);
      }
      else
      {
        panelCheckBoxRect = new Rectangle(0, 0, 0, 0);
      }
      
      // draw title text
      if (optimalTextWidthPanel > 4)
      {
        // Measured from the right past the other slots. In the fitting case this lands exactly at
        // the image slot width, so the text starts right after the image, or at 0 without one.
        int posX = rect.Right - optimalExpandCollapseWidthPanel - optimalCbTextWidthPanel - optimalCbWidthPanel - optimalTextWidthPanel;
        panelTitleRect = new Rectangle(posX, 1, optimalTextWidthPanel - 4, (int)textMeasurementsSize.Height + 1);
        Rectangle usedRect = new Rectangle(panelTitleRect.X, panelTitleRect.Y, panelTitleRect.Width, panelTitleRect.Height);
        // When the slot is wider than the text needs, the used rectangle is cut to the measured
        // text width, so IsOverText ignores the empty slack.
        if (optimalTextWidthPanel > optimalTextWidth)
        {
          usedRect.Width = optimalTextWidth - 4;
        }
        panelTitleUsedRect = usedRect;
      }
      else
      {
        panelTitleRect = new Rectangle(0, 0, 0, 0);
        panelTitleUsedRect = new Rectangle(0, 0, 0, 0);
      }

      #endregion
    }

    /// <summary>
    /// Catches certain occasion so general panel activity is traced even outside of colapsible panel
    /// </summary>
    /// <param name="m"></param>
    protected override void WndProc(ref Message m)
    {
      // WM_PARENTNOTIFY reaches the panel when one of its child windows, the title label included,
      // gets a mouse button press; the low word of WParam names the message.
      switch ((Msgs)m.Msg)
      {
        case Msgs.WM_PARENTNOTIFY:
          {
            // Only an inactive panel raises PanelActivated. The flag itself is not set here, so
            // handlers must set Active.
            if( !Active )
            {
              switch ((Msgs)(m.WParam.ToInt32() & 0xFFFF))
              {
                case Msgs.WM_LBUTTONDOWN:
                case Msgs.WM_RBUTTONDOWN:
                case Msgs.WM_MBUTTONDOWN:
                case Msgs.WM_XBUTTONDOWN:
                  {
                    OnActivated();
                    break;
                  }
              }
            }
            break;
          }
        case Msgs.WM_NCPAINT:
          {
            // Paints the frame through a window DC that covers the non-client area, then returns,
            // so base processing and the default frame drawing never run.
            IntPtr hDC = User32.GetWindowDC(m.HWnd);
            using (Graphics g = Graphics.FromHdc(hDC))
            {
              OverrideControlBorder(g);
              User32.ReleaseDC(m.HWnd, hDC);
            }
            return;
          }
      }

      base.WndProc(ref m);
    }

    private void OverrideControlBorder(Graphics g)
    {
      // The pen straddles the window edge, so half its width falls outside. A 2 px pen shows 1 px,
      // covering the FixedSingle frame, and a 4 px pen shows 2 px for Fixed3D, matching the 2 and
      // 4 px allowances used when collapsing. BorderStyle.None draws nothing.
      if (this.BorderStyle == BorderStyle.FixedSingle)
      {
        Pen pen = new Pen(this.borderColor, 2f);
        g.DrawRectangle(pen, new Rectangle(0, 0, this.Width, this.Height));
      }
      else if (this.BorderStyle == BorderStyle.Fixed3D)
      {
        Pen pen = new Pen(this.borderColor, 4f);
        g.DrawRectangle(pen, new Rectangle(0, 0, this.Width, this.Height));
      }
    }
  }
}

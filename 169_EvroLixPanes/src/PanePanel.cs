/*
 * Stacks up to two controls vertically in a SplitContainer and keeps the splitter at a fraction of
 * the container height rather than at a fixed pixel distance. Assigning a control docks it to fill
 * its pane, uses its minimum height as the pane's minimum size, and collapses a pane that has no
 * control; the bottom pane also collapses while hidden. Dragging the splitter updates the stored
 * fraction. Setting the fraction moves the splitter, or defers the move until the next resize if
 * the height is zero. Focus held before a mouse press on the container is restored on release.
 */
namespace EvroLix.Panes
{
  #region Using Directives

  using System.Windows.Forms;

  #endregion

  #region Type: PanePanel

  public sealed class PanePanel:UserControl
  {
    #region Member Variables

    private SplitContainer _splitContainer;
    private Control        _firstControl;
    private Control        _secondControl;
    /// <summary>
    /// Starts false, so a new panel shows only the top pane until this is set.
    /// </summary>
    private bool           _secondControlVisible;

    /// <summary>
    /// Fraction of the height given to the top pane; for a height of 278, 0.6 gives a distance of
    /// 166.
    /// </summary>
    private double _splitterRelPos=0.6;

    /// <summary>
    /// Cleared while code moves the splitter, so the SplitterMoved it raises does not overwrite the
    /// fraction with the rounded or clamped pixel value.
    /// </summary>
    private bool _allowRecalcSplitterRelativePosition;
    /// <summary>
    /// Set when a recalculation is asked for at zero height; the next Resize carries it out.
    /// </summary>
    private bool _delayedRecalcSplitterPosition;

    #endregion

    #region Constructors

    public PanePanel()
    {
      InitializeComponent();

      _secondControlVisible = false;
      _allowRecalcSplitterRelativePosition = true;
      _delayedRecalcSplitterPosition = false;

      RecalcSplitterPosition();
    }

    public PanePanel(Control first,Control second) : this()
    {
      this.SuspendLayout();
      this.FirstControl = first;
      this.SecondControl = second;
      this.ResumeLayout();
    }

    #endregion

    #region Methods

    #region GUI Builders

    private void InitializeComponent()
    {
      _splitContainer = new SplitContainer();
      _splitContainer.SuspendLayout();
      this.SuspendLayout();
      // 
      // _splitContainer
      // 
      _splitContainer.Dock = DockStyle.Fill;
      _splitContainer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
        System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,238);
      _splitContainer.Location = new System.Drawing.Point(0,0);
      _splitContainer.Name = "_splitContainer";
      _splitContainer.Orientation = Orientation.Horizontal;
      _splitContainer.Size = new System.Drawing.Size(235,278);
      _splitContainer.SplitterDistance = 78;
      _splitContainer.TabIndex = 0;
      _splitContainer.MouseDown += new MouseEventHandler(this._splitContainer_MouseDown);
      _splitContainer.SplitterMoved += new SplitterEventHandler(_splitter_SplitterMoved);
      _splitContainer.Resize += new System.EventHandler(this._splitContainer_Resize);
      _splitContainer.MouseUp += new MouseEventHandler(this._splitContainer_MouseUp);
      // 
      // PanePanel
      // 
      this.Controls.Add(_splitContainer);
      this.Name = "PanePanel";
      this.Size = new System.Drawing.Size(235,278);
      _splitContainer.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    #region Layout Managment

    /** updatet the visibility status of the two panes. */
    private void RecalcLayout()
    {
      _splitContainer.Panel1Collapsed = _firstControl==null;
      _splitContainer.Panel2Collapsed = _secondControl==null || !_secondControlVisible;
    }

    /** recalculates the splitter position from the relativ position. */
    private void RecalcSplitterPosition()
    {
      // A zero height cannot be turned into pixels, so the work waits for a resize.
      if(_splitContainer.Height==0)
      {
        _delayedRecalcSplitterPosition = true;
        return;
      }

      _allowRecalcSplitterRelativePosition = false;
      
      // The cast truncates: 0.6 times 278 is 166.8, which becomes 166.
      int dist = (int)(_splitterRelPos*_splitContainer.Height); // calculate new distance
      
      if(dist<_splitContainer.Panel1MinSize)
        dist = _splitContainer.Panel1MinSize;
      
      // Runs after the top clamp, so when both minimums cannot fit, the bottom pane's minimum
      // wins; for a height of 278 and a Panel2MinSize of 150, the distance is at most 128.
      if(dist>_splitContainer.Height-_splitContainer.Panel2MinSize)
        dist = _splitContainer.Height-_splitContainer.Panel2MinSize;

      // If SplitContainer still rejects the distance, the exception is ignored and the splitter
      // stays where it was.
      try
      {
        _splitContainer.SplitterDistance = dist; // set new distance
      }
      catch(System.ArgumentOutOfRangeException)
      {} // ignore
        
      _allowRecalcSplitterRelativePosition = true;
    }

    #endregion

    #region Events

    public event System.EventHandler<SplitterEventArgs> SplitterMoved;

    /// <summary>
    /// Turns a user drag into a new fraction, then forwards the event to subscribers with this
    /// panel as the sender.
    /// </summary>
    private void _splitter_SplitterMoved(object sender,SplitterEventArgs e)
    {
      // recalc relative position only if the user has moved the splitter
      if(_allowRecalcSplitterRelativePosition && _splitContainer.Height!=0)
        _splitterRelPos = (double)_splitContainer.SplitterDistance/_splitContainer.Height;
      if(SplitterMoved!=null)
        SplitterMoved(this,e);
    }

    /** if we suspend the layout, we want to recalc the size as soon as possible! */
    private void _splitContainer_Resize(object sender,System.EventArgs e)
    {
      if(_delayedRecalcSplitterPosition)
      {
        _delayedRecalcSplitterPosition = false;
        RecalcSplitterPosition();
      }
    }

    /// <summary>
    /// Set on mouse down and cleared on mouse up once focus is given back.
    /// </summary>
    private Control _focused;

    private void _splitContainer_MouseDown(object sender,MouseEventArgs e)
    {
      // This is necessary because somewhere in the splitContainer
      // focus of another control is lost, but we do not want to focus
      // this intermediate control, so we store the last focused control
      // and focus this afterwards.
      _focused = getFocused(this.Controls);
    }

    private void _splitContainer_MouseUp(object sender,MouseEventArgs e)
    {
      if(_focused != null)
      {
        _focused.Focus();
        _focused = null;
      }
    }

    /// <summary>
    /// Searches depth first and returns the first control that has focus itself. It descends only
    /// into the first child that contains focus, and returns null when nothing has focus.
    /// </summary>
    private Control getFocused(Control.ControlCollection controls)
    {
      foreach(Control control in controls)
      {
        if(control.Focused)
          return control;
        else
          if(control.ContainsFocus)
        return getFocused(control.Controls);
      }
      return null;
    }

    #endregion

    #endregion

    #region properties

    public Control FirstControl
    {
      get {return _firstControl;}
      set
      {
        try
        {
          // Assigning the control already shown returns early, so the minimum size is not
          // refreshed.
          if(_splitContainer.Panel1.Controls.Contains(value))
            return;
          if(_firstControl!=null)
            _splitContainer.Panel1.Controls.Remove(_firstControl);
          _firstControl = value;
          if(_firstControl!=null && !_splitContainer.Panel1.Controls.Contains(_firstControl))
          {
            _firstControl.Dock = DockStyle.Fill;
            _splitContainer.Panel1.Controls.Add(_firstControl);
          }
          if(_firstControl!=null)
            _splitContainer.Panel1MinSize = _firstControl.MinimumSize.Height;
          RecalcLayout();
        }
        catch(System.Exception ex)
        {
          throw ex;
        }
      }
    }

    public Control SecondControl
    {
      get {return _secondControl;}
      set
      {
        // Same early return as in FirstControl; null passes through this check when the pane is
        // empty.
        if(_splitContainer.Panel2.Controls.Contains(value))
          return;
        if(_secondControl!=null)
          _splitContainer.Panel2.Controls.Remove(_secondControl);
        _secondControl = value;
        if(_secondControl!=null && !_splitContainer.Panel2.Controls.Contains(_secondControl))
        {
          _secondControl.Dock = DockStyle.Fill;
          _splitContainer.Panel2.Controls.Add(_secondControl);
        }
        if(_secondControl!=null)
          _splitContainer.Panel2MinSize = _secondControl.MinimumSize.Height;
        RecalcLayout();
      }
    }

    /// <summary>
    /// Hides or shows the bottom pane without removing its control.
    /// </summary>
    public bool SecondControlVisible
    {
      get
      {
        return _secondControlVisible;
      }
      set
      {
        _secondControlVisible = value;
        RecalcLayout();
      }
    }

    /** relative position of the splitter between 0 and 1. */
    public double SplitterRelativePosition
    {
      get { return _splitterRelPos; }
      set
      {
        // No range check is made. The splitter moves at once, or on the next resize if the height
        // is zero.
        _splitterRelPos = value;
        RecalcSplitterPosition();
      }
    }
    #endregion
  }

  #endregion
}

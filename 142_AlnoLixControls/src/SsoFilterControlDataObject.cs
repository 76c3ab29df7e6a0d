namespace AlnoLix.Controls
  {
  #region SsoFilterControlDataObject

  /// <summary>
  /// A SsoFilterControlDataObject Object
  /// </summary>
  public class SsoFilterControlDataObject
    {
    #region constructor

    /// <summary>
    /// Sso Filter control Data Object
    /// </summary>
    public SsoFilterControlDataObject()
      {
      }

    /// <summary>
    /// Sso Filter control Data Object
    /// </summary>
    /// <param name="visible">Is this control to show or hide</param>
    /// <param name="width">The width if shown</param>
    public SsoFilterControlDataObject(bool visible, int width)
      {
      // The width is stored even when the control is hidden, so it can be reused when the control
      // is shown again.
      m_blnVisible = visible;
      m_intWidth = width;
      }

    #endregion

    /// <summary>
    /// Should the SsoFilterControl be visible
    /// </summary>
    public bool Visible
      {
      get { return m_blnVisible; }
      set { m_blnVisible = value; }
      }

    private bool m_blnVisible;

    /// <summary>
    /// If visible, this is the width the SsoFilterControl occupies
    /// </summary>
    public int Width
      {
      get { return m_intWidth; }
      set { m_intWidth = value; }
      }

    private int m_intWidth;

    /// <summary>
    /// Create default SsoFilterControlDataObject
    /// </summary>
    public static SsoFilterControlDataObject CreateDefault()
      {
      // By default the filter control is shown at 250 wide.
      return new SsoFilterControlDataObject(true, 250);
      }
    }

  #endregion
  }

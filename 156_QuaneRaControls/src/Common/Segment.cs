#region Using directives


#endregion

namespace QuaneRaControls.Common
{
  /// <summary>
  /// A segment represents an integer interval.
  /// </summary>
  public struct  Segment
  {
    #region Construction

    /// <summary>
    /// Construct a segment starting at the given index with the given length.
    /// </summary>
    /// <param name="beginning">
    /// The first index of the segment.
    /// </param>
    /// <param name="length">
    /// The length of the segment.
    /// </param>
    public Segment(int beginning, int length)
    {
      this.beginning  = beginning;
      this.length     = length;
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    public Segment(Segment other)
    {
      beginning   = other.beginning;
      length      = other.length;
    }

    #endregion

    #region Accessors and Mutators

    public int Beginning
    {
      get { return beginning; }
    }
    public int Length
    {
      get { return length; }
    }

    /// <summary>
    /// End is one past the last index; for Segment(3, 4) it is 7.
    /// </summary>
    public int End
    {
      get { return beginning + length; }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Test if the given index is within this segment.
    /// </summary>
    public bool Contains(int point)
    {
      // Both ends count, so Segment(3, 4) contains 3 through 7, and Empty contains 0.
      return (beginning <= point && this.End >= point);
    }
    #endregion

    #region Data

    private readonly int  beginning;
    private readonly int  length;

    public static readonly Segment  Empty = new Segment(0, 0);

    #endregion
  }
}

/*
 * Defines the read-only set of drawing resources a node style supplies: background, font, text
 * brushes for the normal, selected and disabled states, and horizontal alignment. It also provides
 * two shared instances. Empty is a private singleton, built lazily, that reports itself invalid,
 * returns null for every resource and uses left alignment. Default comes from DefaultNodeStyle.
 * Dispose does nothing unless a subclass overrides it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneRaControls.NodeStyles
{
  internal abstract class AbstractNodeStyle : INodeStyle, IDisposable
  {
    protected AbstractNodeStyle() { }

    #region Implementation of INodeStyle
    public abstract bool IsValid { get; }

    public abstract Brush Background { get; }
    public abstract Font Font { get; }

    public abstract SolidBrush TextBrush { get; }
    public abstract SolidBrush TextBrushSelected { get; }
    public abstract SolidBrush TextBrushDisabled { get; }

    public abstract HorizontalAlignment TextHorizontalAlignment { get; }
    #endregion

    #region Implementation of IDisposable
    public virtual void Dispose() { }
    #endregion

    #region Empty Node Style Class
    private sealed class EmptyNodeStyle : AbstractNodeStyle
    {
      private static EmptyNodeStyle _instance;
      private EmptyNodeStyle() { }
      #region Static Accessor
      public static AbstractNodeStyle Instance 
      {
        // The instance is created on first access and reused after that.
        get { return _instance ?? (_instance = new EmptyNodeStyle()); }
      }
      #endregion
      /// <summary>
      /// IsValid is false so callers can tell that this style supplies nothing, and every resource
      /// getter returns null.
      /// </summary>
      public override bool IsValid                          { get { return false; } }
      public override Brush Background                      { get { return null; } }
      public override Font Font                             { get { return null; } }
      public override SolidBrush TextBrush                  { get { return null; } }
      public override SolidBrush TextBrushSelected          { get { return null; } }
      public override SolidBrush TextBrushDisabled          { get { return null; } }
      public override HorizontalAlignment TextHorizontalAlignment { get { return HorizontalAlignment.Left; } }
    }
    #endregion
    #region Interface
    /// <summary>
    /// Both fields are set when the class is first initialized, and each keeps the instance its
    /// Instance getter returned at that moment.
    /// </summary>
    public static readonly AbstractNodeStyle Empty = EmptyNodeStyle.Instance;
    public static readonly AbstractNodeStyle Default = DefaultNodeStyle.Instance;
    #endregion
  }
}

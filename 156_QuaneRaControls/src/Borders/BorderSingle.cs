/*
 * Draws a one-pixel solid rectangle border. It uses the highlight pen's color when highlight is
 * set and the adjustable normal pen's color otherwise. Both pens are created in the constructor
 * and released in Dispose.
 */
using QuaneRaControls.Styles.SafeResources;

namespace QuaneRaControls.Borders
{
   internal sealed class BorderSingle : AbstractBorder
   {
      private readonly SafePen _borderPen;
      private readonly SafePen _borderSelPen;

      public BorderSingle() : base( System.Windows.Forms.BorderStyle.FixedSingle )
      {
         _borderPen		 = new SafePen( new System.Drawing.Pen( DefaultLineColor ), false );
         // The highlight color is fixed. LineColor changes only the normal pen, so a custom color
         // is not shown while the border is highlighted.
         _borderSelPen = new SafePen( new System.Drawing.Pen( System.Drawing.SystemColors.ControlDarkDark ), false );
      }
	
      public override void Dispose()
      {
         _borderPen.Dispose();				       
         _borderSelPen.Dispose();					  
         base.Dispose();
      }

      public override int Width
      {
         get { return 1; }
      }

      public override System.Drawing.Color LineColor
      {
         get { return _borderPen.Color; }
         set { _borderPen.Color = value; }
      }

      public override System.Drawing.Color DefaultLineColor
      {
         get { return System.Drawing.SystemColors.ControlDark; }
      }
		
      public override void Draw( System.Drawing.Graphics g, System.Drawing.Rectangle rect, bool highlight )
      {
         // Only the pens' colors reach DrawBorder, which draws on the edge of rect as given.
         System.Windows.Forms.ControlPaint.DrawBorder( g, rect, highlight ? _borderSelPen.Color : _borderPen.Color, System.Windows.Forms.ButtonBorderStyle.Solid );
      }
   }
}

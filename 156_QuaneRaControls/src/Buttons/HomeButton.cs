/*
 * A scrollbar button that shows a left arrow for ScrollButton.Left and an up arrow otherwise, and
 * steps backward.
 */
namespace QuaneRaControls.Buttons
{
   internal class HomeButton : ScrollbarButton
   {
      public HomeButton( Scrollbar parent, System.Windows.Forms.ScrollEventType scrollType, System.Windows.Forms.ScrollButton type ) : base( parent, scrollType, type, type == System.Windows.Forms.ScrollButton.Left ? ScrollbarButton.ArrowLeft : ScrollbarButton.ArrowUp ) {}
		
      public override int ScrollChange
      {
         // Negative, so each press moves toward the start. For example, SmallChange 5 gives -5.
         get { return -this.Parent.SmallChange; }
      }
   }
}

/*
 * End-of-scrollbar button: type Right gets the right arrow, any other type the down arrow; its
 * step is the parent's SmallChange.
 */
using System.Windows.Forms;

namespace QuaneRaControls.Buttons
{
	internal class EndButton: ScrollbarButton
	{
        public EndButton(Scrollbar parent, ScrollEventType scrollType, ScrollButton type)
            : base(parent, scrollType, type, type == ScrollButton.Right ? ArrowRight : ArrowDown)
		{
		}

        public override int ScrollChange
        {
            get 
            { 
                return Parent.SmallChange; 
            }
        }
	}
}

/*
 * Wraps a SolidBrush with copy-on-write colour changes. Setting a different Color on a non-mutable
 * wrapper swaps in a new brush and marks it mutable instead of altering the brush it was given.
 * Later changes edit that new brush in place, and assigning an equal colour does nothing.
 */
using System.Drawing;

namespace QuaneRaControls.Styles.SafeResources
{
    internal class SafeSolidBrush : SafeBrush<SolidBrush>
    {

        public SafeSolidBrush(SolidBrush brush, bool mutable = false) : base(brush, mutable)
        {
        }
        

        public Color Color
        {
            get { return Object.Color; }
            set
            {
                if (Object.Color != value)
                {
                    if (!Mutable)
                    {
                        Object  = new SolidBrush(value);
                        Mutable = true;
                    }
                    else
                    {
                        Object.Color = value;
                    }
                }
            }
        }
    }
}


/*
 * Holds a control's width and visibility as plain read-write values. They stay zero and false
 * unless set through the two-argument constructor or the Width and Visible properties.
 */
namespace AlnoLix.Controls
{
    public class NameFilterControlDataObject2
    {
        private int             m_intControlWidth   = 0;
        private bool            m_blnIsVisible      = false;
        
        public NameFilterControlDataObject2()
        {
        }

        public NameFilterControlDataObject2( int controlWidth, bool visible )
        {
            m_intControlWidth = controlWidth;
            m_blnIsVisible    = visible;
        }

        public bool Visible
        {
            get { return m_blnIsVisible; }
            set { m_blnIsVisible = value; }
        }

        public int Width
        {
            get { return m_intControlWidth; }
            set { m_intControlWidth = value; }
        }
    }
}

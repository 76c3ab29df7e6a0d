/*
 * Holds a parameters column together with an integer width, as a plain data carrier.
 */
namespace QuaneRa.Designers.Bis
{
    public class ParametersColumnInfo
    {
        public ParametersUserControl.ParametersColumn Column { get; set; }
        public int Width { get; set; }
    }
}

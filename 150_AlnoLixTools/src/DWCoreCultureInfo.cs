using System.Drawing;
using System.Globalization;

namespace AlnoLix.Tools
{
    /// <summary>
    /// A culture of the DWCore catalogue (DWCoreCultureInfos): the framework culture and its flag.
    /// </summary>
    public class DWCoreCultureInfo
    {
        public DWCoreCultureInfo(CultureInfo cultureInfo, Image cultureFlag) : this(cultureInfo, cultureFlag, true)
        {
        }

        /// <param name="selectable">false for the neutral entries kept only to resolve a code.</param>
        public DWCoreCultureInfo(CultureInfo cultureInfo, Image cultureFlag, bool selectable)
        {
            CultureInfo = cultureInfo;
            CultureFlag = cultureFlag;
            Selectable = selectable;
        }

        public CultureInfo CultureInfo { get; private set; }
        public Image CultureFlag { get; private set; }
        public bool Selectable { get; private set; }

        public override string ToString()
        {
            return CultureInfo.DisplayName;
        }
    }
}

/*
 * Sends the client's regional settings as one parameter element per setting. Each element is named
 * after its setting and holds the value written with the invariant culture.
 */
using System.Globalization;
using System.Security;
using System.Text;

namespace EvroLix.WebServices.Commands
{
    /// <summary>
    /// Sends the client's regional settings (as Windows names them: sDecimal, sDate, ..., iMeasure) and the time
    /// shift between client and server.
    /// </summary>
    public class RegionalSettingsCommand : Command
    {
        /// <summary>
        /// Rows of name/value pairs: column 0 is the element name and column 1 the value. The rows
        /// are written in the order the constructor lists them.
        /// </summary>
        private readonly object[,] m_Settings;

        public RegionalSettingsCommand(string sDecimal, string sDate, string sTime, string sList, string sThousand,
            string sShortDate, string sLanguage, string sCurrency, bool bLzero, int iDigits, int iCurrency, int iTime,
            bool bTLzero, int iMeasure, double dTimeshift)
        {
            m_sCommandId = "RegionalSettings";
            // The two booleans become 1 or 0 under names that start with i, so bLzero true is
            // written as <iLzero>1</iLzero>.
            m_Settings = new object[,]
            {
                { "sDecimal", sDecimal }, { "sDate", sDate }, { "sTime", sTime }, { "sList", sList },
                { "sThousand", sThousand }, { "sShortDate", sShortDate }, { "sLanguage", sLanguage },
                { "sCurrency", sCurrency }, { "iLzero", bLzero ? 1 : 0 }, { "iDigits", iDigits },
                { "iCurrency", iCurrency }, { "iTime", iTime }, { "iTLzero", bTLzero ? 1 : 0 },
                { "iMeasure", iMeasure }, { "dTimeshift", dTimeshift }
            };
        }

        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);
            for (int i = 0; i < m_Settings.GetLength(0); i++)
            {
                // The invariant culture makes the value's format independent of the server's
                // culture: a dTimeshift of 1.5 is written as 1.5, never as 1,5.
                string value = System.Convert.ToString(m_Settings[i, 1], CultureInfo.InvariantCulture);
                // Only the value is escaped; the element names are the fixed literals from the
                // constructor.
                buffer.Append("<" + m_Settings[i, 0] + ">").Append(SecurityElement.Escape(value)).Append("</" + m_Settings[i, 0] + ">");
            }
        }
    }
}

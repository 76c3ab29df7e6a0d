/*
 * Sends pump messages to the application-wide log. Every method first writes an Info entry
 * carrying the VFPUMP: header, and the error variants then add an Error entry for the same text or
 * a Critical entry for the exception.
 */
using System;
using System.Windows.Forms;

namespace AlnoLix.Tree.VFPump
{
    class Logger
    {

        /// *** member variables ***
        private const string VFHEADER = "VFPUMP: ";

        #region Constructors
        public Logger()
        {

        }
        #endregion

        #region Global methods

        public void WriteLine(String text)
        {
            ZalneZa.Common.Application.ApplicationContext.Log.Info(GetType(), 800, VFHEADER, text);
        }

        public void WriteErrorLine(String text)
        {
            ZalneZa.Common.Application.ApplicationContext.Log.Info(GetType(), 800, VFHEADER, text);
            // The same text is written twice, once at Info level with the header and once at Error
            // level without it.
            ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), text);
        }
        #region WriteErrorLine
        public void WriteErrorLine(Exception exc)
        {
            // Only the header goes out at Info level here; the exception itself is handed to the
            // Critical entry.
            ZalneZa.Common.Application.ApplicationContext.Log.Info(GetType(), 800, VFHEADER);
            ZalneZa.Common.Application.ApplicationContext.Log.Critical(GetType(), exc, null);
        }
        public void WriteErrorLine(String text, Exception exc)
        {
            ZalneZa.Common.Application.ApplicationContext.Log.Info(GetType(), 800, VFHEADER, text);
            ZalneZa.Common.Application.ApplicationContext.Log.Critical(GetType(), exc, null);
        }
        #endregion
      
        #endregion
    }
}

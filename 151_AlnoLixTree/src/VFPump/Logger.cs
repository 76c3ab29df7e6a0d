using System;
using AlnoLix.Tree;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree.VFPump
{
    /// <summary>
    /// logging class
    /// </summary>
    class Logger
    {
        #region members
        /// <summary>
        /// Prefix that marks every info entry written by this class.
        /// </summary>
        private const string VFHEADER = "VFPUMP: ";
        #endregion

       #region constructors
        public Logger()
        {
        }
        #endregion

        #region methods

        /// <summary>
        /// Updates log with info.
        /// </summary>
        /// <param name="text"></param>
        public void WriteLine(string text)
        {
            LOG.WriteInfo(LogDWCore.VFPump, VFHEADER, text);
        }
        /// <summary>
        /// Updates log with info and error message.
        /// </summary>
        /// <param name="text"></param>
        public void WriteErrorLine(string text)
        {
            LOG.WriteInfo(LogDWCore.VFPump, VFHEADER, text);
            LOG.WriteError(text);
        }
        /// <summary>
        /// Updates log with info and critical error with exception details.
        /// </summary>
        /// <param name="exc"></param>
        public void WriteErrorLine(Exception exc)
        {
            LOG.WriteInfo(LogDWCore.VFPump, VFHEADER);
            LOG.WriteCriticalError(exc);
        }
        /// <summary>
        /// Updates log with info, error and exception detail.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="exc"></param>
        public void WriteErrorLine(string text, Exception exc)
        {
            LOG.WriteInfo(LogDWCore.VFPump, VFHEADER, text);
            LOG.WriteCriticalError(exc);
        }

         #endregion
    }
}

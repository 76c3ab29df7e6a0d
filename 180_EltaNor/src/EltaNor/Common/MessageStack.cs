/*
 * Extends the tools message stack so that messages and exceptions are also written to the root's
 * application log while LogMessages is on, which it is from construction. Exceptions arrive
 * through Add and text messages through AddInternal. Either way the base stack still receives
 * them, so turning logging off changes only the log.
 */
using System;
using AlnoLix.Tools;
using QuateTo.Tools;

namespace EltaNor.Common
{
    internal class MessageStack : QuateTo.Tools.MessageStack , IMessageStack
    {
        private ObjectModelRoot root;

        #region Constructors

        public MessageStack(ObjectModelRoot _root)
        {
            root = _root;
            LogMessages = true;
        }

        #endregion

        #region Properties

        public Boolean LogMessages { get; set; }

        #endregion

        #region Public Methods

        public override void Add(Exception e)
        {
            // DWCoreException instances are still stacked but are not logged here.
            if (LogMessages && !(e is DWCoreException))
            {
                // log exceptions only
                root.ApplicationLog.Write(LogId.ApplicationMessage, e);
            }
            base.Add(e); // add message to message stack
        }

        /// <summary>
        /// Flushes only the application log and leaves the stacked messages in place.
        /// </summary>
        public void Flush()
        {
            root.ApplicationLog.Flush();
        }


        #endregion

        #region Internal Methods

        protected override void AddInternal(Message message)
        {
            if (LogMessages)
            {
                // Any level other than error, warning and information is logged at LogLevel.None.
                LogLevel level = LogLevel.None;
                switch (message.Level)
                {
                    case MessageLevel.Error:
                        level = LogLevel.Error;
                        break;
                    case MessageLevel.Warning:
                        level = LogLevel.Warning;
                        break;
                    case MessageLevel.Information:
                        level = LogLevel.Information;
                        break;
                }

                // log message with specified log level
                root.ApplicationLog.Write(level, LogId.ApplicationMessage, message.Text);
            }

            base.AddInternal(message); // ad message to message stack
        }

        #endregion
    }
}

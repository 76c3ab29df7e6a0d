/*
 * Log4net pattern converter that writes each event's rendered message, passed through h.PMC,
 * followed by a newline.
 */
using log4net.Core;
using log4net.Util;
using System;
using System.IO;

namespace SolviTix.Common.Tools
{
    /// <summary>
    /// http://logging.apache.org/log4net/release/sdk/log4net.Util.PatternConverter.html
    /// </summary>
    public class PMCLocalizeMessageConverter : PatternConverter
    {
        protected override void Convert(TextWriter writer, object state)
        {
            LoggingEvent loggingEvent = (LoggingEvent)state;

            if (loggingEvent != null)
            {
                // PMC reads its caller from the stack, so the context passed here is this
                // converter's type.
                writer.WriteLine(h.PMC(loggingEvent.RenderedMessage));
            }
        }

    }
}

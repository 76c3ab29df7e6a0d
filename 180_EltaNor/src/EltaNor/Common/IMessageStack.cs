using System.Collections;
using System.Collections.Generic;
using QuateTo.Tools;

namespace EltaNor.Common
{
    // Represents a helper type that can be used to stack generic messages
    // (i.e. messages without instances or other information about them),
    // with specified importance (info, warning and error itself), while
    // storing explicitly the last error occurred before it being overriden
    // with other message about an error that after the first one.
    // The stack can be made to be ignorant about any logging messages
    public interface IMessageStack : QuateTo.Tools.IMessageStack, IEnumerable<IMessage>
    {
        /// <summary>
        /// When this is false, messages are not forwarded to logging.
        /// </summary>
        bool LogMessages { get; set; }
        void Flush();
    }
}

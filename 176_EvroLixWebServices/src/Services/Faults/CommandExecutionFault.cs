/*
 * Fault contract that carries an error text and a description. Message joins them with CRLF, so
 * Error Timeout and Description Retry later give Timeout on one line and Retry later on the next.
 * Its setter passes values on to the base class.
 */
namespace EvroLix.WebServices.Services.Faults
{
    using System.Runtime.Serialization;

    [DataContract]
    public sealed class CommandExecutionFault : ScheduledTasksServiceFault
    {
        public CommandExecutionFault(string msg, string description)
        {
            Error = msg;
            Description = description;
        }

        [DataMember]
        public string Error{ get; private set; }

        [DataMember]
        public string Description { get; private set; }

        [DataMember]
        public override string Message
        {
            get
            {
                return this.Error + "\r\n" + this.Description;
            }
            protected set
            {
                base.Message = value;
            }
        }
    }
}

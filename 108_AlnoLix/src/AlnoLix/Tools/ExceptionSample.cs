/*
 * Application exception that carries an extra integer, keeps it through serialization and appends
 * it to the message text. Only the constructor taking an int sets it; the others leave it zero.
 * GetObjectData writes it under the key "Value" and the serialization constructor reads that same
 * key back, so both must change together.
 */
using System;
using System.Runtime.Serialization;

namespace AlnoLix.Tools
{
    [Serializable]
    public class ExceptionSample : ApplicationException, ISerializable
    {
        public ExceptionSample()
        {
        }

        public ExceptionSample(String message) : base(message)
        {
        }

        public ExceptionSample(String message, Exception inner) : base(message, inner)
        {
        }

        private int value;

        public ExceptionSample(String message, int value) : base(message)
        {
            this.value = value;
        }

        #region Serialization
        //http://msdn.microsoft.com/en-us/library/ms229064(VS.80).aspx
        protected ExceptionSample(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            value = info.GetInt32("Value");
        }

        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.LinkDemand,
            Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base call stores the message and inner exception alongside Value.
            base.GetObjectData(info, context);
            info.AddValue("Value", value);
        }
        #endregion Serialization

        public int Value
        {
            get { return value; }
        }

        public override string Message
        {
            get
            {
                // For message "Failed" and value 5, Message returns "Failed", a newline, then
                // "Value: 5".
                String sValue = String.Format("Value: {0}", value);
                return base.Message + Environment.NewLine + sValue;
            }
        }
    }
}

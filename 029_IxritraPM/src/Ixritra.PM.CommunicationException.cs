/*
 * Carries the details of a failed server connection (reason, server type, connect string and user
 * name) alongside the usual exception message. These details survive serialization because
 * GetObjectData writes the same four keys that the protected constructor reads back. Reading
 * Message builds a combined text from these fields plus the current thread principal's name and
 * the Windows account name. Any password or pwd value in the connect string is masked by
 * MaskPassword, which RemoveConnectionStringPassword also exposes to callers.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Threading;

namespace Ixritra.PM
{
    /// <summary>
    /// Exception thrown when a communication error occurs.
    /// </summary>
    [Serializable]
    public class CommunicationException : ApplicationException, ISerializable
    {
        /// <summary>
        /// Each field stays null when the chosen constructor does not supply it, and Message then
        /// shows empty brackets for it.
        /// </summary>
        private string _reason;
        private string _serverType;
        private string _serverConnectString;
        private string _userName;

        /// <summary>
        /// Rebuilds the fields from the keys GetObjectData writes, so renaming a key on only one
        /// side breaks deserialization.
        /// </summary>
        protected CommunicationException(SerializationInfo data, StreamingContext context)
            : base(data, context)
        {
            _reason = data.GetString("Reason");
            _serverType = data.GetString("ServerType");
            _serverConnectString = data.GetString("ServerConnectString");
            _userName = data.GetString("UserName");
        }

        public CommunicationException(string message)
            : base(message)
        {
        }

        public CommunicationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public CommunicationException(string message, string reason, string serverType, string serverConnectString)
            : base(message)
        {
            _reason = reason;
            _serverType = serverType;
            _serverConnectString = serverConnectString;
        }

        public CommunicationException(string message, string reason, string serverType, string serverConnectString, string userName)
            : base(message)
        {
            _reason = reason;
            _serverType = serverType;
            _serverConnectString = serverConnectString;
            _userName = userName;
        }

        public CommunicationException(string message, string reason, string serverType, string serverConnectString, Exception innerException)
            : base(message, innerException)
        {
            _reason = reason;
            _serverType = serverType;
            _serverConnectString = serverConnectString;
        }

        public CommunicationException(string message, string reason, string serverType, string serverConnectString, string userName,
                                      Exception innerException)
            : base(message, innerException)
        {
            _reason = reason;
            _serverType = serverType;
            _serverConnectString = serverConnectString;
            _userName = userName;
        }

        public string Reason
        {
            get { return _reason; }
        }

        public string ServerType
        {
            get { return _serverType; }
        }

        public string ServerConnectString
        {
            get { return _serverConnectString; }
        }

        public string UserName
        {
            get { return _userName; }
        }

        /// <summary>
        /// Built fresh on every read, so both identities reflect the thread reading the exception,
        /// not necessarily the one that threw it.
        /// </summary>
        public override string Message
        {
            get
            {
                string primaryIdentity = Thread.CurrentPrincipal.Identity.Name;
                string windowsIdentity = WindowsIdentity.GetCurrent().Name;
                // Only this text is masked; the field and the serialized data keep the connect
                // string as given.
                string maskedServerConnectString = MaskPassword(_serverConnectString);

                string message = base.Message + " ServerType=[" + _serverType + "], ServerConnectString[" +
                                 maskedServerConnectString + "], UserName[" + _userName +
                                 "], Thread running as [" + primaryIdentity + "], System principal is [" +
                                 windowsIdentity + "], Reason[" + _reason + "]";
                return message;
            }
        }

        public static string RemoveConnectionStringPassword(string connectionString)
        {
            string maskedConnectString = MaskPassword(connectionString);
            return maskedConnectString;
        }

        void ISerializable.GetObjectData(SerializationInfo data, StreamingContext context)
        {
            // Writes the base state first, then the four fields under the keys the protected
            // constructor expects.
            base.GetObjectData(data, context);
            data.AddValue("Reason", _reason);
            data.AddValue("ServerType", _serverType);
            data.AddValue("ServerConnectString", _serverConnectString);
            data.AddValue("UserName", _userName);

        }

        /// <summary>
        /// Will replace password=anything; with password=*****; and pwd=anything; with pwd=*****;
        /// </summary>
        private static string MaskPassword(string connectionString)
        {
            // Null and empty input are returned as they are.
            if ((connectionString == null) || (connectionString.Length == 0))
            {
                return connectionString;
            }

            // Both patterns need a closing semicolon to match, so one is appended to catch a
            // password in the last pair and removed again afterwards. For example,
            // "Server=x;Pwd=abc" becomes "Server=x;Pwd=abc;", then "Server=x;pwd=*****;", and
            // finally "Server=x;pwd=*****".
            bool noSemiColon = false;
            if (!connectionString.EndsWith(";"))
            {
                noSemiColon = true;
                connectionString += ";";
            }
            // Keys match in any case with optional spaces before '=', and the lazy value ends at
            // the next semicolon; the replacement writes the key back in lower case without those
            // spaces.
            connectionString = Regex.Replace(connectionString, "(?i:password\\s*=)(.*?)(;)", "password=*****;");
            connectionString = Regex.Replace(connectionString, "(?i:pwd\\s*=)(.*?)(;)", "pwd=*****;");
            if (noSemiColon)
            {
                connectionString = connectionString.Remove(connectionString.Length - 1, 1);
            }
            return connectionString;
        }
    }
}

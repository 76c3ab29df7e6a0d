using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System.Web;
using System.Web.Script.Serialization;

namespace Dorveren.CompanyOn.Core.Log
{
    /// <summary>
    /// Defines the client log.
    /// </summary>
    public class ClientLog
    {
        /// <summary>
        /// Message to log to ULS developer log file.
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// Identifies the level of trace severity. Default value is 2.
        /// </summary>
        public int Severity
        {
            // Severity is read by the logger as 1, 2 or 3; other values fall back to Medium there.
            get { return this.severity; }
            set { this.severity = value; }
        }
        /// <summary>
        /// Initializes an instance of ClientLog class.
        /// </summary>
        public ClientLog()
        {
        }
        /// <summary>
        /// Field initializer gives 2 when the JSON omits severity, which the logger maps to Medium.
        /// </summary>
        private int severity = 2;
    }
}

using System.Net.NetworkInformation;

namespace Dorveren.ElmeRio.ADFSConfigurationTool.Utils
{
    public class NetworkUtils
    {
        /// <summary>
        /// Pings the host to test connectivity
        /// </summary>
        /// <param name="host">Machine or URL name </param>
        /// <returns>Network status</returns>
        public static string PingHost(string host)
        {
            string networkStatus = string.Empty;
            try
            {
                Ping p = new Ping();
                PingReply pr;
                // Uses the default timeout. The result is the status name, e.g. "Success" or
                // "TimedOut".
                pr = p.Send(host);
                networkStatus = pr.Status.ToString();
            }
            catch (PingException ex)
            {
				// Resolution or send failures return the exception message instead. Argument
				// exceptions for a null or empty host propagate.
				networkStatus = ex.Message;
            }
            return networkStatus;
        }
    }
}

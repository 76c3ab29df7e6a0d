/*
 * Adapts an IMessages instance to ISsoProviderMessage by forwarding each call to the matching
 * Information, Warning or Error method. The overloads that take details first add every detail
 * string to the messages Stack, then show the main message.
 */
using System.Windows.Forms;

using ZalneZa.Repository.SsoApi;

using AlnoLix.ServerAPI;
using QuateTo.Tools;

namespace AlnoLix.Controls
{
    public sealed class SsoMessages : ISsoProviderMessage
    {
        /// <summary>
        /// Set once in the constructor; a null argument is not checked there and would only fail
        /// when a Show method is called.
        /// </summary>
        QuateTo.Controls.IMessages messages;

        public SsoMessages(QuateTo.Controls.IMessages ssoMessages)
        {
            messages = ssoMessages;
        }

        #region ISsoProviderMessage
        public void ShowInfo(string message)
        {
            messages.Information(message);
        }

        /// <summary>
        /// Details go onto the Stack before Information is called; a null array is skipped and an
        /// empty one adds nothing.
        /// </summary>
        public void ShowInfo(string message, string[] details)
        {
            if (details != null)
            {
                foreach (string detail in details)
                    messages.Stack.Add(detail);
            }

            messages.Information(message);
        }

        public void ShowWarning(string message)
        {
            messages.Warning(message);
        }

        public void ShowWarning(string message, string[] details)
        {
            if (details != null)
            {
                foreach (string detail in details)
                    messages.Stack.Add(detail);
            }

            messages.Warning(message);
        }

        public void ShowError(string message)
        {
            messages.Error(message);
        }

        public void ShowError(string message, string[] details)
        {
            if (details != null)
            {
                foreach (string detail in details)
                    messages.Stack.Add(detail);
            }

            messages.Error(message);
        }
        
        #endregion

    }
}

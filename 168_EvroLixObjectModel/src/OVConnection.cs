using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Threading;

using AlnoLix.ObjectModel;
using QuateTo.ObjectModel;
using EltaNor.Common;
using QuateTo.Tools;
using QuaneRa.Executor;

namespace EvroLix.ObjectModel
{
    public class OVConnection
    {
        protected IApplicationConnection connection = null;
        internal SubSystemCallbacks subSystemCallbacks = null;
        protected ManagedCallbacks managedCallbacks = null;
        protected ListCalculator calculator = null;

        /// <summary>
        /// The callbacks must be built before they are registered for the Common and Olap
        /// subsystems, and before the list calculator is created, so that both subsystems see the
        /// same language and settings source.
        /// </summary>
        public OVConnection(IApplicationConnection _connection, IListExecutorCallback listExecutorCallback)
        {
            this.connection = _connection;
            managedCallbacks = new ManagedCallbacks();
            subSystemCallbacks = new SubSystemCallbacks(this.connection, managedCallbacks, listExecutorCallback);

            connection.SetSubSystemCallback(SubSystemType.Common, subSystemCallbacks);
            connection.SetSubSystemCallback(SubSystemType.Olap, subSystemCallbacks);

            // Activeer de list calculator
            calculator = new ListCalculator(connection);
        }

        public IApplicationConnection Connection { get { return connection; } }

        public ManagedCallbacks Callbacks { get { return managedCallbacks; } }

        public ListCalculator ListCalculator { get { return calculator; } }

        public bool LogOut()
        {
            // Handlers are detached before logout so that no language events reach a connection
            // that is closing.
            subSystemCallbacks.Close();
            return connection.Logout();
        }

        /// <summary>
        /// Routing through the callbacks keeps the language variable as the single source of truth.
        /// A null language is ignored.
        /// </summary>
        public void ChangeLanguage(ILanguage language)
        {
            if (language == null) return;

            // We moeten hier wel de language variable wijzigen. Niet die van dbo
            subSystemCallbacks.Language = language;
        }

        /// <summary>
        /// Returns true only when a supported language is in effect. showDialog is set to true only
        /// when the user must still choose a language, not for configuration errors.
        /// </summary>
        public bool CheckLanguage(out bool showDialog)
        {
            showDialog = false;

            // In geval van problemen, we hebben geen talen gedefiniert
            if (connection.CommonSubSystem.Languages.Count == 0)
            {
                connection.Parent.Messages.Stack.Add(Resources.Strings.Error_Application_NoLanguages);
                return false;
            }

            // De language variabele moet in ieder geval gedefinieerd zijn
            if (subSystemCallbacks.LanguageVariable == null)
            {
                connection.Parent.Messages.Stack.Add(Resources.Strings.Error_Application_NoLanguageVariable);
                return false;
            }

            // Als de waarde uit deze variabele ondersteund wordt, dan is alles OK
            if (subSystemCallbacks.FindLanguage(subSystemCallbacks.LanguageVariable.Value) != null)
                return true;

            // Als de taal niet ondersteund wordt, dan genereren we een boze melding
            if (!String.IsNullOrEmpty(subSystemCallbacks.LanguageVariable.Value))
            {
                connection.Parent.Messages.Stack.Add(MessageLevel.Information, 
                    Resources.Strings.Warning_Application_LanguageNotExists);

                showDialog = true;
                return false;
            }

            // Hier is geen taal ingesteld, we proberen hier de culture te vinden
            int lcid = Thread.CurrentThread.CurrentUICulture.LCID;
            ILanguage found = (lcid == 0 ? null : subSystemCallbacks.FindLanguage(lcid));
            if (found == null)
            {
                // Helaas moeten we toch redelijk happy vechten
                connection.Parent.Messages.Stack.Add(MessageLevel.Information,
                    Resources.Strings.Warning_Application_NoLanguageSelected);

                showDialog = true;
                return false;
            }

            // Gelukt en doorzetten naar de taal
            subSystemCallbacks.Language = found;

            return true;
        }
    }
}

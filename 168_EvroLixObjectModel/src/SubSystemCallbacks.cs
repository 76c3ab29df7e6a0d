using System;

using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel;
using EltaNor.DatabaseInterfaces;
using Torvodex.Olap.ObjectModel;
using QuaneRa.Executor;

namespace EvroLix.ObjectModel
{
    /// <summary>
    /// Serves as both the Common and Olap subsystem callback of one connection and bridges database
    /// aliases to the managed callbacks. Close must be called before the connection is dropped so
    /// the language variable handlers are detached.
    /// </summary>
    internal class SubSystemCallbacks : ICommonSubSystemCallback, IOlapSubSystemCallback, ISubSystemCallback, IDatabaseDriverBridge
    {
        protected IApplicationConnection connection = null;
        // We moeten een goed onderscheid zien te maken tussen het switchen van talen en updaten van talen. Een
        // switch wordt bijvoorbeeld doorgevoerd bij het inladen van een rapport. Hier moet de connectie dan wel
        // enige afwijking hebben van de algemene configuratie. Bij een switch is dus wel van belang dat VarLanguage
        // geupdate wordt. Bij het wijzigen moet de connectie wel geheel naar de nieuwe defaults gaan. Bijvoorbeeld 
        // bij het gebruik van het "dbo" account. Bij de connectie van lists moet de connectie dus gloabal zijn.
        protected ManagedCallbacks callbacks = null;
        protected IListExecutorCallback listExecutor = null;
        protected IVariable varLanguage = null;

        public SubSystemCallbacks(IApplicationConnection _connection, ManagedCallbacks _callbacks, 
            IListExecutorCallback listexecutorCallback)
        {
            this.connection = _connection;
            this.callbacks = _callbacks;

            ListExecutorCallback = listexecutorCallback;

            // The language variable may be null. Every language path then falls back to the first
            // defined language or does nothing.
            varLanguage = connection.ReportCatalog.RealReporting.Settings.LanguageVariable;
            if (varLanguage != null)
            {
                varLanguage.ValueChanged += new EventHandler<EventArgs>(varLanguage_ValueChanged);
                varLanguage.ValueChanging += new EventHandler<VariableCancelEventArgs>(varLanguage_ValueChanging);
            }
        }

        public void Close()
        {
            if (varLanguage != null)
            {
                // Removing a new delegate instance works because delegate equality compares target
                // and method, not the instance.
                varLanguage.ValueChanged -= new EventHandler<EventArgs>(varLanguage_ValueChanged);
                varLanguage.ValueChanging -= new EventHandler<VariableCancelEventArgs>(varLanguage_ValueChanging);
            }
            varLanguage = null;
            // Dropping all subscribers means no further LanguageChanged notifications once the
            // session is closed.
            LanguageChanged = null;
        }

        void varLanguage_ValueChanging(object sender, VariableCancelEventArgs e)
        {
            // Vetoes any new language value that matches no defined language (case-insensitive),
            // so the variable only ever takes a known language or stays as it was.
            e.Cancel = FindLanguage(e.NewValue) == null;
        }

        // Deze event handler deelt een hook mee aan callers
        void varLanguage_ValueChanged(object sender, EventArgs e)
        {
            // The sender is the language variable itself. FindLanguage may return null here, so
            // subscribers can receive event args with a null language.
            if (LanguageChanged != null)
                LanguageChanged(this, new LanguageEventArgs(
                    FindLanguage((sender as IVariable).Value)));
        }

        #region ICommonSubSystemCallback Members
        public QuateTo.ObjectModel.ILanguage Language
        {
            // Hierbij tonen we de taal die overeenkomt met de Variable Language
            get
            {
                // The getter may write to the variable. An unknown stored value is replaced by the
                // first language, which raises ValueChanging and ValueChanged as a side effect of
                // a read.
                ICommonSubSystem sub = connection.CommonSubSystem;
                if (sub.Languages.Count == 0 ) 
                    return null;
                
                // Dit aanroepen heeft geen zin
                if (varLanguage == null) 
                    return sub.Languages[0];

                // Pak de language en return die (als gevonden)
                ILanguage language = FindLanguage(varLanguage.Value);
                if (language != null) 
                    return language;

                // Kan niet worden gebruikt
                varLanguage.Value = sub.Languages[0].Value;
                return sub.Languages[0];
            }
            set
            {
                // A null language or missing variable is ignored silently. An unchanged value is
                // skipped (case-insensitive) so no change events fire.
                if (value == null) return;
                if (this.varLanguage == null) return;

                // Als het niet wordt gewijzigd dan hoeven we niets te doen
                if (String.Compare(varLanguage.Value, value.Value, true) == 0)
                    return ;

                // Doorvoeren in de Variable
                varLanguage.Value = value.Value;
            }
        }
        public event EventHandler<LanguageEventArgs> LanguageChanged = null;
        #endregion

        public int DatabaseCacheSize
        {
            get
            {
                return connection.ReportCatalog.UserSettings.CacheSize;
            }
        }

        public int MaximumListMemberCount
        {
            get
            {
                IReportCatalogSettings ext = connection.ReportCatalog.RealReporting.Settings;
                // A result of 0 means no limit on list members.
                if (ext.RestrictListSize)
                    return ext.RestrictedListSize;
                return 0;
            }
        }

        public bool OlapServerDoNotDeleteOnZero 
        { 
            get
            {
                // Als de waarde onVision is, dan moet hij op 0 zetten. In andere gevallen (Cache) juist niet
                return String.Compare(connection.ReportCatalog.RealReporting.Settings.AleaZeroValueSplashMode, "onVision", true)==0;
            }
        }

        public IListExecutorCallback ListExecutorCallback 
        {
            get
            {
                return listExecutor;
            }
            set
            {
                listExecutor = value;
            }
        }

        public IDatabaseDriverBridge DatabaseDriverBridge { get { return this; } }

        public bool ClientCacheEnabled
        {
            get 
            {
                return connection.ReportCatalog.RealReporting.Settings.UseClientListCache;
            }
        }


        #region IDatabaseDriverBridge Members

        public bool IsAliasSupported(Torvodex.Olap.ObjectModel.DatabaseAliasType type, EltaNor.DatabaseInterfaces.ProviderDriver driver)
        {
            return connection.Parent.IsDatabaseAliasSupported(type, driver);
        }

        public bool IsListSupported(Torvodex.Olap.ObjectModel.ListType type)
        {
            return connection.Parent.IsListSupported(type);
        }

        // Deze event bestaat en wordt op die manier gebruikt, maar het beheer hiervan staat in een ander object
#pragma warning disable 67
        public event EventHandler<SettingChangedEventArgs> SettingChanged;
#pragma warning restore 67

        public IDatabaseConnectionBridge BridgeConnection(IDatabaseConnection dbConnection)
        {
            // The alias is looked up by the connection's ID. When none matches, null is returned
            // and the managed callbacks are not called.
            IDatabaseAlias dba = connection.OlapSubSystem.DatabaseAliases[dbConnection.ID];
            if (dba == null) return null;
            return callbacks.DoBridgeConnection(dba);
        }

        #endregion


        #region IOlapSubSystemCallback Members
        // Return de variabele door
        public QuateTo.ObjectModel.IVariable LanguageVariable
        {
            get 
            {
                return varLanguage;
            }
        }
        #endregion

        public QuateTo.ObjectModel.ILanguage FindLanguage(string value)
        {
            // This matches on the first language whose Value equals the input ignoring case. A
            // null input matches only a language with a null Value.
            foreach (ILanguage language in connection.CommonSubSystem.Languages)
                if (String.Compare(language.Value, value, true) == 0)
                    return language;

            return null;
        }
        
        public QuateTo.ObjectModel.ILanguage FindLanguage(int lcid)
        {
            foreach (ILanguage language in connection.CommonSubSystem.Languages)
                if (language.LCID == lcid)
                    return language;

            return null;
        }
        

        /// <summary>
        /// This only references SettingChanged so the event counts as used. It has no other role.
        /// </summary>
        private void MakeCompilerHappy()
        {
            if (SettingChanged != null)
                SettingChanged(this, null);
        }
    }
}

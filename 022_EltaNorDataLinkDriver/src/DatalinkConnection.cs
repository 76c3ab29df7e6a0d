/*
 * Wraps one csAgora engine session as a database connection. Connect starts a session on the data
 * source, logs the user on, starts the Serduct system, sets the engine language from the UI
 * culture and, outside web apps, connects the bridge set through SetConnectionBridge. Queries run
 * through Serduct and come back as DataLinkDataReader objects, and Disconnect unwinds the steps in
 * reverse order. Connect, Disconnect and query execution push errors onto the root's MessageStack
 * and report failure by returning false or null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Agora.CommonUI;
using Agora.Engine;
using Agora.Gateway;
using EltaNor.Common;
using EltaNor.DataLinkDriver.Resources;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.DataLink;

namespace EltaNor.DataLinkDriver
{
    class DatalinkConnection : IDataLinkConnection
    {
        private csAgora agora;
        private readonly DataLinkDriver parent;
        private readonly Guid id;
        private readonly string name;

        private IDataLinkConnectionBridge bridge;

        public DatalinkConnection(DataLinkDriver _parent, Guid _id, string _name)
        {
            parent = _parent;
            id = _id;
            name = _name;
            agora = new csAgora();
            agora.System.SilentRunning = true;
        }
        
        public Guid ID
        {
            get { return id; }
        }

        public string Name
        {
            get { return name; }
        }

        public IDatabaseDriver Driver
        {
            get { return parent; }
        }

        public bool IsConnected
        {
	        // Connected only when all three engine stages are done: session active, logon finished
	        // and Serduct started.
	        get { return agora.System.SessionActive && agora.Users.LogonDone && agora.Serduct.System.StartDone; }
        }

        /// <summary>
        /// Empty when not connected; otherwise one entry per product description in the Serduct
        /// product list.
        /// </summary>
        public List<string> AvailableDatalinks
        {
            get
            {
                List<string> dataLinkNames = new List<string>();
                if (IsConnected)
                {
                    csDtoProductList dataLinks = agora.Serduct.Product.ListGet();
                    foreach (csDtoProductItem dataLink in dataLinks.Item)
                        dataLinkNames.Add(dataLink.Description);
                }

                return dataLinkNames;
            }
        }

        public bool Connect(ConnectionString connectionString)
        {
            try
            {
                // Outside web apps SetConnectionBridge must have been called first, otherwise
                // Connect fails before touching the engine.
                if (parent.Root.ApplicationInfo.Type != ApplicationType.WebApp && bridge == null)
                    return false;

                string sError = string.Empty, sErrorProperty = string.Empty;
                // A live session is reported as an error rather than reused, so Connect returns
                // false until Disconnect is called.
                if (agora.Serduct.System != null && IsConnected)
                    throw new Exception("Please disconnect previous session first!");

                if (!agora.System.SessionStart(csEngineConstants.LS_APPLICATION.LS_APPLICATION_REPORTING, ref sError, connectionString.DataSource))
                    throw new Exception(sError);

                // Each failed stage shuts the session down before throwing. If that shutdown
                // fails, its error is thrown instead of the stage's own error.
                if (agora.Users.Logon(connectionString.UserName, connectionString.Password, csDtoUser.LS_USER_VALIDATE_MODE.LS_USER_VALIDATE_MODE_FILTER, 1, ref sError, ref sErrorProperty) != csDtoUser.LS_USER_VALIDATE.LS_USER_VALIDATE_OK)
                {
                    if (!agora.System.SessionShutdown(ref sErrorProperty))
                        throw new Exception(sErrorProperty);

                    throw new Exception(sError);
                }

                if (!agora.Serduct.System.Start(ref sError))
                {
                    if (!agora.System.SessionShutdown(ref sErrorProperty))
                        throw new Exception(sErrorProperty);

                    throw new Exception(sError);
                }

                agora.Culture.Language = TranslateCultureCodeToLANGUAGE(Thread.CurrentThread.CurrentUICulture.LCID);

                // Web apps finish here without a bridge. Elsewhere a failed bridge connection
                // rolls back Serduct and the session and returns false without adding a message.
                if (parent.Root.ApplicationInfo.Type == ApplicationType.WebApp)
                    return true;

                if (!bridge.Connect(connectionString.FullString))
                {
                    if (!agora.Serduct.System.Shutdown(ref sErrorProperty))
                        throw new Exception(sErrorProperty);

                    if (!agora.System.SessionShutdown(ref sErrorProperty))
                        throw new Exception(sErrorProperty);

                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                parent.Root.MessageStack.Add(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Maps the UI culture's LCID to an engine language. Several codes share the English value,
        /// and any code not listed gives LS_LANGUAGE_UNKNOWN.
        /// </summary>
        private static csEngineConstants.LS_LANGUAGE TranslateCultureCodeToLANGUAGE(int cultureCode)
        {
            switch (cultureCode)
            {
                case 0x0409: return csEngineConstants.LS_LANGUAGE.LS_LANGUAGE_ENGLISH_US;
                case 0x1409: return csEngineConstants.LS_LANGUAGE.LS_LANGUAGE_ENGLISH_US;
                case 0x0407: return csEngineConstants.LS_LANGUAGE.LS_LANGUAGE_GERMAN_DE;
                case 0x0804: return csEngineConstants.LS_LANGUAGE.LS_LANGUAGE_CHINESE_CN;
                case 0x0405: return csEngineConstants.LS_LANGUAGE.LS_LANGUAGE_ENGLISH_US;
                case 0x040A: return csEngineConstants.LS_LANGUAGE.LS_LANGUAGE_SPANISH_ES;
                case 0x040C: return csEngineConstants.LS_LANGUAGE.LS_LANGUAGE_FRENCH_FR;
                case 0x0411: return csEngineConstants.LS_LANGUAGE.LS_LANGUAGE_JAPANESE_JP;
                default: return csEngineConstants.LS_LANGUAGE.LS_LANGUAGE_UNKNOWN;
            }
        }

        /// <summary>
        /// Disconnecting a session that is not connected is an error and returns false. The bridge
        /// is disconnected first, then Serduct and the session are shut down, each only if it is
        /// still running.
        /// </summary>
        public bool Disconnect()
        {
            try
            {
                if (!IsConnected)
                    throw new Exception("Can't disconnect not connected session!");

                string sError = string.Empty;

                // Outside web apps a missing bridge makes Disconnect return false with the engine
                // still running.
                if (bridge == null && parent.Root.ApplicationInfo.Type != ApplicationType.WebApp)
                    return false;

                if (bridge != null)
                    bridge.Disconnect();

                if (agora.Serduct.System != null && agora.Serduct.System.StartDone)
                    if (!agora.Serduct.System.Shutdown(ref sError))
                        throw new Exception(sError);

                if (agora.System.SessionActive)
                    if (!agora.System.SessionShutdown(ref sError))
                        throw new Exception(sError);
            }
            catch (Exception ex)
            {
				parent.Root.MessageStack.Add(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null when ExecuteSql yields no record set, for example when not connected.
        /// </summary>
        public IDataLinkDataReader ExecuteQuery(string query, int rowLimit, bool rowNumberAsIndex, bool showColumnNames)
        {
            IDataLinkDataReader dataLinkDataReader = null;

            csDtoRecordSet rs = ExecuteSql(query);
            if (rs != null)
                dataLinkDataReader = new DataLinkDataReader(rs, rowLimit, rowNumberAsIndex, showColumnNames);

            return dataLinkDataReader;
        }

        /// <summary>
        /// Closes the bridge and drops the engine without shutting the session down. Members that
        /// use agora, such as IsConnected, throw NullReferenceException afterwards.
        /// </summary>
        public void Dispose()
        {
            if (bridge != null)
                bridge.Close();

            agora = null;
        }

        public void SetConnectionBridge(IDataLinkConnectionBridge _bridge)
        {
            bridge = _bridge;
        }

        /// <summary>
        /// The record set comes back through the ref argument. Each feedback item's UserMessage
        /// goes to MessageStack, and an exception is logged there instead of being thrown.
        /// </summary>
        private csDtoRecordSet ExecuteSql(string query)
        {
			csDtoRecordSet recordset = null;

            try
            {
                if (IsConnected)
                {
					csDtoQueryFeedBackList feedbackList = agora.Serduct.Query.ExecuteSQL(query, ref recordset);
					if (feedbackList.Item != null && feedbackList.Item.Length > 0)
					{
						foreach (csDtoQueryFeedBackItem feedBack in feedbackList.Item)
							parent.Root.MessageStack.Add(feedBack.UserMessage);
                    }
                }
            }
			catch (Exception ex)
			{
				parent.Root.MessageStack.Add(ex);
			}

            return recordset;
        }

        /// <summary>
        /// A csAgora request returns the live engine instance. A CommonUIReferenceProvider request
        /// gets a new provider on each call: a formula-backed one outside web apps, and one that
        /// resolves nothing in web apps. Any other type throws ArgumentException.
        /// </summary>
        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(csAgora))
                return agora;
            
            if (serviceType == typeof(CommonUIReferenceProvider))
            {
                if (parent.Root.ApplicationInfo.Type == ApplicationType.WebApp)
                    return new PlainReferenceProvider();
                else
                    return new ReferenceProvider(parent.Root.FormulaEvaluator, parent.Root.FormulaParser);
            }

            throw new ArgumentException("Not supported service.");
        }
    }
}

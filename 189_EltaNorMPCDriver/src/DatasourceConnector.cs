/*
 * Loads an external connector assembly at runtime and drives one connector type inside it entirely
 * through reflection. Init tries two application folders, resolves the type by its full name, and
 * is called lazily by every public method, which returns null, false or nothing when loading
 * fails. Connect creates a session instance kept in m_EQLConnector, which GetData and GetMembers
 * call into and Disconnect clears. TestConnection and WriteDataValue create a throwaway instance
 * on each call, while GetMetaData and GetDWDataset use the session instance if there is one and
 * otherwise build a temporary instance. Every instance is constructed with the mode string that
 * GetParameter derives from a connection string.
 */
using System;
using System.Data;
using System.Reflection;
using EltaNor.Common.Extenders;
using ZalneZa.Common.Extenders;

using EltaNor.Common;

namespace EltaNor.MPCDriver
{
    public class DatasourceConnector : IDatasourceConnector
    {
        /// <summary>
        /// True only after the assembly has loaded and the connector type has been found; each Init
        /// call first resets it to false.
        /// </summary>
        private bool m_initialized;
        private Assembly m_assembly;
        private Type m_type;
        private MPCConnection m_connection;
        private IObjectModelRoot m_root;
        /// <summary>
        /// Session instance created by Connect; null before Connect succeeds, after a failed
        /// Connect and after Disconnect.
        /// </summary>
        private object m_EQLConnector;
        /// <summary>
        /// Last string passed to Connect, saved before the connect attempt so it stays set even
        /// when connecting fails; GetMetaData uses it to build a temporary instance when there is
        /// no session.
        /// </summary>
        private string m_connectionString;

        /// <summary>
        /// The constructor is private, so this factory is the only way to get an instance.
        /// </summary>
        public static IDatasourceConnector GetDatasourceConnector(MPCConnection connection)
        {
            return new DatasourceConnector(connection);
        }
        private DatasourceConnector(MPCConnection connection)
        {
            m_initialized = false;
            m_connection = connection;
            // Casts the connection's driver to MPCDriver, so a driver of any other type throws
            // InvalidCastException here.
            m_root = ((MPCDriver)connection.Driver).Root;
            m_EQLConnector = null;
            m_connectionString = null;
        }

        public bool Init()
        {
            m_initialized = false;
            string filePath;
            // Plain string concatenation, so DWRootPath must already end with a path separator.
            filePath = m_root.ApplicationInfo.DWRootPath + @"dsconnector\DatasourceConnector.dll";

            // A load failure here is swallowed so that the second folder can be tried.
            try
            {
                m_assembly = Assembly.LoadFrom(filePath);
            }
            catch (Exception)
            {
            }

            if (m_assembly == null)
            {
                // Falls back to the application's own Path; failing here adds the message and
                // returns false without reaching the type lookup.
                try
                {
                    filePath = m_root.ApplicationInfo.Path + @"dsconnector\DatasourceConnector.dll";
                    m_assembly = Assembly.LoadFrom(filePath);
                }
                catch (Exception)
                {
                    m_root.MessageStack.Add("Driver load failed for 'BPA' driver.");
                    return false;
                }
            }

            if (m_assembly != null)
            {
                // Assembly.GetType(string) returns null rather than throwing when the type is
                // missing, which leaves m_initialized false.
                m_type = m_assembly.GetType(@"Ixritra.PM.Database.EQLConnector");

                if (m_type != null)
                {
                    m_initialized = true;
                }
            }

            if (!m_initialized)
            {
                m_root.MessageStack.Add("Driver load failed for 'BPA' driver.");
            }
            return m_initialized;
        }

        /// <summary>
        /// Lowercases first, so the match ignores case: "Server=x;UName=unused;PW=unused;" gives
        /// "NTLM", and any string without that substring gives "ANONYMOUS".
        /// </summary>
        private string GetParameter(string connectionString)
        {
            string s = connectionString.ToLower();
            if (s.IndexOf("uname=unused;pw=unused;") >= 0)
                return "NTLM";
            else
                return "ANONYMOUS";
        }
        public string GetData(string mdxQuery)
        {
            try
            {
                // Lazy initialization; a failed load makes the query return null.
                if (!m_initialized && !Init())
                    return null;

                //Since the provider doesn't handle the cell properties clause we check for it and strip it now.
                int i = mdxQuery.ToLower().IndexOf("cell properties");
                // Everything from the clause onward is dropped, including anything after it: for
                // "SELECT x CELL PROPERTIES VALUE" the index is 9 and the query becomes "SELECT x
                // ".
                if (i > 0)
                    mdxQuery = mdxQuery.Substring(0, i);

                // Times the call under TimeId.MPCExecuteMDX and logs the query shortened by
                // CutForLogging.
                using (m_root.ApplicationLog.Time(TimeId.MPCExecuteMDX, "MPC:ExecuteMDX\n {0}", mdxQuery.CutForLogging()))
                {
                    BindingFlags mm;

                    // DeclaredOnly limits the lookup to members declared on the connector type
                    // itself, not inherited ones; both public and non-public instance members
                    // match.
                    mm = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                    // Runs on the session instance from Connect; a result that is not a string
                    // comes back as null.
                    object obj = m_type.InvokeMember("GetData", BindingFlags.InvokeMethod | mm, null, m_EQLConnector, new object[] { mdxQuery });
                    return obj as string;
                }
            }
            catch (Exception e)
            {
                m_root.ApplicationLog.Write(LogId.MPCDriverException, e);// Log the whole exception
                // InvokeMember wraps exceptions thrown by the target in TargetInvocationException,
                // so rethrowing the inner exception gives callers the connector's own error; an
                // exception with no inner one is rethrown as is.
                if (e.InnerException == null)
                    throw;
                throw e.InnerException;
            }
        }

        public bool TestConnection(string connectionString)
        {
            if (!m_initialized && !Init())
                return false;

            BindingFlags mm;
            mm = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            object EQLConnector;
            object result;
            // A fresh instance used only for this test and never stored, so the session instance
            // is not touched.
            EQLConnector = m_type.InvokeMember(m_type.Name, BindingFlags.CreateInstance | mm, null, null, new object[] { GetParameter(connectionString) });
            result = m_type.InvokeMember("TestConnection", BindingFlags.InvokeMethod | mm, null, EQLConnector, new object[] { connectionString });
            // Only a boxed true counts as success; null or any other value gives false.
            return (result is bool && (bool)result);
        }

        public bool Connect(string connectionString)
        {
            if (!m_initialized && !Init())
                return false;
            m_connectionString = connectionString;
            try
            {
                BindingFlags mm;

                mm = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                // The constructor takes the mode string; the instance then connects with the full
                // connection string.
                m_EQLConnector = m_type.InvokeMember(m_type.Name, BindingFlags.CreateInstance | mm, null, null, new object[] { GetParameter(connectionString) });
                m_type.InvokeMember("Connect", BindingFlags.InvokeMethod | mm, null, m_EQLConnector, new object[] { connectionString });
            }
            catch (Exception e)
            {
                m_root.ApplicationLog.Write(LogId.MPCDriverException, e);// Log the whole exception
                // Only the inner exceptions are added to the message stack, because the
                // connector's own messages sit inside the reflection wrapper.
                for (Exception ex = e.InnerException; ex != null; ex = ex.InnerException)
                    m_root.MessageStack.Add(ex.Message);

                // Cleared so that later calls don't use a half-connected instance.
                m_EQLConnector = null;
                return false;
            }
            return true;
        }

        public bool Disconnect()
        {
            if (!m_initialized && !Init())
                return false;

            try
            {
                BindingFlags mm;
                mm = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                // Disconnect takes no arguments, so an empty argument array is passed.
                m_type.InvokeMember("Disconnect", BindingFlags.InvokeMethod | mm, null, m_EQLConnector, new object[] { });
                m_EQLConnector = null;
            }
            catch (Exception)
            {
                // Cleared on failure as well, so the instance is never reused.
                m_EQLConnector = null;
                return false;
            }

            return true;
        }
        public DataSet GetMetaData(string schema, object[] restrictions)
        {
            if (!m_initialized && !Init())
                return null;

            using (m_root.ApplicationLog.Time(TimeId.MPCExecuteMDX, "MPC:GetMetaData {0}", schema))
            {
                BindingFlags mm;
                // Without a session, a temporary instance is built from the saved
                // m_connectionString, and the connector's overload that takes the connection
                // string first is called.
                if (m_EQLConnector == null)
                {
                    mm = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                    object tempEQLConnector = m_type.InvokeMember(m_type.Name, BindingFlags.CreateInstance | mm, null, null, new object[] { GetParameter(m_connectionString) });
                    object obj = m_type.InvokeMember("GetMetaData", BindingFlags.InvokeMethod | mm, null,
                            tempEQLConnector, new object[] { m_connectionString, schema, restrictions });
                    return (obj is DataSet) ? ((DataSet)obj) : null;
                }
                else
                {
                    mm = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                    // With a session, the two-argument overload is called on the session instance.
                    object obj = m_type.InvokeMember("GetMetaData", BindingFlags.InvokeMethod | mm, null,
                            m_EQLConnector, new object[] { schema, restrictions });
                    return (obj is DataSet) ? ((DataSet)obj) : null;
                }
            }
        }

        public void WriteDataValue(string connectionString, string[] dimensions,
            string[] members, double value, string[] weightMembers)
        {
            if (!m_initialized && !Init())
                return;

            BindingFlags mm;
            mm = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            object EQLConnector;
            // Always a throwaway instance; exceptions from the connector are not caught here and
            // reach the caller wrapped by reflection.
            EQLConnector = m_type.InvokeMember(m_type.Name, BindingFlags.CreateInstance | mm, null, null, new object[] { GetParameter(connectionString) });
            m_type.InvokeMember("WriteDataValue", BindingFlags.InvokeMethod | mm, null,
                EQLConnector, new object[] { connectionString, dimensions, members, value, weightMembers });
        }

        public System.Data.DataTable GetMembers(string cube, System.Data.DataTable memberSet)
        {
            if (!m_initialized && !Init())
                return null;

            using (m_root.ApplicationLog.Time(TimeId.MPCExecuteMDX, "MPC:GetMembers  {0}", cube))
            {
                BindingFlags mm;

                mm = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                // Called on the session instance, with no temporary-instance fallback.
                object obj = m_type.InvokeMember("GetMembers", BindingFlags.InvokeMethod | mm,
                    null, m_EQLConnector, new object[] { cube, memberSet });

                return (obj is DataTable) ? ((DataTable)obj) : null;
            }
        }
        


        public System.Data.DataSet GetDWDataset(string connectionString, string query, bool usesView)
        {
            if (!m_initialized && !Init())
                return null;

            using (m_root.ApplicationLog.Time(TimeId.MPCExecuteMDX, "MPC:GetDWDataset"))
            {
                BindingFlags mm;
                // Both branches pass the same three arguments, including the caller's connection
                // string; only the target instance differs.
                if (m_EQLConnector == null)
                {
                    mm = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                    object tempEQLConnector = m_type.InvokeMember(m_type.Name, BindingFlags.CreateInstance | mm, null, null, new object[] { GetParameter(connectionString) });
                    object obj = m_type.InvokeMember("GetDWDataset", BindingFlags.InvokeMethod | mm, null,
                            tempEQLConnector, new object[] { connectionString, query, usesView});
                    return (obj is DataSet) ? ((DataSet)obj) : null;
                }
                else
                {
                    mm = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                    object obj = m_type.InvokeMember("GetDWDataset", BindingFlags.InvokeMethod | mm, null,
                            m_EQLConnector, new object[] { connectionString, query, usesView});
                    return (obj is DataSet) ? ((DataSet)obj) : null;
                }
            }
        }
    }
}

using System;
using System.Collections;
using System.Reflection;
using System.Xml;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces.ODBO;

namespace Torvodex.Olap.XmlaDriver
{
    /// <summary>
    /// What Discover and Execute requests share: the connection's session and properties, and
    /// the errors of the last request (the SOAP fault, or the Error messages of the XMLA result).
    /// </summary>
    internal abstract class XmlaRequest
    {
        internal const string XmlaNamespace = "urn:schemas-microsoft-com:xml-analysis";
        private const string ExceptionNamespace = "urn:schemas-microsoft-com:xml-analysis:exception";

        protected XmlaProxy m_proxy;
        protected Connection m_connection;
        protected IObjectModelRoot m_root;
        protected XmlDocument m_document = new XmlDocument();
        private ArrayList m_lastError;

        protected XmlaRequest(XmlaProxy proxy, Connection connection, IObjectModelRoot root)
        {
            m_proxy = proxy;
            m_connection = connection;
            m_root = root;
        }

        /// <summary>
        /// The error texts of the last request, or null when it succeeded.
        /// </summary>
        public ArrayList LastError
        {
            get { return m_lastError; }
        }

        protected void AddError(string error)
        {
            if (m_lastError == null)
                m_lastError = new ArrayList();
            m_lastError.Add(error);
        }

        protected void AddError(Exception e)
        {
            if (m_root != null)
                m_root.ApplicationLog.Write(LogId.OlapDriver, e);
            AddError(e.Message);
        }

        /// <summary>
        /// Takes the errors an XMLA result carries in its Messages.
        /// </summary>
        protected void ReadErrors(XmlElement result)
        {
            if (result == null)
                return;
            foreach (XmlElement error in result.GetElementsByTagName("Error", ExceptionNamespace))
                AddError(error.GetAttribute("Description"));
        }

        protected Session CreateSession()
        {
            Session session = new Session();
            session.SessionId = m_connection.SessionId;
            return session;
        }

        protected XmlElement CreateElement(string name)
        {
            return m_document.CreateElement(name, XmlaNamespace);
        }

        /// <summary>
        /// The PropertyList of the request: the data source and catalog of the connection, the
        /// result format, the options read from the connection string and its custom properties
        /// ("Name=Value;...").
        /// </summary>
        protected XmlElement CreatePropertyList(string format)
        {
            XmlElement list = CreateElement("PropertyList");
            AddProperty(list, "DataSourceInfo", m_connection.DataSourceInfo);
            AddProperty(list, "Catalog", m_connection.Catalog);
            AddProperty(list, "Format", format);
            AddProperty(list, "Content", "SchemaData");
            AddProperty(list, "LocaleIdentifier", m_connection.LocaleIdentifier);
            AddProperty(list, "Timeout", m_connection.Timeout);
            AddProperty(list, "DbpropMsmdMDXCompatibility", m_connection.MDXCompatibility);
            AddProperty(list, "DbpropMsmdMDXUniqueNameStyle", m_connection.MDXUniqueNameStyle);
            AddProperty(list, "localcsclient", m_connection.Localcsclient);
            string custom = m_connection.CustomProperties;
            if (!string.IsNullOrEmpty(custom))
            {
                foreach (string pair in custom.Split(';'))
                {
                    int equals = pair.IndexOf('=');
                    if (equals > 0)
                        AddProperty(list, pair.Substring(0, equals).Trim(), pair.Substring(equals + 1).Trim());
                }
            }
            return list;
        }

        private void AddProperty(XmlElement list, string name, string value)
        {
            if (string.IsNullOrEmpty(value))
                return;
            list.AppendChild(CreateElement(name)).InnerText = value;
        }

        /// <summary>
        /// The XMLA name of a restriction column: the first name the enumeration declares for
        /// its value (CATALOG_NAME, CUBE_NAME, ...).
        /// </summary>
        protected static string GetRestrictionName(RestrictionColumnName column)
        {
            if (column == RestrictionColumnName.TreeOp)
                return "TREE_OP";
            foreach (FieldInfo field in typeof(RestrictionColumnName).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if ((RestrictionColumnName)field.GetValue(null) == column)
                    return field.Name;
            }
            return column.ToString();
        }
    }

    /// <summary>
    /// An XMLA Discover request for one schema rowset, with its restrictions.
    /// </summary>
    internal class DiscoverRequest : XmlaRequest
    {
        private Restriction[] m_restrictions;

        public DiscoverRequest(XmlaProxy proxy, Connection connection, IObjectModelRoot root)
            : base(proxy, connection, root)
        {
        }

        public Restriction[] Restrictions
        {
            get { return m_restrictions; }
            set { m_restrictions = value; }
        }

        /// <summary>
        /// Sends the Discover request for the rowset (e.g. MDSCHEMA_CUBES) and returns its
        /// DiscoverResponse; null when the request failed (see LastError).
        /// </summary>
        public object getResponse(string requestType)
        {
            try
            {
                Discover discover = new Discover();
                discover.RequestType = requestType;
                discover.Restrictions = CreateElement("RestrictionList");
                if (m_restrictions != null)
                {
                    foreach (Restriction restriction in m_restrictions)
                    {
                        if (restriction != null && restriction.Constraint != null)
                            discover.Restrictions.AppendChild(CreateElement(GetRestrictionName(restriction.ColumnName))).InnerText = restriction.Constraint;
                    }
                }
                discover.Properties = CreatePropertyList("Tabular");

                Session session = CreateSession();
                DiscoverResponse response = m_proxy.Discover(discover, ref session, null, null);
                ReadErrors(response.@return);
                return response;
            }
            catch (Exception e)
            {
                AddError(e);
                return null;
            }
        }
    }

    /// <summary>
    /// An XMLA Execute request: an MDX statement, a write-cells command, or the opening or
    /// closing of the connection's session.
    /// </summary>
    internal class ExecuteRequest : XmlaRequest
    {
        private bool m_beginSession;
        private bool m_endSession;

        public ExecuteRequest(XmlaProxy proxy, Connection connection, IObjectModelRoot root)
            : base(proxy, connection, root)
        {
        }

        /// <summary>
        /// Opens a session (an empty statement with the BeginSession header); its id, answered
        /// in the Session header, is kept on the connection.
        /// </summary>
        public bool BeginSession
        {
            get { return m_beginSession; }
            set { m_beginSession = value; }
        }

        /// <summary>
        /// Closes the connection's session.
        /// </summary>
        public bool EndSession
        {
            get { return m_endSession; }
            set { m_endSession = value; }
        }

        /// <summary>
        /// Executes the statement (none when the session is opened or closed) and returns its
        /// ExecuteResponse; null when the request failed (see LastError).
        /// </summary>
        public object getResponse(string statement)
        {
            try
            {
                XmlElement command = CreateElement("Statement");
                command.InnerText = statement ?? string.Empty;
                return Execute(command, CreateSession());
            }
            catch (Exception e)
            {
                AddError(e);
                return null;
            }
        }

        /// <summary>
        /// Executes a write-cells command (XMLABuilder.XMLACommand) in the connection's session.
        /// </summary>
        public void ExecuteWriteCellsCommand(string xmlaCommand)
        {
            try
            {
                XmlDocument command = new XmlDocument();
                command.LoadXml(xmlaCommand);
                Execute((XmlElement)m_document.ImportNode(command.DocumentElement, true), CreateSession());
            }
            catch (Exception e)
            {
                AddError(e);
            }
        }

        private ExecuteResponse Execute(XmlElement command, Session session)
        {
            Execute execute = new Execute();
            execute.Command = command;
            execute.Properties = CreatePropertyList("Multidimensional");

            Torvodex.Olap.XmlaDriver.BeginSession begin = null;
            if (m_beginSession)
                begin = new Torvodex.Olap.XmlaDriver.BeginSession();
            Torvodex.Olap.XmlaDriver.EndSession end = null;
            if (m_endSession)
            {
                end = new Torvodex.Olap.XmlaDriver.EndSession();
                end.SessionId = m_connection.SessionId;
            }
            ExecuteResponse response = m_proxy.Execute(execute, ref session, begin, end);
            // The proxy keeps the session the server answers in its Session header.
            if (m_beginSession && m_proxy.SessionValue != null)
                m_connection.SessionId = m_proxy.SessionValue.SessionId;
            if (m_endSession)
                m_connection.SessionId = null;
            ReadErrors(response.@return);
            return response;
        }
    }
}

/*
 * Base for commands that write themselves as an ov_command XML document, send it through a wrapper
 * kept in the web session, and load the returned status into one shared result object. The Xml
 * property drives a chain of overridable hooks: the root node writes its id and name attributes,
 * then session_key, repository, user, description and parameters children, each split into
 * attribute, content and children hooks that subclasses override to add data. The built text is
 * parsed once to check it is well-formed. Every public Execute overload ends in the protected
 * Execute.
 */
using System.Security;
using System.Text;
using System.Xml;

namespace EvroLix.WebServices.Commands
{
	public abstract class Command
	{
		/// <summary>
		/// Written into both the id and the name attribute of the root node and returned by both
		/// Name and Id; subclasses set it in their constructors.
		/// </summary>
		protected string m_sCommandId; 

		protected string m_sDescription;
		protected string m_sRepository = "Still unkown";
		protected string m_sSessionKey;
		protected string m_sUser;
		/// <summary>
		/// One result object for the life of the command; every Execute call loads its status into
		/// it, and Status, StatusXml and ErrorDescription all read from it.
		/// </summary>
		readonly CommandResult _result = new CommandResult();

		/// <summary>
		/// Takes user, repository and session key from the current session connector, so it needs
		/// an established session; each value can still be replaced through its setter before the
		/// XML is built.
		/// </summary>
		protected Command()
		{
			TORVODEXSessionVariables osv = TORVODEXSessionVariables.Instance;
			TORVODEXConnector conn = osv.CurrentTorvodexConnector;
			m_sUser = conn.User;
			m_sRepository = conn.Repository;
			m_sSessionKey = conn.SessionID;
		}

		/// <summary>
		/// Uses the given values as they are and reads no session state.
		/// </summary>
		protected Command(string session_key, string user, string repository)
		{
			m_sUser = user;
			m_sRepository = repository;
			m_sSessionKey = session_key;
		}

        public CommandResult Result
        {
            get { return _result; }
        }

		/// <summary>
		/// Builds the whole document again on each read, so field changes made after construction
		/// show up in the next Execute.
		/// </summary>
		protected string Xml
		{
			get
			{
			    var buffer = new StringBuilder();

				GenerateXmlCommand(ref buffer);

				return buffer.ToString();
			}
		}

		#region Accessors

		/// <summary>
		/// The name of the command.
		/// </summary>
		public string Name
		{
			get
			{
				return m_sCommandId;
			}
		}

		/// <summary>
		/// The id of the command.
		/// </summary>
		public string Id
		{
			get
			{
				return m_sCommandId;
			}
		}

		/// <summary>
		/// A textual description of the command.
		/// </summary>
		public string Description
		{
			get
			{
				return m_sDescription;
			}
		}

		/// <summary>
		/// The login name of the user sending the command. 
		/// </summary>
		public string User
		{
			get
			{
				return m_sUser;
			}
			set
			{
				m_sUser = value;
			}
		}

		/// <summary>
		/// The session key sent with the command.
		/// </summary>
		public string SessionKey
		{
			get
			{
				return m_sSessionKey;
			}
			set
			{
				m_sSessionKey = value;
			}
		}

		/// <summary>
		/// The repository in which all commands will operate. 
		/// </summary>
		public string Repository
		{
			get
			{
				return m_sRepository;
			}
			set
			{
				m_sRepository = value;
			}
		}
		#endregion

		#region Document Creation
		/// <summary>
		/// Creates the command's XML document representation. 
		/// </summary>
		/// <param name="buffer">
		/// The StringBuilder that will contain the resulting XML command. Must not
		/// be null.
		/// </param>
		protected virtual void GenerateXmlCommand(ref StringBuilder buffer)
		{
			OnWriteCommandNode(ref buffer);

			try
			{
				var doc = new XmlDocument();

				// Parsing serves only to reject malformed output; an XmlException reaches the
				// caller, and the parsed document is not kept.
				doc.LoadXml(buffer.ToString());


				doc = null;
			}
			catch (XmlException)
			{
				throw;
			}
		}

		/// <summary>
		/// Content is written before children. With id X and instance id 0 the text starts
		/// &lt;ov_command id="X" name="X" &gt;&lt;session_key InstanceId="0" &gt;; the space before
		/// each &gt; comes from the attribute hooks.
		/// </summary>
		protected virtual void OnWriteCommandNode(ref StringBuilder buffer)
		{
			buffer.Append("<ov_command ");

			OnWriteCommandNodeAttributes(ref buffer);

			buffer.Append(">");

			OnWriteCommandNodeContent(ref buffer);

			OnWriteCommandNodeChildren(ref buffer);

			buffer.Append("</ov_command>");
		}

		/// <summary>
		/// The id is appended without escaping, so it must not contain quotes or angle brackets if
		/// the well-formedness check in GenerateXmlCommand is to pass.
		/// </summary>
		protected virtual void OnWriteCommandNodeAttributes(ref StringBuilder buffer)
		{
			buffer.Append("id=\"");

			OnWriteCommandNodeIdAttribute(ref buffer);

			buffer.Append("\" name=\"");
			OnWriteCommandNodeNameAttribute(ref buffer);

			buffer.Append("\" ");
		}

		protected virtual void OnWriteCommandNodeIdAttribute(ref StringBuilder buffer)
		{
			buffer.Append(m_sCommandId);
		}

		protected virtual void OnWriteCommandNodeNameAttribute(ref StringBuilder buffer)
		{
			buffer.Append(m_sCommandId);
		}

		protected virtual void OnWriteCommandNodeContent(ref StringBuilder buffer)
		{

		}

		/// <summary>
		/// Child order is fixed here: session key, repository, user, description, then parameters.
		/// </summary>
		protected virtual void OnWriteCommandNodeChildren(ref StringBuilder buffer)
		{
			OnWriteSessionKeyNode(ref buffer);

			OnWriteRepositoryNode(ref buffer);

			OnWriteUserNode(ref buffer);

			OnWriteDescriptionNode(ref buffer);

			OnWriteParametersNode(ref buffer);
		}

		protected virtual void OnWriteSessionKeyNode(ref StringBuilder buffer)
		{
			buffer.Append("<session_key ");

			OnWriteSessionKeyNodeAttributes(ref buffer);

			buffer.Append(">");

			OnWriteSessionKeyNodeContent(ref buffer);

			OnWriteSessionKeyNodeChildren(ref buffer);

			buffer.Append("</session_key>");
		}

		protected virtual void OnWriteSessionKeyNodeAttributes(ref StringBuilder buffer)
		{
			buffer.Append("InstanceId=\"");
			OnWriteInstanceIdAttribute(ref buffer);

			buffer.Append("\" ");
		}

		protected virtual void OnWriteSessionKeyNodeContent(ref StringBuilder buffer)
		{
			buffer.Append(SecurityElement.Escape(m_sSessionKey));
		}

		protected virtual void OnWriteSessionKeyNodeChildren(ref StringBuilder buffer)
		{

		}
		
		/// <summary>
		/// Default for every command that does not override this hook; InstanceDependantCommand
		/// writes its own instance id instead.
		/// </summary>
		protected virtual void OnWriteInstanceIdAttribute(ref StringBuilder buffer)
		{
			buffer.Append("-1");
		}

		protected virtual void OnWriteRepositoryNode(ref StringBuilder buffer)
		{
			buffer.Append("<repository ");

			OnWriteRepositoryNodeAttributes(ref buffer);

			buffer.Append(">");

			OnWriteRepositoryNodeContent(ref buffer);

			OnWriteRepositoryNodeChildren(ref buffer);

			buffer.Append("</repository>");
		}

		protected virtual void OnWriteRepositoryNodeAttributes(ref StringBuilder buffer)
		{

		}

		protected virtual void OnWriteRepositoryNodeContent(ref StringBuilder buffer)
		{
			// Unlike the other text nodes, the repository is wrapped in a CDATA section by
			// xmlEncode instead of being entity-escaped.
			buffer.Append(xmlEncode(m_sRepository));
		}

		protected virtual void OnWriteRepositoryNodeChildren(ref StringBuilder buffer)
		{

		}

		protected virtual void OnWriteUserNode(ref StringBuilder buffer)
		{
			buffer.Append("<user ");

			OnWriteUserNodeAttributes(ref buffer);

			buffer.Append(">");

			OnWriteUserNodeContent(ref buffer);

			OnWriteUserNodeChildren(ref buffer);

			buffer.Append("</user>");
		}

		protected virtual void OnWriteUserNodeAttributes(ref StringBuilder buffer)
		{

		}

		protected virtual void OnWriteUserNodeContent(ref StringBuilder buffer)
		{
			buffer.Append(SecurityElement.Escape(m_sUser));
		}

		protected virtual void OnWriteUserNodeChildren(ref StringBuilder buffer)
		{

		}

		protected virtual void OnWriteDescriptionNode(ref StringBuilder buffer)
		{
			buffer.Append("<description ");

			OnWriteDescriptionNodeAttributes(ref buffer);

			buffer.Append(">");

			OnWriteDescriptionNodeContent(ref buffer);

			OnWriteDescriptionNodeChildren(ref buffer);

			buffer.Append("</description>");
		}

		protected virtual void OnWriteDescriptionNodeAttributes(ref StringBuilder buffer)
		{

		}

		protected virtual void OnWriteDescriptionNodeContent(ref StringBuilder buffer)
		{
			buffer.Append(SecurityElement.Escape(m_sDescription));
		}

		protected virtual void OnWriteDescriptionNodeChildren(ref StringBuilder buffer)
		{

		}

		protected virtual void OnWriteParametersNode(ref StringBuilder buffer)
		{
			buffer.Append("<parameters ");

			OnWriteParametersNodeAttributes(ref buffer);

			buffer.Append(">");

			OnWriteParametersNodeContent(ref buffer);

			OnWriteParametersNodeChildren(ref buffer);

			buffer.Append("</parameters>");
		}

		protected virtual void OnWriteParametersNodeAttributes(ref StringBuilder buffer)
		{
		}

		protected virtual void OnWriteParametersNodeContent(ref StringBuilder buffer)
		{
		}

		/// <summary>
		/// Hook that parameter-carrying subclasses override; they call this base first and then
		/// append their own elements.
		/// </summary>
		protected virtual void OnWriteParametersNodeChildren(ref StringBuilder buffer)
		{

		}
		#endregion
		
		#region Command's Result Accessors

		/// <summary>
		/// Get the status of the command after execution. 
		/// </summary>
		public CommandStatus Status
		{
			get
			{
				return _result.Status;
			}
		}

		/// <summary>
		/// Get the result status of the last command execution as an XML document.
		/// </summary>
        public string StatusXml
        {
            get { return _result.RawXml; }
        }

		/// <summary>
		/// Get the command's execution error description.
		/// </summary>
		public string ErrorDescription
		{
			get
			{
				return _result.GetCombinedErrors();
			}
		}

		/// <summary>
		/// Passes the whole XML text to the wrapper stored under the session key MISOVWEBWrapper;
		/// the wrapper fills text and data results by reference and returns the status string. The
		/// finally block assigns all outputs even when the call throws, with a null status turned
		/// into an empty string.
		/// </summary>
		protected virtual void Execute(out string sStatusResult, out string sTextResult, out object dataResult)
		{
			string xmlCommand = Xml;
			string sStatus = string.Empty;
			string sTxtResult = string.Empty;
			object oResult = null;

			try
			{
				var wrapper = System.Web.HttpContext.Current.Session["MISOVWEBWrapper"] as MISOVWEBWrapper;
				
				sStatus = wrapper.ExecuteCommand(xmlCommand, ref sTxtResult , ref oResult);
			}
			finally 
			{
			    sTextResult = sTxtResult;
				dataResult = oResult;
				sStatusResult = sStatus == null ? string.Empty : sStatus;
			}
		}
		#endregion	

		/// <summary>
		/// Out arguments write straight into status, so the finally block loads whatever the
		/// protected Execute set, an empty string if the wrapper call threw, and the exception
		/// still propagates after the load.
		/// </summary>
		public void Execute(out string sTextResult, out object dataResult)
		{
			string status = null;
			try
			{
				Execute(out status, out sTextResult, out dataResult);
			}
			finally
			{
				_result.Load(status);
			}

		}

		/// <summary>
		/// Status is read only after the run, so it reflects the result just loaded.
		/// </summary>
		public void Execute(out string sTextResult, out CommandStatus status)
		{
			Execute(out sTextResult);
			status = Status;
		}

		public void Execute(out string sTextResult)
		{
			object oResult;
			Execute(out sTextResult, out oResult);
		}

		public void Execute()
		{
			string sResult = string.Empty;
			Execute(out sResult);
		}

		/// <summary>
		/// Wraps the value in a CDATA section and splits any ]]&gt; so it cannot close the section
		/// early: a]]&gt;b becomes &lt;![CDATA[a]]]]&gt;&lt;![CDATA[&gt;b]]&gt;, and null yields an
		/// empty section.
		/// </summary>
		public static string toCDATA(string value)
		{			
			if (value == null)
			{
				return "<![CDATA[]]>";
			}

			return "<![CDATA[" + value.Replace("]]>", "]]]]><![CDATA[>") +"]]>";
		}

		/// <summary>
		/// Returns the toCDATA form unchanged; the repository node is written through it.
		/// </summary>
		public static string xmlEncode(string value)
		{
			string sResult = toCDATA(value);
			return sResult;
		}
	}
}

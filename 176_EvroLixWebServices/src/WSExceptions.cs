/*
 * Defines the exceptions the web services throw, all derived from WSException. Each subclass
 * stores the names or user text given to its constructor. It then overrides Message to build the
 * text from a resource string each time Message is read, so the subclasses never show the base
 * message. Only COSGetSsoProvidersException passes an inner exception to the base, and it inspects
 * that inner exception's type and error number to choose a more specific resource string.
 */
using System;

namespace EvroLix.WebServices
{
    /// <summary>
    /// Overrides nothing, so a plain WSException reports the default Exception message.
    /// </summary>
    public class WSException : Exception
    {        
        /// <summary>
        /// Internal, so only this assembly can wrap an inner exception. The base message is left
        /// empty because the subclasses supply their own text through Message.
        /// </summary>
        internal WSException(Exception innerException)
            : base(String.Empty, innerException)
        {
        }
        
        public WSException() 
            : base()
        {
        }
    }

    public class WebHostExecuteCommandException : WSException
    {
        public WebHostExecuteCommandException() { }
        public override string Message
        {
            get { return Resources.Strings.Ex_WebHostExecuteCommandException; }
        }
    }

    public class MISOVWEBDCOMCreationException : WSException
	{
		public MISOVWEBDCOMCreationException() {}
		public override string Message
		{
            get { return Resources.Strings.Ex_MISOVWEBDCOMCreationException; }
		}
	}
	
	public class COSRootLoginException : WSException
	{		
		public COSRootLoginException() {}
		public override string Message
		{
            get { return Resources.Strings.Ex_COSRootLoginException; }
        }
	}

    public class COSGetSsoProvidersException : WSException
    {
        private string m_strCosName;
        /// <summary>
        /// The source exception becomes InnerException, which the Message getter inspects. A null
        /// source is allowed and yields the generic text.
        /// </summary>
        public COSGetSsoProvidersException(string cosName, Exception sourceException)
            : base(sourceException)
        {
            this.m_strCosName = cosName;
        }
        public override string Message
        {

            get
            {
                // This generic text with the COS name is the result for every path that does not
                // choose something more specific.
                string returnMessage = string.Format(Resources.Strings.Ex_COSGetSsoProvidersException, m_strCosName);
                
                // determine and display more precisely what went wrong
                if (this.InnerException == null)
                {
                    return returnMessage;
                }

                try
                {
                    // An exact type comparison, so a subclass of that exception type does not
                    // match and falls through to the else branch.
                    if (this.InnerException.GetType() == typeof(AlnoLix.Tools.DWCoreNotSupportedDatabaseVersionException))
                    {
                        returnMessage = string.Format(Resources.Strings.Ex_COSGetSsoProvidersException_InvalidSchema, m_strCosName);
                    }
                    else
                    {
                        // The error number is two levels down, on the inner exception's own inner
                        // exception. If that object is of another type, the cast throws and the
                        // catch below keeps the generic text.
                        AlnoLix.Tools.DWCoreException exc = (AlnoLix.Tools.DWCoreException)this.InnerException.InnerException;
                        if (exc == null)
                        {
                            return returnMessage;
                        }
                        // ErrorNumber 1604 picks the deleted-database text and 2000 the
                        // server-not-running text, both with the COS name. 1600 shows the inner
                        // message alone, and 1602 shows a fixed text without the name. Any other
                        // number appends a space and the inner message to the generic text.
                        switch (exc.ErrorNumber)
                        {
                            case 1604: returnMessage = string.Format(Resources.Strings.Ex_COSGetSsoProvidersException_DeletedCosDb, m_strCosName);
                                break;

                            case 2000: returnMessage = string.Format(Resources.Strings.Ex_COSGetSsoProvidersException_DbServerNotRunning, m_strCosName);
                                break;

                            case 1600: returnMessage = exc.Message;
                                break;

                            case 1602: returnMessage = Resources.Strings.Ex_COSGetSsoProvidersException_InvalidServerCredentials;
                                break;

                            default:
                                returnMessage = returnMessage + " " + exc.Message;
                                break;
                        }
                    }
                }
                catch (Exception)
                {
                }

                // Any exception raised while choosing the text is swallowed above, so the getter
                // returns whatever returnMessage held at that point and does not throw.
                return returnMessage;
            }
        }
    }
	

    public class LoginCannotConnectToDBException : WSException
    {
        public LoginCannotConnectToDBException() { }
        public override string Message
        {
            get
            {
                return string.Format(Resources.Strings.Ex_LoginCannotConnectToDBException);
            }
        }
    }

   
    public class COSGetProjectsException : WSException
    {
        private string m_strCosName;
        /// <summary>
        /// Unlike the SSO provider exception, this one keeps no inner exception, so only the COS
        /// name reaches the message.
        /// </summary>
        public COSGetProjectsException(string cosName)
        {
            this.m_strCosName = cosName;
        }
        public override string Message
        {
            get
            {
                return string.Format(Resources.Strings.Ex_COSGetProjectsException, m_strCosName);
            }
        }
    }

    public class COSGetReportCatalogsException : WSException
    {
        private string m_strCosName;
        private string m_strProjectName;

        /// <summary>
        /// Both names go into the resource string in argument order: COS name first, then project
        /// name.
        /// </summary>
        public COSGetReportCatalogsException(string cosName, string projectName)
        {
            this.m_strCosName = cosName;
            this.m_strProjectName = projectName;
        }
        public override string Message
        {
            get
            {
                return string.Format(Resources.Strings.Ex_COSGetReportCatalogsException, m_strCosName, m_strProjectName);
            }
        }
    }

	public class COSRootLogoutException : WSException
	{
		public COSRootLogoutException() {}
		public override string Message
		{
            get { return string.Format(Resources.Strings.Ex_COSRootLogoutException); }
		}
	
		
	}

    public class CannotChangePasswordException : WSException
	{
        private string m_strUserMessage;
		/// <summary>
		/// The user text is inserted into this exception's resource string. The exceptions that
		/// follow use the same pattern, each with its own resource string.
		/// </summary>
		public CannotChangePasswordException(string userMessage) 
		{
			this.m_strUserMessage = userMessage;
		}
		public override string Message
		{
            get { return string.Format(Resources.Strings.Ex_CannotChangePasswordException, m_strUserMessage); }
		}
    }

    public class CannotGetBusinessDatabasesException : WSException
    {
        private string m_strUserMessage;
        public CannotGetBusinessDatabasesException(string userMessage)
        {
            this.m_strUserMessage = userMessage;
        }
        public override string Message
        {
            get { return string.Format(Resources.Strings.Ex_CannotGetBusinessDatabasesException, m_strUserMessage); }
        }
    }

    public class CannotGetFailedDatabasesException : WSException
    {
        private string m_strUserMessage;
        public CannotGetFailedDatabasesException(string userMessage)
        {
            this.m_strUserMessage = userMessage;
        }
        public override string Message
        {
            get { return string.Format(Resources.Strings.Ex_CannotGetFailedDatabasesException, m_strUserMessage); }
        }
    }

    public class CannotChangeBusinessDatabasePasswordsException : WSException
    {
        private string m_strUserMessage;
        public CannotChangeBusinessDatabasePasswordsException(string userMessage)
		{
            this.m_strUserMessage = userMessage;
		}
		public override string Message
		{
            get { return string.Format(Resources.Strings.Ex_CannotChangeBusinessDatabasePasswordsException, m_strUserMessage); }
		}
    }

    public class CannotChangeTempBusinessDatabasePasswordsException : WSException
    {
        private string m_strUserMessage;
        public CannotChangeTempBusinessDatabasePasswordsException(string userMessage)
        {
            this.m_strUserMessage = userMessage;
        }
        public override string Message
        {
            get { return string.Format(Resources.Strings.Ex_CannotChangeTempBusinessDatabasePasswordsException, m_strUserMessage); }
        }
    }

	public class LogoutFailedException : WSException
	{
		private string m_strUserMessage;
		public LogoutFailedException(string userMessage) 
		{
			this.m_strUserMessage = userMessage;
		}
		public override string Message
		{
            get { return string.Format(Resources.Strings.Ex_LogoutFailedException, m_strUserMessage); }
		}
	}   

    public class ExportToExcelFailedException : WSException
    {
        private string m_strUserMessage;
        public ExportToExcelFailedException(string userMessage) 
        {
            this.m_strUserMessage = userMessage;
        }
        public override string Message
        {
            get { return string.Format(Resources.Strings.Ex_ExportToExcelFailedException, m_strUserMessage); }
        }
    }

    public class SetPickedElementsIntoListFailedException : WSException
    {
        private string m_strUserMessage;
        public SetPickedElementsIntoListFailedException(string userMessage)
        {
            this.m_strUserMessage = userMessage;
        }
        public override string Message
        {
            get { return string.Format(Resources.Strings.Ex_SetPickedElementsIntoListFailedException, m_strUserMessage); }
        }
    }
	
}

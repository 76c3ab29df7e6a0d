using System;
using System.Globalization;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml;
using System.Web;
using EvroLix.WebServices.Commands;

namespace EvroLix.WebServices
{
	/// <summary>
	/// Encapsulates all TORVODEX OV Command function calls in methods
	/// </summary>
	public class MISOVWEBWrapper
	{
        #region Attributes
        /// <summary>MISOVWEB COM-interface object</summary>
        /// <remarks>
        /// This new all-through available attribute was introduced to prevent single-object-per-
        /// session behaviour of the MISOVWEB COM-object as MISOVWEBWrapper instances are created
        /// per web page request.
        /// </remarks>
        private EvroLix.InteropWebHost.DocumentClass _refTorvodexOvWebDocumentObject;

        /// <summary>
        /// String buffer used to store the result xml for the last ov command
        /// </summary>
        private string _strCommandResult;
        #endregion

        #region Methods
        /// <summary>
        /// Excecutes the given command node
        /// </summary>
        /// <remarks>
		/// Excecutes the given commex. In contrary to the overload of this method the command (<code>XmlNode </code>)
		/// is wirtten into the method signature given, instead of supplying a <code>[ref] </code>keyword.The
		/// RefParams as well as the RefHtml parameter wont be supplied back to the Caller.
        /// </remarks>
		/// <returns>
		/// Query results, if there are any
		/// </returns>
		/// <param name="cmdNode">Command to execute (XmlNode)</param>
        /// <exception cref="MISOVWEBDCOMCreationException">
        /// Thrown when the MS DCOM object could not be created appropiately.
        /// </exception>
        /// <exception cref="WebHostExecuteCommandException">
        /// Thrown when a error occured during exectuion of the <code>Document.Execute(...)</code> method.
        /// </exception>
		public string ExecuteCommand( XmlNode cmdNode)
		{
			// Execute assigns both out values, so these initial values only satisfy the ref
			// signature and are discarded.
			string sRefHtml = string.Empty;
			object oRefParams = null;
			return ExecuteCommand(cmdNode.OuterXml, ref sRefHtml,ref oRefParams);
		}

		/// <summary>
		/// Excecutes the given commex. In addition to the method overlaod not containing a ref parameter list,
		/// this method supplies back  and returns the RefHTML as well as the Refparams as well as the
		/// command result string.
		/// </summary>
		/// <param name="cmdNode">Command to execute</param>
		/// <param name="refHtmlResult">HTML returned by TORVODEX OV Web <code>Document.Execute(...)</code> method
		/// <para>Must be declared with <code>ref</code> keyword</para></param>
		/// <param name="refHtmlParams">Additional HTMl string representing OV sheet sepcfic control positioning etc. not yet
		/// used an reserved for future use.</param>
		/// <returns>Query result =-xml</returns>
		/// <exception cref="MISOVWEBDCOMCreationException"/>
		/// <exception cref="WebHostExecuteCommandException"/>
		public string ExecuteCommand(XmlNode cmdNode, ref string refHtmlResult, ref object refHtmlParams)
		{
			return ExecuteCommand(cmdNode.OuterXml,ref refHtmlResult,ref refHtmlParams);
		}

		/// <summary>
		/// Destroys the OV Window Document instance
		/// </summary>
		public void EndMISOVWEB(string sessionID, WindowsIdentity identity)
        {
			// Nothing was ever created for this session, so there is nothing to log out or
			// release; the session counter is not decremented in this case.
			if(_refTorvodexOvWebDocumentObject == null)
				return;

			// Declared outside the try so the finally block can always undo an impersonation that
			// did succeed.
			WindowsImpersonationContext impersonationContext = null;
			try
			{
				LogOutCommand logoutCommand = null;
				try
				{
					// A failure to build the logout command is only logged; the engine is still
					// released below.
					logoutCommand = new LogOutCommand(sessionID);
				}
				catch (Exception exc)
				{
					Log.WriteDebug(string.Format("MISOVWEBWrapper.EndMISOVWEB(): new LogOutCommand() raised Exception={0}", exc));
				}
				if(logoutCommand != null)
				{
					// we are now switching the impersonation context if TORVODEX is to be run under a specific account
					WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent();
					// Impersonates only when a different identity object was passed in; if
					// impersonation fails, logout still runs under the current identity.
					if( identity != null &&
						!object.ReferenceEquals(identity, currentIdentity) )
					{
						try
						{
							Log.WriteDebug(string.Format("Trying to manually impersonate session '{0}' as User '{1}' for logoff.", (sessionID ?? "?"), identity.Name));
							impersonationContext = identity.Impersonate();
						}
						catch (Exception)
						{
							Log.WriteDebug("Failed to manually impersonate session for logoff.");
						}
					}

					try
					{
						string dummyHtml = string.Empty;
						object dummyOleObj = null;
						// Logout failures are swallowed so that the empty command and the COM
						// release still happen.
						ExecuteCommand(logoutCommand.Xml, ref dummyHtml, ref dummyOleObj);
						Log.WriteDebug("MISOVWEBWrapper.EndMISOVWEB(): logoutCommand.Execute() succeeded!");
					}
					catch (Exception exc)
					{
						Log.WriteDebug(string.Format("MISOVWEBWrapper.EndMISOVWEB(): logoutCommand.Execute() failed! Exception={0}", exc));
					}
				}

				//dispose services to database
				try
				{
					string dummyHtml = string.Empty;
					object dummyOleObj = null;
					// An empty command string is sent as the final call before release; its
					// failure is logged and ignored.
					ExecuteCommand(string.Empty, ref dummyHtml, ref dummyOleObj);
					Log.WriteDebug("MISOVWEBWrapper.EndMISOVWEB(): ExecuteCommand(\"\", ref sHtmlResult, ref oHtmlParams) succeeded!");
				}
				catch (Exception exc)
				{
					Log.WriteDebug(string.Format("MISOVWEBWrapper.EndMISOVWEB(): ExecuteCommand(\"\", ref sHtmlResult, ref oHtmlParams) failed! Exception={0}", exc));
				}

				try
				{
					// Decrements the reference count to COM content class instance for the slave worker thread to zero. (NOTE: Must be done)
					// This cause to COM content class instance to to be removed from memory

					// this 'fix' is needed as MISOV-WEB sometimes seems to add additional release counters (due to references?)
					// see http://support.microsoft.com/Default.aspx?scid=kb;EN-US;301238
					Int32 nRefCount = Marshal.ReleaseComObject(_refTorvodexOvWebDocumentObject);
					Log.WriteDebug(string.Format("MISOVWEBWrapper.EndMISOVWEB(): First Marshal.ReleaseComObject() returned nRefCount={0}", nRefCount.ToString(CultureInfo.InvariantCulture)));
					// ReleaseComObject returns the remaining count, so this loop releases until
					// the count reaches zero and the engine object can be freed, however many
					// references were taken.
					while (nRefCount > 0)
					{
						nRefCount = Marshal.ReleaseComObject(_refTorvodexOvWebDocumentObject);
						Log.WriteDebug(string.Format("MISOVWEBWrapper.EndMISOVWEB(): Second Marshal.ReleaseComObject() returned nRefCount={0}", nRefCount.ToString(CultureInfo.InvariantCulture)));
					}
					Log.WriteInfo(LogIDs.MISOVWEB_ReleaseCOMObject_Succeeded);
				}
				catch (Exception exc)
				{
					Log.WriteError(LogIDs.MISOVWEB_ReleaseCOMObject_Failed, exc.ToString());
				}
			}
			catch (Exception exc)
			{
				Log.WriteDebug(string.Format("MISOVWEBWrapper.EndMISOVWEB(): caught Exception={0}", exc));
			}
			finally
			{
				// Cleared in finally so that IsMISOVWEBAlive reports false and the next
				// ExecuteCommand creates a new engine even after a failed release.
				_refTorvodexOvWebDocumentObject = null;

				// Runs once per call that had an engine object, whether or not logout and release
				// succeeded.
				TORVODEXConnector.DecrementSessionCount();

				// we always have to revert back to the original context!
				if(impersonationContext != null)
				{
					// Undo must run before the identity is disposed; otherwise the thread would
					// keep the user's identity.
					impersonationContext.Undo();
					impersonationContext.Dispose();
				}
				// The passed-in identity is disposed here, so the caller must not use it after
				// this call.
				if(identity != null)
					identity.Dispose();
			}
		}

        /// <summary>
        /// Excecutes the given command string.
        /// </summary>
        /// <param name="command">
        /// Command to execute - can be an arbitrary string, the "ov_command" tag must be enclosed. 
        /// </param>
        /// <param name="refHtmlResult">HTML returned by TORVODEX OV Web <code>Document.Execute(...)</code> method</param>
        /// <param name="refHtmlParams">HTMl string representing OV sheet sepcfic control positioning etc. reserved for future use.</param>
        /// <exception cref="MISOVWEBDCOMCreationException">
        /// Thrown when the MS DCOM object could not be created appropiately.
        /// </exception>
   		/// <exception cref="WebHostExecuteCommandException">
		/// Thrown when a error occured during exectuion of the <code>Document.Execute(...)</code> method.
		/// </exception>
        /// <returns>MISOVBWEB Xml result list as a string</returns>
        public string ExecuteCommand(string command,  ref string refHtmlResult, ref object refHtmlParams)
        {
            // Reset first so a failed Execute does not leave the previous result for
            // UpdateReportLanguage or later readers.
            _strCommandResult = string.Empty;
            //if we have an MISOVWEBDocument we will execute it and retrieve the command results
            //-------------------------------------------------
            //v2005.1 - if MISOVWEB-Document is not available -> create it
            //additional check needed as we could also need to create the new ..DocumentClass
            //instance if the asp.NET thread (apartment?) was recycled (even if the app/session-pool was not recycled, too).
            //NOTE: additional member variable (but method parameter) needed to store the
            //       strings returned from OV-Web
            if( _refTorvodexOvWebDocumentObject == null )
            {
                try
                {
                    using (Log.WriteTimed(LogIDs.OVCommandExecutionTime, "Creating MISOVWEB.DocumentClass."))
                    {
                        //B-43.27 Anzeige der DCOM Aufgaben zu Debug-Zwecken
                        Log.WriteDebug("DCOM creation - current identity: " + GetCurrentIdentityDebugInformation());

                        // The engine object is created lazily on the first command and then reused
                        // for every later command on this wrapper, until EndMISOVWEB clears it.
                        _refTorvodexOvWebDocumentObject = new EvroLix.InteropWebHost.DocumentClass();
                        Log.WriteInfo(LogIDs.MISOVWEB_DocumentClass_Creation_Succeeded);
                        // B-43.95
                        //Initial logon-scenario weak point (missing caching!)
                        //We don't have a title at this point, so instead of using the OV5.2TORVODEXSessionCache we proceed with the original way
                        //Save WindowsIdentity to current HttpSession
                        WindowsIdentity wi = WindowsIdentity.GetCurrent();
                        // Stores the identity that created the engine object in the session,
                        // presumably for a later logoff under it; this needs a live HttpContext
                        // with session state, or creation fails with
                        // MISOVWEBDCOMCreationException.
                        HttpContext.Current.Session["WindowsIdentity"] = wi;
                    }
                }
                catch (Exception exc)
                {
                    //log
                    Log.WriteError(LogIDs.MISOVWEB_DocumentClass_Creation_Failed, exc.ToString());
                    //cancel processing
                    throw new MISOVWEBDCOMCreationException();
                }
            }

            //execute command
            using (Log.WriteTimed(LogIDs.OVCommandExecutionTime, "Executing web command."))
            {
                try
                {
                    // log
                    try
                    {
                        // An empty string means no masking applied, and the raw command is logged
                        // instead.
                        string loggedCommand = "";
                        // when the command contains login data we must not log the password
                        if (Regex.IsMatch(command, "ov_command id=\"Login\""))
                            loggedCommand = Regex.Replace(command, "<password>.*<\\/password>", "<password>********</password>");
                        else if (Regex.IsMatch(command, "ov_command name=\"ChangePassword\""))
                        {
                            loggedCommand =
                                Regex.Replace(command, "<old_password>.*<\\/old_password>", "<old_password>********</old_password>");
                            loggedCommand =
                                Regex.Replace(loggedCommand, "<new_password>.*<\\/new_password>", "<new_password>********</new_password>");
                            loggedCommand =
                                Regex.Replace(loggedCommand, "<confirmed_password>.*<\\/confirmed_password>", "<confirmed_password>********</confirmed_password>");
                        }
                        else if (Regex.IsMatch(command, "ov_command name=\"ChangeAliasPasswords\"")
                            || Regex.IsMatch(command, "ov_command name=\"ChangeTmpAliasPasswords\""))
                        {
                            loggedCommand =
                                Regex.Replace(command, "<old_password>.*<\\/old_password>", "<old_password>********</old_password>");
                            loggedCommand =
                                Regex.Replace(loggedCommand, "<new_password>.*<\\/new_password>", "<new_password>********</new_password>");
                            loggedCommand =
                                Regex.Replace(loggedCommand, "<confirmed_password>.*<\\/confirmed_password>", "<confirmed_password>********</confirmed_password>");
                            loggedCommand =
                                Regex.Replace(loggedCommand, "<store_password>.*<\\/store_password>", "<store_password>********</store_password>");
                        }
                        Log.WriteInfo(LogIDs.MISOVWEBCommandIsSent, loggedCommand == ""  ? command : loggedCommand  );
                    }
                    catch (Exception exc)
                    {
                        // A masking failure only skips the log entry; it never stops the command
                        // from running.
                        Log.WriteDebug("Filter password in ov_command failed:" + exc);
                    }
                    // end log
                    // execute command - NOTE: As we have session scope we don't have to create
                    // u.U. the DCOM-component again before each usage!!
                    // 1st out-parameter can contain additional XML-results, 2nd can contain format/others
                    Log.WriteDebug("DCOM call - current identity: " + GetCurrentIdentityDebugInformation());

                    // Both result strings are out parameters, so whatever the caller passed in is
                    // overwritten.
                    _refTorvodexOvWebDocumentObject.Execute(command, out _strCommandResult, out refHtmlResult, out refHtmlParams);
                    Log.WriteInfo(LogIDs.MISOVWEBCommandIsReceived, _strCommandResult);

                    //B-43.95 clean up and finalize - extracted method
                    //Important session variables updated
                    UpdateReportLanguage();
                }
                catch (Exception exc)
                {
                    Log.WriteInfo(LogIDs.MISOVWEBCommandException, exc.ToString());
                    // The original exception is logged above but not passed on; callers only see
                    // WebHostExecuteCommandException.
                    throw new WebHostExecuteCommandException();
                }
            }

            //return the query result
            return _strCommandResult;
        }

        // ReportLanguage XML element
        protected void UpdateReportLanguage()
        {
            try
            {

                TORVODEXSessionVariables torvodexSessionVaribles = TORVODEXSessionVariables.Instance;

                if (torvodexSessionVaribles == null)
                    return;

                // Reads the result of the last Execute, so this method must run right after it.
                string commandResult = _strCommandResult;

                if (string.IsNullOrEmpty(commandResult))
                    return;

                // Singleline lets the element span line breaks, and the lazy quantifier stops at
                // the first closing tag.
                MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(commandResult,
                    @"<ReportLanguage>.*?</ReportLanguage>",
                    RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);

                if (matches.Count <= 0)
                    return;

                Match firstMatch = matches[0];

                // Inner text of the match: for "<ReportLanguage>1031</ReportLanguage>", posStart
                // is 16 and posEnd is 20, giving "1031".
                int posStart = firstMatch.Value.IndexOf('>') + 1;
                int posEnd = firstMatch.Value.LastIndexOf('<');

                // An empty element, as in "<ReportLanguage></ReportLanguage>", gives equal
                // positions and leaves the language unchanged.
                if (posEnd <= posStart)
                    return;

                string lcIDstr = firstMatch.Value.Substring(posStart, posEnd - posStart);
                // The value is read as a numeric culture identifier; a non-numeric or unknown
                // value throws and is ignored by the catch below.
                int locID = int.Parse(lcIDstr);

                CultureInfo ci = CultureInfo.GetCultureInfo(locID);

                torvodexSessionVaribles.CurrentTorvodexConnector.ReportLanguage = ci;

            }
            catch (Exception)
            {
                //do nothing
            }
        }

        //B-43.27 Anzeige der DCOM Aufgaben zu Debug-Zwecken
        private string GetCurrentIdentityDebugInformation()
        {
            WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent();
            String currentIdentityName = currentIdentity != null ? currentIdentity.Name : "<still unknown>";

            string threadID =
                        Thread.CurrentThread.ManagedThreadId.ToString(CultureInfo.InvariantCulture);

            return currentIdentityName + ", Thread: " + threadID + ".";
        }

        /// <summary>
        /// Accessor property for entire MISOVWEB component
        /// </summary>
        /// <value>MISOVWEB available?</value>
        public bool IsMISOVWEBAlive
        {
            get
            {
                // True only between engine creation and EndMISOVWEB; this does not check whether
                // the COM server still responds.
                if (_refTorvodexOvWebDocumentObject != null)
                    return true;
                else
                    return false;
            }
        }
        #endregion
	}
}

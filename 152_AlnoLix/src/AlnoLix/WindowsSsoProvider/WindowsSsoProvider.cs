/*
 * Implements the Windows single sign-on provider. Init stores the raw parameter string and the
 * credentials, and decodes the domain, access bitfield and show-users flag through Parameters. The
 * lookup methods GetUserGroups, GetGroupUsers, IsValid and GetCurrentUser check the member's
 * provider type, choose connection credentials through ConnectInfo, query the directory via
 * HelperClass, and trace their inputs and results. Init must run first, because every lookup reads
 * the fields it sets. Traces pass through the ILog methods to the virtual WriteSsoProviderLog,
 * which does nothing here; the WindowsSsoProviderLog subclass overrides it to raise its WriteLog
 * event.
 */
using System;
using AlnoLix.LogAPI;
using AlnoLix.SsoProvider;

namespace AlnoLix.WindowsSsoProvider
{
	/// <summary>
	/// AlnoLix.WindowsSso provider component.
	/// </summary>
	public class WindowsSsoProvider : ISsoProvider, ISsoProviderBase, ILog
	{
		#region internal members

		/// <summary>
		/// classname
		/// </summary>
		internal const string
			CLASSNAME = "AlnoLix.WindowsSsoProvider.WindowsSsoProvider";

		/// <summary>
		/// global resource manager
		/// </summary>
		private EmbeddedStringResourceManager m_refStringResource = null;

		/// <summary>
		/// parameter definition
		/// </summary>
		private string m_Parameter = null;

		/// <summary>
		/// user name
		/// </summary>
		private string m_Username = null;

		/// <summary>
		/// password
		/// </summary>
		private string m_Password = null;

		/// <summary>
		/// The default domain or server that you want to validate against.
		/// </summary>
		private string m_GlobalPDC = null;

		/// <summary>
		/// bitfield value of authentication types
		/// </summary>
		private int m_AuthenticationTypes = 0;

		/// <summary>
		/// Copied from Parameters.ShowUsers in Init. While it is false, GetGroupUsers returns an
		/// empty array without querying anything.
		/// </summary>
		private bool m_ShowUsers = false;
		
		#endregion

		#region public members

		/// <summary>
		/// Constructor.
		/// </summary>
		public WindowsSsoProvider()
		{
			// write trace
			LOG(
				LogID.CreateSsoProviderObject,
				LogLevelType.Debug,
				CLASSNAME + ".ctor");

			// create StringResourceManager
			m_refStringResource = new EmbeddedStringResourceManager(
				"AlnoLix.WindowsSsoProvider.Resource", "");

		}
		#endregion
		#region ISsoProviderBase members

		/// <summary>
		/// Each lookup method compares the incoming member's ProviderType with this GUID and throws
		/// InvalidProviderTypeException when they differ.
		/// </summary>
		Guid ISsoProviderBase.ProviderType
		{
			get { return SsoDefinition.WindowsSsoProviderType; }
		}

		Guid ISsoProviderBase.ProviderUserType
		{
			get{ return SsoDefinition.WindowsSsoProviderUserType; }
		}

		Guid ISsoProviderBase.ProviderGroupType
		{
			get { return SsoDefinition.WindowsSsoProviderGroupType; }
		}

		string ISsoProviderBase.AdditionalParameterDefinition()
		{
			// Returns null because this provider declares no additional parameter definition.
			return null;
		}

		bool ISsoProviderBase.Init(
			string Parameters,
			string UserName,
			string Password,
			string[] AdditionalParameters)
		{

			// Set when any of the three inputs is non-null. It only decides which of the two trace
			// forms is written.
			bool dataexist = false;

			// analyze parameter
			string paramstr = string.Empty;
			if (Parameters != null)
			{
				dataexist = true;
				// Parameters are traced after MaskPassword. The password itself is reduced to the
				// fixed '<password:yes>' marker.
				paramstr = string.Format("<parameter:{0}>", MaskPassword(Parameters));
			}

			// analyze USERNAME
			string usernamestr = string.Empty;
			if (UserName != null)
			{
				dataexist = true;
				usernamestr = string.Format("<user:{0}>", UserName);
			}

			// analyze PASSWORD
			string passwordstr = string.Empty;
			if (Password != null)
			{
				dataexist = true;
				// mask password
				passwordstr = string.Format("<password:yes>");
			}

			// check values
			if (!dataexist)
			{
				// write trace
				LOG(
					LogID.CreateSsoProviderObject,
					LogLevelType.Info,
					CLASSNAME + ".Init <no param>"
				);
			}
			else
			{
				// write trace
				LOG(
					LogID.CreateSsoProviderObject,
					LogLevelType.Info,
					CLASSNAME + ".Init",
					paramstr,
					usernamestr,
					passwordstr
				);
			}

			// save values
			m_Parameter = Parameters;
			m_Username = UserName;
			m_Password = Password;
			// A null parameter string leaves every decoded field at its default: Access null,
			// Domain null and ShowUsers false.
			Parameters parameters = new Parameters(m_Parameter);
			// Convert.ToInt16 turns a null Access into 0. A non-numeric or out-of-range Access
			// throws, and the exception leaves Init because Init has no try block.
			m_AuthenticationTypes = Convert.ToInt16(parameters.Access);
			m_GlobalPDC = parameters.Domain;
			m_ShowUsers = parameters.ShowUsers;

			// Always reports true; a decoding failure surfaces only as an exception.
			return true;
		}

		/// <summary>
		/// Only writes a trace; the provider keeps nothing open between calls.
		/// </summary>
		void ISsoProviderBase.Close()
		{
			// write trace
			LOG(
				LogID.DestroySsoProviderObject,
				LogLevelType.Info,
				CLASSNAME + ".Close"
			);
		}
		#endregion
		#region ISsoProvider members

		SsoGroup[] ISsoProvider.GetUserGroups(SsoUser User, SsoGroup[] RegisteredGroups)
		{
			bool dataexist = false;

			// show User
			if (User != null)
			{
				dataexist = true;
				// write trace
				LOG(
					LogID.GetUserGroups,
					LogLevelType.Debug,
					CLASSNAME + ".GetUserGroups <param1:" + User.Name + ","
						+ User.Identifier + ","
						+ User.MemberType.ToString() + ","
						+ User.ProviderType + ">"
				);
			}

			// show RegisteredGroups
			int i;
			// The null test sits in the loop condition, so a null RegisteredGroups just skips
			// tracing.
			for (i = 0; RegisteredGroups != null && i < RegisteredGroups.Length; i++)
			{
				dataexist = true;
				// write trace
				LOG(
					LogID.GetUserGroups,
					LogLevelType.Debug,
					CLASSNAME + ".GetUserGroups <param2:" + RegisteredGroups[i].Name + ","
						+ RegisteredGroups[i].Identifier + ","
						+ RegisteredGroups[i].MemberType.ToString() + ","
						+ RegisteredGroups[i].ProviderType + ">"
				);
			}

			// check values
			if (!dataexist)
			{
				// write trace
				LOG(
					LogID.GetUserGroups,
					LogLevelType.Debug,
					CLASSNAME + ".GetUserGroups <no param2>"
				);
			}

			// check values
			try
			{
				// A null User or null RegisteredGroups skips the lookup and reaches the final
				// return null. The same null is returned after any caught exception.
				if ((User != null) && (RegisteredGroups != null))
				{
					// check protocol
					if (User.ProviderType != ((ISsoProviderBase)this).ProviderType)
						throw new InvalidProviderTypeException(
							EmbeddedStringResourceManager.Singleton,
							"InvalidProviderTypeException",
							null);

					// The list is keyed by group name, so results come out sorted by name and each
					// registered group is added at most once. An empty RegisteredGroups never
					// contacts the directory and yields an empty array.
					System.Collections.SortedList resultlist = new System.Collections.SortedList();

					// any group found?
					if (RegisteredGroups.Length > 0)
					{
						// connect info
						string ConnectUsername;
						string ConnectUserPassword;
						string ConnectGlobalPDC;
                        int ConnectAuthTypes;

						ConnectInfo(
							out ConnectUsername,
							out ConnectUserPassword,
							out ConnectGlobalPDC,
                            out ConnectAuthTypes);
                    
						// GetUserMembers from SSO server
						SsoGroup[] membersgroups =
							HelperClass.GetUserMembers(
							this,
							User.ProviderType,
							ConnectGlobalPDC,
							User,
							ConnectUsername,
							ConnectUserPassword,
                            ConnectAuthTypes
							);

						// run through groups and analyze users
						int thisgroup;
						// Each fetched group is first matched to a registered group by Identifier,
						// and only when no identifier matches is it matched by Name. Example:
						// fetched {Id=S1, Name=Sales} against registered {Id=S9, Name=Sales} fails
						// the identifier pass and is added by the name pass.
						for (
							thisgroup = 0;
							thisgroup < membersgroups.Length;
							thisgroup++)
						{

							string theIdentifier =
								membersgroups[thisgroup].Identifier;

							bool fFound = false;

							int physicalgroup;
							// compare Identifier
							for (
								physicalgroup = 0;
								physicalgroup < RegisteredGroups.Length;
								physicalgroup++)
							{
								// compare Identifier
								if (theIdentifier
									== RegisteredGroups[physicalgroup].Identifier)
								{
									// add if not in resultlist
									if (!resultlist
										.Contains(
										RegisteredGroups[physicalgroup].Name))
									{
										resultlist
											.Add(
											RegisteredGroups[physicalgroup].Name,
											RegisteredGroups[physicalgroup]);
									}
									fFound = true;
									break;
								}
							}

							// find by name
							if (!fFound)
							{
								// The name pass is skipped when a group of that name is already in
								// the result, which also keeps SortedList.Add from throwing on a
								// duplicate key.
								string theName = membersgroups[thisgroup].Name;

								// not already found, compare the name
								if (!resultlist.Contains(theName))
								{
									int physicalgroup2;
									for (
										physicalgroup2 = 0;
									    physicalgroup2 < RegisteredGroups.Length;
										physicalgroup2++)
									{
										if (theName
											== RegisteredGroups[physicalgroup2]
												   .Name)
										{
											resultlist
												.Add(
													RegisteredGroups[physicalgroup2]
														.Name,
											    RegisteredGroups[physicalgroup2]);
											break;
										}
									}
								}
							}
						}
					}

					// cast result
					SsoGroup[] resultgroups = new SsoGroup[resultlist.Count];
					int thisResult;
					for (
						thisResult = 0;
						thisResult < resultlist.Count;
						thisResult++)
					{
						// GetByIndex walks the SortedList in key order, so resultgroups is ordered
						// by group name.
						resultgroups[thisResult] =
							(SsoGroup) resultlist.GetByIndex(thisResult);
					}

					if (resultgroups.Length > 0)
					{
						// run throug results
						int j;
						for (j = 0; j < resultgroups.Length; j++)
						{
							dataexist = true;
							// write trace
							LOG(
								LogID.GetUserGroups,
								LogLevelType.Debug,
								CLASSNAME + ".GetUserGroups <result:" + resultgroups[j].Name + ","
									+ resultgroups[j].Identifier + ","
									+ resultgroups[j].MemberType.ToString() + ","
									+ resultgroups[j].ProviderType + ">"
							);
						}
					}
					else
					{
						// write trace
						LOG(
							LogID.GetUserGroups,
							LogLevelType.Debug,
							CLASSNAME + ".GetUserGroups <result: - no group found - >"
						);
					}
					return resultgroups;
				}
			}
			catch (Exception ex)
			{
				// Any failure, including a provider type mismatch, is logged and becomes a null
				// return rather than an exception.
				LOG(ex);
			}
			return null;
		}

		SsoUser[] ISsoProvider.GetGroupUsers(SsoGroup Group, SsoUser[] RegisteredUsers)
		{
			bool dataexist = false;
			
			// show Group
			if (Group != null)
			{
				dataexist = true;
				// write trace
				LOG(
					LogID.GetGroupUsers,
					LogLevelType.Debug,
					CLASSNAME + ".GetGroupUsers <param1:" + Group.Name + ","
						+ Group.Identifier + ","
						+ Group.MemberType.ToString() + ","
						+ Group.ProviderType + ">"
				);
			}

			// show RegisteredUsers
			int i;
			for (i = 0; RegisteredUsers != null && i < RegisteredUsers.Length; i++)
			{
				dataexist = true;
				// write trace
				LOG(
					LogID.GetGroupUsers,
					LogLevelType.Debug,
					CLASSNAME + ".GetGroupUsers <param2:" + RegisteredUsers[i].Name + ","
						+ RegisteredUsers[i].Identifier + ","
						+ RegisteredUsers[i].MemberType.ToString() + ","
						+ RegisteredUsers[i].ProviderType + ">"
				);
			}

			// check values
			if (!dataexist)
			{
				// write trace
				LOG(
					LogID.GetGroupUsers,
					LogLevelType.Debug,
					CLASSNAME + ".GetGroupUsers <no param>"
				);
			}

			// This check runs before the null and provider-type checks, so with ShowUsers off even
			// a null Group yields an empty array, not null.
			if (!m_ShowUsers)
			{
				// write trace
				LOG(
					LogID.GetGroupUsers,
					LogLevelType.Debug,
					CLASSNAME + ".GetGroupUsers : not functional"
				);

				return new SsoUser[0];
			}

			// check values
			try
			{
				// A null Group or null RegisteredUsers returns null. Otherwise the result is built
				// from what the directory returns for the group.
				if ((Group != null) && (RegisteredUsers != null))
				{
					// check protocol
					if (Group.ProviderType != ((ISsoProviderBase) this).ProviderType)
						throw new InvalidProviderTypeException(
							EmbeddedStringResourceManager.Singleton,
							"InvalidProviderTypeException",
							null);

					// connect info
					string ConnectUsername;
					string ConnectUserPassword;
					string ConnectGlobalPDC;
					int ConnectAuthTypes;
                    
					ConnectInfo(
						out ConnectUsername,
						out ConnectUserPassword,
						out ConnectGlobalPDC,
                        out ConnectAuthTypes);
					// GetGroupMembers from SSO server
					SsoUser[] fetched =
						HelperClass.GetGroupMembers(
						this,
						Group.ProviderType,
						ConnectGlobalPDC,
						Group,
						ConnectUsername,
						ConnectUserPassword,
                        ConnectAuthTypes);

					System.Collections
						.SortedList
						found = new System.Collections.SortedList();
					// run through fetched members
					int thisfetched;
					for (
						thisfetched = 0;
						thisfetched < fetched.Length;
						thisfetched++)
					{
						// Keyed by user name, so the result is sorted by name. Two fetched users
						// with the same name make Add throw an ArgumentException, which the catch
						// below turns into a null return.
						found.Add(fetched[thisfetched].Name, fetched[thisfetched]);
					}

					SsoUser[] result = new SsoUser[found.Count];
					int thisresult;
					for (
						thisresult = 0;
						thisresult < found.Count;
						thisresult++)
					{
						result[thisresult] =
							(SsoUser) found.GetByIndex(thisresult);
					}

					if (result.Length > 0)
					{
						// run throug results
						int j;
						for (j = 0; j < result.Length; j++)
						{
							dataexist = true;
							// write trace
							LOG(
								LogID.GetGroupUsers,
								LogLevelType.Debug,
								CLASSNAME + ".GetGroupUsers <result:" + result[j].Name + ","
									+ result[j].Identifier + ","
									+ result[j].MemberType.ToString() + ","
									+ result[j].ProviderType + ">"
							);
						}
					}
					else
					{
						// write trace
						LOG(
							LogID.GetGroupUsers,
							LogLevelType.Debug,
							CLASSNAME + ".GetGroupUsers <result: - no user found - >"
						);
					}
					return result;
				}
			}
			catch (Exception ex)
			{
				LOG(ex);
			}
			return null;
		}

		bool ISsoProvider.IsValid(SsoMember Member)
		{
			bool dataexist = false;
			
			// show Member
			if (Member != null)
			{
				dataexist = true;
				// write trace
				LOG(
					LogID.IsValid,
					LogLevelType.Debug,
					CLASSNAME + ".IsValid <param1:" + Member.Name + ","
						+ Member.Identifier + ","
						+ Member.MemberType.ToString() + ","
						+ Member.ProviderType + ">"
				);
			}

			// check values
			if (!dataexist)
			{
				// write trace
				LOG(
					LogID.IsValid,
					LogLevelType.Debug,
					CLASSNAME + ".IsValid <no param>"
				);
			}

			// init result
			bool theResult = false;

			// check values
			if (Member != null)
			{
				try
				{
					// check protocol
					if (Member.ProviderType != ((ISsoProviderBase)this).ProviderType)
						throw new InvalidProviderTypeException(
							EmbeddedStringResourceManager.Singleton,
							"InvalidProviderTypeException",
							null);

					// analyze member type: group!
					if (Member is SsoGroup)
					{
						// connect info
						string ConnectUsername;
						string ConnectUserPassword;
						string ConnectGlobalPDC;
						int ConnectAuthTypes;

						ConnectInfo(
							out ConnectUsername,
							out ConnectUserPassword,
							out ConnectGlobalPDC,
							out ConnectAuthTypes);
						// Groups and users go through the same HelperClass.IsIdentifierValid call
						// and differ only in the trailing ',group' or ',user' argument.
						theResult = HelperClass.IsIdentifierValid(
							this,
							ConnectGlobalPDC,
							Member.Name,
							Member.Identifier,
							ConnectUsername,
							ConnectUserPassword,
							ConnectAuthTypes,
							",group"
							);
					}

					// analyze member type: user!
					if (Member is SsoUser)
					{
						// connect info
						string ConnectUsername;
						string ConnectUserPassword;
						string ConnectGlobalPDC;
						int ConnectAuthTypes;

						ConnectInfo(
							out ConnectUsername,
							out ConnectUserPassword,
							out ConnectGlobalPDC,
							out ConnectAuthTypes);
						theResult = HelperClass.IsIdentifierValid(
							this,
							ConnectGlobalPDC,
							Member.Name,
							Member.Identifier,
							ConnectUsername,
							ConnectUserPassword,
							ConnectAuthTypes,
							",user"
							);
					}
				}
				catch (Exception ex)
				{
					// A type mismatch or lookup failure is logged and leaves theResult false
					// instead of propagating. A null Member also yields false.
					LOG(ex);
				}
			}

			// write trace
			LOG(
				LogID.IsValid,
				LogLevelType.Debug,
				CLASSNAME + ".IsValid <result:" + theResult.ToString() + ">"
			);

			return theResult;
		}

		/// <summary>
		/// On a normal return ProviderTicket is always null, because this provider issues no
		/// ticket.
		/// </summary>
		SsoUser ISsoProvider.GetCurrentUser(out string ProviderTicket)
		{
			// write trace
			LOG(
				LogID.GetCurrentUser,
				LogLevelType.Debug,
				CLASSNAME + ".GetCurrentUser <no param>"
			);

			// init result
			SsoUser theResult = null;

			// try to get the current user
			try
			{
				// When the stored password equals this fixed marker string, the user is looked up
				// by name alone through GetMember with null credentials. Any other password is
				// passed with the user name to HelperClass.GetCurrentUser.
				if (m_Password != "#AlnoLix.ServerLibrary.SSO$")
                {
                    theResult = 
						HelperClass.GetCurrentUser(
						this,
						((ISsoProviderBase)this).ProviderType ,
						m_GlobalPDC,
						m_Username,
						m_Password,
                        m_AuthenticationTypes);
                } else {
                    // GetMember's result is cast to SsoUser. A member of another type makes the
                    // cast throw, and the catch wraps that like any other failure.
                    theResult = (SsoUser) HelperClass.GetMember(this, ((ISsoProviderBase)this).ProviderType, m_GlobalPDC, m_Username, null,null, m_AuthenticationTypes);
				}

				// no ticket from Windows SSO
				ProviderTicket = null;
			}
			catch(Exception ex)
			{
				// Unlike the other lookups, a failure here is wrapped in a
				// WindowsSsoProviderException with the original as its inner exception, then
				// logged and rethrown, so the caller has to handle it.
				WindowsSsoProviderException theException =
					new WindowsSsoProviderException(
						EmbeddedStringResourceManager.Singleton,
						"CurrentUserException",
						ex);

				LOG(theException);

				// raise exception to client: 
				//	control object in client have to react (login dialog?)
				throw theException;
			}

			bool dataexist = false;
			
			// show theResult
			if (theResult != null)
			{
				dataexist = true;
				// write trace
				LOG(
					LogID.GetCurrentUser,
					LogLevelType.Debug,
					CLASSNAME + ".GetCurrentUser <result:" + theResult.Name + ","
						+ theResult.Identifier + ","
						+ theResult.MemberType.ToString() + ","
						+ theResult.ProviderType + ">"
				);
			}

			// check values
			if (!dataexist)
			{
				// write trace
				LOG(
					LogID.GetCurrentUser,
					LogLevelType.Debug,
					CLASSNAME + ".GetCurrentUser <no result>"
				);
			}

			return theResult;
		}
		#endregion
		#region ILog methods

		/// <summary>
		/// Any exception from building or dispatching the event is swallowed, so a logging failure
		/// does not break the calling operation.
		/// </summary>
		void ILog.LOG(Exception exception)
		{
			// try, don't throw on fail
			try
			{
				// build log event object
				SsoProviderLogEventArgs logevent =
					new SsoProviderLogEventArgs(exception);

				// fire log event
				WriteSsoProviderLog(logevent);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// These internal wrappers let the class call its explicitly implemented ILog methods
		/// without casting at every call site.
		/// </summary>
		internal void LOG(Exception exception)
		{
			((ILog) this).LOG(exception);
		}

		/// <summary>
		/// The logType argument is not forwarded: the event is created with LogLevelType.Info and
		/// the LogID as an int.
		/// </summary>
		void ILog.LOG(LogID logId, LogLevelType logType, params string[] Text)
		{
			// try, don't throw on fail
			try
			{
				// build text
				string TheText = string.Empty;
				if (Text.Length > 0)
				{
					// check any formatstring
					if (Text[0].IndexOf("{0}") >= 0)
					{
						// build parameter array
						string[] Parameter = new string[Text.Length - 1];

						// copy parameters
						int i;
						for (i = 1; i < Text.Length; i++)
						{
							Parameter[i - 1] = Text[i];
						}

						// replace string
						TheText = string.Format(Text[0], Parameter);
					}
					else
					{
						// for every entry: concatenate with seperator
						System.Text.StringBuilder builder = new System.Text.StringBuilder();
						int n;
						for (n = 0; n < Text.Length; n++)
						{
							// add seperator
							if (builder.Length > 0)
								builder.Append(";");

							// add entry
							builder.Append(Text[n]);
						}

						TheText = builder.ToString();
					}
				}

				// create event args
				SsoProviderLogEventArgs arg =
					new SsoProviderLogEventArgs(
					LogLevelType.Info, (int) logId, TheText);

				// fire log event
				WriteSsoProviderLog(arg);
			}
			catch (Exception)
			{
			}
		}

		internal void LOG(LogID logId, LogLevelType logType, params string[] Text)
		{
			((ILog) this).LOG(logId, logType, Text);
		}
		#endregion

		#region ISsoProvider private members

		/// <summary>
		/// get connecttyp
		/// </summary>
		private ConnectType ConnectType
		{
			// Decodes m_Parameter again on every read. A non-empty name in the parameters wins
			// over the Init user name; with neither, the result is ConnectType.Null.
			get
			{
				Parameters parameters = new Parameters(m_Parameter);
				// check values
				// check for paramater-connection
				if ((parameters.Name != null) &&
					(parameters.Name.Length > 0))
				{
						return ConnectType.Parameter;
				}
				else
				{
					// check for user-connection
					if ((m_Username != null) &&
						 (m_Username.Length > 0))
					{
						return ConnectType.User;
					}
					else
					{
						return ConnectType.Null;
					}
				}
			}
		}

		/// <summary>
		/// get connect info
		/// </summary>
		/// <param name="User"></param>
		/// <param name="Password"></param>
		/// <param name="GlobalPDC"></param>
		internal void ConnectInfo(
			out string User,
			out string Password,
			out string GlobalPDC,
			out int authtypes)
		{
			// Domain and access always come from the parameter string. The credentials follow
			// ConnectType: Init's user and password, the parameter's name and password, or both
			// null.
			User = null;
			Password = null;
			Parameters parameters = new Parameters(m_Parameter);
			authtypes = Convert.ToInt16(parameters.Access);
			GlobalPDC = parameters.Domain;
			// check values
			switch (ConnectType)
			{
				case ConnectType.User:
					// user given
					User = m_Username;
					Password = m_Password;
					break;
				case ConnectType.Parameter:
					User = parameters.Name;
					Password = parameters.Password;
					break;
				case ConnectType.Null:
				default:
					break;
			}
		}

		/// <summary>
		/// hides the password value of a parameter definition for tracing
		/// </summary>
		private static string MaskPassword(string parameters)
		{
			// Treats the string as alternating key=value tokens split on '='. Only a token at an
			// even index named exactly PASSWORD masks the token after it. Example:
			// "NAME=a=PASSWORD=b" becomes "NAME=a=PASSWORD=***". The caller passes only non-null
			// strings.
			string[] split = parameters.Split('=');
			for (int i = 0; i + 1 < split.Length; i += 2)
			{
				if (split[i] == "PASSWORD")
					split[i + 1] = "***";
			}
			return string.Join("=", split);
		}
		#endregion
		/// <summary>
		/// Receives every log event. It is empty here, so the plain provider discards its traces.
		/// </summary>
		internal virtual void WriteSsoProviderLog(SsoProviderLogEventArgs arg)
		{
		}
	}

	/// <summary>
	/// Inherits the WindowsSso of type ISsoProvider, and fires events
	/// on log output.
	/// </summary>
	public class WindowsSsoProviderLog :
		WindowsSsoProvider,
		ISsoProviderLog
	{
		public event OnSsoProviderLog WriteLog;

		/// <summary>
		/// Raises WriteLog only when a handler is attached; with no subscribers the event is
		/// dropped.
		/// </summary>
		internal override void WriteSsoProviderLog(SsoProviderLogEventArgs arg)
		{
			if (WriteLog != null)
				WriteLog(this, arg);
		}
	}
}

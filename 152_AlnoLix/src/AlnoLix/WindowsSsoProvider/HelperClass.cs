/*
 * Maps canonical DOMAIN\name strings to ADSI WinNT paths and back, binds DirectoryEntry objects
 * with caller-supplied credentials and authentication flags, and turns the bound users and groups
 * into SsoUser, SsoGroup or WinMember objects that carry a SID string. Lookups build a path with
 * ConvertCanonicalToPath, a ",user" or ",group" trailer and an optional "/GlobalPDC" suffix.
 * Entries whose path has a machine part are resolved through Sid, and the rest through their
 * objectSid bytes. Lists are gathered in SortedLists, mostly keyed by canonical name, so the
 * arrays come back sorted. Most failures are logged through the optional ILog and swallowed, while
 * GetCurrentUser wraps and rethrows them.
 */
namespace AlnoLix.WindowsSsoProvider
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.DirectoryServices;
    using System.Text;
    using System.Security.Principal;
    using System.Security.Authentication;
    using AlnoLix.LogAPI;
    using AlnoLix.SsoProvider;
    using Torvodex.Win32.Security;

    /// <summary>
    /// Static-only helper: the private constructor below keeps it from being instantiated, so every
    /// member is reached through the type.
    /// </summary>
    public class HelperClass
    {
        /// <summary>
        /// Prefix of every WinNT path built or parsed here. The path parsers return an empty
        /// string, or false for IsLocal, for anything that does not start with it.
        /// </summary>
        const string PATH_HEADER = "WinNT://";
        /// <summary>
        /// Provider root without the slashes. GetAllDomains binds to it to enumerate the
        /// namespace's children, whose names it returns as domains.
        /// </summary>
        const string PATH_HEADERSHORT = "WinNT:";
        const string PATH_SEPERATOR  = "/";
        /// <summary>
        /// Class trailers appended after the object name so the bind targets a user or a group
        /// object; ConvertPathToCanonical strips them again. They are internal so callers of
        /// IsIdentifierValid can pass one as its trailer argument.
        /// </summary>
        internal const string PATH_USERTRAILER = ",user";
        internal const string PATH_GROUPTRAILER = ",group";
        const string DOMAIN_SEPERATOR = "\\";
        /// <summary>
        /// Prefix of every debug message this class writes to the log.
        /// </summary>
        internal const string CLASSNAME = "AlnoLix.WindowsSsoProvider.HelperClass";
		
        /// <summary>
        /// private constructor to avoid instance creation.
        /// </summary>
        private HelperClass()
        {
        }

        /// <summary>
        /// Returns the process's Windows identity when User is null or empty; otherwise it binds to
        /// User's own WinNT entry using User and Password as credentials. The identity path gives
        /// an empty description and the token's SID text, while the ADSI path reads objectSid,
        /// fullName and description. A failure in either path is logged and rethrown wrapped, so it
        /// reaches the caller as an exception rather than as null.
        /// </summary>
        public static SsoUser GetCurrentUser(ILog log, 
                                              Guid ProviderType, 
                                              string GlobalPDC, 
                                              string User, 
                                              string Password,
                                              int authtypes)
        {
            // Only a non-empty User switches to the ADSI lookup; null and "" both mean the current
            // identity.
            bool useCurrentUser = true;
            if( (User != null) && (User.Length > 0) )
            {
                useCurrentUser = false;   
            }
            if(useCurrentUser)
            {
                try
                {
                    // WindowsIdentity.Name is already in DOMAIN\name form, so it is used directly
                    // as the canonical name, and wi.User.ToString gives the SID string.
                    WindowsIdentity wi = WindowsIdentity.GetCurrent();
                    string sidStr = wi.User.ToString();
                    SsoUser user = new SsoUser(ProviderType,
                                                wi.Name, 
                                                "", 
                                                sidStr);
                    if (log != null)
                    {
                        log.LOG(LogID.IDS_CLASSNAME, LogLevelType.Debug, string.Format("{0}.GetCurrentUser <win user:{1}>", CLASSNAME, wi.Name));
                    }
                    return user;
                }
                catch(Exception ex)
                {
                    if (log != null)
                    {
                        log.LOG(ex);
                    }
                    // The new Exception keeps the caught one as InnerException, so callers must
                    // catch Exception rather than a specific directory or security type.
                    throw new Exception("Error during retrieving current local windows user.", ex);
                }
            }
            else
            {
                try
                {
                    string UserPath = ConvertCanonicalToPath(User) + PATH_USERTRAILER;
                    string AdsPath = UserPath;
                    if ((GlobalPDC != null) && (GlobalPDC.Length > 0))
                    {
                        AdsPath = AdsPath + PATH_SEPERATOR + GlobalPDC;
                    }
                    // User is both the object to bind to and the credential. The int is cast
                    // straight to AuthenticationTypes, so the caller must supply valid flag bits.
                    using (DirectoryEntry root = new DirectoryEntry(AdsPath, User, Password, (AuthenticationTypes)authtypes))
                    {
                        if (root != null)
                        {
                            PropertyCollection properties = root.Properties;

                            // DirectoryEntry binds on first use, so a wrong name or password
                            // surfaces here as an exception. objectSid must hold a byte array for
                            // the cast below to succeed.
                            object Sid = properties["objectSid"].Value;
                            string identifier = ConvertByteToStringSid((byte[])Sid);

                            // The canonical name comes from the path without any "/GlobalPDC"
                            // suffix, so the ",user" trailer ends it and is stripped.
                            string Name = ConvertPathToCanonical(UserPath);

                            object FullName = properties["fullName"].Value;
                            object Description = properties["description"].Value;
                            string description = GetDescription(Name, FullName, Description);

                            root.Close();

                            SsoUser user = new SsoUser(ProviderType,
                                                                                    Name,
                                                                                    description,
                                                                                    identifier);
								
                            if (log != null)
                            {
                                log.LOG(LogID.IDS_CLASSNAME, LogLevelType.Debug, string.Format("{0}.GetCurrentUser <ADSI user:{1}>", CLASSNAME, Name));
                            }
                            return user;
                        }
                    }
                }
                catch(Exception ex)
                {
                    if (log != null)
                    {
                        log.LOG(ex);
                    }
                    throw new Exception("Error during retrieving current windows user using ASDI.", ex);
                }
            }
            return null; // should never come here.
        }
		
		
        /// <summary>
        /// This returns false only when an exception occurs while the path is built or while the
        /// entry is created, bound or closed. Any exception is logged and never rethrown.
        /// </summary>
        public static bool IsNameValid(ILog log, 
                                        string GlobalPDC, 
                                        string Name,
                                        string Username, 
                                        string Password,
                                        int authtypes)
        {
    		    try
            {
                string AdsPath = ConvertCanonicalToPath(Name) + PATH_USERTRAILER;
                if ((GlobalPDC != null) && (GlobalPDC.Length > 0))
                {
                    AdsPath = AdsPath + PATH_SEPERATOR + GlobalPDC;
                }
                using (DirectoryEntry root = new DirectoryEntry(AdsPath, Username, Password, (AuthenticationTypes)authtypes))
                {
                    if (root != null)
                    {
                        // Reading NativeObject forces ADSI to bind to the object, which is the
                        // actual existence and credential check. The value itself is not used.
                        object native = root.NativeObject;
                        root.Close();
                        return true;
                    }
                }
    		  }
            catch(Exception ex)
            {
                if (log != null)
                {
                    log.LOG(ex);
                }
            }
            return false;
        }

        /// <summary>
        /// Looks Name up first as a user and then, only if that gives no member, as a group, each
        /// time on the trailered path plus the optional PDC suffix. The private overload returns
        /// null when the bind fails or the class does not match, and that null triggers the second
        /// try. Anything thrown outside the private overload, such as a null Name reaching Replace,
        /// is logged and null is returned.
        /// </summary>
        public static SsoMember GetMember(ILog log, 
                                            Guid ProviderType,
                                            string GlobalPDC, 
                                            string Name,
                                            string Username, 
                                            string Password,
                                            int authtypes)
        {
            SsoMember member = null;
            try
            {
                string AdsPath = ConvertCanonicalToPath(Name)+PATH_USERTRAILER;
                if ((GlobalPDC != null) && (GlobalPDC.Length > 0))
                {
                    AdsPath = AdsPath + PATH_SEPERATOR + GlobalPDC;
                }
                // The constructor does not contact the directory. The bind, and any failure for a
                // missing name, happens when the private GetMember first reads the entry.
                using (DirectoryEntry entry = new DirectoryEntry(AdsPath, Username, Password, (AuthenticationTypes)authtypes))
                {
                    if (entry != null)
                    {
                        member = GetMember(log, ProviderType, entry);                
                        entry.Close();
                    }
                }
                if(member == null)
                {
                    // Reached when the user attempt gave no member; the path is rebuilt with the
                    // group trailer and the same optional PDC suffix.
                    AdsPath = ConvertCanonicalToPath(Name) + PATH_GROUPTRAILER;
                    if ((GlobalPDC != null) && (GlobalPDC.Length > 0))
                    {
                        AdsPath = AdsPath + PATH_SEPERATOR + GlobalPDC;
                    }
                    using (DirectoryEntry entry = new DirectoryEntry(AdsPath, Username, Password, (AuthenticationTypes)authtypes))
                    {
                        if (entry != null)
                        {
                            member = GetMember(log, ProviderType, entry);                
                            entry.Close();
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                if (log != null)
                {
                    log.LOG(ex);
                }
            }
            return member;
        }  
        /// <summary>
        /// Builds an SsoUser or SsoGroup from an already created entry according to its
        /// SchemaClassName, which is compared case-sensitively with "User" and "Group"; any other
        /// class gives null. Reading SchemaClassName binds the entry, so a missing object lands in
        /// the outer catch and also yields null.
        /// </summary>
        private static SsoMember GetMember(ILog log, 
                                            Guid ProviderType, 
                                            DirectoryEntry entry)
        {
                    SsoMember member = null;
            try
            {
                if (entry != null)
                {
                    if (entry.SchemaClassName == "User")
                    {
                        try
                        {
                            if (IsLocal(entry.Path))
                            {
                                string Name = ConvertPathToName(entry.Path);
                                string Server = ConvertPathToMachine(entry.Path);
                                Sid sid = new Sid(Name, Server);
                                if (sid.IsValid)
                                {
                                    PropertyCollection properties = entry.Properties;
                                    object FullName = properties["fullName"].Value;
                                    object Description = properties["description"].Value;
                                    string description = GetDescription(sid.CanonicalName, FullName, Description);
                                    SsoUser localUser = new SsoUser(ProviderType,
                                                                                    sid.CanonicalName,
                                                                                    description,
                                                                                    sid.SidString);
                                    member = localUser;
                                }
                            }
                            else
                            {
                                string Name = ConvertPathToCanonical(entry.Path);
                                PropertyCollection properties = entry.Properties;

                                object Sid = properties["objectSid"].Value;

                                string identifier = ConvertByteToStringSid((byte[])Sid);

                                object FullName = properties["fullName"].Value;
                                object Description = properties["description"].Value;
                                string description = GetDescription(Name, FullName, Description);
                                SsoUser user = new SsoUser(ProviderType,
                                                                            Name,
                                                                            description,
                                                                            identifier);
                                member = user;
                            }
                        }
                        catch(Exception ex)
                        {
                            if (log != null)
                            {
                                log.LOG(ex);
                            }
                        }
                    } 
                    // Tested separately from the user branch; a class name cannot equal both
                    // strings, so at most one block assigns member.
                    if (entry.SchemaClassName == "Group")
                    {
                        try
                        {
                            if (IsLocal(entry.Path))
                            {
                                string Name = ConvertPathToName(entry.Path);
                                string Server = ConvertPathToMachine(entry.Path);
                                Sid sid = new Sid(Name, Server);
                                if (sid.IsValid)
                                {
                                    // Local groups whose Sid reports NT AUTHORITY or BUILTIN leave
                                    // member null, so the public GetMember returns null for them.
                                    switch (sid.DomainName)
                                    {
                                        case "NT AUTHORITY":
                                        case "BUILTIN":
                                            {
                                                // a native nt group is not exposed..
                                                // for now we dont expose these groups.
                                                break;
                                            }
                                        default:
                                            {
                                                SsoGroup group = new SsoGroup(ProviderType,
                                                                                            sid.CanonicalName,
                                                                                            "",
                                                                                            sid.SidString);
                                                member = group;
                                                break;
                                            }
                                    }
                                }
                            }
                            else
                            {
                                string Name = ConvertPathToCanonical(entry.Path);
                                PropertyCollection properties = entry.Properties;
                                object Sid = properties["objectSid"].Value;
                                string identifier = ConvertByteToStringSid((byte[])Sid);

                                SsoGroup group = new SsoGroup(ProviderType,
                                                                            Name,
                                                                            "",
                                                                            identifier);
                                member = group;
                            }
                        }
                        catch(Exception ex)
                        {
                            if (log != null)
                            {
                                log.LOG(ex);
                            }
                        }
                    } 
                } 
            }
            catch(Exception ex)
            {
                if (log != null)
                {
                    log.LOG(ex);
                }
            }
            return member;
        }
        
        /// <summary>
        /// Binds Name with the caller's trailer and compares the entry's converted objectSid with
        /// Identifier using ordinal, case-sensitive string equality. The result is false on a
        /// mismatch and also when the bind, the property read or the byte[] cast fails, since those
        /// exceptions are only logged.
        /// </summary>
        public static bool IsIdentifierValid(ILog log, 
                                              string GlobalPDC, 
                                              string Name, 
                                              string Identifier, 
                                              string Username, 
                                              string Password,
                                              int authtypes,
                                              string trailer)
        {
            try
            {
                string AdsPath = ConvertCanonicalToPath(Name) + trailer;
                if ((GlobalPDC != null) && (GlobalPDC.Length > 0))
                {
                    AdsPath = AdsPath + PATH_SEPERATOR + GlobalPDC;
                }
                using (DirectoryEntry entry = new DirectoryEntry(AdsPath, Username, Password, (AuthenticationTypes)authtypes))
                {
                    if (entry != null)
                    {
                        PropertyCollection properties = entry.Properties;
                        object Sid = properties["objectSid"].Value;
                        string id = ConvertByteToStringSid((byte[])Sid);
    
                        entry.Close();
    
                        return (id == Identifier);
                    }
                }
            }
            catch(Exception ex)
            {
                if (log != null)
                {
                    log.LOG(ex);
                }
            }
            return false;
        } 
		
        public static bool UserExists(ILog log, 
                            string Domain, 
                            string GlobalPDC, 
                            string Username, 
                            string Password,
                            int authtypes)
        {
            try
            {
                string AdsPath = PATH_HEADER;
                if (Domain != null && (Domain.Length > 0) )
                {
                    AdsPath = AdsPath + Domain;
                }
                if ((GlobalPDC != null) && (GlobalPDC.Length > 0))
                {
                    AdsPath = AdsPath + PATH_SEPERATOR + GlobalPDC;
                }
                string EntryName = "User";
    		    using (DirectoryEntry root = new DirectoryEntry(AdsPath, Username, Password, (AuthenticationTypes)authtypes))
    		    {
    		        // The found child is only closed; its presence is the whole result.
    		        using (DirectoryEntry child = root.Children.Find(Username, EntryName))
    		        {
    		            child.Close();
                    }
    		        root.Close();
    		    }
  		        return true;
    		}
            catch(Exception ex)
            {
                if (log != null)
                {
                    log.LOG(ex);
                }
            }
            return false;
      }

        /// <summary>
        /// Translates each SID in the current token's group list into an NTAccount name, keeping
        /// the SID text as identifier. A group whose translation or construction fails is logged
        /// and skipped, so the array can be shorter than wi.Groups.Count.
        /// </summary>
        public static SsoGroup[] GetCurrentUserGroups(ILog log, 
                                                       Guid ProviderType)
        {
            SortedList groupList = new SortedList();

            if (log != null)
            {
                log.LOG(LogID.IDS_CLASSNAME, LogLevelType.Debug, string.Format("{0}.GetCurrentUserGroups <start>", CLASSNAME));
            }
            try
            {
                WindowsIdentity wi = WindowsIdentity.GetCurrent();
                for (int i = 0; i < wi.Groups.Count; i++)
                {
                    try
                    {
                        IdentityReference idf = wi.Groups[i];
                        NTAccount accnt = (NTAccount)idf.Translate(typeof(NTAccount));
                        SsoGroup group = new SsoGroup(ProviderType,
                                                        accnt.Value, 
                                                        string.Empty, 
                                                        idf.ToString());
                        // Keys are the loop index as text, so SortedList orders them as strings,
                        // not numbers. With twelve groups the output order is 0, 1, 10, 11, 2, …,
                        // 9. The keys are unique, so Add cannot meet a duplicate here.
                        groupList.Add(i.ToString(), group);
                        
                        if (log != null)
                        {
                            log.LOG(LogID.IDS_CLASSNAME, LogLevelType.Debug, string.Format("{0}.GetCurrentUserGroups <group found:{1} - {2}>", CLASSNAME, idf.ToString(),accnt.Value));
                        }
                    }
                    catch(Exception ex)
                    {
                        if (log != null)
                        {
                            log.LOG(ex);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                if (log != null)
                {
                    log.LOG(ex);
                }
            }

            SsoGroup[] groups = new SsoGroup[groupList.Count];
            for (int i = 0; i < groupList.Count; i++)
			{
				groups[i] = (SsoGroup)groupList.GetByIndex(i);
			}

            return groups;
        }
        /// <summary>
        /// Lists the names of the children of the "WinNT:" root through a SortedList, so the array
        /// is sorted and each name appears once. An error while binding or enumerating is logged,
        /// and the names gathered so far are still returned, together with the local machine name.
        /// </summary>
        public static string[] GetAllDomains(ILog log, 
                                            string GlobalPDC, 
                                            string Username, 
                                            string Password,
                                            int authtypes)
        {
            string domain = "domain";
            string AdsPath =PATH_HEADERSHORT;
            SortedList domains = new SortedList();
            try
            {
      		      using (DirectoryEntry dit = new DirectoryEntry(AdsPath, Username, Password, (AuthenticationTypes)authtypes))
      		      {
          		        DirectoryEntries entries = dit.Children;
    		            entries.SchemaFilter.Add(domain);
                    foreach (DirectoryEntry d in dit.Children)
          		      {
          		          try
          		          {
          		              // SortedList.Add throws ArgumentException for a key already present;
          		              // catching it lets a repeated name be skipped.
          		              domains.Add(d.Name, d.Name);
                          d.Close();
                          d.Dispose();
                      }
    		              catch (ArgumentException)
    		              {
                      }
                  }
                  dit.Close();
              }
          }
          catch(Exception ex)
          {
              if (log != null)
              {
                  log.LOG(ex);
              }
          }
          //
          // The local machine does not seem to be returned 
          // from the directory entries query.
          // Quick fix is to add the local machine name.
          try
          {
                // Added after the enumeration whether or not it succeeded. If the machine name is
                // already listed, the ArgumentException is swallowed and the name stays once.
                domains.Add(Environment.MachineName, Environment.MachineName);
          }
          catch (ArgumentException)
          {
          }
    		  {
                // Values.CopyTo copies in key order, so the returned array is sorted.
                string[] d = new string[domains.Count];
 	              domains.Values.CopyTo(d, 0);
                return d;
  	      }
        }
        
        public static SsoUser[] GetDomainUsers(ILog log, 
                                                      Guid ProviderType,
                                                      string Domain, 
                                                      string GlobalPDC, 
                                                      string Username, 
                                                      string Password,
                                                      int authtypes)
        {
            string AdsPath = PATH_HEADER + Domain;
            if ((GlobalPDC != null) && (GlobalPDC.Length > 0))
            {
                AdsPath = AdsPath + PATH_SEPERATOR + GlobalPDC;
            }
            string user = "User";
            SortedList identifiers = new SortedList();
            try
            {

                using (DirectoryEntry dit = new DirectoryEntry(AdsPath, Username, Password, (AuthenticationTypes)authtypes))
                {
                    DirectoryEntries entries = dit.Children;
                    entries.SchemaFilter.Add(user);
                    // The finally closes and disposes every enumerated child, whether it was
                    // added, skipped or failed.
                    foreach (DirectoryEntry d in entries)
                    {
                        try
                        {
                            if (IsLocal(d.Path))
                            {
                                string Name = ConvertPathToName(d.Path);
                                string Server = ConvertPathToMachine(d.Path);
                                Sid sid = new Sid(Name, Server);
                                if (sid.IsValid)
                                {
                                    PropertyCollection properties = d.Properties;
                                    object FullName = properties["fullName"].Value;
                                    object Description = properties["description"].Value;
                                    string description = GetDescription(sid.CanonicalName, FullName, Description);
                                    SsoUser localUser = new SsoUser(ProviderType,
                                                                                    sid.CanonicalName,
                                                                                    "",
                                                                                    sid.SidString);
                                    identifiers.Add(sid.CanonicalName, localUser);
                                }
                            }
                            else
                            {
                                string Name = ConvertPathToCanonical(d.Path);
                                PropertyCollection properties = d.Properties;
                                object Sid = properties["objectSid"].Value;
                                object FullName = properties["fullName"].Value;
                                object Description = properties["description"].Value;
                                string description = GetDescription(Name, FullName, Description);
                                string id = ConvertByteToStringSid((byte[])Sid);
                                SsoUser u = new SsoUser(ProviderType,
                                                                            Name,
                                                                            description,
                                                                            id);
                                // Keying by canonical name lets the first entry with a given name
                                // win. A later one throws in Add and is logged by the catch below.
                                identifiers.Add(Name, u);
                            }
                        }
                        catch(Exception ex)
                        {
                            if (log != null)
                            {
                                log.LOG(ex);
                            }
                        }
                        finally
                        {
                            d.Close();
                            d.Dispose();
                        }
                    }
                    dit.Close();
                }
            }
            catch(Exception ex)
            {
                if (log != null)
                {
                    log.LOG(ex);
                }
            }
            {
                SsoUser[] users = new SsoUser[identifiers.Count];
                for (int i = 0; i < identifiers.Count; i++)
    			{
    				users[i] = (SsoUser)identifiers.GetByIndex(i);
    			}
    			return users;
    		}
        }
		
        /// <summary>
        /// Same traversal as GetDomainUsers over Group children. Local groups reported under NT
        /// AUTHORITY or BUILTIN are left out, and the rest take their description from fullName and
        /// description.
        /// </summary>
        public static SsoGroup[] GetDomainGroups(ILog log, 
                                                       Guid ProviderType,
                                                       string Domain, 
                                                       string GlobalPDC, 
                                                       string Username, 
                                                       string Password,
                                                       int authtypes)
        {
            string AdsPath = PATH_HEADER + Domain;
            if ((GlobalPDC != null) && (GlobalPDC.Length > 0))
            {
                AdsPath = AdsPath + PATH_SEPERATOR + GlobalPDC;
            }
            string EntryName = "Group";
            SortedList groupList = new SortedList();
            try
            {
    		    using (DirectoryEntry dit = new DirectoryEntry(AdsPath, Username, Password, (AuthenticationTypes)authtypes))
    		    {
    		        DirectoryEntries entries = dit.Children;
    		        entries.SchemaFilter.Add(EntryName);
                	foreach (DirectoryEntry d in entries)
                	{
                	    try
                      {
                        if (IsLocal(d.Path))
                        {
                            string Name = ConvertPathToName(d.Path);
                            string Server = ConvertPathToMachine(d.Path);
                            Sid sid = new Sid(Name, Server);
                            if (sid.IsValid)
                            {
                                switch (sid.DomainName)
                                {
                                    case "NT AUTHORITY":
                                    case "BUILTIN":
                                    {
                                        break;
                				}
                				default:
                				{
                				    PropertyCollection properties = d.Properties;
                                    object FullName = properties["fullName"].Value;
                                    object Description = properties["description"].Value;
                                    string description = GetDescription(sid.CanonicalName, FullName, Description);
                
                					SsoGroup group = new SsoGroup(ProviderType,
                					sid.CanonicalName,
                					description,
                					sid.SidString);
                					groupList.Add(sid.CanonicalName, group);
                					break;
                				}
                				}
                            }
                        }
                        else
                        {
                            string name= ConvertPathToCanonical(d.Path);
                            PropertyCollection properties = d.Properties;
                            object Sid = properties["objectSid"].Value;
                            object FullName = properties["fullName"].Value;
                            object Description = properties["description"].Value;
                            string description = GetDescription(name, FullName, Description);
                        	string id = ConvertByteToStringSid((byte[])Sid);
                            SsoGroup group = new SsoGroup(ProviderType,
                                                            name,
                                                            description,
                                                            id);
                            groupList.Add(name, group);
                        }
                    }
                    catch(Exception ex)
                    {
                        if (log != null)
                        {
                            log.LOG(ex);
                        }
                    }
                    finally
                    {
                        d.Close();
                        d.Dispose();
                    }
                }
                dit.Close();
            }
            }
            catch(Exception ex)
            {
                if (log != null)
                {
                    log.LOG(ex);
                }
            }
            {
                SsoGroup[] groups = new SsoGroup[groupList.Count];
                for (int i = 0; i < groupList.Count; i++)
    			{
    				groups[i] = (SsoGroup)groupList.GetByIndex(i);
    			}

                return groups;
        }
		}
        /// <summary>
        /// Collects the domain's users and then its groups into one list keyed by canonical name,
        /// each wrapped in a WinMember. Domain entries get only a name, with empty description and
        /// identifier, and keep their child DirectoryEntry. Local entries are resolved through Sid
        /// with description and SID, and get a null entry. Users go in first, so a group whose
        /// canonical name equals a user's fails in Add and is logged and skipped.
        /// </summary>
        public static WinMember[] GetDomainMembers(ILog log, 
                                                        Guid ProviderType, 
                                                        string Domain, 
                                                        string GlobalPDC, 
                                                        string Username, 
                                                        string Password,
                                                        int authtypes)
        {
            string AdsPath = PATH_HEADER + Domain;
            if ((GlobalPDC != null) && (GlobalPDC.Length > 0))
            {
                AdsPath = AdsPath + PATH_SEPERATOR + GlobalPDC;
            }
            string user = "User";
            string group = "Group";
            SortedList winList = new SortedList();
            
            try
            {              
                using (DirectoryEntry entry = new DirectoryEntry(AdsPath, Username, Password, (AuthenticationTypes)authtypes))
                {
                    #region Users
                    
                    DirectoryEntries entries = entry.Children;

	                 
	                     entries.SchemaFilter.Add(user);
	                  
	                               
                    foreach (DirectoryEntry child in entries)
                    {
                        try
                        {
                            // On this branch the child is not closed; it is handed to the
                            // WinMember together with the user.
                            if (!IsLocal(child.Path))
                            {
                                string WinNTname = ConvertPathToCanonical(child.Path);
                                SsoUser myWinNTUser = new SsoUser(ProviderType, WinNTname, string.Empty, string.Empty);
                                WinMember WinNTmember = new WinMember(child,  myWinNTUser);
                                winList.Add(WinNTname, WinNTmember);
                            }
                            else
                            {
                                string localUserName = ConvertPathToName(child.Path);
                                string server = ConvertPathToMachine(child.Path);
                                Sid mySid = new Sid(localUserName, server);
                                if (mySid.IsValid)
                                {
                                    PropertyCollection properties = child.Properties;
                                    object FullName = properties["fullName"].Value;
                                    object Description = properties["description"].Value;
                                    string description = GetDescription(localUserName, FullName, Description);
                                    
                                    SsoUser localUser = new SsoUser(ProviderType, mySid.CanonicalName, description, mySid.SidString);
                                    WinMember localmember = new WinMember(null, localUser);
                                    winList.Add(mySid.CanonicalName, localmember);
                                }
                                // Local children are closed here, since their WinMember holds no
                                // entry. If Sid or a property read throws, these lines are skipped
                                // and only the exception is logged.
                                child.Close();
                                child.Dispose();
                            }
                        }
                        catch(Exception ex)
                        {
                            if (log != null)
                            {
                                log.LOG(ex);
                            }
                        }

                    }
                    #endregion
                    #region Groups
                    //Groups
                    entries.SchemaFilter.Clear();
                    // The filter was cleared just before, so the same children collection is
                    // enumerated again for groups only. Without the Clear, both classes would
                    // match and every user would be met a second time.
                    entries.SchemaFilter.Add(group);
                    foreach (DirectoryEntry child in entries)
                    {
                        try
                        {
                            if (!IsLocal(child.Path))
                            {
                                string WinNTname = ConvertPathToCanonical(child.Path);
                                SsoGroup myWinNTGroup = new SsoGroup(ProviderType, WinNTname, string.Empty, string.Empty);
                                WinMember WinNTmember = new WinMember(child,  myWinNTGroup);
                                winList.Add(WinNTname, WinNTmember);
                            }
                            else
                            {
                                string localGroupName = ConvertPathToName(child.Path);
                                string server = ConvertPathToMachine(child.Path);
                                Sid mySid = new Sid(localGroupName, server);
                                if (mySid.IsValid)
                                {
                                    switch (mySid.DomainName)
                                    {
                                        case "NT AUTHORITY":
                                        case "BUILTIN":
                                        {
                                            // a native nt group is not exposed..
                                            // for now we dont expose these groups.
                                            break;
                                		}
                                        default:
                                        {
                                            PropertyCollection properties = child.Properties;
                                            object FullName = properties["fullName"].Value;
                                            object Description = properties["description"].Value;
                                            string description = GetDescription(mySid.CanonicalName, FullName, Description);
                                			    SsoGroup localGroup = new SsoGroup(ProviderType,
                                			                                        mySid.CanonicalName,
                                			                                        description,
                                			                                        mySid.SidString);
                                			WinMember localmember = new WinMember(null, localGroup);
                                			winList.Add(mySid.CanonicalName, localmember);
                                			break;
                                		}
                                    }
                                }
                                child.Close();
                                child.Dispose();
                            }
                        }
                        catch(Exception ex)
                        {
                            if (log != null)
                            {
                                log.LOG(ex);
                            }
                        }
                  }
                    #endregion
                    
                entry.Close();
            }
            }
            catch(Exception ex)
            {
                if (log != null)
                {
                    log.LOG(ex);
                }
            }
            {
                // SortedList returns values in key order, so users and groups come back
                // interleaved by canonical name rather than users first.
                WinMember[] users = new WinMember[winList.Count];
                for (int i = 0; i < winList.Count; i++)
    			{
    				users[i] = (WinMember)winList.GetByIndex(i);
    			}
    			return users;
    		}
        }
        
        /// <summary>
        /// Adds one group entry to groupList under its canonical name, resolving local groups
        /// through Sid and domain groups through objectSid; a local group with an invalid Sid is
        /// skipped silently. Both branches give an empty description. Nothing is caught here, so a
        /// duplicate name (ArgumentException from SortedList.Add) or a failed property read
        /// propagates to the caller.
        /// </summary>
        internal static void AddGroup(DirectoryEntry groupEntry, ILog log, Guid ProviderType, ref SortedList groupList)
        {
						if (IsLocal(groupEntry.Path))
            {
                string Name = ConvertPathToName(groupEntry.Path);
                string Server = ConvertPathToMachine(groupEntry.Path);
                Sid sid = new Sid(Name, Server);
                if (sid.IsValid)
                {
                        SsoGroup group = new SsoGroup(ProviderType,
                                                    sid.CanonicalName, 
                                                    "", 
                                                    sid.SidString);
                        groupList.Add(sid.CanonicalName, group);
                        
                        if (log != null)
                        {
                            log.LOG(LogID.IDS_CLASSNAME, LogLevelType.Debug, string.Format("{0}.GetUserMembers <1:group found {1}>", CLASSNAME, sid.CanonicalName));
                        }
                }
            }
            else
            {
                string canonicalName = ConvertPathToCanonical(groupEntry.Path);
                PropertyCollection properties = groupEntry.Properties;
                object Sid = properties["objectSid"].Value;
                string identifier = ConvertByteToStringSid((byte[])Sid);
                
                SsoGroup group = new SsoGroup(ProviderType,
                                                canonicalName, 
                                                "", 
                                                identifier);
                groupList.Add(canonicalName, group);
                
                if (log != null)
                {
                    log.LOG(LogID.IDS_CLASSNAME, LogLevelType.Debug, string.Format("{0}.GetUserMembers <2:group found {1}>", CLASSNAME, canonicalName));
                }
            }
        }

		/// <summary>
		/// Calls the ADSI "Groups" method on a user entry and wraps each returned object in its own
		/// DirectoryEntry for AddGroup. The finally disposes every wrapper even when AddGroup
		/// throws, but the exception still leaves the loop, so later groups are not added and the
		/// caller's catch handles it.
		/// </summary>
		internal static void GetGroups(DirectoryEntry entry, ILog log, Guid ProviderType, ref SortedList groupList)
		{
      object groups = entry.Invoke("Groups", new object[] { });
      foreach (object group in (IEnumerable)groups)
      {
        DirectoryEntry groupEntry = new DirectoryEntry(group);
        try
        {
          AddGroup(groupEntry, log, ProviderType, ref groupList);
          groupEntry.Close();
        }
        finally 
        {
          if (groupEntry != null)
            ((IDisposable)groupEntry).Dispose();
        }
      }
		}
        
        /// <summary>
        /// Chooses the source of memberships by SID. When User has the same Identifier as the
        /// process identity, the token groups from GetCurrentUserGroups are returned in their
        /// index-text order. Otherwise the user's WinNT entry is asked for its groups, sorted by
        /// canonical name. GetCurrentUser runs outside any catch here, so its wrapped exception
        /// reaches the caller, and User must not be null.
        /// </summary>
        public static SsoGroup[] GetUserMembers(ILog log, 
                                                        Guid ProviderType, 
                                                        string GlobalPDC, 
                                                        SsoUser User, 
                                                        string Username, 
                                                        string Password,
                                                        int authtypes)
        {
            SsoGroup[] groups = new SsoGroup[0];

            // A null User forces the identity branch of GetCurrentUser, so the PDC, password and
            // authtypes arguments have no effect there.
            SsoUser current = GetCurrentUser(log, ProviderType, null, null, null, authtypes); 
            bool sameUser = (current.Identifier == User.Identifier);
            if (sameUser)
            {
                groups = GetCurrentUserGroups(log, ProviderType);
            }
            else
            {
    		    SortedList groupList = new SortedList();

                string AdsPath = ConvertCanonicalToPath(User.Name) + PATH_USERTRAILER;
                if ((GlobalPDC != null) && (GlobalPDC.Length > 0))
                {
                    AdsPath = AdsPath + PATH_SEPERATOR + GlobalPDC;
                }
                using (DirectoryEntry entry = new DirectoryEntry(AdsPath, Username, Password, (AuthenticationTypes)authtypes))
                {                
                    if (entry != null)
                    {
                        try
                        {

                            // Errors while listing groups are logged, and the groups added before
                            // the error are still returned.
                            GetGroups(entry, log, ProviderType, ref groupList);
                        }
                        catch(Exception ex)
                        {
                            if (log != null)
                            {
                                log.LOG(ex);
                            }
                        }
                        entry.Close();
                    }
                }
                groups = new SsoGroup[groupList.Count];
                for (int i = 0; i < groupList.Count; i++)
    			{
    				groups[i] = (SsoGroup)groupList.GetByIndex(i);
    			}                                      
            }
            return groups;
        }

        /// <summary>
        /// Binds the group's WinNT entry, calls the ADSI "Members" method and turns every member
        /// into an SsoUser, whatever its schema class, returned sorted by canonical name. One try
        /// wraps the whole loop, so the first failing member, including a duplicate name, ends the
        /// listing, and the members found before it are returned. Group must not be null, since its
        /// Name is read outside any catch.
        /// </summary>
        public static SsoUser[] GetGroupMembers(ILog log, 
                                                 Guid ProviderType,
                                                 string GlobalPDC, 
                                                 SsoGroup Group, 
                                                 string Username, 
                                                 string Password,
                                                 int authtypes)
        {
            SortedList members = new SortedList();

            string AdsPath = ConvertCanonicalToPath(Group.Name) + PATH_GROUPTRAILER;
            if ((GlobalPDC != null) && (GlobalPDC.Length > 0))
            {
                AdsPath = AdsPath + PATH_SEPERATOR + GlobalPDC;
            }
            using (DirectoryEntry entry = new DirectoryEntry(AdsPath, Username, Password, (AuthenticationTypes)authtypes))
            {                
                if (entry != null)
                {
                    try
                    {
                        object groups = entry.Invoke("Members", new object[] { });
                        foreach (object group in (IEnumerable)groups)
                        {
                            // The using disposes each member wrapper, including when a property
                            // read throws.
                            using (DirectoryEntry groupEntry = new DirectoryEntry(group))
                            {
                    			if (IsLocal(groupEntry.Path))
                                {
                                    string Name = ConvertPathToName(groupEntry.Path);
                                    string Server = ConvertPathToMachine(groupEntry.Path);
                                    Sid sid = new Sid(Name, Server);
                                    if (sid.IsValid)
                                    {
                                        PropertyCollection properties = groupEntry.Properties;
                                        object FullName = properties["fullName"].Value;
                                        object Description = properties["description"].Value;
                                        string description = GetDescription(sid.CanonicalName, FullName, Description);
                            			    SsoUser user = new SsoUser(ProviderType,
                            			                                 sid.CanonicalName,
                            			                                 description,
                            			                                 sid.SidString);
                                        members.Add(sid.CanonicalName, user);
                                        
                                        if (log != null)
                                        {
                                            log.LOG(LogID.IDS_CLASSNAME, LogLevelType.Debug, string.Format("{0}.GetGroupMembers <1:member found {1}>", CLASSNAME, sid.CanonicalName));
                                        }
                                    }
                                }
                                else
                                {
                                    string canonicalName = ConvertPathToCanonical(groupEntry.Path);
                                    PropertyCollection properties = groupEntry.Properties;
                                    object Sid = properties["objectSid"].Value;
                                    string identifier = ConvertByteToStringSid((byte[])Sid);
                                    object FullName = properties["fullName"].Value;
                                    object Description = properties["description"].Value;
                                    string description = GetDescription(canonicalName, FullName, Description);
                                    SsoUser user = new SsoUser(ProviderType,
                                                             canonicalName,
                                                             description,
                                                             identifier);
                                    members.Add(canonicalName, user);
                                    
                                    if (log != null)
                                    {
                                        log.LOG(LogID.IDS_CLASSNAME, LogLevelType.Debug, string.Format("{0}.GetGroupMembers <2:member found {1}>", CLASSNAME, canonicalName));
                                    }
                                }
                                groupEntry.Close();
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        if (log != null)
                        {
                            log.LOG(ex);
                        }
                    }
                    entry.Close();
                }
            }
            {
                SsoUser[] users = new SsoUser[members.Count];
                for (int i = 0; i < members.Count; i++)
    			{
    				users[i] = (SsoUser)members.GetByIndex(i);
    			}                                      
                return users;
            }
        }
        
        /// <summary>
        /// Picks the text shown for an object: the full name when it is not empty and differs from
        /// name, otherwise the description. A null fullname or description counts as empty, but
        /// name must not be null. Examples: name "DOMAIN\alice" with fullname "Alice A." gives
        /// "Alice A."; a fullname equal to "DOMAIN\alice" or empty gives the description; both null
        /// give "".
        /// </summary>
        internal static string GetDescription(string name,  object fullname, object description)
        {
            string f = string.Empty;
            string d = string.Empty;
            if (fullname != null)
            {
                f = fullname.ToString();
            }
            if (description != null)
            {
                d = description.ToString();
            }
            // The comparison is ordinal and case-sensitive, so a full name that differs from name
            // only in case is returned instead of the description.
            if (name.Equals(f))
            {
                return d;
            }
            if (f.Length > 0)
            {
                return f;
            }
            return d;
        }

        /// <summary>
        /// Converts a byte[] SID to its string form.
        /// </summary>
        /// <param name="sidBytes">The binary SID to convert.</param>
        /// <returns>The SID as a string.</returns>
        internal static string ConvertByteToStringSid(Byte[] sidBytes)
        {
            StringBuilder strSid = new StringBuilder();
            // Layout read below: byte 0 is the revision, byte 1 the sub-authority count, bytes 2–7
            // the identifier authority in big-endian order, and then one 4-byte sub-authority per
            // count. Example: bytes 1,1,0,0,0,0,0,5,18,0,0,0 produce "S-1-5-18".
            strSid.Append("S-");

            try
            {
                // Add SID revision.
                strSid.Append(sidBytes[0].ToString());
                // Next six bytes are SID authority value.
                if (sidBytes[2] != 0 || sidBytes[3] != 0)
                {
                    // The decimal branch below covers only the low four authority bytes. When
                    // either high byte is set, all six are written as 0x plus twelve lowercase hex
                    // digits, for example "-0x010203040506" for bytes 1 to 6.
                    string strAuth =
                        String.Format
                        ("0x{0:x2}{1:x2}{2:x2}{3:x2}{4:x2}{5:x2}",
                        sidBytes[2],
                        sidBytes[3],
                        sidBytes[4],
                        sidBytes[5],
                        sidBytes[6],
                        sidBytes[7]);
                    strSid.Append("-");
                    strSid.Append(strAuth);
                }
                else
                {
                    // Only bytes 4–7 matter here, combined big-endian into a decimal. The cast to
                    // Int64 keeps byte 4 shifted by 24 from turning negative: 0x80 gives
                    // 2147483648.
                    Int64 iVal =
                        ((Int64)sidBytes[4] << 24) +
                        (sidBytes[5] << 16) +
                        (sidBytes[6] << 8) +
                        sidBytes[7];
                    strSid.Append("-");
                    strSid.Append(iVal.ToString());
                }

                // Get sub authority count...
                int iSubCount = Convert.ToInt32(sidBytes[1]);
                int idxAuth = 0;
                for (int i = 0; i < iSubCount; i++)
                {
                    // Sub-authorities start at offset 8, four bytes apart. The check stops at the
                    // array's end when byte 1 claims more entries than exist. If fewer than four
                    // bytes remain at a start offset, ToUInt32 throws and the catch returns the
                    // text built so far.
                    idxAuth = 8 + i * 4;
                    if (idxAuth >= sidBytes.Length)
                    {
                        break;
                    }
                    // BitConverter reads in the machine's byte order, which on little-endian
                    // Windows matches the little-endian storage of sub-authorities.
                    UInt32 iSubAuth = BitConverter.ToUInt32(sidBytes, idxAuth);
                    strSid.Append("-");
                    strSid.Append(iSubAuth.ToString());
                }
            }
            catch(Exception)
            {
            }
            // Any exception is swallowed, so a null array gives "S-" and a two-byte array gives
            // "S-1" instead of an error.
            return strSid.ToString();
        }
        
        static bool IsLocal(string Path)
        {
            string strpath = "";
            if (Path.StartsWith(PATH_HEADER))
            {
                strpath = Path.Substring(PATH_HEADER.Length);
                strpath = strpath.Replace(PATH_SEPERATOR, DOMAIN_SEPERATOR);
                int first = strpath.IndexOf(DOMAIN_SEPERATOR);
                int last = strpath.LastIndexOf(DOMAIN_SEPERATOR);
                return (first != last);
            }
            return false;
        }
        
        static string ConvertToDomain(string Path)
        {
            string strpath = "";
            if (Path.StartsWith(PATH_HEADER))
            {
                strpath = Path.Substring(PATH_HEADER.Length);
                strpath = strpath.Replace(PATH_SEPERATOR, DOMAIN_SEPERATOR);
                int first = strpath.IndexOf(DOMAIN_SEPERATOR);
                return strpath.Substring(0, first);
            }
            return strpath;
        }

        /// <summary>
        /// Returns the text between the first and last separator. For "DOMAIN\HOST\alice" that is
        /// start 7 and length 11-6-1 = 4, i.e. "HOST". Callers use it only after IsLocal is true;
        /// with a single separator the length is -1 and Substring throws.
        /// </summary>
        static string ConvertPathToMachine(string Path)
        {
            string strpath = "";
            if (Path.StartsWith(PATH_HEADER))
            {
                strpath = Path.Substring(PATH_HEADER.Length);
                strpath = strpath.Replace(PATH_SEPERATOR, DOMAIN_SEPERATOR);
                int first = strpath.IndexOf(DOMAIN_SEPERATOR);
                int last = strpath.LastIndexOf(DOMAIN_SEPERATOR);
                return strpath.Substring(first+1, last-first-1);
            }
            return strpath;
        }

        static string ConvertPathToName(string Path)
        {
            string name = "";
            if (Path.StartsWith(PATH_HEADER))
            {
                int i = Path.LastIndexOf(PATH_SEPERATOR);
                name = Path.Substring(i+1);
            }
            return name;
        }
        
        static string ConvertPathToCanonical(string Path)
        {
            string name = "";
            if (Path.StartsWith(PATH_HEADER))
            {
                name = Path.Substring(PATH_HEADER.Length);
                name = name.Replace(PATH_SEPERATOR, DOMAIN_SEPERATOR);
            }
            if(name.EndsWith(PATH_USERTRAILER))
            {
                name = name.Substring(0, name.Length - PATH_USERTRAILER.Length);
            }
            if(name.EndsWith(PATH_GROUPTRAILER))
            {
                name = name.Substring(0, name.Length - PATH_GROUPTRAILER.Length);
            }
            return name;
        }
        
        static string ConvertCanonicalToPath(string CanonicalName)
        {
            string PathName = CanonicalName;
            PathName = PATH_HEADER + PathName.Replace(DOMAIN_SEPERATOR, PATH_SEPERATOR);
            return PathName;
        }


        /// <summary>
        /// Returns the part after the last backslash, or failing that after the last slash;
        /// "DOMAIN\alice" gives "alice". The test is i &gt; 0, so a separator at index 0 is ignored
        /// and "\alice" comes back unchanged.
        /// </summary>
        static string GetRightPart(string CanonicalName)

        {
            
            int i = CanonicalName.LastIndexOf(DOMAIN_SEPERATOR);
            if (i > 0)
                return CanonicalName.Substring(i + 1);
            i = CanonicalName.LastIndexOf(PATH_SEPERATOR);
            if (i > 0)
                return CanonicalName.Substring(i + 1);

            return CanonicalName;
        }

		
        /// <summary>
        /// Binds path with the current security context and default authentication, then collects
        /// the names of children whose schema class equals entryName, or of all children when all
        /// is true. Names pass through a SortedList, so the array is sorted and each appears once,
        /// with repeats dropped by the ArgumentException catch. Binding and enumeration errors are
        /// not caught here.
        /// </summary>
        private static string[] GetDirectoryInfo(string path, string entryName, bool all)
        {
            SortedList names = new SortedList();
            using (DirectoryEntry dit = new DirectoryEntry(path))
            {
                foreach (DirectoryEntry d in dit.Children)
                {
                    if (d.SchemaClassName == entryName || all)
                    {
                        try
                        {
                            names.Add(d.Name, d.Name);
                        }
                        catch (ArgumentException)
                        {
                        }
                    }
                    d.Close();
                    d.Dispose();
                }
              dit.Close();
            }
            {
                string[] n = new string[names.Count];
                names.Values.CopyTo(n, 0);
                return n;
            }
        }
    }
}

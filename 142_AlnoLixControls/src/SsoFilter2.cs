/*
 * Decides whether an item passes a configurable filter, where the item is described by a name, a
 * user-or-group flag, a provider, a pair of static/initial flags and, optionally, a status string.
 * An Initialize overload or the setters must supply the settings first. Initialize turns the name
 * format into anchored, case-insensitive regex patterns kept in a shared list. DoesMatch then ANDs
 * the independent checks and turns any exception into false. Only the DoesMatch overload that
 * takes a status string also checks the status.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using AlnoLix.Resource;

namespace AlnoLix.Controls
{
    public class SsoFilter2
    {
        ///////////////////////////////////////////////////////////////////////////
        // Member Variables
        ///////////////////////////////////////////////////////////////////////////
        #region [ Member Variables ]
        private const string Const_Version = "1";

        /// <summary>
        /// A semicolon-separated list of name patterns, where * is a wildcard and | separates
        /// alternatives within one entry.
        /// </summary>
        private String m_strNameFormat;
        private Boolean m_blnMatchUser;
        private Boolean m_blnMatchGroup;
        /// <summary>
        /// Allowed providers, compared by ID. An empty list rejects every item.
        /// </summary>
        private List<SsoProviderWrapper> m_aryProviders;
        private Boolean m_blnMatchSystem;
        private Boolean m_blnMatchInitial;
        private Boolean m_blnMatchCustom;

        /// <summary>
        /// Compiled pattern strings, one per non-empty entry of the name format. Until it is
        /// filled, DoesNameMatch rejects every name.
        /// </summary>
        private ArrayList m_alstPatterns = new ArrayList();

        /// <summary>
        /// Scratch string used only while building each pattern.
        /// </summary>
        private String m_strTemp;

        /// <summary>
        /// While this is false and the status list is empty, the status check passes everything.
        /// </summary>
        private Boolean m_UserStatusInitialized = false;
        private ArrayList m_UserStatus = new ArrayList();
        #endregion [ Member Variables ]

        ///////////////////////////////////////////////////////////////////////////
        // Public Methods
        ///////////////////////////////////////////////////////////////////////////
        #region [ Public Methods ]
        public SsoFilter2()
        {
        }

        public void Initialize(String nameFormat, Boolean matchUser, Boolean matchGroup, IEnumerable<SsoProviderWrapper> providers, Boolean matchSystem, Boolean matchInitial, Boolean matchCustom)
        {
            this.m_strNameFormat = nameFormat;
            this.m_blnMatchUser = matchUser;
            this.m_blnMatchGroup = matchGroup;
            // Copies the sequence, so later changes to the caller's collection do not reach the
            // filter.
            this.m_aryProviders = new List<SsoProviderWrapper>(providers);
            this.m_blnMatchSystem = matchSystem;
            this.m_blnMatchInitial = matchInitial;
            this.m_blnMatchCustom = matchCustom;
            this.InitializeRegularExpression();
        }

        public void Initialize(String nameFormat, Boolean matchUser, Boolean matchGroup, ArrayList oUserStatus, SsoProviderWrapper[] providers, Boolean matchSystem, Boolean matchInitial, Boolean matchCustom)
        {
            this.m_strNameFormat = nameFormat;
            this.m_blnMatchUser = matchUser;
            this.m_blnMatchGroup = matchGroup;
            // Keeps the caller's list object itself rather than a copy, so the caller's later
            // edits affect matching.
            m_UserStatus = oUserStatus;
            this.m_aryProviders = new List<SsoProviderWrapper>(providers);
            this.m_blnMatchSystem = matchSystem;
            this.m_blnMatchInitial = matchInitial;
            this.m_blnMatchCustom = matchCustom;
            m_UserStatusInitialized = true;
            this.InitializeRegularExpression();
        }

        /// <summary>
        /// Returns true only if every check passes. Any exception, such as a null provider or null
        /// name, yields false.
        /// </summary>
        public Boolean DoesMatch(String name, Boolean type, SsoProviderWrapper provider, Boolean isStatic, Boolean isInitial)
        {
            try
            {
                // && short-circuits, so later checks run only while earlier ones pass. A throwing
                // check is reached only for items that got that far.
                return DoesNameMatch(name) && DoesTypeMatch(type) && DoesProviderMatch(provider) &&
                       DoesSystemMatch(isStatic, isInitial) && DoesInitialMatch(isStatic, isInitial) &&
                       DoesCustomMatch(isStatic, isInitial);
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Same as the other overload, but the item must also pass the status check.
        /// </summary>
        public Boolean DoesMatch(String name, Boolean type, String sUserStatus, SsoProviderWrapper provider, Boolean isStatic, Boolean isInitial)
        {
            try
            {
                return DoesNameMatch(name) && DoesTypeMatch(type) && DoesUserStatusMatch(sUserStatus) && DoesProviderMatch(provider) &&
                       DoesSystemMatch(isStatic, isInitial) && DoesInitialMatch(isStatic, isInitial) &&
                       DoesCustomMatch(isStatic, isInitial);
            }
            catch (Exception)
            {
            }

            return false;
        }
        #endregion [ Public Methods ]

        ///////////////////////////////////////////////////////////////////////////
        // Private Methods
        ///////////////////////////////////////////////////////////////////////////
        #region [ Private Methods ]
        #region [ Initialization ]
        private void InitializeRegularExpression()
        {
            // A null or empty format makes the else branch append ".*", which matches any name.
            if (!String.IsNullOrEmpty(this.m_strNameFormat))
            {
                // Clearing first stops patterns from an earlier format from lingering when the
                // format is replaced.
                this.m_alstPatterns.Clear();

                foreach (String temp in this.m_strNameFormat.Split(';'))
                {
                    if (!String.IsNullOrEmpty(temp.Trim()))
                    {
                        this.m_strTemp = temp.Trim();
                        // Escaping makes every character literal before * and | are given back
                        // their meaning. For example, "adm*" becomes "^(?:adm(.)*)$", which
                        // matches "Admin" because matching ignores case.
                        this.m_strTemp = Regex.Escape(this.m_strTemp);
                        // Regex.Escape turns * into \*, which is then rewritten into a match of
                        // any run of characters.
                        this.m_strTemp = this.m_strTemp.Replace("\\*", "(.)*");
                        // The anchors bind to the whole group of alternatives: "a|b" becomes
                        // "^(?:a|b)$", which matches only the names "a" and "b".
                        this.m_strTemp = this.m_strTemp.Replace("\\|", "|");
                        this.m_strTemp = "^(?:" + this.m_strTemp + ")$";

                        this.m_alstPatterns.Add(this.m_strTemp);
                    }
                }
            }
            // In the case when user leaves name field empty
            else
            {
                // This branch does not clear the list; it only appends.
                this.m_alstPatterns.Add(".*");
            }
        }
        #endregion [ Initialization ]

        #region [ Match Checking ]
        /// <summary>
        /// true selects the user flag, false the group flag.
        /// </summary>
        private Boolean DoesTypeMatch(Boolean type)
        {
            if (type)
            {
                return this.m_blnMatchUser;
            }
            else
            {
                return this.m_blnMatchGroup;
            }
        }

        private Boolean DoesUserStatusMatch(String sUserStatus)
        {
            // A non-empty list takes effect even when the flag is false. A flagged but empty list
            // rejects every status.
            if (!m_UserStatusInitialized && m_UserStatus.Count == 0)
                return true;
            foreach (var status in m_UserStatus)
            {
                // A status passes if it equals, ignoring case, either the resource text looked up
                // by a list entry or the entry itself. A null status throws here, and DoesMatch
                // turns that into false.
                if (StringResource.Singleton.GetString(status.ToString()).ToLower() == sUserStatus.ToLower() || 
                    status.ToString().ToLower() == sUserStatus.ToLower())
                    return true;
            }
            return false;
        }

        private Boolean DoesProviderMatch(SsoProviderWrapper provider)
        {
            foreach (SsoProviderWrapper temp in this.m_aryProviders)
            {
                // Identity is the provider ID, not the wrapper instance.
                if (temp.ID == provider.ID)
                {
                    return true;
                }
            }

            return false;
        }

        private Boolean DoesNameMatch(String name)
        {
            try
            {
                foreach (String temp in this.m_alstPatterns)
                {
                    // An item passes if any one pattern matches. Patterns are tried in format
                    // order.
                    if (Regex.IsMatch(name, temp, RegexOptions.IgnoreCase))
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// The three flag checks split items into four cases. Static and initial needs MatchSystem.
        /// Initial only needs MatchInitial. Neither needs MatchCustom. Static only passes all three
        /// checks.
        /// </summary>
        private Boolean DoesSystemMatch(Boolean isStatic, Boolean isInitial)
        {
            return !isStatic || !isInitial || this.m_blnMatchSystem;
        }

        private Boolean DoesInitialMatch(Boolean isStatic, Boolean isInitial)
        {
            // For example, isStatic=false and isInitial=true gives false || false ||
            // m_blnMatchInitial, so that flag alone decides.
            return !isInitial || isStatic || this.m_blnMatchInitial;
        }

        private Boolean DoesCustomMatch(Boolean isStatic, Boolean isInitial)
        {
            // Fails only for items that are neither static nor initial while MatchCustom is off.
            return isStatic || isInitial || this.m_blnMatchCustom;
        }
        #endregion [ Match Checking ]
        #endregion [ Private Methods ]
        ///////////////////////////////////////////////////////////////////////////
        // Accessor
        ///////////////////////////////////////////////////////////////////////////
        #region [ Accessors ]
        public String Version
        {
            get
            {
                return Const_Version;
            }
            // The setter discards any value, so Version always reads "1".
            set
            {
                ;
            }
        }

        public String NameFormat
        {
            get
            {
                return this.m_strNameFormat;
            }
            set
            {
                this.m_strNameFormat = value;
                // Setting the format rebuilds the pattern list at once. The other setters need no
                // rebuild because their flags are read on every match.
                this.InitializeRegularExpression();
            }
        }

        public Boolean MatchUser
        {
            get
            {
                return this.m_blnMatchUser;
            }
            set
            {
                this.m_blnMatchUser = value;
            }
        }

        public Boolean MatchGroup
        {
            get
            {
                return this.m_blnMatchGroup;
            }
            set
            {
                this.m_blnMatchGroup = value;
            }
        }

        public List<SsoProviderWrapper> Providers
        {
            get
            {
                return this.m_aryProviders;
            }
            set
            {
                // Stores the given list itself, unlike Initialize, which copies.
                this.m_aryProviders = value;
            }
        }

        public Boolean MatchSystem
        {
            get
            {
                return this.m_blnMatchSystem;
            }
            set
            {
                this.m_blnMatchSystem = value;
            }
        }

        public Boolean MatchInitial
        {
            get
            {
                return this.m_blnMatchInitial;
            }
            set
            {
                this.m_blnMatchInitial = value;
            }
        }

        public Boolean MatchCustom
        {
            get
            {
                return this.m_blnMatchCustom;
            }
            set
            {
                this.m_blnMatchCustom = value;
            }
        }

        public String[] UserStatus
        {
            set
            {
                // Replaces the whole list but leaves UserStatusInitialized unchanged.
                m_UserStatus = new ArrayList();
                for(var i=0 ;i<value.Length;i++ )
                {
                    m_UserStatus.Add(value[i]);
                }
                
            }
            get
            {
                var oReturnable = new string[m_UserStatus.Count];
                for (var i = 0; i < m_UserStatus.Count; i++)
                {
                    // Each entry is cast to string, so the list is expected to hold only strings.
                    oReturnable[i] = (string)m_UserStatus[i];
                }
                return oReturnable;
            }
        }

        public Boolean UserStatusInitialized
        {
            get
            {
                return m_UserStatusInitialized;
            }
            set { m_UserStatusInitialized = value; }
        }
        /// <summary>
        /// True only when the list holds exactly one entry and that entry equals, ignoring case,
        /// the resource text for Msg_UserStatus_Disabled.
        /// </summary>
        public Boolean ShowOnlyDisabledUsers
        {
            get
            {
                foreach (String status in m_UserStatus)
                {
                    if (
                        status.ToLower() == StringResource.Singleton.GetString("Msg_UserStatus_Disabled").ToLower())
                        return m_UserStatus.Count == 1;
                }
                return false;
            }
        }

        /// <summary>
        /// "*" becomes "^(?:(.)*)$", which accepts every name.
        /// </summary>
        [XmlIgnore]
        public static String MatchAllNameFormat
        {
            get
            {
                return "*";
            }
        }
        #endregion [ Accessors ] 
    }
}

/*
 * Decides whether an authorization object passes a filter made of a set of allowed object types
 * and a semicolon-separated list of name masks, where * stands for any run of characters.
 * Initialize, or MatchEverything which calls it, must run before DoesMatchFilter or ToString,
 * because both read the type array it stores. DoesMatchFilter checks the type first and only then
 * tries the compiled name patterns, matching them case-insensitively. ToString describes the same
 * settings in one sentence.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using AlnoLix.Tree;

namespace AlnoLix.Controls
{
    public class SsoFilter
    {
        private string m_strNameFormat;
        private EAuthorizationObjectType[] m_arySsoObjectTypes;
        /// <summary>
        /// Holds anchored regex strings built by Initialize; a name passes if any one of them
        /// matches.
        /// </summary>
        private ArrayList m_alstPatterns = new ArrayList();
        /// <summary>
        /// Used only as a working value while Initialize builds each pattern.
        /// </summary>
        private string m_strTemp;

        public SsoFilter()
        {
        }

        /// <summary>
        /// nameFormat must not be null, because a null value reaches Split. Each non-blank entry is
        /// trimmed, escaped so characters such as a dot match literally, and given ^ and $ anchors.
        /// For example, "adm*; guest" gives ^adm(.)*$ and ^guest$. If every entry is blank, no
        /// pattern is added and no name can match.
        /// </summary>
        public void Initialize(string nameFormat, EAuthorizationObjectType[] ssoObjectTypes)
        {
            m_strNameFormat = nameFormat;
            m_arySsoObjectTypes = ssoObjectTypes;
            if (nameFormat != string.Empty)
            {
                m_alstPatterns.Clear();
                string[] aryStrNames;
                aryStrNames = nameFormat.Split(';');
                foreach (string strName in aryStrNames)
                {
                    if (strName.Trim() != string.Empty)
                    {
                        m_strTemp = strName.Trim();
                        m_strTemp = Regex.Escape(m_strTemp);
                        // Regex.Escape has turned each * into \*, so this replace is what turns it
                        // back into a wildcard.
                        m_strTemp = m_strTemp.Replace("\\*", "(.)*");
                        m_strTemp = "^" + m_strTemp + "$";
                        m_alstPatterns.Add(m_strTemp);
                    }
                }
            }
            else
            {
                // An empty format adds .*, which matches any name. This branch does not clear
                // earlier patterns, but with .* present every name passes anyway.
                m_alstPatterns.Add(".*");
            }
        }

        public bool DoesMatchFilter(AuthorizationObject ssoObject)
        {
            // The type test runs first, so name patterns are tried only for objects of an allowed
            // type.
            if (IsTypeInFilter(ssoObject) == false)
                return false;

            if (IsNameInFilter(ssoObject) == false)
                return false;

            return true;
        }

        public void MatchEverything()
        {
            // The * mask becomes ^(.)*$, which matches any name, and the four types listed here
            // are exactly the ones ToString can name.
            Initialize(MatchAllNameFormat, new EAuthorizationObjectType[] {        
                EAuthorizationObjectType.ManualUser,
                EAuthorizationObjectType.CustomUser,
                EAuthorizationObjectType.CustomGroup,
                EAuthorizationObjectType.ManualGroup
            });
        }

        public override string ToString()
        {
            // For ManualUser and CustomGroup with format "*", the result reads "Show only User,
            // Custom Group SSO Objects where name looks like *".
            string typesText = "Show only {0} SSO Objects where name looks like {1}";
            StringBuilder sb = new StringBuilder();
            int cntr;
            for (cntr = 0; cntr < m_arySsoObjectTypes.Length; cntr++)
            {
                switch (m_arySsoObjectTypes[cntr])
                {
                    case EAuthorizationObjectType.ManualUser:
                        sb.Append("User");
                        break;
                    case EAuthorizationObjectType.CustomUser:
                        sb.Append("Custom User");
                        break;
                    case EAuthorizationObjectType.CustomGroup:
                        sb.Append("Custom Group");
                        break;
                    case EAuthorizationObjectType.ManualGroup:
                        sb.Append("Group");
                        break;
                }

                // Adds a separator after every entry but the last. A type outside the four cases
                // appends no text but still gets a separator.
                if ((m_arySsoObjectTypes.Length > 1)
                    &&
                    (cntr < m_arySsoObjectTypes.Length - 1)
                )
                {
                    sb.Append(", ");
                }
            }

            string types = sb.ToString();

            return string.Format(typesText, types, m_strNameFormat);
        }

        #region private
        private bool IsTypeInFilter(AuthorizationObject ssoObject)
        {
            foreach (EAuthorizationObjectType ssoObjectType in m_arySsoObjectTypes)
            {
                if (ssoObject.AuthorizationObjectTypeEnum == ssoObjectType)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Any exception from IsMatch, such as one raised for a null Name, makes the name count as
        /// not matching.
        /// </summary>
        private bool IsNameInFilter(AuthorizationObject ssoObject)
        {
            try
            {
                foreach (string strPattern in m_alstPatterns)
                {
                    if (Regex.IsMatch(ssoObject.Name, strPattern, RegexOptions.IgnoreCase))
                        return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region properties
        public string NameFormat
        {
            get
            {
                return m_strNameFormat;
            }
        }

        /// <summary>
        /// Returns a copy, so changing the returned array does not change the types the filter
        /// tests.
        /// </summary>
        public EAuthorizationObjectType[] SsoObjectTypes
        {
            get
            {
                EAuthorizationObjectType[] ret = new EAuthorizationObjectType[m_arySsoObjectTypes.Length];
                m_arySsoObjectTypes.CopyTo(ret, 0);
                return ret;
            }
        }

        public static string MatchAllNameFormat
        {
            get
            {
                return "*";
            }
        }
        #endregion
    }
}

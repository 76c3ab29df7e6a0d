using System;
using System.Text.RegularExpressions;

namespace AlnoLix.Controls
{
    public class NameFilter
    {
        #region Fields

        private const string Const_Version = "1";

        private string m_strNameFormat;
        private bool m_blnMatchSystem;
        private bool m_blnMatchInitial;
        private bool m_blnMatchCustom;

        private string  m_strTemp;

        private System.Collections.ArrayList m_alstMatchPatterns = new System.Collections.ArrayList();

        #endregion

        #region Constructors


        /// <summary>
        /// Initialize with nameFormat as *, match all.
        /// </summary>
        public NameFilter()
        {
            Initialize("*", true, true, true);
        }


        public NameFilter(string pattern)
        {
            // Restricts the name only; every object kind still matches.
            Initialize(pattern, true, true, true);
        }

        /// <summary>
        /// Initialize member variables based on parameter values.
        /// </summary>
        /// <param name="nameFormat">Full or partial physical name that may contain * and ; wildcards.</param>
        public void Initialize(string nameFormat, bool matchSystem, bool matchInitial, bool matchCustom)
        {

            m_strNameFormat = nameFormat;
            m_blnMatchSystem = matchSystem;
            m_blnMatchInitial = matchInitial;
            m_blnMatchCustom = matchCustom;

            // Each ;-separated, trimmed segment becomes one anchored pattern. For example "KF*;
            // Q*" gives "^(?:KF(.)*)$" and "^(?:Q(.)*)$", and a name passes if any one of them matches.
            if (!string.IsNullOrEmpty(nameFormat))
            {
                m_alstMatchPatterns.Clear();

                //For each of the physical names split by semi-colon (;) we have to go through each to convert partial search string with * into a search string with proper Regular Expression format
                //   also append the resulting search string to a list. We do this instead of attempting to incorporate the semi-colon into the Regular Expression search string
                //       Furthermore, we have to convert the semi-colon based partial physical names into a corresponding Regular Expression to ease processing by Regular Expression pattern recognizer
                string[] physicalNames = nameFormat.Split(';');
                foreach (string physicalName in physicalNames)
                {
                    // Blank segments are skipped. If every segment is blank, as in ";", the
                    // pattern list stays empty and no name matches.
                    if (!string.IsNullOrEmpty(physicalName.Trim()))
                    {
                        // A segment containing | stays one pattern with alternatives: "KF*|Q*"
                        // becomes "^(?:KF(.)*|Q(.)*)$".
                        m_strTemp = physicalName.Trim();

                        //Force the non-wildcard characters into a valid Regular Expression that will use equality checking
                        m_strTemp = Regex.Escape(m_strTemp);


                        //Replace escaped Regular Expression character for wildcard *, meaning 0 or more times of any character e.g. a wildcard query of SELECT* would match both SELECT and SELECTION
                        m_strTemp = m_strTemp.Replace(@"\*", @"(.)*");

                        //For each logical OR built for filter (there could be more than one when using Name Format e.g. KF*|Q*), replace | with the Regular Expression or char (|)
                        m_strTemp = m_strTemp.Replace(@"\|", @"|");

                        //Start match at the beginning of the string.  Or, if you do not use "^", the regular expression engine will attempt to start its search for a match from the first character of the input string. 
                        //   For example, by default the regular expression a will match the string "abc" at the character position 0, while using ^a will not.  
                        m_strTemp = "^(?:" + m_strTemp;

                        //End match at the end of the string. This matches the end of the string or immediately before the newline at the end of the string. 
                        //   For example, by default the Regular Expression(a$) will match both "1) a" and "2) a<CRLF>", while using a$ will only match the first. Furthermore, $ matches at the end of every line when the multiline option is used. 
                        m_strTemp = m_strTemp + ")$";

                        //Add this match string to a collection so that first in collection can be searched/matched first
                        m_alstMatchPatterns.Add(m_strTemp);
                    }
                }

            }
            else
            {
                //If NameFormat is null or empty, match every name
                m_alstMatchPatterns.Add(@".*");
            }

        }


        /// <summary>
        /// Determines if the formats specified in this NameFilter object should be used on any model object with nameParameter as the name.
        /// </summary>
        /// <param name="name">
        /// Name of the model object to check against the filter
        /// </param>
        public bool DoesMatchFilter(string name, bool isStatic, bool isInitial)
        {
            // An object that is static but not initial falls in none of the three groups, so the
            // MatchSystem, MatchInitial and MatchCustom flags never exclude it; only the name
            // decides.
            return (IsNameInFilter(name) && DoesSystemMatch(isStatic, isInitial) && DoesInitialMatch(isStatic, isInitial) && DoesCustomMatch(isStatic, isInitial));
        }


        /// <summary>
        /// Determines if the NameFilter should apply to an object based on if it is "Custom", or "Static System".
        /// Custom objects are not static and not initial.
        /// </summary>
        private bool DoesSystemMatch(bool isStatic, bool isInitial)
        {
            // System objects are both static and initial, and only they depend on MatchSystem.
            return (((isStatic && isInitial) == false) || m_blnMatchSystem);            
        }        
   
        /// <summary>
        /// Determines if the NameFilter should apply to an object based on if it is "Custom", or "Dynamic Initial System".
        /// Custom objects are not static and not initial.
        /// </summary>
        private bool DoesInitialMatch(bool isStatic, bool isInitial)
        {
            // Initial objects are initial but not static, and only they depend on MatchInitial.
            return ((isInitial && !isStatic) == false || m_blnMatchInitial);            
        }

        /// <summary>
        /// Determines if the NameFilter should apply to an object based on if it is "Custom", or "Static or Dynamic Initial System".
        /// Custom objects are not static and not initial.
        /// </summary>
        private bool DoesCustomMatch(bool isStatic, bool isInitial)
        {
            // Custom objects are neither static nor initial, and only they depend on MatchCustom.
            return ((isStatic || isInitial) == true || m_blnMatchCustom);            
        }



        public void MatchEverything()
        {
            // Resets the three match flags as well as the name pattern.
            Initialize("*", true, true, true);
        }

        /// <summary>
        /// Patterns are tried in the order they were added, and the first match returns true. Any
        /// exception counts as no match, including the ArgumentNullException Regex.IsMatch throws
        /// for a null name.
        /// </summary>
        private bool IsNameInFilter(string name)
        {
            try
            {
                foreach (string matchPattern in this.m_alstMatchPatterns)
                {
                    // A physical name with separator(s) must use RegexOptions.IgnoreCase to compare physical names properly
                    if ((Regex.IsMatch(name, matchPattern, RegexOptions.IgnoreCase) == true))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        #endregion

        #region Properties

        public string Version
        {
            get
            {
                return NameFilter.Const_Version;
            }

            set
            {
            }
        }


        public string NameFormat
        {
            get
            {
                return m_strNameFormat;
            }
            set
            {
                m_strNameFormat = value;
                // Assigning NameFormat rebuilds the patterns and also resets all three match flags
                // to true.
                this.Initialize(this.m_strNameFormat, true, true, true);
            }
        }

        public bool MatchSystem
        {
            get { return m_blnMatchSystem; }
            set { m_blnMatchSystem = value; }
        }

        public bool MatchInitial
        {
            get { return m_blnMatchInitial; }
            set { m_blnMatchInitial = value; }
        }

        public bool MatchCustom
        {
            get { return m_blnMatchCustom; }
            set { m_blnMatchCustom = value; }
        }

        public static string MatchAllNameFormat
        {
            get { return "*"; }
        }

        #endregion
    }

}

/*
 * Holds five string patterns, for manual users, Windows users, Windows groups, manual groups and
 * roles, each readable and writable through its own property. Every field starts at "*" by
 * initializer, so the parameterless constructor and CreateDefault produce the same values. The
 * five-argument constructor overwrites all five.
 */
using System.Runtime.Serialization.Formatters.Binary;

namespace AlnoLix.Controls
{
    public class NameFilterDataObject
    {

        /// <summary>
        /// Passes "*" for each pattern, giving the same values a parameterless instance already
        /// gets from its initializers.
        /// </summary>
        public static NameFilterDataObject CreateDefault()
        {
            return new NameFilterDataObject("*", "*", "*", "*", "*");
        }

        public NameFilterDataObject()
        {
        }

        /// <summary>
        /// Stores the arguments as given, without checks. Users come manual then Windows, but
        /// groups come Windows then manual, so callers must match that order.
        /// </summary>
        public NameFilterDataObject(string manualUserNamePattern, string windowsUserNamePattern, string windowsGroupNamePattern, string manualGroupNamePattern, string RoleNamePattern)
        {
            m_strManualUserNamePattern = manualUserNamePattern;
            m_strWindowsUserNamePattern = windowsUserNamePattern;
            m_strWindowsGroupNamePattern = windowsGroupNamePattern;
            m_strManualGroupNamePattern = manualGroupNamePattern;
            m_strRolePattern = RoleNamePattern;
        }

        private string m_strManualUserNamePattern = "*";

        /// <summary>
        /// Like the other four properties, it reads and writes its field directly, so null or any
        /// other string is kept unchanged.
        /// </summary>
        public string ManualUserNamePattern
        {
            get { return m_strManualUserNamePattern; }
            set { m_strManualUserNamePattern = value; }
        }

        private string m_strWindowsUserNamePattern = "*";

        public string WindowsUserNamePattern
        {
            get { return m_strWindowsUserNamePattern; }
            set { m_strWindowsUserNamePattern = value; }
        }

        private string m_strWindowsGroupNamePattern = "*";

        public string WindowsGroupNamePattern
        {
            get { return m_strWindowsGroupNamePattern; }
            set { m_strWindowsGroupNamePattern = value; }
        }

        private string m_strManualGroupNamePattern = "*";

        public string ManualGroupNamePattern
        {
            get { return m_strManualGroupNamePattern; }
            set { m_strManualGroupNamePattern = value; }
        }

        private string m_strRolePattern = "*";

        public string RoleNamePattern
        {
            get { return m_strRolePattern; }
            set { m_strRolePattern = value; }
        }
    }
}

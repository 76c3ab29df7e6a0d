using System.DirectoryServices;
using AlnoLix.SsoProvider;

namespace AlnoLix.WindowsSsoProvider
{
    /// <summary>
    /// How the provider connects to the domain: with the user name and password it was given, with the
    /// account stored in its parameters, or as the current user.
    /// </summary>
    internal enum ConnectType
    {
        Null,
        User,
        Parameter
    }

    /// <summary>
    /// A domain user or group as the member list holds it: the SSO member and, for a member outside
    /// this machine, its live directory entry.
    /// </summary>
    public class WinMember
    {
        private DirectoryEntry m_Entry;

        public WinMember(DirectoryEntry entry, SsoMember member)
        {
            m_Entry = entry;
            SsoMember = member;
        }

        public SsoMember SsoMember { get; private set; }

        public string Name
        {
            get { return SsoMember.Name; }
        }

        public SsoMemberType MemberType
        {
            get { return SsoMember.MemberType; }
        }

        /// <summary>
        /// Closes the directory entry the member holds.
        /// </summary>
        public void Close()
        {
            if (m_Entry != null)
            {
                m_Entry.Close();
                m_Entry.Dispose();
                m_Entry = null;
            }
        }
    }
}

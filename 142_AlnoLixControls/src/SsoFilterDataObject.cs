/*
 * Holds a filter for authorization objects, made up of a name pattern and the object types to
 * include. CreateDefault builds a filter with the pattern "*" and the ROLE, GROUP, CATEGORY and
 * USER types. The parameterless constructor leaves both values null.
 */
using System.Windows.Forms;
using AlnoLix.Tree;

namespace AlnoLix.Controls
{
    public class SsoFilterDataObject
    {
        public SsoFilterDataObject()
        {
        }

        public SsoFilterDataObject(string NamePattern, EAuthorizationObjectType[] ssoObjectTypes)
        {
            m_strNamePattern = NamePattern;
            // The array is stored by reference, so later changes the caller makes to it show
            // through SsoObjectTypes.
            m_arySsoObjectTypes = ssoObjectTypes;
        }

        public static SsoFilterDataObject CreateDefault()
        {
            return new SsoFilterDataObject(
                "*",
                new EAuthorizationObjectType[]{
                        EAuthorizationObjectType.ROLE,
                        EAuthorizationObjectType.GROUP,
                        EAuthorizationObjectType.CATEGORY,
                        EAuthorizationObjectType.USER
                    });
        }

        #region private Member
        private string m_strNamePattern;
        private EAuthorizationObjectType[] m_arySsoObjectTypes;
        #endregion

        #region public properties
        public string NamePattern
        {
            get { return m_strNamePattern; }
            set { m_strNamePattern = value; }
        }

        public EAuthorizationObjectType[] SsoObjectTypes
        {
            get { return m_arySsoObjectTypes; }
        }
        #endregion

        #region public Operations
        public void SetSsoObjectTypes(EAuthorizationObjectType[] types)
        {
            m_arySsoObjectTypes = types;
        }
        #endregion
    }
}

/*
 * Holds an identity provider's ID together with a display name and an English display name, shaped
 * for XML serialization. The parameterless constructor and public setters let XmlSerializer
 * rebuild instances. IsThirdPartyProvider is derived from the ID rather than stored.
 */
using System;
using System.Xml.Serialization;

namespace AlnoLix.Controls
{
    public class SsoProviderWrapper
    {
        private Guid    m_guidID;
        private string m_strDisplayName;
        private string m_strDisplayNameEnglish;

        #region Constructors
        /// <summary>
        /// Leaves ID as Guid.Empty and both names null.
        /// </summary>
        public SsoProviderWrapper()
        { 	
        }

        public SsoProviderWrapper(   Guid     id, 
                                            string displayName,
                                            string displayNameEnglish )
        {   
            this.m_guidID = id;
            this.m_strDisplayName = displayName;
            this.m_strDisplayNameEnglish = displayNameEnglish;
        }
        #endregion

        /// <summary>
        /// True for any ID except Guid.Empty; comparing the uppercased strings gives the same
        /// result as comparing the Guids directly. A default-constructed wrapper therefore reports
        /// false.
        /// </summary>
        [XmlIgnore]
        public bool IsThirdPartyProvider
        {
            get
            {
                return (m_guidID.ToString().ToUpper() != Guid.Empty.ToString().ToUpper()) ;
            }
        }
        public Guid ID
        {
            get
            {   
                return this.m_guidID;
            }
            set
            {   
                this.m_guidID = value;
            }
        }

        public string DisplayName
        {
            get
            {   
                return this.m_strDisplayName;
            }
            set
            {   
                this.m_strDisplayName = value;
            }
        }

        public string DisplayNameEnglish
        {
            get
            {   
                return this.m_strDisplayNameEnglish;
            }
            set
            {   
                this.m_strDisplayNameEnglish = value;
            }
        }
    }
}

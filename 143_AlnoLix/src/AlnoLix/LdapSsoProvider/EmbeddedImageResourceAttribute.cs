/*
 * Carries two resource-name strings for a field and returns them through Resource16 and
 * Resource32; the properties only read back what a constructor stored.
 */
using System;

namespace AlnoLix.LdapSsoProvider
{
    [AttributeUsage(AttributeTargets.Field)]
    class EmbeddedImageResourceAttribute : Attribute
    {
        private string m_Resource16;
        private string m_Resource32;

        /// <summary>
        /// Passing one name fills both slots with it, so Resource16 and Resource32 then return the
        /// same string.
        /// </summary>
        public EmbeddedImageResourceAttribute(string resource) : this(resource, resource)
        {
        }

        public EmbeddedImageResourceAttribute(string resource16, string resource32)
        {
            m_Resource16 = resource16;
            m_Resource32 = resource32;
        }

        public string Resource16
        {
            get
            {
                return m_Resource16;
            }
        }

        public string Resource32
        {
            get
            {
                return m_Resource32;
            }
        }
    }
}

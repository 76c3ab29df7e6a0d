/*
 * Stores one or two resource name strings on a field; a constructor sets them once, and the
 * Resource16 and Resource32 getters read them back.
 */
using System;

namespace AlnoLix.WindowsSsoProvider
{
    [AttributeUsage(System.AttributeTargets.Field)]
    class EmbeddedImageResourceAttribute : Attribute
    {
        string m_Resource16;
        string m_Resource32;

        /// <summary>
        /// With a single name, Resource16 and Resource32 both return that same string.
        /// </summary>
        public EmbeddedImageResourceAttribute(string resource)
        {
            m_Resource16 = resource;
            m_Resource32 = resource;
        }
        public EmbeddedImageResourceAttribute(string resource16, string resource32)
        {
            m_Resource16 = resource16;
            m_Resource32 = resource32;
        }
        public string Resource16
        {
            get { return m_Resource16; }
        }
        public string Resource32
        {
            get { return m_Resource32; }
        }
    }
}

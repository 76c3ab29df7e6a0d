/*
 * A mutable value type that carries two independent flags, Connected and COSDatabase. Both are
 * plain read-write properties with no checks, and a default instance has both set to false.
 */
namespace AlnoLix.Tools
{
    /// <summary>
    /// Because this is a struct, setting a property on a copy does not change the original, so
    /// store it in a variable before changing it.
    /// </summary>
    public struct DWCoreDataBaseConnectionStringCheck
    {
        private bool m_Connected;

        private bool m_CosDatabase;

        public DWCoreDataBaseConnectionStringCheck(bool bConnected, bool bCosDatabase)
        {
            m_Connected = bConnected;
            m_CosDatabase = bCosDatabase;
        }

        public bool Connected
        {
            get
            {
                return m_Connected;
            }
            set
            {
                m_Connected = value;
            }
        }

        public bool COSDatabase
        {
            get
            {
                return m_CosDatabase;
            }
            set
            {
                m_CosDatabase = value;
            }
        }
    }
}

/*
 * Supplies one shared, culture-aware string resource manager and groups of string keys.
 * StringResource hands its own type and a default culture to its base class, and the Singleton
 * getter creates one instance on first use under a lock. The two constant classes hold keys whose
 * values equal their names.
 */
namespace AlnoLix.Resource
{
    public class StringResource : QuateTo.Resources.UICultureResourceManager
    {
        // Methods
        public StringResource() : this(null)
        {
        }

        /// <summary>
        /// The parameterless constructor chains here with null as the culture.
        /// </summary>
        public StringResource(string strDefaultCulture) : base(typeof(StringResource), strDefaultCulture)
        {
        }

        // Properties
        public static StringResource Singleton
        {
            get
            {
                // The ref flag tells the finally block whether Enter actually took the lock, so
                // Exit runs only when the lock is held.
                bool lockTaken = false;
                object obj2 = null;
                try
                {
                    obj2 = m_sLockOnInit;
                    System.Threading.Monitor.Enter(obj2, ref lockTaken);
                    // The null test runs inside the lock, so concurrent first callers build only
                    // one instance; every later call still takes the lock.
                    if (m_refStringResource == null)
                    {
                        m_refStringResource = new StringResource();
                    }
                }
                finally
                {                    
                    if (lockTaken)
                    {
                        System.Threading.Monitor.Exit(obj2);
                    }
                }
                // The field is read after the lock is released; the shown code assigns it only
                // once, so it does not change afterwards.
                return m_refStringResource;
            }
        }

        // Fields
        private static string m_sLockOnInit = "";
        /// <summary>
        /// This is set only by the Singleton getter.
        /// </summary>
        private static StringResource m_refStringResource;
    }
}


namespace AlnoLix.Resource
{

    /// <summary>
    /// Each of the three keys has a value equal to its name.
    /// </summary>
    public class SnapinOptionProperties 
    {
        // Fields
        public const string SnapinOptionProperties_SimpleMode = "SnapinOptionProperties_SimpleMode";
        public const string SnapinOptionProperties_ShowCosAdministration = "SnapinOptionProperties_ShowCosAdministration";
        public const string SnapinOptionProperties_ShowSystemUser = "SnapinOptionProperties_ShowSystemUser";
    }

    /// <summary>
    /// There are twelve language keys, and each value matches its constant name.
    /// </summary>
    public class LanguageIDs 
    {
        // Fields
        public const string COS_Supported_Language_English = "COS_Supported_Language_English";
        public const string COS_Supported_Language_French = "COS_Supported_Language_French";
        public const string COS_Supported_Language_German = "COS_Supported_Language_German";
        public const string COS_Supported_Language_Chinese = "COS_Supported_Language_Chinese";
        public const string COS_Supported_Language_Czech = "COS_Supported_Language_Czech";
        public const string COS_Supported_Language_Spain = "COS_Supported_Language_Spain";
        public const string COS_Supported_Language_Japan = "COS_Supported_Language_Japan";
        public const string COS_Supported_Language_Italian = "COS_Supported_Language_Italian";
        public const string COS_Supported_Language_Dutch = "COS_Supported_Language_Dutch";
        public const string COS_Supported_Language_Russian = "COS_Supported_Language_Russian";
        public const string COS_Supported_Language_PortugueseBrazil = "COS_Supported_Language_PortugueseBrazil";
        public const string COS_Supported_Language_Korean = "COS_Supported_Language_Korean";

    }

 }

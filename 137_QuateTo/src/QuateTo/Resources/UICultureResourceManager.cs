using System;
using System.Resources;

namespace QuateTo.Resources
{
    /// <summary>
    /// The UI resource manager of 003 (SolviTix.Common.Resources.UICultureResourceManager) under the
    /// name the QuateTo, AlnoLix and EvroLix parts use; as <see cref="IUICultureResourceManager"/>
    /// says, its two-argument GetString takes a culture.
    /// </summary>
    public class UICultureResourceManager : SolviTix.Common.Resources.UICultureResourceManager, IUICultureResourceManager
    {
        public UICultureResourceManager(Type resourceSource, string strDefaultCulture)
            : base(resourceSource, strDefaultCulture)
        {
        }

        public UICultureResourceManager(ResourceManager resManager, string strDefaultCulture)
            : base(resManager, strDefaultCulture)
        {
        }

        public new string GetString(string Name, string Culture)
        {
            return GetString(Name, Culture, null);
        }
    }
}

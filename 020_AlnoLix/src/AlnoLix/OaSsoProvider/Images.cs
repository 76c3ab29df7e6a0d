/*
 * Sets this provider's icon file names and installs them as the shared base-class Images instance;
 * Init does this only when no instance exists yet.
 */
using System.Drawing;

using ZalneZa.Repository.SsoProvider;

namespace AlnoLix.OaSsoProvider {
  /// <summary>
  /// Icon names used by the OA single sign-on provider.
  /// </summary>
  internal class Images : ZalneZa.Repository.SsoProvider.Images {
    #region Constructors
    /// <summary>
    /// Private, so Init is the only way to create one.
    /// </summary>
    private Images() {
      this.ProviderIconName = "Connection_16.png"; 
      this.ProviderLargeIconName = "Connection_32.png"; 
      this.GroupIconName = "LdapGroup_16.png"; 
      this.GroupLargeIconName = "LdapGroup_32.png"; 
      this.UserIconName = "LdapUser_16.png";
      this.UserLargeIconName = "LdapUser_32.png"; 
    }

    public static void Init() {
      // The first Init wins; later calls leave the existing instance in place.
      if(ZalneZa.Repository.SsoProvider.Images.Instance == null) {
        ZalneZa.Repository.SsoProvider.Images.Instance = new Images();
      }
    }
    #endregion
  }
}

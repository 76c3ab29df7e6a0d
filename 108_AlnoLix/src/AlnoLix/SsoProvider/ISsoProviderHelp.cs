/*
 * Lets a provider open a help topic by name.
 */
using System.Runtime.InteropServices;

namespace AlnoLix.SsoProvider
{
  [ComVisible(false)]
  public interface ISsoProviderHelp
  {
    void ShowHelpTopic(string helpTopic);
  }
}

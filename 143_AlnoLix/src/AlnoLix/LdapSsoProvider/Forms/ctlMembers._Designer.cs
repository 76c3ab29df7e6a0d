using System.Windows.Forms;

namespace AlnoLix.LdapSsoProvider.Forms
{
}

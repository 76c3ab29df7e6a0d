/*
 * Assembly-level attribute through which a host obtains this assembly's provider objects; each
 * property read builds a new instance, so two reads return different objects.
 */
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using AlnoLix.LogAPI;
using AlnoLix.SsoProvider;

[System.AttributeUsage(System.AttributeTargets.Assembly)]
public class SsoAttributeUI : System.Attribute
{
    public SsoAttributeUI()
        : base()
    {
    }

    public ISsoProviderUI ISsoProviderUI
    {
        get { return new AlnoLix.BPAAuthProvider.BPAAuthProviderUI(); }
    }

    public ISsoProviderLog ISsoProviderLog
    {
        get { return new AlnoLix.BPAAuthProvider.BPAAuthProviderUILog(); }
    }
}

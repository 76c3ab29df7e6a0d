/*
 * Marks an assembly with an attribute whose two properties each return a newly built Dorveren
 * provider, one for the plain UI and one with a logging event, on every read.
 */
using System;
using System.Windows.Forms;
using AlnoLix.SsoProvider;
using Torvodex.Dorveren.SsoProvider;

// -----------------------------------------------------------------------
[AttributeUsage(AttributeTargets.Assembly)]
public class SsoAttributeUI : Attribute
{
    public SsoAttributeUI()
    {
    }

    public ISsoProviderUI ISsoProviderUI
    {
        get
        {
            return new DorverenSsoProviderUI();
        }
    }

    public ISsoProviderLog ISsoProviderLog
    {
        get
        {
            return new DorverenSsoProviderUILog();
        }
        
    }

}

/*
 * Assembly attribute from which a host gets this assembly's providers; each property read creates
 * a new instance.
 */
using AlnoLix.SsoProvider;
using System;

[AttributeUsage(AttributeTargets.Assembly)]
public class SsoAttribute : Attribute
{
    public SsoAttribute()
    {
    }

	public ISsoProvider ISsoProvider
    {
        get { return new AlnoLix.OaSsoProvider.OaSsoProvider(); }
    }

    public ISsoProviderLog ISsoProviderLog
    {
        get { return new AlnoLix.OaSsoProvider.OaSsoProviderLog(); }
    }
}

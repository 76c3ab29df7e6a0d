/*
 * Assembly-level attribute that hands out the OA provider's UI and log objects; every property
 * read constructs a new instance, so callers never share one.
 */
using AlnoLix.SsoProvider;
using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using AlnoLix.OaSsoProvider;

[AttributeUsage(AttributeTargets.Assembly)]
public class SsoAttributeUI : Attribute
{

	public SsoAttributeUI() : base()
	{
	}

	public ISsoProviderUI ISsoProviderUI
	{
		get { return (new OaSsoProviderUI()); }
	}

	public ISsoProviderLog ISsoProviderLog
	{
		get { return (new OaSsoProviderUILog()); }
	}
}

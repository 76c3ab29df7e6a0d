/*
 * An assembly-level attribute whose properties build a new LDAP provider UI object and a new log
 * object on every read.
 */
using System;
using System.DirectoryServices;
using System.Reflection;

using AlnoLix.SsoProvider;

[AttributeUsage(AttributeTargets.Assembly)]
public class SsoAttributeUI : Attribute
{
	public SsoAttributeUI() : base() {}
	
	public ISsoProviderUI ISsoProviderUI { get { return new AlnoLix.LdapSsoProvider.LdapSsoProviderUI(); } }
	public ISsoProviderLog ISsoProviderLog { get { return new AlnoLix.LdapSsoProvider.LdapSsoProviderUILog(); } }
}

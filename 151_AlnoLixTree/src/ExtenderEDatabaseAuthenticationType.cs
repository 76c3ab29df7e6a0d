/*
 * Maps each EDatabaseAuthenticationType value to a fixed Guid through an extension method, so
 * callers write type.Id(). DatabaseAuthenticationType.GetEnumID gets an ID by reading an attribute
 * instead of using this switch.
 */
using System;

namespace AlnoLix.Tree
{
	public static class ExtenderEDatabaseAuthenticationType
	{
		   public static Guid Id(this EDatabaseAuthenticationType type)
		   {
		   			switch (type)
		   			{
		   				case EDatabaseAuthenticationType.Unknown:
		   					return new Guid("859B38B8-3A68-4D7A-A8D8-DB662167544A");
		   				case EDatabaseAuthenticationType.Basic:
		   					return new Guid("86B7C52C-2304-4097-B681-A20781261CEE");
		   				case EDatabaseAuthenticationType.Existingconnection:
		   					return new Guid("5EF5C47E-0021-45EF-8FFC-553D4219429F");
		   				case EDatabaseAuthenticationType.Windows:
		   					return new Guid("F3308EB4-9385-421D-9550-5383BA8246BE");
		   				case EDatabaseAuthenticationType.Kerberos:
		   					return new Guid("21455B7D-751F-415A-BED3-5EEC65002D1D");
		   				case EDatabaseAuthenticationType.HTTP:
		   					return new Guid("2286A721-3E92-4824-A32A-0510EBE4EC97");
		   				case EDatabaseAuthenticationType.DorverenSSO:
		   					return new Guid("86A5F0D4-68DA-4DD4-97E6-CA5038985E50");
		   				// Any value without a case, such as a number cast to the enum, returns
		   				// Guid.Empty. Unknown has its own Guid, so an empty result never means
		   				// Unknown.
		   				default:
		   					return System.Guid.Empty;
		   			}
			}
	}
}

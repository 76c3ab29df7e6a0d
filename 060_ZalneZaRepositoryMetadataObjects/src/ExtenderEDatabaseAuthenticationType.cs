/*
 * Maps each EDatabaseAuthenticationType member to a constant ObjectId and reverses the mapping.
 * Eight static fields hold the ids. The public Id extension switches on the enum to return one of
 * them. The internal Convert compares a given id against the same eight fields in declaration
 * order and falls back to Unknown when it recognises none of them.
 */
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Static and non-generic so that Id can be called as an extension, for example
	/// EDatabaseAuthenticationType.Basic.Id().
	/// </summary>
	public static class ExtenderEDatabaseAuthenticationType
	{
		#region Constants
		private static readonly ObjectId Unknown = new ObjectId("859b38b8-3a68-4d7a-a8d8-db662167544a");
		private static readonly ObjectId Basic = new ObjectId("86b7c52c-2304-4097-b681-a20781261cee");
		private static readonly ObjectId Existingconnection = new ObjectId("5ef5c47e-0021-45ef-8ffc-553d4219429f");
		private static readonly ObjectId Windows = new ObjectId("f3308eb4-9385-421d-9550-5383ba8246be");
		private static readonly ObjectId Kerberos = new ObjectId("21455b7d-751f-415a-bed3-5eec65002d1d");
		private static readonly ObjectId HTTP = new ObjectId("2286a721-3e92-4824-a32a-0510ebe4ec97");
		private static readonly ObjectId DorverenSSO = new ObjectId("86a5f0d4-68da-4dd4-97e6-ca5038985e50");
		private static readonly ObjectId DorverenFederationServices = new ObjectId("40d58cd5-86fe-4810-bed7-ba44f4c7e6d0");
		#endregion	
		
		#region Methods
		/// <summary>
		/// Eight case labels, eight returns. The result is the field object itself, so two calls
		/// for Kerberos give the same reference.
		/// </summary>
		public static ObjectId Id(this EDatabaseAuthenticationType type)
		{
			switch (type)
			{
				case EDatabaseAuthenticationType.Unknown:
					return ExtenderEDatabaseAuthenticationType.Unknown;
				case EDatabaseAuthenticationType.Basic:
					return ExtenderEDatabaseAuthenticationType.Basic;
				case EDatabaseAuthenticationType.Existingconnection:
					return ExtenderEDatabaseAuthenticationType.Existingconnection;
				case EDatabaseAuthenticationType.Windows:
					return ExtenderEDatabaseAuthenticationType.Windows;
				case EDatabaseAuthenticationType.Kerberos:
					return ExtenderEDatabaseAuthenticationType.Kerberos;
				case EDatabaseAuthenticationType.HTTP:
					return ExtenderEDatabaseAuthenticationType.HTTP;
				case EDatabaseAuthenticationType.DorverenSSO:
					return ExtenderEDatabaseAuthenticationType.DorverenSSO;
				case EDatabaseAuthenticationType.DorverenFederationServices:
					return ExtenderEDatabaseAuthenticationType.DorverenFederationServices;
				default:
					// Unlisted values yield null here, while Convert answers an unmatched id with
					// Unknown.
					return null;
			}
		}

		/// <summary>
		/// Internal, so it is visible inside this assembly rather than publicly. The checks run top
		/// to bottom and the first equal field decides the result.
		/// </summary>
		internal static EDatabaseAuthenticationType Convert(ObjectId id)
		{
			if (id == ExtenderEDatabaseAuthenticationType.Unknown) return EDatabaseAuthenticationType.Unknown;
			if (id == ExtenderEDatabaseAuthenticationType.Basic) return EDatabaseAuthenticationType.Basic;
			if (id == ExtenderEDatabaseAuthenticationType.Existingconnection) return EDatabaseAuthenticationType.Existingconnection;
			if (id == ExtenderEDatabaseAuthenticationType.Windows) return EDatabaseAuthenticationType.Windows;
			if (id == ExtenderEDatabaseAuthenticationType.Kerberos) return EDatabaseAuthenticationType.Kerberos;
			if (id == ExtenderEDatabaseAuthenticationType.HTTP) return EDatabaseAuthenticationType.HTTP;
			if (id == ExtenderEDatabaseAuthenticationType.DorverenSSO) return EDatabaseAuthenticationType.DorverenSSO;
			if (id == ExtenderEDatabaseAuthenticationType.DorverenFederationServices) return EDatabaseAuthenticationType.DorverenFederationServices;
			return EDatabaseAuthenticationType.Unknown;
		}
		#endregion

	}
}

/*
 * Holds a raw connection string alongside separately set connection fields, plus an optional bag
 * of named extra attributes. The constructor stores the text as given and defaults
 * AuthenticationMode to Basic; the other properties stay unset until assigned. The attribute
 * dictionary is created on the first AddAttribute, and the indexer returns null both for a missing
 * name and when no attribute was ever added.
 */
using System;
using System.Collections.Generic;

namespace EltaNor.DatabaseInterfaces
{
	public class ConnectionString
	{
        #region Attributes
	    /// <summary>
	    /// Well-known keys for AddAttribute and the indexer; lookups use the dictionary's default
	    /// comparer, so the match is exact and case-sensitive.
	    /// </summary>
	    public static class Attributes
	    {
            public static string AcceptSelfCertificate = "AcceptSelfCertificate";
            public static string CertificateFingerprint = "CertificateFingerprint";

            public static string BISVersion = "BISVersion";
            public static string Port = "Port";
            public static string CASServer = "CASServer";
            public static string CASPort = "CASPort";
            public static string LDAPServer = "LDAPServer";
            public static string LDAPPort = "LDAPPort";
	        public static string MeasureDimension = "MeasureDimension";
            public static string CustomProperties = "CustomProperties";
	    }	    

        public const string ContentSetupFingerprint = "#CONTENT_SETUP_FINGERPRINT";

        #endregion

		private string connectionString;
        private Dictionary<string, object> attributes;
		public ConnectionString(string _connectionString)
		{
			connectionString = _connectionString;
            AuthenticationMode = Authentication.Basic;
		}

		/// <summary>
		/// True for null or empty text; the separately set properties are not consulted.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				return String.IsNullOrEmpty(connectionString);
			}
		}
		public string FullString
		{
			get
			{
				return connectionString;
			}
		}
		public ProviderType ProviderType{get;set;}
		public string Provider{get;set;}
		public string DataSource{get;set;}
		public string InitialCatalog{get;set;}
		public Authentication AuthenticationMode{get;set;}
		public string UserName{get;set;}
		public string Password{get;set;}
		public string Ticket{get;set;}

		public enum Authentication
		{
			Basic,
			Windows,
			DecisionWare,
			Dorveren,

			// Names the drivers (158, 189, ...) give these values.
			SSPI = DecisionWare,
			/// <summary>
			/// Each alias takes the value of the member it names, so AleaUserGroup equals Windows,
			/// for example, and a switch may use only one of the two as a case label.
			/// </summary>
			Pass_Through = Windows,
			AleaUser = Basic,
			AleaUserGroup = Windows
		}

        public void AddAttribute(string name, object value)
        {
            if (attributes == null)
            {
                attributes = new Dictionary<string, object>();
            }
            // Adding a name that already exists replaces its value rather than throwing.
            if (attributes.ContainsKey(name))
            {
                attributes[name] = value;
            }
            else
            {
                attributes.Add(name, value);
            }
        }
	    public object this[string attribute]
	    {
	        get
	        {
                object result = null;
	            if( attributes != null)
	            {
                    attributes.TryGetValue( attribute, out result);   
	            }
	            return result;
	        }
	    }
	}
}

/*
 * Holds the driver settings of a BIS data source and maps them to and from a BIS XML element: the
 * version, the service port, and the host and port of a CAS server and an LDAP server. The
 * constructor supplies defaults, and Deserialize and Serialize use the same element names in the
 * same order.
 */
using System;

using ZalneZa.Common.Xml;

namespace AlnoLix.Tree
{
	public class ProjectDataSourceDriverBISSpecificProperties : ProjectDataSourceDriverSpecificPropertiesBase
	{
		#region Members

		public enum BISVersion
		{
			Unknown,
			V112,
			V120
		}

		public BISVersion Version{ get; set;}
        public int Port { get; set;}
		public string CASServerName { get; set;}
		public int CASServerPort { get; set;}
		public string LDAPServerName { get; set;}
		public int LDAPServerPort{ get; set;}

		#endregion

		#region Constructors

		public ProjectDataSourceDriverBISSpecificProperties() : base()
		{
			// Defaults are V112, port 8090, the CAS server at localhost:8473 and the LDAP server
			// at localhost:389.
			Version = BISVersion.V112;
			Port = 8090;
			CASServerName = "localhost";
			CASServerPort = 8473;
			LDAPServerName = "localhost";
			LDAPServerPort = 389;
		}
		#endregion

		#region Public methods

		protected override bool Deserialize( XmlLoader loader )
		{
			loader.SelectElement( "BIS" );
			// When the Version element cannot be read, the version is set back to V112. The
			// results of the other reads are ignored.
			if ( !loader.ReadElement<BISVersion>( "Version", delegate( BISVersion value ) { Version = value; } ) )
			{
				Version = BISVersion.V112;
			}
			loader.ReadElement<int>( "Port", delegate( int value ) { Port = value; } );
			loader.ReadElement<string>( "CASServer", delegate( string value ) { CASServerName = value; } );
			loader.ReadElement<int>( "CASPort", delegate( int value ) { CASServerPort = value; } );
			loader.ReadElement<string>( "LDAPServer", delegate( string value ) { LDAPServerName = value; } );
			loader.ReadElement<int>("LDAPPort", delegate(int value) { LDAPServerPort = value; });
			// Undoes SelectElement, so the caller's later reads start outside the BIS element.
			loader.UnselectElement();
			return true;
		}

		protected override void Serialize( ZalneZa.Common.Xml.XmlBuilder builder )
		{
			builder.BeginElement( "BIS" );
			builder.AddElement<BISVersion>( "Version", Version );
			builder.AddElement<int>( "Port", Port );
			// Element names differ from property names: CASServerName is written as CASServer,
			// LDAPServerName as LDAPServer, and the ports as CASPort and LDAPPort, matching what
			// Deserialize reads.
			builder.AddElement<string>( "CASServer", CASServerName );
			builder.AddElement<int>( "CASPort", CASServerPort );
			builder.AddElement<string>( "LDAPServer", LDAPServerName );
			builder.AddElement<int>( "LDAPPort", LDAPServerPort );
			builder.EndElement();
		}
		#endregion
	}
}

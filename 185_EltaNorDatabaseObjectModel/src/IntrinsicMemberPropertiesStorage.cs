/*
 * Builds the intrinsic member property list for one database connection, choosing the entries and
 * the ID type from the descriptor's provider, server version and driver. Context-sensitive
 * properties come first (KEY, ID, NAME and, for OleDb servers at MSAS2000 or later, ELEMENT_TYPE),
 * followed by the non-context-sensitive ones. The order of the Add calls fixes the order of the
 * returned list, and each call builds a new MemberProperties instance.
 */
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseObjectModel.Olap;

namespace EltaNor.DatabaseObjectModel
{
	internal class IntrinsicMemberPropertiesStorage
	{
		/// <summary>
		/// Reads descriptor.Provider before anything else, so descriptor must not be null.
		/// </summary>
		public static IMemberProperties GetItems(DatabaseDescriptor descriptor)
		{
			// Unsigned-integer entries below pass the marshaled size of uint (4 bytes) where the
			// string entries pass 255.
			MemberProperties properties = new MemberProperties();

			// KEY
			properties.Add( new MemberProperty("KEY","KEY","KEY",
				typeof(string), 
				255,
				255,
				0,
				0,
				MemberPropertyType.IntrinsicContextSensitive));

			// Only the ID type differs between the branches: double for OleDb and string for every
			// other provider.
			if( descriptor.Provider == ProviderType.OleDb )
			{
				// ID
				properties.Add( new MemberProperty("ID","ID","ID",
						typeof(double), 
						255,
						255,
						0,
						0,
						MemberPropertyType.IntrinsicContextSensitive));
			}
			else
			{
				// ID
				properties.Add(new MemberProperty("ID", "ID", "ID",
					typeof(string),
					255,
					255,
					0,
					0,
					MemberPropertyType.IntrinsicContextSensitive));
			}
			//NAME
			properties.Add(new MemberProperty("NAME", "NAME", "NAME",
						typeof(string),
						255,
						255,
						0,
						0,
						MemberPropertyType.IntrinsicContextSensitive));

			// Compares the version enum as integers, so any OleDb server whose value is at or
			// above MSAS2000 gets ELEMENT_TYPE; other providers never do.
			if( descriptor.Provider == ProviderType.OleDb &&
				(int)descriptor.Version >= (int)(ServerVersion.MSAS2000))
			{
				// ELEMENT_TYPE
				properties.Add( new MemberProperty("ELEMENT_TYPE","Element type (OLAP server)", "Element type (OLAP server)",
					typeof(string), 
					255,
					255,
					0,
					0,
					MemberPropertyType.IntrinsicContextSensitive));
			}
			//=====================================================================
			// Everything below is not context sensitive
			//=====================================================================
			// LEVEL_UNIQUE_NAME
			properties.Add( new MemberProperty("LEVEL_UNIQUE_NAME","LEVEL_UNIQUE_NAME","LEVEL_UNIQUE_NAME",
				typeof(string), 
				255,
				255,
				0,
				0,
				MemberPropertyType.IntrinsicNonContextSensitive));

			// LEVEL_NUMBER
			properties.Add( new MemberProperty("LEVEL_NUMBER","LEVEL_NUMBER","LEVEL_NUMBER",
				typeof(uint), 
				-1,
				System.Runtime.InteropServices.Marshal.SizeOf(typeof(uint)),
				0,
				0,
				MemberPropertyType.IntrinsicNonContextSensitive));

			// MEMBER_NAME
			properties.Add( new MemberProperty("MEMBER_NAME","MEMBER_NAME","MEMBER_NAME",
				typeof(string), 
				255,
				255,
				0,
				0,
				MemberPropertyType.IntrinsicNonContextSensitive));

			// MEMBER_UNIQUE_NAME
			properties.Add( new MemberProperty("MEMBER_UNIQUE_NAME","MEMBER_UNIQUE_NAME","MEMBER_UNIQUE_NAME",
				typeof(string), 
				255,
				255,
				0,
				0,
				MemberPropertyType.IntrinsicNonContextSensitive));

			// MEMBER_TYPE
			properties.Add( new MemberProperty("MEMBER_TYPE","MEMBER_TYPE","MEMBER_TYPE",
				typeof(uint), 
				-1,
				System.Runtime.InteropServices.Marshal.SizeOf(typeof(uint)),
				0,
				0,
				MemberPropertyType.IntrinsicNonContextSensitive));

			// MEMBER_CAPTION
			properties.Add( new MemberProperty("MEMBER_CAPTION","MEMBER_CAPTION","MEMBER_CAPTION",
				typeof(string), 
				255,
				255,
				0,
				0,
				MemberPropertyType.IntrinsicNonContextSensitive));

			// MEMBER_KEY is added for every provider except OleDb, XmlA and Odbo2.
			if( descriptor.Provider != ProviderType.OleDb &&
				descriptor.Provider != ProviderType.XmlA &&
				descriptor.Provider != ProviderType.Odbo2
				)
			{
				// MEMBER_KEY
				properties.Add( new MemberProperty("MEMBER_KEY","MEMBER_KEY","MEMBER_KEY",
					typeof(string), 
					255,
					255,
					0,
					0,
					MemberPropertyType.IntrinsicNonContextSensitive));
			}

			// CHILDREN_CARDINALITY
			properties.Add( new MemberProperty("CHILDREN_CARDINALITY","CHILDREN_CARDINALITY","CHILDREN_CARDINALITY",
				typeof(uint), 
				-1,
				System.Runtime.InteropServices.Marshal.SizeOf(typeof(uint)),
				0,
				0,
				MemberPropertyType.IntrinsicNonContextSensitive));

			// PARENT_LEVEL
			properties.Add( new MemberProperty("PARENT_LEVEL","PARENT_LEVEL","PARENT_LEVEL",
				typeof(uint), 
				-1,
				System.Runtime.InteropServices.Marshal.SizeOf(typeof(uint)),
				0,
				0,
				MemberPropertyType.IntrinsicNonContextSensitive));

			// PARENT_UNIQUE_NAME
			properties.Add( new MemberProperty("PARENT_UNIQUE_NAME","PARENT_UNIQUE_NAME","PARENT_UNIQUE_NAME",
				typeof(string), 
				255,
				255,
				0,
				0,
				MemberPropertyType.IntrinsicNonContextSensitive));

			// DESCRIPTION
			properties.Add( new MemberProperty("DESCRIPTION","DESCRIPTION","DESCRIPTION",
				typeof(string), 
				255,
				255,
				0,
				0,
				MemberPropertyType.IntrinsicNonContextSensitive));

			// XmlA gets WRITABLE whatever its driver; any other provider needs both IsAlea10 and
			// one of the two native drivers.
			if( descriptor.Provider == ProviderType.XmlA ||
				(descriptor.IsAlea10 && (ProviderDriver.Alea10NativeDB == descriptor.Driver || ProviderDriver.Alea10NativeServer == descriptor.Driver)))
			{
				// WRITABLE
				properties.Add( new MemberProperty("WRITABLE","WRITABLE","WRITABLE",
					typeof(bool), 
					-1,
					sizeof(bool),
					0,
					0,
					MemberPropertyType.IntrinsicNonContextSensitive));
			}
			// The list is returned as IMemberProperties, so callers see only the interface.
			return properties;

		}
	}
}

/*
 * Builds the list of member properties for one level on the first read of Properties: user-defined
 * properties taken from the metadata cache's property rows, followed by the database's intrinsic
 * properties. The result is kept, so later reads return the same object without querying again.
 */
using System;

using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.ODBO;
using ISchemaRows = EltaNor.DatabaseInterfaces.ODBO.ISchemaRows;

namespace EltaNor.DatabaseObjectModel.Olap.MetadataCache
{
internal class LevelCache
{
	private MetadataCache   m_cache;
	private Level           m_level;
	private MemberProperties m_properties;

	public LevelCache( MetadataCache _cache, Level _level )
	{
		this.m_properties = null;
		this.m_level      = _level;
		this.m_cache      = _cache;
	}

	private void AddIntrinsicMemberProperties( MemberProperties memberProperties )
	{
		IMemberProperties properties = this.m_level.Hierarchy.Dimension.Cube.Database.IntrinsicMemberProperties;
		foreach( IMemberProperty mp in properties )
		{
			memberProperties.Add( mp );
		}
	}

	private void AddUserDefinedMemberProperties( MemberProperties memberProperties )
	{
		ISchemaRows rows = this.m_cache.GetMetadataProperties();
		if( rows == null )
		{
			return;
		}

		Hierarchy hierarchy    = this.m_level.Hierarchy;
		Dimension dimension    = hierarchy.Dimension;
		Cube      cube         = dimension.Cube;

		string    uniqueLevel     = this.m_level.UniqueName;
		string    uniqueCube      = cube.UniqueName;
		string    uniqueDimension = dimension.UniqueName;
		string    uniqueHierarchy = hierarchy.UniqueName;

		bool       filterHier   = false;

		System.Type dataType;
		String dataTypeName;
		int dataTypeID;
		foreach (ISchemaRow row in rows)
		{
			// Indexes 9 to 12 match PROPERTIES_CUBE_NAME through PROPERTIES_LEVEL_UNIQUE_NAME, and
			// the cube and dimension must always match exactly.
			if (row[9] == uniqueCube && row[10] == uniqueDimension)
			{
				filterHier = false;
				// For PaloDataProvider with the PalX driver the hierarchy and level columns are
				// ignored, so every property of the dimension is taken for each of its levels.
				if (this.m_cache.Database.Descriptor.Provider == ProviderType.PaloDataProvider 
					&& this.m_cache.Database.Descriptor.Driver == ProviderDriver.PalX)
				{
					filterHier = true;
				}
				else
				if (row[11] == uniqueHierarchy && row[12] == uniqueLevel)
				{
					filterHier = true;
				}

				if (filterHier)
				{
                    dataTypeName = row[3];
					// A numeric data type code is resolved through the connection, and any
					// non-numeric text falls back to String.
					if ( Int32.TryParse( dataTypeName, out dataTypeID ) )
					{
						dataType = cube.Database.Connection.ResolveDBType( dataTypeID );
					}
					else
					{
						dataType = typeof( System.String );
					}
					// Only rows whose property type column holds 1 are added.
					if (row.Int32(4) == 1)
					{
						memberProperties.Add( new MemberProperty(row[0],row[1],row[2],dataType,
							row.Int64(5),row.Int64(6),row.Int32(7),row.Int32(8),MemberPropertyType.UserDefined));
					}
				}
			}
		}
	}

	private void PopulateProperties()
	{
		MemberProperties memberProperties = new MemberProperties();
		bool             simple = false;
		Hierarchy hierarchy = this.m_level.Hierarchy;
		// For SAPBW cubes whose unique name starts with '}' the user-defined rows are skipped, and
		// only intrinsic properties are added.
		if (hierarchy.Dimension.Cube.Database.Descriptor.Provider == ProviderType.SAPBW && 
			hierarchy.Dimension.Cube.UniqueName[0]=='}') 
		{
			simple = true;
		}
		if (!simple)
		{
			this.AddUserDefinedMemberProperties( memberProperties );
		}
		this.AddIntrinsicMemberProperties( memberProperties );

		this.m_properties = memberProperties;
	}

	public IMemberProperties Properties
	{
		get
		{
			if ( this.m_properties == null )
			{
				this.PopulateProperties();
			}
			return this.m_properties;
		}
	}
}
}

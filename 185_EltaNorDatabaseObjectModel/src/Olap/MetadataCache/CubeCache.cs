/*
 * Caches, per cube, the dimension and measure objects built from the shared metadata cache's
 * dimension rows, a DimensionCache for each of them, and the cube's set rows. Dimensions and
 * Measures are filled together on the first read of either, and GetDimensionCache finds entries
 * only after that has happened. Set rows come from a separate schema query restricted to this
 * cube's catalog and name, and are kept once that query succeeds.
 */
using System;
using System.Collections.Generic;

using EltaNor.DatabaseInterfaces;
using ISchemaRow = EltaNor.DatabaseInterfaces.ODBO.ISchemaRow;
using ISchemaRows = EltaNor.DatabaseInterfaces.ODBO.ISchemaRows;
using OleDBSchemaType = EltaNor.DatabaseInterfaces.ODBO.OlapSchemaType;
using Restriction = EltaNor.DatabaseInterfaces.ODBO.Restriction;
using RestrictionColumnName = EltaNor.DatabaseInterfaces.ODBO.RestrictionColumnName;

namespace EltaNor.DatabaseObjectModel.Olap.MetadataCache
{
internal class CubeCache
{
	private MetadataCache                                  m_cache;
	private Cube                                           m_cube;
	private DateTime                                       m_lastSchemaUpdate;
	private DateTime                                       m_lastDataUpdate;
	private ISchemaRows                                    m_setsRows;
	private Dimensions                                     m_dimensions;
	private Dimensions                                     m_measures;
	/// <summary>
	/// Keyed by dimension unique name and holding measures as well as ordinary dimensions; filled
	/// only inside PopulateDimensions.
	/// </summary>
	private Dictionary<string, DimensionCache>             m_dimensionCaches;

	public CubeCache( MetadataCache cache, Cube cube, DateTime lastSchemaUpdate,
					  DateTime lastDataUpdate )
	{
		this.m_cache              = cache;
		this.m_cube               = cube;
		this.m_lastSchemaUpdate   = lastSchemaUpdate;
		this.m_lastDataUpdate     = lastDataUpdate;
		this.m_dimensions         = null;
		this.m_measures           = null;
		this.m_dimensionCaches    = new Dictionary<string,DimensionCache>();
	}

	public Dimensions Dimensions
	{
		get
		{
			if ( this.m_dimensions == null )
			{
				this.PopulateDimensions();
			}
			return this.m_dimensions;
		}
	}

	public Dimensions Measures
	{
		get
		{
			if( this.m_measures == null)
			{
				this.PopulateDimensions();
			}
			return this.m_measures;
		}
	}

	private void PopulateDimensions()
	{
		ISchemaRows rows = this.m_cache.GetMetadataDimensions();
		// When no rows come back both fields stay null, so the properties return null and the next
		// read tries again.
		if( rows == null )
		{
			return;
		}
		this.m_dimensions = new Dimensions();
		this.m_measures   = new Dimensions();

		string uniqueCubeName = this.m_cube.UniqueName;
		DimensionType dimType;
		Dimension     dimension;
		DimensionCache dimensionCache;
		foreach ( ISchemaRow row in rows )
		{
			// Only rows whose cube name column exactly equals this cube's unique name are kept.
			if ( row[MetadataConsts.DIMENSIONS_CUBE_NAME] == uniqueCubeName )
			{
				dimType = (DimensionType)row.Int32( MetadataConsts.DIMENSIONS_DIMENSION_TYPE );
				dimension = new Dimension(
					this.m_cube,
					row[MetadataConsts.DIMENSIONS_DIMENSION_UNIQUE_NAME],
					row[MetadataConsts.DIMENSIONS_DIMENSION_CAPTION],
					row[MetadataConsts.DIMENSIONS_DESCRIPTION],
					dimType,
					row.Int64( MetadataConsts.DIMENSIONS_DIMENSION_CARDINALITY ),
					row.Int64( MetadataConsts.DIMENSIONS_DIMENSION_ORDINAL ),
					row[MetadataConsts.DIMENSIONS_DEFAULT_HIERARCHY],
					row.Guid( MetadataConsts.DIMENSIONS_DIMENSION_GUID ),
					row[MetadataConsts.DIMENSIONS_ANNOTATIONS],
					row.Bool(MetadataConsts.DIMENSIONS_IS_VIRTUAL));
				// Rows typed Measure go to m_measures and all others go to m_dimensions, but both
				// kinds get a DimensionCache.
				if( dimType == DimensionType.Measure )
				{
					this.m_measures.Add( dimension.UniqueName, dimension );
				}
				else
				{
					this.m_dimensions.Add( dimension.UniqueName, dimension );
				}
				dimensionCache = new DimensionCache( m_cache, dimension );
				// Dictionary.Add throws if two kept rows share a dimension unique name.
				m_dimensionCaches.Add( dimension.UniqueName, dimensionCache );
			}
		}
	}

	public DimensionCache GetDimensionCache( string dimension )
	{
		DimensionCache cache;
		// Returns null for unknown names, and also before Dimensions or Measures has been read,
		// since the dictionary starts empty.
		if ( this.m_dimensionCaches.TryGetValue( dimension, out cache ) )
		{
			return cache;
		}
		return null;
	}

	public ISchemaRows GetMetadataSets()
	{
		if ( this.m_setsRows != null )
		{
			return this.m_setsRows;
		}

		Restriction restrictionCatalogName = new Restriction(RestrictionColumnName.CatalogName,
			this.m_cube.Database.CatalogName);
		Restriction restrictionCubeName = new Restriction(RestrictionColumnName.CubeName,
			this.m_cube.UniqueName);

		Restriction[] restrictions = new Restriction[2];
		restrictions[0] = restrictionCatalogName;
		restrictions[1] = restrictionCubeName;

		ISchemaRows rows;
		// On failure nothing is stored, so null is returned and a later call queries again.
		if ( this.m_cube.Database.Connection.GetSchemaMetaData( OleDBSchemaType.Sets, 
			MetadataConsts.sets_columns, restrictions, out rows))
		{
            this.m_setsRows = rows;
            return this.m_setsRows;
		}
		return null;
	}

	public DateTime LastSchemaUpdate
	{
		get
		{
			return this.m_lastSchemaUpdate;
		}
	}

	public DateTime LastDataUpdate
	{
		get
		{
			return this.m_lastDataUpdate;
		}
		// Only LastDataUpdate can change after construction; LastSchemaUpdate stays as given.
		internal set
		{
			this.m_lastDataUpdate = value;
		}
	}
}
}

/*
 * Pairs column index constants with the column name arrays used for OLAP schema queries on cubes,
 * dimensions, hierarchies, levels, sets and member properties. A name array serves as a query's
 * column list, as sets_columns does in CubeCache.GetMetadataSets, and each index constant equals
 * the position of the same-named column in its array. Reordering or inserting a name shifts every
 * later position, so the matching constants, and any code that uses raw numbers instead, must
 * change with it.
 */
using System;

using EltaNor.DatabaseInterfaces.ODBO;

namespace EltaNor.DatabaseObjectModel.Olap.MetadataCache
{
internal class MetadataConsts
{
	/// <summary>
	/// CUBES_ constants index cubes_columns; for example, CUBES_LAST_SCHEMA_UPDATE = 5 selects
	/// "LAST_SCHEMA_UPDATE", the sixth name.
	/// </summary>
	public const int CUBES_CUBE_NAME                    = 0;
	public const int CUBES_CUBE_CAPTION                 = 1;
	public const int CUBES_CUBE_TYPE                    = 2;
	public const int CUBES_DESCRIPTION                  = 3;
	public const int CUBES_CREATED_ON                   = 4;
	public const int CUBES_LAST_SCHEMA_UPDATE           = 5;
	public const int CUBES_LAST_DATA_UPDATE             = 6;
	public const int CUBES_CUBE_GUID                    = 7;
	public const int CUBES_ANNOTATIONS                  = 8;
	public const int CUBES_IS_WRITE_ENABLED             = 9;

	public static string[] cubes_columns = new String[]
		{
			"CUBE_NAME",
			"CUBE_CAPTION",
			"CUBE_TYPE",
			"DESCRIPTION",
			"CREATED_ON",
			"LAST_SCHEMA_UPDATE",
			"LAST_DATA_UPDATE",
			"CUBE_GUID",
			"ANNOTATIONS",
			"IS_WRITE_ENABLED"
		};

	/// <summary>
	/// Read by CubeCache.PopulateDimensions against the dimension rows; DIMENSIONS_DIMENSION_TYPE =
	/// 3 selects "DIMENSION_TYPE", the fourth name, whose integer value decides whether a row
	/// becomes a measure.
	/// </summary>
	public const int DIMENSIONS_CUBE_NAME               = 0;
	public const int DIMENSIONS_DIMENSION_UNIQUE_NAME   = 1;
	public const int DIMENSIONS_DIMENSION_CAPTION       = 2;
	public const int DIMENSIONS_DIMENSION_TYPE          = 3;
	public const int DIMENSIONS_DESCRIPTION             = 4;
	public const int DIMENSIONS_DIMENSION_CARDINALITY   = 5;
	public const int DIMENSIONS_DIMENSION_ORDINAL       = 6;
	public const int DIMENSIONS_DEFAULT_HIERARCHY       = 7;
	public const int DIMENSIONS_DIMENSION_GUID          = 8;
	public const int DIMENSIONS_ANNOTATIONS             = 9;
	public const int DIMENSIONS_IS_VIRTUAL              = 10;

	public static string[] dimensions_columns = new String[]
		{
			"CUBE_NAME",
			"DIMENSION_UNIQUE_NAME",
			"DIMENSION_CAPTION",
			"DIMENSION_TYPE",
			"DESCRIPTION",
			"DIMENSION_CARDINALITY",
			"DIMENSION_ORDINAL",
			"DEFAULT_HIERARCHY",
			"DIMENSION_GUID",
			"ANNOTATIONS",
			"IS_VIRTUAL"
		};

	/// <summary>
	/// Index into hierarchies_columns, thirteen entries numbered 0 to 12.
	/// </summary>
	public const int HIERARCHIES_CUBE_NAME              = 0;
	public const int HIERARCHIES_DIMENSION_UNIQUE_NAME  = 1;
	public const int HIERARCHIES_HIERARCHY_UNIQUE_NAME  = 2;
	public const int HIERARCHIES_HIERARCHY_CAPTION      = 3;
	public const int HIERARCHIES_HIERARCHY_CARDINALITY  = 4;
	public const int HIERARCHIES_DESCRIPTION            = 5;
	public const int HIERARCHIES_STRUCTURE              = 6;
	public const int HIERARCHIES_DEFAULT_MEMBER         = 7;
	public const int HIERARCHIES_ALL_MEMBER             = 8;
	public const int HIERARCHIES_HIERARCHY_GUID         = 9;
	public const int HIERARCHIES_ANNOTATIONS            = 10;
	public const int HIERARCHIES_HIERARCHY_DISPLAY_FOLDER = 11;
	public const int HIERARCHIES_HIERARCHY_ORIGIN       = 12;

	public static string[] hierarchies_columns =
		new String[] {
			"CUBE_NAME",
			"DIMENSION_UNIQUE_NAME",
			"HIERARCHY_UNIQUE_NAME",
			"HIERARCHY_CAPTION",
			"HIERARCHY_CARDINALITY",
			"DESCRIPTION",
			"STRUCTURE",
			"DEFAULT_MEMBER",
			"ALL_MEMBER",
			"HIERARCHY_GUID",
			"ANNOTATIONS",
			"HIERARCHY_DISPLAY_FOLDER",
			"HIERARCHY_ORIGIN"
		};

	/// <summary>
	/// Index into levels_columns, ten entries numbered 0 to 9.
	/// </summary>
	public const int LEVELS_CUBE_NAME                   = 0;
	public const int LEVELS_DIMENSION_UNIQUE_NAME       = 1;
	public const int LEVELS_HIERARCHY_UNIQUE_NAME       = 2;
	public const int LEVELS_LEVEL_UNIQUE_NAME           = 3;
	public const int LEVELS_LEVEL_CAPTION               = 4;
	public const int LEVELS_LEVEL_NUMBER                = 5;
	public const int LEVELS_LEVEL_CARDINALITY           = 6;
	public const int LEVELS_LEVEL_TYPE                  = 7;
	public const int LEVELS_DESCRIPTION                 = 8;
	public const int LEVELS_LEVEL_GUID                  = 9;

	public static string[] levels_columns = new String[]
		{
			"CUBE_NAME",
			"DIMENSION_UNIQUE_NAME",
			"HIERARCHY_UNIQUE_NAME",
			"LEVEL_UNIQUE_NAME",
			"LEVEL_CAPTION",
			"LEVEL_NUMBER",
			"LEVEL_CARDINALITY",
			"LEVEL_TYPE",
			"DESCRIPTION",
			"LEVEL_GUID"
		};

	/// <summary>
	/// sets_columns is the column list CubeCache.GetMetadataSets passes with its catalog and cube
	/// restrictions, and these four indexes follow its order.
	/// </summary>
	public const int SETS_CUBE_NAME                     = 0;
	public const int SETS_SET_NAME                      = 1;
	public const int SETS_SCOPE                         = 2;
	public const int SETS_DIMENSIONS                    = 3;

	public static string[] sets_columns = new String[]
	{
		"CUBE_NAME",
		"SET_NAME",
		"SCOPE",
		"DIMENSIONS"
	};

	/// <summary>
	/// LevelCache reads property rows with the literal numbers 0 to 12 rather than these names, so
	/// the values here and that code must stay aligned; for example, 9 and 10 are the cube and
	/// dimension name columns it filters on.
	/// </summary>
	public const int PROPERTIES_PROPERTY_NAME           = 0;
	public const int PROPERTIES_PROPERTY_CAPTION        = 1;
	public const int PROPERTIES_DESCRIPTION             = 2;
	public const int PROPERTIES_DATA_TYPE               = 3;
	public const int PROPERTIES_PROPERTY_TYPE           = 4;
	public const int PROPERTIES_CHARACTER_MAXIMUM_LENGTH= 5;
	public const int PROPERTIES_CHARACTER_OCTET_LENGTH  = 6;
	public const int PROPERTIES_NUMERIC_PRECISION       = 7;
	public const int PROPERTIES_NUMERIC_SCALE           = 8;
	public const int PROPERTIES_CUBE_NAME               = 9;
	public const int PROPERTIES_DIMENSION_UNIQUE_NAME   = 10;
	public const int PROPERTIES_HIERARCHY_UNIQUE_NAME   = 11;
	public const int PROPERTIES_LEVEL_UNIQUE_NAME       = 12;

	/// <summary>
	/// PROPERTIES_DATA_TYPE = 3 points at "DATA_TYPE", which LevelCache parses as an integer type
	/// code.
	/// </summary>
	public static string[] properties_columns = new String[]
		{
			"PROPERTY_NAME",
			"PROPERTY_CAPTION",
			"DESCRIPTION",
			"DATA_TYPE",
			"PROPERTY_TYPE",
			"CHARACTER_MAXIMUM_LENGTH",
			"CHARACTER_OCTET_LENGTH",
			"NUMERIC_PRECISION",
			"NUMERIC_SCALE",
			"CUBE_NAME",
			"DIMENSION_UNIQUE_NAME",
			"HIERARCHY_UNIQUE_NAME",
			"LEVEL_UNIQUE_NAME"
		};
	}
}

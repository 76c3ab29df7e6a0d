/*
 * Represents one OLAP dimension of an Alea native database, created either directly under a
 * database or under a cube, and whichever owner was given supplies the connection, root and
 * database. Hierarchy data is not cached. Hierarchies, DefaultHierarchyUniqueName and
 * DefaultHierarchyCaption each query the connection's schema metadata again on every read. Each
 * returns null and logs a warning when the database is disconnected. Hierarchies merges hierarchy
 * rows and set rows into one collection, each row wrapped as an AleaHierarchy owned by this
 * dimension, while the other IDimension members return fixed values or constructor data.
 */
using System;
using EltaNor.Common;
using EltaNor.Common.Extenders;
using EltaNor.DatabaseObjectModel.Olap;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.ODBO;
using EltaNor.DatabaseInterfaces.AleaNative;

namespace EltaNor.DatabaseObjectModel.AleaNative
{
  internal class AleaDimension : OlapObject, IDimension
  {
    /// <summary>
    /// Set only by the database constructor; it stays null for a cube-level dimension, and then the
    /// database is taken from cube.
    /// </summary>
    private AleaNativeDatabase database;
    /// <summary>
    /// Set only by the cube constructor; its unique name becomes the first schema restriction
    /// value.
    /// </summary>
    private AleaCube cube;
    private long cardinality;
    private DimensionType type;

    /// <summary>
    /// Database-level dimension: cube stays null, so schema queries pass null as the cube name.
    /// </summary>
    public AleaDimension(AleaNativeDatabase _database, string _uniqueName, string _caption,
      string _description, DimensionType _type, long _cardinality)
      : base(_uniqueName, _caption, _description)
    {
      database = _database;
      cardinality = _cardinality;
      type = _type;
    }

    public AleaDimension(AleaCube _cube, string _uniqueName, string _caption,
      string _description, DimensionType _type, long _cardinality)
      : base(_uniqueName, _caption, _description)
    {
      cube = _cube;
      cardinality = _cardinality;
      type = _type;
    }

    public override OlapObjectType Type
    {
      get { return OlapObjectType.Dimension; }
    }

    public IHierarchies Hierarchies
    {
      get
      {
        // Resolve the owning database from whichever constructor argument was set.
        AleaNativeDatabase db = database != null ? database : cube.Database;
        if (!db.IsConnected)
        {
          Root.ApplicationLog.Warning(
            LogId.DatabaseDisconnectedError, "Cannot obtain hierarchies - not connected.");
          return null;
        }
        // Six column names read back by position: 0 unique name, 1 caption, 2 description, 3
        // cardinality (read as Int64), 4 default member, 5 all member.
        string[] restrictions = { 
          "HIERARCHY_UNIQUE_NAME", 
          "HIERARCHY_CAPTION", "DESCRIPTION", 
          "HIERARCHY_CARDINALITY",
          "DEFAULT_MEMBER",
          "ALL_MEMBER" };

        // Restriction values are the cube name (null for a database-level dimension) and this
        // dimension's unique name.
        string[] values = { cube != null ? cube.UniqueName : null, UniqueName };
        ISchemaRows rows;

        AleaHierarchies hierarchies = new AleaHierarchies();

        // If this metadata call fails, no hierarchies are added, but the set query below still
        // runs.
        if (db.Connection.GetSchemaMetaData(OlapSchemaType.OlapHierarchies, restrictions, values, out rows))
        {
          foreach (ISchemaRow row in rows)
          {
            AleaHierarchy hierarchy = new AleaHierarchy(
              this, row[0], row[1], row[2], row.Int64(3), row[4], row[5]);
            hierarchies.Add(hierarchy.UniqueName, hierarchy);
          }
        }

        {
          // Sets are read in the same six-column shape and added to the same collection, so
          // callers see them as hierarchies of this dimension.
          string[] restrictions2 = { "SET_NAME", "SET_CAPTION", "DESCRIPTION", "SUBSET_CARDINALITY", "DEFAULT_MEMBER", "ALL_MEMBER" };
          string[] values2 = { cube != null ? cube.UniqueName : null, UniqueName };
          if (db.Connection.GetSchemaMetaData(OlapSchemaType.OlapSets, restrictions2, values2, out rows))
          {
            foreach (ISchemaRow row in rows)
            {
              AleaHierarchy hierarchy = new AleaHierarchy(
                this, row[0], row[1], row[2], row.Int64(3), row[4], row[5]);
              hierarchies.Add(hierarchy.UniqueName, hierarchy);
            }
          }

          // Returned even when both queries failed, as an empty collection; null here only ever
          // means disconnected.
          return hierarchies;
        }
      }
    }

    public DimensionType DimensionType
    {
      get { return type; }
    }

    public string DefaultMemberUniqueName
    {
      get { return null; }
    }

    public string DefaultMemberCaption
    {
      get { return null; }
    }

    public long DimensionOrdinal
    {
      get { return -1; }
    }

    public long DimensionCardinality
    {
      get { return cardinality; }
    }

    /// <summary>
    /// Re-runs the hierarchy query and takes the unique name, column 0, of the first row; it
    /// returns null when disconnected, when the query fails or when no rows come back.
    /// </summary>
    public string DefaultHierarchyUniqueName
    {
      get
      {
        AleaNativeDatabase db = database != null ? database : cube.Database;
        if (!db.IsConnected)
        {
          Root.ApplicationLog.Warning(
            LogId.DatabaseDisconnectedError, "Cannot obtain hierarchies - not connected.");
          return null;
        }
        string[] restrictions = { 
          "HIERARCHY_UNIQUE_NAME", 
          "HIERARCHY_CAPTION", "DESCRIPTION", 
          "HIERARCHY_CARDINALITY",
          "DEFAULT_MEMBER",
          "ALL_MEMBER" };
        string[] values = { cube != null ? cube.UniqueName : null, UniqueName };
        ISchemaRows rows;
        if (db.Connection.GetSchemaMetaData(OlapSchemaType.OlapHierarchies, restrictions, values, out rows))
        {
          // Consider the first hierarchy to be the default one:
          ISchemaRow row = rows.Count > 0 ? rows[0] : null;
          if (row != null)
            return row[0];
        }

        return null;
      }
    }

    /// <summary>
    /// Same query and same first-row rule as DefaultHierarchyUniqueName, but returns the caption,
    /// column 1.
    /// </summary>
    public string DefaultHierarchyCaption
    {
      get
      {
        AleaNativeDatabase db = database != null ? database : cube.Database;
        if (!db.IsConnected)
        {
          Root.ApplicationLog.Warning(
            LogId.DatabaseDisconnectedError, "Cannot obtain hierarchies - not connected.");
          return null;
        }
        string[] restrictions = { 
          "HIERARCHY_UNIQUE_NAME", 
          "HIERARCHY_CAPTION", "DESCRIPTION", 
          "HIERARCHY_CARDINALITY",
          "DEFAULT_MEMBER",
          "ALL_MEMBER" };
        string[] values = { cube != null ? cube.UniqueName : null, UniqueName };
        ISchemaRows rows;
        if (db.Connection.GetSchemaMetaData(OlapSchemaType.OlapHierarchies, restrictions, values, out rows))
        {
          // Consider the first hierarchy to be the default one:
          ISchemaRow row = rows.Count > 0 ? rows[0] : null;
          if (row != null)
            return row[1];
        }

        return null;
      }
    }

    public Guid DimensionGuid
    {
      get { return Guid.Empty; }
    }

    public string Annotations
    {
      get { return null; }
    }

    public bool IsVirtual
    {
      get { return false; }
    }

    public INamedSets NamedSets
    {
      // A new, empty NamedSets object on every read.
      get { return new NamedSets(); }
    }

    public string GetDimensionProperty(string propertyName)
    {
      return null;
    }

    public IObjectModelRoot Root
    {
      get { return database == null ? cube.Root : database.Root; }
    }

    public AleaNativeDatabase Database
    {
      get { return database == null ? cube.Database : database; }
    }

    public AleaCube Cube
    {
      get { return cube; }
    }
  }
}

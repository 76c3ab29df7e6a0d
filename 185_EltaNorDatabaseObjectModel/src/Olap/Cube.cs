/*
 * Represents one cube of an OLAP database and answers questions about it through two channels.
 * Dimension, measure and update-date lookups go to the shared metadata cache, keyed by the cube's
 * UniqueName. Schema rowsets for measures, KPIs, members, SAP variables and Alea rules are read
 * through the owning database's connection, restricted to this catalog and cube. Cell writes are
 * built as query text (UPDATE CUBE, WriteValue, SplashValue) and run through the database's
 * ExecuteUpdateQuery. Alea rules and SAP variables are fetched lazily and cached in fields, and
 * the database descriptor's provider and driver decide which path each member takes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.ODBO;
using EltaNor.DatabaseObjectModel.Olap.MetadataCache;
using AlnoLix.Tools;

namespace EltaNor.DatabaseObjectModel.Olap
{

  /// <summary>
  /// Represents the Cube Class
  /// </summary>
  internal class Cube : OlapObject, ICube
  {
    /// <summary>Regularly update the member definitions</summary>
    internal DateTime m_lastTimeReadForDimensions;

    /// <summary>
    /// Indicates the cubes type.
    /// </summary>
    protected CubeType m_cubeType;

    /// <summary>
    /// Setting this property, to take care of synchronisation
    /// of actual Database and global List of Databases
    /// </summary>
    protected OlapDatabase m_database = null;

    /// <summary>
    /// Indicates the cube creation date.
    /// </summary>
    protected DateTime m_createdOn;

    /// <summary>
    /// Indicates the cubes annotation, should be delivered in the cubes description
    /// </summary>
    protected string m_annotations;

    /// <summary>
    /// Indicates the cubes Guid
    /// </summary>
    protected Guid m_guid;

    /// <summary>
    /// Indicates if the Cube is fully writable
    /// (e.g. a cube of a dsa is not writable, ...)
    /// </summary>
    protected CubeWritableState m_cubeWritableSate;

    /// <summary>
    /// Filled by the first GetSapVariables call on a SAP provider and then returned unchanged for
    /// the life of this instance; nothing here clears it.
    /// </summary>
    private SapVariables sapVariables = null; // only created if needed

    /// <summary>
    /// Indicates the cube's alea rules contents.
    /// </summary>
    private string m_aleaRules;

    /// <summary>
    /// Receives every Dimensions, MeasureDimensions, LastSchemaUpdate and LastDataUpdate request,
    /// each passing UniqueName as the key, so this class keeps no copy of those values itself.
    /// </summary>
    private IMetadataCache m_metadataCache;


    /// <summary>
    /// Constructor to create an empty cube.
    /// properties NLCaption, NLDescription and NLAnnotation are set by another constructor
    /// </summary>
    /// <param name="_cache">The holder for the objects from OLAP</param>
    /// <param name="db">The database to which the cube belongs.</param>
    /// <param name="cubeName">The cube name</param>
    /// <param name="cubeCaption">The cube caption</param>
    /// <param name="cubeType">Type of cube (Writable/true, Local/false)</param>
    /// <param name="description">The cubes description</param>    
    /// <param name="creationDate">The date of cube creation</param>
    /// <param name="annotations">Annotation/Remarks for the database</param>
    /// <param name="guid">GUID of the database</param>
    /// <param name="cubeWritableState">Status of database</param>
    public Cube(IMetadataCache _cache, OlapDatabase db, string _uniqueName, string _caption, string _description, CubeType cubeType,
        DateTime creationDate, string annotations, Guid guid,CubeWritableState cubeWritableState) :
        base(_uniqueName, _caption, _description)
    {
      // The database is stored without a null check, but Root, every schema query and every update
      // path dereference it, so a cube needs a non-null owner.
      m_database = db;
      m_cubeType = cubeType;
      m_createdOn = creationDate;
      m_lastTimeReadForDimensions = DateTime.Now;
      m_annotations = annotations;
      m_guid = guid;
      m_cubeWritableSate = cubeWritableState;
      // Null means the rules were never fetched; AleaRules later stores either the fetched text or
      // an empty string, so a null value never survives a lookup on an Alea provider.
      m_aleaRules = null;
      m_metadataCache = _cache;
    }

    #region ICube Members

    /// <summary>
    /// Returns the database to which the cube belongs.
    /// </summary>
    public OlapDatabase Database
    {
      get { return m_database; }
    }

    /// <summary>
    /// Returns the object, which owns the database object
    /// </summary>
    public IObjectModelRoot Root
    {
      // The root, which supplies the application log and message stack used below, is always taken
      // from the owning database.
      get { return m_database.Root; }
    }

    /// <summary>
    /// Returns the type of the OlapObject  e.g. Cube, Dimension, Measure, ...
    /// </summary>
    public override OlapObjectType Type
    {
      get { return OlapObjectType.Cube; }
    }

    /// <summary>
    /// Returns the type of the cube.
    /// </summary>
    public CubeType CubeType
    {
      get { return m_cubeType; }
    }

    /// <summary>
    /// Get the measures columns names and types
    /// </summary>
    public DataTable MeasuresColumnNamesAndTypes
    {
      get
      {
        // Only the cube name is restricted here; the catalog comes from the connection the
        // database already holds.
        Restriction r0 = new Restriction(RestrictionColumnName.cubeName, UniqueName);
        Restriction[] restrictions = { r0 };
        return m_database.Connection.GetAvailableColumns(OlapSchemaType.Measures, restrictions);
      }
    }

    /// <summary>
    /// Get the members columns names and types
    /// </summary>
    public DataTable MembersColumnNamesAndTypes
    {
      get
      {
        Restriction r0 = new Restriction(RestrictionColumnName.cubeName, UniqueName);
        Restriction[] restrictions = { r0 };
        return m_database.Connection.GetAvailableColumns(OlapSchemaType.Members, restrictions);
      }
    }

    /// <summary>
    /// Method is deprecated. Use GetMeasuresRowset()
    /// with DataTable argument instead.
    /// </summary>
    /// <returns></returns>
    public IMeasureDataReader GetMeasuresRowset()
    {
      // This overload passes the database's mandatory column table itself as the column list, so
      // it returns exactly the mandatory fields.
      Restriction r0 = new Restriction(RestrictionColumnName.catalogName, m_database.CatalogName);
      Restriction r1 = new Restriction(RestrictionColumnName.cubeName, UniqueName);
      Restriction[] restrictions = { r0, r1 };
      return new MeasureDataReader(m_database.Connection.GetDataReader(OlapSchemaType.Measures,
          m_database.MeasureReaderMandatoryDataTable, restrictions, m_database.RowsetGranularity));
    }

    /// <summary>
    /// Get measures rowset with one instance of each measure.
    /// Use the DataTable to define which fields should be retrieved
    /// and what their types are.
    /// </summary>
    /// <param name="columnTypesOrNames">DataTable with the list of required fields</param>
    /// <returns>MeasureDataReader object.</returns>
    public IMeasureDataReader GetMeasuresRowset(DataTable columnTypesOrNames)
    {
      Restriction r0 = new Restriction(RestrictionColumnName.catalogName, m_database.CatalogName);
      Restriction r1 = new Restriction(RestrictionColumnName.cubeName, UniqueName);
      Restriction[] restrictions = { r0, r1 };
      // Mandatory columns missing from the caller's table are added to that same table, so the
      // caller's DataTable is changed in place. For example, a caller table with {A} and a
      // mandatory table with {A, B} leaves the caller holding {A, B}. Columns added by name get
      // the DataColumnCollection default type, string. Columns already present are skipped, so no
      // duplicate names arise.
      foreach (DataColumn dr in m_database.MeasureReaderMandatoryDataTable.Columns)
      {
        if (!columnTypesOrNames.Columns.Contains(dr.ColumnName))
        {
          columnTypesOrNames.Columns.Add(dr.ColumnName);
        }
      }
      return new MeasureDataReader(m_database.Connection.GetDataReader(OlapSchemaType.Measures,
          columnTypesOrNames,
          restrictions,
          m_database.RowsetGranularity));
    }

    /// <summary>
    /// Returns the collection of dimensions of the cube.
    /// </summary>
    public IDimensions Dimensions
    {
      // Each read asks the cache again, so the result follows whatever the cache currently holds
      // for this cube name.
      get { return m_metadataCache.GetDimensions(UniqueName); }
    }

    /// <summary>
    /// Gets the dimensions that represent measures
    /// </summary>
    public IDimensions MeasureDimensions
    {
      get { return m_metadataCache.GetMeasures(UniqueName); }
    }

    /// <summary>
    /// Gets the cache for this cube
    /// </summary>
    public IMetadataCache MetadataCache
    {
      get { return m_metadataCache; }
    }

    /// <summary>
    /// Returns the date of the last schema update
    /// </summary>
    public DateTime LastSchemaUpdate
    {
      get { return m_metadataCache.GetSchemaUpdate(UniqueName); }
    }

    /// <summary>
    /// Returns the date of the last data update
    /// </summary>
    public DateTime LastDataUpdate
    {
      get { return m_metadataCache.GetDataUpdate(UniqueName); }
    }

    /// <summary>
    /// Returns the cube creation date
    /// </summary>
    public DateTime DateOfCreation
    {
      get
      {
        return m_createdOn;
      }
    }

    /// <summary>
    /// Returns the cubes GUID
    /// </summary>
    public Guid CubeGUID
    {
      get
      {
        return m_guid;
      }
    }

    /// <summary>
    /// Returns the cubes annotation
    /// </summary>
    public string Annottations
    {
      get
      {
        return m_annotations;
      }
    }

    /// <summary>
    /// Returns the collection of cube's sap variables
    /// </summary>
    public SapVariables SapVariables
    {
      get { return GetSapVariables(); }
    }

    /// <summary>
    /// Returns if a cube is writable or is defined over read-only cubes (databaseID)
    /// </summary>
    public CubeWritableState IsWritable
    {
      get { return m_cubeWritableSate; }
    }

    /// <summary>
    /// Returns the KPIs contained in this cube
    /// </summary>
    public IKPIs KPIs
    {
      get
      {
        return GetKPIs();
      }
    }

    /// <summary>
    /// Returns the XML text of alea rules
    /// </summary>
    public string AleaRules
    {
      get
      {
        // The fetch runs only while nothing is cached and only for the Alea provider. Other
        // providers get null on every read, because m_aleaRules stays null for them.
        if (m_aleaRules == null
            && this.Database.Descriptor.Provider == ProviderType.alea)
        {
          string[] members = { "XML" };
          // The request document names this cube by inserting UniqueName as-is into the {0}
          // placeholder.
          string restrictionString = string.Format(
#region AleaRulesInfo
"<Alea:Document xmlns:Alea=\"http://www.vendor.example\"><Alea:Request RequestID=\"1\" Class=\"Cube\" Method=\"GetRules\">" +
    "<Alea:Cube Name=\"{0}\"/>" +
"</Alea:Request></Alea:Document>"
#endregion
, this.UniqueName);
          Restriction aleaRestriction = null;
          // The msolap driver and all other drivers expect the same XML request in different
          // restriction columns, so only the column choice depends on the driver.
          if (this.Database.Descriptor.Driver == ProviderDriver.msolap)
          {
            aleaRestriction = new Restriction(RestrictionColumnName.restrictedPropertiesMsolap, restrictionString);
          }
          else
          {
            aleaRestriction = new Restriction(RestrictionColumnName.restrictedPropertiesMondrian, restrictionString);
          }
          Restriction[] restrictions = { aleaRestriction };
          ISchemaRows rows;
          if (this.Database.Connection.GetSchemaMetaData(OlapSchemaType.Properties,
              members, restrictions, out rows))
          {
            // The first column of the first returned row is taken as the whole rules text.
            m_aleaRules = rows[0][0];
          }
          else
          {
            // A failed metadata call caches an empty string, so later reads return "" without
            // asking the server again.
            m_aleaRules = "";
          }
        }
        return m_aleaRules;
      }
    }

    #endregion

    #region Private & internal functions

    /// <summary>
    /// gets the KPIs from the database.
    /// </summary>
    /// <returns>Returns the cubes KPIs</returns>
    protected KPIs GetKPIs()
    {
      // toggle to not use MS KPIs
      if (m_database.Descriptor.Provider != ProviderType.msolap || m_database.Descriptor.IsAS2000 == true)
      {
        // Providers other than msolap, and msolap on AS2000, get an empty collection, while a
        // disconnected database gets null. Callers must therefore handle both an empty result and
        // null.
        Root.ApplicationLog.Debug(LogId.ObjectModel_CubeDim, "ICube.KPIs : This DB doesn't support the KPIs");
        return new KPIs();
      }

      if (!m_database.IsConnected)
      {
        Root.ApplicationLog.Warning(LogId.ObjectModel_CubeDim, "ICube.KPIs : Database is not connected");
        return null;
      }
#region GetKPIs
      // The row indexes used below refer to positions in this array: row[0] is MEASUREGROUP_NAME,
      // row[1] is KPI_NAME, row[14] is ANNOTATIONS, and so on.
      string[] members = { "MEASUREGROUP_NAME", "KPI_NAME","KPI_CAPTION",
"KPI_DESCRIPTION","KPI_DISPLAY_FOLDER","KPI_VALUE","KPI_GOAL","KPI_STATUS","KPI_TREND",
"KPI_STATUS_GRAPHIC","KPI_TREND_GRAPHIC", "KPI_WEIGHT", "KPI_CURRENT_TIME_MEMBER" ,
"KPI_PARENT_KPI_NAME","ANNOTATIONS"};
      Restriction r0 = new Restriction(RestrictionColumnName.catalogName, m_database.CatalogName);
      Restriction r1 = new Restriction(RestrictionColumnName.cubeName, UniqueName);
      Restriction[] restrictions = { r0, r1 };
#endregion
      ISchemaRows rows;
      KPIs foundKPIs = new KPIs();
      try
      {
        // When the call returns false, no KPI is added and the empty collection is logged and
        // returned as a normal result.
        if (m_database.Connection.GetSchemaMetaData(OlapSchemaType.KPIs, members, restrictions, out rows))
        {
          // Add the rows to the KPIs
          foreach (ISchemaRow row in rows)
          {
            KPI kpi = new KPI(this,
                row[1], /* NAME */
                row[2], /* CAPTION */
                row[3], /* DESCRIPTION */
                row[0], /* MEASUREGROUP_NAME */
                row[5], /* KPI_VALUE */
                row[6], /* KPI_GOAL */
                row[7], /* KPI_STATUS */
                row[8], /* KPI_TREND */
                row[9], /* KPI_STATUS_GRAPHIC */
                row[10], /* KPI_TREND_GRAPHIC */
                row[11], /* KPI_WEIGHT */
                row[12], /* KPI_CURRENT_TIME_MEMBER */
                row[3], /* KPI_DESCRIPTION */
                row[14], /* ANNOTATIONS */
                row[4] /* KPI_DISPLAY_FOLDER */
                );
            foundKPIs.Add(kpi);
          }
        }
        Root.ApplicationLog.Info(LogId.ObjectModel_CubeDim, "ICube.Dimensions : {0} KPIs obtained", foundKPIs.Count);
      }
      catch (Exception)
      {
        // Any exception, whether raised by the query or by building a KPI, discards the KPIs
        // collected so far and yields an empty collection.
        Root.ApplicationLog.Warning(LogId.ObjectModel_CubeDim, "ICube.KPIs : This DB does not suppoer the KPIs");
        return new KPIs();
      }
      return foundKPIs;
    }

    /// <summary>
    /// Update the cube cell.
    /// </summary>
    /// <param name="memberNames">Name of the member to be updated.</param>
    /// <param name="newValue">New value for the cube cell</param>
    /// <param name="updateMethod">The update method to be used during
    /// cell update.</param>
    /// <param name="weightValueExpression">weight value for weighted
    /// allocation.</param>
    /// <returns></returns>
    public bool UpdateCell(IList<string> memberNames, double newValue, CellUpdateMethod updateMethod,
        string weightValueExpression)
    {
      // The invariant culture fixes '.' as the decimal separator, so 1234.5 becomes "1234.5" under
      // any thread culture before it is spliced into the query text.
      return UpdateCell(memberNames, newValue.ToString(System.Globalization.CultureInfo.InvariantCulture), updateMethod, weightValueExpression);
    }

    /// <summary>
    /// Update the cube cell.
    /// </summary>
    /// <param name="memberNames">Name of the member to be updated.</param>
    /// <param name="newValue">New value for the cube cell</param>
    /// <param name="updateMethod">The update method to be used during
    /// cell update.</param>
    /// <param name="weightValueExpression">weight value for weighted
    /// allocation.</param>
    /// <returns></returns>
    public bool UpdateCell(IList<string> memberNames, string newValue, CellUpdateMethod updateMethod,
        string weightValueExpression)
    {
      bool retValue = false;
      string members = "";
      string cellUpdateString = "";
      // Prepare the member names
      foreach (var item in memberNames)
      {
        // Each name is followed by ", ", and the trailing separator is cut afterwards. For
        // example, ["[A].[x]", "[B].[y]"] becomes " ( [A].[x], [B].[y] ) ". An empty list leaves
        // members empty, so the Remove call gets a negative start index and throws
        // ArgumentOutOfRangeException.
        members = members + item + ", ";
      }
      // remove the last comma and a space
      members = members.Remove(members.Length - 2, 2);
      members = " ( " + members + " ) ";
      // For cube Sales, value 100 and EqualAllocation the final text is "UPDATE CUBE [Sales] SET
      // ( [A].[x], [B].[y] ) =100  USE_EQUAL_ALLOCATION". The cube name is always wrapped in
      // brackets here, unlike in the Alea methods and ValidateMember, which add brackets only when
      // they are missing.
      cellUpdateString = "UPDATE CUBE [" + UniqueName + "] SET " + members + "=" + newValue + "  ";
      // An update method not named in the switch adds no allocation clause. The two weighted
      // methods append weightValueExpression verbatim after their keyword.
      switch (updateMethod)
      {
        case CellUpdateMethod.EqualAllocation:
          cellUpdateString = cellUpdateString + "USE_EQUAL_ALLOCATION";
          break;
        case CellUpdateMethod.EqualIncrement:
          cellUpdateString = cellUpdateString + "USE_EQUAL_INCREMENT";
          break;
        case CellUpdateMethod.WeightedAllocation:
          cellUpdateString = cellUpdateString + "USE_WEIGHTED_ALLOCATION " + weightValueExpression;
          break;
        case CellUpdateMethod.WeightedIncrement:
          cellUpdateString = cellUpdateString + "USE_WEIGHTED_INCREMENT " + weightValueExpression;
          break;
      }
      // The database's result is returned as-is. Success and failure are both logged at Info
      // level, and exceptions from the call are not caught here.
      retValue = m_database.ExecuteUpdateQuery(cellUpdateString);
      if (retValue)
      {
        Root.ApplicationLog.Info(LogId.ObjectModel_CubeDim, "Update cell succeeded");
      }
      else
      {
        Root.ApplicationLog.Info(LogId.ObjectModel_CubeDim, "Update cell failed");
      }
      return retValue;
    }



    /// <summary>
    /// Method to validate a data member
    /// Not supported in mondrian
    /// </summary>
    /// <param name="member"></param>
    /// <returns></returns>
    public bool IsItDataMember(string member)
    {
      bool retValue = false;
      // On the mondrian provider no query is sent and the result is always false.
      if (m_database.Descriptor.Provider != ProviderType.mondrian)
      {
        // The query asks for the member together with its DataMember. The method returns true only
        // when exactly two rows come back; with one row, three rows or none it returns false.
        string queryString =
            "Select { Union({" + member + "},{" + member + ".DataMember}) }On Columns, {} On Rows From " + UniqueName;

        //MDX query to get data
        IMemberDataReader dr = m_database.ExecuteQuery(queryString);
        // A null reader leaves the result false; otherwise every row is read and counted before
        // the reader is closed.
        if (dr != null)
        {
          int count = 0;
          while (dr.Read())
          {
            count += 1;
          }
          if (count == 2)
          {
            retValue = true;
          }
          // Close the reader
          dr.Close();
        }
      }
      return retValue;

    }



    /// <summary>
    /// Method to validate a cube member
    /// </summary>
    /// <param name="member"></param>
    /// <returns></returns>
    public bool ValidateMember(string member)
    {
      // The schema-rowset check runs first for every provider except mondrian and orientdb, and
      // only for names ending in ']'. Exactly one matching row returns true at once. Zero or
      // several rows, a false return, or an exception all fall through to the query check below.
      if (m_database.Descriptor.Provider != ProviderType.mondrian &&
          m_database.Descriptor.Provider != ProviderType.orientdb)
      {
        string[] members = { "MEMBER_CAPTION" };
        Restriction r0 = new Restriction(RestrictionColumnName.catalogName, m_database.CatalogName);
        Restriction r1 = new Restriction(RestrictionColumnName.cubeName, UniqueName);
        Restriction r2 = new Restriction(RestrictionColumnName.memberUniqueName, member);
        Restriction[] restrictions = { r0, r1, r2 };
        if (member.EndsWith("]"))
        {
          try
          {
            ISchemaRows rows;
            if (m_database.Connection.GetSchemaMetaData(OlapSchemaType.Members, members, restrictions, out rows))
            {
              if (rows.Count == 1) // accept only one (unique) member
                return true;
            }
          }
          catch (Exception)
          {
            // if the odbdl interface does not support this approach, try the string approach
          }
        }
      }

      // Create the query to get the result
      string universalCube = UniqueName;
      // Brackets are added only when missing, so "Sales" and "[Sales]" both end up as "[Sales]".
      if (!universalCube.StartsWith("["))
      {
        universalCube = "[" + universalCube + "]";
      }

      // True only when the query yields exactly one row. The finally block closes the reader on
      // every path, including the early return. Exceptions from ExecuteQuery or Read are not
      // caught, so they reach the caller.
      string queryString = "Select { " + member + "} On Columns, {} On Rows From " + universalCube;
      // Create a datareader object to read the daya
      IMemberDataReader dr = null;
      try
      {
        dr = m_database.ExecuteQuery(queryString);
        if (dr != null)
        {
          int count = 0;
          while (dr.Read())
          {
            count += 1;
          }
          if (count == 1) // accept only one (unique) member
          {
            return true;
          }
        }
      }
      finally
      {
        if (dr != null)
        {
          dr.Close();
        }
      }
      return false;
    }


    /// <summary>
    /// a method to validate a member and get it's properties (ildren_cardinality, level_number, caption, ...)
    /// the hierarchy and the dimension arguments are used to distinguish member from different dimensions/hierarchies
    /// which have the same member properties (but the children_cardinality because if two members are the same, children_cardinality must be the same too)
    /// </summary>
    /// <param name="member">uniqueName of the member e.g.: "[level_1].[d1m1]"</param>
    /// <param name="dim">uniqueName of dimension that the hierarchy belongs to e.g.: "[d1]"</param>
    /// <param name="hier">uniqueName of hierarchy e.g.: "[d1]"</param>
    /// <param name="info">member informations (children-cardinality, levelname, levelnumber, ...)</param>
    /// <returns></returns>
    public bool ValidateMember(string member, string dim, string hier, IOlapMemberInfo info)
    {

      // Create required restrictions
#region GetMemberCaption
      string[] members = { "MEMBER_CAPTION", "MEMBER_TYPE", "LEVEL_NUMBER", "CHILDREN_CARDINALITY",
"HIERARCHY_UNIQUE_NAME", "DIMENSION_UNIQUE_NAME", "PARENT_LEVEL", "LEVEL_UNIQUE_NAME", "PARENT_UNIQUE_NAME"};
      // Restricting on dimension and hierarchy as well tells apart members whose unique names are
      // identical in different dimensions or hierarchies.
      Restriction r0 = new Restriction(RestrictionColumnName.catalogName, m_database.CatalogName);
      Restriction r1 = new Restriction(RestrictionColumnName.cubeName, UniqueName);
      Restriction r2 = new Restriction(RestrictionColumnName.memberUniqueName, member);
      Restriction r3 = new Restriction(RestrictionColumnName.dimensionUniqueName, dim);
      Restriction r4 = new Restriction(RestrictionColumnName.hierarchyUniqueName, hier);
      Restriction[] restrictions = { r0, r1, r2, r3, r4 };
#endregion
      // Unlike the one-argument overload, this one has no query fallback. A name not ending in
      // ']', zero or several rows, a false return, or a caught exception all return false.
      if (member.EndsWith("]"))
      {
        try
        {
          ISchemaRows rows;
          if (m_database.Connection.GetSchemaMetaData(OlapSchemaType.Members, members, restrictions, out rows))
          {
            if (rows.Count == 1) // accept only one (unique) member
            {
              // check, that the member belongs to the asked hierarchy, for MSOLAP provider
              string hierarchyUName = rows[0][4];
              string dimensionUName = rows[0][5];
              if (!String.IsNullOrEmpty(hierarchyUName) && hier != hierarchyUName)
                return false;
              if (!String.IsNullOrEmpty(dimensionUName) && dim != dimensionUName)
                return false;

              info.caption = rows[0][0];
              // Numeric fields are parsed only when the provider returns text, so empty columns
              // leave the earlier values in info. Caption, level name and parent name are always
              // overwritten, even with empty text.
              if (!String.IsNullOrEmpty(rows[0][1]))
                info.type = rows[0].Int64(1);
              if (!String.IsNullOrEmpty(rows[0][2]))
                info.level = rows[0].Int64(2);

              // get the children cardinality, but need to take into account that this may be empty
              if (!String.IsNullOrEmpty(rows[0][3]))
                info.childrenCardinality = rows[0].Int64(3);

              if (!String.IsNullOrEmpty(rows[0][6]))
                info.parentLevelNumber = rows[0].Int64(6);
              info.levelName = rows[0][7];
              info.parentName = rows[0][8];
              return true;
            }
          }
        }
        catch (Exception)
        {
          // if the odbdl interface does not support this approach, try the string approach
        }
      }
      return false;
    }

    /// <summary>
    /// Execute the alea write value command.
    /// </summary>
    /// <param name="memberNames">The memberUniqueNames</param>
    /// <param name="strValue">The value</param>
    /// <returns>Returns true if successfull, otherwise False</returns>
    public bool AleaWriteValue(IList<string> memberNames, string strValue)
    {
#region WriteAlgoCommand
      // Builds a single select around WriteValue. For members [A].[x] and [B].[y], value "100" and
      // cube Sales the text is "SELECT {WriteValue(([A].[x], [B].[y]),100)} on AXIS(0) FROM
      // [Sales]".
      bool bRetval = false;
      bool placeSemiComma = false;

      StringBuilder strBld = new StringBuilder(1024);
      strBld.Append("SELECT {WriteValue((");

      foreach (string item in memberNames)
      {
        // The flag makes ", " go between items but never before the first one, so no trailing
        // separator has to be removed later.
        if (placeSemiComma)
        {
          strBld.Append(", ");
        }
        else
        {
          placeSemiComma = true;
        }
        strBld.Append(item);
      }

      strBld.Append("),");

      strBld.Append(strValue);
      strBld.Append(")} on AXIS(0) FROM ");

      // Brackets are added only when the name does not already start with '['. An empty UniqueName
      // throws IndexOutOfRangeException when its first character is read.
      if (UniqueName[0] == '[')
      {
        strBld.Append(UniqueName);
      }
      else
      {
        strBld.Append("[");
        strBld.Append(UniqueName);
        strBld.Append("]");
      }
#endregion
      // Exceptions from the update call are not caught here, whereas AleaSplashValue catches them
      // and returns false.
      bRetval = m_database.ExecuteUpdateQuery(strBld.ToString());
      if (bRetval)
      {
        Root.ApplicationLog.Info(LogId.ObjectModel_CubeDim, "Alea write value succeeded");
      }
      else
      {
        Root.ApplicationLog.Info(LogId.ObjectModel_CubeDim, "Alea write value failed");
      }
      return bRetval;
    }

    /// <summary>
    /// Execute the alea splash value command.
    /// </summary>
    /// <param name="iAllocationMode">Allocation Mode</param>
    /// <param name="memberNames">The memberUniqueName</param>
    /// <param name="sourceCells"></param>
    /// <param name="strValue">The value</param>
    /// <returns>Returns true if successfull, otherwise False</returns>
    public bool AleaSplashValue(int iAllocationMode, List<string> memberNames, List<string> sourceCells, string strValue)
    {
#region SplashAlgoCommand
      // For mode 1, member [A].[x], no source cells, value "50" and cube Sales the text is "SELECT
      // {SplashValue(1,([A].[x]),50,1=0,6,1=1)} on AXIS(0) FROM [Sales]".
      bool bRetval = false;
      bool placeSemiComma = false;

      StringBuilder strBld = new StringBuilder(1024);
      strBld.Append("SELECT {SplashValue(");
      strBld.Append(iAllocationMode.ToString());
      strBld.Append(",(");

      foreach (string item in memberNames)
      {
        if (placeSemiComma)
        {
          strBld.Append(", ");
        }
        else
        {
          placeSemiComma = true;
        }
        strBld.Append(item);
      }

      strBld.Append("),");

      // The source tuple is written only when the list is non-null and non-empty; otherwise the
      // value follows the target tuple directly.
      if ((sourceCells != null) && (sourceCells.Count > 0))
      {
        strBld.Append("(");
        // The flag is reset so the first source cell gets no leading separator, since the target
        // loop left it set.
        placeSemiComma = false;
        foreach (string item in sourceCells)
        {
          if (placeSemiComma)
          {
            strBld.Append(", ");
          }
          else
          {
            placeSemiComma = true;
          }
          strBld.Append(item);
        }
        strBld.Append("),");
      }
      strBld.Append(strValue);

      // Mode 4 leaves off the fixed trailing arguments that every other mode receives.
      if (iAllocationMode != 4)
      {
        strBld.Append(",1=0,6,1=1");
      }
      strBld.Append(")} on AXIS(0) FROM ");

      if (UniqueName[0] == '[')
      {
        strBld.Append(UniqueName);
      }
      else
      {
        strBld.Append("[");
        strBld.Append(UniqueName);
        strBld.Append("]");
      }
#endregion
      try
      {
        bRetval = m_database.ExecuteUpdateQuery(strBld.ToString());
        if (bRetval)
        {
          Root.ApplicationLog.Info(LogId.ObjectModel_CubeDim, "Alea splash value succeeded");
        }
        else
        {
          Root.ApplicationLog.Info(LogId.ObjectModel_CubeDim, "Alea splash value failed");
        }
        return bRetval;
      }
      catch (Exception e)
      {
        // On an exception the caller gets false, and the exception's message followed by a generic
        // message is pushed onto the root's message stack.
        Root.ApplicationLog.Info(LogId.ObjectModel_CubeDim, "Alea splash value failed.");
        Root.MessageStack.Add(e.Message);
        Root.MessageStack.Add("Splash value failed.");
        return false;

      }
    }

    /// <summary>
    /// Returns the cubes sap variables
    /// </summary>
    /// <returns>SapVariables of the cube</returns>
    protected SapVariables GetSapVariables()
    {
      // Only the SAP provider has variables; every other provider gets null, and nothing is cached
      // for it.
      if (m_database.Descriptor.Provider == ProviderType.sap)
      {
        // After the first call the same collection is returned, so the schema is queried at most
        // once for each Cube instance.
        if (sapVariables != null) // buffered sap variables are the same for a cube (single selection necessary for each specialized report only once per session)
          return sapVariables;

        // The collection is created and cached before the query runs, so a failed query leaves an
        // empty, non-null collection cached.
        sapVariables = m_database.Factory.CreateSapVariables(this);
        // enumerate variables and add them to SapVariables
#region SapVariablesMetaData
        string[] members = {
"CUBE_NAME", "VARIABLE_NAME", "VARIABLE_CAPTION", "VARIABLE_UID", "VARIABLE_ORDINAL", "VARIABLE_TYPE", "DATA_TYPE",
"CHARACTER_MAXIMUM_LENGTH", "VARIABLE_SELECTION_TYPE", "VARIABLE_ENTRY_TYPE", "REFERENCE_DIMENSION", "REFERENCE_HIERARCHY", "DEFAULT_LOW", "DEFAULT_LOW_CAP", "DEFAULT_HIGH", "DEFAULT_HIGH_CAP",
"DESCRIPTION"};
        Restriction r0 = new Restriction(RestrictionColumnName.cubeName, UniqueName);
        Restriction[] restrictions = { r0 };
#endregion
        ISchemaRows rows;
        if (m_database.Connection.GetSchemaMetaData(OlapSchemaType.SapVariables, members, restrictions, out rows))
        {
          foreach (ISchemaRow row in rows)
          {
            SapVariable sapVar = m_database.Factory.CreateSapVariable(sapVariables);
            // Columns are read by their position in the requested array: 1 is the name, 2 the
            // caption, 16 the description and 3 the GUID. The code columns 5, 8 and 9 go through
            // the converters below, which throw on unknown codes. Such a throw ends the loop and
            // leaves the partly filled collection cached.
            sapVar.SetData(
                row[1], row[2], row[16], row.Guid(3), row.Int32(4),
                GetSapVariableType(row.Int32(5)), GetSapVariableDataType(row[6]), row.Int64(7),
                GetSapVariableSelectionType(row.Int32(8)), GetSapVariableEntryType(row.Int32(9)),
                row[11], row[10], row[12], row[13], row[14], row[15]);
            sapVariables.Add(sapVar);
          }
        }
        return sapVariables;
      }
      return null;
    }

    /// <summary>
    /// Only the data type "CHAR" is mapped, to string; any other value, including null, yields a
    /// null Type.
    /// </summary>
    private Type GetSapVariableDataType(string type)
    {
      Type retValue = null;
      if (type == "CHAR")
      {
        retValue = typeof(string);
      }

      return retValue;
    }

    /// <summary>
    /// Codes 1 to 3 map to Member, Hierarchy and Numeric. Any other code is logged and raises
    /// DWCoreException, so the initial value is never returned for an unknown code.
    /// </summary>
    private SapVariableType GetSapVariableType(int type)
    {
      SapVariableType retValue = SapVariableType.Member;
      switch (type)
      {
        case 1:
          retValue = SapVariableType.Member;
          break;
        case 2:
          retValue = SapVariableType.Hierarchy;
          break;
        case 3:
          retValue = SapVariableType.Numeric;
          break;
        default:
          Root.ApplicationLog.Debug(LogId.ObjectModel_CubeDim, "enumSapVariableType out of range");
          throw new DWCoreException("enumSapVariableType out of range");
      }
      return retValue;
    }

    /// <summary>
    /// Codes 1 to 3 map to Value, Interval and Complex. Any other code is logged and raises
    /// DWCoreException.
    /// </summary>
    private SapVariableValueType GetSapVariableSelectionType(int type)
    {
      SapVariableValueType retValue = SapVariableValueType.Value;
      switch (type)
      {
        case 1:
          retValue = SapVariableValueType.Value;
          break;
        case 2:
          retValue = SapVariableValueType.Interval;
          break;
        case 3:
          retValue = SapVariableValueType.Complex;
          break;
        default:
          Root.ApplicationLog.Debug(LogId.ObjectModel_CubeDim, "enumSapVariableSelectionType out of range");
          throw new DWCoreException("enumSapVariableSelectionType out of range");
      }
      return retValue;
    }

    /// <summary>
    /// This mapping starts at 0: 0 is Optional, 1 is Mandatory and 2 is MandatoryNotInitial. Any
    /// other code is logged and raises DWCoreException.
    /// </summary>
    private SapVariableEntryType GetSapVariableEntryType(int type)
    {
      SapVariableEntryType retValue = SapVariableEntryType.Optional;
      switch (type)
      {
        case 0:
          retValue = SapVariableEntryType.Optional;
          break;
        case 1:
          retValue = SapVariableEntryType.Mandatory;
          break;
        case 2:
          retValue = SapVariableEntryType.MandatoryNotInitial;
          break;
        default:
          Root.ApplicationLog.Debug(LogId.ObjectModel_CubeDim, "enumSapVariableEntryType out of range");
          throw new DWCoreException("enumSapVariableEntryType out of range");
      }
      return retValue;
    }

    /// <summary>
    /// Checks the Uname is properly formatted and exists.
    /// Returns true if the Uname is valid, otherwise false
    /// Handles both DWH and ALEA UName
    /// </summary>
    /// <param name="memberUniqueName">Uname to be validated</param>
    /// <returns>bool</returns>
    public bool IsMemberUniqueName(string memberUniqueName)
    {
      Hierarchies hiers = new Hierarchies();
#region GetMemberCaption
      string[] members = { "MEMBER_UNIQUE_NAME" };
      Restriction r0 = new Restriction(RestrictionColumnName.catalogName, this.Database.CatalogName);
      Restriction r1 = new Restriction(RestrictionColumnName.cubeName, UniqueName);
      Restriction r2 = new Restriction(RestrictionColumnName.memberUniqueName, memberUniqueName);
      Restriction[] restrictions = { r0, r1, r2 };
#endregion
      ISchemaRows rows;
      // Returns true only when exactly one row comes back and its name matches the input under
      // String.Compare, which is culture-sensitive and case-sensitive, so "[a]" does not match
      // "[A]". Exceptions from the metadata call are not caught.
      if (this.Database.Connection.GetSchemaMetaData(OlapSchemaType.Members, members, restrictions, out rows)
          && rows.Count == 1
          && String.Compare(rows[0][0], memberUniqueName) == 0)
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Gets the unique names from a caption. hierarchy name
    /// applies only to Ale queries.
    /// </summary>
    /// <param name="memberCaption">Caption of the member</param>
    /// <param name="memberUName">[out] members Unique name</param>
    /// <param name="hierarchyUName">[out] hierarchy of the member</param>
    /// <returns>returns true if both names found uniquely, else false</returns>
    public bool GetMemberUNamefromCaption(string memberCaption, out string memberUName, out string hierarchyUName)
    {
      Hierarchies hiers = new Hierarchies();
#region GetMemberCaption
      string[] members = { "MEMBER_UNIQUE_NAME", "HIERARCHY_UNIQUE_NAME" };
      Restriction r0 = new Restriction(RestrictionColumnName.catalogName, this.Database.CatalogName);
      Restriction r1 = new Restriction(RestrictionColumnName.cubeName, UniqueName);
      Restriction r2 = new Restriction(RestrictionColumnName.memberCaption, memberCaption);
      Restriction[] restrictions = { r0, r1, r2 };
#endregion
      ISchemaRows rows;
      // A caption shared by several members yields several rows and therefore false, just as no
      // match does.
      if (this.Database.Connection.GetSchemaMetaData(OlapSchemaType.Members, members, restrictions, out rows)
          && rows.Count == 1)
      {
        memberUName = rows[0][0];
        hierarchyUName = rows[0][1];
        return true;
      }
      // Both out values are set to empty strings on failure, so callers never see them unassigned.
      memberUName = string.Empty;
      hierarchyUName = string.Empty;
      return false;
    }



    #endregion
  }
}

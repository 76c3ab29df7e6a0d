using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using EltaNor.Common;
using EltaNor.Common.Extenders;
using EltaNor.DatabaseInterfaces.ODBO;

namespace EltaNor.DatabaseObjectModel.AleaNative
{
    using Olap;

    /// <summary>
    /// Cube of the native cube engine, read from the engine's schema rowsets. The native
    /// connection carries metadata only: measures, writeback, KPIs and SAP variables are not
    /// available, and those members answer null, false or Unknown.
    /// </summary>
    class AleaCube : OlapObject, ICube
    {
        private AleaNativeDatabase database;
        private CubeType cubeType;

        public AleaCube(AleaNativeDatabase _database, string _uniqueName, string _caption,
            string _description, CubeType _cubeType)
            : base(_uniqueName, _caption, _description)
        {
            database = _database;
            cubeType = _cubeType;
        }

        public override OlapObjectType Type
        {
            get { return OlapObjectType.Cube; }
        }

        public AleaNativeDatabase Database
        {
            get { return database; }
        }

        public IObjectModelRoot Root
        {
            get { return database.Root; }
        }

        public CubeType CubeType
        {
            get { return cubeType; }
        }

        /// <summary>
        /// The cube's dimensions, read like the database's unassigned ones but restricted to this
        /// cube. Null when not connected.
        /// </summary>
        public IDimensions Dimensions
        {
            get
            {
                if (!database.IsConnected)
                {
                    Root.ApplicationLog.Warning(LogId.DatabaseDisconnectedError, "Cannot obtain dimensions - not connected.");
                    return null;
                }
                string[] restrictions = {
                    "DIMENSION_NAME",
                    "DIMENSION_CAPTION",
                    "DESCRIPTION",
                    "DIMENSION_TYPE",
                    "DIMENSION_CARDINALITY" };
                string[] values = { UniqueName };
                ISchemaRows rows;
                AleaDimensions dimensions = new AleaDimensions();
                if (database.Connection.GetSchemaMetaData(OlapSchemaType.DBSchema_Dimensions, restrictions, values, out rows))
                {
                    foreach (ISchemaRow row in rows)
                    {
                        AleaDimension dimension = new AleaDimension(this, row[0], row[1], row[2], (DimensionType)row.Int32(3), row.Int64(4));
                        dimensions.Add(dimension.UniqueName, dimension);
                    }
                }
                return dimensions;
            }
        }

        public IDimensions MeasureDimensions { get { return null; } }
        public DataTable MeasuresColumnNamesAndTypes { get { return null; } }
        public DataTable MembersColumnNamesAndTypes { get { return null; } }
        public IMeasureDataReader GetMeasuresRowset(DataTable columnTypesOrNames) { return null; }
        public IMeasureDataReader GetMeasuresRowset() { return null; }

        public bool UpdateCell(IList<string> memberNames, double newValue, CellUpdateMethod updateMethod, string weightValueExpression) { return false; }
        public bool UpdateCell(IList<string> memberNames, string newValue, CellUpdateMethod updateMethod, string weightValueExpression) { return false; }
        public bool AleaWriteValue(IList<string> memberNames, string strValue) { return false; }
        public bool AleaSplashValue(int iAllocationMode, List<string> memberNames, List<string> sourceCells, string strValue) { return false; }

        /// <summary>
        /// The cube's row of the member (0 name, 1 caption, 2 level, 3 parent, 4 parent level,
        /// 5 children), looked up in the dimension or, without one, in every dimension of the cube;
        /// null when there is none or the database is not connected.
        /// </summary>
        private ISchemaRow Member(string member, string dimension)
        {
            ISchemaRow row;
            return database.Connection.GetMember(UniqueName, dimension, member, out row) ? row : null;
        }

        /// <summary>
        /// As Cube decides it: the member and its data member are two members, which a member with
        /// children has.
        /// </summary>
        public bool IsItDataMember(string member)
        {
            ISchemaRow row = Member(member, null);
            return row != null && row.Int32(5) > 0;
        }

        public bool ValidateMember(string member)
        {
            return Member(member, null) != null;
        }

        /// <summary>
        /// The row carries no hierarchy, so the member is looked up in the dimension only.
        /// </summary>
        public bool ValidateMember(string member, string dimension, string hier, IOlapMemberInfo info)
        {
            ISchemaRow row = Member(member, dimension);
            if (row == null)
                return false;
            info.caption = row[1];
            info.level = row.Int64(2);
            info.childrenCardinality = row.Int64(5);
            info.parentLevelNumber = row.Int64(4);
            info.parentName = row[3];
            return true;
        }

        public bool IsMemberUniqueName(string memberUniqueName)
        {
            ISchemaRow row = Member(memberUniqueName, null);
            return row != null && String.Compare(row[0], memberUniqueName) == 0;
        }

        public bool GetMemberUNamefromCaption(string memberCaption, out string memberUName, out string hierarchyUName)
        {
            memberUName = null;
            hierarchyUName = null;
            return false;
        }

        public DateTime LastSchemaUpdate { get { return DateTime.MinValue; } }
        public DateTime LastDataUpdate { get { return DateTime.MinValue; } }
        public DateTime DateOfCreation { get { return DateTime.MinValue; } }
        public Guid CubeGUID { get { return Guid.Empty; } }
        public string Annottations { get { return null; } }
        public SapVariables SapVariables { get { return null; } }
        public CubeWritableState IsWritable { get { return CubeWritableState.Unknown; } }
        public IKPIs KPIs { get { return null; } }
        public string AleaRules { get { return null; } }
    }

    /// <summary>
    /// Cubes keyed by unique name; enumerating through the interfaces yields the cubes.
    /// </summary>
    internal class AleaCubes : Dictionary<string, AleaCube>, ICubes
    {
        IEnumerator IEnumerable.GetEnumerator()
        {
            return Values.GetEnumerator();
        }

        IEnumerator<ICube> IEnumerable<ICube>.GetEnumerator()
        {
            foreach (ICube cube in (IEnumerable<AleaCube>)this.Values)
                yield return cube;
        }

        public ICube this[string uniqueName]
        {
            get { return this.Get(uniqueName); }
        }
    }
}

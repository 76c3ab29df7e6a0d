using System;
using System.Collections.Generic;

namespace EltaNor.Controls
{
    [Flags()]
    public enum OlapStructureMode
    {

        None = 0,

        Repository = 1,

        OlapAlias = 2,
        RelationalAlias = 4,
        DatalinkAlias = 8,
        BISAlias = 16,
        ConnectedAlias = 32,
        DisconnectedAlias = 64,

        /// <summary>
        /// Alias = 2 + 4 + 8 + 16 + 67108864. ConnectedAlias (32) and DisconnectedAlias (64) are
        /// not part of it and must be added separately.
        /// </summary>
        Alias = OlapAlias + RelationalAlias + DatalinkAlias + BISAlias + NativeAlias,

        Cube = 128,

        Measure = 256,
        StandardDimension = 512,
        UnassignedDimension = 1024,
        Dimension = Measure + StandardDimension + UnassignedDimension,

        NamedSet = 2048,
        HierarchyFolder = 4096,
        StandardHierarchy = 8192,
        MeasureHierarchy = 16384,
        Hierarchy = StandardHierarchy + MeasureHierarchy,

        Level = 32768,

        ExportServiceGroup = 65536,
        ExportService = 131072,

        OlapDatabase = Cube + Dimension + HierarchyFolder + Hierarchy,
        OlapDatabaseEx = OlapDatabase + NamedSet + Level,

        BISDatabase = ExportServiceGroup + ExportService,

        ServerList = 262144,
        ClientList = 524288,
        /// <summary>
        /// 786432 = 262144 + 524288, so OlapList is ServerList plus ClientList and has no bit of
        /// its own.
        /// </summary>
        OlapList = 786432,
        RelationalList = 1048576,
        DatalinkList = 2097152,
        BISList = 4194304,

        StandardList = ServerList + ClientList + RelationalList + DatalinkList + BISList,
        CustomHierarchy = 8388608,
        CustomList = 16777216,
        VariableList = 33554432,

        /// <summary>
        /// This is bit 26, the highest single flag. It is declared after Alias, which already uses
        /// it.
        /// </summary>
        NativeAlias = 67108864, 

        Utility = CustomHierarchy + CustomList + VariableList,
        List = CustomList + StandardList + VariableList,

        /// <summary>
        /// 0x07FFFFFF = 134217727 sets bits 0 to 26, so All covers every flag up to NativeAlias.
        /// </summary>
        All = 0x07FFFFFF,
        // The names the client forms (186) use.
        DataLinkDatabases = DatalinkAlias,
    }

}

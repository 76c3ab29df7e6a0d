/*
 * Defines bit flags that pick which kinds of repository, alias, database, hierarchy and list
 * objects an OLAP structure view covers, plus some option bits. Each single kind takes its own
 * bit. Group members are sums or OR-combinations of those bits, so a caller tests a kind with a
 * bitwise AND against a group value. Many later names reuse an existing value, so they cannot be
 * told apart at run time.
 */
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
        /// Adds NativeAlias, which is declared further down, to the four typed aliases, for a value
        /// of 67108894; ConnectedAlias and DisconnectedAlias are not part of it.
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

        /// <summary>
        /// Worked: 128 + 1792 + 4096 + 24576 = 30592, and OlapDatabaseEx adds NamedSet and Level
        /// for 65408; adding with + gives the same result as | only while the bits added stay
        /// disjoint.
        /// </summary>
        OlapDatabase = Cube + Dimension + HierarchyFolder + Hierarchy,
        OlapDatabaseEx = OlapDatabase + NamedSet + Level,

        BISDatabase = ExportServiceGroup + ExportService,

        ServerList = 262144,
        ClientList = 524288,
        /// <summary>
        /// Holds two bits, ServerList plus ClientList, so (mode &amp; OlapList) == OlapList needs
        /// both bits while a nonzero AND needs either one.
        /// </summary>
        OlapList = 786432,
        RelationalList = 1048576,
        DatalinkList = 2097152,
        BISList = 4194304,

        StandardList = ServerList + ClientList + RelationalList + DatalinkList + BISList,
        CustomHierarchy = 8388608,
        CustomList = 16777216,
        VariableList = 33554432,

        NativeAlias = 67108864, 

        Utility = CustomHierarchy + CustomList + VariableList,
        List = CustomList + StandardList + VariableList,

        /// <summary>
        /// Sets bits 0 through 26, covering every single-bit kind up to NativeAlias;
        /// ExtraItemsLevel, MDXFunctions, IncludeNonSelectable and Lic lie above it and are not
        /// included.
        /// </summary>
        All = 0x07FFFFFF,
        // The names the client forms (186) use.
        DataLinkDatabases = DatalinkAlias,
        // The names the desktop client's forms (160) use: the kinds a browser shows together
        // (members are a level's contents, so a "Member" kind shows the level), and the level at
        // which the extra items are offered.
        DimensionHierarchyLevel = Dimension | Hierarchy | Level,
        CubeDimensionHierarchyLevel = Cube | DimensionHierarchyLevel,
        /// <summary>
        /// Has the same value as CubeDimensionHierarchyLevel, as does the next name, so code
        /// reading a mode cannot tell these three apart.
        /// </summary>
        CubeDimensionHierarchyLevelMember = CubeDimensionHierarchyLevel,
        CubeDimensionHierarchyLevelMemberLevel = CubeDimensionHierarchyLevel,
        CubeDimensionHierarchySet = Cube | Dimension | Hierarchy | NamedSet,
        CubeMeasure = Cube | Measure,
        /// <summary>
        /// This name and the next are both Hierarchy | Level and are interchangeable.
        /// </summary>
        HierarchyLevelMember = Hierarchy | Level,
        HierarchyLevelMemberLevel = Hierarchy | Level,
        HierarchySet = Hierarchy | NamedSet,
        BisDatabaseAliasDatabaseAliaseCubeDimensionHierarchyLevel = Alias | CubeDimensionHierarchyLevel,
        BisDatabaseAliasDatabaseAliaseCubeDimensionHierarchyLevelMember = BisDatabaseAliasDatabaseAliaseCubeDimensionHierarchyLevel,
        BisDatabaseAliasDatabaseAliaseCubeDimensionHierarchyLevelMemberLevel = BisDatabaseAliasDatabaseAliaseCubeDimensionHierarchyLevel,
        BisDatabaseAliasDatabaseAliaseCubeDimensionHierarchyLevelSet = BisDatabaseAliasDatabaseAliaseCubeDimensionHierarchyLevel | NamedSet,
        BisDatabaseAliasDatabaseAliaseCubeDimensionHierarchyLevelMeasureDimensionLevel = BisDatabaseAliasDatabaseAliaseCubeDimensionHierarchyLevel | Measure,
        ExportServiceGroupExportService = ExportServiceGroup | ExportService,
        ExtraItemsLevel = 0x08000000,
        // The names the list designers (154) use.
        MDXFunctions = 0x10000000,
        // The names the spreadsheet dialogs (172) use.
        Member = Level, DWFolder = HierarchyFolder, Folder = HierarchyFolder, TreeViewFolder = HierarchyFolder,
        /// <summary>
        /// GlobalList equals the whole List group, while LocalList is only the ClientList bit; both
        /// folder names resolve to HierarchyFolder.
        /// </summary>
        GlobalList = List, LocalList = ClientList, GlobalListFolder = HierarchyFolder, LocalListFolder = HierarchyFolder,
        DrillThroughList = RelationalList, RelationalDrillThroughList = RelationalList, DatalinkDrillThroughList = DatalinkList,
        TreeView = CustomHierarchy, GlobalTreeView = CustomHierarchy, LocalTreeView = CustomHierarchy,
        IncludeNonSelectable = 0x20000000, Lic = 0x40000000,
    }

}

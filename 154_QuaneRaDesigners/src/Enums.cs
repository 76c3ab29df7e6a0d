/*
 * Shared enumerations for the designers: kinds of changed data, property grid column and property
 * kinds, panel kinds, custom browser item types and a bit-flag set of list sort and filter
 * capabilities.
 */
using System;

namespace QuaneRa.Designers
{
    public enum ChangedData
    {
        Init,
        Alias,
        Cube,
        Dimension,
        Hierarchy
    }

    /// <summary>
    /// Caption is pinned to 0, so PropertyValue takes 1, matching PropertyTypes, which also counts
    /// from 0.
    /// </summary>
    internal enum ColumnsIDs
    {
        Caption = 0,
        PropertyValue
    }

    internal enum PropertyTypes
    {
        NormalString = 0,
        StringHierarchiesComboBox = 1
    }

    public enum PanelType
    {
        Columns = 0,
        Parameters = 1,
        Sorting = 2,
        Advanced = 3
    }

    /// <summary>
    ///  Prida podporu vlastnych itemov do ulohy CustomItemProvider pre zadany typ itemu.
    ///  Pri nastaveni na NotAvailable (default) sa custom items neprida podpora pre custom items.</summary>
    public enum CustomBrowserItemType
    {
        NotAvailable = 0, 
        Element,
        LevelsFolder,
        Level,
        SetsFolder,
        Set,
        ProjectVariablesFolder,
        ProjectVariable,
        ReportVariablesFolder,
        ReportVariable,
        VariableElement,
        DataspaceTuple,
        DataspaceSet
    }

    #region Flags

    /// <summary>
    /// Each member other than None is a distinct single bit from 0x0001 up to 0x1000000, so members
    /// combine with bitwise OR; CanSortByCaption | CanFilterByCaption gives 0x0801, and a test must
    /// mask with &amp; rather than compare for equality.
    /// </summary>
    [Flags]
    internal enum ListCapabilities
    {
        None = 0,
        CanSortByCaption = 0x0001,
        CanSortByUniqueName = 0x0002,
        CanSortByProperty = 0x0004,
        CanSortByValue = 0x0008,
        CanSortByCustomMdx = 0x0010,
        CanSortByNumber = 0x0020,
        CanSortByString = 0x0040,
        CanSortByDate = 0x0080,
        CanSortWithDataType = 0x0100,
        CanSortWithAttribute = 0x0200,
        CanSortWithBreakHierarchy = 0x0400,
        CanFilterByCaption = 0x0800,
        CanFilterByUniqueName = 0x1000,
        CanFilterByProperty = 0x2000,
        CanFilterByValue = 0x4000,
        CanFilterByCustomMdx = 0x8000,
        CanFilterByString = 0x010000,
        CanFilterByNumber = 0x020000,
        CanFilterByWildcard = 0x040000,
        CanFilterByDate = 0x080000,
        CanFilterByRegularExpression = 0x100000,
        CanFilterWithFilterType = 0x200000,
        CanFilterWithFilterProperty = 0x400000,
        CanFilterWithAttribute = 0x800000,
        CanFilterWithIntrinsicAttributes = 0x1000000
    }
    #endregion
}

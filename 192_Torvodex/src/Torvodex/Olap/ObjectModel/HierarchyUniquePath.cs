using System;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// Identifies a hierarchy as "alias-cube-dimension-hierarchy", for example
    /// "Sales-Adventure Works-[Product]-[Product].[Category]"; lists and calculations keep it as
    /// their owner id.
    /// </summary>
    internal struct HierarchyUniquePath
    {
        public string AliasUniqueName;
        public string CubeUniqueName;
        public string DimensionUniqueName;
        public string HierarchyUniqueName;

        public HierarchyUniquePath(string alias, string cube, string dimension, string hierarchy)
        {
            AliasUniqueName     = alias;
            CubeUniqueName      = cube;
            DimensionUniqueName = dimension;
            HierarchyUniqueName = hierarchy;
        }

        public HierarchyUniquePath(string path)
        {
            if (string.IsNullOrEmpty(path))
                path = "";

            // Split as ExportServiceUniquePath is: a missing part reads as empty.
            string[] path_parts = path.Split('-');
            AliasUniqueName     = path_parts.Length > 0 ? path_parts[0] : "";
            CubeUniqueName      = path_parts.Length > 1 ? path_parts[1] : "";
            DimensionUniqueName = path_parts.Length > 2 ? path_parts[2] : "";
            HierarchyUniqueName = path_parts.Length > 3 ? path_parts[3] : "";
        }

        public override string ToString()
        {
            return string.Format("{0}-{1}-{2}-{3}", AliasUniqueName, CubeUniqueName, DimensionUniqueName, HierarchyUniqueName);
        }
    }
}

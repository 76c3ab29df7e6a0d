/*
 * Wraps a cube from the EltaNor database model for the Torvodex OLAP object model, falling back to
 * fixed values when the inner cube is null: Unknown type, DateTime.MinValue dates, no permission
 * flags, and false or empty out values. Child collections are built lazily on first read and kept
 * in fields. DoRefresh refreshes the dimension and measure collections in place but drops the KPI
 * collection and KPI folder tree, so the next read of Kpis or RootKpiFolder rebuilds them. The
 * folder tree is derived from each KPI's display folder path. Two small context classes at the end
 * hold a user name and an alias, plus a dimension name for dimensions.
 */
using AlnoLix.ObjectModel;
using System;
using EltaNor.DatabaseObjectModel.Olap;
using EltaNor.OlapObjectModel;
using System.Collections.Generic;

namespace Torvodex.Olap.ObjectModel
{
    internal sealed class Cube : OlapObject<IDatabaseAlias, DatabaseAlias, EltaNor.DatabaseObjectModel.Olap.ICube>, ICube
    {
        private Dimensions dimensions;
        private Measures measures;
        private Kpis kpis;
        private RootKpiFolder rootKpiFolder;

        public Cube(DatabaseAlias alias, EltaNor.DatabaseObjectModel.Olap.ICube cube) : base(alias, cube) { }
        /// <summary>
        /// Maps the inner cube type one to one onto the local enumeration; any value not listed
        /// here, and a null inner cube, give Unknown.
        /// </summary>
        public CubeType Type
        {
            get
            {
                if (inner == null)
                {
                    return CubeType.Unknown;
                }
                switch (inner.CubeType)
                {
                    case EltaNor.DatabaseObjectModel.Olap.CubeType.Virtual: return CubeType.Virtual;
                    case EltaNor.DatabaseObjectModel.Olap.CubeType.Data: return CubeType.Data;
                    case EltaNor.DatabaseObjectModel.Olap.CubeType.AleaCubeAccess: return CubeType.AleaCubeAccess;
                    case EltaNor.DatabaseObjectModel.Olap.CubeType.AleaDimensionAccess: return CubeType.AleaDimensionAccess;
                    case EltaNor.DatabaseObjectModel.Olap.CubeType.AleaMultiDimensionAccess: return CubeType.AleaMultiDimensionAccess;
                    case EltaNor.DatabaseObjectModel.Olap.CubeType.AleaSystem: return CubeType.AleaSystem;
                    default: return CubeType.Unknown;
                }
            }
        }

        public DateTime LastSchemaUpdate
        {
            get
            {
                if (inner == null)
                {
                    return DateTime.MinValue;
                }
                return inner.LastSchemaUpdate;
            }
        }

        public DateTime LastDataUpdate
        {
            get
            {
                if (inner == null)
                {
                    return DateTime.MinValue;
                }
                return inner.LastDataUpdate;
            }
        }

        public ObjectPermissionAccess Permission
        {
            get
            {
                // Starts with no flags, so a null or non-writable inner cube gives an empty
                // permission; Delete is the only flag this getter can set.
                ObjectPermissionAccess access = 0;
                if ((inner != null) && (inner.IsWritable == EltaNor.DatabaseObjectModel.Olap.CubeWritableState.Enable))
                {
                    access |= ObjectPermissionAccess.Delete;
                }

                return access;
            }
        }

        public ICubeSettings Settings
        {
            get
            {
                // Looks up this cube's settings in the parent alias's OLAP settings by unique name
                // on every read; nothing is cached here.
                return parent.OlapSettings.CubeSettings.Find(this.UniqueName);
            }
        }

        public IDimensions Dimensions
        {
            get
            {
                // Whichever collection is chosen on the first read stays in the field; DoRefresh
                // refreshes it but never replaces it, so the choice between the unassigned and the
                // normal collection is fixed for this object.
                if (dimensions == null)
                {
                    if (inner == null)
                    {
                        dimensions = new UnassignedDimensions(this);
                    }
                    else
                    {
                        dimensions = new Dimensions(this);
                    }
                }
                return dimensions;
            }
        }

        public IDimensions Measures
        {
            get
            {
                // With no inner cube nothing is built and null is returned, unlike Dimensions; the
                // check runs again on each read until a collection exists.
                if ((measures == null) && (inner != null))
                {
                    measures = new Measures(this);
                }
                return measures;
            }
        }

        public IKpis Kpis
        {
            get
            {
                if (kpis == null)
                {
                    kpis = new Kpis(this);
                }
                return kpis;
            }
        }

        public IKpiFolder RootKpiFolder
        {
            get
            {
                if (rootKpiFolder == null)
                {
                    rootKpiFolder = new RootKpiFolder(this);

                    // The field must be set before CreateKpiFolders runs, since that method reads
                    // rootKpiFolder as the parent of top-level folders.
                    CreateKpiFolders();
                }
                return rootKpiFolder;
            }
        }

        public bool ValidateMember(string member)
        {
            return inner.ValidateMember(member);
        }

        public bool ValidateMember(string member, string dimension, string hier, IOlapMemberInfo info)
        {
            return inner.ValidateMember(member, dimension, hier, info);
        }

        public bool IsMemberUniqueName(string memberUniqueName)
        {
            // Returns false instead of calling through when there is no inner cube.
            return inner != null && inner.IsMemberUniqueName(memberUniqueName);
        }

        public bool GetMemberUNamefromCaption(string memberCaption, out string memberUName, out string hierarchyUName)
        {
            if (inner != null)
            {
                return inner.GetMemberUNamefromCaption(memberCaption, out memberUName, out hierarchyUName);
            }
            // Out parameters must be assigned on every path, so a missing inner cube yields empty
            // names and false.
            memberUName = String.Empty;
            hierarchyUName = String.Empty;
            return false;
        }

        internal SapVariablesEx SapVariables
        {
            get
            {
                if (inner == null)
                {
                    return null;
                }
                // Gives null when the inner object is not a SapVariablesEx; otherwise its Cube
                // back-reference is set to this wrapper on every read.
                SapVariablesEx variables = inner.SapVariables as SapVariablesEx;
                if (variables != null)
                {
                    variables.Cube = this;
                }
                return variables;
            }
        }

        /// <summary>
        /// Dimension and measure collections keep their identity and are refreshed in place; the
        /// KPI fields are nulled so the lazy getters recreate them, and RootKpiFolder then runs
        /// CreateKpiFolders again.
        /// </summary>
        protected override void DoRefresh()
        {
            if (dimensions != null)
            {
                dimensions.Refresh();
            }
            if (measures != null)
            {
                measures.Refresh();
            }
            kpis = null;
            rootKpiFolder = null;
        }

        /// <summary>
        /// Only collections already created are walked, so this never forces lazy creation; each
        /// dimension and each measure is cast to Dimension and told to invalidate its own
        /// sub-collections.
        /// </summary>
        internal void InvalidateSubCollections()
        {
            if (dimensions != null)
            {
                foreach (Dimension dimension in dimensions)
                {
                    dimension.InvalidateSubCollections();
                }
            }
            if (measures != null)
            {
                foreach (Dimension measure in measures)
                {
                    measure.InvalidateSubCollections();
                }
            }
        }

        protected override OlapMetaDataMemberBase CreateMetadataProvider()
        {
            return new CubeOlapMetaDataMember(this);
        }

        private void CreateKpiFolders()
        {
            var validKpiFolder = new List<string>();

            // Reading the Kpis property creates the KPI collection if needed. KPIs with no display
            // folder add no path.
            foreach (Kpi kpi in Kpis)
            {
                string folderpath = kpi.DbObject.DisplayFolder;
                if (string.IsNullOrEmpty(folderpath))
                    continue;

                // Each path is rebuilt with a leading backslash and every ancestor is recorded:
                // display folder A\B yields \A and then \A\B, and a second KPI in A\C adds only
                // \A\C since \A is already listed.
                var folders = folderpath.Split('\\');
                folderpath = "";
                for (int i = 0; i < folders.Length; i++)
                {
                    folderpath = folderpath + "\\" + folders[i];
                    if (!validKpiFolder.Contains(folderpath))
                        validKpiFolder.Add(folderpath);
                }
            }

            // After a case-insensitive sort, each parent path comes before its descendants. The
            // loop below depends on this order.
            validKpiFolder.Sort(StringComparer.InvariantCultureIgnoreCase);
            {
                KpiFolder parent = rootKpiFolder;
                KpiFolder child = null;

                foreach (string uniqueName in validKpiFolder)
                {
                    // The parent is the folder whose path is this path without its last part, or
                    // the root for a top-level folder. A parent that is not found gives null.
                    int cut = uniqueName.LastIndexOf('\\');
                    // Because of the leading backslash, a top-level path such as \A has its last
                    // backslash at index 0 and goes under the root; for \A\B the cut is 2 and the
                    // parent looked up is \A.
                    parent = (cut == 0) ? rootKpiFolder : rootKpiFolder.Find(uniqueName.Substring(0, cut));

                    child = new KpiFolder(parent, uniqueName);
                }
            }
        }
    }
}

namespace EltaNor.OlapObjectModel.ClientCache
{
    /// <summary>
    /// Holds a user name and an alias as plain settable properties with no checks; only derived
    /// classes can create it.
    /// </summary>
    public abstract class CachedContext
    {
        public string UserName { get; set; }
        public string Alias { get; set; }

        protected CachedContext() { }
    }

    /// <summary>
    /// Adds a dimension name to the user name and alias held by the base.
    /// </summary>
    public class CachedDimensionContext : CachedContext
    {
        public string Dimension { get; set; }
        public CachedDimensionContext() { }
    }
}

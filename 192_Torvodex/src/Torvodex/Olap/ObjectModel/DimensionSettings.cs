/*
 * Exposes a stored project dimension attribute as IDimensionSettings, turning its raw fields into
 * typed properties and resolving the cube and dimension it names against the owning database
 * alias. The alias comes from the DimensionSettingsCollection passed to the constructor. Cube and
 * Dimension repeat a case-insensitive name search on every read. Every setter checks the object
 * out through DWCoreObjectUpdater before writing the base field. Update, Delete, CheckIn and
 * UndoCheckOut hand the object to that same updater.
 */
using EltaNor.Common;
using EltaNor.OlapObjectModel;
using AlnoLix.Tree;
using AlnoLix.Tools;
using AlnoLix.ObjectModel;
using System;

namespace Torvodex.Olap.ObjectModel
{
    internal class DimensionSettings : ProjectDimensionAttribute, IDimensionSettings
    {
        /// <summary>
        /// Database alias of the owning collection, whose Cubes list is searched by Cube.
        /// </summary>
        private DatabaseAlias parent;

        public DimensionSettings(DataCollectionBase _parent) : base(_parent, false)
        {
            // The parent must be a DimensionSettingsCollection, because only its Alias is kept.
            parent = (_parent as DimensionSettingsCollection).Alias;
        }

        public ICube Cube
        {
            get
            {
                // Linear search by unique name, case-insensitive. Null is returned when no cube
                // matches the stored CubeName.
                foreach (ICube cube in parent.Cubes)
                {
                    if (string.Compare(cube.UniqueName, base.CubeName, true) == 0)
                        return cube;
                }
                return null;
            }
        }

        public IDimension Dimension
        {
            get
            {
                // Dimension depends on Cube. If the cube is not found, the dimension is null even
                // when a dimension of that name exists elsewhere.
                ICube cube = Cube;
                if (cube != null)
                {
                    foreach (IDimension dimension in cube.Dimensions)
                    {
                        if (string.Compare(dimension.UniqueName, base.DimensionName, true) == 0)
                            return dimension;
                    }
                }
                return null;
            }
        }

        public bool Accessible
        {
            // Any display level above zero counts as accessible.
            get { return base.DisplayLevel > 0; }
            set
            {
                CheckOut();
                // Only 1 or 0 is written back, so a stored level such as 3 becomes 1 after setting
                // true.
                base.DisplayLevel = (value ? 1 : 0);
            }
        }

        public bool UseAttributeCache
        {
            get { return base.IsAttributeCache; }
            set
            {
                CheckOut();
                base.IsAttributeCache = value;
            }
        }

        public CacheMode DimensionCacheMode
        {
            get
            {
                // Storage values other than User, Group and All read as None.
                switch (base.ProjectCacheTypeEnum)
                {
                    case EProjectCacheType.User:
                        return CacheMode.User;
                    case EProjectCacheType.Group:
                        return CacheMode.Group;
                    case EProjectCacheType.All:
                        return CacheMode.All;
                    default:
                        return CacheMode.None;
                }
            }
            set
            {
                CheckOut();
                switch (value)
                {
                    case CacheMode.User:
                        base.ProjectCacheTypeEnum = EProjectCacheType.User;
                        break;
                    case CacheMode.Group:
                        base.ProjectCacheTypeEnum = EProjectCacheType.Group;
                        break;
                    case CacheMode.All:
                        base.ProjectCacheTypeEnum = EProjectCacheType.All;
                        break;
                    // None, or any other value, is stored as EProjectCacheType.Unknown, which
                    // reads back as None.
                    default:
                        base.ProjectCacheTypeEnum = EProjectCacheType.Unknown;
                        break;
                }
            }
        }

        public string RefreshMode
        {
            get { return base.RefreshDefinition; }
            set
            {
                CheckOut();
                base.RefreshDefinition = value;
                // An empty or null definition is stored as a single space. After setting "" the
                // getter returns " ".
                if (string.IsNullOrEmpty(base.RefreshDefinition))
                    base.RefreshDefinition = " ";
            }
        }

        public string PrimaryAttributeCube
        {
            get { return base.PrimaryAttributeCubeName; }
            set 
            {
                CheckOut();
                base.PrimaryAttributeCubeName = value; 
            }
        }

        public string PrimaryAttributeField
        {
            get { return base.PrimaryAttributeFieldName; }
            set
            {
                CheckOut();
                base.PrimaryAttributeFieldName = value;
            }
        }

        public string SecondaryAttributeCube
        {
            get { return base.SecondaryAttributeCubeName; }
            set
            {
                CheckOut();
                base.SecondaryAttributeCubeName = value;
            }
        }

        public string SecondaryAttributeField
        {
            get { return base.SecondaryAttributeFieldName; }
            set
            {
                CheckOut();
                base.SecondaryAttributeFieldName = value;
            }
        }

        public bool Virtual
        {
            // Always false for these settings.
            get { return false; }
        }

        public bool Refresh()
        {
            // Every method below returns true once the base or updater call returns without
            // throwing.
            base.Refresh(true);
            return true;
        }

        public bool Update()
        {
            // Checks out first, so Update can be called without a prior CheckOut.
            CheckOut();
            DWCoreObjectUpdater.Update(this);
            return true;
        }

        public bool Delete()
        {
            // Deletion names the object kind by passing the attribute's ObjectName.
            DWCoreObjectUpdater.Delete(this, new String[1] { ProjectDimensionAttribute.ObjectName() });
            return true;
        }

        public bool CheckOut()
        {
            DWCoreObjectUpdater.CheckOut(this);
            return true;
        }

        public bool CheckIn()
        {
            DWCoreObjectUpdater.CheckIn(this);
            return true;
        }

        public bool UndoCheckOut()
        {
            DWCoreObjectUpdater.UndoCheckOut(this);
            return true;
        }

        #region IDimensionSettings Members

        /// <summary>
        /// The explicit interface members return the base names unchanged.
        /// </summary>
        String IDimensionSettings.CubeName
        {
            get { return CubeName; }
        }

        String IDimensionSettings.DimensionName
        {
            get { return DimensionName; }
        }

        #endregion
    }
}

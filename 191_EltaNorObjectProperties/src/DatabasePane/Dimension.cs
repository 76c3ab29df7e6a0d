/*
 * Exposes an OLAP dimension as a properties-pane item. The general and advanced values are read
 * straight from the wrapped IDimension. The client-cache properties read and write per-dimension
 * settings in the OlapSettings of the dimension's grandparent database alias, keyed by the
 * parent's unique name and the dimension's unique name. Each cache setter gets a settings record
 * from Ensure, persists it through Save's check-out/update/check-in cycle, synchronizes the store
 * for that key and raises FireChanged. IsEnabled and IsVisible tell the pane, per cache property
 * type, whether to show and allow editing, based on cache activity, application edition and alias
 * support for inherited settings.
 */
using System;

using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.ObjectProperties.Common;
using EltaNor.ObjectProperties.Common.TypeConverters;
using EltaNor.OlapObjectModel;

namespace EltaNor.ObjectProperties.DatabasePane
{
    public class Dimension : PropertiesPaneItem, IChangeable, IPropertyStateResolver
    {
        /// <summary>
        /// Wrapped dimension that every property reads; its Parent supplies the first key part for
        /// the settings store, and Parent.Parent is the database alias that holds the store.
        /// </summary>
        private readonly IDimension _dimension;

        public Dimension(IDimension dimension)
        {
            _dimension = dimension;
        }

        #region -- PropertiesPaneItem --

        /// <summary>
        /// Reuses Name, so the pane's object name is the dimension's DisplayName.
        /// </summary>
        public override string ObjectName
        {
            get { return Name; }
        }

        /// <summary>
        /// Does this item support browsing only?
        /// </summary>
        public override bool IsReadOnly
        {
            // Returns false so the client-cache properties can be edited; the general and advanced
            // properties have only getters and stay read-only anyway.
            get { return false; }
        }

        #endregion
        #region -- Common --

        [Property(Category = "Category_General", Name = "Name_Name", Description = "Description_Name")]
        public string Name
        {
            get
            {
                return _dimension.DisplayName;
            }
        }

        [Property(Category = "Category_General", Name = "Name_Description", Description = "Description_Description")]
        public string Description
        {
            get
            {
                // The raw description is passed through the base class's ConvertFromMultiLine
                // before the pane shows it.
                return ConvertFromMultiLine(_dimension.Description);            
            }
        }

        [Property(Category = "Category_General", Name = "Name_UniqueName", Description = "Description_UniqueName")]
        public string UniqueName
        {
            get
            {
                return _dimension.UniqueName;
            }
        }

        #endregion

        #region -- Advanced --

        [Property(Category = "Category_Advanced", Name = "Name_DefaultElementName", Description = "Description_DefaultElementName")]
        public string DefaultElementName
        {
            get { return _dimension.DefaultMemberName; }
        }

        [Property(Category = "Category_Advanced", Name = "Name_DefaultElementUniqueName", Description = "Description_DefaultElementUniqueName")]
        public string DefaultElementUniqueName
        {
            get { return _dimension.DefaultMemberUniqueName; }
        }

        [Property(Category = "Category_Advanced", Name = "Name_DefaultHierarchyName", Description = "Description_DefaultHierarchyName")]
        public string DefaultHierarchyName
        {
            get 
            {
                // Any exception while reading the default hierarchy is swallowed and shown as an
                // empty string, so one failing read does not break the whole pane.
                try
                {
                    return _dimension.DefaultHierarchyUniqueName;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }

        [Property(Category = "Category_Advanced", Name = "Name_DefaultHierarchyUniqueName", Description = "Description_DefaultHierarchyUniqueName")]
        public string DefaultHierarchyUniqueName
        {
            get 
            {
                try
                {
                    return _dimension.DefaultHierarchyUniqueName;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }

        [Property(Category = "Category_Advanced", Name = "Name_Cardinality", Description = "Description_Cardinality")]
        public long Cardinality
        {
            get { return _dimension.Cardinality; }
        }

        #endregion

        #region -- Client cache --
        
        // inheritance
        [Property(
            PropertyType = PropertiesTypes.Inherit,
            AskForVisible = true, AskForEnabled = true,
            Category = "Category_ClientCache", Name = "Name_Inherit", Description = "Description_Inherit")]
        public bool Inherit
        {
            get
            {
                // True when the settings object returned for this key reports Virtual, meaning no
                // real per-dimension record is being shown.
                return SettingsStore.Retrieve(_dimension.Parent.UniqueName, _dimension.UniqueName).Virtual;
            }
            set
            {
                // Turning inheritance off creates or fetches a real record via Ensure and persists
                // it, so later edits have something to write to.
                if (!value)
                {
                    // make real
                    IDimensionSettings real = SettingsStore.Ensure(_dimension.Parent.UniqueName, _dimension.UniqueName);
                    Save(real);
                    SettingsStore.Synchronize(_dimension.Parent.UniqueName, _dimension.UniqueName);
                    FireChanged();
                }
                else
                {
                    // Turning inheritance on deletes the record only if Retrieve returns an
                    // IDimensionSettings; otherwise nothing is deleted, synchronized or announced.
                    IDimensionSettings real = SettingsStore.Retrieve(_dimension.Parent.UniqueName, _dimension.UniqueName) as IDimensionSettings;
                    if (real != null)
                    {
                        real.Delete();
                        SettingsStore.Synchronize(_dimension.Parent.UniqueName, _dimension.UniqueName);
                        FireChanged();
                    }
                }
            }
        }
        
        // attribute cache
        [Property(
            PropertyType = PropertiesTypes.UseAttributeCache,
            AskForVisible = true, AskForEnabled = true,
            Category = "Category_ClientCache", Name = "Name_EnableAttributeCache", Description = "Description_EnableAttributeCache")]
        public bool UseAttributeCache
        {
            get
            {
                return SettingsStore.Retrieve(_dimension.Parent.UniqueName, _dimension.UniqueName).UseAttributeCache;
            }
            set
            {
                // The value is written to the object Ensure returns, not the one Retrieve returns,
                // so editing goes through a real record. The following Synchronize and FireChanged
                // make the store and pane pick up the change.
                IDimensionSettings settings = SettingsStore.Ensure(_dimension.Parent.UniqueName, _dimension.UniqueName);
                settings.UseAttributeCache = value;
                Save(settings);
				SettingsStore.Synchronize(_dimension.Parent.UniqueName, _dimension.UniqueName);
				FireChanged();
            }
        }

        // value cache
        [Property(
            PropertyType = PropertiesTypes.ValuesSharing,
            AskForVisible = true, AskForEnabled = true,
            TypeConverter = typeof(EnumTypeConverter),
            Category = "Category_ClientCache", Name = "Name_ValuesSharing", Description = "Description_ValuesSharing")]
        public CacheMode ValuesSharing
        {
            get
            {
                return SettingsStore.Retrieve(_dimension.Parent.UniqueName, _dimension.UniqueName).DimensionCacheMode;
            }
            set
            {
                IDimensionSettings settings = SettingsStore.Ensure(_dimension.Parent.UniqueName, _dimension.UniqueName);
                settings.DimensionCacheMode = value;
                Save(settings);
                SettingsStore.Synchronize(_dimension.Parent.UniqueName, _dimension.UniqueName);
                FireChanged();
            }
        }
        
        // update schedule
        [Property(
            PropertyType = PropertiesTypes.UpdateSchedule,
            AskForVisible = true, AskForEnabled = true,
            Category = "Category_ClientCache", Name = "Name_UpdateSchedule", Description = "Description_UpdateSchedule")]
        public string UpdateSchedule
        {
            get
            {
                return SettingsStore.Retrieve(_dimension.Parent.UniqueName, _dimension.UniqueName).RefreshMode;
            }
            set
            {
                // Both null and empty schedules are rejected with ArgumentNullException before the
                // store is touched, so no record gets created for an invalid value.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException("value");
                }

                IDimensionSettings settings = SettingsStore.Ensure(_dimension.Parent.UniqueName, _dimension.UniqueName);
                settings.RefreshMode = value;
                Save(settings);
                SettingsStore.Synchronize(_dimension.Parent.UniqueName, _dimension.UniqueName);
                FireChanged();
            }
        }

        /// <summary>
        /// Persists a settings record only when CheckOut succeeds. If check-out returns false,
        /// Update and CheckIn are skipped, but the calling setters still synchronize and fire the
        /// change event.
        /// </summary>
        private static void Save(IDimensionSettings dm)
        {
            if (dm.CheckOut())
            {
                dm.Update();
                dm.CheckIn();
            }
        }

        #endregion				   

        #region IPropertyStateResolver Members

        /// <summary>
        /// Used by the pane for properties marked AskForEnabled. It handles only the four
        /// client-cache property types.
        /// </summary>
        public bool IsEnabled(PropertiesTypes propertyType)
        {
            switch (propertyType)
            {
                case PropertiesTypes.Inherit:
                    {
                        // Inherit can be toggled whenever the client cache is active, whatever its
                        // current value.
                        return ApplicationConnection.OlapSubSystem.ClientCache.Active;
                    }
                case PropertiesTypes.UseAttributeCache:
                case PropertiesTypes.ValuesSharing:
                case PropertiesTypes.UpdateSchedule:
                    {
                        // The other cache properties are locked while they are being inherited.
                        // For example, with an active cache, a non-Mondrian alias and Inherit
                        // true, this returns false. When inheritance is unsupported, Inherit is
                        // not evaluated and only cache activity counts.
                        return ApplicationConnection.OlapSubSystem.ClientCache.Active && !(this.ClientCacheInheritanceSupported && this.Inherit);
                    }
                    default:
                    {
                        // Any property type without a case here throws, so a new cache property
                        // needs a case in both resolver methods.
                        throw new ArgumentOutOfRangeException("propertyType");
                    }
            }
        }

        public bool IsVisible(PropertiesTypes propertyType)
        {
            // Cache properties are shown only for the extended edition application.
            bool server = ApplicationConnection.Parent.ApplicationInfo.Type == ApplicationType.ExtendedEdition;

            switch (propertyType)
            {
                case PropertiesTypes.Inherit:
                    {
                        // Inherit additionally needs the alias to support inherited settings.
                        return (server && ClientCacheInheritanceSupported);
                    }
                case PropertiesTypes.UseAttributeCache:
                case PropertiesTypes.ValuesSharing:
                case PropertiesTypes.UpdateSchedule:
                    {
                        return server;
                    }
                default:
                    {
                        // As in IsEnabled, unknown property types throw instead of defaulting to
                        // hidden.
                        throw new ArgumentOutOfRangeException("propertyType");
                    }
            }
        }

        #endregion

        #region -- Private --

        private OlapSettings SettingsStore
        {
            get
            {
                // The cast throws InvalidCastException if the dimension's grandparent is not an
                // IOlapDatabaseAlias, so every cache property depends on that shape.
                return ((IOlapDatabaseAlias)_dimension.Parent.Parent).OlapSettings;
            }
        }

        /// <summary>
        /// Whether virtual settings are supported by underlying Mondrian server
        /// </summary>
        private bool ClientCacheInheritanceSupported
        {
            get
            {
                IDatabaseAlias da = _dimension.Parent.Parent;
                // False only when the alias is Mondrian and uses the MondrianSql2005 driver. For
                // example, a Mondrian alias on any other driver, or a non-Mondrian alias, returns
                // true.
                return da.Type != DatabaseAliasType.Mondrian || da.Driver != ProviderDriver.MondrianSql2005;
            }
        }
        #endregion
    }
}

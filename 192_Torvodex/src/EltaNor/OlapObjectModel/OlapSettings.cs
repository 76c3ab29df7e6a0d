/*
 * Resolves cache and refresh settings for cubes and dimensions of one database alias, falling back
 * to in-memory defaults when no stored entry exists. Retrieve reads a stored entry or builds a
 * virtual default. Ensure creates a stored entry and seeds it with what Retrieve would have
 * returned. Synchronize raises SettingsChanged with the cube or dimension path. The stored
 * collections exist only for ODBO providers. For native Alea aliases every dimension call replaces
 * the cube name with an empty string, so a dimension has one entry shared across cubes.
 */
using System;
using Dorveren.Reporting.DataProvider;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseObjectModel.Olap;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.OlapObjectModel
{
    public class OlapSettings
    {
        private readonly DatabaseAlias _parent;

        internal OlapSettings(DatabaseAlias parent)
        {
            _parent = parent;
        }

        public event EventHandler<OlapSettingsChangedEventArgs> SettingsChanged;

        public ICubeSettingsCollection CubeSettings
        {
            get
            {
                // The "as" cast yields null when the alias attributes object does not implement
                // the interface, and the whole property is null outside an ODBO context.
                return ValidContext ? _parent.TheOnlyAlias.ProjectCubeAttributes as ICubeSettingsCollection : null;
            }
        }

        public IDimensionSettingsCollection DimensionSettings
        {
            get
            {
                return ValidContext ? _parent.TheOnlyAlias.ProjectDimensionAttributes as IDimensionSettingsCollection : null;
            }
        }

        private bool ValidContext
        {
            get
            {
                return _parent != null && _parent.Provider.IsODBO;
            }
        }

        private void FireSettingChanged(OlapSettingsChangedEventArgs args)
        {
            // Copying to a local means a handler removed between the null check and the call
            // cannot cause a null invocation; the sender passed is the alias, not this object.
            var handler = SettingsChanged;
            if (handler != null)
                handler(_parent, args);
        }

        /// <summary>
        /// CubeSettings is dereferenced directly, so this requires an ODBO provider.
        /// </summary>
        public IPureCubeSettings Retrieve(string cube)
        {
            IPureCubeSettings result = CubeSettings.Find(cube);
            if (result != null)
                return result;

            // Default when nothing is stored: user cache mode, "Auto" refresh, both caches off,
            // accessible; DefaultView is left unset.
            return new VirtualCubeSettings
            {
                DimensionCacheMode = CacheMode.User,
                RefreshMode = "Auto",
                UseAttributeCache = false,
                UseValueCache = false,
                Accessible = true,
            };
        }

        public IPureDimensionSettings Retrieve(string cube, string dimension)
        {
            // For native Alea the lookup key becomes ("", dimension) regardless of the cube
            // requested.
            if (IsNativeAlea())
                cube = string.Empty;

            IPureDimensionSettings result = DimensionSettings.Find(cube, dimension);
            if (result != null)
                return result;

            // Dimension defaults inherit from the cube, stored or virtual; with neither stored the
            // result is CacheMode.User, "Auto", no attribute cache, accessible.
            IPureCubeSettings cubeSettings = Retrieve(cube);
            return new VirtualDimensionSettings
            {
                DimensionCacheMode = cubeSettings.DimensionCacheMode,
                RefreshMode = cubeSettings.RefreshMode,
                UseAttributeCache = cubeSettings.UseAttributeCache,
                Accessible = true,
            };
        }

        public ICubeSettings Ensure(string cube)
        {
            ICubeSettings result = CubeSettings.Find(cube);
            if (result == null)
            {
                // The fallback is read before Add, because afterwards Find would return the new
                // blank entry and the seed would copy itself.
                IPureCubeSettings inheritedSettings = Retrieve(cube);
                result = CubeSettings.Add(cube);
                Copy(inheritedSettings, result);
            }
            return result;
        }

        public IDimensionSettings Ensure(string cube, string dimension)
        {
            if (IsNativeAlea())
                cube = string.Empty;

            IDimensionSettings result = DimensionSettings.Find(cube, dimension);
            if (result == null)
            {
                // Cube is already emptied for native Alea here; Retrieve empties it again with no
                // further effect.
                IPureDimensionSettings inheritedSettings = Retrieve(cube, dimension);
                result = DimensionSettings.Add(cube, dimension);
                Copy(inheritedSettings, result);
            }
            return result;
        }

        public void Synchronize(string cube)
        {
            Synchronize(new OlapSettingsPath { PathType = OlapSettingsPath.Type.Cube, Cube = cube });
        }

        public void Synchronize(string cube, string dimension)
        {
            if (IsNativeAlea())
                cube = string.Empty;

            Synchronize(new OlapSettingsPath { PathType = OlapSettingsPath.Type.Dimension, Cube = cube, Dimension = dimension });
        }

        private bool IsNativeAlea()
        {
            return _parent.Provider.Type == DatabaseAliasType.Alea && _parent.Driver == ProviderDriver.Native;
        }

        /// <summary>
        /// Five properties are carried over; Accessible is not among them.
        /// </summary>
        private static void Copy(IPureCubeSettings from, IPureCubeSettings to)
        {
            to.DefaultView = from.DefaultView;
            to.UseValueCache = from.UseValueCache;
            to.UseAttributeCache = from.UseAttributeCache;
            to.DimensionCacheMode = from.DimensionCacheMode;
            to.RefreshMode = from.RefreshMode;
        }

        /// <summary>
        /// Besides the cache flags this also carries the primary and secondary attribute cube and
        /// field references.
        /// </summary>
        private static void Copy(IPureDimensionSettings from, IPureDimensionSettings to)
        {
            to.Accessible = from.Accessible;
            to.UseAttributeCache = from.UseAttributeCache;
            to.DimensionCacheMode = from.DimensionCacheMode;
            to.RefreshMode = from.RefreshMode;
            to.PrimaryAttributeCube = from.PrimaryAttributeCube;
            to.PrimaryAttributeField = from.PrimaryAttributeField;
            to.SecondaryAttributeCube = from.SecondaryAttributeCube;
            to.SecondaryAttributeField = from.SecondaryAttributeField;
        }

        private void Synchronize(OlapSettingsPath path)
        {
            // Outside an ODBO context no event is raised at all.
            if (!ValidContext)
                return;

            FireSettingChanged(new OlapSettingsChangedEventArgs { Path = path });
        }
    }
}

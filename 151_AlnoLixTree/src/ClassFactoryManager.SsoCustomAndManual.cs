/*
 * Builds and registers the objects for role permissions, settings and SSO users and groups. Each
 * object comes from one of three sub-factories and is counted in that sub-factory's own counter,
 * but only when the sub-factory returns a non-null object. Single items keyed by a Guid are first
 * looked up in the root's cache. A known ID returns the cached instance, and only a miss creates,
 * counts, roots, identifies and caches a new one. Collections skip the lookup, get a fresh Guid
 * and are cached on every call. History objects and history collections are rooted with the root
 * passed in and counted, but are neither identified nor cached.
 */
using System;

using System.Security.Principal;
using System.Net.Sockets;

using System.Runtime.InteropServices;
using Microsoft.Win32;

using System.IO.Ports;
using System.Drawing.Printing;

namespace AlnoLix.Tree
{
    public sealed partial class ClassFactoryManager
    {
        /// <summary>
        /// Returns the permission cached under ID, or builds one through the security sub-factory.
        /// Parent and ReadOnly are used only on a cache miss, so a hit returns the instance with
        /// whatever parent and read-only state it was first built with.
        /// </summary>
        internal RepositoryRolePermission CreateRepositoryRolePermission(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // This is a direct cast. If the cache holds an object of another type under this ID,
            // the cast throws InvalidCastException instead of yielding null. A null from the cache
            // casts to null and falls through to creation.
            RepositoryRolePermission temp = (RepositoryRolePermission)m_Root.Cache.GetObject(ID);

            // Only a miss creates an object. For example, two calls with the same ID make one
            // object and raise m_ObjectCountSecurity by one, not two.
            if (temp == null)
            {
                temp = m_FactorySecurity.CreateRepositoryRolePermission(Parent, ReadOnly);

                // A null from the sub-factory is returned to the caller unchanged, with nothing
                // counted or cached.
                if (temp != null)
                {
                    // The counter goes up only for objects actually built, never for cache hits.
                    m_ObjectCountSecurity++;
                    // Rooted with this manager's own m_Root, the same root whose cache is read
                    // above and written below.
                    temp.Root(m_Root);
                    // The caller's ID is stamped on before caching, because AddObject receives
                    // only the object and later GetObject(ID) calls must find it by that ID.
                    temp.Identification(ID);
                    // Once cached, later calls with this ID return at the lookup above and skip
                    // the sub-factory.
                    m_Root.Cache.AddObject(temp);
                }
            }

            return temp;
        }

        /// <summary>
        /// Collections are never looked up. Each call builds a new one, gives it a fresh Guid and
        /// caches it, so three calls with the same Parent give three distinct objects and add three
        /// to m_ObjectCountSecurity.
        /// </summary>
        internal RepositoryRolePermissions CreateRepositoryRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            RepositoryRolePermissions temp = m_FactorySecurity.CreateRepositoryRolePermissions(Parent, ReadOnly);

            if (temp != null)
            {
                m_ObjectCountSecurity++;
                temp.Root(m_Root);
                // Guid.NewGuid makes the key different on every call, so no caller-supplied ID can
                // reach this collection through the cache.
                temp.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(temp);
            }

            return temp;

        }

        /// <summary>
        /// Unlike the item and collection builders, this takes its root from the caller and sets it
        /// with SetRoot. The history object gets no ID and is not placed in the cache, so each call
        /// returns a new, uncached object.
        /// </summary>
        internal RepositoryRolePermissionHistory CreateRepositoryRolePermissionHistory(Root root, DataObjectBase Parent)
        {
            // Only Parent goes to the sub-factory; history objects take no ReadOnly flag.
            RepositoryRolePermissionHistory temp = m_FactorySecurity.CreateRepositoryRolePermissionHistory(Parent);

            if (temp != null)
            {
                temp.SetRoot(root);
                // Counted in the security counter, the same one the permission objects use.
                m_ObjectCountSecurity++;
            }
            return temp;
        }

        /// <summary>
        /// The sub-factory builds the history collection with no arguments. Root and Parent are
        /// attached afterwards by Init, and the result is neither identified nor cached.
        /// </summary>
        internal RepositoryRolePermissionHistories CreateRepositoryRolePermissionHistories(Root root, DataObjectBase Parent)
        {
            RepositoryRolePermissionHistories temp = m_FactorySecurity.CreateRepositoryRolePermissionHistories();

            if (temp != null)
            {
                // Init runs only on a non-null result, so a null from the sub-factory comes back
                // as null and is not counted.
                temp.Init(root, Parent);
                m_ObjectCountSecurity++;
            }

            return temp;
        }
        /// <summary>
        /// Follows the same lookup-then-create path as the permission builder, but the project
        /// sub-factory builds on a miss and m_ObjectCountProject is the counter raised.
        /// </summary>
        internal Setting CreateSetting(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // A miss yields null here. Another type stored under ID makes the cast throw before
            // creation is reached.
            Setting temp = (Setting)m_Root.Cache.GetObject(ID);

            if (temp == null)
            {
                temp = m_FactoryProject.CreateSetting(Parent, ReadOnly);

                if (temp != null)
                {
                    // Settings and every setting-related type below count into the project
                    // counter, not the security or SSO one.
                    m_ObjectCountProject++;
                    temp.Root(m_Root);
                    temp.Identification(ID);
                    m_Root.Cache.AddObject(temp);
                }
            }

            return temp;
        }


        /// <summary>
        /// Builds a new settings collection on every call. The random Guid means repeated calls
        /// never return an earlier instance, even for the same Parent.
        /// </summary>
        internal Settings CreateSettings(DataObjectBase Parent, bool ReadOnly)
        {
            Settings temp = m_FactoryProject.CreateSettings(Parent, ReadOnly);

            if (temp != null)
            {
                m_ObjectCountProject++;
                temp.Root(m_Root);
                temp.Identification(Guid.NewGuid());
                // Added only after Root and Identification, so the cached entry already has both
                // its root and its ID.
                m_Root.Cache.AddObject(temp);
            }

            return temp;

        }
        /// <summary>
        /// The root comes from the argument, not from m_Root. The history is counted in the project
        /// counter but left without an ID and outside the cache.
        /// </summary>
        internal SettingHistory CreateSettingHistory(Root root, DataObjectBase Parent)
        {
            SettingHistory temp = m_FactoryProject.CreateSettingHistory(Parent);

            if (temp != null)
            {
                temp.SetRoot(root);
                m_ObjectCountProject++;
            }
            return temp;
        }

        /// <summary>
        /// Init supplies root and Parent after construction, because the sub-factory's create call
        /// takes none.
        /// </summary>
        internal SettingHistories CreateSettingHistories(Root root, DataObjectBase Parent)
        {
            SettingHistories temp = m_FactoryProject.CreateSettingHistories();

            if (temp != null)
            {
                temp.Init(root, Parent);
                m_ObjectCountProject++;
            }

            return temp;
        }
        /// <summary>
        /// A cache hit returns the existing authentication level unchanged. Only a miss reaches the
        /// project sub-factory with Parent and ReadOnly.
        /// </summary>
        internal SettingAuthenticationLevel CreateSettingAuthenticationLevel(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            SettingAuthenticationLevel temp = (SettingAuthenticationLevel)m_Root.Cache.GetObject(ID);

            if (temp == null)
            {
                temp = m_FactoryProject.CreateSettingAuthenticationLevel(Parent, ReadOnly);

                if (temp != null)
                {
                    // Counted once per built object; a later call with the same ID is answered
                    // from the cache and leaves the counter as is.
                    m_ObjectCountProject++;
                    temp.Root(m_Root);
                    temp.Identification(ID);
                    m_Root.Cache.AddObject(temp);
                }
            }

            return temp;
        }

        /// <summary>
        /// Each call creates and caches a new authentication-level collection under a fresh Guid.
        /// Nothing is looked up, so earlier collections are not reused.
        /// </summary>
        internal SettingAuthenticationLevels CreateSettingAuthenticationLevels(DataObjectBase Parent, bool ReadOnly)
        {
            SettingAuthenticationLevels temp = m_FactoryProject.CreateSettingAuthenticationLevels(Parent, ReadOnly);

            if (temp != null)
            {
                m_ObjectCountProject++;
                temp.Root(m_Root);
                temp.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(temp);
            }

            return temp;

        }

        /// <summary>
        /// Reuses the cached data type for ID when present. Otherwise the project sub-factory
        /// builds one, which is then counted, rooted with m_Root, given ID and cached.
        /// </summary>
        internal SettingDataType CreateSettingDataType(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            SettingDataType temp = (SettingDataType)m_Root.Cache.GetObject(ID);

            if (temp == null)
            {
                // Reached only when nothing is cached under ID.
                temp = m_FactoryProject.CreateSettingDataType(Parent, ReadOnly);

                if (temp != null)
                {
                    m_ObjectCountProject++;
                    temp.Root(m_Root);
                    temp.Identification(ID);
                    m_Root.Cache.AddObject(temp);
                }
            }

            return temp;
        }

        /// <summary>
        /// Every call yields a new data-type collection with a fresh cache key and one more in the
        /// project count.
        /// </summary>
        internal SettingDataTypes CreateSettingDataTypes(DataObjectBase Parent, bool ReadOnly)
        {
            SettingDataTypes temp = m_FactoryProject.CreateSettingDataTypes(Parent, ReadOnly);

            if (temp != null)
            {
                m_ObjectCountProject++;
                temp.Root(m_Root);
                temp.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(temp);
            }

            return temp;

        }

        /// <summary>
        /// Lookup first, then create; the cast after GetObject throws if ID already belongs to an
        /// object of another type.
        /// </summary>
        internal SettingType CreateSettingType(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            SettingType temp = (SettingType)m_Root.Cache.GetObject(ID);

            if (temp == null)
            {
                temp = m_FactoryProject.CreateSettingType(Parent, ReadOnly);

                if (temp != null)
                {
                    // The project counter rises here only, never on the early return through the
                    // cache.
                    m_ObjectCountProject++;
                    temp.Root(m_Root);
                    temp.Identification(ID);
                    m_Root.Cache.AddObject(temp);
                }
            }

            return temp;
        }

        /// <summary>
        /// Not deduplicated: every call makes and caches a new setting-type collection.
        /// </summary>
        internal SettingTypes CreateSettingTypes(DataObjectBase Parent, bool ReadOnly)
        {
            SettingTypes temp = m_FactoryProject.CreateSettingTypes(Parent, ReadOnly);

            if (temp != null)
            {
                m_ObjectCountProject++;
                temp.Root(m_Root);
                temp.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(temp);
            }

            return temp;

        }

        /// <summary>
        /// Returns the cached setting value for ID if there is one. Otherwise it builds, counts,
        /// roots, identifies and caches a new one, in that order.
        /// </summary>
        internal SettingValue CreateSettingValue(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            SettingValue temp = (SettingValue)m_Root.Cache.GetObject(ID);

            if (temp == null)
            {
                temp = m_FactoryProject.CreateSettingValue(Parent, ReadOnly);

                if (temp != null)
                {
                    m_ObjectCountProject++;
                    temp.Root(m_Root);
                    // Identification must precede AddObject so the cached value can be found again
                    // by this same ID.
                    temp.Identification(ID);
                    m_Root.Cache.AddObject(temp);
                }
            }

            return temp;
        }

        /// <summary>
        /// Creates a new value collection per call under Guid.NewGuid, so each result has its own
        /// cache key.
        /// </summary>
        internal SettingValues CreateSettingValues(DataObjectBase Parent, bool ReadOnly)
        {
            SettingValues temp = m_FactoryProject.CreateSettingValues(Parent, ReadOnly);

            if (temp != null)
            {
                m_ObjectCountProject++;
                temp.Root(m_Root);
                temp.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(temp);
            }

            return temp;

        }
        /// <summary>
        /// Rooted with the caller's root through SetRoot. The history is counted in the project
        /// counter but never identified or cached.
        /// </summary>
        internal SettingValueHistory CreateSettingValueHistory(Root root, DataObjectBase Parent)
        {
            SettingValueHistory temp = m_FactoryProject.CreateSettingValueHistory(Parent);

            if (temp != null)
            {
                temp.SetRoot(root);
                m_ObjectCountProject++;
            }
            return temp;
        }

        /// <summary>
        /// The collection is created empty-handed and then bound to root and Parent by Init; it is
        /// counted but not cached.
        /// </summary>
        internal SettingValueHistories CreateSettingValueHistories(Root root, DataObjectBase Parent)
        {
            SettingValueHistories temp = m_FactoryProject.CreateSettingValueHistories();

            if (temp != null)
            {
                temp.Init(root, Parent);
                m_ObjectCountProject++;
            }

            return temp;
        }
        /// <summary>
        /// First of the SSO builders: same cache-or-create path, but built by m_FactorySSO and
        /// counted in m_ObjectCountSSO.
        /// </summary>
        internal SsoCustomGroup CreateSsoCustomGroup(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // A null result means a miss; an object of another type under ID makes this cast
            // throw.
            SsoCustomGroup temp = (SsoCustomGroup)m_Root.Cache.GetObject(ID);

            if (temp == null)
            {
                temp = m_FactorySSO.CreateSsoCustomGroup(Parent, ReadOnly);

                if (temp != null)
                {
                    // All SSO types in the rest of the file share this one counter.
                    m_ObjectCountSSO++;
                    temp.Root(m_Root);
                    temp.Identification(ID);
                    m_Root.Cache.AddObject(temp);
                }
            }

            return temp;
        }

        /// <summary>
        /// Builds a new group collection on every call, identified by a random Guid and cached,
        /// adding one to the SSO count each time.
        /// </summary>
        internal SsoCustomGroups CreateSsoCustomGroups(DataObjectBase Parent, bool ReadOnly)
        {
            SsoCustomGroups temp = m_FactorySSO.CreateSsoCustomGroups(Parent, ReadOnly);

            if (temp != null)
            {
                m_ObjectCountSSO++;
                temp.Root(m_Root);
                temp.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(temp);
            }

            return temp;

        }
        /// <summary>
        /// The history gets the passed-in root, not m_Root, and no ID. It is counted but not
        /// cached, so repeated calls give separate objects.
        /// </summary>
        internal SsoCustomGroupHistory CreateSsoCustomGroupHistory(Root root, DataObjectBase Parent)
        {
            SsoCustomGroupHistory temp = m_FactorySSO.CreateSsoCustomGroupHistory(Parent);

            if (temp != null)
            {
                temp.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return temp;
        }

        /// <summary>
        /// Root and Parent are bound by Init after the argument-less create call; no cache entry is
        /// made.
        /// </summary>
        internal SsoCustomGroupHistories CreateSsoCustomGroupHistories(Root root, DataObjectBase Parent)
        {
            SsoCustomGroupHistories temp = m_FactorySSO.CreateSsoCustomGroupHistories();

            if (temp != null)
            {
                temp.Init(root, Parent);
                m_ObjectCountSSO++;
            }

            return temp;
        }
        /// <summary>
        /// Returns the cached link object under ID when present. Only on a miss does the SSO
        /// sub-factory build one with Parent and ReadOnly.
        /// </summary>
        internal SsoCustomGroupManualGroup CreateSsoCustomGroupManualGroup(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            SsoCustomGroupManualGroup temp = (SsoCustomGroupManualGroup)m_Root.Cache.GetObject(ID);

            if (temp == null)
            {
                temp = m_FactorySSO.CreateSsoCustomGroupManualGroup(Parent, ReadOnly);

                if (temp != null)
                {
                    // Counted only for a newly built, non-null object.
                    m_ObjectCountSSO++;
                    temp.Root(m_Root);
                    temp.Identification(ID);
                    m_Root.Cache.AddObject(temp);
                }
            }

            return temp;
        }

        /// <summary>
        /// No lookup: each call gives a new link collection with its own random ID.
        /// </summary>
        internal SsoCustomGroupManualGroups CreateSsoCustomGroupManualGroups(DataObjectBase Parent, bool ReadOnly)
        {
            SsoCustomGroupManualGroups temp = m_FactorySSO.CreateSsoCustomGroupManualGroups(Parent, ReadOnly);

            if (temp != null)
            {
                m_ObjectCountSSO++;
                temp.Root(m_Root);
                temp.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(temp);
            }

            return temp;

        }
        /// <summary>
        /// Rooted through SetRoot with the caller's root, counted, and left without ID or cache
        /// entry.
        /// </summary>
        internal SsoCustomGroupManualGroupHistory CreateSsoCustomGroupManualGroupHistory(Root root, DataObjectBase Parent)
        {
            SsoCustomGroupManualGroupHistory temp = m_FactorySSO.CreateSsoCustomGroupManualGroupHistory(Parent);

            if (temp != null)
            {
                temp.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return temp;
        }

        /// <summary>
        /// Same as the other history collections: argument-less create, then Init with root and
        /// Parent, then count.
        /// </summary>
        internal SsoCustomGroupManualGroupHistories CreateSsoCustomGroupManualGroupHistories(Root root, DataObjectBase Parent)
        {
            SsoCustomGroupManualGroupHistories temp = m_FactorySSO.CreateSsoCustomGroupManualGroupHistories();

            if (temp != null)
            {
                temp.Init(root, Parent);
                m_ObjectCountSSO++;
            }

            return temp;
        }
        /// <summary>
        /// Cache-or-create for a group property value. A hit ignores Parent and ReadOnly and
        /// returns the stored instance.
        /// </summary>
        internal SsoCustomGroupPropertyValue CreateSsoCustomGroupPropertyValue(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            SsoCustomGroupPropertyValue temp = (SsoCustomGroupPropertyValue)m_Root.Cache.GetObject(ID);

            if (temp == null)
            {
                temp = m_FactorySSO.CreateSsoCustomGroupPropertyValue(Parent, ReadOnly);

                if (temp != null)
                {
                    m_ObjectCountSSO++;
                    temp.Root(m_Root);
                    // Set before AddObject so the cache entry carries the lookup ID.
                    temp.Identification(ID);
                    m_Root.Cache.AddObject(temp);
                }
            }

            return temp;
        }

        /// <summary>
        /// Each call creates and caches a new property-value collection keyed by Guid.NewGuid.
        /// </summary>
        internal SsoCustomGroupPropertyValues CreateSsoCustomGroupPropertyValues(DataObjectBase Parent, bool ReadOnly)
        {
            SsoCustomGroupPropertyValues temp = m_FactorySSO.CreateSsoCustomGroupPropertyValues(Parent, ReadOnly);

            if (temp != null)
            {
                m_ObjectCountSSO++;
                temp.Root(m_Root);
                temp.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(temp);
            }

            return temp;

        }
        /// <summary>
        /// History object: caller-supplied root, one count in the SSO counter, no identification
        /// and no caching.
        /// </summary>
        internal SsoCustomGroupPropertyValueHistory CreateSsoCustomGroupPropertyValueHistory(Root root, DataObjectBase Parent)
        {
            SsoCustomGroupPropertyValueHistory temp = m_FactorySSO.CreateSsoCustomGroupPropertyValueHistory(Parent);

            if (temp != null)
            {
                temp.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return temp;
        }

        /// <summary>
        /// Init attaches root and Parent only when the sub-factory returned an object.
        /// </summary>
        internal SsoCustomGroupPropertyValueHistories CreateSsoCustomGroupPropertyValueHistories(Root root, DataObjectBase Parent)
        {
            SsoCustomGroupPropertyValueHistories temp = m_FactorySSO.CreateSsoCustomGroupPropertyValueHistories();

            if (temp != null)
            {
                temp.Init(root, Parent);
                m_ObjectCountSSO++;
            }

            return temp;
        }
        /// <summary>
        /// Looks up ID first. A miss builds a group role, counts it, roots it with m_Root,
        /// identifies it and caches it.
        /// </summary>
        internal SsoCustomGroupRole CreateSsoCustomGroupRole(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            SsoCustomGroupRole temp = (SsoCustomGroupRole)m_Root.Cache.GetObject(ID);

            if (temp == null)
            {
                // Parent and ReadOnly matter only here, on the creation path.
                temp = m_FactorySSO.CreateSsoCustomGroupRole(Parent, ReadOnly);

                if (temp != null)
                {
                    m_ObjectCountSSO++;
                    temp.Root(m_Root);
                    temp.Identification(ID);
                    m_Root.Cache.AddObject(temp);
                }
            }

            return temp;
        }

        /// <summary>
        /// Always a new role collection with a fresh ID; repeated calls grow the SSO count by one
        /// each.
        /// </summary>
        internal SsoCustomGroupRoles CreateSsoCustomGroupRoles(DataObjectBase Parent, bool ReadOnly)
        {
            SsoCustomGroupRoles temp = m_FactorySSO.CreateSsoCustomGroupRoles(Parent, ReadOnly);

            if (temp != null)
            {
                m_ObjectCountSSO++;
                temp.Root(m_Root);
                temp.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(temp);
            }

            return temp;

        }
        /// <summary>
        /// Gets its root through SetRoot from the argument. Since it is neither identified nor
        /// cached, each call returns a new history object.
        /// </summary>
        internal SsoCustomGroupRoleHistory CreateSsoCustomGroupRoleHistory(Root root, DataObjectBase Parent)
        {
            SsoCustomGroupRoleHistory temp = m_FactorySSO.CreateSsoCustomGroupRoleHistory(Parent);

            if (temp != null)
            {
                temp.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return temp;
        }

        /// <summary>
        /// Created without arguments and bound afterwards by Init; counted but kept out of the
        /// cache.
        /// </summary>
        internal SsoCustomGroupRoleHistories CreateSsoCustomGroupRoleHistories(Root root, DataObjectBase Parent)
        {
            SsoCustomGroupRoleHistories temp = m_FactorySSO.CreateSsoCustomGroupRoleHistories();

            if (temp != null)
            {
                temp.Init(root, Parent);
                m_ObjectCountSSO++;
            }

            return temp;
        }
        /// <summary>
        /// Returns the cached user for ID or, on a miss, a new one from the SSO sub-factory. For
        /// example, a first call with ID X creates and counts one user, and a second call with X
        /// returns it without counting.
        /// </summary>
        internal SsoCustomUser CreateSsoCustomUser(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            SsoCustomUser temp = (SsoCustomUser)m_Root.Cache.GetObject(ID);

            if (temp == null)
            {
                temp = m_FactorySSO.CreateSsoCustomUser(Parent, ReadOnly);

                if (temp != null)
                {
                    m_ObjectCountSSO++;
                    temp.Root(m_Root);
                    temp.Identification(ID);
                    // From here on, GetObject(ID) returns this instance and the sub-factory is
                    // skipped.
                    m_Root.Cache.AddObject(temp);
                }
            }

            return temp;
        }

        /// <summary>
        /// Every call builds another user collection under a random Guid and caches it.
        /// </summary>
        internal SsoCustomUsers CreateSsoCustomUsers(DataObjectBase Parent, bool ReadOnly)
        {
            SsoCustomUsers temp = m_FactorySSO.CreateSsoCustomUsers(Parent, ReadOnly);

            if (temp != null)
            {
                m_ObjectCountSSO++;
                temp.Root(m_Root);
                temp.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(temp);
            }

            return temp;

        }
        /// <summary>
        /// Uses the caller's root rather than m_Root. The history is counted but has no ID and no
        /// cache entry.
        /// </summary>
        internal SsoCustomUserHistory CreateSsoCustomUserHistory(Root root, DataObjectBase Parent)
        {
            SsoCustomUserHistory temp = m_FactorySSO.CreateSsoCustomUserHistory(Parent);

            if (temp != null)
            {
                temp.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return temp;
        }

        /// <summary>
        /// Argument-less creation followed by Init with root and Parent; a null result skips both
        /// Init and the count.
        /// </summary>
        internal SsoCustomUserHistories CreateSsoCustomUserHistories(Root root, DataObjectBase Parent)
        {
            SsoCustomUserHistories temp = m_FactorySSO.CreateSsoCustomUserHistories();

            if (temp != null)
            {
                temp.Init(root, Parent);
                m_ObjectCountSSO++;
            }

            return temp;
        }
        /// <summary>
        /// Cache-or-create for a user's link to a manual group; a different type cached under ID
        /// makes the cast throw.
        /// </summary>
        internal SsoCustomUserManualGroup CreateSsoCustomUserManualGroup(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            SsoCustomUserManualGroup temp = (SsoCustomUserManualGroup)m_Root.Cache.GetObject(ID);

            if (temp == null)
            {
                temp = m_FactorySSO.CreateSsoCustomUserManualGroup(Parent, ReadOnly);

                if (temp != null)
                {
                    // Counted only when the sub-factory returns an object.
                    m_ObjectCountSSO++;
                    temp.Root(m_Root);
                    temp.Identification(ID);
                    m_Root.Cache.AddObject(temp);
                }
            }

            return temp;
        }

        /// <summary>
        /// No reuse: each call returns a new, separately identified and cached collection.
        /// </summary>
        internal SsoCustomUserManualGroups CreateSsoCustomUserManualGroups(DataObjectBase Parent, bool ReadOnly)
        {
            SsoCustomUserManualGroups temp = m_FactorySSO.CreateSsoCustomUserManualGroups(Parent, ReadOnly);

            if (temp != null)
            {
                m_ObjectCountSSO++;
                temp.Root(m_Root);
                temp.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(temp);
            }

            return temp;

        }
        /// <summary>
        /// The history is rooted with the given root and counted, but never identified or cached.
        /// </summary>
        internal SsoCustomUserManualGroupHistory CreateSsoCustomUserManualGroupHistory(Root root, DataObjectBase Parent)
        {
            SsoCustomUserManualGroupHistory temp = m_FactorySSO.CreateSsoCustomUserManualGroupHistory(Parent);

            if (temp != null)
            {
                temp.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return temp;
        }

        /// <summary>
        /// Bound to root and Parent by Init after creation, then counted in the SSO counter.
        /// </summary>
        internal SsoCustomUserManualGroupHistories CreateSsoCustomUserManualGroupHistories(Root root, DataObjectBase Parent)
        {
            SsoCustomUserManualGroupHistories temp = m_FactorySSO.CreateSsoCustomUserManualGroupHistories();

            if (temp != null)
            {
                temp.Init(root, Parent);
                m_ObjectCountSSO++;
            }

            return temp;
        }
        /// <summary>
        /// Returns the cached user property value for ID when present; otherwise it builds and
        /// registers a new one.
        /// </summary>
        internal SsoCustomUserPropertyValue CreateSsoCustomUserPropertyValue(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            SsoCustomUserPropertyValue temp = (SsoCustomUserPropertyValue)m_Root.Cache.GetObject(ID);

            if (temp == null)
            {
                // Reached only on a cache miss.
                temp = m_FactorySSO.CreateSsoCustomUserPropertyValue(Parent, ReadOnly);

                if (temp != null)
                {
                    m_ObjectCountSSO++;
                    temp.Root(m_Root);
                    temp.Identification(ID);
                    m_Root.Cache.AddObject(temp);
                }
            }

            return temp;
        }

        /// <summary>
        /// Each call adds a new property-value collection to the cache under a fresh Guid.
        /// </summary>
        internal SsoCustomUserPropertyValues CreateSsoCustomUserPropertyValues(DataObjectBase Parent, bool ReadOnly)
        {
            SsoCustomUserPropertyValues temp = m_FactorySSO.CreateSsoCustomUserPropertyValues(Parent, ReadOnly);

            if (temp != null)
            {
                m_ObjectCountSSO++;
                temp.Root(m_Root);
                temp.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(temp);
            }

            return temp;

        }
        /// <summary>
        /// SetRoot takes the caller's root. With no ID and no cache entry, repeated calls never
        /// share an instance.
        /// </summary>
        internal SsoCustomUserPropertyValueHistory CreateSsoCustomUserPropertyValueHistory(Root root, DataObjectBase Parent)
        {
            SsoCustomUserPropertyValueHistory temp = m_FactorySSO.CreateSsoCustomUserPropertyValueHistory(Parent);

            if (temp != null)
            {
                temp.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return temp;
        }

        /// <summary>
        /// Created without arguments, then given root and Parent by Init, then counted.
        /// </summary>
        internal SsoCustomUserPropertyValueHistories CreateSsoCustomUserPropertyValueHistories(Root root, DataObjectBase Parent)
        {
            SsoCustomUserPropertyValueHistories temp = m_FactorySSO.CreateSsoCustomUserPropertyValueHistories();

            if (temp != null)
            {
                temp.Init(root, Parent);
                m_ObjectCountSSO++;
            }

            return temp;
        }
        /// <summary>
        /// Looks up a user role by ID and builds one only when the cache has none.
        /// </summary>
        internal SsoCustomUserRole CreateSsoCustomUserRole(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            SsoCustomUserRole temp = (SsoCustomUserRole)m_Root.Cache.GetObject(ID);

            if (temp == null)
            {
                temp = m_FactorySSO.CreateSsoCustomUserRole(Parent, ReadOnly);

                if (temp != null)
                {
                    // A cache hit returns before this line, so the count reflects built objects
                    // only.
                    m_ObjectCountSSO++;
                    temp.Root(m_Root);
                    temp.Identification(ID);
                    m_Root.Cache.AddObject(temp);
                }
            }

            return temp;
        }

        /// <summary>
        /// Always builds a new user-role collection with a random ID and caches it.
        /// </summary>
        internal SsoCustomUserRoles CreateSsoCustomUserRoles(DataObjectBase Parent, bool ReadOnly)
        {
            SsoCustomUserRoles temp = m_FactorySSO.CreateSsoCustomUserRoles(Parent, ReadOnly);

            if (temp != null)
            {
                m_ObjectCountSSO++;
                temp.Root(m_Root);
                temp.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(temp);
            }

            return temp;

        }
        /// <summary>
        /// History: caller-supplied root, counted, not identified, not cached.
        /// </summary>
        internal SsoCustomUserRoleHistory CreateSsoCustomUserRoleHistory(Root root, DataObjectBase Parent)
        {
            SsoCustomUserRoleHistory temp = m_FactorySSO.CreateSsoCustomUserRoleHistory(Parent);

            if (temp != null)
            {
                temp.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return temp;
        }

        /// <summary>
        /// Init binds root and Parent after the argument-less create; no cache entry is made.
        /// </summary>
        internal SsoCustomUserRoleHistories CreateSsoCustomUserRoleHistories(Root root, DataObjectBase Parent)
        {
            SsoCustomUserRoleHistories temp = m_FactorySSO.CreateSsoCustomUserRoleHistories();

            if (temp != null)
            {
                temp.Init(root, Parent);
                m_ObjectCountSSO++;
            }

            return temp;
        }
        /// <summary>
        /// Cache-or-create for a global property value; Parent and ReadOnly apply only when a new
        /// one is built.
        /// </summary>
        internal SsoGlobalPropertyValue CreateSsoGlobalPropertyValue(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            SsoGlobalPropertyValue temp = (SsoGlobalPropertyValue)m_Root.Cache.GetObject(ID);

            if (temp == null)
            {
                temp = m_FactorySSO.CreateSsoGlobalPropertyValue(Parent, ReadOnly);

                if (temp != null)
                {
                    m_ObjectCountSSO++;
                    temp.Root(m_Root);
                    // The cache entry added next carries this ID, so the next call with it returns
                    // the same object.
                    temp.Identification(ID);
                    m_Root.Cache.AddObject(temp);
                }
            }

            return temp;
        }

        /// <summary>
        /// Each call creates a new global property-value collection with its own random cache key.
        /// </summary>
        internal SsoGlobalPropertyValues CreateSsoGlobalPropertyValues(DataObjectBase Parent, bool ReadOnly)
        {
            SsoGlobalPropertyValues temp = m_FactorySSO.CreateSsoGlobalPropertyValues(Parent, ReadOnly);

            if (temp != null)
            {
                m_ObjectCountSSO++;
                temp.Root(m_Root);
                temp.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(temp);
            }

            return temp;

        }
        /// <summary>
        /// Rooted from the argument through SetRoot and counted; there is no ID and no caching.
        /// </summary>
        internal SsoGlobalPropertyValueHistory CreateSsoGlobalPropertyValueHistory(Root root, DataObjectBase Parent)
        {
            SsoGlobalPropertyValueHistory temp = m_FactorySSO.CreateSsoGlobalPropertyValueHistory(Parent);

            if (temp != null)
            {
                temp.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return temp;
        }

        /// <summary>
        /// Follows the history-collection pattern: create, Init with root and Parent, count.
        /// </summary>
        internal SsoGlobalPropertyValueHistories CreateSsoGlobalPropertyValueHistories(Root root, DataObjectBase Parent)
        {
            SsoGlobalPropertyValueHistories temp = m_FactorySSO.CreateSsoGlobalPropertyValueHistories();

            if (temp != null)
            {
                temp.Init(root, Parent);
                m_ObjectCountSSO++;
            }

            return temp;
        }
        /// <summary>
        /// Returns the manual group cached under ID or builds, counts, roots, identifies and caches
        /// a new one.
        /// </summary>
        internal SsoManualGroup CreateSsoManualGroup(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            SsoManualGroup temp = (SsoManualGroup)m_Root.Cache.GetObject(ID);

            if (temp == null)
            {
                // The SSO sub-factory is asked only after the lookup misses.
                temp = m_FactorySSO.CreateSsoManualGroup(Parent, ReadOnly);

                if (temp != null)
                {
                    m_ObjectCountSSO++;
                    temp.Root(m_Root);
                    temp.Identification(ID);
                    m_Root.Cache.AddObject(temp);
                }
            }

            return temp;
        }

        /// <summary>
        /// Never reuses an earlier collection; each call yields a new one under Guid.NewGuid.
        /// </summary>
        internal SsoManualGroups CreateSsoManualGroups(DataObjectBase Parent, bool ReadOnly)
        {
            SsoManualGroups temp = m_FactorySSO.CreateSsoManualGroups(Parent, ReadOnly);

            if (temp != null)
            {
                m_ObjectCountSSO++;
                temp.Root(m_Root);
                temp.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(temp);
            }

            return temp;

        }
        /// <summary>
        /// Takes its root from the caller and gets no ID, so it stays outside the cache.
        /// </summary>
        internal SsoManualGroupHistory CreateSsoManualGroupHistory(Root root, DataObjectBase Parent)
        {
            SsoManualGroupHistory temp = m_FactorySSO.CreateSsoManualGroupHistory(Parent);

            if (temp != null)
            {
                temp.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return temp;
        }

        /// <summary>
        /// Bound to root and Parent by Init, then counted; nothing is cached.
        /// </summary>
        internal SsoManualGroupHistories CreateSsoManualGroupHistories(Root root, DataObjectBase Parent)
        {
            SsoManualGroupHistories temp = m_FactorySSO.CreateSsoManualGroupHistories();

            if (temp != null)
            {
                temp.Init(root, Parent);
                m_ObjectCountSSO++;
            }

            return temp;
        }
        /// <summary>
        /// Cache-or-create for a manual group's property value; a mismatched type under ID throws
        /// at the cast.
        /// </summary>
        internal SsoManualGroupPropertyValue CreateSsoManualGroupPropertyValue(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            SsoManualGroupPropertyValue temp = (SsoManualGroupPropertyValue)m_Root.Cache.GetObject(ID);

            if (temp == null)
            {
                temp = m_FactorySSO.CreateSsoManualGroupPropertyValue(Parent, ReadOnly);

                if (temp != null)
                {
                    // Counted only for newly built objects.
                    m_ObjectCountSSO++;
                    temp.Root(m_Root);
                    temp.Identification(ID);
                    m_Root.Cache.AddObject(temp);
                }
            }

            return temp;
        }

        /// <summary>
        /// Creates and caches a new collection per call, adding one to the SSO count.
        /// </summary>
        internal SsoManualGroupPropertyValues CreateSsoManualGroupPropertyValues(DataObjectBase Parent, bool ReadOnly)
        {
            SsoManualGroupPropertyValues temp = m_FactorySSO.CreateSsoManualGroupPropertyValues(Parent, ReadOnly);

            if (temp != null)
            {
                m_ObjectCountSSO++;
                temp.Root(m_Root);
                temp.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(temp);
            }

            return temp;

        }
        /// <summary>
        /// History object rooted with the given root; it is counted but never identified or cached.
        /// </summary>
        internal SsoManualGroupPropertyValueHistory CreateSsoManualGroupPropertyValueHistory(Root root, DataObjectBase Parent)
        {
            SsoManualGroupPropertyValueHistory temp = m_FactorySSO.CreateSsoManualGroupPropertyValueHistory(Parent);

            if (temp != null)
            {
                temp.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return temp;
        }

        /// <summary>
        /// Created with no arguments and attached to root and Parent through Init.
        /// </summary>
        internal SsoManualGroupPropertyValueHistories CreateSsoManualGroupPropertyValueHistories(Root root, DataObjectBase Parent)
        {
            SsoManualGroupPropertyValueHistories temp = m_FactorySSO.CreateSsoManualGroupPropertyValueHistories();

            if (temp != null)
            {
                temp.Init(root, Parent);
                m_ObjectCountSSO++;
            }

            return temp;
        }
        /// <summary>
        /// Lookup by ID first. A miss builds a manual group role and registers it in the cache
        /// under that ID.
        /// </summary>
        internal SsoManualGroupRole CreateSsoManualGroupRole(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            SsoManualGroupRole temp = (SsoManualGroupRole)m_Root.Cache.GetObject(ID);

            if (temp == null)
            {
                temp = m_FactorySSO.CreateSsoManualGroupRole(Parent, ReadOnly);

                if (temp != null)
                {
                    m_ObjectCountSSO++;
                    temp.Root(m_Root);
                    // Assigned before AddObject so later lookups with this ID find the cached
                    // role.
                    temp.Identification(ID);
                    m_Root.Cache.AddObject(temp);
                }
            }

            return temp;
        }

        /// <summary>
        /// Each call yields a distinct role collection with a random ID, cached and counted.
        /// </summary>
        internal SsoManualGroupRoles CreateSsoManualGroupRoles(DataObjectBase Parent, bool ReadOnly)
        {
            SsoManualGroupRoles temp = m_FactorySSO.CreateSsoManualGroupRoles(Parent, ReadOnly);

            if (temp != null)
            {
                m_ObjectCountSSO++;
                temp.Root(m_Root);
                temp.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(temp);
            }

            return temp;

        }
        /// <summary>
        /// Rooted through SetRoot from the argument; no ID, no cache entry, one count.
        /// </summary>
        internal SsoManualGroupRoleHistory CreateSsoManualGroupRoleHistory(Root root, DataObjectBase Parent)
        {
            SsoManualGroupRoleHistory temp = m_FactorySSO.CreateSsoManualGroupRoleHistory(Parent);

            if (temp != null)
            {
                temp.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return temp;
        }

        /// <summary>
        /// Init binds root and Parent after creation; the collection is counted but not cached.
        /// </summary>
        internal SsoManualGroupRoleHistories CreateSsoManualGroupRoleHistories(Root root, DataObjectBase Parent)
        {
            SsoManualGroupRoleHistories temp = m_FactorySSO.CreateSsoManualGroupRoleHistories();

            if (temp != null)
            {
                temp.Init(root, Parent);
                m_ObjectCountSSO++;
            }

            return temp;
        }
        /// <summary>
        /// Returns the manual user cached under ID, or builds one only on a miss. A second call
        /// with the same ID leaves m_ObjectCountSSO unchanged.
        /// </summary>
        internal SsoManualUser CreateSsoManualUser(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            SsoManualUser temp = (SsoManualUser)m_Root.Cache.GetObject(ID);

            if (temp == null)
            {
                temp = m_FactorySSO.CreateSsoManualUser(Parent, ReadOnly);

                if (temp != null)
                {
                    // Incremented only on the creation path.
                    m_ObjectCountSSO++;
                    temp.Root(m_Root);
                    temp.Identification(ID);
                    m_Root.Cache.AddObject(temp);
                }
            }

            return temp;
        }

        /// <summary>
        /// Always a new user collection with a fresh Guid, cached on every call.
        /// </summary>
        internal SsoManualUsers CreateSsoManualUsers(DataObjectBase Parent, bool ReadOnly)
        {
            SsoManualUsers temp = m_FactorySSO.CreateSsoManualUsers(Parent, ReadOnly);

            if (temp != null)
            {
                m_ObjectCountSSO++;
                temp.Root(m_Root);
                temp.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(temp);
            }

            return temp;

        }
        /// <summary>
        /// Uses the caller's root, not m_Root; the history is counted but not identified or cached.
        /// </summary>
        internal SsoManualUserHistory CreateSsoManualUserHistory(Root root, DataObjectBase Parent)
        {
            SsoManualUserHistory temp = m_FactorySSO.CreateSsoManualUserHistory(Parent);

            if (temp != null)
            {
                temp.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return temp;
        }

        /// <summary>
        /// Argument-less creation followed by Init with root and Parent, then a count.
        /// </summary>
        internal SsoManualUserHistories CreateSsoManualUserHistories(Root root, DataObjectBase Parent)
        {
            SsoManualUserHistories temp = m_FactorySSO.CreateSsoManualUserHistories();

            if (temp != null)
            {
                temp.Init(root, Parent);
                m_ObjectCountSSO++;
            }

            return temp;
        }
        /// <summary>
        /// Cache-or-create for a manual user's link to a manual group; Parent and ReadOnly apply
        /// only on a miss.
        /// </summary>
        internal SsoManualUserManualGroup CreateSsoManualUserManualGroup(Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            SsoManualUserManualGroup temp = (SsoManualUserManualGroup)m_Root.Cache.GetObject(ID);

            if (temp == null)
            {
                temp = m_FactorySSO.CreateSsoManualUserManualGroup(Parent, ReadOnly);

                if (temp != null)
                {
                    // Counted once per built link; cache hits return before this line.
                    m_ObjectCountSSO++;
                    temp.Root(m_Root);
                    temp.Identification(ID);
                    m_Root.Cache.AddObject(temp);
                }
            }

            return temp;
        }

        /// <summary>
        /// No lookup: every call makes, identifies and caches a new link collection.
        /// </summary>
        internal SsoManualUserManualGroups CreateSsoManualUserManualGroups(DataObjectBase Parent, bool ReadOnly)
        {
            SsoManualUserManualGroups temp = m_FactorySSO.CreateSsoManualUserManualGroups(Parent, ReadOnly);

            if (temp != null)
            {
                m_ObjectCountSSO++;
                temp.Root(m_Root);
                temp.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(temp);
            }

            return temp;

        }
        /// <summary>
        /// History object: rooted with the caller's root and counted, but kept without ID and out
        /// of the cache.
        /// </summary>
        internal SsoManualUserManualGroupHistory CreateSsoManualUserManualGroupHistory(Root root, DataObjectBase Parent)
        {
            SsoManualUserManualGroupHistory temp = m_FactorySSO.CreateSsoManualUserManualGroupHistory(Parent);

            if (temp != null)
            {
                temp.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return temp;
        }

        /// <summary>
        /// Like every history collection here, it is created bare, given root and Parent by Init
        /// and counted only if non-null.
        /// </summary>
        internal SsoManualUserManualGroupHistories CreateSsoManualUserManualGroupHistories(Root root, DataObjectBase Parent)
        {
            SsoManualUserManualGroupHistories temp = m_FactorySSO.CreateSsoManualUserManualGroupHistories();

            if (temp != null)
            {
                temp.Init(root, Parent);
                m_ObjectCountSSO++;
            }

            return temp;
        }
    }
}

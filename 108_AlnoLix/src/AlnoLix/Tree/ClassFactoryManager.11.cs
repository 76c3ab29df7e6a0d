/*
 * Builds reporting, project and security tree objects by handing the work to three sub-factories
 * (m_FactoryReporting, m_FactoryProject, m_FactorySecurity) and then attaching each result to the
 * tree. Single objects that take an ID are first looked up in m_Root.Cache and are built only on a
 * miss. Collection objects are always built new and get a fresh Guid. Both kinds are attached to
 * m_Root and added to the cache. History objects and history collections are instead bound to a
 * root the caller passes and are never cached. Every successful creation raises the counter that
 * belongs to the sub-factory used, while a null from a sub-factory is returned with no side
 * effects.
 */
namespace AlnoLix.Tree {
    using System;
    using System.Data.SqlClient;
    using System.Security;
    using Torvodex.Utility;

    public sealed partial class ClassFactoryManager {

        // methods
        internal ReportingPOVs CreateReportingPOVs(DataObjectBase Parent, bool ReadOnly) {
            // Builds a ReportingPOVs collection through the reporting sub-factory, passing Parent
            // and ReadOnly straight through. No cache lookup comes first, so each call produces a
            // new collection. A null from the sub-factory is returned as is and skips the counter,
            // root and cache steps below.
            ReportingPOVs aReportingPOVs = m_FactoryReporting.CreateReportingPOVs(Parent, ReadOnly);
            if (aReportingPOVs != null) {
                // The counter moves only after the sub-factory has produced an object, so
                // m_ObjectCountReporting counts objects built, not calls made.
                m_ObjectCountReporting++;
                // add to root
                aReportingPOVs.Root(m_Root);
                // Root is attached before the identity is set and before caching. The Guid is new
                // on every call, so two calls with the same Parent leave two separate collections
                // in the cache.
                aReportingPOVs.Identification(Guid.NewGuid());
                // AddObject receives only the object, while lookups in this class go by ID. The
                // identification set just above must therefore already be in place for the
                // collection to be found later under its Guid.
                m_Root.Cache.AddObject(aReportingPOVs);
            }
            return aReportingPOVs;
        }
        /// <summary>
        /// History objects take a lighter path. They are bound to the root argument, which need not
        /// be m_Root, get no identification and never enter m_Root.Cache. Each call therefore
        /// returns a new object that only the caller holds.
        /// </summary>
        internal ReportingPOVHistory CreateReportingPOVHistory(Root root,DataObjectBase Parent) {
            ReportingPOVHistory aReportingPOVHistory = m_FactoryReporting.CreateReportingPOVHistory(Parent);
            if (aReportingPOVHistory != null) {
                // SetRoot is the history counterpart of the Root call used on cached objects. It
                // runs only when the sub-factory returned something, and the counter follows it.
                aReportingPOVHistory.SetRoot(root);
                m_ObjectCountReporting++;
            }
            return aReportingPOVHistory;
        }
        /// <summary>
        /// The history collection is built with no arguments. Root and Parent reach it only
        /// afterwards through Init, so until Init runs it has neither.
        /// </summary>
        internal ReportingPOVHistories CreateReportingPOVHistories(Root root, DataObjectBase Parent) {
            ReportingPOVHistories aReportingPOVHistories = m_FactoryReporting.CreateReportingPOVHistories();
            if (aReportingPOVHistories != null) {
                // Init sits inside the null check because the sub-factory may return null. In that
                // case null is returned and m_ObjectCountReporting is left unchanged.
                aReportingPOVHistories.Init(root, Parent);
                m_ObjectCountReporting++;
            }
            return aReportingPOVHistories;
        }
        /// <summary>
        /// Creates a single background, checking the cache first. The ID is looked up in
        /// m_Root.Cache and a new object is built only on a miss. The direct cast throws
        /// InvalidCastException if a different type is stored under this ID; a null lookup simply
        /// means nothing is cached there yet. Parent is typed as the owning collection of
        /// backgrounds, while the collection and history methods accept any DataObjectBase.
        /// </summary>
        internal ReportingPOVAreaBackground CreateReportingPOVAreaBackground(Guid ID, DataCollectionBase<ReportingPOVAreaBackground> Parent, bool ReadOnly) {
            ReportingPOVAreaBackground aReportingPOVAreaBackground = (ReportingPOVAreaBackground) m_Root.Cache.GetObject(ID);
            // On a hit this whole block is skipped, so Parent and ReadOnly are ignored and the
            // counter stays put. A second call with the same ID returns the very object the first
            // call built.
            if (aReportingPOVAreaBackground == null) {
                aReportingPOVAreaBackground = m_FactoryReporting.CreateReportingPOVAreaBackground(Parent, ReadOnly);
                if (aReportingPOVAreaBackground != null) {
                    m_ObjectCountReporting++;
                    // add to root
                    aReportingPOVAreaBackground.Root(m_Root);
                    // The caller's ID, not a new Guid, becomes the identity. That is what lets the
                    // lookup at the top of this method find the object on the next call.
                    aReportingPOVAreaBackground.Identification(ID);
                    m_Root.Cache.AddObject(aReportingPOVAreaBackground);
                }
            }
            return aReportingPOVAreaBackground;
        }
        /// <summary>
        /// Background collections are never looked up by ID. Three calls therefore give three
        /// distinct collections, three cache entries and a rise of three in m_ObjectCountReporting.
        /// </summary>
        internal ReportingPOVAreaBackgrounds CreateReportingPOVAreaBackgrounds(DataObjectBase Parent, bool ReadOnly) {
            ReportingPOVAreaBackgrounds aReportingPOVAreaBackgrounds = m_FactoryReporting.CreateReportingPOVAreaBackgrounds(Parent, ReadOnly);
            if (aReportingPOVAreaBackgrounds != null) {
                m_ObjectCountReporting++;
                // add to root
                aReportingPOVAreaBackgrounds.Root(m_Root);
                aReportingPOVAreaBackgrounds.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(aReportingPOVAreaBackgrounds);
            }
            return aReportingPOVAreaBackgrounds;
        }
        /// <summary>
        /// Creates a background history for Parent and ties it to the supplied root. It stays out
        /// of the cache, so nothing can later retrieve it by ID through m_Root.Cache.
        /// </summary>
        internal ReportingPOVAreaBackgroundHistory CreateReportingPOVAreaBackgroundHistory(Root root,DataObjectBase Parent) {
            ReportingPOVAreaBackgroundHistory aReportingPOVAreaBackgroundHistory = m_FactoryReporting.CreateReportingPOVAreaBackgroundHistory(Parent);
            if (aReportingPOVAreaBackgroundHistory != null) {
                aReportingPOVAreaBackgroundHistory.SetRoot(root);
                m_ObjectCountReporting++;
            }
            return aReportingPOVAreaBackgroundHistory;
        }
        /// <summary>
        /// Unlike the single history above, the sub-factory gets no Parent here. Parent arrives
        /// together with root through Init.
        /// </summary>
        internal ReportingPOVAreaBackgroundHistories CreateReportingPOVAreaBackgroundHistories(Root root, DataObjectBase Parent) {
            ReportingPOVAreaBackgroundHistories aReportingPOVAreaBackgroundHistories = m_FactoryReporting.CreateReportingPOVAreaBackgroundHistories();
            if (aReportingPOVAreaBackgroundHistories != null) {
                aReportingPOVAreaBackgroundHistories.Init(root, Parent);
                m_ObjectCountReporting++;
            }
            return aReportingPOVAreaBackgroundHistories;
        }
        /// <summary>
        /// Tracing a layout lookup by ID: with ID unknown, the reporting sub-factory builds a
        /// layout and m_ObjectCountReporting goes from n to n+1. The layout is then rooted at
        /// m_Root, tagged with ID and cached. Calling again with the same ID returns that same
        /// layout, and the counter stays at n+1.
        /// </summary>
        internal ReportingPOVLayout CreateReportingPOVLayout(Guid ID, DataCollectionBase<ReportingPOVLayout> Parent, bool ReadOnly) {
            ReportingPOVLayout aReportingPOVLayout = (ReportingPOVLayout) m_Root.Cache.GetObject(ID);
            if (aReportingPOVLayout == null) {
                aReportingPOVLayout = m_FactoryReporting.CreateReportingPOVLayout(Parent, ReadOnly);
                if (aReportingPOVLayout != null) {
                    m_ObjectCountReporting++;
                    // add to root
                    aReportingPOVLayout.Root(m_Root);
                    // Identification comes before AddObject for the same reason as in the
                    // collection methods: the cache entry has to carry ID for the lookup above to
                    // hit.
                    aReportingPOVLayout.Identification(ID);
                    m_Root.Cache.AddObject(aReportingPOVLayout);
                }
            }
            return aReportingPOVLayout;
        }
        /// <summary>
        /// Builds a layout collection. A repeated call does not return the earlier one; it adds
        /// another with its own random Guid.
        /// </summary>
        internal ReportingPOVLayouts CreateReportingPOVLayouts(DataObjectBase Parent, bool ReadOnly) {
            ReportingPOVLayouts aReportingPOVLayouts = m_FactoryReporting.CreateReportingPOVLayouts(Parent, ReadOnly);
            if (aReportingPOVLayouts != null) {
                m_ObjectCountReporting++;
                // add to root
                aReportingPOVLayouts.Root(m_Root);
                aReportingPOVLayouts.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(aReportingPOVLayouts);
            }
            return aReportingPOVLayouts;
        }
        /// <summary>
        /// Creates a layout history bound to root rather than m_Root. The count rises by one for
        /// each non-null result, even though the object is not cached.
        /// </summary>
        internal ReportingPOVLayoutHistory CreateReportingPOVLayoutHistory(Root root,DataObjectBase Parent) {
            ReportingPOVLayoutHistory aReportingPOVLayoutHistory = m_FactoryReporting.CreateReportingPOVLayoutHistory(Parent);
            if (aReportingPOVLayoutHistory != null) {
                aReportingPOVLayoutHistory.SetRoot(root);
                m_ObjectCountReporting++;
            }
            return aReportingPOVLayoutHistory;
        }
        /// <summary>
        /// Creates a layout history collection without arguments, then gives it root and Parent
        /// through Init. A null from the sub-factory skips both Init and the count.
        /// </summary>
        internal ReportingPOVLayoutHistories CreateReportingPOVLayoutHistories(Root root, DataObjectBase Parent) {
            ReportingPOVLayoutHistories aReportingPOVLayoutHistories = m_FactoryReporting.CreateReportingPOVLayoutHistories();
            if (aReportingPOVLayoutHistories != null) {
                aReportingPOVLayoutHistories.Init(root, Parent);
                m_ObjectCountReporting++;
            }
            return aReportingPOVLayoutHistories;
        }
        /// <summary>
        /// Media objects also check the cache first. If the sub-factory returns null on a miss,
        /// null is returned and nothing is cached, so the next call with the same ID goes back to
        /// the sub-factory.
        /// </summary>
        internal ReportingPOVLayoutMedia CreateReportingPOVLayoutMedia(Guid ID, DataCollectionBase<ReportingPOVLayoutMedia> Parent, bool ReadOnly) {
            ReportingPOVLayoutMedia aReportingPOVLayoutMedia = (ReportingPOVLayoutMedia) m_Root.Cache.GetObject(ID);
            if (aReportingPOVLayoutMedia == null) {
                aReportingPOVLayoutMedia = m_FactoryReporting.CreateReportingPOVLayoutMedia(Parent, ReadOnly);
                if (aReportingPOVLayoutMedia != null) {
                    m_ObjectCountReporting++;
                    // add to root
                    aReportingPOVLayoutMedia.Root(m_Root);
                    aReportingPOVLayoutMedia.Identification(ID);
                    m_Root.Cache.AddObject(aReportingPOVLayoutMedia);
                }
            }
            return aReportingPOVLayoutMedia;
        }
        /// <summary>
        /// Each call gives media collections a Guid of their own. Parent and ReadOnly go unchanged
        /// to the reporting sub-factory.
        /// </summary>
        internal ReportingPOVLayoutMedias CreateReportingPOVLayoutMedias(DataObjectBase Parent, bool ReadOnly) {
            ReportingPOVLayoutMedias aReportingPOVLayoutMedias = m_FactoryReporting.CreateReportingPOVLayoutMedias(Parent, ReadOnly);
            if (aReportingPOVLayoutMedias != null) {
                m_ObjectCountReporting++;
                // add to root
                aReportingPOVLayoutMedias.Root(m_Root);
                aReportingPOVLayoutMedias.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(aReportingPOVLayoutMedias);
            }
            return aReportingPOVLayoutMedias;
        }
        /// <summary>
        /// Creates a media history: Parent goes to the sub-factory and root to SetRoot. It gets no
        /// ID and no cache entry.
        /// </summary>
        internal ReportingPOVLayoutMediaHistory CreateReportingPOVLayoutMediaHistory(Root root,DataObjectBase Parent) {
            ReportingPOVLayoutMediaHistory aReportingPOVLayoutMediaHistory = m_FactoryReporting.CreateReportingPOVLayoutMediaHistory(Parent);
            if (aReportingPOVLayoutMediaHistory != null) {
                aReportingPOVLayoutMediaHistory.SetRoot(root);
                m_ObjectCountReporting++;
            }
            return aReportingPOVLayoutMediaHistory;
        }
        /// <summary>
        /// Creates a media history collection, initialised with root and Parent only after the null
        /// check has passed.
        /// </summary>
        internal ReportingPOVLayoutMediaHistories CreateReportingPOVLayoutMediaHistories(Root root, DataObjectBase Parent) {
            ReportingPOVLayoutMediaHistories aReportingPOVLayoutMediaHistories = m_FactoryReporting.CreateReportingPOVLayoutMediaHistories();
            if (aReportingPOVLayoutMediaHistories != null) {
                aReportingPOVLayoutMediaHistories.Init(root, Parent);
                m_ObjectCountReporting++;
            }
            return aReportingPOVLayoutMediaHistories;
        }
        /// <summary>
        /// Looks up a setting by ID. A cache hit returns the stored setting whatever Parent and
        /// ReadOnly now say, so the ReadOnly passed on this call has no effect on an object built
        /// by an earlier call.
        /// </summary>
        internal ReportingPOVSetting CreateReportingPOVSetting(Guid ID, DataCollectionBase<ReportingPOVSetting> Parent, bool ReadOnly) {
            ReportingPOVSetting aReportingPOVSetting = (ReportingPOVSetting) m_Root.Cache.GetObject(ID);
            if (aReportingPOVSetting == null) {
                aReportingPOVSetting = m_FactoryReporting.CreateReportingPOVSetting(Parent, ReadOnly);
                if (aReportingPOVSetting != null) {
                    m_ObjectCountReporting++;
                    // add to root
                    aReportingPOVSetting.Root(m_Root);
                    aReportingPOVSetting.Identification(ID);
                    m_Root.Cache.AddObject(aReportingPOVSetting);
                }
            }
            return aReportingPOVSetting;
        }
        /// <summary>
        /// Builds a settings collection: no lookup, a new Guid each time, and an entry added to
        /// m_Root.Cache that this method never reads back.
        /// </summary>
        internal ReportingPOVSettings CreateReportingPOVSettings(DataObjectBase Parent, bool ReadOnly) {
            ReportingPOVSettings aReportingPOVSettings = m_FactoryReporting.CreateReportingPOVSettings(Parent, ReadOnly);
            if (aReportingPOVSettings != null) {
                m_ObjectCountReporting++;
                // add to root
                aReportingPOVSettings.Root(m_Root);
                aReportingPOVSettings.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(aReportingPOVSettings);
            }
            return aReportingPOVSettings;
        }
        /// <summary>
        /// Creates a setting history: a new, uncached object on every call, attached to whichever
        /// Root the caller passes.
        /// </summary>
        internal ReportingPOVSettingHistory CreateReportingPOVSettingHistory(Root root,DataObjectBase Parent) {
            ReportingPOVSettingHistory aReportingPOVSettingHistory = m_FactoryReporting.CreateReportingPOVSettingHistory(Parent);
            if (aReportingPOVSettingHistory != null) {
                aReportingPOVSettingHistory.SetRoot(root);
                m_ObjectCountReporting++;
            }
            return aReportingPOVSettingHistory;
        }
        /// <summary>
        /// Creates a setting history collection. The counter it raises is shared with every other
        /// reporting object, so the count alone cannot tell histories from settings.
        /// </summary>
        internal ReportingPOVSettingHistories CreateReportingPOVSettingHistories(Root root, DataObjectBase Parent) {
            ReportingPOVSettingHistories aReportingPOVSettingHistories = m_FactoryReporting.CreateReportingPOVSettingHistories();
            if (aReportingPOVSettingHistories != null) {
                aReportingPOVSettingHistories.Init(root, Parent);
                m_ObjectCountReporting++;
            }
            return aReportingPOVSettingHistories;
        }
        /// <summary>
        /// Preferred roles are built by m_FactoryProject, not the reporting sub-factory, and
        /// counted in m_ObjectCountProject. The cache lookup, root and ID steps are the same as for
        /// the reporting items.
        /// </summary>
        internal ReportingPreferredRole CreateReportingPreferredRole(Guid ID, DataCollectionBase<ReportingPreferredRole> Parent, bool ReadOnly) {
            ReportingPreferredRole aReportingPreferredRole = (ReportingPreferredRole) m_Root.Cache.GetObject(ID);
            if (aReportingPreferredRole == null) {
                aReportingPreferredRole = m_FactoryProject.CreateReportingPreferredRole(Parent, ReadOnly);
                if (aReportingPreferredRole != null) {
                    // The project counter, not the reporting one, is raised, so a preferred role
                    // built here does not show up in m_ObjectCountReporting.
                    m_ObjectCountProject++;
                    // add to root
                    aReportingPreferredRole.Root(m_Root);
                    aReportingPreferredRole.Identification(ID);
                    m_Root.Cache.AddObject(aReportingPreferredRole);
                }
            }
            return aReportingPreferredRole;
        }
        /// <summary>
        /// Builds a preferred-role collection through the project sub-factory, with a fresh Guid
        /// and a cache entry. It is counted in m_ObjectCountProject.
        /// </summary>
        internal ReportingPreferredRoles CreateReportingPreferredRoles(DataObjectBase Parent, bool ReadOnly) {
            ReportingPreferredRoles aReportingPreferredRoles = m_FactoryProject.CreateReportingPreferredRoles(Parent, ReadOnly);
            if (aReportingPreferredRoles != null) {
                m_ObjectCountProject++;
                // add to root
                aReportingPreferredRoles.Root(m_Root);
                aReportingPreferredRoles.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(aReportingPreferredRoles);
            }
            return aReportingPreferredRoles;
        }
        /// <summary>
        /// Creates a preferred-role history, also through the project sub-factory. It is bound to
        /// root and not cached.
        /// </summary>
        internal ReportingPreferredRoleHistory CreateReportingPreferredRoleHistory(Root root,DataObjectBase Parent) {
            ReportingPreferredRoleHistory aReportingPreferredRoleHistory = m_FactoryProject.CreateReportingPreferredRoleHistory(Parent);
            if (aReportingPreferredRoleHistory != null) {
                aReportingPreferredRoleHistory.SetRoot(root);
                m_ObjectCountProject++;
            }
            return aReportingPreferredRoleHistory;
        }
        /// <summary>
        /// Creates a preferred-role history collection. m_ObjectCountProject rises by one only when
        /// the sub-factory returns a collection.
        /// </summary>
        internal ReportingPreferredRoleHistories CreateReportingPreferredRoleHistories(Root root, DataObjectBase Parent) {
            ReportingPreferredRoleHistories aReportingPreferredRoleHistories = m_FactoryProject.CreateReportingPreferredRoleHistories();
            if (aReportingPreferredRoleHistories != null) {
                aReportingPreferredRoleHistories.Init(root, Parent);
                m_ObjectCountProject++;
            }
            return aReportingPreferredRoleHistories;
        }
        /// <summary>
        /// Registered role permissions come from m_FactorySecurity, and among the methods here only
        /// these raise m_ObjectCountSecurity. Otherwise the cache-first path is the same, including
        /// the InvalidCastException when the cache holds an object of another type under ID.
        /// </summary>
        internal ReportingRegisterredRolePermission CreateReportingRegisterredRolePermission(Guid ID, DataCollectionBase<ReportingRegisterredRolePermission> Parent, bool ReadOnly) {
            ReportingRegisterredRolePermission aReportingRegisterredRolePermission = (ReportingRegisterredRolePermission) m_Root.Cache.GetObject(ID);
            if (aReportingRegisterredRolePermission == null) {
                aReportingRegisterredRolePermission = m_FactorySecurity.CreateReportingRegisterredRolePermission(Parent, ReadOnly);
                if (aReportingRegisterredRolePermission != null) {
                    // A cache hit skips this branch, so the security counter tracks new
                    // permissions built, not lookups served.
                    m_ObjectCountSecurity++;
                    // add to root
                    aReportingRegisterredRolePermission.Root(m_Root);
                    aReportingRegisterredRolePermission.Identification(ID);
                    m_Root.Cache.AddObject(aReportingRegisterredRolePermission);
                }
            }
            return aReportingRegisterredRolePermission;
        }
        /// <summary>
        /// Builds a permission collection through the security sub-factory. It gets a new Guid on
        /// each call, is rooted at m_Root, cached, and counted in m_ObjectCountSecurity.
        /// </summary>
        internal ReportingRegisterredRolePermissions CreateReportingRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly) {
            ReportingRegisterredRolePermissions aReportingRegisterredRolePermissions = m_FactorySecurity.CreateReportingRegisterredRolePermissions(Parent, ReadOnly);
            if (aReportingRegisterredRolePermissions != null) {
                m_ObjectCountSecurity++;
                // add to root
                aReportingRegisterredRolePermissions.Root(m_Root);
                aReportingRegisterredRolePermissions.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(aReportingRegisterredRolePermissions);
            }
            return aReportingRegisterredRolePermissions;
        }
        /// <summary>
        /// Creates a security-side history, bound to the root argument and kept out of the cache.
        /// </summary>
        internal ReportingRegisterredRolePermissionHistory CreateReportingRegisterredRolePermissionHistory(Root root,DataObjectBase Parent) {
            ReportingRegisterredRolePermissionHistory aReportingRegisterredRolePermissionHistory = m_FactorySecurity.CreateReportingRegisterredRolePermissionHistory(Parent);
            if (aReportingRegisterredRolePermissionHistory != null) {
                aReportingRegisterredRolePermissionHistory.SetRoot(root);
                m_ObjectCountSecurity++;
            }
            return aReportingRegisterredRolePermissionHistory;
        }
        /// <summary>
        /// Creates a security-side history collection. Parent reaches it only through Init, since
        /// the sub-factory call takes nothing.
        /// </summary>
        internal ReportingRegisterredRolePermissionHistories CreateReportingRegisterredRolePermissionHistories(Root root, DataObjectBase Parent) {
            ReportingRegisterredRolePermissionHistories aReportingRegisterredRolePermissionHistories = m_FactorySecurity.CreateReportingRegisterredRolePermissionHistories();
            if (aReportingRegisterredRolePermissionHistories != null) {
                aReportingRegisterredRolePermissionHistories.Init(root, Parent);
                m_ObjectCountSecurity++;
            }
            return aReportingRegisterredRolePermissionHistories;
        }
        /// <summary>
        /// A report needs one more input, idIDReportingReportType, which the sub-factory receives
        /// between Parent and ReadOnly. It is used only on a cache miss: when a report with ID is
        /// already cached, that report is returned and the argument is never consulted.
        /// </summary>
        internal ReportingReport CreateReportingReport(Guid ID, Guid idIDReportingReportType, DataCollectionBase<ReportingReport> Parent, bool ReadOnly) {
            ReportingReport aReportingReport = (ReportingReport) m_Root.Cache.GetObject(ID);
            if (aReportingReport == null) {
                aReportingReport = m_FactoryReporting.CreateReportingReport(Parent, idIDReportingReportType, ReadOnly);
                if (aReportingReport != null) {
                    m_ObjectCountReporting++;
                    // add to root
                    aReportingReport.Root(m_Root);
                    aReportingReport.Identification(ID);
                    m_Root.Cache.AddObject(aReportingReport);
                }
            }
            return aReportingReport;
        }
        /// <summary>
        /// Builds a report collection. Each call adds a new cached collection under its own Guid
        /// and raises m_ObjectCountReporting once.
        /// </summary>
        internal ReportingReports CreateReportingReports(DataObjectBase Parent, bool ReadOnly) {
            ReportingReports aReportingReports = m_FactoryReporting.CreateReportingReports(Parent, ReadOnly);
            if (aReportingReports != null) {
                m_ObjectCountReporting++;
                // add to root
                aReportingReports.Root(m_Root);
                aReportingReports.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(aReportingReports);
            }
            return aReportingReports;
        }
        /// <summary>
        /// Creates a report history for Parent and attaches it to root. It is not cached.
        /// </summary>
        internal ReportingReportHistory CreateReportingReportHistory(Root root,DataObjectBase Parent) {
            ReportingReportHistory aReportingReportHistory = m_FactoryReporting.CreateReportingReportHistory(Parent);
            if (aReportingReportHistory != null) {
                aReportingReportHistory.SetRoot(root);
                m_ObjectCountReporting++;
            }
            return aReportingReportHistory;
        }
        /// <summary>
        /// Creates a report history collection without arguments; Init then gives it root and
        /// Parent.
        /// </summary>
        internal ReportingReportHistories CreateReportingReportHistories(Root root, DataObjectBase Parent) {
            ReportingReportHistories aReportingReportHistories = m_FactoryReporting.CreateReportingReportHistories();
            if (aReportingReportHistories != null) {
                aReportingReportHistories.Init(root, Parent);
                m_ObjectCountReporting++;
            }
            return aReportingReportHistories;
        }
        /// <summary>
        /// Report prints also check the cache first. Suppose two calls use the same ID but
        /// different Parent objects: both return one print, built for the first Parent, and the
        /// counter rises only once.
        /// </summary>
        internal ReportingReportPrint CreateReportingReportPrint(Guid ID, DataCollectionBase<ReportingReportPrint> Parent, bool ReadOnly) {
            ReportingReportPrint aReportingReportPrint = (ReportingReportPrint) m_Root.Cache.GetObject(ID);
            if (aReportingReportPrint == null) {
                aReportingReportPrint = m_FactoryReporting.CreateReportingReportPrint(Parent, ReadOnly);
                if (aReportingReportPrint != null) {
                    m_ObjectCountReporting++;
                    // add to root
                    aReportingReportPrint.Root(m_Root);
                    aReportingReportPrint.Identification(ID);
                    m_Root.Cache.AddObject(aReportingReportPrint);
                }
            }
            return aReportingReportPrint;
        }
        /// <summary>
        /// Builds a print collection. As with every collection here, ReadOnly goes to the
        /// sub-factory and a new Guid is assigned on each call.
        /// </summary>
        internal ReportingReportPrints CreateReportingReportPrints(DataObjectBase Parent, bool ReadOnly) {
            ReportingReportPrints aReportingReportPrints = m_FactoryReporting.CreateReportingReportPrints(Parent, ReadOnly);
            if (aReportingReportPrints != null) {
                m_ObjectCountReporting++;
                // add to root
                aReportingReportPrints.Root(m_Root);
                aReportingReportPrints.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(aReportingReportPrints);
            }
            return aReportingReportPrints;
        }
        /// <summary>
        /// Creates a print history: one new, uncached object for each non-null result.
        /// </summary>
        internal ReportingReportPrintHistory CreateReportingReportPrintHistory(Root root,DataObjectBase Parent) {
            ReportingReportPrintHistory aReportingReportPrintHistory = m_FactoryReporting.CreateReportingReportPrintHistory(Parent);
            if (aReportingReportPrintHistory != null) {
                aReportingReportPrintHistory.SetRoot(root);
                m_ObjectCountReporting++;
            }
            return aReportingReportPrintHistory;
        }
        /// <summary>
        /// Creates a print history collection. A null from the sub-factory returns null before Init
        /// is reached.
        /// </summary>
        internal ReportingReportPrintHistories CreateReportingReportPrintHistories(Root root, DataObjectBase Parent) {
            ReportingReportPrintHistories aReportingReportPrintHistories = m_FactoryReporting.CreateReportingReportPrintHistories();
            if (aReportingReportPrintHistories != null) {
                aReportingReportPrintHistories.Init(root, Parent);
                m_ObjectCountReporting++;
            }
            return aReportingReportPrintHistories;
        }
        /// <summary>
        /// Looks up a report role permission by ID. It is built by the reporting sub-factory on a
        /// miss, even though the role objects further down come from the project one, and it is
        /// counted in m_ObjectCountReporting.
        /// </summary>
        internal ReportingReportRolePermission CreateReportingReportRolePermission(Guid ID, DataCollectionBase<ReportingReportRolePermission> Parent, bool ReadOnly) {
            ReportingReportRolePermission aReportingReportRolePermission = (ReportingReportRolePermission) m_Root.Cache.GetObject(ID);
            if (aReportingReportRolePermission == null) {
                aReportingReportRolePermission = m_FactoryReporting.CreateReportingReportRolePermission(Parent, ReadOnly);
                if (aReportingReportRolePermission != null) {
                    m_ObjectCountReporting++;
                    // add to root
                    aReportingReportRolePermission.Root(m_Root);
                    aReportingReportRolePermission.Identification(ID);
                    m_Root.Cache.AddObject(aReportingReportRolePermission);
                }
            }
            return aReportingReportRolePermission;
        }
        /// <summary>
        /// Builds a report role permission collection. It is always new and is cached under a fresh
        /// Guid.
        /// </summary>
        internal ReportingReportRolePermissions CreateReportingReportRolePermissions(DataObjectBase Parent, bool ReadOnly) {
            ReportingReportRolePermissions aReportingReportRolePermissions = m_FactoryReporting.CreateReportingReportRolePermissions(Parent, ReadOnly);
            if (aReportingReportRolePermissions != null) {
                m_ObjectCountReporting++;
                // add to root
                aReportingReportRolePermissions.Root(m_Root);
                aReportingReportRolePermissions.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(aReportingReportRolePermissions);
            }
            return aReportingReportRolePermissions;
        }
        /// <summary>
        /// Creates the history of a report role permission. Its root comes from the caller, not
        /// from m_Root.
        /// </summary>
        internal ReportingReportRolePermissionHistory CreateReportingReportRolePermissionHistory(Root root,DataObjectBase Parent) {
            ReportingReportRolePermissionHistory aReportingReportRolePermissionHistory = m_FactoryReporting.CreateReportingReportRolePermissionHistory(Parent);
            if (aReportingReportRolePermissionHistory != null) {
                aReportingReportRolePermissionHistory.SetRoot(root);
                m_ObjectCountReporting++;
            }
            return aReportingReportRolePermissionHistory;
        }
        /// <summary>
        /// Creates a report role permission history collection, set up by Init with root and
        /// Parent.
        /// </summary>
        internal ReportingReportRolePermissionHistories CreateReportingReportRolePermissionHistories(Root root, DataObjectBase Parent) {
            ReportingReportRolePermissionHistories aReportingReportRolePermissionHistories = m_FactoryReporting.CreateReportingReportRolePermissionHistories();
            if (aReportingReportRolePermissionHistories != null) {
                aReportingReportRolePermissionHistories.Init(root, Parent);
                m_ObjectCountReporting++;
            }
            return aReportingReportRolePermissionHistories;
        }
        /// <summary>
        /// Looks up a report role setting by ID. On a hit the stored object is returned as is, so
        /// repeated calls with the same ID share one instance.
        /// </summary>
        internal ReportingReportRoleSetting CreateReportingReportRoleSetting(Guid ID, DataCollectionBase<ReportingReportRoleSetting> Parent, bool ReadOnly) {
            ReportingReportRoleSetting aReportingReportRoleSetting = (ReportingReportRoleSetting) m_Root.Cache.GetObject(ID);
            if (aReportingReportRoleSetting == null) {
                aReportingReportRoleSetting = m_FactoryReporting.CreateReportingReportRoleSetting(Parent, ReadOnly);
                if (aReportingReportRoleSetting != null) {
                    m_ObjectCountReporting++;
                    // add to root
                    aReportingReportRoleSetting.Root(m_Root);
                    aReportingReportRoleSetting.Identification(ID);
                    m_Root.Cache.AddObject(aReportingReportRoleSetting);
                }
            }
            return aReportingReportRoleSetting;
        }
        /// <summary>
        /// Builds a report role setting collection. Its identity is a random Guid created here, so
        /// a later call cannot ask for the same collection back through this method.
        /// </summary>
        internal ReportingReportRoleSettings CreateReportingReportRoleSettings(DataObjectBase Parent, bool ReadOnly) {
            ReportingReportRoleSettings aReportingReportRoleSettings = m_FactoryReporting.CreateReportingReportRoleSettings(Parent, ReadOnly);
            if (aReportingReportRoleSettings != null) {
                m_ObjectCountReporting++;
                // add to root
                aReportingReportRoleSettings.Root(m_Root);
                aReportingReportRoleSettings.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(aReportingReportRoleSettings);
            }
            return aReportingReportRoleSettings;
        }
        /// <summary>
        /// Creates a report role setting history: one object per call, rooted at the caller's root
        /// and never cached.
        /// </summary>
        internal ReportingReportRoleSettingHistory CreateReportingReportRoleSettingHistory(Root root,DataObjectBase Parent) {
            ReportingReportRoleSettingHistory aReportingReportRoleSettingHistory = m_FactoryReporting.CreateReportingReportRoleSettingHistory(Parent);
            if (aReportingReportRoleSettingHistory != null) {
                aReportingReportRoleSettingHistory.SetRoot(root);
                m_ObjectCountReporting++;
            }
            return aReportingReportRoleSettingHistory;
        }
        /// <summary>
        /// Creates a report role setting history collection. It is counted in
        /// m_ObjectCountReporting only after Init has run.
        /// </summary>
        internal ReportingReportRoleSettingHistories CreateReportingReportRoleSettingHistories(Root root, DataObjectBase Parent) {
            ReportingReportRoleSettingHistories aReportingReportRoleSettingHistories = m_FactoryReporting.CreateReportingReportRoleSettingHistories();
            if (aReportingReportRoleSettingHistories != null) {
                aReportingReportRoleSettingHistories.Init(root, Parent);
                m_ObjectCountReporting++;
            }
            return aReportingReportRoleSettingHistories;
        }
        /// <summary>
        /// Looks up a report script in the cache first. On a miss it is built by the reporting
        /// sub-factory and registered under the caller's ID, so later calls with that ID skip the
        /// sub-factory.
        /// </summary>
        internal ReportingReportScript CreateReportingReportScript(Guid ID, DataCollectionBase<ReportingReportScript> Parent, bool ReadOnly) {
            ReportingReportScript aReportingReportScript = (ReportingReportScript) m_Root.Cache.GetObject(ID);
            if (aReportingReportScript == null) {
                aReportingReportScript = m_FactoryReporting.CreateReportingReportScript(Parent, ReadOnly);
                if (aReportingReportScript != null) {
                    m_ObjectCountReporting++;
                    // add to root
                    aReportingReportScript.Root(m_Root);
                    aReportingReportScript.Identification(ID);
                    m_Root.Cache.AddObject(aReportingReportScript);
                }
            }
            return aReportingReportScript;
        }
        /// <summary>
        /// Builds a script collection, new on every call and placed in the cache under
        /// Guid.NewGuid().
        /// </summary>
        internal ReportingReportScripts CreateReportingReportScripts(DataObjectBase Parent, bool ReadOnly) {
            ReportingReportScripts aReportingReportScripts = m_FactoryReporting.CreateReportingReportScripts(Parent, ReadOnly);
            if (aReportingReportScripts != null) {
                m_ObjectCountReporting++;
                // add to root
                aReportingReportScripts.Root(m_Root);
                aReportingReportScripts.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(aReportingReportScripts);
            }
            return aReportingReportScripts;
        }
        /// <summary>
        /// Creates a script history for Parent, attached to root and left out of the cache.
        /// </summary>
        internal ReportingReportScriptHistory CreateReportingReportScriptHistory(Root root,DataObjectBase Parent) {
            ReportingReportScriptHistory aReportingReportScriptHistory = m_FactoryReporting.CreateReportingReportScriptHistory(Parent);
            if (aReportingReportScriptHistory != null) {
                aReportingReportScriptHistory.SetRoot(root);
                m_ObjectCountReporting++;
            }
            return aReportingReportScriptHistory;
        }
        /// <summary>
        /// Creates a script history collection. Root and Parent are handed over together in one
        /// Init call.
        /// </summary>
        internal ReportingReportScriptHistories CreateReportingReportScriptHistories(Root root, DataObjectBase Parent) {
            ReportingReportScriptHistories aReportingReportScriptHistories = m_FactoryReporting.CreateReportingReportScriptHistories();
            if (aReportingReportScriptHistories != null) {
                aReportingReportScriptHistories.Init(root, Parent);
                m_ObjectCountReporting++;
            }
            return aReportingReportScriptHistories;
        }
        /// <summary>
        /// Looks up a report type by ID. With an ID not yet cached, the sub-factory builds one;
        /// with a cached ID, the stored report type is returned and the counter is untouched.
        /// </summary>
        internal ReportingReportType CreateReportingReportType(Guid ID, DataCollectionBase<ReportingReportType> Parent, bool ReadOnly) {
            ReportingReportType aReportingReportType = (ReportingReportType) m_Root.Cache.GetObject(ID);
            if (aReportingReportType == null) {
                aReportingReportType = m_FactoryReporting.CreateReportingReportType(Parent, ReadOnly);
                if (aReportingReportType != null) {
                    m_ObjectCountReporting++;
                    // add to root
                    aReportingReportType.Root(m_Root);
                    aReportingReportType.Identification(ID);
                    m_Root.Cache.AddObject(aReportingReportType);
                }
            }
            return aReportingReportType;
        }
        /// <summary>
        /// Builds a report type collection. Each call adds a separately cached collection with its
        /// own Guid.
        /// </summary>
        internal ReportingReportTypes CreateReportingReportTypes(DataObjectBase Parent, bool ReadOnly) {
            ReportingReportTypes aReportingReportTypes = m_FactoryReporting.CreateReportingReportTypes(Parent, ReadOnly);
            if (aReportingReportTypes != null) {
                m_ObjectCountReporting++;
                // add to root
                aReportingReportTypes.Root(m_Root);
                aReportingReportTypes.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(aReportingReportTypes);
            }
            return aReportingReportTypes;
        }
        /// <summary>
        /// Looks up a report user permission by ID. The cast assumes that whatever is stored under
        /// ID is a ReportingReportUserPermission; any other type throws.
        /// </summary>
        internal ReportingReportUserPermission CreateReportingReportUserPermission(Guid ID, DataCollectionBase<ReportingReportUserPermission> Parent, bool ReadOnly) {
            ReportingReportUserPermission aReportingReportUserPermission = (ReportingReportUserPermission) m_Root.Cache.GetObject(ID);
            if (aReportingReportUserPermission == null) {
                aReportingReportUserPermission = m_FactoryReporting.CreateReportingReportUserPermission(Parent, ReadOnly);
                if (aReportingReportUserPermission != null) {
                    m_ObjectCountReporting++;
                    // add to root
                    aReportingReportUserPermission.Root(m_Root);
                    aReportingReportUserPermission.Identification(ID);
                    m_Root.Cache.AddObject(aReportingReportUserPermission);
                }
            }
            return aReportingReportUserPermission;
        }
        /// <summary>
        /// Builds a user permission collection. Parent and ReadOnly go through unchanged, and the
        /// identity is a fresh Guid.
        /// </summary>
        internal ReportingReportUserPermissions CreateReportingReportUserPermissions(DataObjectBase Parent, bool ReadOnly) {
            ReportingReportUserPermissions aReportingReportUserPermissions = m_FactoryReporting.CreateReportingReportUserPermissions(Parent, ReadOnly);
            if (aReportingReportUserPermissions != null) {
                m_ObjectCountReporting++;
                // add to root
                aReportingReportUserPermissions.Root(m_Root);
                aReportingReportUserPermissions.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(aReportingReportUserPermissions);
            }
            return aReportingReportUserPermissions;
        }
        /// <summary>
        /// Creates a user permission history, bound to the caller's root. A null from the
        /// sub-factory leaves the counter unchanged.
        /// </summary>
        internal ReportingReportUserPermissionHistory CreateReportingReportUserPermissionHistory(Root root,DataObjectBase Parent) {
            ReportingReportUserPermissionHistory aReportingReportUserPermissionHistory = m_FactoryReporting.CreateReportingReportUserPermissionHistory(Parent);
            if (aReportingReportUserPermissionHistory != null) {
                aReportingReportUserPermissionHistory.SetRoot(root);
                m_ObjectCountReporting++;
            }
            return aReportingReportUserPermissionHistory;
        }
        /// <summary>
        /// Creates a user permission history collection, initialised only after the null check.
        /// </summary>
        internal ReportingReportUserPermissionHistories CreateReportingReportUserPermissionHistories(Root root, DataObjectBase Parent) {
            ReportingReportUserPermissionHistories aReportingReportUserPermissionHistories = m_FactoryReporting.CreateReportingReportUserPermissionHistories();
            if (aReportingReportUserPermissionHistories != null) {
                aReportingReportUserPermissionHistories.Init(root, Parent);
                m_ObjectCountReporting++;
            }
            return aReportingReportUserPermissionHistories;
        }
        /// <summary>
        /// Looks up a report user setting by ID, following the same hit-or-build path. Only the
        /// build path touches the counter or the cache.
        /// </summary>
        internal ReportingReportUserSetting CreateReportingReportUserSetting(Guid ID, DataCollectionBase<ReportingReportUserSetting> Parent, bool ReadOnly) {
            ReportingReportUserSetting aReportingReportUserSetting = (ReportingReportUserSetting) m_Root.Cache.GetObject(ID);
            if (aReportingReportUserSetting == null) {
                aReportingReportUserSetting = m_FactoryReporting.CreateReportingReportUserSetting(Parent, ReadOnly);
                if (aReportingReportUserSetting != null) {
                    m_ObjectCountReporting++;
                    // add to root
                    aReportingReportUserSetting.Root(m_Root);
                    aReportingReportUserSetting.Identification(ID);
                    m_Root.Cache.AddObject(aReportingReportUserSetting);
                }
            }
            return aReportingReportUserSetting;
        }
        /// <summary>
        /// Builds a user setting collection, new and cached on every call.
        /// </summary>
        internal ReportingReportUserSettings CreateReportingReportUserSettings(DataObjectBase Parent, bool ReadOnly) {
            ReportingReportUserSettings aReportingReportUserSettings = m_FactoryReporting.CreateReportingReportUserSettings(Parent, ReadOnly);
            if (aReportingReportUserSettings != null) {
                m_ObjectCountReporting++;
                // add to root
                aReportingReportUserSettings.Root(m_Root);
                aReportingReportUserSettings.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(aReportingReportUserSettings);
            }
            return aReportingReportUserSettings;
        }
        /// <summary>
        /// Creates a user setting history. It is not cached, so each call yields a distinct object.
        /// </summary>
        internal ReportingReportUserSettingHistory CreateReportingReportUserSettingHistory(Root root,DataObjectBase Parent) {
            ReportingReportUserSettingHistory aReportingReportUserSettingHistory = m_FactoryReporting.CreateReportingReportUserSettingHistory(Parent);
            if (aReportingReportUserSettingHistory != null) {
                aReportingReportUserSettingHistory.SetRoot(root);
                m_ObjectCountReporting++;
            }
            return aReportingReportUserSettingHistory;
        }
        /// <summary>
        /// Creates a user setting history collection; Init supplies root and Parent.
        /// </summary>
        internal ReportingReportUserSettingHistories CreateReportingReportUserSettingHistories(Root root, DataObjectBase Parent) {
            ReportingReportUserSettingHistories aReportingReportUserSettingHistories = m_FactoryReporting.CreateReportingReportUserSettingHistories();
            if (aReportingReportUserSettingHistories != null) {
                aReportingReportUserSettingHistories.Init(root, Parent);
                m_ObjectCountReporting++;
            }
            return aReportingReportUserSettingHistories;
        }
        /// <summary>
        /// Looks up a report variable by ID. On a miss the reporting sub-factory builds one, which
        /// is rooted at m_Root, tagged with ID and cached before being returned.
        /// </summary>
        internal ReportingReportVariable CreateReportingReportVariable(Guid ID, DataCollectionBase<ReportingReportVariable> Parent, bool ReadOnly) {
            ReportingReportVariable aReportingReportVariable = (ReportingReportVariable) m_Root.Cache.GetObject(ID);
            if (aReportingReportVariable == null) {
                aReportingReportVariable = m_FactoryReporting.CreateReportingReportVariable(Parent, ReadOnly);
                if (aReportingReportVariable != null) {
                    m_ObjectCountReporting++;
                    // add to root
                    aReportingReportVariable.Root(m_Root);
                    aReportingReportVariable.Identification(ID);
                    m_Root.Cache.AddObject(aReportingReportVariable);
                }
            }
            return aReportingReportVariable;
        }
        /// <summary>
        /// Builds a variable collection with a random Guid. Repeated calls for the same Parent do
        /// not share it.
        /// </summary>
        internal ReportingReportVariables CreateReportingReportVariables(DataObjectBase Parent, bool ReadOnly) {
            ReportingReportVariables aReportingReportVariables = m_FactoryReporting.CreateReportingReportVariables(Parent, ReadOnly);
            if (aReportingReportVariables != null) {
                m_ObjectCountReporting++;
                // add to root
                aReportingReportVariables.Root(m_Root);
                aReportingReportVariables.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(aReportingReportVariables);
            }
            return aReportingReportVariables;
        }
        /// <summary>
        /// Creates a variable history for Parent, attached to root and not cached.
        /// </summary>
        internal ReportingReportVariableHistory CreateReportingReportVariableHistory(Root root,DataObjectBase Parent) {
            ReportingReportVariableHistory aReportingReportVariableHistory = m_FactoryReporting.CreateReportingReportVariableHistory(Parent);
            if (aReportingReportVariableHistory != null) {
                aReportingReportVariableHistory.SetRoot(root);
                m_ObjectCountReporting++;
            }
            return aReportingReportVariableHistory;
        }
        /// <summary>
        /// Creates a variable history collection. Parent is passed through Init, not to the
        /// sub-factory.
        /// </summary>
        internal ReportingReportVariableHistories CreateReportingReportVariableHistories(Root root, DataObjectBase Parent) {
            ReportingReportVariableHistories aReportingReportVariableHistories = m_FactoryReporting.CreateReportingReportVariableHistories();
            if (aReportingReportVariableHistories != null) {
                aReportingReportVariableHistories.Init(root, Parent);
                m_ObjectCountReporting++;
            }
            return aReportingReportVariableHistories;
        }
        /// <summary>
        /// Looks up a variable var by ID. The cache is consulted before the sub-factory, so once a
        /// non-null object is cached under ID, later calls with that ID do not reach the
        /// sub-factory while it stays cached.
        /// </summary>
        internal ReportingReportVariableVar CreateReportingReportVariableVar(Guid ID, DataCollectionBase<ReportingReportVariableVar> Parent, bool ReadOnly) {
            ReportingReportVariableVar aReportingReportVariableVar = (ReportingReportVariableVar) m_Root.Cache.GetObject(ID);
            if (aReportingReportVariableVar == null) {
                aReportingReportVariableVar = m_FactoryReporting.CreateReportingReportVariableVar(Parent, ReadOnly);
                if (aReportingReportVariableVar != null) {
                    m_ObjectCountReporting++;
                    // add to root
                    aReportingReportVariableVar.Root(m_Root);
                    aReportingReportVariableVar.Identification(ID);
                    m_Root.Cache.AddObject(aReportingReportVariableVar);
                }
            }
            return aReportingReportVariableVar;
        }
        /// <summary>
        /// Builds a variable var collection, adding one new cached entry per call.
        /// </summary>
        internal ReportingReportVariableVars CreateReportingReportVariableVars(DataObjectBase Parent, bool ReadOnly) {
            ReportingReportVariableVars aReportingReportVariableVars = m_FactoryReporting.CreateReportingReportVariableVars(Parent, ReadOnly);
            if (aReportingReportVariableVars != null) {
                m_ObjectCountReporting++;
                // add to root
                aReportingReportVariableVars.Root(m_Root);
                aReportingReportVariableVars.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(aReportingReportVariableVars);
            }
            return aReportingReportVariableVars;
        }
        /// <summary>
        /// Creates a variable var history, rooted at the caller's root and not cached.
        /// </summary>
        internal ReportingReportVariableVarHistory CreateReportingReportVariableVarHistory(Root root,DataObjectBase Parent) {
            ReportingReportVariableVarHistory aReportingReportVariableVarHistory = m_FactoryReporting.CreateReportingReportVariableVarHistory(Parent);
            if (aReportingReportVariableVarHistory != null) {
                aReportingReportVariableVarHistory.SetRoot(root);
                m_ObjectCountReporting++;
            }
            return aReportingReportVariableVarHistory;
        }
        /// <summary>
        /// Creates a variable var history collection, with root and Parent set by Init.
        /// </summary>
        internal ReportingReportVariableVarHistories CreateReportingReportVariableVarHistories(Root root, DataObjectBase Parent) {
            ReportingReportVariableVarHistories aReportingReportVariableVarHistories = m_FactoryReporting.CreateReportingReportVariableVarHistories();
            if (aReportingReportVariableVarHistories != null) {
                aReportingReportVariableVarHistories.Init(root, Parent);
                m_ObjectCountReporting++;
            }
            return aReportingReportVariableVarHistories;
        }
        /// <summary>
        /// Roles come from m_FactoryProject and count toward m_ObjectCountProject. This differs
        /// from the report role permissions and settings above, which come from the reporting
        /// sub-factory.
        /// </summary>
        internal ReportingRole CreateReportingRole(Guid ID, DataCollectionBase<ReportingRole> Parent, bool ReadOnly) {
            ReportingRole aReportingRole = (ReportingRole) m_Root.Cache.GetObject(ID);
            if (aReportingRole == null) {
                aReportingRole = m_FactoryProject.CreateReportingRole(Parent, ReadOnly);
                if (aReportingRole != null) {
                    m_ObjectCountProject++;
                    // add to root
                    aReportingRole.Root(m_Root);
                    aReportingRole.Identification(ID);
                    m_Root.Cache.AddObject(aReportingRole);
                }
            }
            return aReportingRole;
        }
        /// <summary>
        /// Builds a role collection through the project sub-factory: fresh Guid, rooted and cached.
        /// </summary>
        internal ReportingRoles CreateReportingRoles(DataObjectBase Parent, bool ReadOnly) {
            ReportingRoles aReportingRoles = m_FactoryProject.CreateReportingRoles(Parent, ReadOnly);
            if (aReportingRoles != null) {
                m_ObjectCountProject++;
                // add to root
                aReportingRoles.Root(m_Root);
                aReportingRoles.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(aReportingRoles);
            }
            return aReportingRoles;
        }
        /// <summary>
        /// Creates a role history through the project sub-factory. It is bound to root and not
        /// cached.
        /// </summary>
        internal ReportingRoleHistory CreateReportingRoleHistory(Root root,DataObjectBase Parent) {
            ReportingRoleHistory aReportingRoleHistory = m_FactoryProject.CreateReportingRoleHistory(Parent);
            if (aReportingRoleHistory != null) {
                aReportingRoleHistory.SetRoot(root);
                m_ObjectCountProject++;
            }
            return aReportingRoleHistory;
        }
        /// <summary>
        /// Creates a role history collection. m_ObjectCountProject rises once Init has given it
        /// root and Parent.
        /// </summary>
        internal ReportingRoleHistories CreateReportingRoleHistories(Root root, DataObjectBase Parent) {
            ReportingRoleHistories aReportingRoleHistories = m_FactoryProject.CreateReportingRoleHistories();
            if (aReportingRoleHistories != null) {
                aReportingRoleHistories.Init(root, Parent);
                m_ObjectCountProject++;
            }
            return aReportingRoleHistories;
        }
        /// <summary>
        /// Looks up a role authorization object by ID. On a miss it is built by the project
        /// sub-factory, counted in m_ObjectCountProject, rooted at m_Root and cached under ID.
        /// </summary>
        internal ReportingRoleAuthorizationObject CreateReportingRoleAuthorizationObject(Guid ID, DataCollectionBase<ReportingRoleAuthorizationObject> Parent, bool ReadOnly) {
            ReportingRoleAuthorizationObject aReportingRoleAuthorizationObject = (ReportingRoleAuthorizationObject) m_Root.Cache.GetObject(ID);
            if (aReportingRoleAuthorizationObject == null) {
                aReportingRoleAuthorizationObject = m_FactoryProject.CreateReportingRoleAuthorizationObject(Parent, ReadOnly);
                if (aReportingRoleAuthorizationObject != null) {
                    m_ObjectCountProject++;
                    // add to root
                    aReportingRoleAuthorizationObject.Root(m_Root);
                    aReportingRoleAuthorizationObject.Identification(ID);
                    m_Root.Cache.AddObject(aReportingRoleAuthorizationObject);
                }
            }
            return aReportingRoleAuthorizationObject;
        }
        /// <summary>
        /// Builds an authorization object collection, new on every call and cached under its own
        /// Guid.
        /// </summary>
        internal ReportingRoleAuthorizationObjects CreateReportingRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly) {
            ReportingRoleAuthorizationObjects aReportingRoleAuthorizationObjects = m_FactoryProject.CreateReportingRoleAuthorizationObjects(Parent, ReadOnly);
            if (aReportingRoleAuthorizationObjects != null) {
                m_ObjectCountProject++;
                // add to root
                aReportingRoleAuthorizationObjects.Root(m_Root);
                aReportingRoleAuthorizationObjects.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(aReportingRoleAuthorizationObjects);
            }
            return aReportingRoleAuthorizationObjects;
        }
        /// <summary>
        /// Creates an authorization object history, attached to the caller's root and not cached.
        /// </summary>
        internal ReportingRoleAuthorizationObjectHistory CreateReportingRoleAuthorizationObjectHistory(Root root,DataObjectBase Parent) {
            ReportingRoleAuthorizationObjectHistory aReportingRoleAuthorizationObjectHistory = m_FactoryProject.CreateReportingRoleAuthorizationObjectHistory(Parent);
            if (aReportingRoleAuthorizationObjectHistory != null) {
                aReportingRoleAuthorizationObjectHistory.SetRoot(root);
                m_ObjectCountProject++;
            }
            return aReportingRoleAuthorizationObjectHistory;
        }
        /// <summary>
        /// Creates an authorization object history collection. A null from the sub-factory is
        /// returned without Init or counting.
        /// </summary>
        internal ReportingRoleAuthorizationObjectHistories CreateReportingRoleAuthorizationObjectHistories(Root root, DataObjectBase Parent) {
            ReportingRoleAuthorizationObjectHistories aReportingRoleAuthorizationObjectHistories = m_FactoryProject.CreateReportingRoleAuthorizationObjectHistories();
            if (aReportingRoleAuthorizationObjectHistories != null) {
                aReportingRoleAuthorizationObjectHistories.Init(root, Parent);
                m_ObjectCountProject++;
            }
            return aReportingRoleAuthorizationObjectHistories;
        }
    }
}

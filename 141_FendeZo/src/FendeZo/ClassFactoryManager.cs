/*
 * Builds the model's data objects through a set of swappable factories, one per object family, and
 * keeps built items unique per ID through the root's cache. Each family pairs a default factory
 * instance with a flag that stays true until a caller installs its own factory, and with a counter
 * of objects made through that family. A replacement is accepted only while the flag is true and
 * the family's counter is still zero, so it has to happen before the first object of that family
 * is built; after that, only the same instance may be passed again. Each Create method for a
 * single item first looks its ID up in the root's cache and otherwise asks the Project, Security,
 * SSO or ALEA factory. It then counts the new object, attaches the root, gives the object its
 * identity and adds it to the cache. Each collection method skips the lookup and gives every new
 * collection a fresh Guid.
 */
using System;
#pragma warning disable 1591

namespace FendeZo
{
    /// <summary>
    /// Tied to one Root, which the constructor receives; the counters and flags live on this
    /// instance, so each manager locks its own factories on its own schedule.
    /// </summary>
    internal sealed class ClassFactoryManager
    {
        /// <summary>
        /// Default general factory; SetClassFactory can replace it at most once, and only while
        /// m_ObjectCount is zero.
        /// </summary>
        private ClassFactory m_Factory = new ClassFactory();
        /// <summary>
        /// True while m_Factory is still the default instance; SetClassFactory clears it and no
        /// member sets it back, so the swap is one-way. Each later m_Original... flag plays the
        /// same role for its own factory.
        /// </summary>
        private bool m_Original = true;
        private ClassFactoryReporting m_FactoryReporting = new ClassFactoryReporting();
        private bool m_OriginalReporting = true;
        private ClassFactoryStringHierarchy m_FactoryStringHierarchy = new ClassFactoryStringHierarchy();
        private bool m_OriginalStringHierarchy = true;
        /// <summary>
        /// Project-family factory, used by CreateXMLType, CreateProject, CreateProjectRole,
        /// CreateAleaRole, CreateProjectRolePermission, CreateAleaRolePermission,
        /// CreateProjectRoleAuthorizationObject, CreateAleaRoleAuthorizationObject and
        /// CreateAuthorizationSettingValue and by their plural forms.
        /// </summary>
        private ClassFactoryProject m_FactoryProject = new ClassFactoryProject();
        private bool m_OriginalProject = true;
        private ClassFactorySharedMedia m_FactorySharedMedia = new ClassFactorySharedMedia();
        private bool m_OriginalSharedMedia = true;
        private ClassFactoryInternal m_FactoryInternal = new ClassFactoryInternal();
        private bool m_OriginalInternal = true;
        private ClassFactoryModelling m_FactoryModelling = new ClassFactoryModelling();
        private bool m_OriginalModelling = true;
        /// <summary>
        /// ALEA factory; only CreateAlea and CreateAleas build through it, so only those two raise
        /// m_ObjectCountALEA.
        /// </summary>
        private ClassFactoryALEA m_FactoryALEA = new ClassFactoryALEA();
        private bool m_OriginalALEA = true;
        private ClassFactoryVariable m_FactoryVariable = new ClassFactoryVariable();
        private bool m_OriginalVariable = true;
        private ClassFactoryVisualFramework m_FactoryVisualFramework = new ClassFactoryVisualFramework();
        private bool m_OriginalVisualFramework = true;
        /// <summary>
        /// SSO factory; every Create method whose type name starts with Sso builds through this
        /// instance and counts into m_ObjectCountSSO.
        /// </summary>
        private ClassFactorySSO m_FactorySSO = new ClassFactorySSO();
        private bool m_OriginalSSO = true;
        private ClassFactoryDatabaseSource m_FactoryDatabaseSource = new ClassFactoryDatabaseSource();
        private bool m_OriginalDatabaseSource = true;
        /// <summary>
        /// Security factory, used by the authorization object, authorization object type,
        /// authorization object repository role, registered application, permission, permission
        /// type, repository role and repository role permission methods, and by the plain, Project
        /// and Alea forms of CreateRegisterredRolePermission, each with its plural form.
        /// </summary>
        private ClassFactorySecurity m_FactorySecurity = new ClassFactorySecurity();
        private bool m_OriginalSecurity = true;
        private ClassFactoryPlanning m_FactoryPlanning = new ClassFactoryPlanning();
        private bool m_OriginalPlanning = true;
        private ClassFactoryApplicationData m_FactoryApplicationData = new ClassFactoryApplicationData();
        private bool m_OriginalApplicationData = true;
        private ClassFactorySharedString m_FactorySharedString = new ClassFactorySharedString();
        private bool m_OriginalSharedString = true;
        private ClassFactoryList m_FactoryList = new ClassFactoryList();
        private bool m_OriginalList = true;

        /// <summary>
        /// Supplies the Cache that is read before a single item is built and written after every
        /// successful build; each new object also receives it through SetRoot.
        /// </summary>
        private Root m_Root;
        /// <summary>
        /// One counter per family, raised by one for each object its factory actually returns;
        /// cache hits and null results leave it unchanged. A nonzero value is what makes the
        /// matching Set method throw ClassFactoryAlreadyUsedException while the default is still
        /// installed.
        /// </summary>
        private Int64 m_ObjectCount;
        private Int64 m_ObjectCountReporting;
        private Int64 m_ObjectCountStringHierarchy;
        private Int64 m_ObjectCountProject;
        private Int64 m_ObjectCountSharedMedia;
        private Int64 m_ObjectCountInternal;
        private Int64 m_ObjectCountModelling;
        private Int64 m_ObjectCountALEA;
        private Int64 m_ObjectCountVariable;
        private Int64 m_ObjectCountVisualFramework;
        private Int64 m_ObjectCountSSO;
        private Int64 m_ObjectCountDatabaseSource;
        private Int64 m_ObjectCountSecurity;
        private Int64 m_ObjectCountPlanning;
        private Int64 m_ObjectCountApplicationData;
        private Int64 m_ObjectCountSharedString;
        private Int64 m_ObjectCountList;

        /// <summary>
        /// Stores the root only; every factory starts as its default instance and every counter at
        /// zero, so every Can...BeSet method returns true right after construction.
        /// </summary>
        internal ClassFactoryManager(Root root)
        {
            m_Root = root;
        }

        /// <summary>
        /// Accepts a replacement general factory under three rules: null is ignored, a first
        /// replacement is taken only before anything was counted, and once replaced only the same
        /// instance is tolerated.
        /// </summary>
        public void SetClassFactory(ClassFactory cf)
        {
            // A null argument is neither stored nor rejected: no exception is thrown and the
            // current factory stays in place.
            if (cf != null)
            {
                if (m_Original)
                {
                    // Example: with m_ObjectCount at 0 the new factory is stored and the flag
                    // cleared; with it at 1 the default has already produced an object, so the
                    // swap is refused.
                    if (m_ObjectCount == 0)
                    {
                        m_Factory = cf;
                        m_Original = false;
                    }
                    else
                    {
                        // The exception carries the factory already in use, which in this branch
                        // is always the default instance.
                        throw new ClassFactoryAlreadyUsedException(m_Factory);
                    }
                }
                else
                {
                    // Compares references, not values: passing the installed instance again is a
                    // no-op, while any other instance, even of the same class, throws
                    // ClassFactoryAlreadySetException.
                    if (!Object.ReferenceEquals(cf, m_Factory))
                    {
                        throw new ClassFactoryAlreadySetException(m_Factory);
                    }
                }
            }
        }

        /// <summary>
        /// True only after a successful replacement, and it stays true for the life of this
        /// manager.
        /// </summary>
        public Boolean IsClassFactorySet()
        {
            return !m_Original;
        }

        /// <summary>
        /// Combines the two conditions SetClassFactory checks before storing a new factory. It
        /// returns false after a swap even though passing the installed instance again would not
        /// throw.
        /// </summary>
        public Boolean CanClassFactoryBeSet()
        {
            return m_Original && (m_ObjectCount == 0);
        }

        /// <summary>
        /// Applies the SetClassFactory rules to the reporting factory and m_ObjectCountReporting:
        /// ignore null, replace only while unused, then demand the same reference.
        /// </summary>
        public void SetClassFactoryReporting(ClassFactoryReporting cf)
        {
            if (cf != null)
            {

                if (m_OriginalReporting)
                {


                    // The replacement is taken only if the default reporting factory has produced
                    // nothing counted yet.
                    if (m_ObjectCountReporting == 0)
                    {
                        m_FactoryReporting = cf;
                        m_OriginalReporting = false;
                    }
                    else
                    {
                        throw new ClassFactoryAlreadyUsedException(m_FactoryReporting);
                    }

                }
                else
                {
                    // A second call with the identical instance passes silently; a different one
                    // throws and reports the installed factory.
                    if (!Object.ReferenceEquals(cf, m_FactoryReporting))
                    {
                        throw new ClassFactoryAlreadySetException(m_FactoryReporting);
                    }
                }

            }
        }

        /// <summary>
        /// Reports whether a caller has replaced the reporting factory; it says nothing about
        /// whether objects were built.
        /// </summary>
        public Boolean IsClassFactoryReportingSet()
        {
            return !m_OriginalReporting;
        }

        /// <summary>
        /// False once a replacement was installed or once m_ObjectCountReporting is above zero.
        /// </summary>
        public Boolean CanClassFactoryReportingBeSet()
        {
            return m_OriginalReporting && (m_ObjectCountReporting == 0);
        }

        /// <summary>
        /// Same replace-once rules for the string hierarchy factory, guarded by
        /// m_ObjectCountStringHierarchy.
        /// </summary>
        public void SetClassFactoryStringHierarchy(ClassFactoryStringHierarchy cf)
        {
            if (cf != null)
            {

                if (m_OriginalStringHierarchy)
                {


                    // Zero means the default string hierarchy factory has produced nothing
                    // counted, so switching now cannot leave earlier objects from another factory.
                    if (m_ObjectCountStringHierarchy == 0)
                    {
                        m_FactoryStringHierarchy = cf;
                        m_OriginalStringHierarchy = false;
                    }
                    else
                    {
                        throw new ClassFactoryAlreadyUsedException(m_FactoryStringHierarchy);
                    }

                }
                else
                {
                    // Only a reference to the exact factory already stored passes; anything else
                    // throws ClassFactoryAlreadySetException.
                    if (!Object.ReferenceEquals(cf, m_FactoryStringHierarchy))
                    {
                        throw new ClassFactoryAlreadySetException(m_FactoryStringHierarchy);
                    }
                }

            }
        }

        public Boolean IsClassFactoryStringHierarchySet()
        {
            return !m_OriginalStringHierarchy;
        }

        /// <summary>
        /// Callers can test this first to avoid the exceptions SetClassFactoryStringHierarchy would
        /// throw for a different factory.
        /// </summary>
        public Boolean CanClassFactoryStringHierarchyBeSet()
        {
            return m_OriginalStringHierarchy && (m_ObjectCountStringHierarchy == 0);
        }

        /// <summary>
        /// Replaces the Project-family factory used by CreateProject, CreateXMLType and the other
        /// Project-family Create methods. Example: after one CreateProjects call the counter is 1,
        /// so a first replacement now throws ClassFactoryAlreadyUsedException.
        /// </summary>
        public void SetClassFactoryProject(ClassFactoryProject cf)
        {
            if (cf != null)
            {

                if (m_OriginalProject)
                {


                    // m_ObjectCountProject rises on each Project-family build, including
                    // collection builds, so the window closes with the first such object.
                    if (m_ObjectCountProject == 0)
                    {
                        m_FactoryProject = cf;
                        m_OriginalProject = false;
                    }
                    else
                    {
                        throw new ClassFactoryAlreadyUsedException(m_FactoryProject);
                    }

                }
                else
                {
                    // After a successful replacement, later calls must pass the same instance;
                    // passing null is still ignored.
                    if (!Object.ReferenceEquals(cf, m_FactoryProject))
                    {
                        throw new ClassFactoryAlreadySetException(m_FactoryProject);
                    }
                }

            }
        }

        /// <summary>
        /// True only after SetClassFactoryProject stored a caller's factory.
        /// </summary>
        public Boolean IsClassFactoryProjectSet()
        {
            return !m_OriginalProject;
        }

        /// <summary>
        /// Becomes false as soon as any Project-family Create method has returned a non-null
        /// object, even one later found again in the cache.
        /// </summary>
        public Boolean CanClassFactoryProjectBeSet()
        {
            return m_OriginalProject && (m_ObjectCountProject == 0);
        }

        /// <summary>
        /// Replace-once rules for the shared media factory, keyed on m_ObjectCountSharedMedia.
        /// </summary>
        public void SetClassFactorySharedMedia(ClassFactorySharedMedia cf)
        {
            if (cf != null)
            {

                if (m_OriginalSharedMedia)
                {


                    // The shared media factory may be swapped only while its counter is still at
                    // zero.
                    if (m_ObjectCountSharedMedia == 0)
                    {
                        m_FactorySharedMedia = cf;
                        m_OriginalSharedMedia = false;
                    }
                    else
                    {
                        throw new ClassFactoryAlreadyUsedException(m_FactorySharedMedia);
                    }

                }
                else
                {
                    // A repeat call with the installed factory changes nothing; a different
                    // instance is refused.
                    if (!Object.ReferenceEquals(cf, m_FactorySharedMedia))
                    {
                        throw new ClassFactoryAlreadySetException(m_FactorySharedMedia);
                    }
                }

            }
        }

        public Boolean IsClassFactorySharedMediaSet()
        {
            return !m_OriginalSharedMedia;
        }

        /// <summary>
        /// False after a replacement or after any counted shared media object.
        /// </summary>
        public Boolean CanClassFactorySharedMediaBeSet()
        {
            return m_OriginalSharedMedia && (m_ObjectCountSharedMedia == 0);
        }

        /// <summary>
        /// Replace-once rules for the internal factory, guarded by m_ObjectCountInternal.
        /// </summary>
        public void SetClassFactoryInternal(ClassFactoryInternal cf)
        {
            if (cf != null)
            {

                if (m_OriginalInternal)
                {


                    // With the counter at zero, the caller's factory replaces the default and the
                    // flag is cleared for good.
                    if (m_ObjectCountInternal == 0)
                    {
                        m_FactoryInternal = cf;
                        m_OriginalInternal = false;
                    }
                    else
                    {
                        throw new ClassFactoryAlreadyUsedException(m_FactoryInternal);
                    }

                }
                else
                {
                    // Identity check against the stored internal factory; an equal-looking copy
                    // still throws.
                    if (!Object.ReferenceEquals(cf, m_FactoryInternal))
                    {
                        throw new ClassFactoryAlreadySetException(m_FactoryInternal);
                    }
                }

            }
        }

        public Boolean IsClassFactoryInternalSet()
        {
            return !m_OriginalInternal;
        }

        /// <summary>
        /// Mirrors the acceptance test in SetClassFactoryInternal for a new instance.
        /// </summary>
        public Boolean CanClassFactoryInternalBeSet()
        {
            return m_OriginalInternal && (m_ObjectCountInternal == 0);
        }

        /// <summary>
        /// Replace-once rules for the modelling factory, guarded by m_ObjectCountModelling.
        /// </summary>
        public void SetClassFactoryModelling(ClassFactoryModelling cf)
        {
            if (cf != null)
            {

                if (m_OriginalModelling)
                {


                    // The modelling factory can be swapped only before anything was counted
                    // against it.
                    if (m_ObjectCountModelling == 0)
                    {
                        m_FactoryModelling = cf;
                        m_OriginalModelling = false;
                    }
                    else
                    {
                        throw new ClassFactoryAlreadyUsedException(m_FactoryModelling);
                    }

                }
                else
                {
                    // Same-reference calls are tolerated so that repeated setup code calling with
                    // one instance does not fail.
                    if (!Object.ReferenceEquals(cf, m_FactoryModelling))
                    {
                        throw new ClassFactoryAlreadySetException(m_FactoryModelling);
                    }
                }

            }
        }

        public Boolean IsClassFactoryModellingSet()
        {
            return !m_OriginalModelling;
        }

        /// <summary>
        /// True only while the default modelling factory is installed and unused.
        /// </summary>
        public Boolean CanClassFactoryModellingBeSet()
        {
            return m_OriginalModelling && (m_ObjectCountModelling == 0);
        }

        /// <summary>
        /// Replaces the factory behind CreateAlea and CreateAleas; it must run before either of
        /// them returns an object, otherwise the default is locked in.
        /// </summary>
        public void SetClassFactoryALEA(ClassFactoryALEA cf)
        {
            if (cf != null)
            {

                if (m_OriginalALEA)
                {


                    // Example: one CreateAleas call leaves m_ObjectCountALEA at 1, and this branch
                    // then falls to the throw below.
                    if (m_ObjectCountALEA == 0)
                    {
                        m_FactoryALEA = cf;
                        m_OriginalALEA = false;
                    }
                    else
                    {
                        throw new ClassFactoryAlreadyUsedException(m_FactoryALEA);
                    }

                }
                else
                {
                    // After a successful replacement, only the same ALEA factory instance may be
                    // passed again.
                    if (!Object.ReferenceEquals(cf, m_FactoryALEA))
                    {
                        throw new ClassFactoryAlreadySetException(m_FactoryALEA);
                    }
                }

            }
        }

        public Boolean IsClassFactoryALEASet()
        {
            return !m_OriginalALEA;
        }

        /// <summary>
        /// False once CreateAlea or CreateAleas has produced anything, or once a replacement is in
        /// place.
        /// </summary>
        public Boolean CanClassFactoryALEABeSet()
        {
            return m_OriginalALEA && (m_ObjectCountALEA == 0);
        }

        /// <summary>
        /// Replace-once rules for the variable factory, guarded by m_ObjectCountVariable.
        /// </summary>
        public void SetClassFactoryVariable(ClassFactoryVariable cf)
        {
            if (cf != null)
            {

                if (m_OriginalVariable)
                {


                    // Swap allowed only while the variable counter is zero.
                    if (m_ObjectCountVariable == 0)
                    {
                        m_FactoryVariable = cf;
                        m_OriginalVariable = false;
                    }
                    else
                    {
                        throw new ClassFactoryAlreadyUsedException(m_FactoryVariable);
                    }

                }
                else
                {
                    // Compares references against the installed variable factory.
                    if (!Object.ReferenceEquals(cf, m_FactoryVariable))
                    {
                        throw new ClassFactoryAlreadySetException(m_FactoryVariable);
                    }
                }

            }
        }

        public Boolean IsClassFactoryVariableSet()
        {
            return !m_OriginalVariable;
        }

        /// <summary>
        /// Same test SetClassFactoryVariable applies before storing a new factory.
        /// </summary>
        public Boolean CanClassFactoryVariableBeSet()
        {
            return m_OriginalVariable && (m_ObjectCountVariable == 0);
        }

        /// <summary>
        /// Replace-once rules for the visual framework factory, guarded by
        /// m_ObjectCountVisualFramework.
        /// </summary>
        public void SetClassFactoryVisualFramework(ClassFactoryVisualFramework cf)
        {
            if (cf != null)
            {

                if (m_OriginalVisualFramework)
                {


                    // The visual framework factory is replaceable only while unused.
                    if (m_ObjectCountVisualFramework == 0)
                    {
                        m_FactoryVisualFramework = cf;
                        m_OriginalVisualFramework = false;
                    }
                    else
                    {
                        throw new ClassFactoryAlreadyUsedException(m_FactoryVisualFramework);
                    }

                }
                else
                {
                    // An identical instance passes; a different one throws
                    // ClassFactoryAlreadySetException.
                    if (!Object.ReferenceEquals(cf, m_FactoryVisualFramework))
                    {
                        throw new ClassFactoryAlreadySetException(m_FactoryVisualFramework);
                    }
                }

            }
        }

        public Boolean IsClassFactoryVisualFrameworkSet()
        {
            return !m_OriginalVisualFramework;
        }

        /// <summary>
        /// False after a replacement or once the visual framework counter is above zero.
        /// </summary>
        public Boolean CanClassFactoryVisualFrameworkBeSet()
        {
            return m_OriginalVisualFramework && (m_ObjectCountVisualFramework == 0);
        }

        /// <summary>
        /// Replaces the factory behind every Sso-prefixed Create method; it must run before the
        /// first of them returns an object, since they all share m_ObjectCountSSO.
        /// </summary>
        public void SetClassFactorySSO(ClassFactorySSO cf)
        {
            if (cf != null)
            {

                if (m_OriginalSSO)
                {


                    // A single SSO object of any kind, for example one SsoRole, is enough to close
                    // this branch.
                    if (m_ObjectCountSSO == 0)
                    {
                        m_FactorySSO = cf;
                        m_OriginalSSO = false;
                    }
                    else
                    {
                        throw new ClassFactoryAlreadyUsedException(m_FactorySSO);
                    }

                }
                else
                {
                    // Later calls must pass the same SSO factory instance; a new one throws.
                    if (!Object.ReferenceEquals(cf, m_FactorySSO))
                    {
                        throw new ClassFactoryAlreadySetException(m_FactorySSO);
                    }
                }

            }
        }

        public Boolean IsClassFactorySSOSet()
        {
            return !m_OriginalSSO;
        }

        /// <summary>
        /// Becomes false after the first SSO build of any kind, item or collection.
        /// </summary>
        public Boolean CanClassFactorySSOBeSet()
        {
            return m_OriginalSSO && (m_ObjectCountSSO == 0);
        }

        /// <summary>
        /// Replace-once rules for the database source factory, guarded by
        /// m_ObjectCountDatabaseSource.
        /// </summary>
        public void SetClassFactoryDatabaseSource(ClassFactoryDatabaseSource cf)
        {
            if (cf != null)
            {

                if (m_OriginalDatabaseSource)
                {


                    // The database source factory may be swapped only before its counter moves.
                    if (m_ObjectCountDatabaseSource == 0)
                    {
                        m_FactoryDatabaseSource = cf;
                        m_OriginalDatabaseSource = false;
                    }
                    else
                    {
                        throw new ClassFactoryAlreadyUsedException(m_FactoryDatabaseSource);
                    }

                }
                else
                {
                    // Only the stored database source factory instance passes this check.
                    if (!Object.ReferenceEquals(cf, m_FactoryDatabaseSource))
                    {
                        throw new ClassFactoryAlreadySetException(m_FactoryDatabaseSource);
                    }
                }

            }
        }

        public Boolean IsClassFactoryDatabaseSourceSet()
        {
            return !m_OriginalDatabaseSource;
        }

        /// <summary>
        /// Reflects whether a new database source factory would still be accepted.
        /// </summary>
        public Boolean CanClassFactoryDatabaseSourceBeSet()
        {
            return m_OriginalDatabaseSource && (m_ObjectCountDatabaseSource == 0);
        }

        /// <summary>
        /// Replaces the factory behind the authorization, permission, registered application and
        /// repository role methods; any of them returning an object first locks in the default.
        /// </summary>
        public void SetClassFactorySecurity(ClassFactorySecurity cf)
        {
            if (cf != null)
            {

                if (m_OriginalSecurity)
                {


                    // Example: CreatePermission for a new ID raises m_ObjectCountSecurity to 1,
                    // after which this branch throws instead of replacing.
                    if (m_ObjectCountSecurity == 0)
                    {
                        m_FactorySecurity = cf;
                        m_OriginalSecurity = false;
                    }
                    else
                    {
                        throw new ClassFactoryAlreadyUsedException(m_FactorySecurity);
                    }

                }
                else
                {
                    // The installed Security factory may be passed again; any other instance is
                    // refused.
                    if (!Object.ReferenceEquals(cf, m_FactorySecurity))
                    {
                        throw new ClassFactoryAlreadySetException(m_FactorySecurity);
                    }
                }

            }
        }

        public Boolean IsClassFactorySecuritySet()
        {
            return !m_OriginalSecurity;
        }

        /// <summary>
        /// False once any Security-family Create method has produced an object, or once a
        /// replacement is installed.
        /// </summary>
        public Boolean CanClassFactorySecurityBeSet()
        {
            return m_OriginalSecurity && (m_ObjectCountSecurity == 0);
        }

        /// <summary>
        /// Replace-once rules for the planning factory, guarded by m_ObjectCountPlanning.
        /// </summary>
        public void SetClassFactoryPlanning(ClassFactoryPlanning cf)
        {
            if (cf != null)
            {

                if (m_OriginalPlanning)
                {


                    // The planning factory can be replaced only while its counter is still zero.
                    if (m_ObjectCountPlanning == 0)
                    {
                        m_FactoryPlanning = cf;
                        m_OriginalPlanning = false;
                    }
                    else
                    {
                        throw new ClassFactoryAlreadyUsedException(m_FactoryPlanning);
                    }

                }
                else
                {
                    // Identity check against the installed planning factory.
                    if (!Object.ReferenceEquals(cf, m_FactoryPlanning))
                    {
                        throw new ClassFactoryAlreadySetException(m_FactoryPlanning);
                    }
                }

            }
        }

        public Boolean IsClassFactoryPlanningSet()
        {
            return !m_OriginalPlanning;
        }

        /// <summary>
        /// Mirrors the acceptance test in SetClassFactoryPlanning.
        /// </summary>
        public Boolean CanClassFactoryPlanningBeSet()
        {
            return m_OriginalPlanning && (m_ObjectCountPlanning == 0);
        }

        /// <summary>
        /// Replace-once rules for the application data factory, guarded by
        /// m_ObjectCountApplicationData.
        /// </summary>
        public void SetClassFactoryApplicationData(ClassFactoryApplicationData cf)
        {
            if (cf != null)
            {

                if (m_OriginalApplicationData)
                {


                    // Replacement is accepted only before the application data counter moves.
                    if (m_ObjectCountApplicationData == 0)
                    {
                        m_FactoryApplicationData = cf;
                        m_OriginalApplicationData = false;
                    }
                    else
                    {
                        throw new ClassFactoryAlreadyUsedException(m_FactoryApplicationData);
                    }

                }
                else
                {
                    // Re-passing the installed application data factory is harmless; any other
                    // instance throws.
                    if (!Object.ReferenceEquals(cf, m_FactoryApplicationData))
                    {
                        throw new ClassFactoryAlreadySetException(m_FactoryApplicationData);
                    }
                }

            }
        }

        public Boolean IsClassFactoryApplicationDataSet()
        {
            return !m_OriginalApplicationData;
        }

        /// <summary>
        /// True only while the default application data factory is in place and its counter is
        /// zero.
        /// </summary>
        public Boolean CanClassFactoryApplicationDataBeSet()
        {
            return m_OriginalApplicationData && (m_ObjectCountApplicationData == 0);
        }

        /// <summary>
        /// Replace-once rules for the shared string factory, guarded by m_ObjectCountSharedString.
        /// </summary>
        public void SetClassFactorySharedString(ClassFactorySharedString cf)
        {
            if (cf != null)
            {

                if (m_OriginalSharedString)
                {


                    // The shared string factory may be swapped only while its counter is zero.
                    if (m_ObjectCountSharedString == 0)
                    {
                        m_FactorySharedString = cf;
                        m_OriginalSharedString = false;
                    }
                    else
                    {
                        throw new ClassFactoryAlreadyUsedException(m_FactorySharedString);
                    }

                }
                else
                {
                    // Same-reference check against the installed shared string factory.
                    if (!Object.ReferenceEquals(cf, m_FactorySharedString))
                    {
                        throw new ClassFactoryAlreadySetException(m_FactorySharedString);
                    }
                }

            }
        }

        public Boolean IsClassFactorySharedStringSet()
        {
            return !m_OriginalSharedString;
        }

        /// <summary>
        /// False after a replacement or once the shared string counter is above zero.
        /// </summary>
        public Boolean CanClassFactorySharedStringBeSet()
        {
            return m_OriginalSharedString && (m_ObjectCountSharedString == 0);
        }

        /// <summary>
        /// Replace-once rules for the list factory, guarded by m_ObjectCountList.
        /// </summary>
        public void SetClassFactoryList(ClassFactoryList cf)
        {
            if (cf != null)
            {

                if (m_OriginalList)
                {


                    // The list factory is replaceable only before its counter leaves zero.
                    if (m_ObjectCountList == 0)
                    {
                        m_FactoryList = cf;
                        m_OriginalList = false;
                    }
                    else
                    {
                        throw new ClassFactoryAlreadyUsedException(m_FactoryList);
                    }

                }
                else
                {
                    // Only the installed list factory instance may be passed after a replacement.
                    if (!Object.ReferenceEquals(cf, m_FactoryList))
                    {
                        throw new ClassFactoryAlreadySetException(m_FactoryList);
                    }
                }

            }
        }

        public Boolean IsClassFactoryListSet()
        {
            return !m_OriginalList;
        }

        /// <summary>
        /// Mirrors the acceptance test in SetClassFactoryList.
        /// </summary>
        public Boolean CanClassFactoryListBeSet()
        {
            return m_OriginalList && (m_ObjectCountList == 0);
        }


        /// <summary>
        /// Returns one XMLType per ID: a cached instance when the root's cache holds one, otherwise
        /// a new one from the Project factory. Parent is a collection because single items are
        /// built to sit inside one, and ReadOnly goes to the factory unchanged.
        /// </summary>
        internal XMLType CreateXMLType(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            // The explicit cast throws InvalidCastException if the cache holds an object of
            // another type under this ID; a null lookup result casts to null and leads to a build.
            AlnoLix_Tools.XMLType ret = (AlnoLix_Tools.XMLType)m_Root.Cache.GetObject(ID);

            // Only a cache miss builds, so a cache hit neither calls the factory nor raises the
            // counter; loading the same ID twice gives one instance and a count of 1.
            if (ret == null)
            {
                ret = m_FactoryProject.CreateXMLType(Parent, ReadOnly);
                // A factory may return null; then nothing is counted or cached and the caller
                // receives null.
                if (ret != null)
                {
                    // Counting here, before the object is configured, is what later makes
                    // SetClassFactoryProject refuse a replacement.
                    m_ObjectCountProject++;
                    // SetRoot and Identification run before AddObject, so the object already
                    // carries ID when the cache receives it and a later call with the same ID
                    // finds it.
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Collections are never looked up: every call asks the Project factory for a new XMLTypes,
        /// gives it a fresh Guid and caches it. Two calls therefore give two distinct collections
        /// and raise m_ObjectCountProject by 2.
        /// </summary>
        internal XMLTypes CreateXMLTypes(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            XMLTypes ret = m_FactoryProject.CreateXMLTypes(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountProject++;
                ret.SetRoot(m_Root);
                // A new Guid per collection keeps each cached collection under its own key, since
                // no caller ID is taken for collections.
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Returns the cached AuthorizationObject for ID, or builds one through the Security
        /// factory, counts it in m_ObjectCountSecurity and caches it under ID.
        /// </summary>
        internal AuthorizationObject CreateAuthorizationObject(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AuthorizationObject ret = (AuthorizationObject)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySecurity.CreateAuthorizationObject(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSecurity++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds a new AuthorizationObjects collection through the Security factory on every call;
        /// the collection's parent is a data object, not a collection.
        /// </summary>
        internal AuthorizationObjects CreateAuthorizationObjects(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            AuthorizationObjects ret = m_FactorySecurity.CreateAuthorizationObjects(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSecurity++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Looks up a RegisterredApplication by ID and builds one through the Security factory only
        /// on a miss; once a non-null object is built here, SetClassFactorySecurity can no longer
        /// replace the default.
        /// </summary>
        internal RegisterredApplication CreateRegisterredApplication(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.RegisterredApplication ret = (AlnoLix_Tools.RegisterredApplication)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySecurity.CreateRegisterredApplication(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSecurity++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Always builds a new RegisterredApplications collection, counted against the Security
        /// family and cached under a new Guid.
        /// </summary>
        internal RegisterredApplications CreateRegisterredApplications(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            RegisterredApplications ret = m_FactorySecurity.CreateRegisterredApplications(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSecurity++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Returns the SsoCustomUserManualGroup cached under ID, or builds, counts, identifies and
        /// caches a new one through the SSO factory.
        /// </summary>
        internal SsoCustomUserManualGroup CreateSsoCustomUserManualGroup(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.SsoCustomUserManualGroup ret = (AlnoLix_Tools.SsoCustomUserManualGroup)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySSO.CreateSsoCustomUserManualGroup(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSSO++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// New SsoCustomUserManualGroups collection on each call; a null from the SSO factory
        /// leaves the counter and cache untouched.
        /// </summary>
        internal SsoCustomUserManualGroups CreateSsoCustomUserManualGroups(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            SsoCustomUserManualGroups ret = m_FactorySSO.CreateSsoCustomUserManualGroups(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSSO++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Same cache-first build as the other SSO items, for SsoCustomGroupManualGroup; the ID
        /// passed in becomes the new object's identity.
        /// </summary>
        internal SsoCustomGroupManualGroup CreateSsoCustomGroupManualGroup(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.SsoCustomGroupManualGroup ret = (AlnoLix_Tools.SsoCustomGroupManualGroup)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySSO.CreateSsoCustomGroupManualGroup(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSSO++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds a fresh SsoCustomGroupManualGroups collection through the SSO factory, with a
        /// generated Guid rather than a caller ID.
        /// </summary>
        internal SsoCustomGroupManualGroups CreateSsoCustomGroupManualGroups(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            SsoCustomGroupManualGroups ret = m_FactorySSO.CreateSsoCustomGroupManualGroups(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSSO++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Returns the cached SsoManualGroup for ID when present, so repeated loads of one ID share
        /// one instance; otherwise it builds through the SSO factory.
        /// </summary>
        internal SsoManualGroup CreateSsoManualGroup(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.SsoManualGroup ret = (AlnoLix_Tools.SsoManualGroup)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySSO.CreateSsoManualGroup(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSSO++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Each call yields a distinct SsoManualGroups collection and adds one to m_ObjectCountSSO.
        /// </summary>
        internal SsoManualGroups CreateSsoManualGroups(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            SsoManualGroups ret = m_FactorySSO.CreateSsoManualGroups(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSSO++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Cache-first creation of an SsoPropertyDataType; a cache hit leaves m_ObjectCountSSO
        /// unchanged.
        /// </summary>
        internal SsoPropertyDataType CreateSsoPropertyDataType(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.SsoPropertyDataType ret = (AlnoLix_Tools.SsoPropertyDataType)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySSO.CreateSsoPropertyDataType(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSSO++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds an SsoPropertyDataTypes collection through the SSO factory and caches it under a
        /// new Guid.
        /// </summary>
        internal SsoPropertyDataTypes CreateSsoPropertyDataTypes(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            SsoPropertyDataTypes ret = m_FactorySSO.CreateSsoPropertyDataTypes(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSSO++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Builds a RegisterredRolePermission through the Security factory when ID is not yet
        /// cached; note the Security factory, not the SSO one, serves this type.
        /// </summary>
        internal RegisterredRolePermission CreateRegisterredRolePermission(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.RegisterredRolePermission ret = (AlnoLix_Tools.RegisterredRolePermission)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySecurity.CreateRegisterredRolePermission(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSecurity++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// New RegisterredRolePermissions collection per call, counted in m_ObjectCountSecurity.
        /// </summary>
        internal RegisterredRolePermissions CreateRegisterredRolePermissions(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            RegisterredRolePermissions ret = m_FactorySecurity.CreateRegisterredRolePermissions(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSecurity++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Returns or builds the SsoPropertyDefinition for ID through the SSO factory, then caches
        /// it under that ID.
        /// </summary>
        internal SsoPropertyDefinition CreateSsoPropertyDefinition(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.SsoPropertyDefinition ret = (AlnoLix_Tools.SsoPropertyDefinition)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySSO.CreateSsoPropertyDefinition(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSSO++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Fresh SsoPropertyDefinitions collection for Parent on each call, identified by a
        /// generated Guid.
        /// </summary>
        internal SsoPropertyDefinitions CreateSsoPropertyDefinitions(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            SsoPropertyDefinitions ret = m_FactorySSO.CreateSsoPropertyDefinitions(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSSO++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Cache-first creation of an AuthorizationObjectType through the Security factory.
        /// </summary>
        internal AuthorizationObjectType CreateAuthorizationObjectType(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.AuthorizationObjectType ret = (AlnoLix_Tools.AuthorizationObjectType)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySecurity.CreateAuthorizationObjectType(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSecurity++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Always builds a new AuthorizationObjectTypes collection; nothing is looked up first.
        /// </summary>
        internal AuthorizationObjectTypes CreateAuthorizationObjectTypes(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            AuthorizationObjectTypes ret = m_FactorySecurity.CreateAuthorizationObjectTypes(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSecurity++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Returns the Project cached under ID, or asks the Project factory for a new one; one
        /// successful build is enough to close the window for SetClassFactoryProject.
        /// </summary>
        internal Project CreateProject(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.Project ret = (AlnoLix_Tools.Project)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactoryProject.CreateProject(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountProject++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds a new Projects collection on every call; two calls under the same parent still
        /// give two collections.
        /// </summary>
        internal Projects CreateProjects(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            Projects ret = m_FactoryProject.CreateProjects(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountProject++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Cache-first creation of an SsoCustomGroup through the SSO factory.
        /// </summary>
        internal SsoCustomGroup CreateSsoCustomGroup(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.SsoCustomGroup ret = (AlnoLix_Tools.SsoCustomGroup)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySSO.CreateSsoCustomGroup(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSSO++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds a fresh SsoCustomGroups collection, counted against the SSO family.
        /// </summary>
        internal SsoCustomGroups CreateSsoCustomGroups(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            SsoCustomGroups ret = m_FactorySSO.CreateSsoCustomGroups(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSSO++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Returns or builds the ProjectRole for ID; it is built by the Project factory and counted
        /// in m_ObjectCountProject.
        /// </summary>
        internal ProjectRole CreateProjectRole(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.ProjectRole ret = (AlnoLix_Tools.ProjectRole)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactoryProject.CreateProjectRole(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountProject++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// New ProjectRoles collection per call from the Project factory, cached under a new Guid.
        /// </summary>
        internal ProjectRoles CreateProjectRoles(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            ProjectRoles ret = m_FactoryProject.CreateProjectRoles(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountProject++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// AleaRole is built by the Project factory, not the ALEA one, so it raises
        /// m_ObjectCountProject and leaves m_ObjectCountALEA unchanged.
        /// </summary>
        internal AleaRole CreateAleaRole(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.AleaRole ret = (AlnoLix_Tools.AleaRole)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactoryProject.CreateAleaRole(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountProject++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// AleaRoles collections come from the Project factory as well and count against the
        /// Project family.
        /// </summary>
        internal AleaRoles CreateAleaRoles(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            AleaRoles ret = m_FactoryProject.CreateAleaRoles(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountProject++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Cache-first creation of an AuthorizationObjectRepositoryRole through the Security
        /// factory.
        /// </summary>
        internal AuthorizationObjectRepositoryRole CreateAuthorizationObjectRepositoryRole(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.AuthorizationObjectRepositoryRole ret = (AlnoLix_Tools.AuthorizationObjectRepositoryRole)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySecurity.CreateAuthorizationObjectRepositoryRole(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSecurity++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Each call builds and caches a new AuthorizationObjectRepositoryRoles collection under a
        /// generated Guid.
        /// </summary>
        internal AuthorizationObjectRepositoryRoles CreateAuthorizationObjectRepositoryRoles(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            AuthorizationObjectRepositoryRoles ret = m_FactorySecurity.CreateAuthorizationObjectRepositoryRoles(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSecurity++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Returns or builds the SsoPropertyDefinitionSet for ID through the SSO factory.
        /// </summary>
        internal SsoPropertyDefinitionSet CreateSsoPropertyDefinitionSet(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.SsoPropertyDefinitionSet ret = (AlnoLix_Tools.SsoPropertyDefinitionSet)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySSO.CreateSsoPropertyDefinitionSet(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSSO++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds a fresh SsoPropertyDefinitionSets collection on each call.
        /// </summary>
        internal SsoPropertyDefinitionSets CreateSsoPropertyDefinitionSets(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            SsoPropertyDefinitionSets ret = m_FactorySSO.CreateSsoPropertyDefinitionSets(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSSO++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Cache-first creation of an SsoManualGroupPropertyValue; a null from the factory is
        /// passed on to the caller without caching.
        /// </summary>
        internal SsoManualGroupPropertyValue CreateSsoManualGroupPropertyValue(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.SsoManualGroupPropertyValue ret = (AlnoLix_Tools.SsoManualGroupPropertyValue)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySSO.CreateSsoManualGroupPropertyValue(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSSO++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// New SsoManualGroupPropertyValues collection per call, counted in m_ObjectCountSSO.
        /// </summary>
        internal SsoManualGroupPropertyValues CreateSsoManualGroupPropertyValues(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            SsoManualGroupPropertyValues ret = m_FactorySSO.CreateSsoManualGroupPropertyValues(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSSO++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Returns the SsoCustomGroupPropertyValue cached under ID or builds one through the SSO
        /// factory.
        /// </summary>
        internal SsoCustomGroupPropertyValue CreateSsoCustomGroupPropertyValue(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.SsoCustomGroupPropertyValue ret = (AlnoLix_Tools.SsoCustomGroupPropertyValue)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySSO.CreateSsoCustomGroupPropertyValue(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSSO++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Always builds a new SsoCustomGroupPropertyValues collection with its own Guid.
        /// </summary>
        internal SsoCustomGroupPropertyValues CreateSsoCustomGroupPropertyValues(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            SsoCustomGroupPropertyValues ret = m_FactorySSO.CreateSsoCustomGroupPropertyValues(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSSO++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Cache-first creation of an SsoManualUserPropertyValue through the SSO factory.
        /// </summary>
        internal SsoManualUserPropertyValue CreateSsoManualUserPropertyValue(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.SsoManualUserPropertyValue ret = (AlnoLix_Tools.SsoManualUserPropertyValue)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySSO.CreateSsoManualUserPropertyValue(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSSO++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds a fresh SsoManualUserPropertyValues collection, one count per call.
        /// </summary>
        internal SsoManualUserPropertyValues CreateSsoManualUserPropertyValues(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            SsoManualUserPropertyValues ret = m_FactorySSO.CreateSsoManualUserPropertyValues(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSSO++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Returns or builds the SsoCustomUserPropertyValue for ID; only a build raises the SSO
        /// counter.
        /// </summary>
        internal SsoCustomUserPropertyValue CreateSsoCustomUserPropertyValue(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.SsoCustomUserPropertyValue ret = (AlnoLix_Tools.SsoCustomUserPropertyValue)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySSO.CreateSsoCustomUserPropertyValue(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSSO++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// New SsoCustomUserPropertyValues collection on each call, cached under a generated Guid.
        /// </summary>
        internal SsoCustomUserPropertyValues CreateSsoCustomUserPropertyValues(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            SsoCustomUserPropertyValues ret = m_FactorySSO.CreateSsoCustomUserPropertyValues(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSSO++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Cache-first creation of an SsoManualUser; the caller's ID becomes its identity and its
        /// cache key.
        /// </summary>
        internal SsoManualUser CreateSsoManualUser(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.SsoManualUser ret = (AlnoLix_Tools.SsoManualUser)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySSO.CreateSsoManualUser(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSSO++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds a distinct SsoManualUsers collection on every call.
        /// </summary>
        internal SsoManualUsers CreateSsoManualUsers(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            SsoManualUsers ret = m_FactorySSO.CreateSsoManualUsers(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSSO++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Returns or builds the ProjectRolePermission for ID through the Project factory.
        /// </summary>
        internal ProjectRolePermission CreateProjectRolePermission(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.ProjectRolePermission ret = (AlnoLix_Tools.ProjectRolePermission)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactoryProject.CreateProjectRolePermission(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountProject++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// New ProjectRolePermissions collection from the Project factory on each call.
        /// </summary>
        internal ProjectRolePermissions CreateProjectRolePermissions(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            ProjectRolePermissions ret = m_FactoryProject.CreateProjectRolePermissions(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountProject++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// AleaRolePermission is built by the Project factory and counted against the Project
        /// family, like AleaRole.
        /// </summary>
        internal AleaRolePermission CreateAleaRolePermission(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.AleaRolePermission ret = (AlnoLix_Tools.AleaRolePermission)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactoryProject.CreateAleaRolePermission(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountProject++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// AleaRolePermissions collections also come from the Project factory.
        /// </summary>
        internal AleaRolePermissions CreateAleaRolePermissions(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            AleaRolePermissions ret = m_FactoryProject.CreateAleaRolePermissions(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountProject++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Cache-first creation of an SsoManualUserManualGroup through the SSO factory.
        /// </summary>
        internal SsoManualUserManualGroup CreateSsoManualUserManualGroup(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.SsoManualUserManualGroup ret = (AlnoLix_Tools.SsoManualUserManualGroup)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySSO.CreateSsoManualUserManualGroup(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSSO++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds a fresh SsoManualUserManualGroups collection, identified by a new Guid.
        /// </summary>
        internal SsoManualUserManualGroups CreateSsoManualUserManualGroups(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            SsoManualUserManualGroups ret = m_FactorySSO.CreateSsoManualUserManualGroups(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSSO++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Returns or builds the SsoProvider cached under ID, counting only real builds.
        /// </summary>
        internal SsoProvider CreateSsoProvider(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.SsoProvider ret = (AlnoLix_Tools.SsoProvider)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySSO.CreateSsoProvider(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSSO++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// New SsoProviders collection per call from the SSO factory.
        /// </summary>
        internal SsoProviders CreateSsoProviders(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            SsoProviders ret = m_FactorySSO.CreateSsoProviders(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSSO++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Cache-first creation of an SsoGlobalPropertyValue.
        /// </summary>
        internal SsoGlobalPropertyValue CreateSsoGlobalPropertyValue(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.SsoGlobalPropertyValue ret = (AlnoLix_Tools.SsoGlobalPropertyValue)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySSO.CreateSsoGlobalPropertyValue(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSSO++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Always builds a new SsoGlobalPropertyValues collection; no cache lookup happens first.
        /// </summary>
        internal SsoGlobalPropertyValues CreateSsoGlobalPropertyValues(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            SsoGlobalPropertyValues ret = m_FactorySSO.CreateSsoGlobalPropertyValues(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSSO++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Returns or builds the PermissionType for ID through the Security factory.
        /// </summary>
        internal PermissionType CreatePermissionType(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.PermissionType ret = (AlnoLix_Tools.PermissionType)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySecurity.CreatePermissionType(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSecurity++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// New PermissionTypes collection per call, counted in m_ObjectCountSecurity.
        /// </summary>
        internal PermissionTypes CreatePermissionTypes(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            PermissionTypes ret = m_FactorySecurity.CreatePermissionTypes(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSecurity++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Cache-first creation of an SsoManualGroupRole through the SSO factory.
        /// </summary>
        internal SsoManualGroupRole CreateSsoManualGroupRole(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.SsoManualGroupRole ret = (AlnoLix_Tools.SsoManualGroupRole)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySSO.CreateSsoManualGroupRole(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSSO++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds a fresh SsoManualGroupRoles collection on each call.
        /// </summary>
        internal SsoManualGroupRoles CreateSsoManualGroupRoles(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            SsoManualGroupRoles ret = m_FactorySSO.CreateSsoManualGroupRoles(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSSO++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Returns or builds the SsoCustomGroupRole for ID.
        /// </summary>
        internal SsoCustomGroupRole CreateSsoCustomGroupRole(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.SsoCustomGroupRole ret = (AlnoLix_Tools.SsoCustomGroupRole)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySSO.CreateSsoCustomGroupRole(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSSO++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// New SsoCustomGroupRoles collection per call, cached under its own Guid.
        /// </summary>
        internal SsoCustomGroupRoles CreateSsoCustomGroupRoles(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            SsoCustomGroupRoles ret = m_FactorySSO.CreateSsoCustomGroupRoles(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSSO++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Cache-first creation of an SsoManualUserRole; a hit returns the shared instance
        /// untouched.
        /// </summary>
        internal SsoManualUserRole CreateSsoManualUserRole(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.SsoManualUserRole ret = (AlnoLix_Tools.SsoManualUserRole)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySSO.CreateSsoManualUserRole(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSSO++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds a distinct SsoManualUserRoles collection on every call.
        /// </summary>
        internal SsoManualUserRoles CreateSsoManualUserRoles(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            SsoManualUserRoles ret = m_FactorySSO.CreateSsoManualUserRoles(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSSO++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Returns or builds the SsoCustomUserRole for ID through the SSO factory.
        /// </summary>
        internal SsoCustomUserRole CreateSsoCustomUserRole(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.SsoCustomUserRole ret = (AlnoLix_Tools.SsoCustomUserRole)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySSO.CreateSsoCustomUserRole(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSSO++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// New SsoCustomUserRoles collection on each call.
        /// </summary>
        internal SsoCustomUserRoles CreateSsoCustomUserRoles(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            SsoCustomUserRoles ret = m_FactorySSO.CreateSsoCustomUserRoles(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSSO++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// ProjectRoleAuthorizationObject is built by the Project factory, not the Security one,
        /// and counts against the Project family.
        /// </summary>
        internal ProjectRoleAuthorizationObject CreateProjectRoleAuthorizationObject(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.ProjectRoleAuthorizationObject ret = (AlnoLix_Tools.ProjectRoleAuthorizationObject)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactoryProject.CreateProjectRoleAuthorizationObject(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountProject++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// New ProjectRoleAuthorizationObjects collection per call from the Project factory.
        /// </summary>
        internal ProjectRoleAuthorizationObjects CreateProjectRoleAuthorizationObjects(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            ProjectRoleAuthorizationObjects ret = m_FactoryProject.CreateProjectRoleAuthorizationObjects(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountProject++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// AleaRoleAuthorizationObject likewise comes from the Project factory and raises
        /// m_ObjectCountProject.
        /// </summary>
        internal AleaRoleAuthorizationObject CreateAleaRoleAuthorizationObject(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.AleaRoleAuthorizationObject ret = (AlnoLix_Tools.AleaRoleAuthorizationObject)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactoryProject.CreateAleaRoleAuthorizationObject(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountProject++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds a fresh AleaRoleAuthorizationObjects collection through the Project factory.
        /// </summary>
        internal AleaRoleAuthorizationObjects CreateAleaRoleAuthorizationObjects(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            AleaRoleAuthorizationObjects ret = m_FactoryProject.CreateAleaRoleAuthorizationObjects(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountProject++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// ProjectRegisterredRolePermission is built by the Security factory, unlike
        /// ProjectRolePermission, which uses the Project factory.
        /// </summary>
        internal ProjectRegisterredRolePermission CreateProjectRegisterredRolePermission(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.ProjectRegisterredRolePermission ret = (AlnoLix_Tools.ProjectRegisterredRolePermission)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySecurity.CreateProjectRegisterredRolePermission(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSecurity++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// New ProjectRegisterredRolePermissions collection per call, counted against Security.
        /// </summary>
        internal ProjectRegisterredRolePermissions CreateProjectRegisterredRolePermissions(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            ProjectRegisterredRolePermissions ret = m_FactorySecurity.CreateProjectRegisterredRolePermissions(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSecurity++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Cache-first creation of an AleaRegisterredRolePermission through the Security factory.
        /// </summary>
        internal AleaRegisterredRolePermission CreateAleaRegisterredRolePermission(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.AleaRegisterredRolePermission ret = (AlnoLix_Tools.AleaRegisterredRolePermission)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySecurity.CreateAleaRegisterredRolePermission(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSecurity++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds a fresh AleaRegisterredRolePermissions collection on each call.
        /// </summary>
        internal AleaRegisterredRolePermissions CreateAleaRegisterredRolePermissions(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            AleaRegisterredRolePermissions ret = m_FactorySecurity.CreateAleaRegisterredRolePermissions(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSecurity++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Returns the Alea cached under ID or builds one through the ALEA factory, the only item
        /// type counted in m_ObjectCountALEA.
        /// </summary>
        internal Alea CreateAlea(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            Alea ret = (Alea)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactoryALEA.CreateAlea(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountALEA++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// New Aleas collection per call; together with CreateAlea this is the only path that
        /// closes the window for SetClassFactoryALEA.
        /// </summary>
        internal Aleas CreateAleas(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            Aleas ret = m_FactoryALEA.CreateAleas(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountALEA++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Cache-first creation of an SsoRolePermission through the SSO factory.
        /// </summary>
        internal SsoRolePermission CreateSsoRolePermission(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            SsoRolePermission ret = (SsoRolePermission)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySSO.CreateSsoRolePermission(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSSO++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds a distinct SsoRolePermissions collection on every call.
        /// </summary>
        internal SsoRolePermissions CreateSsoRolePermissions(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            SsoRolePermissions ret = m_FactorySSO.CreateSsoRolePermissions(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSSO++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Returns or builds the Permission for ID; one successful build locks the default Security
        /// factory in place.
        /// </summary>
        internal Permission CreatePermission(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.Permission ret = (AlnoLix_Tools.Permission)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySecurity.CreatePermission(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSecurity++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// New Permissions collection from the Security factory on each call.
        /// </summary>
        internal Permissions CreatePermissions(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            Permissions ret = m_FactorySecurity.CreatePermissions(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSecurity++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Cache-first creation of an SsoRole.
        /// </summary>
        internal SsoRole CreateSsoRole(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.SsoRole ret = (AlnoLix_Tools.SsoRole)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySSO.CreateSsoRole(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSSO++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds a fresh SsoRoles collection, cached under a generated Guid.
        /// </summary>
        internal SsoRoles CreateSsoRoles(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            SsoRoles ret = m_FactorySSO.CreateSsoRoles(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSSO++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Returns or builds the RepositoryRole for ID through the Security factory.
        /// </summary>
        internal RepositoryRole CreateRepositoryRole(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.RepositoryRole ret = (AlnoLix_Tools.RepositoryRole)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySecurity.CreateRepositoryRole(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSecurity++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// New RepositoryRoles collection per call, counted in m_ObjectCountSecurity.
        /// </summary>
        internal RepositoryRoles CreateRepositoryRoles(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            RepositoryRoles ret = m_FactorySecurity.CreateRepositoryRoles(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSecurity++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// AuthorizationSettingValue is built by the Project factory and counts against the Project
        /// family, not against Security.
        /// </summary>
        internal AuthorizationSettingValue CreateAuthorizationSettingValue(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.AuthorizationSettingValue ret = (AlnoLix_Tools.AuthorizationSettingValue)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactoryProject.CreateAuthorizationSettingValue(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountProject++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds a new AuthorizationSettingValues collection through the Project factory on each
        /// call.
        /// </summary>
        internal AuthorizationSettingValues CreateAuthorizationSettingValues(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            AuthorizationSettingValues ret = m_FactoryProject.CreateAuthorizationSettingValues(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountProject++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Cache-first creation of a RepositoryRolePermission through the Security factory.
        /// </summary>
        internal RepositoryRolePermission CreateRepositoryRolePermission(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.RepositoryRolePermission ret = (AlnoLix_Tools.RepositoryRolePermission)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySecurity.CreateRepositoryRolePermission(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSecurity++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// New RepositoryRolePermissions collection per call.
        /// </summary>
        internal RepositoryRolePermissions CreateRepositoryRolePermissions(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            RepositoryRolePermissions ret = m_FactorySecurity.CreateRepositoryRolePermissions(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSecurity++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Returns or builds the SsoPermission for ID through the SSO factory.
        /// </summary>
        internal SsoPermission CreateSsoPermission(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.SsoPermission ret = (AlnoLix_Tools.SsoPermission)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySSO.CreateSsoPermission(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSSO++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds a fresh SsoPermissions collection on each call.
        /// </summary>
        internal SsoPermissions CreateSsoPermissions(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            SsoPermissions ret = m_FactorySSO.CreateSsoPermissions(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSSO++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

        /// <summary>
        /// Cache-first creation of an SsoCustomUser; the ID given becomes both its identity and its
        /// cache key.
        /// </summary>
        internal SsoCustomUser CreateSsoCustomUser(Guid ID, AlnoLix_Tools.DataCollectionBase Parent, bool ReadOnly)
        {
            AlnoLix_Tools.SsoCustomUser ret = (AlnoLix_Tools.SsoCustomUser)m_Root.Cache.GetObject(ID);

            if (ret == null)
            {
                ret = m_FactorySSO.CreateSsoCustomUser(Parent, ReadOnly);
                if (ret != null)
                {
                    m_ObjectCountSSO++;
                    ret.SetRoot(m_Root);
                    ret.Identification(ID);
                    m_Root.Cache.AddObject(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds a distinct SsoCustomUsers collection on every call, identified by a new Guid and
        /// counted in m_ObjectCountSSO.
        /// </summary>
        internal SsoCustomUsers CreateSsoCustomUsers(AlnoLix_Tools.DataObjectBase Parent, bool ReadOnly)
        {
            SsoCustomUsers ret = m_FactorySSO.CreateSsoCustomUsers(Parent, ReadOnly);
            if (ret != null)
            {
                m_ObjectCountSSO++;
                ret.SetRoot(m_Root);
                ret.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(ret);
            }
            return ret;
        }

    }
}
#pragma warning restore 1591

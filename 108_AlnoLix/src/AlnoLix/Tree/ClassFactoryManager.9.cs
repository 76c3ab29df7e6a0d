/*
 * Builds the tree objects for the shared-string, string-hierarchy, project, variable, security,
 * reporting and reporting-book areas. Each method hands construction to an area factory, then
 * attaches the result to a root and, for most kinds, to m_Root.Cache. Keyed entities are looked up
 * in the cache by Guid and built only on a miss. Collections are always built, given a fresh Guid
 * and cached. History objects get only the caller's root, and history lists are initialised with
 * root and parent. Each successful build increments its area's counter, and a null from a factory
 * goes back to the caller with no counting, wiring or caching.
 */
using System;
using AlnoLix.Collection;
using AlnoLix.Tree.Reporting;

namespace AlnoLix.Tree
{
    public sealed partial class ClassFactoryManager
    {
        /// <summary>
        /// Builds a shared-string history list. Nothing is looked up or cached first, so every call
        /// yields a new list. Init receives the root passed in, not m_Root, so the list is tied to
        /// whichever root the caller supplies.
        /// </summary>
        internal ProjectSharedStringHistories CreateProjectSharedStringHistories(Root root, DataObjectBase Parent)
        {
            // This factory method takes no arguments; parent and root reach the list only through
            // the Init call below.
            ProjectSharedStringHistories lRetValue = m_FactorySharedString.CreateProjectSharedStringHistories();

            if (lRetValue != null)
            {
                lRetValue.Init(root, Parent);
                // The counter moves only after Init has run on a non-null list. A null from the
                // factory leaves m_ObjectCountSharedString unchanged.
                m_ObjectCountSharedString++;
            }

            return lRetValue;
        }

        /// <summary>
        /// Returns the shared-string type registered under ID and builds one only when the cache
        /// has none. Example: the first call with some Guid G misses, builds, counts once and
        /// caches the object under G. A second call with G returns that same instance and leaves
        /// the counter alone, even if Parent or ReadOnly differ from the first call.
        /// </summary>
        internal
            ProjectSharedStringType CreateProjectSharedStringType(
            Guid ID, 
                DataCollectionBase<ProjectSharedStringType> Parent, bool ReadOnly)
        {
            // A null lookup stays null through the cast and leads to construction. If the cache
            // holds an object of another type under this ID, the cast throws InvalidCastException
            // instead of building anything.
            ProjectSharedStringType lRetValue = (ProjectSharedStringType)m_Root.Cache.GetObject(ID);
            if (lRetValue == null)
            {
                // Parent and ReadOnly reach the factory only on a cache miss; on a hit they are
                // ignored.
                lRetValue = m_FactorySharedString.CreateProjectSharedStringType(Parent, ReadOnly);
                if (lRetValue != null)
                {
                    m_ObjectCountSharedString++;
                    // The object is wired to this manager's m_Root, not to a caller-supplied root.
                    // Identification stamps the requested ID before AddObject, so the object
                    // already carries that ID when it enters the cache.
                    lRetValue.Root(m_Root);
                    lRetValue.Identification(ID);
                    m_Root.Cache.AddObject(lRetValue);
                }
            }
            return lRetValue;
        }

        /// <summary>
        /// Builds a container of shared-string types. No lookup comes first, so two calls with the
        /// same Parent produce two separate containers, each cached under its own new identity.
        /// </summary>
        internal
            ProjectSharedStringTypes CreateProjectSharedStringTypes(
                DataObjectBase Parent, bool ReadOnly)
        {
            ProjectSharedStringTypes lRetValue = m_FactorySharedString.CreateProjectSharedStringTypes(Parent, ReadOnly);
            if (lRetValue != null)
            {
                m_ObjectCountSharedString++;
                lRetValue.Root(m_Root);
                // Guid.NewGuid gives each container a random ID that the caller cannot choose; the
                // returned object is the only handle this method gives back.
                lRetValue.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(lRetValue);
            }
            return lRetValue;
        }

        /// <summary>
        /// Same lookup-then-build path as CreateProjectSharedStringType, applied to shared-string
        /// values. A cache hit returns the stored instance without touching
        /// m_ObjectCountSharedString.
        /// </summary>
        internal
            ProjectSharedStringValue CreateProjectSharedStringValue(
            Guid ID,
                DataCollectionBase<ProjectSharedStringValue> Parent, bool ReadOnly)
        {
            ProjectSharedStringValue lRetValue = (ProjectSharedStringValue)m_Root.Cache.GetObject(ID);
            if (lRetValue == null)
            {
                lRetValue = m_FactorySharedString.CreateProjectSharedStringValue(Parent, ReadOnly);
                if (lRetValue != null)
                {
                    m_ObjectCountSharedString++;
                    lRetValue.Root(m_Root);
                    lRetValue.Identification(ID);
                    // Because the object is cached only after its ID is set, a later call with the
                    // same ID takes the early path at the lookup above and never reaches the
                    // factory again.
                    m_Root.Cache.AddObject(lRetValue);
                }
            }
            return lRetValue;
        }

        /// <summary>
        /// Container counterpart for shared-string values. It is always built, counted in
        /// m_ObjectCountSharedString, given a random Guid and cached.
        /// </summary>
        internal
            ProjectSharedStringValues CreateProjectSharedStringValues(
                DataObjectBase Parent, bool ReadOnly)
        {
            ProjectSharedStringValues lRetValue = m_FactorySharedString.CreateProjectSharedStringValues(Parent, ReadOnly);
            if (lRetValue != null)
            {
                m_ObjectCountSharedString++;
                lRetValue.Root(m_Root);
                lRetValue.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(lRetValue);
            }
            return lRetValue;
        }

        /// <summary>
        /// Shared-string value history. It is wired with SetRoot using the caller's root rather
        /// than Root(m_Root). It gets no Guid and is not added to m_Root.Cache here, so each call
        /// returns a fresh object.
        /// </summary>
        internal
            ProjectSharedStringValueHistory CreateProjectSharedStringValueHistory(
                Root root, 
            DataObjectBase Parent)
        {
            // Only Parent goes to the factory; history creation has no ReadOnly flag.
            ProjectSharedStringValueHistory lRetValue = m_FactorySharedString.CreateProjectSharedStringValueHistory(Parent);

            if (lRetValue != null)
            {
                lRetValue.SetRoot(root);
                // The counter increments after SetRoot, and only for a non-null result.
                m_ObjectCountSharedString++;
            }

            return lRetValue;
        }


        /// <summary>
        /// History list for shared-string values. It is built by a parameterless factory call,
        /// initialised with the caller's root and parent, and counted against the shared-string
        /// counter.
        /// </summary>
        internal ProjectSharedStringValueHistories CreateProjectSharedStringValueHistories(Root root, DataObjectBase Parent)
        {
            ProjectSharedStringValueHistories lRetValue = m_FactorySharedString.CreateProjectSharedStringValueHistories();

            if (lRetValue != null)
            {
                lRetValue.Init(root, Parent);
                m_ObjectCountSharedString++;
            }

            return lRetValue;
        }


        /// <summary>
        /// Keyed lookup-or-build for ProjectStringHierarchy. This area uses
        /// m_FactoryStringHierarchy and m_ObjectCountStringHierarchy, kept apart from the
        /// shared-string factory and counter above.
        /// </summary>
        internal
            ProjectStringHierarchy CreateProjectStringHierarchy(
            Guid ID,
                DataCollectionBase<ProjectStringHierarchy> Parent, bool ReadOnly)
        {
            ProjectStringHierarchy lRetValue = (ProjectStringHierarchy)m_Root.Cache.GetObject(ID);
            if (lRetValue == null)
            {
                lRetValue = m_FactoryStringHierarchy.CreateProjectStringHierarchy(Parent, ReadOnly);
                if (lRetValue != null)
                {
                    // Counting happens on the miss path only, before root wiring and
                    // identification. Returning a cached instance never counts it twice.
                    m_ObjectCountStringHierarchy++;
                    lRetValue.Root(m_Root);
                    lRetValue.Identification(ID);
                    m_Root.Cache.AddObject(lRetValue);
                }
            }
            return lRetValue;
        }

        /// <summary>
        /// Always creates a new string-hierarchy container with a random identity and registers it
        /// in the cache. Nothing is reused between calls, so each call adds one more object to the
        /// cache and to m_ObjectCountStringHierarchy.
        /// </summary>
        internal
            ProjectStringHierarchys CreateProjectStringHierarchys(
                DataObjectBase Parent, bool ReadOnly)
        {
            ProjectStringHierarchys lRetValue = m_FactoryStringHierarchy.CreateProjectStringHierarchys(Parent, ReadOnly);
            if (lRetValue != null)
            {
                m_ObjectCountStringHierarchy++;
                lRetValue.Root(m_Root);
                lRetValue.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(lRetValue);
            }
            return lRetValue;
        }

        /// <summary>
        /// String-hierarchy history. It is given the caller's root through SetRoot, then counted;
        /// it receives no ID and no cache entry here.
        /// </summary>
        internal
            ProjectStringHierarchyHistory CreateProjectStringHierarchyHistory(
                Root root,
            DataObjectBase Parent)
        {
            ProjectStringHierarchyHistory lRetValue = m_FactoryStringHierarchy.CreateProjectStringHierarchyHistory(Parent);

            if (lRetValue != null)
            {
                // SetRoot runs before the count, and both are skipped when the factory returns
                // null.
                lRetValue.SetRoot(root);
                m_ObjectCountStringHierarchy++;
            }

            return lRetValue;
        }


        /// <summary>
        /// String-hierarchy history list. It is initialised with the caller's root and parent after
        /// a parameterless factory call, then counted in the string-hierarchy total.
        /// </summary>
        internal ProjectStringHierarchyHistories CreateProjectStringHierarchyHistories(Root root, DataObjectBase Parent)
        {
            ProjectStringHierarchyHistories lRetValue = m_FactoryStringHierarchy.CreateProjectStringHierarchyHistories();

            if (lRetValue != null)
            {
                lRetValue.Init(root, Parent);
                m_ObjectCountStringHierarchy++;
            }

            return lRetValue;
        }

        /// <summary>
        /// Keyed lookup-or-build for ProjectStringHierarchyMember. A repeated ID is answered from
        /// m_Root.Cache and never reaches m_FactoryStringHierarchy.
        /// </summary>
        internal
            ProjectStringHierarchyMember CreateProjectStringHierarchyMember(
            Guid ID,
                DataCollectionBase<ProjectStringHierarchyMember> Parent, bool ReadOnly)
        {
            // On a miss the cast yields null and construction follows. An object of another type
            // stored under the same ID makes the cast throw.
            ProjectStringHierarchyMember lRetValue = (ProjectStringHierarchyMember)m_Root.Cache.GetObject(ID);
            if (lRetValue == null)
            {
                lRetValue = m_FactoryStringHierarchy.CreateProjectStringHierarchyMember(Parent, ReadOnly);
                if (lRetValue != null)
                {
                    m_ObjectCountStringHierarchy++;
                    lRetValue.Root(m_Root);
                    lRetValue.Identification(ID);
                    // Added to the cache only after Identification(ID), so the lookup above can
                    // find it on the next call with this ID.
                    m_Root.Cache.AddObject(lRetValue);
                }
            }
            return lRetValue;
        }

        /// <summary>
        /// Container for string-hierarchy members. It always gets a new random ID, is counted in
        /// m_ObjectCountStringHierarchy and is cached.
        /// </summary>
        internal
            ProjectStringHierarchyMembers CreateProjectStringHierarchyMembers(
                DataObjectBase Parent, bool ReadOnly)
        {
            ProjectStringHierarchyMembers lRetValue = m_FactoryStringHierarchy.CreateProjectStringHierarchyMembers(Parent, ReadOnly);
            if (lRetValue != null)
            {
                m_ObjectCountStringHierarchy++;
                lRetValue.Root(m_Root);
                lRetValue.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(lRetValue);
            }
            return lRetValue;
        }

        /// <summary>
        /// Member history. It is wired to the caller's root and counted, but not identified or
        /// cached.
        /// </summary>
        internal
            ProjectStringHierarchyMemberHistory CreateProjectStringHierarchyMemberHistory(
                Root root,
            DataObjectBase Parent)
        {
            ProjectStringHierarchyMemberHistory lRetValue = m_FactoryStringHierarchy.CreateProjectStringHierarchyMemberHistory(Parent);

            if (lRetValue != null)
            {
                lRetValue.SetRoot(root);
                m_ObjectCountStringHierarchy++;
            }

            return lRetValue;
        }


        /// <summary>
        /// Member history list. Init sets root and parent after the parameterless factory call, and
        /// only a non-null list is counted.
        /// </summary>
        internal ProjectStringHierarchyMemberHistories CreateProjectStringHierarchyMemberHistories(Root root, DataObjectBase Parent)
        {
            ProjectStringHierarchyMemberHistories lRetValue = m_FactoryStringHierarchy.CreateProjectStringHierarchyMemberHistories();

            if (lRetValue != null)
            {
                lRetValue.Init(root, Parent);
                m_ObjectCountStringHierarchy++;
            }

            return lRetValue;
        }

        /// <summary>
        /// Keyed lookup-or-build for ProjectTask, built by m_FactoryProject and counted in
        /// m_ObjectCountProject, and only on a cache miss.
        /// </summary>
        internal
            ProjectTask CreateProjectTask(
            Guid ID,
                DataCollectionBase<ProjectTask> Parent, bool ReadOnly)
        {
            // The ID alone decides reuse; Parent and ReadOnly play no part in the lookup.
            ProjectTask lRetValue = (ProjectTask)m_Root.Cache.GetObject(ID);
            if (lRetValue == null)
            {
                lRetValue = m_FactoryProject.CreateProjectTask(Parent, ReadOnly);
                if (lRetValue != null)
                {
                    m_ObjectCountProject++;
                    lRetValue.Root(m_Root);
                    lRetValue.Identification(ID);
                    m_Root.Cache.AddObject(lRetValue);
                }
            }
            return lRetValue;
        }

        /// <summary>
        /// Task container. It is always new, carries a random Guid and is cached; it is counted in
        /// the project total.
        /// </summary>
        internal
            ProjectTasks CreateProjectTasks(
                DataObjectBase Parent, bool ReadOnly)
        {
            ProjectTasks lRetValue = m_FactoryProject.CreateProjectTasks(Parent, ReadOnly);
            if (lRetValue != null)
            {
                m_ObjectCountProject++;
                lRetValue.Root(m_Root);
                lRetValue.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(lRetValue);
            }
            return lRetValue;
        }

        /// <summary>
        /// Task history. It uses the caller's root through SetRoot and skips identification and
        /// caching.
        /// </summary>
        internal
            ProjectTaskHistory CreateProjectTaskHistory(
                Root root,
            DataObjectBase Parent)
        {
            ProjectTaskHistory lRetValue = m_FactoryProject.CreateProjectTaskHistory(Parent);

            if (lRetValue != null)
            {
                lRetValue.SetRoot(root);
                m_ObjectCountProject++;
            }

            return lRetValue;
        }


        /// <summary>
        /// Task history list, initialised with root and parent and counted in m_ObjectCountProject.
        /// </summary>
        internal ProjectTaskHistories CreateProjectTaskHistories(Root root, DataObjectBase Parent)
        {
            ProjectTaskHistories lRetValue = m_FactoryProject.CreateProjectTaskHistories();

            if (lRetValue != null)
            {
                lRetValue.Init(root, Parent);
                m_ObjectCountProject++;
            }

            return lRetValue;
        }

        /// <summary>
        /// Despite its name, this entity is built by m_FactoryReporting and counted in
        /// m_ObjectCountReporting, so it adds to the reporting total, not the project total.
        /// Otherwise it follows the keyed lookup-or-build path.
        /// </summary>
        internal
            ProjectTaskUser CreateProjectTaskUser(
            Guid ID,
                DataCollectionBase<ProjectTaskUser> Parent, bool ReadOnly)
        {
            ProjectTaskUser lRetValue = (ProjectTaskUser)m_Root.Cache.GetObject(ID);
            if (lRetValue == null)
            {
                lRetValue = m_FactoryReporting.CreateProjectTaskUser(Parent, ReadOnly);
                if (lRetValue != null)
                {
                    // This increment lands in the reporting counter, matching the factory used
                    // just above.
                    m_ObjectCountReporting++;
                    lRetValue.Root(m_Root);
                    lRetValue.Identification(ID);
                    m_Root.Cache.AddObject(lRetValue);
                }
            }
            return lRetValue;
        }

        /// <summary>
        /// Task-user container, also produced by the reporting factory. It gets a fresh Guid and a
        /// cache entry on every call.
        /// </summary>
        internal
            ProjectTaskUsers CreateProjectTaskUsers(
                DataObjectBase Parent, bool ReadOnly)
        {
            ProjectTaskUsers lRetValue = m_FactoryReporting.CreateProjectTaskUsers(Parent, ReadOnly);
            if (lRetValue != null)
            {
                m_ObjectCountReporting++;
                lRetValue.Root(m_Root);
                lRetValue.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(lRetValue);
            }
            return lRetValue;
        }

        /// <summary>
        /// Task-user history from the reporting factory. It gets the caller's root, no ID and no
        /// cache entry.
        /// </summary>
        internal
            ProjectTaskUserHistory CreateProjectTaskUserHistory(
                Root root,
            DataObjectBase Parent)
        {
            ProjectTaskUserHistory lRetValue = m_FactoryReporting.CreateProjectTaskUserHistory(Parent);

            if (lRetValue != null)
            {
                lRetValue.SetRoot(root);
                m_ObjectCountReporting++;
            }

            return lRetValue;
        }


        /// <summary>
        /// Task-user history list from the reporting factory. It is initialised with root and
        /// parent and counted as reporting.
        /// </summary>
        internal ProjectTaskUserHistories CreateProjectTaskUserHistories(Root root, DataObjectBase Parent)
        {
            ProjectTaskUserHistories lRetValue = m_FactoryReporting.CreateProjectTaskUserHistories();

            if (lRetValue != null)
            {
                lRetValue.Init(root, Parent);
                m_ObjectCountReporting++;
            }

            return lRetValue;
        }

        /// <summary>
        /// Keyed lookup-or-build for ProjectUserPermission, using the project factory and counter.
        /// </summary>
        internal
            ProjectUserPermission CreateProjectUserPermission(
            Guid ID,
                DataCollectionBase<ProjectUserPermission> Parent, bool ReadOnly)
        {
            // If the ID is already cached, the stored object is returned as is, whatever its
            // ReadOnly state was when it was built.
            ProjectUserPermission lRetValue = (ProjectUserPermission)m_Root.Cache.GetObject(ID);
            if (lRetValue == null)
            {
                lRetValue = m_FactoryProject.CreateProjectUserPermission(Parent, ReadOnly);
                if (lRetValue != null)
                {
                    m_ObjectCountProject++;
                    lRetValue.Root(m_Root);
                    lRetValue.Identification(ID);
                    m_Root.Cache.AddObject(lRetValue);
                }
            }
            return lRetValue;
        }

        /// <summary>
        /// Permission container. It is always created, gets a random identity and is cached; the
        /// project counter rises by one.
        /// </summary>
        internal
            ProjectUserPermissions CreateProjectUserPermissions(
                DataObjectBase Parent, bool ReadOnly)
        {
            ProjectUserPermissions lRetValue = m_FactoryProject.CreateProjectUserPermissions(Parent, ReadOnly);
            if (lRetValue != null)
            {
                m_ObjectCountProject++;
                lRetValue.Root(m_Root);
                lRetValue.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(lRetValue);
            }
            return lRetValue;
        }

        /// <summary>
        /// Permission history, attached to the caller's root and counted, with no ID or cache
        /// entry.
        /// </summary>
        internal
            ProjectUserPermissionHistory CreateProjectUserPermissionHistory(
                Root root,
            DataObjectBase Parent)
        {
            ProjectUserPermissionHistory lRetValue = m_FactoryProject.CreateProjectUserPermissionHistory(Parent);

            if (lRetValue != null)
            {
                lRetValue.SetRoot(root);
                m_ObjectCountProject++;
            }

            return lRetValue;
        }


        /// <summary>
        /// Permission history list. Init receives root and parent; a null list is returned without
        /// counting.
        /// </summary>
        internal ProjectUserPermissionHistories CreateProjectUserPermissionHistories(Root root, DataObjectBase Parent)
        {
            ProjectUserPermissionHistories lRetValue = m_FactoryProject.CreateProjectUserPermissionHistories();

            if (lRetValue != null)
            {
                lRetValue.Init(root, Parent);
                m_ObjectCountProject++;
            }

            return lRetValue;
        }

        /// <summary>
        /// Keyed lookup-or-build for ProjectUserSetting through m_FactoryProject, counted only when
        /// newly built.
        /// </summary>
        internal
            ProjectUserSetting CreateProjectUserSetting(
            Guid ID,
                DataCollectionBase<ProjectUserSetting> Parent, bool ReadOnly)
        {
            ProjectUserSetting lRetValue = (ProjectUserSetting)m_Root.Cache.GetObject(ID);
            if (lRetValue == null)
            {
                lRetValue = m_FactoryProject.CreateProjectUserSetting(Parent, ReadOnly);
                if (lRetValue != null)
                {
                    m_ObjectCountProject++;
                    lRetValue.Root(m_Root);
                    lRetValue.Identification(ID);
                    // Identification must precede this call so the object enters the cache already
                    // holding the ID that later lookups use.
                    m_Root.Cache.AddObject(lRetValue);
                }
            }
            return lRetValue;
        }

        /// <summary>
        /// Setting container. It is always fresh, identified by Guid.NewGuid and cached.
        /// </summary>
        internal
            ProjectUserSettings CreateProjectUserSettings(
                DataObjectBase Parent, bool ReadOnly)
        {
            ProjectUserSettings lRetValue = m_FactoryProject.CreateProjectUserSettings(Parent, ReadOnly);
            if (lRetValue != null)
            {
                m_ObjectCountProject++;
                lRetValue.Root(m_Root);
                lRetValue.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(lRetValue);
            }
            return lRetValue;
        }

        /// <summary>
        /// Setting history. It gets the caller's root and is counted in m_ObjectCountProject.
        /// </summary>
        internal
            ProjectUserSettingHistory CreateProjectUserSettingHistory(
                Root root,
            DataObjectBase Parent)
        {
            ProjectUserSettingHistory lRetValue = m_FactoryProject.CreateProjectUserSettingHistory(Parent);

            if (lRetValue != null)
            {
                lRetValue.SetRoot(root);
                m_ObjectCountProject++;
            }

            return lRetValue;
        }


        /// <summary>
        /// Setting history list. It is initialised with the caller's root and parent, then counted.
        /// </summary>
        internal ProjectUserSettingHistories CreateProjectUserSettingHistories(Root root, DataObjectBase Parent)
        {
            ProjectUserSettingHistories lRetValue = m_FactoryProject.CreateProjectUserSettingHistories();

            if (lRetValue != null)
            {
                lRetValue.Init(root, Parent);
                m_ObjectCountProject++;
            }

            return lRetValue;
        }

        /// <summary>
        /// Keyed lookup-or-build for ProjectVariable. The variable area has its own factory,
        /// m_FactoryVariable, and its own counter, m_ObjectCountVariable.
        /// </summary>
        internal
            ProjectVariable CreateProjectVariable(
            Guid ID,
                DataCollectionBase<ProjectVariable> Parent, bool ReadOnly)
        {
            ProjectVariable lRetValue = (ProjectVariable)m_Root.Cache.GetObject(ID);
            if (lRetValue == null)
            {
                lRetValue = m_FactoryVariable.CreateProjectVariable(Parent, ReadOnly);
                if (lRetValue != null)
                {
                    m_ObjectCountVariable++;
                    // Root is set from m_Root, so a variable found later in the cache shares this
                    // manager's root.
                    lRetValue.Root(m_Root);
                    lRetValue.Identification(ID);
                    m_Root.Cache.AddObject(lRetValue);
                }
            }
            return lRetValue;
        }

        /// <summary>
        /// Variable container. It gets a new random ID on every call and is registered in the
        /// cache.
        /// </summary>
        internal
            ProjectVariables CreateProjectVariables(
                DataObjectBase Parent, bool ReadOnly)
        {
            ProjectVariables lRetValue = m_FactoryVariable.CreateProjectVariables(Parent, ReadOnly);
            if (lRetValue != null)
            {
                m_ObjectCountVariable++;
                lRetValue.Root(m_Root);
                lRetValue.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(lRetValue);
            }
            return lRetValue;
        }

        /// <summary>
        /// Variable history. It takes root from the argument, not from m_Root, and is neither
        /// identified nor cached.
        /// </summary>
        internal
            ProjectVariableHistory CreateProjectVariableHistory(
                Root root,
            DataObjectBase Parent)
        {
            ProjectVariableHistory lRetValue = m_FactoryVariable.CreateProjectVariableHistory(Parent);

            if (lRetValue != null)
            {
                lRetValue.SetRoot(root);
                m_ObjectCountVariable++;
            }

            return lRetValue;
        }


        /// <summary>
        /// Variable history list. It is built without arguments and then given root and parent
        /// through Init.
        /// </summary>
        internal ProjectVariableHistories CreateProjectVariableHistories(Root root, DataObjectBase Parent)
        {
            ProjectVariableHistories lRetValue = m_FactoryVariable.CreateProjectVariableHistories();

            if (lRetValue != null)
            {
                lRetValue.Init(root, Parent);
                m_ObjectCountVariable++;
            }

            return lRetValue;
        }

        /// <summary>
        /// Keyed lookup-or-build for ProjectVariableRoleValue in the variable area. A cache hit
        /// skips construction and counting.
        /// </summary>
        internal
            ProjectVariableRoleValue CreateProjectVariableRoleValue(
            Guid ID,
                DataCollectionBase<ProjectVariableRoleValue> Parent, bool ReadOnly)
        {
            // A different object type stored under this ID causes an InvalidCastException here
            // rather than a new object.
            ProjectVariableRoleValue lRetValue = (ProjectVariableRoleValue)m_Root.Cache.GetObject(ID);
            if (lRetValue == null)
            {
                lRetValue = m_FactoryVariable.CreateProjectVariableRoleValue(Parent, ReadOnly);
                if (lRetValue != null)
                {
                    m_ObjectCountVariable++;
                    lRetValue.Root(m_Root);
                    lRetValue.Identification(ID);
                    m_Root.Cache.AddObject(lRetValue);
                }
            }
            return lRetValue;
        }

        /// <summary>
        /// Role-value container. It is always built, counted in m_ObjectCountVariable, randomly
        /// identified and cached.
        /// </summary>
        internal
            ProjectVariableRoleValues CreateProjectVariableRoleValues(
                DataObjectBase Parent, bool ReadOnly)
        {
            ProjectVariableRoleValues lRetValue = m_FactoryVariable.CreateProjectVariableRoleValues(Parent, ReadOnly);
            if (lRetValue != null)
            {
                m_ObjectCountVariable++;
                lRetValue.Root(m_Root);
                lRetValue.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(lRetValue);
            }
            return lRetValue;
        }

        /// <summary>
        /// Role-value history. SetRoot uses the caller's root, and then the variable counter rises.
        /// </summary>
        internal
            ProjectVariableRoleValueHistory CreateProjectVariableRoleValueHistory(
                Root root,
            DataObjectBase Parent)
        {
            ProjectVariableRoleValueHistory lRetValue = m_FactoryVariable.CreateProjectVariableRoleValueHistory(Parent);

            if (lRetValue != null)
            {
                lRetValue.SetRoot(root);
                m_ObjectCountVariable++;
            }

            return lRetValue;
        }


        /// <summary>
        /// Role-value history list, initialised with root and parent and counted only when the
        /// factory returns one.
        /// </summary>
        internal ProjectVariableRoleValueHistories CreateProjectVariableRoleValueHistories(Root root, DataObjectBase Parent)
        {
            ProjectVariableRoleValueHistories lRetValue = m_FactoryVariable.CreateProjectVariableRoleValueHistories();

            if (lRetValue != null)
            {
                lRetValue.Init(root, Parent);
                m_ObjectCountVariable++;
            }

            return lRetValue;
        }

        /// <summary>
        /// Keyed lookup-or-build for ProjectVariableValue. Example: two calls with the same ID
        /// return one instance and add one to m_ObjectCountVariable, not two.
        /// </summary>
        internal
            ProjectVariableValue CreateProjectVariableValue(
            Guid ID,
                DataCollectionBase<ProjectVariableValue> Parent, bool ReadOnly)
        {
            ProjectVariableValue lRetValue = (ProjectVariableValue)m_Root.Cache.GetObject(ID);
            if (lRetValue == null)
            {
                lRetValue = m_FactoryVariable.CreateProjectVariableValue(Parent, ReadOnly);
                if (lRetValue != null)
                {
                    m_ObjectCountVariable++;
                    lRetValue.Root(m_Root);
                    lRetValue.Identification(ID);
                    m_Root.Cache.AddObject(lRetValue);
                }
            }
            return lRetValue;
        }

        /// <summary>
        /// Variable-value container. No lookup is made, so each call caches another container under
        /// a new Guid.
        /// </summary>
        internal
            ProjectVariableValues CreateProjectVariableValues(
                DataObjectBase Parent, bool ReadOnly)
        {
            ProjectVariableValues lRetValue = m_FactoryVariable.CreateProjectVariableValues(Parent, ReadOnly);
            if (lRetValue != null)
            {
                m_ObjectCountVariable++;
                lRetValue.Root(m_Root);
                lRetValue.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(lRetValue);
            }
            return lRetValue;
        }

        /// <summary>
        /// Variable-value history. It is wired to the caller's root and counted, with no cache
        /// registration.
        /// </summary>
        internal
            ProjectVariableValueHistory CreateProjectVariableValueHistory(
                Root root,
            DataObjectBase Parent)
        {
            ProjectVariableValueHistory lRetValue = m_FactoryVariable.CreateProjectVariableValueHistory(Parent);

            if (lRetValue != null)
            {
                lRetValue.SetRoot(root);
                m_ObjectCountVariable++;
            }

            return lRetValue;
        }


        /// <summary>
        /// Variable-value history list. Init attaches the caller's root and parent before the
        /// count.
        /// </summary>
        internal ProjectVariableValueHistories CreateProjectVariableValueHistories(Root root, DataObjectBase Parent)
        {
            ProjectVariableValueHistories lRetValue = m_FactoryVariable.CreateProjectVariableValueHistories();

            if (lRetValue != null)
            {
                lRetValue.Init(root, Parent);
                m_ObjectCountVariable++;
            }

            return lRetValue;
        }

        /// <summary>
        /// Keyed lookup-or-build for RegisterredApplication. The security area uses
        /// m_FactorySecurity and m_ObjectCountSecurity.
        /// </summary>
        internal
            RegisterredApplication CreateRegisterredApplication(
            Guid ID,
                DataCollectionBase<RegisterredApplication> Parent, bool ReadOnly)
        {
            RegisterredApplication lRetValue = (RegisterredApplication)m_Root.Cache.GetObject(ID);
            if (lRetValue == null)
            {
                lRetValue = m_FactorySecurity.CreateRegisterredApplication(Parent, ReadOnly);
                if (lRetValue != null)
                {
                    m_ObjectCountSecurity++;
                    lRetValue.Root(m_Root);
                    lRetValue.Identification(ID);
                    // Cached under ID, so the next call with this ID returns this object instead
                    // of asking the security factory again.
                    m_Root.Cache.AddObject(lRetValue);
                }
            }
            return lRetValue;
        }

        /// <summary>
        /// Application container from the security factory. It is always new, with a random Guid,
        /// and is cached.
        /// </summary>
        internal
            RegisterredApplications CreateRegisterredApplications(
                DataObjectBase Parent, bool ReadOnly)
        {
            RegisterredApplications lRetValue = m_FactorySecurity.CreateRegisterredApplications(Parent, ReadOnly);
            if (lRetValue != null)
            {
                m_ObjectCountSecurity++;
                lRetValue.Root(m_Root);
                lRetValue.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(lRetValue);
            }
            return lRetValue;
        }

        /// <summary>
        /// Application history. It uses the caller's root and is counted in the security total.
        /// </summary>
        internal
            RegisterredApplicationHistory CreateRegisterredApplicationHistory(
                Root root,
            DataObjectBase Parent)
        {
            RegisterredApplicationHistory lRetValue = m_FactorySecurity.CreateRegisterredApplicationHistory(Parent);

            if (lRetValue != null)
            {
                lRetValue.SetRoot(root);
                m_ObjectCountSecurity++;
            }

            return lRetValue;
        }


        /// <summary>
        /// Application history list. It is initialised with root and parent and counted in
        /// m_ObjectCountSecurity.
        /// </summary>
        internal RegisterredApplicationHistories CreateRegisterredApplicationHistories(Root root, DataObjectBase Parent)
        {
            RegisterredApplicationHistories lRetValue = m_FactorySecurity.CreateRegisterredApplicationHistories();

            if (lRetValue != null)
            {
                lRetValue.Init(root, Parent);
                m_ObjectCountSecurity++;
            }

            return lRetValue;
        }

        /// <summary>
        /// Keyed lookup-or-build for RegisterredRolePermission through the security factory.
        /// </summary>
        internal
            RegisterredRolePermission CreateRegisterredRolePermission(
            Guid ID,
                DataCollectionBase<RegisterredRolePermission> Parent, bool ReadOnly)
        {
            RegisterredRolePermission lRetValue = (RegisterredRolePermission)m_Root.Cache.GetObject(ID);
            if (lRetValue == null)
            {
                lRetValue = m_FactorySecurity.CreateRegisterredRolePermission(Parent, ReadOnly);
                if (lRetValue != null)
                {
                    m_ObjectCountSecurity++;
                    lRetValue.Root(m_Root);
                    lRetValue.Identification(ID);
                    m_Root.Cache.AddObject(lRetValue);
                }
            }
            return lRetValue;
        }

        /// <summary>
        /// Role-permission container. It gets a new identity and a cache entry on every call.
        /// </summary>
        internal
            RegisterredRolePermissions CreateRegisterredRolePermissions(
                DataObjectBase Parent, bool ReadOnly)
        {
            RegisterredRolePermissions lRetValue = m_FactorySecurity.CreateRegisterredRolePermissions(Parent, ReadOnly);
            if (lRetValue != null)
            {
                m_ObjectCountSecurity++;
                lRetValue.Root(m_Root);
                lRetValue.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(lRetValue);
            }
            return lRetValue;
        }

        /// <summary>
        /// Role-permission history. It has SetRoot with the caller's root, no ID and no cache
        /// entry.
        /// </summary>
        internal
            RegisterredRolePermissionHistory CreateRegisterredRolePermissionHistory(
                Root root,
            DataObjectBase Parent)
        {
            RegisterredRolePermissionHistory lRetValue = m_FactorySecurity.CreateRegisterredRolePermissionHistory(Parent);

            if (lRetValue != null)
            {
                lRetValue.SetRoot(root);
                m_ObjectCountSecurity++;
            }

            return lRetValue;
        }


        /// <summary>
        /// Role-permission history list, initialised with root and parent and counted as security.
        /// </summary>
        internal RegisterredRolePermissionHistories CreateRegisterredRolePermissionHistories(Root root, DataObjectBase Parent)
        {
            RegisterredRolePermissionHistories lRetValue = m_FactorySecurity.CreateRegisterredRolePermissionHistories();

            if (lRetValue != null)
            {
                lRetValue.Init(root, Parent);
                m_ObjectCountSecurity++;
            }

            return lRetValue;
        }

        /// <summary>
        /// Reporting takes an extra idType that goes to the factory only on a cache miss. A cached
        /// Reporting is returned even when idType differs from the one it was built with.
        /// </summary>
        internal
            Reporting CreateReporting(
            Guid ID,
            Guid idType,
            DataCollectionBase<Reporting> Parent,
            bool ReadOnly)
        {
            Reporting lRetValue = (Reporting)m_Root.Cache.GetObject(ID);
            if (lRetValue == null)
            {
                // The factory's parameter order is Parent, idType, ReadOnly, unlike this method's
                // ID, idType, Parent, ReadOnly.
                lRetValue = m_FactoryReporting.CreateReporting(Parent, idType, ReadOnly);
                if (lRetValue != null)
                {
                    // Counted in m_ObjectCountReporting, the same counter shared by the task-user
                    // and folder role objects built through m_FactoryReporting.
                    m_ObjectCountReporting++;
                    lRetValue.Root(m_Root);
                    lRetValue.Identification(ID);
                    m_Root.Cache.AddObject(lRetValue);
                }
            }
            return lRetValue;
        }


        /// <summary>
        /// Reporting container. It is always created, gets a random Guid and is cached, without any
        /// type Guid.
        /// </summary>
        internal
            Reportings CreateReportings(
                DataObjectBase Parent, 
                bool ReadOnly)
        {
            Reportings lRetValue = m_FactoryReporting.CreateReportings(Parent, ReadOnly);
            if (lRetValue != null)
            {
                m_ObjectCountReporting++;
                lRetValue.Root(m_Root);
                lRetValue.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(lRetValue);
            }
            return lRetValue;
        }

        /// <summary>
        /// Reporting history. It takes the caller's root and is counted, with no ID or cache entry.
        /// </summary>
        internal
            ReportingHistory CreateReportingHistory(
                Root root,
            DataObjectBase Parent)
        {
            ReportingHistory lRetValue = m_FactoryReporting.CreateReportingHistory(Parent);

            if (lRetValue != null)
            {
                lRetValue.SetRoot(root);
                m_ObjectCountReporting++;
            }

            return lRetValue;
        }


        /// <summary>
        /// Reporting history list. A parameterless factory call is followed by Init with root and
        /// parent.
        /// </summary>
        internal ReportingHistories CreateReportingHistories(Root root, DataObjectBase Parent)
        {
            ReportingHistories lRetValue = m_FactoryReporting.CreateReportingHistories();

            if (lRetValue != null)
            {
                lRetValue.Init(root, Parent);
                m_ObjectCountReporting++;
            }

            return lRetValue;
        }

        /// <summary>
        /// Keyed lookup-or-build for ReportingAlias through the reporting factory; a cache hit
        /// returns without counting.
        /// </summary>
        internal
            ReportingAlias CreateReportingAlias(
            Guid ID,
                DataCollectionBase<ReportingAlias> Parent, bool ReadOnly)
        {
            ReportingAlias lRetValue = (ReportingAlias)m_Root.Cache.GetObject(ID);
            if (lRetValue == null)
            {
                lRetValue = m_FactoryReporting.CreateReportingAlias(Parent, ReadOnly);
                if (lRetValue != null)
                {
                    m_ObjectCountReporting++;
                    lRetValue.Root(m_Root);
                    lRetValue.Identification(ID);
                    m_Root.Cache.AddObject(lRetValue);
                }
            }
            return lRetValue;
        }

        /// <summary>
        /// Alias container. It is always new, randomly identified and registered in the cache.
        /// </summary>
        internal
            ReportingAliass CreateReportingAliass(
                DataObjectBase Parent, bool ReadOnly)
        {
            ReportingAliass lRetValue = m_FactoryReporting.CreateReportingAliass(Parent, ReadOnly);
            if (lRetValue != null)
            {
                m_ObjectCountReporting++;
                lRetValue.Root(m_Root);
                lRetValue.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(lRetValue);
            }
            return lRetValue;
        }

        /// <summary>
        /// Alias history. SetRoot uses the caller's root before the reporting counter rises.
        /// </summary>
        internal
            ReportingAliasHistory CreateReportingAliasHistory(
                Root root,
            DataObjectBase Parent)
        {
            ReportingAliasHistory lRetValue = m_FactoryReporting.CreateReportingAliasHistory(Parent);

            if (lRetValue != null)
            {
                lRetValue.SetRoot(root);
                m_ObjectCountReporting++;
            }

            return lRetValue;
        }


        /// <summary>
        /// Alias history list, initialised with root and parent and counted only when non-null.
        /// </summary>
        internal ReportingAliasHistories CreateReportingAliasHistories(Root root, DataObjectBase Parent)
        {
            ReportingAliasHistories lRetValue = m_FactoryReporting.CreateReportingAliasHistories();

            if (lRetValue != null)
            {
                lRetValue.Init(root, Parent);
                m_ObjectCountReporting++;
            }

            return lRetValue;
        }

        /// <summary>
        /// ReportingBook is built by m_FactoryReportingBook and counted in
        /// m_ObjectCountReportingBook. Like Reporting, it forwards a type Guid only when the cache
        /// lookup misses.
        /// </summary>
        internal
            ReportingBook CreateReportingBook(
            Guid ID,
            Guid idIDReportingBookType,
            DataCollectionBase<ReportingBook> Parent,
            bool ReadOnly)
        {
            ReportingBook lRetValue = (ReportingBook)m_Root.Cache.GetObject(ID);
            if (lRetValue == null)
            {
                // The type Guid sits between Parent and ReadOnly in the factory call.
                lRetValue = m_FactoryReportingBook.CreateReportingBook(Parent, idIDReportingBookType, ReadOnly);
                if (lRetValue != null)
                {
                    m_ObjectCountReportingBook++;
                    lRetValue.Root(m_Root);
                    lRetValue.Identification(ID);
                    m_Root.Cache.AddObject(lRetValue);
                }
            }
            return lRetValue;
        }


        /// <summary>
        /// Book container. It is always built, gets a fresh Guid and is cached under the
        /// reporting-book counter.
        /// </summary>
        internal
            ReportingBooks CreateReportingBooks(
                DataObjectBase Parent, bool ReadOnly)
        {
            ReportingBooks lRetValue = m_FactoryReportingBook.CreateReportingBooks(Parent, ReadOnly);
            if (lRetValue != null)
            {
                m_ObjectCountReportingBook++;
                lRetValue.Root(m_Root);
                lRetValue.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(lRetValue);
            }
            return lRetValue;
        }

        /// <summary>
        /// Book history. It has the caller's root, no ID and no cache entry.
        /// </summary>
        internal
            ReportingBookHistory CreateReportingBookHistory(
                Root root,
            DataObjectBase Parent)
        {
            ReportingBookHistory lRetValue = m_FactoryReportingBook.CreateReportingBookHistory(Parent);

            if (lRetValue != null)
            {
                lRetValue.SetRoot(root);
                m_ObjectCountReportingBook++;
            }

            return lRetValue;
        }


        /// <summary>
        /// Book history list, initialised with root and parent and counted in
        /// m_ObjectCountReportingBook.
        /// </summary>
        internal ReportingBookHistories CreateReportingBookHistories(Root root, DataObjectBase Parent)
        {
            ReportingBookHistories lRetValue = m_FactoryReportingBook.CreateReportingBookHistories();

            if (lRetValue != null)
            {
                lRetValue.Init(root, Parent);
                m_ObjectCountReportingBook++;
            }

            return lRetValue;
        }


        /// <summary>
        /// Keyed lookup-or-build for ReportingBookFolder with a folder type Guid. A hit ignores
        /// that type Guid and returns the cached folder.
        /// </summary>
        internal
            ReportingBookFolder CreateReportingBookFolder(
            Guid ID,
            Guid idIDReportingBookFolderType,
            DataCollectionBase<ReportingBookFolder> Parent,
            bool ReadOnly)
        {
            ReportingBookFolder lRetValue = (ReportingBookFolder)m_Root.Cache.GetObject(ID);
            if (lRetValue == null)
            {
                // The folder type Guid is forwarded between Parent and ReadOnly, the same way as
                // for ReportingBook.
                lRetValue = m_FactoryReportingBook.CreateReportingBookFolder(Parent, idIDReportingBookFolderType, ReadOnly);
                if (lRetValue != null)
                {
                    m_ObjectCountReportingBook++;
                    lRetValue.Root(m_Root);
                    lRetValue.Identification(ID);
                    m_Root.Cache.AddObject(lRetValue);
                }
            }
            return lRetValue;
        }


        /// <summary>
        /// Folder container. It is always new, identified by Guid.NewGuid and cached.
        /// </summary>
        internal
            ReportingBookFolders CreateReportingBookFolders(
                DataObjectBase Parent, bool ReadOnly)
        {
            ReportingBookFolders lRetValue = m_FactoryReportingBook.CreateReportingBookFolders(Parent, ReadOnly);
            if (lRetValue != null)
            {
                m_ObjectCountReportingBook++;
                lRetValue.Root(m_Root);
                lRetValue.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(lRetValue);
            }
            return lRetValue;
        }

        /// <summary>
        /// Folder history. It is attached to the caller's root and counted as reporting-book.
        /// </summary>
        internal
            ReportingBookFolderHistory CreateReportingBookFolderHistory(
                Root root,
            DataObjectBase Parent)
        {
            ReportingBookFolderHistory lRetValue = m_FactoryReportingBook.CreateReportingBookFolderHistory(Parent);

            if (lRetValue != null)
            {
                lRetValue.SetRoot(root);
                m_ObjectCountReportingBook++;
            }

            return lRetValue;
        }


        /// <summary>
        /// Folder history list. Init receives root and parent; a null list skips the count.
        /// </summary>
        internal ReportingBookFolderHistories CreateReportingBookFolderHistories(Root root, DataObjectBase Parent)
        {
            ReportingBookFolderHistories lRetValue = m_FactoryReportingBook.CreateReportingBookFolderHistories();

            if (lRetValue != null)
            {
                lRetValue.Init(root, Parent);
                m_ObjectCountReportingBook++;
            }

            return lRetValue;
        }

        /// <summary>
        /// Built by m_FactoryReporting and counted in m_ObjectCountReporting, not by the
        /// reporting-book factory that builds folders. Otherwise it follows the keyed
        /// lookup-or-build path.
        /// </summary>
        internal
            ReportingBookFolderRolePermission CreateReportingBookFolderRolePermission(
            Guid ID,
                DataCollectionBase<ReportingBookFolderRolePermission> Parent, bool ReadOnly)
        {
            ReportingBookFolderRolePermission lRetValue = (ReportingBookFolderRolePermission)m_Root.Cache.GetObject(ID);
            if (lRetValue == null)
            {
                lRetValue = m_FactoryReporting.CreateReportingBookFolderRolePermission(Parent, ReadOnly);
                if (lRetValue != null)
                {
                    m_ObjectCountReporting++;
                    lRetValue.Root(m_Root);
                    lRetValue.Identification(ID);
                    m_Root.Cache.AddObject(lRetValue);
                }
            }
            return lRetValue;
        }

        /// <summary>
        /// Folder role-permission container from the reporting factory. Each call creates and
        /// caches another one.
        /// </summary>
        internal
            ReportingBookFolderRolePermissions CreateReportingBookFolderRolePermissions(
                DataObjectBase Parent, bool ReadOnly)
        {
            ReportingBookFolderRolePermissions lRetValue = m_FactoryReporting.CreateReportingBookFolderRolePermissions(Parent, ReadOnly);
            if (lRetValue != null)
            {
                m_ObjectCountReporting++;
                lRetValue.Root(m_Root);
                lRetValue.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(lRetValue);
            }
            return lRetValue;
        }

        /// <summary>
        /// Folder role-permission history. It gets the caller's root and a reporting count, but no
        /// cache entry.
        /// </summary>
        internal
            ReportingBookFolderRolePermissionHistory CreateReportingBookFolderRolePermissionHistory(
                Root root,
            DataObjectBase Parent)
        {
            ReportingBookFolderRolePermissionHistory lRetValue = m_FactoryReporting.CreateReportingBookFolderRolePermissionHistory(Parent);

            if (lRetValue != null)
            {
                lRetValue.SetRoot(root);
                m_ObjectCountReporting++;
            }

            return lRetValue;
        }


        /// <summary>
        /// Folder role-permission history list, initialised with root and parent and counted as
        /// reporting.
        /// </summary>
        internal ReportingBookFolderRolePermissionHistories CreateReportingBookFolderRolePermissionHistories(Root root, DataObjectBase Parent)
        {
            ReportingBookFolderRolePermissionHistories lRetValue = m_FactoryReporting.CreateReportingBookFolderRolePermissionHistories();

            if (lRetValue != null)
            {
                lRetValue.Init(root, Parent);
                m_ObjectCountReporting++;
            }

            return lRetValue;
        }

        /// <summary>
        /// Keyed lookup-or-build for ReportingBookFolderRoleSetting, again through
        /// m_FactoryReporting and its counter.
        /// </summary>
        internal
            ReportingBookFolderRoleSetting CreateReportingBookFolderRoleSetting(
            Guid ID,
                DataCollectionBase<ReportingBookFolderRoleSetting> Parent, bool ReadOnly)
        {
            ReportingBookFolderRoleSetting lRetValue = (ReportingBookFolderRoleSetting)m_Root.Cache.GetObject(ID);
            if (lRetValue == null)
            {
                lRetValue = m_FactoryReporting.CreateReportingBookFolderRoleSetting(Parent, ReadOnly);
                if (lRetValue != null)
                {
                    m_ObjectCountReporting++;
                    lRetValue.Root(m_Root);
                    lRetValue.Identification(ID);
                    m_Root.Cache.AddObject(lRetValue);
                }
            }
            return lRetValue;
        }

        /// <summary>
        /// Folder role-setting container. It is always built with a random Guid and added to the
        /// cache.
        /// </summary>
        internal
            ReportingBookFolderRoleSettings CreateReportingBookFolderRoleSettings(
                DataObjectBase Parent, bool ReadOnly)
        {
            ReportingBookFolderRoleSettings lRetValue = m_FactoryReporting.CreateReportingBookFolderRoleSettings(Parent, ReadOnly);
            if (lRetValue != null)
            {
                m_ObjectCountReporting++;
                lRetValue.Root(m_Root);
                lRetValue.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(lRetValue);
            }
            return lRetValue;
        }

        /// <summary>
        /// Folder role-setting history. SetRoot uses the caller's root, then the reporting counter
        /// rises. Unlike the other areas, no matching history-list method is defined for this type
        /// here.
        /// </summary>
        internal
            ReportingBookFolderRoleSettingHistory CreateReportingBookFolderRoleSettingHistory(
                Root root,
            DataObjectBase Parent)
        {
            ReportingBookFolderRoleSettingHistory lRetValue = m_FactoryReporting.CreateReportingBookFolderRoleSettingHistory(Parent);

            if (lRetValue != null)
            {
                lRetValue.SetRoot(root);
                m_ObjectCountReporting++;
            }

            return lRetValue;
        }

    }
}

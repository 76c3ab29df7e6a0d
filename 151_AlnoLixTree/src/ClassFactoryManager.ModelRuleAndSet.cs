/*
 * Creates the role, rule, script, set, SQL list, stored procedure, subcube, table, user and view
 * objects of the tree by handing construction to one of two factories and then wiring the result
 * into the shared tree state. Role and user types come from m_FactoryProject and raise
 * m_ObjectCountProject; every other type here comes from m_FactoryModelling and raises
 * m_ObjectCountModelling. Single objects requested by ID are looked up in m_Root.Cache first. Only
 * on a miss are they built, rooted to m_Root, stamped with that ID and cached. Collections get a
 * fresh Guid and are cached on every call that yields an object. History objects and history lists
 * skip the cache and take the root passed in rather than m_Root, and a null factory result is
 * handed straight back with no counting, rooting or caching.
 */
using System;

namespace AlnoLix.Tree
{
    public sealed partial class ClassFactoryManager
    {
        /// <summary>
        /// Builds the role history list through a parameterless factory call and only afterwards
        /// gives it root and Parent through Init, whereas single history objects receive Parent
        /// from the factory itself. No ID is assigned and the cache is not touched. Two calls with
        /// the same Parent therefore go to the factory twice, each non-null list adding one to
        /// m_ObjectCountProject.
        /// </summary>
        internal ModelRoleHistories CreateModelRoleHistories(Root root, DataObjectBase Parent)
        {
            ModelRoleHistories result = m_FactoryProject.CreateModelRoleHistories();
            if (result != null)
            {
                // Init and the count run only for a non-null list; when the project factory
                // returns null the caller receives null and m_ObjectCountProject keeps its value.
                result.Init(root, Parent);
                m_ObjectCountProject++;
            }

            return result;
        }
        /// <summary>
        /// Returns the authorization object already cached under ID when there is one; otherwise it
        /// builds, counts, roots, identifies and caches a new one. On a hit Parent and ReadOnly are
        /// not used and no counter moves, so the counter reflects objects built rather than calls
        /// made: two requests for the same ID give one instance and one increment.
        /// </summary>
        internal ModelRoleAuthorizationObject CreateModelRoleAuthorizationObject(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // The explicit cast lets a null lookup result through as null. If the cache holds an
            // object of another type under this ID, the cast throws InvalidCastException and no
            // new object is built.
            ModelRoleAuthorizationObject result = (ModelRoleAuthorizationObject)m_Root.Cache.GetObject(ID);
            if (result == null)
            {
                result = m_FactoryProject.CreateModelRoleAuthorizationObject(Parent, ReadOnly);
                if (result != null)
                {
                    // Counting sits inside the null check, so a factory that yields nothing leaves
                    // m_ObjectCountProject unchanged.
                    m_ObjectCountProject++;

                    // The object is tied to the manager's own m_Root; this method has no root
                    // parameter, unlike the history factories further down.
                    result.Root(m_Root);

                    result.Identification(ID);

                    // AddObject is given no separate key, so the caller's ID is stamped on the
                    // object before it is cached, matching the GetObject(ID) lookup at the top of
                    // the method.
                    m_Root.Cache.AddObject(result);
                }
            }

            return result;
        }
        /// <summary>
        /// Unlike the single-object methods, this collection factory never consults the cache
        /// first, so each call goes to the project factory. Three calls with the same Parent that
        /// each get a new object from the factory give three collections, three Guids, three
        /// AddObject calls and m_ObjectCountProject raised by three.
        /// </summary>
        internal ModelRoleAuthorizationObjects CreateModelRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
        {
            ModelRoleAuthorizationObjects result = m_FactoryProject.CreateModelRoleAuthorizationObjects(Parent, ReadOnly);
            if (result != null)
            {
                m_ObjectCountProject++;

                result.Root(m_Root);

                // The caller supplies no ID, so Guid.NewGuid provides a fresh random identifier on
                // each call before the collection is added to m_Root.Cache.
                result.Identification(System.Guid.NewGuid());

                m_Root.Cache.AddObject(result);
            }

            return result;
        }
        /// <summary>
        /// Single history entries receive Parent from the factory and the caller's root through
        /// SetRoot, not m_Root through Root. No ID is set and nothing is cached, so there is no
        /// lookup that could hand back an earlier history object.
        /// </summary>
        internal ModelRoleAuthorizationObjectHistory CreateModelRoleAuthorizationObjectHistory(Root root, DataObjectBase Parent)
        {
            ModelRoleAuthorizationObjectHistory result = m_FactoryProject.CreateModelRoleAuthorizationObjectHistory(Parent);
            if (result != null)
            {
                // root comes from the caller and may be a different Root from m_Root; nothing here
                // compares the two.
                result.SetRoot(root);
                m_ObjectCountProject++;
            }

            return result;
        }
        /// <summary>
        /// Follows the same sequence as the role history list: a parameterless project factory
        /// call, Init with root and Parent, and one project count per non-null list.
        /// </summary>
        internal ModelRoleAuthorizationObjectHistories CreateModelRoleAuthorizationObjectHistories(Root root, DataObjectBase Parent)
        {
            ModelRoleAuthorizationObjectHistories result = m_FactoryProject.CreateModelRoleAuthorizationObjectHistories();
            if (result != null)
            {
                // The factory call above takes no arguments, so Init is the only step that hands
                // this list its root and Parent.
                result.Init(root, Parent);
                m_ObjectCountProject++;
            }

            return result;
        }
        /// <summary>
        /// Cache-first lookup keyed by ID. With an empty cache, CreateModelRolePermission(g, p,
        /// true) builds an object, counts it, roots it to m_Root, stamps g and caches it. A
        /// following CreateModelRolePermission(g, q, false) returns that same instance, built from
        /// whatever Parent and ReadOnly the first call passed, because the hit path never reads
        /// them.
        /// </summary>
        internal ModelRolePermission CreateModelRolePermission(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelRolePermission result = (ModelRolePermission)m_Root.Cache.GetObject(ID);
            if (result == null)
            {
                // Parent and ReadOnly reach the factory only on this miss branch.
                result = m_FactoryProject.CreateModelRolePermission(Parent, ReadOnly);
                if (result != null)
                {
                    m_ObjectCountProject++;

                    result.Root(m_Root);

                    result.Identification(ID);

                    m_Root.Cache.AddObject(result);
                }
            }

            return result;
        }
        /// <summary>
        /// Each call goes straight to the project factory for a new permission collection; there is
        /// no ID parameter and therefore nothing to look up beforehand.
        /// </summary>
        internal ModelRolePermissions CreateModelRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            ModelRolePermissions result = m_FactoryProject.CreateModelRolePermissions(Parent, ReadOnly);
            if (result != null)
            {
                m_ObjectCountProject++;

                // Root is attached before Identification and AddObject, the same order as in every
                // cached method here, so an object is rooted and identified by the time it enters
                // the cache.
                result.Root(m_Root);

                result.Identification(System.Guid.NewGuid());

                m_Root.Cache.AddObject(result);
            }

            return result;
        }
        /// <summary>
        /// Permission history entries follow the history pattern: Parent goes to the factory, the
        /// caller's root goes through SetRoot, there is one project count, and no ID or caching.
        /// </summary>
        internal ModelRolePermissionHistory CreateModelRolePermissionHistory(Root root, DataObjectBase Parent)
        {
            ModelRolePermissionHistory result = m_FactoryProject.CreateModelRolePermissionHistory(Parent);
            if (result != null)
            {
                result.SetRoot(root);
                m_ObjectCountProject++;
            }

            return result;
        }
        /// <summary>
        /// The history list's only setup is Init(root, Parent); a null from the factory skips it
        /// along with the count.
        /// </summary>
        internal ModelRolePermissionHistories CreateModelRolePermissionHistories(Root root, DataObjectBase Parent)
        {
            ModelRolePermissionHistories result = m_FactoryProject.CreateModelRolePermissionHistories();
            if (result != null)
            {
                result.Init(root, Parent);
                m_ObjectCountProject++;
            }

            return result;
        }
        /// <summary>
        /// Role settings are cached by ID like the other role objects. If the factory returns null
        /// nothing is stored, so a later call with the same ID misses again and asks the factory
        /// once more rather than finding a cached null.
        /// </summary>
        internal ModelRoleSetting CreateModelRoleSetting(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelRoleSetting result = (ModelRoleSetting)m_Root.Cache.GetObject(ID);
            if (result == null)
            {
                result = m_FactoryProject.CreateModelRoleSetting(Parent, ReadOnly);
                if (result != null)
                {
                    m_ObjectCountProject++;

                    result.Root(m_Root);

                    result.Identification(ID);

                    // Caching happens last, after the count and the root and ID assignments, and
                    // only for a non-null result.
                    m_Root.Cache.AddObject(result);
                }
            }

            return result;
        }
        /// <summary>
        /// The parameter types show the pairing: single objects take a DataCollectionBase as
        /// Parent, while collections such as this one take a DataObjectBase.
        /// </summary>
        internal ModelRoleSettings CreateModelRoleSettings(DataObjectBase Parent, bool ReadOnly)
        {
            ModelRoleSettings result = m_FactoryProject.CreateModelRoleSettings(Parent, ReadOnly);
            if (result != null)
            {
                m_ObjectCountProject++;

                result.Root(m_Root);

                result.Identification(System.Guid.NewGuid());

                m_Root.Cache.AddObject(result);
            }

            return result;
        }
        /// <summary>
        /// Uses SetRoot with the passed root, in contrast to the Root(m_Root) call that the cached
        /// settings receive.
        /// </summary>
        internal ModelRoleSettingHistory CreateModelRoleSettingHistory(Root root, DataObjectBase Parent)
        {
            ModelRoleSettingHistory result = m_FactoryProject.CreateModelRoleSettingHistory(Parent);
            if (result != null)
            {
                result.SetRoot(root);
                m_ObjectCountProject++;
            }

            return result;
        }
        /// <summary>
        /// History lists have no ReadOnly argument; the project factory receives no inputs, and
        /// Init supplies root and Parent.
        /// </summary>
        internal ModelRoleSettingHistories CreateModelRoleSettingHistories(Root root, DataObjectBase Parent)
        {
            ModelRoleSettingHistories result = m_FactoryProject.CreateModelRoleSettingHistories();
            if (result != null)
            {
                result.Init(root, Parent);
                m_ObjectCountProject++;
            }

            return result;
        }
        /// <summary>
        /// First of the types built by m_FactoryModelling. From here through ModelTable, and again
        /// for ModelView, each creation raises m_ObjectCountModelling instead of
        /// m_ObjectCountProject, so each successful build here moves exactly one of the two
        /// counters.
        /// </summary>
        internal ModelRule CreateModelRule(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // A hit returns the cached rule untouched: no counter increment, no re-rooting and no
            // new Identification.
            ModelRule result = (ModelRule)m_Root.Cache.GetObject(ID);
            if (result == null)
            {
                result = m_FactoryModelling.CreateModelRule(Parent, ReadOnly);
                if (result != null)
                {
                    // With m_ObjectCountModelling at 10, a miss that builds a rule makes it 11. A
                    // later call with the same ID hits the cache and leaves it at 11.
                    m_ObjectCountModelling++;

                    result.Root(m_Root);

                    result.Identification(ID);

                    m_Root.Cache.AddObject(result);
                }
            }

            return result;
        }
        /// <summary>
        /// Each call builds a new rule collection, stamps it with a new Guid and caches it; with no
        /// lookup, earlier collections for the same Parent are not returned.
        /// </summary>
        internal ModelRules CreateModelRules(DataObjectBase Parent, bool ReadOnly)
        {
            ModelRules result = m_FactoryModelling.CreateModelRules(Parent, ReadOnly);
            if (result != null)
            {
                m_ObjectCountModelling++;

                result.Root(m_Root);

                result.Identification(System.Guid.NewGuid());

                m_Root.Cache.AddObject(result);
            }

            return result;
        }
        /// <summary>
        /// Rule history entries get the caller's root, not m_Root, and are counted under the
        /// modelling counter.
        /// </summary>
        internal ModelRuleHistory CreateModelRuleHistory(Root root, DataObjectBase Parent)
        {
            ModelRuleHistory result = m_FactoryModelling.CreateModelRuleHistory(Parent);
            if (result != null)
            {
                result.SetRoot(root);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// The modelling factory builds the rule history list without arguments; Init then supplies
        /// root and Parent, and nothing is cached.
        /// </summary>
        internal ModelRuleHistories CreateModelRuleHistories(Root root, DataObjectBase Parent)
        {
            ModelRuleHistories result = m_FactoryModelling.CreateModelRuleHistories();
            if (result != null)
            {
                result.Init(root, Parent);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// Rule groups follow the cache-first pattern. A hit returns the stored ModelRuleGroup, and
        /// a miss builds one through the modelling factory with Parent and ReadOnly and caches it
        /// under ID.
        /// </summary>
        internal ModelRuleGroup CreateModelRuleGroup(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelRuleGroup result = (ModelRuleGroup)m_Root.Cache.GetObject(ID);
            if (result == null)
            {
                result = m_FactoryModelling.CreateModelRuleGroup(Parent, ReadOnly);
                if (result != null)
                {
                    m_ObjectCountModelling++;

                    result.Root(m_Root);

                    result.Identification(ID);

                    m_Root.Cache.AddObject(result);
                }
            }

            return result;
        }
        /// <summary>
        /// The rule group collection gets a fresh Guid and a cache entry on each call that yields
        /// an object.
        /// </summary>
        internal ModelRuleGroups CreateModelRuleGroups(DataObjectBase Parent, bool ReadOnly)
        {
            ModelRuleGroups result = m_FactoryModelling.CreateModelRuleGroups(Parent, ReadOnly);
            if (result != null)
            {
                m_ObjectCountModelling++;

                result.Root(m_Root);

                result.Identification(System.Guid.NewGuid());

                m_Root.Cache.AddObject(result);
            }

            return result;
        }
        /// <summary>
        /// Passes Parent to the factory and root to SetRoot, then counts; no identity is given.
        /// </summary>
        internal ModelRuleGroupHistory CreateModelRuleGroupHistory(Root root, DataObjectBase Parent)
        {
            ModelRuleGroupHistory result = m_FactoryModelling.CreateModelRuleGroupHistory(Parent);
            if (result != null)
            {
                result.SetRoot(root);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// Init(root, Parent) runs only when the modelling factory returns a list.
        /// </summary>
        internal ModelRuleGroupHistories CreateModelRuleGroupHistories(Root root, DataObjectBase Parent)
        {
            ModelRuleGroupHistories result = m_FactoryModelling.CreateModelRuleGroupHistories();
            if (result != null)
            {
                result.Init(root, Parent);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// Rule parameters are looked up by ID before any construction. If the cache entry under ID
        /// is of a different type, the cast throws rather than building a parameter.
        /// </summary>
        internal ModelRuleParameter CreateModelRuleParameter(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelRuleParameter result = (ModelRuleParameter)m_Root.Cache.GetObject(ID);
            if (result == null)
            {
                result = m_FactoryModelling.CreateModelRuleParameter(Parent, ReadOnly);
                if (result != null)
                {
                    m_ObjectCountModelling++;

                    result.Root(m_Root);

                    result.Identification(ID);

                    m_Root.Cache.AddObject(result);
                }
            }

            return result;
        }
        /// <summary>
        /// Builds the collection of rule parameters in this order: factory, count, Root(m_Root),
        /// new Guid, then AddObject.
        /// </summary>
        internal ModelRuleParameters CreateModelRuleParameters(DataObjectBase Parent, bool ReadOnly)
        {
            ModelRuleParameters result = m_FactoryModelling.CreateModelRuleParameters(Parent, ReadOnly);
            if (result != null)
            {
                m_ObjectCountModelling++;

                result.Root(m_Root);

                result.Identification(System.Guid.NewGuid());

                m_Root.Cache.AddObject(result);
            }

            return result;
        }
        /// <summary>
        /// Rule parameter history entries are not identified or cached; only SetRoot and the count
        /// follow a non-null factory result.
        /// </summary>
        internal ModelRuleParameterHistory CreateModelRuleParameterHistory(Root root, DataObjectBase Parent)
        {
            ModelRuleParameterHistory result = m_FactoryModelling.CreateModelRuleParameterHistory(Parent);
            if (result != null)
            {
                result.SetRoot(root);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// Uses the same history list pattern as the other modelling types, counted under
        /// m_ObjectCountModelling.
        /// </summary>
        internal ModelRuleParameterHistories CreateModelRuleParameterHistories(Root root, DataObjectBase Parent)
        {
            ModelRuleParameterHistories result = m_FactoryModelling.CreateModelRuleParameterHistories();
            if (result != null)
            {
                result.Init(root, Parent);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// Scripts are served from the cache by ID. Only a miss reaches the modelling factory, and
        /// only a non-null result is counted and cached.
        /// </summary>
        internal ModelScript CreateModelScript(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelScript result = (ModelScript)m_Root.Cache.GetObject(ID);
            if (result == null)
            {
                result = m_FactoryModelling.CreateModelScript(Parent, ReadOnly);
                if (result != null)
                {
                    m_ObjectCountModelling++;

                    result.Root(m_Root);

                    result.Identification(ID);

                    m_Root.Cache.AddObject(result);
                }
            }

            return result;
        }
        /// <summary>
        /// Each call produces a new script collection with its own Guid, so calling it twice for
        /// the same Parent adds two cache entries.
        /// </summary>
        internal ModelScripts CreateModelScripts(DataObjectBase Parent, bool ReadOnly)
        {
            ModelScripts result = m_FactoryModelling.CreateModelScripts(Parent, ReadOnly);
            if (result != null)
            {
                m_ObjectCountModelling++;

                result.Root(m_Root);

                result.Identification(System.Guid.NewGuid());

                m_Root.Cache.AddObject(result);
            }

            return result;
        }
        /// <summary>
        /// The root argument, not m_Root, is attached to the script history entry.
        /// </summary>
        internal ModelScriptHistory CreateModelScriptHistory(Root root, DataObjectBase Parent)
        {
            ModelScriptHistory result = m_FactoryModelling.CreateModelScriptHistory(Parent);
            if (result != null)
            {
                result.SetRoot(root);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// Script history lists take root and Parent through Init rather than from the factory.
        /// </summary>
        internal ModelScriptHistories CreateModelScriptHistories(Root root, DataObjectBase Parent)
        {
            ModelScriptHistories result = m_FactoryModelling.CreateModelScriptHistories();
            if (result != null)
            {
                result.Init(root, Parent);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// Script parameters are keyed by ID. The first request with an ID builds the object, and
        /// later requests with that ID return the cached object regardless of their Parent.
        /// </summary>
        internal ModelScriptParameter CreateModelScriptParameter(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelScriptParameter result = (ModelScriptParameter)m_Root.Cache.GetObject(ID);
            if (result == null)
            {
                result = m_FactoryModelling.CreateModelScriptParameter(Parent, ReadOnly);
                if (result != null)
                {
                    m_ObjectCountModelling++;

                    result.Root(m_Root);

                    result.Identification(ID);

                    m_Root.Cache.AddObject(result);
                }
            }

            return result;
        }
        /// <summary>
        /// Builds and caches a script parameter collection under a new Guid.
        /// </summary>
        internal ModelScriptParameters CreateModelScriptParameters(DataObjectBase Parent, bool ReadOnly)
        {
            ModelScriptParameters result = m_FactoryModelling.CreateModelScriptParameters(Parent, ReadOnly);
            if (result != null)
            {
                m_ObjectCountModelling++;

                result.Root(m_Root);

                result.Identification(System.Guid.NewGuid());

                m_Root.Cache.AddObject(result);
            }

            return result;
        }
        /// <summary>
        /// Creates a history entry for a script parameter: factory with Parent, SetRoot with root,
        /// then the count.
        /// </summary>
        internal ModelScriptParameterHistory CreateModelScriptParameterHistory(Root root, DataObjectBase Parent)
        {
            ModelScriptParameterHistory result = m_FactoryModelling.CreateModelScriptParameterHistory(Parent);
            if (result != null)
            {
                result.SetRoot(root);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// Creates the history list for script parameters, initialised after a parameterless
        /// factory call.
        /// </summary>
        internal ModelScriptParameterHistories CreateModelScriptParameterHistories(Root root, DataObjectBase Parent)
        {
            ModelScriptParameterHistories result = m_FactoryModelling.CreateModelScriptParameterHistories();
            if (result != null)
            {
                result.Init(root, Parent);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// Model sets are returned from the cache when present. A miss creates one, counts it under
        /// the modelling counter, roots it to m_Root, identifies it with ID and caches it.
        /// </summary>
        internal ModelSet CreateModelSet(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelSet result = (ModelSet)m_Root.Cache.GetObject(ID);
            if (result == null)
            {
                result = m_FactoryModelling.CreateModelSet(Parent, ReadOnly);
                if (result != null)
                {
                    m_ObjectCountModelling++;

                    result.Root(m_Root);

                    result.Identification(ID);

                    m_Root.Cache.AddObject(result);
                }
            }

            return result;
        }
        /// <summary>
        /// Set collections never reuse an earlier instance through this method; each call that
        /// yields an object caches it under a fresh Guid.
        /// </summary>
        internal ModelSets CreateModelSets(DataObjectBase Parent, bool ReadOnly)
        {
            ModelSets result = m_FactoryModelling.CreateModelSets(Parent, ReadOnly);
            if (result != null)
            {
                m_ObjectCountModelling++;

                result.Root(m_Root);

                result.Identification(System.Guid.NewGuid());

                m_Root.Cache.AddObject(result);
            }

            return result;
        }
        /// <summary>
        /// Set history entries skip identification and caching.
        /// </summary>
        internal ModelSetHistory CreateModelSetHistory(Root root, DataObjectBase Parent)
        {
            ModelSetHistory result = m_FactoryModelling.CreateModelSetHistory(Parent);
            if (result != null)
            {
                result.SetRoot(root);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// Set history lists are counted once per non-null result, and Init supplies root and
        /// Parent.
        /// </summary>
        internal ModelSetHistories CreateModelSetHistories(Root root, DataObjectBase Parent)
        {
            ModelSetHistories result = m_FactoryModelling.CreateModelSetHistories();
            if (result != null)
            {
                result.Init(root, Parent);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// Set members follow the ID-keyed cache pattern; a null from the factory returns null and
        /// caches nothing.
        /// </summary>
        internal ModelSetMember CreateModelSetMember(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelSetMember result = (ModelSetMember)m_Root.Cache.GetObject(ID);
            if (result == null)
            {
                result = m_FactoryModelling.CreateModelSetMember(Parent, ReadOnly);
                if (result != null)
                {
                    m_ObjectCountModelling++;

                    result.Root(m_Root);

                    result.Identification(ID);

                    m_Root.Cache.AddObject(result);
                }
            }

            return result;
        }
        /// <summary>
        /// Member collections get a new Guid on each call and are rooted to m_Root before caching.
        /// </summary>
        internal ModelSetMembers CreateModelSetMembers(DataObjectBase Parent, bool ReadOnly)
        {
            ModelSetMembers result = m_FactoryModelling.CreateModelSetMembers(Parent, ReadOnly);
            if (result != null)
            {
                m_ObjectCountModelling++;

                result.Root(m_Root);

                result.Identification(System.Guid.NewGuid());

                m_Root.Cache.AddObject(result);
            }

            return result;
        }
        /// <summary>
        /// Member history entries are rooted with the caller's root.
        /// </summary>
        internal ModelSetMemberHistory CreateModelSetMemberHistory(Root root, DataObjectBase Parent)
        {
            ModelSetMemberHistory result = m_FactoryModelling.CreateModelSetMemberHistory(Parent);
            if (result != null)
            {
                result.SetRoot(root);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// Member history lists come from a parameterless factory call, followed by Init.
        /// </summary>
        internal ModelSetMemberHistories CreateModelSetMemberHistories(Root root, DataObjectBase Parent)
        {
            ModelSetMemberHistories result = m_FactoryModelling.CreateModelSetMemberHistories();
            if (result != null)
            {
                result.Init(root, Parent);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// Set steps come from the cache by ID, or from the modelling factory on a miss; Parent and
        /// ReadOnly only matter on the miss.
        /// </summary>
        internal ModelSetStep CreateModelSetStep(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelSetStep result = (ModelSetStep)m_Root.Cache.GetObject(ID);
            if (result == null)
            {
                result = m_FactoryModelling.CreateModelSetStep(Parent, ReadOnly);
                if (result != null)
                {
                    m_ObjectCountModelling++;

                    result.Root(m_Root);

                    result.Identification(ID);

                    m_Root.Cache.AddObject(result);
                }
            }

            return result;
        }
        /// <summary>
        /// Step collections are never looked up; each is built, counted and cached under its own
        /// Guid.
        /// </summary>
        internal ModelSetSteps CreateModelSetSteps(DataObjectBase Parent, bool ReadOnly)
        {
            ModelSetSteps result = m_FactoryModelling.CreateModelSetSteps(Parent, ReadOnly);
            if (result != null)
            {
                m_ObjectCountModelling++;

                result.Root(m_Root);

                result.Identification(System.Guid.NewGuid());

                m_Root.Cache.AddObject(result);
            }

            return result;
        }
        /// <summary>
        /// Creates a step history entry with SetRoot(root) and one modelling count, and does not
        /// cache it.
        /// </summary>
        internal ModelSetStepHistory CreateModelSetStepHistory(Root root, DataObjectBase Parent)
        {
            ModelSetStepHistory result = m_FactoryModelling.CreateModelSetStepHistory(Parent);
            if (result != null)
            {
                result.SetRoot(root);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// Creates the step history list and initialises it with root and Parent.
        /// </summary>
        internal ModelSetStepHistories CreateModelSetStepHistories(Root root, DataObjectBase Parent)
        {
            ModelSetStepHistories result = m_FactoryModelling.CreateModelSetStepHistories();
            if (result != null)
            {
                result.Init(root, Parent);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// SQL lists are looked up by ID first. A request for an ID already cached as a
        /// ModelSQLList returns that object and leaves the modelling counter unchanged.
        /// </summary>
        internal ModelSQLList CreateModelSQLList(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelSQLList result = (ModelSQLList)m_Root.Cache.GetObject(ID);
            if (result == null)
            {
                result = m_FactoryModelling.CreateModelSQLList(Parent, ReadOnly);
                if (result != null)
                {
                    m_ObjectCountModelling++;

                    result.Root(m_Root);

                    result.Identification(ID);

                    m_Root.Cache.AddObject(result);
                }
            }

            return result;
        }
        /// <summary>
        /// Builds a new SQL list collection on each call, identified by Guid.NewGuid and cached.
        /// </summary>
        internal ModelSQLLists CreateModelSQLLists(DataObjectBase Parent, bool ReadOnly)
        {
            ModelSQLLists result = m_FactoryModelling.CreateModelSQLLists(Parent, ReadOnly);
            if (result != null)
            {
                m_ObjectCountModelling++;

                result.Root(m_Root);

                result.Identification(System.Guid.NewGuid());

                m_Root.Cache.AddObject(result);
            }

            return result;
        }
        /// <summary>
        /// History entries for SQL lists use SetRoot with the supplied root.
        /// </summary>
        internal ModelSQLListHistory CreateModelSQLListHistory(Root root, DataObjectBase Parent)
        {
            ModelSQLListHistory result = m_FactoryModelling.CreateModelSQLListHistory(Parent);
            if (result != null)
            {
                result.SetRoot(root);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// Creates the history list for SQL lists, counted under the modelling counter.
        /// </summary>
        internal ModelSQLListHistories CreateModelSQLListHistories(Root root, DataObjectBase Parent)
        {
            ModelSQLListHistories result = m_FactoryModelling.CreateModelSQLListHistories();
            if (result != null)
            {
                result.Init(root, Parent);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// Stored procedures are cached by ID; a miss builds one with Parent and ReadOnly and
        /// stores it.
        /// </summary>
        internal ModelStoredProcedure CreateModelStoredProcedure(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelStoredProcedure result = (ModelStoredProcedure)m_Root.Cache.GetObject(ID);
            if (result == null)
            {
                result = m_FactoryModelling.CreateModelStoredProcedure(Parent, ReadOnly);
                if (result != null)
                {
                    m_ObjectCountModelling++;

                    result.Root(m_Root);

                    result.Identification(ID);

                    m_Root.Cache.AddObject(result);
                }
            }

            return result;
        }
        /// <summary>
        /// Stored procedure collections get a fresh Guid and a cache entry on each call that yields
        /// an object.
        /// </summary>
        internal ModelStoredProcedures CreateModelStoredProcedures(DataObjectBase Parent, bool ReadOnly)
        {
            ModelStoredProcedures result = m_FactoryModelling.CreateModelStoredProcedures(Parent, ReadOnly);
            if (result != null)
            {
                m_ObjectCountModelling++;

                result.Root(m_Root);

                result.Identification(System.Guid.NewGuid());

                m_Root.Cache.AddObject(result);
            }

            return result;
        }
        /// <summary>
        /// Stored procedure history entries are not cached and carry the caller's root.
        /// </summary>
        internal ModelStoredProcedureHistory CreateModelStoredProcedureHistory(Root root, DataObjectBase Parent)
        {
            ModelStoredProcedureHistory result = m_FactoryModelling.CreateModelStoredProcedureHistory(Parent);
            if (result != null)
            {
                result.SetRoot(root);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// Creates the history list for stored procedures; Init supplies root and Parent after
        /// creation.
        /// </summary>
        internal ModelStoredProcedureHistories CreateModelStoredProcedureHistories(Root root, DataObjectBase Parent)
        {
            ModelStoredProcedureHistories result = m_FactoryModelling.CreateModelStoredProcedureHistories();
            if (result != null)
            {
                result.Init(root, Parent);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// Stored procedure parameters use the same ID-keyed lookup, and the cast throws if another
        /// type sits under that ID.
        /// </summary>
        internal ModelStoredProcedureParameter CreateModelStoredProcedureParameter(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelStoredProcedureParameter result = (ModelStoredProcedureParameter)m_Root.Cache.GetObject(ID);
            if (result == null)
            {
                result = m_FactoryModelling.CreateModelStoredProcedureParameter(Parent, ReadOnly);
                if (result != null)
                {
                    m_ObjectCountModelling++;

                    result.Root(m_Root);

                    result.Identification(ID);

                    m_Root.Cache.AddObject(result);
                }
            }

            return result;
        }
        /// <summary>
        /// Parameter collections get a new Guid on each call and are then cached.
        /// </summary>
        internal ModelStoredProcedureParameters CreateModelStoredProcedureParameters(DataObjectBase Parent, bool ReadOnly)
        {
            ModelStoredProcedureParameters result = m_FactoryModelling.CreateModelStoredProcedureParameters(Parent, ReadOnly);
            if (result != null)
            {
                m_ObjectCountModelling++;

                result.Root(m_Root);

                result.Identification(System.Guid.NewGuid());

                m_Root.Cache.AddObject(result);
            }

            return result;
        }
        /// <summary>
        /// Creates the history entry for a stored procedure parameter, rooted by SetRoot.
        /// </summary>
        internal ModelStoredProcedureParameterHistory CreateModelStoredProcedureParameterHistory(Root root, DataObjectBase Parent)
        {
            ModelStoredProcedureParameterHistory result = m_FactoryModelling.CreateModelStoredProcedureParameterHistory(Parent);
            if (result != null)
            {
                result.SetRoot(root);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// Creates the history list for stored procedure parameters and counts it under
        /// m_ObjectCountModelling.
        /// </summary>
        internal ModelStoredProcedureParameterHistories CreateModelStoredProcedureParameterHistories(Root root, DataObjectBase Parent)
        {
            ModelStoredProcedureParameterHistories result = m_FactoryModelling.CreateModelStoredProcedureParameterHistories();
            if (result != null)
            {
                result.Init(root, Parent);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// Subcubes are returned from the cache by ID, or built through the modelling factory on a
        /// miss.
        /// </summary>
        internal ModelSubcube CreateModelSubcube(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelSubcube result = (ModelSubcube)m_Root.Cache.GetObject(ID);
            if (result == null)
            {
                result = m_FactoryModelling.CreateModelSubcube(Parent, ReadOnly);
                if (result != null)
                {
                    m_ObjectCountModelling++;

                    result.Root(m_Root);

                    result.Identification(ID);

                    m_Root.Cache.AddObject(result);
                }
            }

            return result;
        }
        /// <summary>
        /// Subcube collections are never looked up first and are cached under a fresh Guid.
        /// </summary>
        internal ModelSubcubes CreateModelSubcubes(DataObjectBase Parent, bool ReadOnly)
        {
            ModelSubcubes result = m_FactoryModelling.CreateModelSubcubes(Parent, ReadOnly);
            if (result != null)
            {
                m_ObjectCountModelling++;

                result.Root(m_Root);

                result.Identification(System.Guid.NewGuid());

                m_Root.Cache.AddObject(result);
            }

            return result;
        }
        /// <summary>
        /// Creates a subcube history entry with SetRoot on root and one modelling count.
        /// </summary>
        internal ModelSubcubeHistory CreateModelSubcubeHistory(Root root, DataObjectBase Parent)
        {
            ModelSubcubeHistory result = m_FactoryModelling.CreateModelSubcubeHistory(Parent);
            if (result != null)
            {
                result.SetRoot(root);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// Creates the subcube history list, initialised after a parameterless factory call.
        /// </summary>
        internal ModelSubcubeHistories CreateModelSubcubeHistories(Root root, DataObjectBase Parent)
        {
            ModelSubcubeHistories result = m_FactoryModelling.CreateModelSubcubeHistories();
            if (result != null)
            {
                result.Init(root, Parent);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// Subcube steps follow the cache-first pattern keyed by ID.
        /// </summary>
        internal ModelSubcubeStep CreateModelSubcubeStep(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelSubcubeStep result = (ModelSubcubeStep)m_Root.Cache.GetObject(ID);
            if (result == null)
            {
                result = m_FactoryModelling.CreateModelSubcubeStep(Parent, ReadOnly);
                if (result != null)
                {
                    m_ObjectCountModelling++;

                    result.Root(m_Root);

                    result.Identification(ID);

                    m_Root.Cache.AddObject(result);
                }
            }

            return result;
        }
        /// <summary>
        /// Subcube step collections get a new Guid on each call.
        /// </summary>
        internal ModelSubcubeSteps CreateModelSubcubeSteps(DataObjectBase Parent, bool ReadOnly)
        {
            ModelSubcubeSteps result = m_FactoryModelling.CreateModelSubcubeSteps(Parent, ReadOnly);
            if (result != null)
            {
                m_ObjectCountModelling++;

                result.Root(m_Root);

                result.Identification(System.Guid.NewGuid());

                m_Root.Cache.AddObject(result);
            }

            return result;
        }
        /// <summary>
        /// Subcube step history entries are rooted with the caller's root and not cached.
        /// </summary>
        internal ModelSubcubeStepHistory CreateModelSubcubeStepHistory(Root root, DataObjectBase Parent)
        {
            ModelSubcubeStepHistory result = m_FactoryModelling.CreateModelSubcubeStepHistory(Parent);
            if (result != null)
            {
                result.SetRoot(root);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// Subcube step history lists take root and Parent through Init.
        /// </summary>
        internal ModelSubcubeStepHistories CreateModelSubcubeStepHistories(Root root, DataObjectBase Parent)
        {
            ModelSubcubeStepHistories result = m_FactoryModelling.CreateModelSubcubeStepHistories();
            if (result != null)
            {
                result.Init(root, Parent);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// Tables are the last modelling type before the user types; they are cached by ID and
        /// built only on a miss.
        /// </summary>
        internal ModelTable CreateModelTable(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelTable result = (ModelTable)m_Root.Cache.GetObject(ID);
            if (result == null)
            {
                result = m_FactoryModelling.CreateModelTable(Parent, ReadOnly);
                if (result != null)
                {
                    m_ObjectCountModelling++;

                    result.Root(m_Root);

                    result.Identification(ID);

                    m_Root.Cache.AddObject(result);
                }
            }

            return result;
        }
        /// <summary>
        /// Builds table collections in this order: factory, count, root, new Guid, cache.
        /// </summary>
        internal ModelTables CreateModelTables(DataObjectBase Parent, bool ReadOnly)
        {
            ModelTables result = m_FactoryModelling.CreateModelTables(Parent, ReadOnly);
            if (result != null)
            {
                m_ObjectCountModelling++;

                result.Root(m_Root);

                result.Identification(System.Guid.NewGuid());

                m_Root.Cache.AddObject(result);
            }

            return result;
        }
        /// <summary>
        /// Table history entries carry the supplied root, not m_Root.
        /// </summary>
        internal ModelTableHistory CreateModelTableHistory(Root root, DataObjectBase Parent)
        {
            ModelTableHistory result = m_FactoryModelling.CreateModelTableHistory(Parent);
            if (result != null)
            {
                result.SetRoot(root);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// Table history lists are counted once per non-null result.
        /// </summary>
        internal ModelTableHistories CreateModelTableHistories(Root root, DataObjectBase Parent)
        {
            ModelTableHistories result = m_FactoryModelling.CreateModelTableHistories();
            if (result != null)
            {
                result.Init(root, Parent);
                m_ObjectCountModelling++;
            }

            return result;
        }
        /// <summary>
        /// User permissions go back to m_FactoryProject and m_ObjectCountProject, like the role
        /// types; otherwise the ID-keyed cache pattern is unchanged.
        /// </summary>
        internal ModelUserPermission CreateModelUserPermission(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelUserPermission result = (ModelUserPermission)m_Root.Cache.GetObject(ID);
            if (result == null)
            {
                result = m_FactoryProject.CreateModelUserPermission(Parent, ReadOnly);
                if (result != null)
                {
                    m_ObjectCountProject++;

                    result.Root(m_Root);

                    result.Identification(ID);

                    m_Root.Cache.AddObject(result);
                }
            }

            return result;
        }
        /// <summary>
        /// Each call builds and caches a new user permission collection under a fresh Guid, counted
        /// as a project object.
        /// </summary>
        internal ModelUserPermissions CreateModelUserPermissions(DataObjectBase Parent, bool ReadOnly)
        {
            ModelUserPermissions result = m_FactoryProject.CreateModelUserPermissions(Parent, ReadOnly);
            if (result != null)
            {
                m_ObjectCountProject++;

                result.Root(m_Root);

                result.Identification(System.Guid.NewGuid());

                m_Root.Cache.AddObject(result);
            }

            return result;
        }
        /// <summary>
        /// Creates user permission history entries through the project factory, with SetRoot(root)
        /// and a project count.
        /// </summary>
        internal ModelUserPermissionHistory CreateModelUserPermissionHistory(Root root, DataObjectBase Parent)
        {
            ModelUserPermissionHistory result = m_FactoryProject.CreateModelUserPermissionHistory(Parent);
            if (result != null)
            {
                result.SetRoot(root);
                m_ObjectCountProject++;
            }

            return result;
        }
        /// <summary>
        /// Creates the history list for user permissions, built by the project factory and
        /// initialised with root and Parent.
        /// </summary>
        internal ModelUserPermissionHistories CreateModelUserPermissionHistories(Root root, DataObjectBase Parent)
        {
            ModelUserPermissionHistories result = m_FactoryProject.CreateModelUserPermissionHistories();
            if (result != null)
            {
                result.Init(root, Parent);
                m_ObjectCountProject++;
            }

            return result;
        }
        /// <summary>
        /// User settings are cached by ID through the project factory, and hits skip the count.
        /// </summary>
        internal ModelUserSetting CreateModelUserSetting(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelUserSetting result = (ModelUserSetting)m_Root.Cache.GetObject(ID);
            if (result == null)
            {
                result = m_FactoryProject.CreateModelUserSetting(Parent, ReadOnly);
                if (result != null)
                {
                    m_ObjectCountProject++;

                    result.Root(m_Root);

                    result.Identification(ID);

                    m_Root.Cache.AddObject(result);
                }
            }

            return result;
        }
        /// <summary>
        /// Builds user setting collections with a new Guid on each call, caches them and adds a
        /// project count.
        /// </summary>
        internal ModelUserSettings CreateModelUserSettings(DataObjectBase Parent, bool ReadOnly)
        {
            ModelUserSettings result = m_FactoryProject.CreateModelUserSettings(Parent, ReadOnly);
            if (result != null)
            {
                m_ObjectCountProject++;

                result.Root(m_Root);

                result.Identification(System.Guid.NewGuid());

                m_Root.Cache.AddObject(result);
            }

            return result;
        }
        /// <summary>
        /// User setting history entries are rooted with the caller's root and not cached.
        /// </summary>
        internal ModelUserSettingHistory CreateModelUserSettingHistory(Root root, DataObjectBase Parent)
        {
            ModelUserSettingHistory result = m_FactoryProject.CreateModelUserSettingHistory(Parent);
            if (result != null)
            {
                result.SetRoot(root);
                m_ObjectCountProject++;
            }

            return result;
        }
        /// <summary>
        /// Creates the history list for user settings, counted under m_ObjectCountProject.
        /// </summary>
        internal ModelUserSettingHistories CreateModelUserSettingHistories(Root root, DataObjectBase Parent)
        {
            ModelUserSettingHistories result = m_FactoryProject.CreateModelUserSettingHistories();
            if (result != null)
            {
                result.Init(root, Parent);
                m_ObjectCountProject++;
            }

            return result;
        }
        /// <summary>
        /// Views switch back to m_FactoryModelling and m_ObjectCountModelling, and a hit by ID
        /// returns the cached view.
        /// </summary>
        internal ModelView CreateModelView(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelView result = (ModelView)m_Root.Cache.GetObject(ID);
            if (result == null)
            {
                result = m_FactoryModelling.CreateModelView(Parent, ReadOnly);
                if (result != null)
                {
                    m_ObjectCountModelling++;

                    result.Root(m_Root);

                    result.Identification(ID);

                    m_Root.Cache.AddObject(result);
                }
            }

            return result;
        }
        /// <summary>
        /// View collections, like every collection here, are counted, rooted to m_Root, stamped
        /// with a new Guid and cached, in that order.
        /// </summary>
        internal ModelViews CreateModelViews(DataObjectBase Parent, bool ReadOnly)
        {
            ModelViews result = m_FactoryModelling.CreateModelViews(Parent, ReadOnly);
            if (result != null)
            {
                m_ObjectCountModelling++;

                result.Root(m_Root);

                result.Identification(System.Guid.NewGuid());

                m_Root.Cache.AddObject(result);
            }

            return result;
        }
    }
}

using System;
using System.IO;


namespace AlnoLix.Tree
{
    /// <summary>
    /// Implements the ClassFactoryManager class.
    /// </summary>
    public sealed partial class ClassFactoryManager
    {
        #region Methods - Internal

        /// <summary>
        /// Constructs a new instance of the class.
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SettingValueHistory CreateSettingValueHistory(Root root, DataObjectBase Parent)
        {
            // Setting value histories come from the project factory and are counted in the project
            // area. Every other method here uses m_FactorySSO and m_ObjectCountSSO.
            SettingValueHistory obj = m_FactoryProject.CreateSettingValueHistory(Parent);
            if (obj != null)
            {
                // History objects take the root passed by the caller rather than m_Root. They get
                // no identifier and are not added to the cache, so each call yields a separate
                // object.
                obj.SetRoot(root);
                // The object is counted only when the factory returned one; a null result is
                // passed back unchanged.
                m_ObjectCountProject++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Data collection class for SettingValueHistory objects.
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SettingValueHistories CreateSettingValueHistories(Root root, DataObjectBase Parent)
        {
            // Unlike single history objects, history collections are built by the factory without
            // arguments. They receive both root and Parent through Init afterwards.
            SettingValueHistories obj = m_FactoryProject.CreateSettingValueHistories();
            if (obj != null)
            {
                // Init must run before the collection is returned, because the factory call gave
                // it neither root nor parent. No identifier is set and the collection is not
                // cached.
                obj.Init(root, Parent);
                // The collection is counted in the project area, like the single setting value
                // history.
                m_ObjectCountProject++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Represents the a custom group in SSO. Custom groups have permissions that determine whether or not the workspace or the underlying filesystem can be accessed. Custom groups are dynamic groups. They are based on a SQL query created via Dorveren Enterprise View. Object derives from SsoUserRoleBase and SsoPropValueParent.
        /// </summary>
        /// <param name="ID">The unique identifier.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomGroup CreateSsoCustomGroup(System.Guid ID, DataCollectionBase<SsoCustomGroup> Parent, Boolean ReadOnly)
        {
            // The cache is checked first, so an ID that is already loaded returns the cached
            // object and no new one is made. On that path Parent and ReadOnly are not used and the
            // SSO count stays the same. The object keeps whatever parent and read-only or settable
            // kind it was first created with. The explicit cast throws InvalidCastException if the
            // ID belongs to an object of another type; a null from the cache passes the cast.
            SsoCustomGroup obj = (SsoCustomGroup)m_Root.Cache.GetObject(ID);
            // Only a cache miss reaches the factory, so this branch is the one place where a new
            // object is created and registered.
            if (obj == null)
            {
              // Parent and ReadOnly reach the factory only here, on a cache miss.
              obj = m_FactorySSO.CreateSsoCustomGroup(Parent, ReadOnly);
              // If the factory returns null, nothing is counted or cached and null goes back to
              // the caller.
              if (obj != null)
              {
                // The count rises once for each object the factory actually made and never for a
                // cache hit, so it counts creations rather than requests.
                m_ObjectCountSSO++;
                // Items are bound to this manager's own m_Root. Unlike the history methods, they
                // take no root argument.
                obj.Root(m_Root);
                // The identifier is set before AddObject because later calls find the object in
                // the cache by this ID.
                obj.Identification(ID);
                // From here on, every call with this ID returns this same instance.
                m_Root.Cache.AddObject(obj);
              }
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Data collection class for  objects.
        /// </summary>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomGroups CreateSsoCustomGroups(DataObjectBase Parent, Boolean ReadOnly)
        {
            // Collections are never looked up in the cache. Every call builds a new one, even for
            // the same Parent, so two calls give two distinct collections, each counted and each
            // cached.
            SsoCustomGroups obj = m_FactorySSO.CreateSsoCustomGroups(Parent, ReadOnly);
            if (obj != null)
            {
                m_ObjectCountSSO++;
                obj.Root(m_Root);
                // The ID is generated here rather than passed in, so the caller learns it only
                // from the returned collection.
                obj.Identification(Guid.NewGuid());
                // The collection is cached like an item, although this factory never retrieves
                // collections by ID.
                m_Root.Cache.AddObject(obj);
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Class to enable History for SsoCustomGroup class.
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomGroupHistory CreateSsoCustomGroupHistory(Root root, DataObjectBase Parent)
        {
            // This follows the same order as the setting value history. The factory gets only
            // Parent, SetRoot applies the caller's root, and the object is counted in the SSO area
            // but never cached or given an ID.
            SsoCustomGroupHistory obj = m_FactorySSO.CreateSsoCustomGroupHistory(Parent);
            if (obj != null)
            {
                obj.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///SsoCustomGroupHistories
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomGroupHistories CreateSsoCustomGroupHistories(Root root, DataObjectBase Parent)
        {
            // The factory takes no arguments, so Init supplies root and Parent before return. A
            // null from the factory is returned without counting.
            SsoCustomGroupHistories obj = m_FactorySSO.CreateSsoCustomGroupHistories();
            if (obj != null)
            {
                obj.Init(root, Parent);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Represents a structure that identifies a custom group manual group by the PK-id of the two underlying tables.
        /// </summary>
        /// <param name="ID">The unique identifier.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomGroupManualGroup CreateSsoCustomGroupManualGroup(System.Guid ID, DataCollectionBase<SsoCustomGroupManualGroup> Parent, Boolean ReadOnly)
        {
          // A cached object with this ID is returned as it is, with Parent and ReadOnly ignored.
          // The cast throws if the ID belongs to another type. Only a newly made object is
          // counted, rooted at m_Root, identified and cached.
          SsoCustomGroupManualGroup obj = (SsoCustomGroupManualGroup)m_Root.Cache.GetObject(ID);
          if (obj == null)
          {
            obj = m_FactorySSO.CreateSsoCustomGroupManualGroup(Parent, ReadOnly);
            if (obj != null)
            {
              m_ObjectCountSSO++;
              obj.Root(m_Root);
              // Identification comes before AddObject so the next call with this ID finds the
              // cached entry.
              obj.Identification(ID);
              m_Root.Cache.AddObject(obj);
            }
          }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Data collection class for  objects.
        /// </summary>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomGroupManualGroups CreateSsoCustomGroupManualGroups(DataObjectBase Parent, Boolean ReadOnly)
        {
            // Each call makes a new collection with a new Guid. It is counted and cached but never
            // reused by this factory.
            SsoCustomGroupManualGroups obj = m_FactorySSO.CreateSsoCustomGroupManualGroups(Parent, ReadOnly);
            if (obj != null)
            {
                m_ObjectCountSSO++;
                obj.Root(m_Root);
                obj.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(obj);
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Class to enable History for SsoCustomGroupManualGroup class.
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomGroupManualGroupHistory CreateSsoCustomGroupManualGroupHistory(Root root, DataObjectBase Parent)
        {
            // The history object is rooted at the caller's root. It is not identified or cached,
            // so repeated calls give separate objects.
            SsoCustomGroupManualGroupHistory obj = m_FactorySSO.CreateSsoCustomGroupManualGroupHistory(Parent);
            if (obj != null)
            {
                obj.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///SsoCustomGroupManualGroupHistories
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomGroupManualGroupHistories CreateSsoCustomGroupManualGroupHistories(Root root, DataObjectBase Parent)
        {
            // Init gives the collection its root and Parent, which the factory call without
            // arguments does not.
            SsoCustomGroupManualGroupHistories obj = m_FactorySSO.CreateSsoCustomGroupManualGroupHistories();
            if (obj != null)
            {
                obj.Init(root, Parent);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Represents the property value for a SsoCustomGroup instance. It is dependent on the SsoPropValueParent generic class.
        /// </summary>
        /// <param name="ID">The unique identifier.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomGroupPropertyValue CreateSsoCustomGroupPropertyValue(System.Guid ID, DataCollectionBase<SsoCustomGroupPropertyValue> Parent, Boolean ReadOnly)
        {
          // A property value already in the cache is reused whatever Parent or ReadOnly is passed.
          // A miss creates, counts, roots, identifies and caches a new one, in that order.
          SsoCustomGroupPropertyValue obj = (SsoCustomGroupPropertyValue)m_Root.Cache.GetObject(ID);
          if (obj == null)
          {
            obj = m_FactorySSO.CreateSsoCustomGroupPropertyValue(Parent, ReadOnly);
            if (obj != null)
            {
              m_ObjectCountSSO++;
              obj.Root(m_Root);
              obj.Identification(ID);
              m_Root.Cache.AddObject(obj);
            }
          }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Data collection class for  objects.
        /// </summary>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomGroupPropertyValues CreateSsoCustomGroupPropertyValues(DataObjectBase Parent, Boolean ReadOnly)
        {
            // The collection is always new, with a random ID and counted once per call, even when
            // Parent already has one.
            SsoCustomGroupPropertyValues obj = m_FactorySSO.CreateSsoCustomGroupPropertyValues(Parent, ReadOnly);
            if (obj != null)
            {
                m_ObjectCountSSO++;
                obj.Root(m_Root);
                obj.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(obj);
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Class to enable History for SsoCustomGroupPropertyValue class.
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomGroupPropertyValueHistory CreateSsoCustomGroupPropertyValueHistory(Root root, DataObjectBase Parent)
        {
            // A null from the factory skips both SetRoot and the count.
            SsoCustomGroupPropertyValueHistory obj = m_FactorySSO.CreateSsoCustomGroupPropertyValueHistory(Parent);
            if (obj != null)
            {
                obj.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///SsoCustomGroupPropertyValueHistories
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomGroupPropertyValueHistories CreateSsoCustomGroupPropertyValueHistories(Root root, DataObjectBase Parent)
        {
            // The collection is neither identified nor cached; Init binds it to the given root and
            // Parent.
            SsoCustomGroupPropertyValueHistories obj = m_FactorySSO.CreateSsoCustomGroupPropertyValueHistories();
            if (obj != null)
            {
                obj.Init(root, Parent);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Represents the role of the custom group. Item is considered to be a member of this group. A permission defines an access permission for locking down an item in the Directory tree of Workspace. Attributes define names of columns in Dorveren EVdatabase.
        /// </summary>
        /// <param name="ID">The unique identifier.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomGroupRole CreateSsoCustomGroupRole(System.Guid ID, DataCollectionBase<SsoCustomGroupRole> Parent, Boolean ReadOnly)
        {
          // A cached role with this ID is returned without counting. The cast throws
          // InvalidCastException if that ID holds a different type.
          SsoCustomGroupRole obj = (SsoCustomGroupRole)m_Root.Cache.GetObject(ID);
          if (obj == null)
          {
            obj = m_FactorySSO.CreateSsoCustomGroupRole(Parent, ReadOnly);
            if (obj != null)
            {
              m_ObjectCountSSO++;
              obj.Root(m_Root);
              obj.Identification(ID);
              m_Root.Cache.AddObject(obj);
            }
          }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Data collection class for  objects.
        /// </summary>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomGroupRoles CreateSsoCustomGroupRoles(DataObjectBase Parent, Boolean ReadOnly)
        {
            // Nothing is looked up here, so repeated calls yield distinct role collections with
            // distinct Guids.
            SsoCustomGroupRoles obj = m_FactorySSO.CreateSsoCustomGroupRoles(Parent, ReadOnly);
            if (obj != null)
            {
                m_ObjectCountSSO++;
                obj.Root(m_Root);
                obj.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(obj);
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Class to enable History for SsoCustomGroupRole class.
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomGroupRoleHistory CreateSsoCustomGroupRoleHistory(Root root, DataObjectBase Parent)
        {
            // The root comes from the caller, not m_Root, and the object never enters the cache.
            SsoCustomGroupRoleHistory obj = m_FactorySSO.CreateSsoCustomGroupRoleHistory(Parent);
            if (obj != null)
            {
                obj.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///SsoCustomGroupRoleHistories
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomGroupRoleHistories CreateSsoCustomGroupRoleHistories(Root root, DataObjectBase Parent)
        {
            // No argument reaches the factory. Root and Parent are applied by Init, and the count
            // rises only for a non-null result.
            SsoCustomGroupRoleHistories obj = m_FactorySSO.CreateSsoCustomGroupRoleHistories();
            if (obj != null)
            {
                obj.Init(root, Parent);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///SsoCustomUser
        /// </summary>
        /// <param name="ID">The unique identifier.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomUser CreateSsoCustomUser(System.Guid ID, DataCollectionBase<SsoCustomUser> Parent, Boolean ReadOnly)
        {
          // An existing user with this ID is returned unchanged. ReadOnly then has no effect,
          // because the object keeps the kind it was created with.
          SsoCustomUser obj = (SsoCustomUser)m_Root.Cache.GetObject(ID);
          if (obj == null)
          {
            obj = m_FactorySSO.CreateSsoCustomUser(Parent, ReadOnly);
            if (obj != null)
            {
              m_ObjectCountSSO++;
              obj.Root(m_Root);
              obj.Identification(ID);
              m_Root.Cache.AddObject(obj);
            }
          }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Data collection class for SsoCustomUser objects.
        /// </summary>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomUsers CreateSsoCustomUsers(DataObjectBase Parent, Boolean ReadOnly)
        {
            // A new user collection is made on every call and registered in the cache under a
            // newly generated Guid.
            SsoCustomUsers obj = m_FactorySSO.CreateSsoCustomUsers(Parent, ReadOnly);
            if (obj != null)
            {
                m_ObjectCountSSO++;
                obj.Root(m_Root);
                obj.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(obj);
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Class to enable History for SsoCustomUser class.
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomUserHistory CreateSsoCustomUserHistory(Root root, DataObjectBase Parent)
        {
            // The user history is counted in the SSO area but given no ID, so it cannot be found
            // through the cache.
            SsoCustomUserHistory obj = m_FactorySSO.CreateSsoCustomUserHistory(Parent);
            if (obj != null)
            {
                obj.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///SsoCustomUserHistories
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomUserHistories CreateSsoCustomUserHistories(Root root, DataObjectBase Parent)
        {
            // Init must follow creation here because the factory is called without the root or
            // parent.
            SsoCustomUserHistories obj = m_FactorySSO.CreateSsoCustomUserHistories();
            if (obj != null)
            {
                obj.Init(root, Parent);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Represents a structure that identifies a custom user manual group by the PK-id of the two underlying tables.
        /// </summary>
        /// <param name="ID">The unique identifier.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomUserManualGroup CreateSsoCustomUserManualGroup(System.Guid ID, DataCollectionBase<SsoCustomUserManualGroup> Parent, Boolean ReadOnly)
        {
          // The link object is looked up by ID first. On a hit the count, root and cache are left
          // untouched.
          SsoCustomUserManualGroup obj = (SsoCustomUserManualGroup)m_Root.Cache.GetObject(ID);
          if (obj == null)
          {
            obj = m_FactorySSO.CreateSsoCustomUserManualGroup(Parent, ReadOnly);
            if (obj != null)
            {
              m_ObjectCountSSO++;
              obj.Root(m_Root);
              obj.Identification(ID);
              m_Root.Cache.AddObject(obj);
            }
          }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Data collection class for  objects.
        /// </summary>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomUserManualGroups CreateSsoCustomUserManualGroups(DataObjectBase Parent, Boolean ReadOnly)
        {
            // This collection is created with a fresh Guid on every call, so repeated calls never
            // return the same collection.
            SsoCustomUserManualGroups obj = m_FactorySSO.CreateSsoCustomUserManualGroups(Parent, ReadOnly);
            if (obj != null)
            {
                m_ObjectCountSSO++;
                obj.Root(m_Root);
                obj.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(obj);
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Class to enable History for SsoCustomUserManualGroup class.
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomUserManualGroupHistory CreateSsoCustomUserManualGroupHistory(Root root, DataObjectBase Parent)
        {
            // History objects are not reused between calls. Each non-null result is counted once.
            SsoCustomUserManualGroupHistory obj = m_FactorySSO.CreateSsoCustomUserManualGroupHistory(Parent);
            if (obj != null)
            {
                obj.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///SsoCustomUserManualGroupHistories
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomUserManualGroupHistories CreateSsoCustomUserManualGroupHistories(Root root, DataObjectBase Parent)
        {
            // Root and Parent are set through Init after the factory call without arguments, and
            // the collection stays out of the cache.
            SsoCustomUserManualGroupHistories obj = m_FactorySSO.CreateSsoCustomUserManualGroupHistories();
            if (obj != null)
            {
                obj.Init(root, Parent);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Represents the property value for a SsoCustomUser instance. It is dependent on the SsoPropValueParent generic class.
        /// </summary>
        /// <param name="ID">The unique identifier.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomUserPropertyValue CreateSsoCustomUserPropertyValue(System.Guid ID, DataCollectionBase<SsoCustomUserPropertyValue> Parent, Boolean ReadOnly)
        {
          // Cache hit returns the existing property value as it is. Only a miss passes Parent and
          // ReadOnly to the factory.
          SsoCustomUserPropertyValue obj = (SsoCustomUserPropertyValue)m_Root.Cache.GetObject(ID);
          if (obj == null)
          {
            obj = m_FactorySSO.CreateSsoCustomUserPropertyValue(Parent, ReadOnly);
            if (obj != null)
            {
              m_ObjectCountSSO++;
              obj.Root(m_Root);
              obj.Identification(ID);
              m_Root.Cache.AddObject(obj);
            }
          }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Data collection class for  objects.
        /// </summary>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomUserPropertyValues CreateSsoCustomUserPropertyValues(DataObjectBase Parent, Boolean ReadOnly)
        {
            // The collection is counted and cached on every non-null creation, but never looked up
            // by ID.
            SsoCustomUserPropertyValues obj = m_FactorySSO.CreateSsoCustomUserPropertyValues(Parent, ReadOnly);
            if (obj != null)
            {
                m_ObjectCountSSO++;
                obj.Root(m_Root);
                obj.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(obj);
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Class to enable History for SsoCustomUserPropertyValue class.
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomUserPropertyValueHistory CreateSsoCustomUserPropertyValueHistory(Root root, DataObjectBase Parent)
        {
            // The root argument is applied, not m_Root. No ID is assigned.
            SsoCustomUserPropertyValueHistory obj = m_FactorySSO.CreateSsoCustomUserPropertyValueHistory(Parent);
            if (obj != null)
            {
                obj.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///SsoCustomUserPropertyValueHistories
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomUserPropertyValueHistories CreateSsoCustomUserPropertyValueHistories(Root root, DataObjectBase Parent)
        {
            // A null from the factory means Init is skipped and nothing is counted.
            SsoCustomUserPropertyValueHistories obj = m_FactorySSO.CreateSsoCustomUserPropertyValueHistories();
            if (obj != null)
            {
                obj.Init(root, Parent);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Represents the role of the custom group. Item is considered to be a member of this group. A permission defines an access permission for locking down an item in the Directory tree of Workspace. Attributes define names of columns in Dorveren EVdatabase.
        /// </summary>
        /// <param name="ID">The unique identifier.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomUserRole CreateSsoCustomUserRole(System.Guid ID, DataCollectionBase<SsoCustomUserRole> Parent, Boolean ReadOnly)
        {
          // Once this role is cached, later calls with the same ID return it even if they pass a
          // different Parent or ReadOnly.
          SsoCustomUserRole obj = (SsoCustomUserRole)m_Root.Cache.GetObject(ID);
          if (obj == null)
          {
            obj = m_FactorySSO.CreateSsoCustomUserRole(Parent, ReadOnly);
            if (obj != null)
            {
              m_ObjectCountSSO++;
              obj.Root(m_Root);
              obj.Identification(ID);
              m_Root.Cache.AddObject(obj);
            }
          }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Data collection class for SsoCustomUserRole objects.
        /// </summary>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomUserRoles CreateSsoCustomUserRoles(DataObjectBase Parent, Boolean ReadOnly)
        {
            // Each call yields a separate role collection with its own random identifier.
            SsoCustomUserRoles obj = m_FactorySSO.CreateSsoCustomUserRoles(Parent, ReadOnly);
            if (obj != null)
            {
                m_ObjectCountSSO++;
                obj.Root(m_Root);
                obj.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(obj);
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Class to enable History for SsoCustomUserRole class.
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomUserRoleHistory CreateSsoCustomUserRoleHistory(Root root, DataObjectBase Parent)
        {
            // The history object is bound to the root supplied by the caller and is not registered
            // in the cache.
            SsoCustomUserRoleHistory obj = m_FactorySSO.CreateSsoCustomUserRoleHistory(Parent);
            if (obj != null)
            {
                obj.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///SsoCustomUserRoleHistories
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoCustomUserRoleHistories CreateSsoCustomUserRoleHistories(Root root, DataObjectBase Parent)
        {
            // Init supplies root and Parent, since the factory call carries neither.
            SsoCustomUserRoleHistories obj = m_FactorySSO.CreateSsoCustomUserRoleHistories();
            if (obj != null)
            {
                obj.Init(root, Parent);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Represents the property value for a SsoGlobal instance. It is dependent on the SsoPropValueParent generic class.
        /// </summary>
        /// <param name="ID">The unique identifier.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoGlobalPropertyValue CreateSsoGlobalPropertyValue(System.Guid ID, DataCollectionBase<SsoGlobalPropertyValue> Parent, Boolean ReadOnly)
        {
          // Global property values follow the same cache-first rule: on a hit, nothing is created
          // or counted.
          SsoGlobalPropertyValue obj = (SsoGlobalPropertyValue)m_Root.Cache.GetObject(ID);
          if (obj == null)
          {
            obj = m_FactorySSO.CreateSsoGlobalPropertyValue(Parent, ReadOnly);
            if (obj != null)
            {
              m_ObjectCountSSO++;
              obj.Root(m_Root);
              obj.Identification(ID);
              m_Root.Cache.AddObject(obj);
            }
          }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Data collection class for  objects.
        /// </summary>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoGlobalPropertyValues CreateSsoGlobalPropertyValues(DataObjectBase Parent, Boolean ReadOnly)
        {
            // The collection is new on every call and is registered under a generated Guid.
            SsoGlobalPropertyValues obj = m_FactorySSO.CreateSsoGlobalPropertyValues(Parent, ReadOnly);
            if (obj != null)
            {
                m_ObjectCountSSO++;
                obj.Root(m_Root);
                obj.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(obj);
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Class to enable History for SsoGlobalPropertyValue class.
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoGlobalPropertyValueHistory CreateSsoGlobalPropertyValueHistory(Root root, DataObjectBase Parent)
        {
            // The history object is counted in the SSO area but not identified or cached.
            SsoGlobalPropertyValueHistory obj = m_FactorySSO.CreateSsoGlobalPropertyValueHistory(Parent);
            if (obj != null)
            {
                obj.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///SsoGlobalPropertyValueHistories
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoGlobalPropertyValueHistories CreateSsoGlobalPropertyValueHistories(Root root, DataObjectBase Parent)
        {
            // The collection is initialised with the caller's root and Parent after creation, and
            // it is counted only if the factory returned one.
            SsoGlobalPropertyValueHistories obj = m_FactorySSO.CreateSsoGlobalPropertyValueHistories();
            if (obj != null)
            {
                obj.Init(root, Parent);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///SsoManualGroup
        /// </summary>
        /// <param name="ID">The unique identifier.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualGroup CreateSsoManualGroup(System.Guid ID, DataCollectionBase<SsoManualGroup> Parent, Boolean ReadOnly)
        {
          // A manual group already held under this ID is returned directly, and the cast throws if
          // the ID belongs to another type.
          SsoManualGroup obj = (SsoManualGroup)m_Root.Cache.GetObject(ID);
          if (obj == null)
          {
            obj = m_FactorySSO.CreateSsoManualGroup(Parent, ReadOnly);
            if (obj != null)
            {
              m_ObjectCountSSO++;
              obj.Root(m_Root);
              obj.Identification(ID);
              m_Root.Cache.AddObject(obj);
            }
          }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Data collection class for SsoManualGroup objects.
        /// </summary>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualGroups CreateSsoManualGroups(DataObjectBase Parent, Boolean ReadOnly)
        {
            // A fresh collection is created and cached every time. No existing manual group
            // collection is reused.
            SsoManualGroups obj = m_FactorySSO.CreateSsoManualGroups(Parent, ReadOnly);
            if (obj != null)
            {
                m_ObjectCountSSO++;
                obj.Root(m_Root);
                obj.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(obj);
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Class to enable History for SsoManualGroup class.
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualGroupHistory CreateSsoManualGroupHistory(Root root, DataObjectBase Parent)
        {
            // The root comes from the argument; the object gets no ID and is kept out of the
            // cache.
            SsoManualGroupHistory obj = m_FactorySSO.CreateSsoManualGroupHistory(Parent);
            if (obj != null)
            {
                obj.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///SsoManualGroupHistories
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualGroupHistories CreateSsoManualGroupHistories(Root root, DataObjectBase Parent)
        {
            // Init binds the collection to root and Parent. The factory takes no arguments.
            SsoManualGroupHistories obj = m_FactorySSO.CreateSsoManualGroupHistories();
            if (obj != null)
            {
                obj.Init(root, Parent);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Represents the property value for a SsoManualGroup instance. It is dependent on the SsoPropValueParent generic class.
        /// </summary>
        /// <param name="ID">The unique identifier.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualGroupPropertyValue CreateSsoManualGroupPropertyValue(System.Guid ID, DataCollectionBase<SsoManualGroupPropertyValue> Parent, Boolean ReadOnly)
        {
          // The cache is checked before creation, so the count reflects only property values made
          // here.
          SsoManualGroupPropertyValue obj = (SsoManualGroupPropertyValue)m_Root.Cache.GetObject(ID);
          if (obj == null)
          {
            obj = m_FactorySSO.CreateSsoManualGroupPropertyValue(Parent, ReadOnly);
            if (obj != null)
            {
              m_ObjectCountSSO++;
              obj.Root(m_Root);
              obj.Identification(ID);
              m_Root.Cache.AddObject(obj);
            }
          }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Data collection class for  objects.
        /// </summary>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualGroupPropertyValues CreateSsoManualGroupPropertyValues(DataObjectBase Parent, Boolean ReadOnly)
        {
            // Each call produces a new collection with a new Guid, counted and cached.
            SsoManualGroupPropertyValues obj = m_FactorySSO.CreateSsoManualGroupPropertyValues(Parent, ReadOnly);
            if (obj != null)
            {
                m_ObjectCountSSO++;
                obj.Root(m_Root);
                obj.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(obj);
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Class to enable History for SsoManualGroupPropertyValue class.
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualGroupPropertyValueHistory CreateSsoManualGroupPropertyValueHistory(Root root, DataObjectBase Parent)
        {
            // A null from the factory is returned without SetRoot or counting.
            SsoManualGroupPropertyValueHistory obj = m_FactorySSO.CreateSsoManualGroupPropertyValueHistory(Parent);
            if (obj != null)
            {
                obj.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///SsoManualGroupPropertyValueHistories
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualGroupPropertyValueHistories CreateSsoManualGroupPropertyValueHistories(Root root, DataObjectBase Parent)
        {
            // The collection is not cached; it gets its root and Parent only through Init.
            SsoManualGroupPropertyValueHistories obj = m_FactorySSO.CreateSsoManualGroupPropertyValueHistories();
            if (obj != null)
            {
                obj.Init(root, Parent);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Represents the role of the custom group. Item is considered to be a member of this group. A permission defines an access permission for locking down an item in the Directory tree of Workspace. Attributes define names of columns in Dorveren EVdatabase.
        /// </summary>
        /// <param name="ID">The unique identifier.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualGroupRole CreateSsoManualGroupRole(System.Guid ID, DataCollectionBase<SsoManualGroupRole> Parent, Boolean ReadOnly)
        {
          // A cached role is reused without regard to Parent or ReadOnly. A new one gets m_Root
          // and this ID before it is cached.
          SsoManualGroupRole obj = (SsoManualGroupRole)m_Root.Cache.GetObject(ID);
          if (obj == null)
          {
            obj = m_FactorySSO.CreateSsoManualGroupRole(Parent, ReadOnly);
            if (obj != null)
            {
              m_ObjectCountSSO++;
              obj.Root(m_Root);
              obj.Identification(ID);
              m_Root.Cache.AddObject(obj);
            }
          }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Data collection class for  objects.
        /// </summary>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualGroupRoles CreateSsoManualGroupRoles(DataObjectBase Parent, Boolean ReadOnly)
        {
            // The role collection is never looked up, so duplicates arise if this is called twice
            // for one parent.
            SsoManualGroupRoles obj = m_FactorySSO.CreateSsoManualGroupRoles(Parent, ReadOnly);
            if (obj != null)
            {
                m_ObjectCountSSO++;
                obj.Root(m_Root);
                obj.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(obj);
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Class to enable History for SsoManualGroupRole class.
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualGroupRoleHistory CreateSsoManualGroupRoleHistory(Root root, DataObjectBase Parent)
        {
            // The history object takes the root supplied by the caller and is not cached, so each
            // call creates a new one.
            SsoManualGroupRoleHistory obj = m_FactorySSO.CreateSsoManualGroupRoleHistory(Parent);
            if (obj != null)
            {
                obj.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///SsoManualGroupRoleHistories
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualGroupRoleHistories CreateSsoManualGroupRoleHistories(Root root, DataObjectBase Parent)
        {
            // Init sets root and Parent after the factory call without arguments, and the count
            // rises only for a non-null collection.
            SsoManualGroupRoleHistories obj = m_FactorySSO.CreateSsoManualGroupRoleHistories();
            if (obj != null)
            {
                obj.Init(root, Parent);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///SsoManualUser
        /// </summary>
        /// <param name="ID">The unique identifier.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualUser CreateSsoManualUser(System.Guid ID, DataCollectionBase<SsoManualUser> Parent, Boolean ReadOnly)
        {
          // An existing manual user under this ID is returned as it is. A new one is counted,
          // rooted, identified and then cached.
          SsoManualUser obj = (SsoManualUser)m_Root.Cache.GetObject(ID);
          if (obj == null)
          {
            obj = m_FactorySSO.CreateSsoManualUser(Parent, ReadOnly);
            if (obj != null)
            {
              m_ObjectCountSSO++;
              obj.Root(m_Root);
              obj.Identification(ID);
              m_Root.Cache.AddObject(obj);
            }
          }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Data collection class for SsoManualUser objects.
        /// </summary>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualUsers CreateSsoManualUsers(DataObjectBase Parent, Boolean ReadOnly)
        {
            // The collection always receives a new random ID and is cached on every non-null
            // creation.
            SsoManualUsers obj = m_FactorySSO.CreateSsoManualUsers(Parent, ReadOnly);
            if (obj != null)
            {
                m_ObjectCountSSO++;
                obj.Root(m_Root);
                obj.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(obj);
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Class to enable History for SsoManualUser class.
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualUserHistory CreateSsoManualUserHistory(Root root, DataObjectBase Parent)
        {
            // The root argument is used, not m_Root. The object is neither identified nor cached.
            SsoManualUserHistory obj = m_FactorySSO.CreateSsoManualUserHistory(Parent);
            if (obj != null)
            {
                obj.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///SsoManualUserHistories
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualUserHistories CreateSsoManualUserHistories(Root root, DataObjectBase Parent)
        {
            // Init must provide root and Parent because the factory is called without them.
            SsoManualUserHistories obj = m_FactorySSO.CreateSsoManualUserHistories();
            if (obj != null)
            {
                obj.Init(root, Parent);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Represents a structure that identifies a manual user manual group by the PK-id of the two underlying tables.
        /// </summary>
        /// <param name="ID">The unique identifier.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualUserManualGroup CreateSsoManualUserManualGroup(System.Guid ID, DataCollectionBase<SsoManualUserManualGroup> Parent, Boolean ReadOnly)
        {
          // The cast fails with InvalidCastException if the ID is cached as another type. A null
          // lookup leads to creation.
          SsoManualUserManualGroup obj = (SsoManualUserManualGroup)m_Root.Cache.GetObject(ID);
          if (obj == null)
          {
            obj = m_FactorySSO.CreateSsoManualUserManualGroup(Parent, ReadOnly);
            if (obj != null)
            {
              m_ObjectCountSSO++;
              obj.Root(m_Root);
              obj.Identification(ID);
              m_Root.Cache.AddObject(obj);
            }
          }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Data collection class for  objects.
        /// </summary>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualUserManualGroups CreateSsoManualUserManualGroups(DataObjectBase Parent, Boolean ReadOnly)
        {
            // Every call makes a distinct collection with its own Guid; none is ever reused here.
            SsoManualUserManualGroups obj = m_FactorySSO.CreateSsoManualUserManualGroups(Parent, ReadOnly);
            if (obj != null)
            {
                m_ObjectCountSSO++;
                obj.Root(m_Root);
                obj.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(obj);
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Class to enable History for SsoManualUserManualGroup class.
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualUserManualGroupHistory CreateSsoManualUserManualGroupHistory(Root root, DataObjectBase Parent)
        {
            // Each non-null history object is counted once and bound to the caller's root, with no
            // cache entry.
            SsoManualUserManualGroupHistory obj = m_FactorySSO.CreateSsoManualUserManualGroupHistory(Parent);
            if (obj != null)
            {
                obj.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///SsoManualUserManualGroupHistories
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualUserManualGroupHistories CreateSsoManualUserManualGroupHistories(Root root, DataObjectBase Parent)
        {
            // Root and Parent arrive through Init, and a null from the factory is returned without
            // counting.
            SsoManualUserManualGroupHistories obj = m_FactorySSO.CreateSsoManualUserManualGroupHistories();
            if (obj != null)
            {
                obj.Init(root, Parent);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Represents the property value for a SsoManualUser instance. It is dependent on the SsoPropValueParent generic class.
        /// </summary>
        /// <param name="ID">The unique identifier.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualUserPropertyValue CreateSsoManualUserPropertyValue(System.Guid ID, DataCollectionBase<SsoManualUserPropertyValue> Parent, Boolean ReadOnly)
        {
          // A cache hit returns the existing property value and ignores ReadOnly, so the result
          // may not be of the requested kind.
          SsoManualUserPropertyValue obj = (SsoManualUserPropertyValue)m_Root.Cache.GetObject(ID);
          if (obj == null)
          {
            obj = m_FactorySSO.CreateSsoManualUserPropertyValue(Parent, ReadOnly);
            if (obj != null)
            {
              m_ObjectCountSSO++;
              obj.Root(m_Root);
              obj.Identification(ID);
              m_Root.Cache.AddObject(obj);
            }
          }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Data collection class for  objects.
        /// </summary>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualUserPropertyValues CreateSsoManualUserPropertyValues(DataObjectBase Parent, Boolean ReadOnly)
        {
            // A new collection with a generated Guid is created, counted and cached on every call.
            SsoManualUserPropertyValues obj = m_FactorySSO.CreateSsoManualUserPropertyValues(Parent, ReadOnly);
            if (obj != null)
            {
                m_ObjectCountSSO++;
                obj.Root(m_Root);
                obj.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(obj);
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Class to enable History for SsoManualUserPropertyValue class.
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualUserPropertyValueHistory CreateSsoManualUserPropertyValueHistory(Root root, DataObjectBase Parent)
        {
            // The history object is bound to the given root and stays out of the cache.
            SsoManualUserPropertyValueHistory obj = m_FactorySSO.CreateSsoManualUserPropertyValueHistory(Parent);
            if (obj != null)
            {
                obj.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///SsoManualUserPropertyValueHistories
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualUserPropertyValueHistories CreateSsoManualUserPropertyValueHistories(Root root, DataObjectBase Parent)
        {
            // The factory takes no arguments; Init supplies the root and Parent.
            SsoManualUserPropertyValueHistories obj = m_FactorySSO.CreateSsoManualUserPropertyValueHistories();
            if (obj != null)
            {
                obj.Init(root, Parent);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Represents the role of the custom group. Item is considered to be a member of this group. A permission defines an access permission for locking down an item in the Directory tree of Workspace. Attributes define names of columns in Dorveren EVdatabase.
        /// </summary>
        /// <param name="ID">The unique identifier.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualUserRole CreateSsoManualUserRole(System.Guid ID, DataCollectionBase<SsoManualUserRole> Parent, Boolean ReadOnly)
        {
          // A role already cached under this ID is returned without creation or counting.
          SsoManualUserRole obj = (SsoManualUserRole)m_Root.Cache.GetObject(ID);
          if (obj == null)
          {
            obj = m_FactorySSO.CreateSsoManualUserRole(Parent, ReadOnly);
            if (obj != null)
            {
              m_ObjectCountSSO++;
              obj.Root(m_Root);
              obj.Identification(ID);
              m_Root.Cache.AddObject(obj);
            }
          }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Data collection class for SsoManualUserRole objects.
        /// </summary>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualUserRoles CreateSsoManualUserRoles(DataObjectBase Parent, Boolean ReadOnly)
        {
            // The collection is always new and registered under a freshly generated identifier.
            SsoManualUserRoles obj = m_FactorySSO.CreateSsoManualUserRoles(Parent, ReadOnly);
            if (obj != null)
            {
                m_ObjectCountSSO++;
                obj.Root(m_Root);
                obj.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(obj);
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Class to enable History for SsoManualUserRole class.
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualUserRoleHistory CreateSsoManualUserRoleHistory(Root root, DataObjectBase Parent)
        {
            // The root comes from the caller. No ID is set, so repeated calls yield separate
            // history objects.
            SsoManualUserRoleHistory obj = m_FactorySSO.CreateSsoManualUserRoleHistory(Parent);
            if (obj != null)
            {
                obj.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///SsoManualUserRoleHistories
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoManualUserRoleHistories CreateSsoManualUserRoleHistories(Root root, DataObjectBase Parent)
        {
            // Init binds root and Parent, and the collection is counted only when the factory
            // returned one.
            SsoManualUserRoleHistories obj = m_FactorySSO.CreateSsoManualUserRoleHistories();
            if (obj != null)
            {
                obj.Init(root, Parent);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///SsoPermission
        /// </summary>
        /// <param name="ID">The unique identifier.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoPermission CreateSsoPermission(System.Guid ID, DataCollectionBase<SsoPermission> Parent, Boolean ReadOnly)
        {
          // A permission cached under this ID is returned as it is. Only a cache miss creates,
          // counts and registers a new one.
          SsoPermission obj = (SsoPermission)m_Root.Cache.GetObject(ID);
          if (obj == null)
          {
            obj = m_FactorySSO.CreateSsoPermission(Parent, ReadOnly);
            if (obj != null)
            {
              m_ObjectCountSSO++;
              obj.Root(m_Root);
              obj.Identification(ID);
              m_Root.Cache.AddObject(obj);
            }
          }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Data collection class for SsoPermission objects.
        /// </summary>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoPermissions CreateSsoPermissions(DataObjectBase Parent, Boolean ReadOnly)
        {
            // Each call yields a distinct permission collection with its own random Guid.
            SsoPermissions obj = m_FactorySSO.CreateSsoPermissions(Parent, ReadOnly);
            if (obj != null)
            {
                m_ObjectCountSSO++;
                obj.Root(m_Root);
                obj.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(obj);
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Class to enable History for SsoPermission class.
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoPermissionHistory CreateSsoPermissionHistory(Root root, DataObjectBase Parent)
        {
            // The history object takes the caller's root and is neither identified nor cached.
            SsoPermissionHistory obj = m_FactorySSO.CreateSsoPermissionHistory(Parent);
            if (obj != null)
            {
                obj.SetRoot(root);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///SsoPermissionHistories
        /// </summary>
        /// <param name="root">The Root AlnoLix object.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoPermissionHistories CreateSsoPermissionHistories(Root root, DataObjectBase Parent)
        {
            // Init supplies root and Parent after the factory call without arguments.
            SsoPermissionHistories obj = m_FactorySSO.CreateSsoPermissionHistories();
            if (obj != null)
            {
                obj.Init(root, Parent);
                m_ObjectCountSSO++;
            }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Represents the SSO table WSAT_PROP_DATATYPE which holds the data types being used in WS.
        /// </summary>
        /// <param name="ID">The unique identifier.</param>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoPropertyDataType CreateSsoPropertyDataType(System.Guid ID, DataCollectionBase<SsoPropertyDataType> Parent, Boolean ReadOnly)
        {
          // A cached data type under this ID is reused, with Parent and ReadOnly ignored on that
          // path, and the cast throws if the ID is held by another type.
          SsoPropertyDataType obj = (SsoPropertyDataType)m_Root.Cache.GetObject(ID);
          if (obj == null)
          {
            obj = m_FactorySSO.CreateSsoPropertyDataType(Parent, ReadOnly);
            if (obj != null)
            {
              m_ObjectCountSSO++;
              obj.Root(m_Root);
              obj.Identification(ID);
              m_Root.Cache.AddObject(obj);
            }
          }
            return obj;
        }
        ///<summary>
        /// Constructs a new instance of the class.
        ///Data collection class for  objects.
        /// </summary>
        /// <param name="Parent">The object Parent.</param>
        /// <param name="ReadOnly">A Boolean value indicating whats sort of object will be created (readonly or settable).</param>
        /// <returns> the AlnoLix object</returns>
        internal SsoPropertyDataTypes CreateSsoPropertyDataTypes(DataObjectBase Parent, Boolean ReadOnly)
        {
            // The collection is always new, counted once and cached under a newly generated Guid.
            SsoPropertyDataTypes obj = m_FactorySSO.CreateSsoPropertyDataTypes(Parent, ReadOnly);
            if (obj != null)
            {
                m_ObjectCountSSO++;
                obj.Root(m_Root);
                obj.Identification(Guid.NewGuid());
                m_Root.Cache.AddObject(obj);
            }
            return obj;
        }
        #endregion

    }
}

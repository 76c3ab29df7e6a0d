/*
 * Builds modelling-tree objects by passing construction to m_FactoryModelling and then wiring each
 * result into the tree. Entity methods return whatever m_Root.Cache holds under the given ID, and
 * only on a miss do they create a new object, set its root and ID, and cache it. Collection
 * methods always create a new object, give it a fresh Guid and cache it. History and histories
 * methods attach the root the caller passes and never touch the cache. Each successful creation
 * raises the shared counter m_ObjectCountModelling, while a cache hit does not, and a null from
 * the factory is returned to the caller with no side effects.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace AlnoLix.Tree
{
	// the have to be declared "public sealed" to generate right
	// class definations for references in method signatures
	public sealed partial class ClassFactoryManager
	{
		#region -------------------- ClassFactory

        /// <summary>
        /// The caller supplies the root here instead of the manager's m_Root, and Parent goes to
        /// the factory itself. Nothing is read from or added to m_Root.Cache, so each call reaches
        /// the factory again, and two successful calls with the same Parent raise
        /// m_ObjectCountModelling by two.
        /// </summary>
        internal ModelAttributeTableHistory CreateModelAttributeTableHistory(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelAttributeTableHistory(Parent);
            if (retValue != null)
            {
                // The root is attached and the object counted only for a non-null result. The
                // counter rises after SetRoot, so a SetRoot that throws leaves the count
                // unchanged.
                retValue.SetRoot(root);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            // A null from the factory comes back as is, with no root set and nothing counted.
            return retValue;
        }

        /// <summary>
        /// The factory call here takes no arguments, so Parent reaches the new collection only
        /// through Init, together with the caller's root.
        /// </summary>
        internal ModelAttributeTableHistories CreateModelAttributeTableHistories(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelAttributeTableHistories();
            if (retValue != null)
            {
                // Init is the single step that attaches both parent and root, so a non-null result
                // leaves this method with both set. The counter rises only after Init returns.
                retValue.Init(root, Parent);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// Returns the object held in m_Root.Cache under ID and creates one only on a miss. For
        /// example, a first call with some ID finds nothing, builds a map, raises the counter from
        /// n to n+1 and caches it. A second call with the same ID returns that same instance,
        /// leaves the counter at n+1 and ignores the Parent and ReadOnly it was given.
        /// </summary>
        internal ModelAttributeTableMap CreateModelAttributeTableMap(Guid ID, DataCollectionBase<ModelAttributeTableMap> Parent, bool ReadOnly )
        {
			// GetObject yields null on a miss, and the cast passes null through. If an object of a
			// different type is stored under this ID, the cast throws InvalidCastException
			// instead.
			var retValue = (ModelAttributeTableMap)m_Root.Cache.GetObject(ID);
			if (retValue == null)
			{
				// Parent and ReadOnly take effect only on this path. An object found in the cache
				// keeps the parent and read-only state it was created with.
				retValue = m_FactoryModelling.CreateModelAttributeTableMap(Parent, ReadOnly);
				if (retValue != null)
				{
					// track object count for testing purposes
					m_ObjectCountModelling ++;
					// Root and ID are set before AddObject, which gets no separate key. This lets
					// the GetObject(ID) lookup above find the object on later calls.
					retValue.Root(m_Root);
					retValue.Identification(ID);
					m_Root.Cache.AddObject(retValue);
				}
			}
			// When the factory returns null nothing is cached, so a later call with the same ID
			// goes to the factory again.
			return retValue;
        }

        /// <summary>
        /// Collections skip the cache lookup and always call the factory. Each result gets a newly
        /// generated Guid, so two calls with the same Parent create two cache entries under
        /// different keys and raise the counter by two.
        /// </summary>
        internal ModelAttributeTableMaps CreateModelAttributeTableMaps(DataObjectBase Parent, bool ReadOnly)
        {
			var retValue = m_FactoryModelling.CreateModelAttributeTableMaps( Parent, ReadOnly );
            if (retValue != null)
			{
				// track object count for testing purposes
				m_ObjectCountModelling++;
			    // The root comes from the manager's m_Root, as in the entity methods, not from a
			    // caller argument as in the history methods.
			    retValue.Root( m_Root );
				// There is no ID parameter, so a fresh Guid gives each collection its own cache
				// key, apart from the caller-supplied IDs of entities.
				retValue.Identification( Guid.NewGuid() );
				m_Root.Cache.AddObject(retValue);
		    }
            return retValue;
        }

        /// <summary>
        /// Same shape as the attribute-table history: Parent goes to the factory, the caller's root
        /// is attached with SetRoot, and m_Root.Cache is neither read nor written.
        /// </summary>
        internal ModelAttributeTableMapHistory CreateModelAttributeTableMapHistory(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelAttributeTableMapHistory(Parent);
            if (retValue != null)
            {
                retValue.SetRoot(root);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        internal ModelAttributeTableMapHistories CreateModelAttributeTableMapHistories(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelAttributeTableMapHistories();
            if (retValue != null)
            {
                // The caller's root and Parent are bound in one call. A null from the factory
                // skips this step and the count.
                retValue.Init(root, Parent);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// Cubes follow the entity rule of one instance per ID in m_Root.Cache. Asking for the same
        /// cube ID under two different parent collections returns the instance built for the first
        /// parent, because the second call never reaches the factory.
        /// </summary>
        internal ModelCube CreateModelCube(Guid ID, DataCollectionBase<ModelCube> Parent, bool ReadOnly )
        {
			var retValue = (ModelCube)m_Root.Cache.GetObject(ID);
			if (retValue == null)
			{
				// Reached only when the cache has no entry for ID. A null result here leaves the
				// cache untouched and is returned.
				retValue = m_FactoryModelling.CreateModelCube(Parent, ReadOnly);
				if (retValue != null)
				{
					// track object count for testing purposes
					m_ObjectCountModelling ++;
					// Root is set before Identification, and both before AddObject, so the cache
					// entry carries the ID that later GetObject(ID) calls look for.
					retValue.Root(m_Root);
					retValue.Identification(ID);
					m_Root.Cache.AddObject(retValue);
				}
			}
			return retValue;
        }

        /// <summary>
        /// Each call yields a new cube collection with its own Guid. Nothing here reuses an earlier
        /// collection for the same Parent.
        /// </summary>
        internal ModelCubes CreateModelCubes(DataObjectBase Parent, bool ReadOnly)
        {
			var retValue = m_FactoryModelling.CreateModelCubes( Parent, ReadOnly );
            if (retValue != null)
			{
				// track object count for testing purposes
				m_ObjectCountModelling++;
			    retValue.Root( m_Root );
				retValue.Identification( Guid.NewGuid() );
				// Caching comes after the Guid is assigned, so the entry is stored under that new
				// ID.
				m_Root.Cache.AddObject(retValue);
		    }
            return retValue;
        }

        /// <summary>
        /// Cube history objects get the root argument as passed; the code does not compare it with
        /// m_Root.
        /// </summary>
        internal ModelCubeHistory CreateModelCubeHistory(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelCubeHistory(Parent);
            if (retValue != null)
            {
                retValue.SetRoot(root);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// Builds the cube histories collection and binds it to root and Parent through Init. A
        /// null from the factory returns null without counting.
        /// </summary>
        internal ModelCubeHistories CreateModelCubeHistories(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelCubeHistories();
            if (retValue != null)
            {
                retValue.Init(root, Parent);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// A type mismatch in the cache shows up here. If a ModelCube is stored under the ID
        /// requested for a dimension, the cast to ModelCubeDimension throws instead of creating a
        /// new dimension.
        /// </summary>
        internal ModelCubeDimension CreateModelCubeDimension(Guid ID, DataCollectionBase<ModelCubeDimension> Parent, bool ReadOnly )
        {
			var retValue = (ModelCubeDimension)m_Root.Cache.GetObject(ID);
			if (retValue == null)
			{
				// ReadOnly is forwarded unchanged to the factory; this method does not read it.
				retValue = m_FactoryModelling.CreateModelCubeDimension(Parent, ReadOnly);
				if (retValue != null)
				{
					// track object count for testing purposes
					m_ObjectCountModelling ++;
					retValue.Root(m_Root);
					retValue.Identification(ID);
					// From here on, a repeat call with the same ID returns this instance and
					// leaves the counter alone.
					m_Root.Cache.AddObject(retValue);
				}
			}
			return retValue;
        }

        /// <summary>
        /// Cube dimension collections get a fresh Guid on every call. A caller that needs one
        /// shared collection per cube has to keep the returned reference, since this method never
        /// returns an earlier one.
        /// </summary>
        internal ModelCubeDimensions CreateModelCubeDimensions(DataObjectBase Parent, bool ReadOnly)
        {
			var retValue = m_FactoryModelling.CreateModelCubeDimensions( Parent, ReadOnly );
            if (retValue != null)
			{
				// track object count for testing purposes
				m_ObjectCountModelling++;
			    retValue.Root( m_Root );
				retValue.Identification( Guid.NewGuid() );
				m_Root.Cache.AddObject(retValue);
		    }
            return retValue;
        }

        /// <summary>
        /// Parent goes to the factory and the caller's root is attached afterwards. A SetRoot that
        /// throws prevents the count.
        /// </summary>
        internal ModelCubeDimensionHistory CreateModelCubeDimensionHistory(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelCubeDimensionHistory(Parent);
            if (retValue != null)
            {
                retValue.SetRoot(root);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// Init receives the caller's root and Parent in that order, after the argument-free
        /// factory call.
        /// </summary>
        internal ModelCubeDimensionHistories CreateModelCubeDimensionHistories(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelCubeDimensionHistories();
            if (retValue != null)
            {
                retValue.Init(root, Parent);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// The counter is raised before Root and Identification. If either of them throws, the
        /// count already includes a rule that never reached the cache.
        /// </summary>
        internal ModelCubeRule CreateModelCubeRule(Guid ID, DataCollectionBase<ModelCubeRule> Parent, bool ReadOnly )
        {
			var retValue = (ModelCubeRule)m_Root.Cache.GetObject(ID);
			if (retValue == null)
			{
				// Example: two calls for the same rule ID, the first with ReadOnly true and the
				// second with false, both return the instance created in the first call with
				// ReadOnly true, because the second call never reaches this line.
				retValue = m_FactoryModelling.CreateModelCubeRule(Parent, ReadOnly);
				if (retValue != null)
				{
					// track object count for testing purposes
					m_ObjectCountModelling ++;
					retValue.Root(m_Root);
					retValue.Identification(ID);
					m_Root.Cache.AddObject(retValue);
				}
			}
			return retValue;
        }

        /// <summary>
        /// Rule collections are cached but never looked up here, so a later call with the same
        /// Parent still goes to the factory.
        /// </summary>
        internal ModelCubeRules CreateModelCubeRules(DataObjectBase Parent, bool ReadOnly)
        {
			var retValue = m_FactoryModelling.CreateModelCubeRules( Parent, ReadOnly );
            if (retValue != null)
			{
				// track object count for testing purposes
				m_ObjectCountModelling++;
			    retValue.Root( m_Root );
				retValue.Identification( Guid.NewGuid() );
				m_Root.Cache.AddObject(retValue);
		    }
            return retValue;
        }

        internal ModelCubeRuleHistory CreateModelCubeRuleHistory(Root root, DataObjectBase Parent)
        {
            // Parent goes straight to the factory, and the rule history is never cached.
            var retValue = m_FactoryModelling.CreateModelCubeRuleHistory(Parent);
            if (retValue != null)
            {
                retValue.SetRoot(root);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        internal ModelCubeRuleHistories CreateModelCubeRuleHistories(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelCubeRuleHistories();
            if (retValue != null)
            {
                // Init attaches the caller's root and Parent. Nothing is cached for this
                // collection.
                retValue.Init(root, Parent);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// Cube steps take the same cache-first path. A cache hit returns before any factory call,
        /// so m_ObjectCountModelling does not change for it.
        /// </summary>
        internal ModelCubeStep CreateModelCubeStep(Guid ID, DataCollectionBase<ModelCubeStep> Parent, bool ReadOnly )
        {
			var retValue = (ModelCubeStep)m_Root.Cache.GetObject(ID);
			if (retValue == null)
			{
				retValue = m_FactoryModelling.CreateModelCubeStep(Parent, ReadOnly);
				if (retValue != null)
				{
					// track object count for testing purposes
					m_ObjectCountModelling ++;
					retValue.Root(m_Root);
					retValue.Identification(ID);
					// Once registered, the step is shared: every later request for this ID gets
					// this same object back.
					m_Root.Cache.AddObject(retValue);
				}
			}
			return retValue;
        }

        internal ModelCubeSteps CreateModelCubeSteps(DataObjectBase Parent, bool ReadOnly)
        {
			// A step collection is always new and always cached under a fresh Guid, so each
			// successful call adds one cache entry.
			var retValue = m_FactoryModelling.CreateModelCubeSteps( Parent, ReadOnly );
            if (retValue != null)
			{
				// track object count for testing purposes
				m_ObjectCountModelling++;
			    retValue.Root( m_Root );
				retValue.Identification( Guid.NewGuid() );
				m_Root.Cache.AddObject(retValue);
		    }
            return retValue;
        }

        internal ModelCubeStepHistory CreateModelCubeStepHistory(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelCubeStepHistory(Parent);
            if (retValue != null)
            {
                // Uses the root passed in by the caller, not m_Root.
                retValue.SetRoot(root);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        internal ModelCubeStepHistories CreateModelCubeStepHistories(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelCubeStepHistories();
            if (retValue != null)
            {
                // The history collection gets root and Parent only through this call.
                retValue.Init(root, Parent);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// Worked count: creating dimensions with IDs A, B and then A again raises
        /// m_ObjectCountModelling by two, since the third call is a cache hit that returns the
        /// first object.
        /// </summary>
        internal ModelDimension CreateModelDimension(Guid ID, DataCollectionBase<ModelDimension> Parent, bool ReadOnly )
        {
			var retValue = (ModelDimension)m_Root.Cache.GetObject(ID);
			if (retValue == null)
			{
				retValue = m_FactoryModelling.CreateModelDimension(Parent, ReadOnly);
				if (retValue != null)
				{
					// track object count for testing purposes
					m_ObjectCountModelling ++;
					retValue.Root(m_Root);
					retValue.Identification(ID);
					m_Root.Cache.AddObject(retValue);
				}
			}
			return retValue;
        }

        /// <summary>
        /// Each successful call adds one counted, cached collection, whatever Parent is passed.
        /// </summary>
        internal ModelDimensions CreateModelDimensions(DataObjectBase Parent, bool ReadOnly)
        {
			var retValue = m_FactoryModelling.CreateModelDimensions( Parent, ReadOnly );
            if (retValue != null)
			{
				// track object count for testing purposes
				m_ObjectCountModelling++;
			    retValue.Root( m_Root );
				retValue.Identification( Guid.NewGuid() );
				m_Root.Cache.AddObject(retValue);
		    }
            return retValue;
        }

        /// <summary>
        /// Dimension history objects are built per call and are not registered in the cache.
        /// </summary>
        internal ModelDimensionHistory CreateModelDimensionHistory(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelDimensionHistory(Parent);
            if (retValue != null)
            {
                retValue.SetRoot(root);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// The counter rises only if the factory returns an object and Init completes.
        /// </summary>
        internal ModelDimensionHistories CreateModelDimensionHistories(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelDimensionHistories();
            if (retValue != null)
            {
                retValue.Init(root, Parent);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// The Parent argument here is the typed collection of attribute tables, so on a miss the
        /// factory receives the owning collection itself. The collection method below takes any
        /// DataObjectBase as its Parent.
        /// </summary>
        internal ModelDimensionAttributeTable CreateModelDimensionAttributeTable(Guid ID, DataCollectionBase<ModelDimensionAttributeTable> Parent, bool ReadOnly )
        {
			var retValue = (ModelDimensionAttributeTable)m_Root.Cache.GetObject(ID);
			if (retValue == null)
			{
				retValue = m_FactoryModelling.CreateModelDimensionAttributeTable(Parent, ReadOnly);
				if (retValue != null)
				{
					// track object count for testing purposes
					m_ObjectCountModelling ++;
					retValue.Root(m_Root);
					retValue.Identification(ID);
					m_Root.Cache.AddObject(retValue);
				}
			}
			return retValue;
        }

        /// <summary>
        /// Parent is a general DataObjectBase here, unlike the entity method above, which takes a
        /// typed collection.
        /// </summary>
        internal ModelDimensionAttributeTables CreateModelDimensionAttributeTables(DataObjectBase Parent, bool ReadOnly)
        {
			var retValue = m_FactoryModelling.CreateModelDimensionAttributeTables( Parent, ReadOnly );
            if (retValue != null)
			{
				// track object count for testing purposes
				m_ObjectCountModelling++;
			    retValue.Root( m_Root );
				retValue.Identification( Guid.NewGuid() );
				m_Root.Cache.AddObject(retValue);
		    }
            return retValue;
        }

        /// <summary>
        /// The root argument comes from the caller and Parent goes to the factory. Nothing is
        /// cached.
        /// </summary>
        internal ModelDimensionAttributeTableHistory CreateModelDimensionAttributeTableHistory(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelDimensionAttributeTableHistory(Parent);
            if (retValue != null)
            {
                retValue.SetRoot(root);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// Init ties the new histories collection to the caller's root and Parent.
        /// </summary>
        internal ModelDimensionAttributeTableHistories CreateModelDimensionAttributeTableHistories(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelDimensionAttributeTableHistories();
            if (retValue != null)
            {
                retValue.Init(root, Parent);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// The caller's ID is the cache key. An ID already used by a different modelling type leads
        /// to the cast failure, not to a second object.
        /// </summary>
        internal ModelDimensionAttributeTableStep CreateModelDimensionAttributeTableStep(Guid ID, DataCollectionBase<ModelDimensionAttributeTableStep> Parent, bool ReadOnly )
        {
			var retValue = (ModelDimensionAttributeTableStep)m_Root.Cache.GetObject(ID);
			if (retValue == null)
			{
				retValue = m_FactoryModelling.CreateModelDimensionAttributeTableStep(Parent, ReadOnly);
				if (retValue != null)
				{
					// track object count for testing purposes
					m_ObjectCountModelling ++;
					retValue.Root(m_Root);
					retValue.Identification(ID);
					m_Root.Cache.AddObject(retValue);
				}
			}
			return retValue;
        }

        /// <summary>
        /// Gets a new Guid on every call, so the same Parent never gets back an earlier step
        /// collection from this method.
        /// </summary>
        internal ModelDimensionAttributeTableSteps CreateModelDimensionAttributeTableSteps(DataObjectBase Parent, bool ReadOnly)
        {
			var retValue = m_FactoryModelling.CreateModelDimensionAttributeTableSteps( Parent, ReadOnly );
            if (retValue != null)
			{
				// track object count for testing purposes
				m_ObjectCountModelling++;
			    retValue.Root( m_Root );
				retValue.Identification( Guid.NewGuid() );
				m_Root.Cache.AddObject(retValue);
		    }
            return retValue;
        }

        /// <summary>
        /// Counted only when the factory returns an object and SetRoot completes.
        /// </summary>
        internal ModelDimensionAttributeTableStepHistory CreateModelDimensionAttributeTableStepHistory(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelDimensionAttributeTableStepHistory(Parent);
            if (retValue != null)
            {
                retValue.SetRoot(root);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// Argument-free factory call, then Init with root and Parent.
        /// </summary>
        internal ModelDimensionAttributeTableStepHistories CreateModelDimensionAttributeTableStepHistories(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelDimensionAttributeTableStepHistories();
            if (retValue != null)
            {
                retValue.Init(root, Parent);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// A dimension step found in the cache is returned untouched. Its root and ID were set when
        /// it was first created here.
        /// </summary>
        internal ModelDimensionStep CreateModelDimensionStep(Guid ID, DataCollectionBase<ModelDimensionStep> Parent, bool ReadOnly )
        {
			var retValue = (ModelDimensionStep)m_Root.Cache.GetObject(ID);
			if (retValue == null)
			{
				retValue = m_FactoryModelling.CreateModelDimensionStep(Parent, ReadOnly);
				if (retValue != null)
				{
					// track object count for testing purposes
					m_ObjectCountModelling ++;
					retValue.Root(m_Root);
					retValue.Identification(ID);
					m_Root.Cache.AddObject(retValue);
				}
			}
			return retValue;
        }

        /// <summary>
        /// Always creates and caches. Repeated calls keep adding entries rather than replacing one.
        /// </summary>
        internal ModelDimensionSteps CreateModelDimensionSteps(DataObjectBase Parent, bool ReadOnly)
        {
			var retValue = m_FactoryModelling.CreateModelDimensionSteps( Parent, ReadOnly );
            if (retValue != null)
			{
				// track object count for testing purposes
				m_ObjectCountModelling++;
			    retValue.Root( m_Root );
				retValue.Identification( Guid.NewGuid() );
				m_Root.Cache.AddObject(retValue);
		    }
            return retValue;
        }

        /// <summary>
        /// The root argument and m_Root may be different objects; this method uses the argument.
        /// </summary>
        internal ModelDimensionStepHistory CreateModelDimensionStepHistory(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelDimensionStepHistory(Parent);
            if (retValue != null)
            {
                retValue.SetRoot(root);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// The histories object is counted after Init succeeds.
        /// </summary>
        internal ModelDimensionStepHistories CreateModelDimensionStepHistories(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelDimensionStepHistories();
            if (retValue != null)
            {
                retValue.Init(root, Parent);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// Dimension types are shared per ID through m_Root.Cache. A miss with a null factory
        /// result returns null and caches nothing.
        /// </summary>
        internal ModelDimensionType CreateModelDimensionType(Guid ID, DataCollectionBase<ModelDimensionType> Parent, bool ReadOnly )
        {
			var retValue = (ModelDimensionType)m_Root.Cache.GetObject(ID);
			if (retValue == null)
			{
				retValue = m_FactoryModelling.CreateModelDimensionType(Parent, ReadOnly);
				if (retValue != null)
				{
					// track object count for testing purposes
					m_ObjectCountModelling ++;
					retValue.Root(m_Root);
					retValue.Identification(ID);
					m_Root.Cache.AddObject(retValue);
				}
			}
			return retValue;
        }

        /// <summary>
        /// A new dimension-type collection per call, keyed by a fresh Guid.
        /// </summary>
        internal ModelDimensionTypes CreateModelDimensionTypes(DataObjectBase Parent, bool ReadOnly)
        {
			var retValue = m_FactoryModelling.CreateModelDimensionTypes( Parent, ReadOnly );
            if (retValue != null)
			{
				// track object count for testing purposes
				m_ObjectCountModelling++;
			    retValue.Root( m_Root );
				retValue.Identification( Guid.NewGuid() );
				m_Root.Cache.AddObject(retValue);
		    }
            return retValue;
        }

        /// <summary>
        /// The Excel documentation entity is looked up by the caller's ID first. Parent and
        /// ReadOnly matter only when that lookup misses.
        /// </summary>
        internal ModelDocumentationExcel CreateModelDocumentationExcel(Guid ID, DataCollectionBase<ModelDocumentationExcel> Parent, bool ReadOnly )
        {
			var retValue = (ModelDocumentationExcel)m_Root.Cache.GetObject(ID);
			if (retValue == null)
			{
				retValue = m_FactoryModelling.CreateModelDocumentationExcel(Parent, ReadOnly);
				if (retValue != null)
				{
					// track object count for testing purposes
					m_ObjectCountModelling ++;
					retValue.Root(m_Root);
					retValue.Identification(ID);
					m_Root.Cache.AddObject(retValue);
				}
			}
			return retValue;
        }

        internal ModelDocumentationExcels CreateModelDocumentationExcels(DataObjectBase Parent, bool ReadOnly)
        {
			var retValue = m_FactoryModelling.CreateModelDocumentationExcels( Parent, ReadOnly );
            if (retValue != null)
			{
				// track object count for testing purposes
				m_ObjectCountModelling++;
			    retValue.Root( m_Root );
				// System.Guid is the same type as Guid in the other methods, because System is
				// imported at the top.
				retValue.Identification( System.Guid.NewGuid() );
				m_Root.Cache.AddObject(retValue);
		    }
            return retValue;
        }

        /// <summary>
        /// Passes Parent to the factory and attaches the caller's root.
        /// </summary>
        internal ModelDocumentationExcelHistory CreateModelDocumentationExcelHistory(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelDocumentationExcelHistory(Parent);
            if (retValue != null)
            {
                retValue.SetRoot(root);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// Parent reaches this collection only through Init.
        /// </summary>
        internal ModelDocumentationExcelHistories CreateModelDocumentationExcelHistories(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelDocumentationExcelHistories();
            if (retValue != null)
            {
                retValue.Init(root, Parent);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// On a miss the step is created, counted, rooted, identified and cached in that order. On
        /// a hit none of these happen.
        /// </summary>
        internal ModelDocumentationExcelStep CreateModelDocumentationExcelStep(Guid ID, DataCollectionBase<ModelDocumentationExcelStep> Parent, bool ReadOnly )
        {
			var retValue = (ModelDocumentationExcelStep)m_Root.Cache.GetObject(ID);
			if (retValue == null)
			{
				retValue = m_FactoryModelling.CreateModelDocumentationExcelStep(Parent, ReadOnly);
				if (retValue != null)
				{
					// track object count for testing purposes
					m_ObjectCountModelling ++;
					retValue.Root(m_Root);
					retValue.Identification(ID);
					m_Root.Cache.AddObject(retValue);
				}
			}
			return retValue;
        }

        /// <summary>
        /// Step collections are cached under a newly generated key and never looked up here.
        /// </summary>
        internal ModelDocumentationExcelSteps CreateModelDocumentationExcelSteps(DataObjectBase Parent, bool ReadOnly)
        {
			var retValue = m_FactoryModelling.CreateModelDocumentationExcelSteps( Parent, ReadOnly );
            if (retValue != null)
			{
				// track object count for testing purposes
				m_ObjectCountModelling++;
			    retValue.Root( m_Root );
				retValue.Identification( Guid.NewGuid() );
				m_Root.Cache.AddObject(retValue);
		    }
            return retValue;
        }

        /// <summary>
        /// Not cached, so repeated calls do not share one history object.
        /// </summary>
        internal ModelDocumentationExcelStepHistory CreateModelDocumentationExcelStepHistory(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelDocumentationExcelStepHistory(Parent);
            if (retValue != null)
            {
                retValue.SetRoot(root);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// A null from the factory skips Init and is returned.
        /// </summary>
        internal ModelDocumentationExcelStepHistories CreateModelDocumentationExcelStepHistories(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelDocumentationExcelStepHistories();
            if (retValue != null)
            {
                retValue.Init(root, Parent);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// The Word documentation entity is shared per ID. A second request with the same ID
        /// returns the cached instance even if a different parent collection is passed.
        /// </summary>
        internal ModelDocumentationWord CreateModelDocumentationWord(Guid ID, DataCollectionBase<ModelDocumentationWord> Parent, bool ReadOnly )
        {
			var retValue = (ModelDocumentationWord)m_Root.Cache.GetObject(ID);
			if (retValue == null)
			{
				retValue = m_FactoryModelling.CreateModelDocumentationWord(Parent, ReadOnly);
				if (retValue != null)
				{
					// track object count for testing purposes
					m_ObjectCountModelling ++;
					retValue.Root(m_Root);
					retValue.Identification(ID);
					m_Root.Cache.AddObject(retValue);
				}
			}
			return retValue;
        }

        internal ModelDocumentationWords CreateModelDocumentationWords(DataObjectBase Parent, bool ReadOnly)
        {
			var retValue = m_FactoryModelling.CreateModelDocumentationWords( Parent, ReadOnly );
            if (retValue != null)
			{
				// track object count for testing purposes
				m_ObjectCountModelling++;
			    retValue.Root( m_Root );
				// Another fully qualified System.Guid, same as Guid elsewhere.
				retValue.Identification( System.Guid.NewGuid() );
				m_Root.Cache.AddObject(retValue);
		    }
            return retValue;
        }

        /// <summary>
        /// The history gets the caller's root through SetRoot.
        /// </summary>
        internal ModelDocumentationWordHistory CreateModelDocumentationWordHistory(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelDocumentationWordHistory(Parent);
            if (retValue != null)
            {
                retValue.SetRoot(root);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// Bound to root and Parent by Init, then counted.
        /// </summary>
        internal ModelDocumentationWordHistories CreateModelDocumentationWordHistories(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelDocumentationWordHistories();
            if (retValue != null)
            {
                retValue.Init(root, Parent);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// Fields resolve through the cache first. The cast throws if a non-field object is stored
        /// under ID.
        /// </summary>
        internal ModelField CreateModelField(Guid ID, DataCollectionBase<ModelField> Parent, bool ReadOnly )
        {
			var retValue = (ModelField)m_Root.Cache.GetObject(ID);
			if (retValue == null)
			{
				retValue = m_FactoryModelling.CreateModelField(Parent, ReadOnly);
				if (retValue != null)
				{
					// track object count for testing purposes
					m_ObjectCountModelling ++;
					retValue.Root(m_Root);
					retValue.Identification(ID);
					m_Root.Cache.AddObject(retValue);
				}
			}
			return retValue;
        }

        /// <summary>
        /// Each call adds a fresh, counted, cached field collection.
        /// </summary>
        internal ModelFields CreateModelFields(DataObjectBase Parent, bool ReadOnly)
        {
			var retValue = m_FactoryModelling.CreateModelFields( Parent, ReadOnly );
            if (retValue != null)
			{
				// track object count for testing purposes
				m_ObjectCountModelling++;
			    retValue.Root( m_Root );
				retValue.Identification( Guid.NewGuid() );
				m_Root.Cache.AddObject(retValue);
		    }
            return retValue;
        }

        /// <summary>
        /// Field history objects are not cached and take the caller's root.
        /// </summary>
        internal ModelFieldHistory CreateModelFieldHistory(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelFieldHistory(Parent);
            if (retValue != null)
            {
                retValue.SetRoot(root);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// Init supplies root and Parent, which the argument-free factory call does not receive.
        /// </summary>
        internal ModelFieldHistories CreateModelFieldHistories(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelFieldHistories();
            if (retValue != null)
            {
                retValue.Init(root, Parent);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// Import/export entities follow the cache-first rule, so the counter rises once per
        /// distinct ID that is successfully created.
        /// </summary>
        internal ModelImportExport CreateModelImportExport(Guid ID, DataCollectionBase<ModelImportExport> Parent, bool ReadOnly )
        {
			var retValue = (ModelImportExport)m_Root.Cache.GetObject(ID);
			if (retValue == null)
			{
				retValue = m_FactoryModelling.CreateModelImportExport(Parent, ReadOnly);
				if (retValue != null)
				{
					// track object count for testing purposes
					m_ObjectCountModelling ++;
					retValue.Root(m_Root);
					retValue.Identification(ID);
					m_Root.Cache.AddObject(retValue);
				}
			}
			return retValue;
        }

        /// <summary>
        /// A fresh Guid per call means no two collections from this method share a cache key.
        /// </summary>
        internal ModelImportExports CreateModelImportExports(DataObjectBase Parent, bool ReadOnly)
        {
			var retValue = m_FactoryModelling.CreateModelImportExports( Parent, ReadOnly );
            if (retValue != null)
			{
				// track object count for testing purposes
				m_ObjectCountModelling++;
			    retValue.Root( m_Root );
				retValue.Identification( Guid.NewGuid() );
				m_Root.Cache.AddObject(retValue);
		    }
            return retValue;
        }

        /// <summary>
        /// Uses the root argument, not m_Root, and nothing is cached.
        /// </summary>
        internal ModelImportExportHistory CreateModelImportExportHistory(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelImportExportHistory(Parent);
            if (retValue != null)
            {
                retValue.SetRoot(root);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// Counted only after Init completes.
        /// </summary>
        internal ModelImportExportHistories CreateModelImportExportHistories(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelImportExportHistories();
            if (retValue != null)
            {
                retValue.Init(root, Parent);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// Columns are reused by ID. Parent and ReadOnly affect only a column created on a miss.
        /// </summary>
        internal ModelImportExportColumn CreateModelImportExportColumn(Guid ID, DataCollectionBase<ModelImportExportColumn> Parent, bool ReadOnly )
        {
			var retValue = (ModelImportExportColumn)m_Root.Cache.GetObject(ID);
			if (retValue == null)
			{
				retValue = m_FactoryModelling.CreateModelImportExportColumn(Parent, ReadOnly);
				if (retValue != null)
				{
					// track object count for testing purposes
					m_ObjectCountModelling ++;
					retValue.Root(m_Root);
					retValue.Identification(ID);
					m_Root.Cache.AddObject(retValue);
				}
			}
			return retValue;
        }

        /// <summary>
        /// Column collections are always created anew and cached under a fresh Guid.
        /// </summary>
        internal ModelImportExportColumns CreateModelImportExportColumns(DataObjectBase Parent, bool ReadOnly)
        {
			var retValue = m_FactoryModelling.CreateModelImportExportColumns( Parent, ReadOnly );
            if (retValue != null)
			{
				// track object count for testing purposes
				m_ObjectCountModelling++;
			    retValue.Root( m_Root );
				retValue.Identification( Guid.NewGuid() );
				m_Root.Cache.AddObject(retValue);
		    }
            return retValue;
        }

        /// <summary>
        /// Parent goes to the factory and the caller's root is attached after creation.
        /// </summary>
        internal ModelImportExportColumnHistory CreateModelImportExportColumnHistory(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelImportExportColumnHistory(Parent);
            if (retValue != null)
            {
                retValue.SetRoot(root);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// Argument-free factory call, then Init with root and Parent.
        /// </summary>
        internal ModelImportExportColumnHistories CreateModelImportExportColumnHistories(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelImportExportColumnHistories();
            if (retValue != null)
            {
                retValue.Init(root, Parent);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// Members come from the cache when present. Example: three calls for one member ID create
        /// and count it once and return the same object all three times.
        /// </summary>
        internal ModelMember CreateModelMember(Guid ID, DataCollectionBase<ModelMember> Parent, bool ReadOnly )
        {
			var retValue = (ModelMember)m_Root.Cache.GetObject(ID);
			if (retValue == null)
			{
				retValue = m_FactoryModelling.CreateModelMember(Parent, ReadOnly);
				if (retValue != null)
				{
					// track object count for testing purposes
					m_ObjectCountModelling ++;
					retValue.Root(m_Root);
					retValue.Identification(ID);
					m_Root.Cache.AddObject(retValue);
				}
			}
			return retValue;
        }

        /// <summary>
        /// Each successful call adds one counted, cached member collection.
        /// </summary>
        internal ModelMembers CreateModelMembers(DataObjectBase Parent, bool ReadOnly)
        {
			var retValue = m_FactoryModelling.CreateModelMembers( Parent, ReadOnly );
            if (retValue != null)
			{
				// track object count for testing purposes
				m_ObjectCountModelling++;
			    retValue.Root( m_Root );
				retValue.Identification( Guid.NewGuid() );
				m_Root.Cache.AddObject(retValue);
		    }
            return retValue;
        }

        /// <summary>
        /// Member history objects are built per call and not cached.
        /// </summary>
        internal ModelMemberHistory CreateModelMemberHistory(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelMemberHistory(Parent);
            if (retValue != null)
            {
                retValue.SetRoot(root);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// Init binds root and Parent before the object is returned.
        /// </summary>
        internal ModelMemberHistories CreateModelMemberHistories(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelMemberHistories();
            if (retValue != null)
            {
                retValue.Init(root, Parent);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// Attribute values are shared per ID. An entry of another type under the same ID makes the
        /// cast throw.
        /// </summary>
        internal ModelMemberAttributeValue CreateModelMemberAttributeValue(Guid ID, DataCollectionBase<ModelMemberAttributeValue> Parent, bool ReadOnly )
        {
			var retValue = (ModelMemberAttributeValue)m_Root.Cache.GetObject(ID);
			if (retValue == null)
			{
				retValue = m_FactoryModelling.CreateModelMemberAttributeValue(Parent, ReadOnly);
				if (retValue != null)
				{
					// track object count for testing purposes
					m_ObjectCountModelling ++;
					retValue.Root(m_Root);
					retValue.Identification(ID);
					m_Root.Cache.AddObject(retValue);
				}
			}
			return retValue;
        }

        /// <summary>
        /// Fresh Guid per call, then cached. Nothing here reuses an earlier collection.
        /// </summary>
        internal ModelMemberAttributeValues CreateModelMemberAttributeValues(DataObjectBase Parent, bool ReadOnly)
        {
			var retValue = m_FactoryModelling.CreateModelMemberAttributeValues( Parent, ReadOnly );
            if (retValue != null)
			{
				// track object count for testing purposes
				m_ObjectCountModelling++;
			    retValue.Root( m_Root );
				retValue.Identification( Guid.NewGuid() );
				m_Root.Cache.AddObject(retValue);
		    }
            return retValue;
        }

        /// <summary>
        /// The caller's root is attached. The counter rises after SetRoot.
        /// </summary>
        internal ModelMemberAttributeValueHistory CreateModelMemberAttributeValueHistory(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelMemberAttributeValueHistory(Parent);
            if (retValue != null)
            {
                retValue.SetRoot(root);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// A null from the factory is returned without Init or counting.
        /// </summary>
        internal ModelMemberAttributeValueHistories CreateModelMemberAttributeValueHistories(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelMemberAttributeValueHistories();
            if (retValue != null)
            {
                retValue.Init(root, Parent);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }

        /// <summary>
        /// Relations follow the cache-first rule: on a miss the relation is created, counted, given
        /// m_Root and ID, and then cached so later calls with this ID reuse it.
        /// </summary>
        internal ModelMemberRelation CreateModelMemberRelation(Guid ID, DataCollectionBase<ModelMemberRelation> Parent, bool ReadOnly )
        {
			var retValue = (ModelMemberRelation)m_Root.Cache.GetObject(ID);
			if (retValue == null)
			{
				retValue = m_FactoryModelling.CreateModelMemberRelation(Parent, ReadOnly);
				if (retValue != null)
				{
					// track object count for testing purposes
					m_ObjectCountModelling ++;
					retValue.Root(m_Root);
					retValue.Identification(ID);
					m_Root.Cache.AddObject(retValue);
				}
			}
			return retValue;
        }

        /// <summary>
        /// Relation collections are always new, get a fresh Guid and are cached.
        /// </summary>
        internal ModelMemberRelations CreateModelMemberRelations(DataObjectBase Parent, bool ReadOnly)
        {
			var retValue = m_FactoryModelling.CreateModelMemberRelations( Parent, ReadOnly );
            if (retValue != null)
			{
				// track object count for testing purposes
				m_ObjectCountModelling++;
			    retValue.Root( m_Root );
				retValue.Identification( Guid.NewGuid() );
				m_Root.Cache.AddObject(retValue);
		    }
            return retValue;
        }

        /// <summary>
        /// Parent goes to the factory, the caller's root is attached, and the object is counted but
        /// not cached.
        /// </summary>
        internal ModelMemberRelationHistory CreateModelMemberRelationHistory(Root root, DataObjectBase Parent)
        {
            var retValue = m_FactoryModelling.CreateModelMemberRelationHistory(Parent);
            if (retValue != null)
            {
                retValue.SetRoot(root);
                // track object count for testing purposes
                m_ObjectCountModelling++;
            }
            return retValue;
        }


		#endregion
	}
}

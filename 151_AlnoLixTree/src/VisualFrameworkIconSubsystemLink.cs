/*
 * Holds one database row made of its own ID Guid plus two Guids that reference a
 * VisualFrameworkSubSystem and a VisualFrameworkAction. RefreshMember copies the three columns of
 * a row into private fields, and UpdateMember writes them back into a row array by column name, so
 * loading and saving share the names listed by DataMembers. The two navigation properties resolve
 * the stored Guids to objects, first from the root's cache and otherwise through a new collection
 * filtered on that ID. Their setters store only the target's Identification, after checking that
 * it belongs to the same root. UpdateWithChildCollections saves the object only when it is valid
 * and either checked out or new.
 */
using System;
using System.Collections.Specialized;
using System.Data;

using AlnoLix.Tools.Log;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Has no name column, so IdentificationName returns an empty string, MakeNameUnique returns
    /// false and lazy loading is off.
    /// </summary>
    public class VisualFrameworkIconSubsystemLink : DataObjectBase
    {
		#region Constant members

        internal const string CLASSNAME = "VisualFrameworkIconSubsystemLink";

        // the name of the object type that is used in member management.
        internal const string OBJECT_TYPE = "VisualFrameworkIconSubsystemLink";

        // true: only on DB per object group. false: one DB per object specification
        internal const bool OBJECTGROUP_SSO = false;


        /// <summary>
        /// Each column name is used as the DataRow and DataTable key and also as the value of the
        /// matching Property_ static, so renaming one changes all of those uses together.
        /// </summary>
        internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDVISUALFRAMEWORKSUBSYSTEM = "IDVisualFrameworkSubSystem";
		internal const string MEMBER_IDVISUALFRAMEWORKACTION = "IDVisualFrameworkAction";
		
        #endregion Constant members



        #region private member variables
        /// <summary>
        /// Primary key, read by ID and Identification() and set by Identification(Guid) or
        /// RefreshMember.
        /// </summary>
        private Guid m_ID; // ID 
		/// <summary>
		/// Foreign keys stored as raw Guids. Guid.Empty means unset, and the navigation getters
		/// throw for it.
		/// </summary>
		private Guid m_IDVisualFrameworkSubSystem; // ID 
		private Guid m_IDVisualFrameworkAction; // ID 
		
		#endregion private member variables
		
		
		#region public member properties
        /// <summary>
        /// Expose the column names to callers without exposing the internal constants.
        /// </summary>
        public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDVisualFrameworkSubSystem { get { return MEMBER_IDVISUALFRAMEWORKSUBSYSTEM; } }
		public static string Property_IDVisualFrameworkAction { get { return MEMBER_IDVISUALFRAMEWORKACTION; } }
		#endregion public member properties
		
		#region constructor
        internal override StringCollection DataMembers()
        {
			// Builds a new collection on every call, in the order ID, subsystem, action.
			return new StringCollection { MEMBER_ID,MEMBER_IDVISUALFRAMEWORKSUBSYSTEM,MEMBER_IDVISUALFRAMEWORKACTION };
		}
		#endregion constructor
		
        #region non public constructors
        /// <summary>
        /// Created by its owning collection, and the ID stays Guid.Empty until Identification(Guid)
        /// or RefreshMember sets it.
        /// </summary>
        protected internal VisualFrameworkIconSubsystemLink(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }
        #endregion non public constructors


        #region internal, virtual methods

        public override Guid Identification()
        {
            return m_ID;
        }

        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        public override string IdentificationName()
        {
            // There is no name column, so the display name is always empty.
            return String.Empty;
        }

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        protected override void RefreshCollections()
        {
            if (ID != Guid.Empty)
            {

            }
        }
        
        protected override bool MakeNameUnique()
        {
            return false;
        }

        protected internal override void Clear()
        {
            // After base.Clear both references return to Guid.Empty, which makes the navigation
            // getters throw until they are set again.
            base.Clear();
			m_IDVisualFrameworkSubSystem = Guid.Empty;
			m_IDVisualFrameworkAction = Guid.Empty;
		}

        internal override bool SupportLazyLoading()
        {
			// Returns false, since RefreshMember reads every column at once.
			return false;
        }
        

        internal override void RefreshMember(DataRow dr)
        {
			// Each column is read by name and its text is converted by DWConvertion.ToGuid. The
			// row must contain all three columns, because indexing a DataRow with an unknown name
			// throws.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDVisualFrameworkSubSystem = DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORKSUBSYSTEM].ToString());
			m_IDVisualFrameworkAction = DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORKACTION].ToString());
		}

        protected override void UpdateMember(DataTable dt, ref System.Object[] arr)
        {
			// Each field goes into the array slot that matches its column's position in dt.
			// DataColumnCollection.IndexOf returns -1 for a missing name, so the table must hold
			// all three columns.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKSUBSYSTEM)] = m_IDVisualFrameworkSubSystem;
			arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKACTION)] = m_IDVisualFrameworkAction;
		}


        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (IsValid)
            {
            }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // Saves only a valid object that is checked out or new. A failed Update yields false;
            // anything else yields true, including the case where there is nothing to save. The
            // recursive flag is not read here.
            if (IsValid && (IsCheckedout || IsNew))
            {
                if (!Update(throwException))
                {
                    return false;
                }
            }


            return true;
        }

        #endregion internal, virtual methods
		
		#region public properties 

        #region identification
        public Guid ID
        {
            get { return m_ID; }
        }
        #endregion identification
        

        #region owner
        public VisualFrameworkIconSubsystemLinks Parent
        {
            get
            {
                // Calls OnAccess, then casts the stored parent to its typed collection.
                OnAccess();
                return (VisualFrameworkIconSubsystemLinks)m_Parent;
            }
        }
        #endregion owner


		#region child collection accessors

        #region VisualFrameworkIconSubsystemLinkHistories
        public VisualFrameworkIconSubsystemLinkHistories History
        {
            get
            {
                // Built by the root's factory from the root and this object on each read, and not
                // kept in a field here.
                VisualFrameworkIconSubsystemLinkHistories coll = Root().Factory.CreateVisualFrameworkIconSubsystemLinkHistories(Root(), this);
                return coll;
            }
        }
        #endregion VisualFrameworkIconSubsystemLinkHistories

		#endregion child collection accessors


		#region member accessors

        #region VisualFrameworkSubSystem
        // ID of the VisualFrameworkSubSystem
        public Guid VisualFrameworkSubSystemID
        {
            get { return m_IDVisualFrameworkSubSystem; }
            // Assigns the Guid directly, without the CanChange, root and SetChanged steps of the
            // object setter below.
            internal set
            {
                m_IDVisualFrameworkSubSystem = value;
            }
        }


        public VisualFrameworkSubSystem VisualFrameworkSubSystem
        {
            get
            {
                // An empty ID throws EmptyMemberPropertyException. Otherwise the root cache is
                // tried first, and a cached object of any other type is ignored.
                if (m_IDVisualFrameworkSubSystem != Guid.Empty)
                {
					// try to get from cache
					ITreeBase obj = Root().Cache.GetObject(m_IDVisualFrameworkSubSystem);
					if (obj is VisualFrameworkSubSystem)
						return (VisualFrameworkSubSystem)obj;

                    // load by collection
                    VisualFrameworkSubSystems coll = Root().Factory.CreateVisualFrameworkSubSystems(null,IsReadOnly);
                    // Falls back to a new parentless collection with this object's read-only flag.
                    // Its where clause is WC_PREFIX plus ID='<upper-cased Guid>', and the result
                    // is whatever that collection's Guid indexer returns.
                    coll.Init(WC_PREFIX + MEMBER_ID + "='" +
                        m_IDVisualFrameworkSubSystem.ToString().ToUpper() + "'");
                    return coll[m_IDVisualFrameworkSubSystem];
                }
				else
					throw new EmptyMemberPropertyException(this.ObjectType(),this.Identification(),"VisualFrameworkSubSystem");
            }
            set
            {
                // OnAccess runs only when the root's AllowSetterToRefreshMember flag is set.
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                // If CanChange(true) refuses, the value is dropped without error, and a null value
                // is not rejected in that case either.
                if (CanChange(true))
                {
                    if (value != null)
                    {
						// The target must share this object's root, otherwise
						// InconsistentMemberPropertyException reports both CosIDs. Only the
						// target's Identification is stored, and SetChanged then marks this object
						// modified.
						if (this.Root() == value.Root())
							m_IDVisualFrameworkSubSystem = value.Identification();
						else
						    throw new InconsistentMemberPropertyException( InconsistentMemberPropertyException.Property.Root,
                                this.ObjectType(), this.Root().CosID,value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("VisualFrameworkSubSystem");
                    SetChanged();
                }                
            }
        }
        #endregion VisualFrameworkSubSystem

        #region VisualFrameworkAction
        // ID of the VisualFrameworkAction
        public Guid VisualFrameworkActionID
        {
            get { return m_IDVisualFrameworkAction; }
            internal set
            {
                // Direct assignment that skips the checks of the VisualFrameworkAction setter.
                m_IDVisualFrameworkAction = value;
            }
        }


        public VisualFrameworkAction VisualFrameworkAction
        {
            get
            {
                // Follows the same lookup as VisualFrameworkSubSystem: it throws on Guid.Empty,
                // tries the root cache, then loads a collection filtered on the stored action
                // Guid.
                if (m_IDVisualFrameworkAction != Guid.Empty)
                {
					// try to get from cache
					ITreeBase obj = Root().Cache.GetObject(m_IDVisualFrameworkAction);
					if (obj is VisualFrameworkAction)
						return (VisualFrameworkAction)obj;

                    // load by collection
                    VisualFrameworkActions coll = Root().Factory.CreateVisualFrameworkActions(null,IsReadOnly);
                    // The filter compares the target table's ID column with this object's action
                    // Guid, upper-cased.
                    coll.Init(WC_PREFIX + MEMBER_ID + "='" +
                        m_IDVisualFrameworkAction.ToString().ToUpper() + "'");
                    return coll[m_IDVisualFrameworkAction];
                }
				else
					throw new EmptyMemberPropertyException(this.ObjectType(),this.Identification(),"VisualFrameworkAction");
            }
            set
            {
                // Checks run in a fixed order: an optional OnAccess, then CanChange, null and same
                // root. The ID is stored and SetChanged called only when all of them pass.
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
						if (this.Root() == value.Root())
							m_IDVisualFrameworkAction = value.Identification();
						else
						    throw new InconsistentMemberPropertyException( InconsistentMemberPropertyException.Property.Root,
                                this.ObjectType(), this.Root().CosID,value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("VisualFrameworkAction");
                    SetChanged();
                }                
            }
        }
        #endregion VisualFrameworkAction
		
		#endregion member accessors
		
		#endregion public properties 
		

    }
}

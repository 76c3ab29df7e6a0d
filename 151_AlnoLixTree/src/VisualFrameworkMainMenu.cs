/*
 * Holds one row that joins a VisualFramework and a VisualFrameworkMenu through two Guid columns,
 * next to its own ID. Loading and saving go through RefreshMember, which parses the three columns
 * of a DataRow into fields, and UpdateMember, which places those fields in a row array at the
 * positions of their columns. The VisualFramework and VisualFrameworkMenu properties turn the
 * stored Guids back into objects by checking the root's cache and otherwise loading a collection
 * filtered to that one ID. Their setters accept only objects of the same root and record just
 * their Identification. UpdateWithChildCollections saves the object when it is valid and either
 * checked out or new.
 */
using System;
using System.Collections.Specialized;
using System.Data;

using AlnoLix.Tools.Log;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Has no name column, so IdentificationName is empty, MakeNameUnique returns false and lazy
    /// loading is off.
    /// </summary>
    public class VisualFrameworkMainMenu : DataObjectBase
    {
		#region Constant members

        internal const string CLASSNAME = "VisualFrameworkMainMenu";

        // the name of the object type that is used in member management.
        internal const string OBJECT_TYPE = "VisualFrameworkMainMenu";

        // true: only on DB per object group. false: one DB per object specification
        internal const bool OBJECTGROUP_SSO = false;


        /// <summary>
        /// Each constant is both the DataRow and DataTable column name and the value returned by
        /// the matching Property_ static.
        /// </summary>
        internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDVISUALFRAMEWORK = "IDVisualFramework";
		internal const string MEMBER_IDVISUALFRAMEWORKMENU = "IDVisualFrameworkMenu";
		
        #endregion Constant members



        #region private member variables
        /// <summary>
        /// Own key, returned by ID and Identification().
        /// </summary>
        private Guid m_ID; // ID 
		/// <summary>
		/// References kept as raw Guids, where Guid.Empty stands for unset and makes the matching
		/// getter throw.
		/// </summary>
		private Guid m_IDVisualFramework; // ID 
		private Guid m_IDVisualFrameworkMenu; // ID 
		
		#endregion private member variables
		
		
		#region public member properties
        public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDVisualFramework { get { return MEMBER_IDVISUALFRAMEWORK; } }
		public static string Property_IDVisualFrameworkMenu { get { return MEMBER_IDVISUALFRAMEWORKMENU; } }
		#endregion public member properties
		
		#region constructor
        internal override StringCollection DataMembers()
        {
			// Lists the persisted columns, as a new StringCollection on every call.
			return new StringCollection { MEMBER_ID,MEMBER_IDVISUALFRAMEWORK,MEMBER_IDVISUALFRAMEWORKMENU };
		}
		#endregion constructor
		
        #region non public constructors
        /// <summary>
        /// Created by its owning collection, with every Guid field empty until a row or
        /// Identification(Guid) fills it.
        /// </summary>
        protected internal VisualFrameworkMainMenu(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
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
            // The display name is empty because no name column exists.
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
            // base.Clear runs first, then both references are reset to Guid.Empty; m_ID is not
            // touched here.
            base.Clear();
			m_IDVisualFramework = Guid.Empty;
			m_IDVisualFrameworkMenu = Guid.Empty;
		}

        internal override bool SupportLazyLoading()
        {
			// Returns false, since all columns are loaded together in RefreshMember.
			return false;
        }
        

        internal override void RefreshMember(DataRow dr)
        {
			// Row values are turned into strings and passed to DWConvertion.ToGuid. A column
			// absent from the row makes the DataRow indexer throw.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDVisualFramework = DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORK].ToString());
			m_IDVisualFrameworkMenu = DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORKMENU].ToString());
		}

        protected override void UpdateMember(DataTable dt, ref System.Object[] arr)
        {
			// The column order in dt decides where each Guid lands in arr. A missing column makes
			// IndexOf return -1, so dt must contain all three names.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORK)] = m_IDVisualFramework;
			arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKMENU)] = m_IDVisualFrameworkMenu;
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
            // Nothing is written unless the object is valid and either checked out or new. The
            // method returns false only when Update fails, and the recursive flag is not read
            // here.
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
        public VisualFrameworkMainMenus Parent
        {
            get
            {
                // Triggers OnAccess before returning the parent cast to VisualFrameworkMainMenus.
                OnAccess();
                return (VisualFrameworkMainMenus)m_Parent;
            }
        }
        #endregion owner


		#region child collection accessors

        #region VisualFrameworkMainMenuHistories
        public VisualFrameworkMainMenuHistories History
        {
            get
            {
                // Each read asks the factory for the history collection of this object under the
                // root, and no field here holds the result.
                VisualFrameworkMainMenuHistories coll = Root().Factory.CreateVisualFrameworkMainMenuHistories(Root(), this);
                return coll;
            }
        }
        #endregion VisualFrameworkMainMenuHistories

		#endregion child collection accessors


		#region member accessors

        #region VisualFramework
        // ID of the VisualFramework
        public Guid VisualFrameworkID
        {
            get { return m_IDVisualFramework; }
            // Plain assignment without CanChange, the root comparison or SetChanged.
            internal set
            {
                m_IDVisualFramework = value;
            }
        }


        public VisualFramework VisualFramework
        {
            get
            {
                // Throws EmptyMemberPropertyException when no framework is set. A cached object
                // counts only if it is a VisualFramework; otherwise the lookup continues through a
                // new collection.
                if (m_IDVisualFramework != Guid.Empty)
                {
					// try to get from cache
					ITreeBase obj = Root().Cache.GetObject(m_IDVisualFramework);
					if (obj is VisualFramework)
						return (VisualFramework)obj;

                    // load by collection
                    VisualFrameworks coll = Root().Factory.CreateVisualFrameworks(null,IsReadOnly);
                    // The where clause matches the ID column against the upper-cased framework
                    // Guid, and the collection's Guid indexer decides what is returned.
                    coll.Init(WC_PREFIX + MEMBER_ID + "='" +
                        m_IDVisualFramework.ToString().ToUpper() + "'");
                    return coll[m_IDVisualFramework];
                }
				else
					throw new EmptyMemberPropertyException(this.ObjectType(),this.Identification(),"VisualFramework");
            }
            set
            {
                // OnAccess is called only when the root permits setters to refresh the member.
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                // A refusal from CanChange(true) leaves the field unchanged without any exception,
                // even for a null value.
                if (CanChange(true))
                {
                    if (value != null)
                    {
						// An object from a different root throws
						// InconsistentMemberPropertyException with both CosIDs. Otherwise its
						// Identification is kept and SetChanged records the change.
						if (this.Root() == value.Root())
							m_IDVisualFramework = value.Identification();
						else
						    throw new InconsistentMemberPropertyException( InconsistentMemberPropertyException.Property.Root,
                                this.ObjectType(), this.Root().CosID,value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("VisualFramework");
                    SetChanged();
                }                
            }
        }
        #endregion VisualFramework

        #region VisualFrameworkMenu
        // ID of the VisualFrameworkMenu
        public Guid VisualFrameworkMenuID
        {
            get { return m_IDVisualFrameworkMenu; }
            internal set
            {
                // Sets the menu Guid directly, bypassing the VisualFrameworkMenu setter's checks.
                m_IDVisualFrameworkMenu = value;
            }
        }


        public VisualFrameworkMenu VisualFrameworkMenu
        {
            get
            {
                // Resolves the menu the same way as VisualFramework: it throws on Guid.Empty, then
                // tries the root cache, then a collection filtered on the upper-cased menu Guid.
                if (m_IDVisualFrameworkMenu != Guid.Empty)
                {
					// try to get from cache
					ITreeBase obj = Root().Cache.GetObject(m_IDVisualFrameworkMenu);
					if (obj is VisualFrameworkMenu)
						return (VisualFrameworkMenu)obj;

                    // load by collection
                    VisualFrameworkMenus coll = Root().Factory.CreateVisualFrameworkMenus(null,IsReadOnly);
                    coll.Init(WC_PREFIX + MEMBER_ID + "='" +
                        m_IDVisualFrameworkMenu.ToString().ToUpper() + "'");
                    return coll[m_IDVisualFrameworkMenu];
                }
				else
					throw new EmptyMemberPropertyException(this.ObjectType(),this.Identification(),"VisualFrameworkMenu");
            }
            set
            {
                // The menu setter applies the same sequence: optional OnAccess, CanChange, the
                // null check and the same-root check, then it stores the Identification and calls
                // SetChanged.
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
						if (this.Root() == value.Root())
							m_IDVisualFrameworkMenu = value.Identification();
						else
						    throw new InconsistentMemberPropertyException( InconsistentMemberPropertyException.Property.Root,
                                this.ObjectType(), this.Root().CosID,value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("VisualFrameworkMenu");
                    SetChanged();
                }                
            }
        }
        #endregion VisualFrameworkMenu
		
		#endregion member accessors
		
		#endregion public properties 
		

    }
}

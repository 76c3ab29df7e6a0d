/*
 * Maps one data row with the columns listed in DataMembers onto a subsystem object. RefreshMember
 * copies a row into the fields, and UpdateMember copies the fields back into a row array.
 * IDParentSubSystem and Description are the nullable columns: a DBNull parent becomes Guid.Empty
 * and is written back as DBNull, and a DBNull description becomes null. Property access goes
 * through OnAccess, and setters keep a value only when CanChange(true) allows it, then call
 * SetChanged. Three child collections (subsystems whose parent is this one, actions and icon
 * links) are built on first access from the root Factory with a filter on this ID, and are then
 * refreshed, unloaded and saved along with this object.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.Reflection;

using AlnoLix.Tools;
using AlnoLix.ServerConnect;
using AlnoLix.ServerLibrary;

namespace AlnoLix.Tree
{
/// <summary>
///VisualFrameworkSubSystem
/// </summary>
    public class VisualFrameworkSubSystem : DataObjectBase
    {

        #region CONSTANT
        
            internal const string CLASSNAME = "VisualFrameworkSubSystem";
            internal const string OBJECT_TYPE = "VisualFrameworkSubSystem";
            internal const bool OBJECTGROUP_SSO = false;
            /// <summary>
            /// Column names used by DataMembers, RefreshMember, UpdateMember and the Property_
            /// getters; renaming a constant changes which DataRow column is read and written.
            /// </summary>
            internal const string MEMBER_ID = "ID";
            internal const string MEMBER_IDVISUALFRAMEWORK = "IDVisualFramework";
            internal const string MEMBER_IDPARENTSUBSYSTEM = "IDParentSubSystem";
            internal const string MEMBER_ASSEMBLYNAME = "AssemblyName";
            internal const string MEMBER_DESCRIPTION = "Description";
            internal const string MEMBER_IDENTIFIER = "Identifier";
            internal const string MEMBER_NAME = "Name";
            
        #endregion
        
        #region ATTRIBUTE
        
            private Guid m_ID = Guid.Empty;
            private Guid m_IDVisualFramework = Guid.Empty;
            /// <summary>
            /// Guid.Empty stands for a missing parent and is written back as DBNull by
            /// UpdateMember.
            /// </summary>
            private Guid m_IDParentSubSystem = Guid.Empty;
            private string m_AssemblyName = string.Empty;
            /// <summary>
            /// Starts as null rather than empty, matching a DBNull description in the row.
            /// </summary>
            private string m_Description = null;
            private int m_Identifier = 0;
            private string m_Name = string.Empty;
            
        #endregion
        
        #region CHANGELIST
            //Changesets
            private VisualFrameworkSubSystems m_VisualFrameworkSubSystems = null;
            /// <summary>
            /// These child collections stay null until their property is read with a non-empty ID,
            /// and Clear sets them back to null.
            /// </summary>
            private VisualFrameworkActions m_VisualFrameworkActions = null;
            private VisualFrameworkIconSubsystemLinks m_VisualFrameworkIconSubsystemLinks = null;
            
        #endregion
        
        #region PROPERTYNAMES
        public static string Property_ID
        {
            get
            {
                return VisualFrameworkSubSystem.MEMBER_ID;
            }
        }
        public static string Property_IDVisualFramework
        {
            get
            {
                return VisualFrameworkSubSystem.MEMBER_IDVISUALFRAMEWORK;
            }
        }
        public static string Property_IDParentSubSystem
        {
            get
            {
                return VisualFrameworkSubSystem.MEMBER_IDPARENTSUBSYSTEM;
            }
        }
        public static string Property_AssemblyName
        {
            get
            {
                return VisualFrameworkSubSystem.MEMBER_ASSEMBLYNAME;
            }
        }
        public static string Property_Description
        {
            get
            {
                return VisualFrameworkSubSystem.MEMBER_DESCRIPTION;
            }
        }
        public static string Property_Identifier
        {
            get
            {
                return VisualFrameworkSubSystem.MEMBER_IDENTIFIER;
            }
        }
        public static string Property_Name
        {
            get
            {
                return VisualFrameworkSubSystem.MEMBER_NAME;
            }
        }
        #endregion

        #region OVERIDE
        /// <summary>
        /// Lists the seven columns in a fixed order; a new collection is built on each call.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection() 
			{ 
				MEMBER_ID
				,MEMBER_IDVISUALFRAMEWORK
				,MEMBER_IDPARENTSUBSYSTEM
				,MEMBER_ASSEMBLYNAME
				,MEMBER_DESCRIPTION
				,MEMBER_IDENTIFIER
				,MEMBER_NAME
			};
        }
        #endregion
        
        #region CONSTRUCTOR
        protected internal VisualFrameworkSubSystem(DataCollectionBase Parent,bool ReadOnly) : base(Parent,ReadOnly){}
        #endregion

        #region ABSTRACT INTERFACE 

        /// <summary>
        /// The Identification(Guid) overload overwrites m_ID without CanChange or SetChanged,
        /// unlike the public setters.
        /// </summary>
        public override System.Guid Identification()
        { 
            return m_ID;
        }

        internal override void Identification(System.Guid ID)
        { 
            m_ID = ID;
        }

        internal override string IdentificationColumn()
        { 
            return MEMBER_ID;
        }

        internal override bool IsSsoMember()
        { 
            return VisualFrameworkSubSystem.OBJECTGROUP_SSO;
        }

        internal override bool MultipleParentType()
        { 
            return true;
        }

        /// <summary>
        /// Unlike the raw ID accessors, the name is read through OnAccess before it is returned.
        /// </summary>
        public override string IdentificationName()
        {
 			OnAccess();
          
            return m_Name;
              
        }

		public override string ObjectType()
		{
			return "VisualFrameworkSubSystem";
		}

        public static string ObjectName()
        {
            return "VisualFrameworkSubSystem";
        }

        /// <summary>
        /// Returns at once with an empty ID; otherwise each child collection that has already been
        /// created is refreshed, and those never accessed stay null.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (ID==Guid.Empty)
            {
                return;
            }
			
			
				if (m_VisualFrameworkSubSystems != null)
				{
					m_VisualFrameworkSubSystems.ForceRefresh();
				}
			
				if (m_VisualFrameworkActions != null)
				{
					m_VisualFrameworkActions.ForceRefresh();
				}
			
				if (m_VisualFrameworkIconSubsystemLinks != null)
				{
					m_VisualFrameworkIconSubsystemLinks.ForceRefresh();
				}
			
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Resets every data field except m_ID to its initial value and drops all three child
        /// collections, so the next property read rebuilds each of them with a fresh filter.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            
            m_IDVisualFramework = Guid.Empty;
            m_IDParentSubSystem = Guid.Empty;
            m_AssemblyName = string.Empty;
            m_Description = null;
            m_Identifier = 0;
            m_Name = string.Empty;
			
            m_VisualFrameworkSubSystems = null;
            m_VisualFrameworkActions = null;
            m_VisualFrameworkIconSubsystemLinks = null;
            
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// Reads the row without CanChange or SetChanged. A DBNull parent becomes Guid.Empty and a
        /// DBNull description becomes null. AssemblyName and Name are cast directly and Identifier
        /// goes through Convert.ToInt32, so those columns must not hold DBNull, which would throw
        /// InvalidCastException.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDVisualFramework = DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORK].ToString());
            if (!(dr[MEMBER_IDPARENTSUBSYSTEM] is DBNull))
            {
                m_IDParentSubSystem = DWConvertion.ToGuid(dr[MEMBER_IDPARENTSUBSYSTEM].ToString());
            }
            else
            {
                m_IDParentSubSystem = Guid.Empty;
            }
            m_AssemblyName = (string)dr[MEMBER_ASSEMBLYNAME];
            if (!(dr[MEMBER_DESCRIPTION] is DBNull))
            {
                m_Description = (string)dr[MEMBER_DESCRIPTION];
            }
            else
            {
                m_Description = null;
            }
            // Convert.ToInt32 accepts other numeric column types, so a 64-bit 7 becomes 7, but it
            // throws OverflowException for a value outside the int range.
            m_Identifier = Convert.ToInt32(dr[MEMBER_IDENTIFIER]);
            m_Name = (string)dr[MEMBER_NAME];
			
        }

        /// <summary>
        /// Fills arr at the index of each column name in dt, so dt must contain all seven names and
        /// arr must be sized to its columns; a missing name gives IndexOf -1 and the write throws.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORK)] = m_IDVisualFramework;
            // Guid.Empty is stored as DBNull, so a subsystem with no parent comes back through
            // RefreshMember as Guid.Empty again.
            if (m_IDParentSubSystem == Guid.Empty)
            {
                arr[dt.Columns.IndexOf(MEMBER_IDPARENTSUBSYSTEM)] = DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_IDPARENTSUBSYSTEM)] = m_IDParentSubSystem;
            }
            arr[dt.Columns.IndexOf(MEMBER_ASSEMBLYNAME)] = m_AssemblyName;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_IDENTIFIER)] = m_Identifier;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			
        }

        protected override void UpdateMemberFinished()
        {
        }

        /// <summary>
        /// Lazy loading is off for this type; the body only evaluates IsValid and discards the
        /// result.
        /// </summary>
        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            bool bDummy =this.IsValid;
        }

        /// <summary>
        /// Only a recursive call touches children, and only those collections that have already
        /// been created.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            
            if (recursive)
            {
				if (m_VisualFrameworkSubSystems != null) 
				{
					m_VisualFrameworkSubSystems.UnloadLazyProperties(true);
				}
				if (m_VisualFrameworkActions != null) 
				{
					m_VisualFrameworkActions.UnloadLazyProperties(true);
				}
				if (m_VisualFrameworkIconSubsystemLinks != null) 
				{
					m_VisualFrameworkIconSubsystemLinks.UnloadLazyProperties(true);
				}
            }
        }
        
        /// <summary>
        /// Returns true without saving when the object is not valid. Otherwise it saves itself only
        /// if checked out or new, and returns false if that fails. Then, when recursive, it saves
        /// the created child collections in the order actions, icon links, subsystems, stopping at
        /// the first one that returns false. Example: recursive=true with only the actions loaded
        /// saves this object if needed and then the actions alone.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive,bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }

				
                if (recursive 
															&& m_VisualFrameworkActions != null
							&& !m_VisualFrameworkActions.UpdateChilds(recursive,throwException)
															)
                {
                    return false;
                }
				
                if (recursive 
															&& m_VisualFrameworkIconSubsystemLinks != null
							&& !m_VisualFrameworkIconSubsystemLinks.UpdateChilds(recursive,throwException)
															)
                {
                    return false;
                }
				
                if (recursive 
															&& m_VisualFrameworkSubSystems != null
							&& !m_VisualFrameworkSubSystems.UpdateChilds(recursive,throwException)
															)
                {
                    return false;
                }
                
            }
            return true;
        }
        
        #endregion

        #region PROPERTY
        public System.Guid ID
        { 
            get
            {
                return m_ID;
            }
        }
        
        /// <summary>
        /// Casts the stored base-class parent to the subsystem collection type after OnAccess.
        /// </summary>
        public VisualFrameworkSubSystems Parent
        { 
            get
            {
                OnAccess();
                return (VisualFrameworkSubSystems)m_Parent;
            }
        }
        
        /// <summary>
        /// Each read asks the factory for a new history collection; nothing is cached.
        /// </summary>
        public VisualFrameworkSubSystemHistories History
        { 
            get
            {
                VisualFrameworkSubSystemHistories oHis = this.Root().Factory.CreateVisualFrameworkSubSystemHistories(this.Root(),this);
                return oHis;
            }
        }
        
          /// <summary>
          /// Setters call OnAccess only when the root's AllowSetterToRefreshMember is set; the
          /// field changes and SetChanged runs only when CanChange(true) allows it, otherwise the
          /// old value stays. The setters below follow the same pattern.
          /// </summary>
          public System.Guid IDVisualFramework
        { 
            get
            {
                OnAccess();
                return m_IDVisualFramework;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                        m_IDVisualFramework = value;
                        SetChanged();
                }
            }
            
        }
        
        /// <summary>
        /// An empty ID gives null, and a VisualFramework found in the root cache is returned
        /// directly. Otherwise a new VisualFrameworks collection is filtered on the upper-cased ID
        /// and indexed by it; that collection is not kept, so each cache miss repeats the Init.
        /// </summary>
        public VisualFramework VisualFramework
        { 
            get
            {
                if (m_IDVisualFramework != Guid.Empty)
                {
                    ITreeBase obj = this.Root().Cache.GetObject(m_IDVisualFramework);
                    if(obj is VisualFramework)
                    {
                        return (VisualFramework)obj;	
                    }
                    else
                    {
                        VisualFrameworks oVisualFrameworks = this.Root().Factory.CreateVisualFrameworks(null,this.IsReadOnly);
						oVisualFrameworks.Init(WC_PREFIX + "ID='" + m_IDVisualFramework.ToString().ToUpper() + "'");

                        return oVisualFrameworks[m_IDVisualFramework];
                    }
                }
                return null;
            }
        }
        
          /// <summary>
          /// Setting Guid.Empty here makes UpdateMember write DBNull into the parent column.
          /// </summary>
          public System.Guid IDParentSubSystem
        { 
            get
            {
                OnAccess();
                return m_IDParentSubSystem;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                        m_IDParentSubSystem = value;
                        SetChanged();
                }
            }
            
        }
        
          public string AssemblyName
        { 
            get
            {
                OnAccess();
                return m_AssemblyName;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                        m_AssemblyName = value;
                        SetChanged();
                }
            }
            
        }
        
          public string Description
        { 
            get
            {
                OnAccess();
                return m_Description;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                        m_Description = value;
                        SetChanged();
                }
            }
            
        }
        
          public int Identifier
        { 
            get
            {
                OnAccess();
                return m_Identifier;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                        m_Identifier = value;
                        SetChanged();
                }
            }
            
        }
        
          /// <summary>
          /// Name is also what IdentificationName returns, and MakeNameUnique returns false for
          /// this type.
          /// </summary>
          public string Name
        { 
            get
            {
                OnAccess();
                return m_Name;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                        m_Name = value;
                        SetChanged();
                }
            }
            
        }
        
        
        /// <summary>
        /// Holds the subsystems whose IDParentSubSystem equals this ID. It is built once on first
        /// access and is null while the ID is empty. Init receives !IsNew as its second argument,
        /// so a new subsystem passes false.
        /// </summary>
        public VisualFrameworkSubSystems VisualFrameworkSubSystems
        {
            get
            {
                if (m_VisualFrameworkSubSystems==null&&Identification()!=Guid.Empty) 
                {
                    m_VisualFrameworkSubSystems=this.Root().Factory.CreateVisualFrameworkSubSystems(this,IsReadOnly);
					m_VisualFrameworkSubSystems.Init(WC_PREFIX + "IDParentSubSystem='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                
                return m_VisualFrameworkSubSystems;
            }
        }
        
        
        
        /// <summary>
        /// Filtered on IDVisualFrameworkSubSystem equal to this ID; it is built once and kept, and
        /// is null while the ID is empty.
        /// </summary>
        public VisualFrameworkActions VisualFrameworkActions
        {
            get
            {
                if (m_VisualFrameworkActions==null&&Identification()!=Guid.Empty) 
                {
                    m_VisualFrameworkActions=this.Root().Factory.CreateVisualFrameworkActions(this,IsReadOnly);
					m_VisualFrameworkActions.Init(WC_PREFIX + "IDVisualFrameworkSubSystem='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                
                return m_VisualFrameworkActions;
            }
        }
        
        
        
        /// <summary>
        /// Uses the same IDVisualFrameworkSubSystem filter and the same build-once rule as the
        /// actions collection.
        /// </summary>
        public VisualFrameworkIconSubsystemLinks VisualFrameworkIconSubsystemLinks
        {
            get
            {
                if (m_VisualFrameworkIconSubsystemLinks==null&&Identification()!=Guid.Empty) 
                {
                    m_VisualFrameworkIconSubsystemLinks=this.Root().Factory.CreateVisualFrameworkIconSubsystemLinks(this,IsReadOnly);
					m_VisualFrameworkIconSubsystemLinks.Init(WC_PREFIX + "IDVisualFrameworkSubSystem='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                
                return m_VisualFrameworkIconSubsystemLinks;
            }
        }
        
        #endregion
    }
}

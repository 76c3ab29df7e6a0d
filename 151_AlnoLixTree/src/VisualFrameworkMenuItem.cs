/*
 * Maps one menu item row to an editable object and back. RefreshMember reads a DataRow into
 * private fields, UpdateMember writes those fields into a value array positioned by the table's
 * column indexes, and DataMembers lists the same ten column names. Most public getters call
 * OnAccess before returning a field, and setters change a field only when CanChange(true) allows
 * it, then call SetChanged. Three Guid fields refer to shared strings and a shared media icon and
 * are resolved on read through the root cache or a one-row collection query. Child sub-items and
 * item actions are created on first access, and the refresh, unload and save methods touch only
 * collections that already exist.
 */
using System;
using System.Collections.Specialized;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Summary description for VisualFrameworkMenuItem.
    /// </summary>
    public class VisualFrameworkMenuItem : DataObjectBase
    {
        /// <summary>
        /// CLASSNAME and OBJECT_TYPE hold the same text; ObjectName returns the first and
        /// ObjectType the second.
        /// </summary>
        internal const string CLASSNAME = "VisualFrameworkMenuItem";
        internal const string OBJECT_TYPE = "VisualFrameworkMenuItem";
        /// <summary>
        /// Returned unchanged by IsSsoMember, so this item reports itself as outside the SSO object
        /// group.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;

        #region Column Names

        /// <summary>
        /// These names are used for reading in RefreshMember, for writing in UpdateMember and in
        /// the DataMembers list, so a rename must match the table column in all three places.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDVISUALFRAMEWORKMENU = "IDVisualFrameworkMenu";
        internal const string MEMBER_IDPARENTMENUITEM = "IDParentMenuItem";
        internal const string MEMBER_CHILDORDER = "ChildOrder";
        internal const string MEMBER_ISSEPARATOR = "IsSeparator";
        internal const string MEMBER_IDPROJECTSHAREDSTRING = "IDProjectSharedString";
        internal const string MEMBER_IDPROJECTSHAREDSTRINGSHORTCUT = "IDProjectSharedStringShortCut";
        internal const string MEMBER_IDENTIFIER = "Identifier";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_IDSHAREDMEDIAICON = "IDSharedMediaIcon"; 

		#endregion

        private Guid m_ID;
        private Guid m_IDVisualFrameworkMenu;
        private Guid m_IDParentMenuItem;
        /// <summary>
        /// Starts from DoubleValue.DefaultValue; Clear and a DBNull column later switch it to its
        /// null state with SetNull.
        /// </summary>
        private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
        private bool m_IsSeparator;
        private Guid m_IDProjectSharedString;
        private Guid m_IDProjectSharedStringShortCut;
        private int m_Identifier;
        private string m_Description;
        private Guid m_IDSharedMediaIcon;

        /// <summary>
        /// Both child collections stay null until their property getter first creates them; Clear
        /// resets them to null again.
        /// </summary>
        private VisualFrameworkMenuItems m_VisualFrameworkMenuItems;
        private VisualFrameworkMenuItemActions m_VisualFrameworkMenuItemActions;

        #region Column Name Properties

        /// <summary>
        /// The static Property_ accessors expose the column-name constants so callers can name
        /// columns without the internal fields.
        /// </summary>
        public static string Property_ID
        {
            get
            {
                return MEMBER_ID;
            }
        }

        public static string Property_IDVisualFrameworkMenu
		{
			get 
			{
                return MEMBER_IDVISUALFRAMEWORKMENU;
			}
		}


        public static string Property_IDParentMenuItem
        {
            get
            {
                return MEMBER_IDPARENTMENUITEM;
            }
        }    

        
		public static string Property_ChildOrder
		{
			get 
			{
				return MEMBER_CHILDORDER;
			}
		}
		

        public static string Property_IsSeparator
        {
            get
            {
                return MEMBER_ISSEPARATOR;
            }
        }

        
		public static string Property_IDProjectSharedString
		{
			get 
			{
                return MEMBER_IDPROJECTSHAREDSTRING;
			}
		}


        public static string Property_IDProjectSharedStringShortCut
        {
            get
            {
                return MEMBER_IDPROJECTSHAREDSTRINGSHORTCUT;
            }
        }
		

        public static string Property_Identifier
        {
            get
            {
                return MEMBER_IDENTIFIER;
            }
        }

   
		public static string Property_Description
		{
			get 
			{
                return MEMBER_DESCRIPTION;
			}
		}

		
		public static string Property_IDSharedMediaIcon
		{
			get 
			{
                return MEMBER_IDSHAREDMEDIAICON;
			}
		}

		#endregion


		#region Collection List Used for Reloading Property
		
        /// <summary>
        /// Builds a new collection on each call with all ten column names, in the same order as the
        /// constants above.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
		{
            return new System.Collections.Specialized.StringCollection() {
                MEMBER_ID,
                MEMBER_IDVISUALFRAMEWORKMENU,
                MEMBER_IDPARENTMENUITEM,
                MEMBER_CHILDORDER,
                MEMBER_ISSEPARATOR,
                MEMBER_IDPROJECTSHAREDSTRING,
                MEMBER_IDPROJECTSHAREDSTRINGSHORTCUT,
                MEMBER_IDENTIFIER,
                MEMBER_DESCRIPTION,
                MEMBER_IDSHAREDMEDIAICON
            };
		}

		#endregion


		/// <summary>
		/// Passes the owning collection and the read-only flag straight to the base class; all
		/// fields start at their defaults until RefreshMember runs.
		/// </summary>
		protected internal VisualFrameworkMenuItem(DataCollectionBase Parent, bool ReadOnly) 
			: base(Parent, ReadOnly)
		{
			
		}


        /// <summary>
        /// Returns the raw field without OnAccess, so an item that has not been loaded or saved
        /// reports Guid.Empty.
        /// </summary>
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

        /// <summary>
        /// Returns true, unlike the fixed answers in SupportLazyLoading and MakeNameUnique below,
        /// which both return false.
        /// </summary>
        internal override bool MultipleParentType()
        {
            return true;
        }
        
        /// <summary>
        /// Returns an empty string rather than Description or Identifier, so no display name comes
        /// from this object.
        /// </summary>
        public override String IdentificationName()
        {
            return String.Empty;
        }

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

		public static string ObjectName()
		{
            return CLASSNAME;
		}

        /// <summary>
        /// refresh all loaded child collections if ID is not empty
        /// </summary>
        protected override void RefreshCollections()
        {
            //IF a new objekt is saved as new; the collections are not refreshed
            //here the collections will be refreshed
            if (this.ID == Guid.Empty)
                return;

            // refresh collections           
            if (this.m_VisualFrameworkMenuItems != null)
                this.m_VisualFrameworkMenuItems.ForceRefresh();

            // Only collections already created are refreshed; a collection not yet touched is
            // built fresh by its getter anyway.
            if (this.m_VisualFrameworkMenuItemActions != null)
                this.m_VisualFrameworkMenuItemActions.ForceRefresh();
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// The base state is cleared first and then each member field is reset; m_ID is not reset
        /// here.
        /// </summary>
        protected internal override void Clear()
		{
		    base.Clear ();
            
            m_IDVisualFrameworkMenu = Guid.Empty;
            m_IDParentMenuItem = Guid.Empty;
           
			m_ChildOrder.SetNull();
			m_IsSeparator = false;
            m_IDProjectSharedString = Guid.Empty;
            m_IDProjectSharedStringShortCut = Guid.Empty;
			m_Identifier = 0;
			m_Description = null;
            m_IDSharedMediaIcon = Guid.Empty;
			
            // Dropping the child collections lets the next getter call rebuild them with the
            // current ID filter.
            m_VisualFrameworkMenuItems = null;
            m_VisualFrameworkMenuItemActions = null;
		}

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// Every member is overwritten from the row, so any unsaved change to a field is lost when
        /// this runs.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
		{
			// ID is converted through its string form with no DBNull check, so the ID column must
			// always hold a value.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

			// Nullable reference columns are mapped to Guid.Empty, the same marker UpdateMember
			// turns back into DBNull.
			if (! (dr[MEMBER_IDVISUALFRAMEWORKMENU] is DBNull))
                m_IDVisualFrameworkMenu = DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORKMENU].ToString());
			else
                m_IDVisualFrameworkMenu = Guid.Empty;
			

            if (!(dr[MEMBER_IDPARENTMENUITEM] is DBNull))
                m_IDParentMenuItem = DWConvertion.ToGuid(dr[MEMBER_IDPARENTMENUITEM].ToString());
            else
                m_IDParentMenuItem = Guid.Empty;
			

			if (! (dr[MEMBER_CHILDORDER] is DBNull))
				m_ChildOrder.Value = Convert.ToDouble(dr[MEMBER_CHILDORDER]);
			else
				m_ChildOrder.SetNull();
			
            
			// No DBNull check here; the conversion helper receives the raw column value as it is.
			m_IsSeparator = DWConvertion.ToBoolean(dr[MEMBER_ISSEPARATOR]);
			

			if (! (dr[MEMBER_IDPROJECTSHAREDSTRING] is DBNull))
                m_IDProjectSharedString = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTSHAREDSTRING].ToString());
			else
                m_IDProjectSharedString = Guid.Empty;
			

            if (!(dr[MEMBER_IDPROJECTSHAREDSTRINGSHORTCUT] is DBNull))
                m_IDProjectSharedStringShortCut = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTSHAREDSTRINGSHORTCUT].ToString());
            else
                m_IDProjectSharedStringShortCut = Guid.Empty;
			

            // Identifier has no DBNull branch, and Convert.ToInt32 throws InvalidCastException for
            // DBNull, so the column must be filled.
            m_Identifier = Convert.ToInt32(dr[MEMBER_IDENTIFIER]);
			

			if (! (dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;
			

			if (! (dr[MEMBER_IDSHAREDMEDIAICON] is DBNull))
                m_IDSharedMediaIcon = DWConvertion.ToGuid(dr[MEMBER_IDSHAREDMEDIAICON].ToString());
			else
                m_IDSharedMediaIcon = Guid.Empty;
			
		}


        /// <summary>
        /// Fills arr at the index each column has in dt, so the array order follows the table and
        /// not the order of these statements; every named column must exist in dt, since IndexOf
        /// returns -1 for a missing one.
        /// </summary>
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;

            // Guid.Empty is written as DBNull. For example, a top-level item with IDParentMenuItem
            // empty stores DBNull, and RefreshMember reads that back as Guid.Empty, so the round
            // trip keeps the value.
            if (m_IDVisualFrameworkMenu == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKMENU)] = DBNull.Value;
			else
                arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKMENU)] = m_IDVisualFrameworkMenu;
			

            if (m_IDParentMenuItem == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDPARENTMENUITEM)] = DBNull.Value;
			else
                arr[dt.Columns.IndexOf(MEMBER_IDPARENTMENUITEM)] = m_IDParentMenuItem;
			

			// The null state of the DoubleValue is what selects DBNull, not a particular number.
			if (m_ChildOrder.Null)
				arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder.Value;
			

			arr[dt.Columns.IndexOf(MEMBER_ISSEPARATOR)] = m_IsSeparator;
			

			if (m_IDProjectSharedString == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRING)] = DBNull.Value;
			else
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRING)] = m_IDProjectSharedString;
			

            if (m_IDProjectSharedStringShortCut == Guid.Empty)
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRINGSHORTCUT)] = DBNull.Value;
            else
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRINGSHORTCUT)] = m_IDProjectSharedStringShortCut;
			

			arr[dt.Columns.IndexOf(MEMBER_IDENTIFIER)] = m_Identifier;
			

			// Description is written as-is, without the Empty-to-DBNull mapping the Guid columns
			// get, so a null string goes into the array as null.
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			

			if (m_IDSharedMediaIcon == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDSHAREDMEDIAICON)] = DBNull.Value;
			else
                arr[dt.Columns.IndexOf(MEMBER_IDSHAREDMEDIAICON)] = m_IDSharedMediaIcon;
			
		}


        /// <summary>
        /// Nothing to do after the member values have been written.
        /// </summary>
        protected override void UpdateMemberFinished()
        {
        }

		/// <summary>
		/// Only reads IsValid into a local that is never used; any effect comes from the IsValid
		/// getter itself.
		/// </summary>
		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
			bool isValid = this.IsValid;
		}

        /// <summary>
        /// Without recursion nothing is released here; with it, the request is passed on only to
        /// child collections that already exist.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            if (recursive)
            {
                if (m_VisualFrameworkMenuItems != null)
                    m_VisualFrameworkMenuItems.UnloadLazyProperties(true);

                if (m_VisualFrameworkMenuItemActions != null)
                    m_VisualFrameworkMenuItemActions.UnloadLazyProperties(true);
            }
            
        }
        
        /// <summary>
        /// Returns true without saving anything when the item is not valid. Otherwise the item
        /// itself is saved only if it is checked out or new, then actions and after them sub-items,
        /// and the first false result stops the chain and is returned.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (this.IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    // Update receives throwException, so a failed save either throws or shows up
                    // here as false.
                    if (! this.Update(throwException))
                        return false;
                }

                if (recursive)
                {
                    if (m_VisualFrameworkMenuItemActions != null)
                        if (! m_VisualFrameworkMenuItemActions.UpdateChilds(recursive, throwException))
                            return false;


                    if (m_VisualFrameworkMenuItems != null)
                        if (! m_VisualFrameworkMenuItems.UpdateChilds(recursive, throwException))
                            return false;


                }
            }
            return true;
        }


		#region Properties
		

        /// <summary>
        /// Unlike the other data getters, ID does not call OnAccess and returns the field as it
        /// stands.
        /// </summary>
        public Guid ID
		{
			get 
			{ 
                return m_ID;
			}
		}


        /// <summary>
        /// The owning collection is cast directly, so an owner of a different collection type
        /// throws InvalidCastException here.
        /// </summary>
        public VisualFrameworkMenuItems Parent
		{
			get
			{
				OnAccess();
				return (VisualFrameworkMenuItems)m_Parent;
			}
		}


        public VisualFrameworkMenuItemHistories History
		{
			get  
			{
                // Builds a new histories object through the factory on every access; nothing is
                // kept in a field, so each read starts a fresh collection.
                VisualFrameworkMenuItemHistories vfmh = this.Root().Factory.CreateVisualFrameworkMenuItemHistories(this.Root(), this);
                return vfmh;
			}
		}



        public Guid IDVisualFrameworkMenu
        {
            get
            {
                OnAccess();
                return m_IDVisualFrameworkMenu;
            }
            set
            {
                // The setters share one pattern: refresh first only when the root allows it, then
                // assign and mark the object changed only if CanChange(true) permits.
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_IDVisualFrameworkMenu = value;
                    SetChanged();
                }
            }
        }


        public Guid IDParentMenuItem
        {
            get
            {
                OnAccess();
                return m_IDParentMenuItem;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_IDParentMenuItem = value;
                    SetChanged();
                }
            }
        }
        

        /// <summary>
        /// The setter replaces the stored DoubleValue with the given instance and marks the item
        /// changed.
        /// </summary>
        public DoubleValue ChildOrder
		{
			get 
			{
				OnAccess();
				return m_ChildOrder;
			}
			set 
			{
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
				{
					m_ChildOrder = value;
					SetChanged();
				}
			}
		}

        public bool IsSeparator
		{
			get 
			{
				OnAccess();
				return m_IsSeparator;
			}
			set 
			{
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
				{
					m_IsSeparator = value;
					SetChanged();
				}
			}
		}


        /// <summary>
        /// Raw access to the reference: the getter skips OnAccess, and the internal setter skips
        /// CanChange and SetChanged, so a change through it is not recorded.
        /// </summary>
        public Guid ProjectSharedStringID
        {
            get
            {
                return m_IDProjectSharedString; 
            }
            internal set
            {
                m_IDProjectSharedString = value; 
            }
        }


        /// <summary>
        /// Resolves the Guid to an object: Guid.Empty returns null; otherwise the root cache is
        /// tried first and, if it holds no ProjectSharedString under that ID, a one-row collection
        /// filtered on the upper-case ID is loaded and indexed by it.
        /// </summary>
        public ProjectSharedString ProjectSharedString
        {
            get
            {
                OnAccess();
                if (m_IDProjectSharedString != Guid.Empty)
                {
                    ITreeBase o = this.Root().Cache.GetObject(m_IDProjectSharedString);
                    if (o is ProjectSharedString)
                    {
                        return (ProjectSharedString)o;
                    }
                    ProjectSharedStrings cacheColl = this.Root().Factory.CreateProjectSharedStrings(null, this.IsReadOnly);
                    // For an ID such as 3f2a-…, the filter text is the prefix followed by
                    // ID='3F2A-…', which matches the upper-case form used throughout.
                    cacheColl.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectSharedString.ToString().ToUpper() + "'");
                    return cacheColl[m_IDProjectSharedString];
                }
                return null;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // A string belonging to another Root is not linked; the reference is
                        // cleared to Guid.Empty instead, and SetChanged still runs.
                        if (this.Root() == value.Root())
                            m_IDProjectSharedString = value.Identification();
                        else
                            m_IDProjectSharedString = Guid.Empty;
                    }
                    else
                        m_IDProjectSharedString = Guid.Empty;
                    SetChanged();

                }
            }
        }

        /// <summary>
        /// Same raw access as ProjectSharedStringID, for the shortcut text reference.
        /// </summary>
        public Guid ProjectSharedStringShortCutID
        {
            get
            {
                return m_IDProjectSharedStringShortCut; 
            }
            internal set
            {
                m_IDProjectSharedStringShortCut = value; 
            }
        }


        /// <summary>
        /// Resolved and assigned exactly like ProjectSharedString, only through the shortcut Guid
        /// field.
        /// </summary>
        public ProjectSharedString ProjectSharedStringShortCut
        {
            get
            {
                OnAccess();
                if (m_IDProjectSharedStringShortCut != Guid.Empty)
                {
                    ITreeBase o = this.Root().Cache.GetObject(m_IDProjectSharedStringShortCut);
                    if (o is ProjectSharedString)
                    {
                        return (ProjectSharedString)o;
                    }
                    ProjectSharedStrings cacheColl = this.Root().Factory.CreateProjectSharedStrings(null, this.IsReadOnly);
                    cacheColl.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectSharedStringShortCut.ToString().ToUpper() + "'");
                    return cacheColl[m_IDProjectSharedStringShortCut];
                }
                return null;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                            m_IDProjectSharedStringShortCut = value.Identification();
                        else
                            m_IDProjectSharedStringShortCut = Guid.Empty;
                    }
                    else
                        m_IDProjectSharedStringShortCut = Guid.Empty;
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
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
				{
					m_Identifier = value;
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
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}


        /// <summary>
        /// Same raw access as the other ID properties, for the icon reference.
        /// </summary>
        public Guid SharedMediaIconID
        {
            get
            {
                return m_IDSharedMediaIcon; 
            }
            internal set
            {
                m_IDSharedMediaIcon = value; 
            }
        }


        /// <summary>
        /// Same lookup order as ProjectSharedString, but through the root cache and
        /// ProjectSharedMedias.
        /// </summary>
        public ProjectSharedMedia SharedMediaIcon
        {
            get
            {
                OnAccess();
                if (m_IDSharedMediaIcon != Guid.Empty)
                {
                    ITreeBase o = this.Root().Cache.GetObject(m_IDSharedMediaIcon);
                    if (o is ProjectSharedMedia)
                    {
                        return (ProjectSharedMedia)o;
                    }
                    ProjectSharedMedias cacheColl = this.Root().Factory.CreateProjectSharedMedias(null, this.IsReadOnly);
                    cacheColl.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDSharedMediaIcon.ToString().ToUpper() + "'");
                    return cacheColl[m_IDSharedMediaIcon];
                }
                return null;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // An icon from another Root, or a null value, clears the reference to
                        // Guid.Empty.
                        if (this.Root() == value.Root())
                            m_IDSharedMediaIcon = value.Identification();
                        else
                            m_IDSharedMediaIcon = Guid.Empty;
                    }
                    else
                        m_IDSharedMediaIcon = Guid.Empty;
                    SetChanged();

                }
            }
        }
        

		#endregion


		#region CollectionProperties

        /// <summary>
        /// Returns null while the item has no ID, because the sub-items are found by filtering
        /// IDParentMenuItem on this item's ID.
        /// </summary>
        public VisualFrameworkMenuItems VisualFrameworkMenuItems
		{	
			get 
			{	
				if (m_VisualFrameworkMenuItems == null && this.Identification() != Guid.Empty)
				{
                    m_VisualFrameworkMenuItems = this.Root().Factory.CreateVisualFrameworkMenuItems(this, this.IsReadOnly);
					// The second argument is true for an item that already exists and false for a
					// new one.
					m_VisualFrameworkMenuItems.Init(WC_PREFIX + "IDParentMenuItem='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
				}
			  
				return m_VisualFrameworkMenuItems;
			}
		}


        /// <summary>
        /// Built lazily the same way as the sub-items, filtering the actions on
        /// IDVisualFrameworkMenuItem, and it stays null while the ID is empty.
        /// </summary>
        public VisualFrameworkMenuItemActions VisualFrameworkMenuItemActions
        {
            get
            {
                if (m_VisualFrameworkMenuItemActions == null && this.Identification() != Guid.Empty)
                {
                    m_VisualFrameworkMenuItemActions = this.Root().Factory.CreateVisualFrameworkMenuItemActions(this, this.IsReadOnly);
                    m_VisualFrameworkMenuItemActions.Init(WC_PREFIX + "IDVisualFrameworkMenuItem='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }

                return m_VisualFrameworkMenuItemActions;
            }
        }

		
		#endregion

    }
}

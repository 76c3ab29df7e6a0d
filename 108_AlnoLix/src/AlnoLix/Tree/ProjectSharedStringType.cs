/*
 * Represents one shared string type row: an ID, a name, an optional description and an integer
 * Enum code. These are read from and written to the database under the column names held in the
 * MEMBER_ constants. RefreshMember fills the fields from a DataRow, UpdateMember writes them into
 * a row array, and UpdateWithChildCollections triggers that write for new or checked-out objects.
 * The setters go through CanChange and SetChanged. GetEnumID maps an EProjectSharedStringType
 * value to the GUID stored in its EnumMetaIdentificationAttribute.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.Xml.XPath;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.EventProcessing;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Data;
using AlnoLix.ServerAPI.Core;
using AlnoLix.ServerAPI.Environment;
using ZalneZa.Common;

namespace AlnoLix.Tree
{
    public class ProjectSharedStringType : DataObjectBase
	{
		/// <summary>
		///  Interne Datenmember
		/// </summary>
		internal const string CLASSNAME = "ProjectSharedStringType";
		internal const string OBJECT_TYPE = "ProjectSharedStringType";
		internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_ENUM = "Enum";

		/// <summary>
		/// Die Property Namen der Mitglieder der Klasse
		/// </summary>
    
        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }
		public static string Property_Name
		{
			get { return MEMBER_NAME; }
		}
		public static string Property_Description
		{
			get { return MEMBER_DESCRIPTION; }
		}
		public static string Property_Enum
		{
			get { return MEMBER_ENUM; }
		}
        /// <summary>
        /// Holds the ObjectId that Oid builds from m_ID. Every assignment to m_ID here sets this
        /// back to null, so the next Oid read rebuilds it.
        /// </summary>
        private ZalneZa.Common.ObjectId _id;
		internal override StringCollection DataMembers()
		{
			return new StringCollection() {
				MEMBER_ID
				,MEMBER_NAME
				,MEMBER_DESCRIPTION
				,MEMBER_ENUM
			};
		}
		/// <summary>
		///  Daten-Member
		/// </summary>
        private System.Guid m_ID;
		/// <summary>
		/// Starts as an empty string, which is also the value Clear restores.
		/// </summary>
		private string m_Name = "";
		private string m_Description;
		private int m_Enum;

		
		protected internal ProjectSharedStringType (DataCollectionBase<ProjectSharedStringType> Parent, bool ReadOnly) : base (Parent, ReadOnly)
		{
		}

		public override System.Guid Identification ()
		{
            return this.m_ID;
		}
        internal override void Identification(System.Guid ID)
        {
            this.m_ID = ID;
            this._id = null;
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
        /// <summary>
        /// Calls OnAccess before returning the name, so the name used as the display identification
        /// is loaded first.
        /// </summary>
        public override string IdentificationName()
        {
            this.OnAccess();
            return this.m_Name ;
        }
        public override string ObjectType()
        {
            return OBJECT_TYPE ;
        }
        public static string ObjectName()
        {
            return OBJECT_TYPE ;
        }

		protected override void RefreshCollections ()
		{
            if (this.ID == Guid.Empty)
            {
            }
        }
        protected override bool MakeNameUnique()
        {
            
            return false;
        }
        
         #region "Clear"
            /// <summary>
            /// After the base reset, this drops the cached ObjectId and restores the data fields to
            /// their initial values: empty name, null description and Enum 0. m_ID is left
            /// unchanged.
            /// </summary>
            protected internal override void Clear()
            {
                base.Clear();
                this._id = null;
				this.m_Name = "";
				this.m_Description = null;
				this.m_Enum = 0;
			}
		#endregion		

		#region "ReadOnly Daten"
            /// <summary>
            /// Selektion von ReadOnly Daten aus der Datenbank
            /// </summary>
            internal override bool SupportLazyLoading()
            {
                return false;
            }
            internal override void RefreshMember(System.Data.DataRow dr)
            {
                // The ID is converted from its string form. Name is cast directly, so a null Name
                // column throws, while a null Description becomes null. Enum goes through
                // Convert.ToInt32.
                this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
                this._id = null;
				this.m_Name = (string)dr[MEMBER_NAME];
				if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
					this.m_Description = (string)dr[MEMBER_DESCRIPTION];
				else
					this.m_Description = null;
				this.m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);
			}

        #endregion

        #region "Update"
            /// <summary>
            /// Update
            /// </summary>
            protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
            {
                // Each value is written at the index of its column in dt.
                // DataColumnCollection.IndexOf returns -1 for a missing column, which makes the
                // assignment throw, so the table must contain all four columns.
                arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
				arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
				arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
				arr[dt.Columns.IndexOf(MEMBER_ENUM)] = this.m_Enum;
			}

            protected override void UpdateMemberFinished()
            {
            }
        #endregion

        #region "Lazy-Loading"
            protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
            {
                if (this.IsValid)
                {
                }
            }

            protected override void FreeUnchangedLazyProperties(bool recursive)
            {
                
            }

        #endregion
        
        #region "ObjektGraph"
            internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
            {
                // Only a valid object that is new or checked out is written. A false result from
                // Update is passed up; every other case returns true.
                if (this.IsValid)
				{
					if (this.IsCheckedout || this.IsNew)
					{
						if (!this.Update(throwException))
							return false;
					}
				}
                    return true;
            }
        #endregion

		#region "Public Properties"
            /// <summary>
			/// Zugriff: read-only (ReadOnly-Collection -> Write mit Exception)
			/// </summary>
			public System.Guid ID 
			{
                get { return this.m_ID; }
            }

            /// <summary>
            /// Built on the first read from m_ID and reused until the ID changes.
            /// </summary>
            public  global::ZalneZa.Common.ObjectId  Oid
            {
                get { return _id ?? (_id = new global::ZalneZa.Common.ObjectId(m_ID)); }
            }
            /// <summary>
			/// Zugriff: read-write
			/// </summary>
			public string Name
			{
				get { this.OnAccess(); return this.m_Name; }
				// The three setters share one pattern. They call OnAccess first only when the
				// root's AllowSetterToRefreshMember is set. They then store the value and call
				// SetChanged only if CanChange(true) returns true; otherwise the value is not
				// stored.
				set{
                    if (this.Root().AllowSetterToRefreshMember)
                        this.OnAccess();

                    if (this.CanChange(true))
					{
						
						m_Name = value;
                        
						this.SetChanged();
					}
				}
			}
			/// <summary>
			/// Zugriff: read-write
			/// </summary>
			public string Description
			{
				get { this.OnAccess(); return this.m_Description; }
				set{
                    if (this.Root().AllowSetterToRefreshMember)
                        this.OnAccess();

                    if (this.CanChange(true))
					{
						
						m_Description = value;
                        
						this.SetChanged();
					}
				}
			}
			/// <summary>
			/// Zugriff: read-write
			/// </summary>
			public int Enum
			{
				get { this.OnAccess(); return this.m_Enum; }
				set{
                    if (this.Root().AllowSetterToRefreshMember)
                        this.OnAccess();

                    if (this.CanChange(true))
					{
						
						m_Enum = value;
                        
						this.SetChanged();
					}
				}
			}
            #endregion

		/// <summary>
		/// Uses reflection to find the public static field named enumKey.ToString(), then returns
		/// the GUID from the first attribute whose type is exactly EnumMetaIdentificationAttribute.
		/// An undefined numeric value, which has no matching field, yields Guid.Empty. A field
		/// without that attribute also yields Guid.Empty.
		/// </summary>
		public static Guid GetEnumID( EProjectSharedStringType  enumKey)
		{
		    Guid pResultingGuid = Guid.Empty;
		    Type enumType = enumKey.GetType();
			System.Reflection.FieldInfo field = enumType.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
			if (field != null)
			{
				Object[] attribs = field.GetCustomAttributes(false);
				for (int i = 0; i < attribs.Length; i++)
				{
					if (attribs[i].GetType() == typeof(EnumMetaIdentificationAttribute) )
					{
						pResultingGuid = new Guid(((EnumMetaIdentificationAttribute) attribs[i]).ID);
						break;
					}
				}
			}
            return pResultingGuid;
		}

	}
}

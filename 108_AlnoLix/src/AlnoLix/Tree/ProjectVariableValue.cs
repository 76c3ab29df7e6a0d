/*
 * Represents one project variable value row, tying a project variable and a user Guid to a text
 * content. RefreshMember reads the ID columns, while Content is loaded lazily through LoadLazy,
 * freed again when unchanged, and written with the rest by UpdateMember. Reference setters accept
 * only non-null objects from the same root and mark the object changed, and getters try the root's
 * cache before loading a filtered collection. SetContentWithoutCheckout skips CanChange and
 * updates the content column with a direct SQL statement.
 */
using System;
using System.Data;
using System.Data.OleDb;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common;
using AlnoLix.Tools;
using ZalneZa.Common.Application;
using System.Collections.Specialized;

namespace AlnoLix.Tree
{
	public class ProjectVariableValue : DataObjectBase
	{
		internal const string CLASSNAME = "ProjectVariableValue"; 
	
		internal const string OBJECT_TYPE = "ProjectVariableValue";
		internal const bool OBJECTGROUP_SSO = false;
		
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTVARIABLE = "IDProjectVariable";
		internal const string MEMBER_IDUSER = "IDUser";
		internal const string MEMBER_CONTENT = "Content";


		private global::ZalneZa.Common.ObjectId _id;


		private System.Guid m_ID;
		private System.Guid m_IDProjectVariable;
		private System.Guid m_IDUser;
		private string m_Content;
		/// <summary>
		/// True once Content has been loaded from a row or set, so the getter does not read it
		/// again.
		/// </summary>
		private bool m_Lazy_Content = false;
		/// <summary>
		/// True after a set that has not yet been written; such a value is not freed.
		/// </summary>
		private bool m_Changed_Content = false;

		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDProjectVariable { get { return MEMBER_IDPROJECTVARIABLE; } }
		public static string Property_IDUser { get { return MEMBER_IDUSER; } }
		public static string Property_Content { get { return MEMBER_CONTENT; } }


		internal override StringCollection DataMembers()
		{
			return new StringCollection()
			{
				MEMBER_ID,
				MEMBER_IDPROJECTVARIABLE,
				MEMBER_IDUSER,
				MEMBER_CONTENT
			};
		}


		protected internal ProjectVariableValue(DataCollectionBase<ProjectVariableValue> Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{

		}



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
			return string.Empty;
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
			if (ID == Guid.Empty)
			{
			}
		}

		protected override bool MakeNameUnique()
		{
			return (false);
		}


		/// <summary>
		/// Resets the data fields but not m_ID or the lazy flags.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDProjectVariable = Guid.Empty;
			m_IDUser = Guid.Empty;
			m_Content = null;
		}


		internal override bool SupportLazyLoading()
		{
			return true;
		}

		/// <summary>
		/// Content is not read here; LoadLazy reads it on demand.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectVariable = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTVARIABLE].ToString());
			m_IDUser = DWConvertion.ToGuid(dr[MEMBER_IDUSER].ToString());
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Loading lazy properties first keeps an unloaded Content, which is null, from being
			// written over the stored value.
			if (!this.LazyLoaded())
				this.LoadLazyProperties(true);

			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTVARIABLE)] = m_IDProjectVariable;
			arr[dt.Columns.IndexOf(MEMBER_IDUSER)] = m_IDUser;
			arr[dt.Columns.IndexOf(MEMBER_CONTENT)] = m_Content;
		}

		protected override void UpdateMemberFinished()
		{
			this.m_Changed_Content = false;
		}

		/// <summary>
		/// Reads Content when it is not yet loaded or when refresh is true, and clears the changed
		/// flag, so a refresh drops an unsaved value. A DBNull column becomes null.
		/// </summary>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{
				// Lazy
				if (!(this.m_Lazy_Content) || (this.m_Lazy_Content && refresh != false))
				{
					if (!(dr[MEMBER_CONTENT] is DBNull))
						m_Content = (string)dr[MEMBER_CONTENT];
					else
						m_Content = null;

					m_Lazy_Content = true;
					m_Changed_Content = false;
				}
			}
		}


		/// <summary>
		/// Frees a loaded, unchanged Content so the getter reloads it on the next read.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (m_Lazy_Content && !m_Changed_Content)
			{
				m_Lazy_Content = false;
				m_Content = null;
			}
		}
		
		/// <summary>
		/// Only a valid object that is checked out or new is written; false comes back only when
		/// Update fails.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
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

			}
			return true;
		}

		
		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}
		public global::ZalneZa.Common.ObjectId Oid
		{
			get
			{
				if (_id == null)
					_id = new global::ZalneZa.Common.ObjectId(this.m_ID);
				return _id;
			}
		}

		public ProjectVariableValueHistories History
		{
			get
			{
				ProjectVariableValueHistories histories = this.Root().Factory.CreateProjectVariableValueHistories(this.Root(), this);
				return (histories);
			}
		}

		
		public Guid ProjectVariableID
		{
			get
			{
				return m_IDProjectVariable; 
			}
			internal set
			{
				m_IDProjectVariable = value;
			}
		}
		/// <summary>
		/// An empty ID throws EmptyMemberPropertyException. Otherwise the cache is tried before
		/// loading a collection filtered on the upper-cased Guid.
		/// </summary>
		public ProjectVariable ProjectVariable
		{
			get
			{
				if (m_IDProjectVariable != Guid.Empty)
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDProjectVariable);
					if (obj is ProjectVariable)
						return (ProjectVariable)obj;

					ProjectVariables coll = Root().Factory.CreateProjectVariables(null, this.IsReadOnly);
					coll.Init(WC_PREFIX + "ID='" + m_IDProjectVariable.ToString().ToUpper() + "'");
					return coll[m_IDProjectVariable];
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ProjectVariable");
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					// Null and an object from another root both throw, so the ID only ever takes
					// the identification of an object from the same root.
					if (value != null)
					{
						if(ReferenceEquals(Root(), value.Root()))
							m_IDProjectVariable = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("ProjectVariable");
					SetChanged();
				}
			}
		}

		
		/// <summary>
		/// Exposes m_IDUser, the Guid behind AuthorizationObject; the internal setter skips
		/// CanChange and SetChanged.
		/// </summary>
		public Guid AuthorizationObjectID
		{
			get
			{
				return m_IDUser; 
			}
			internal set
			{
				m_IDUser = value;
			}
		}
		public AuthorizationObject AuthorizationObject
		{
			get
			{
				if (m_IDUser != Guid.Empty)
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDUser);
					if (obj is AuthorizationObject)
						return (AuthorizationObject)obj;

					AuthorizationObjects coll = Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
					coll.Init(WC_PREFIX + "ID='" + m_IDUser.ToString().ToUpper() + "'");
					return coll[m_IDUser];
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					if (value != null)
					{
						if(ReferenceEquals(Root(), value.Root()))
							m_IDUser = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("AuthorizationObject");
					SetChanged();
				}
			}
		}

		
		public string Content
		{
			get
			{
				OnAccess();
				if (!m_Lazy_Content && !this.LazyLoaded())
				{
					this.LoadLazyProperties(true);
				}
				return m_Content;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					m_Content = value;
					// Marking the value as loaded and changed keeps a later LoadLazy without
					// refresh, and FreeUnchangedLazyProperties, from replacing it.
					m_Lazy_Content = true;
					m_Changed_Content = true;
					SetChanged();
				}
			}
		}
	
	/*Sets the content directly in the database, independently of the checkout*/
	public bool SetContentWithoutCheckout(string content)
	{
		// Returns true only when the update statement runs without an exception. A new object, not
		// yet stored, gets only the in-memory value and returns false.
		bool result = false;
		
		string tempContent = string.Empty;
		if (content != null)
		{
			tempContent = content;
		}	
			
		// Only m_Content changes here and the lazy flags stay as they are, so if Content was not
		// loaded yet, the next read of Content loads it from the row again.
		m_Content = tempContent;
		
		if(!IsNew)
		{
			// Single quotes are doubled for the SQL literal, so it's becomes it''s, and the ID is
			// upper-cased as in the filters the getters build.
			string query = string.Format("UPDATE coVarValue SET Content='{0}' WHERE IDVarValue='{1}'", m_Content.Replace("'", "''"), m_ID.ToString().ToUpper());
			try
			{
				this.Root().Data.ExecuteNonQuery(query);
				result = true;
			}
			catch (Exception)
			{
				
			}
		}
		
		return result;
	}
	
	
	
	
	}

}

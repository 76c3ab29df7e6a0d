/*
 * Stores one link between a database provider and a database authentication type, held as two Guid
 * keys next to the record's own ID. RefreshMember loads the three Guids from a DataRow, and
 * UpdateMember writes them back into a row array by column name. The navigation properties turn a
 * key into an object: they look in the root's cache first, and if that fails they load a
 * collection filtered on that ID. DatabaseAuthenticationTypeEnum maps the stored type Guid to and
 * from an enum value through the EnumMetaIdentificationAttribute on each enum field.
 */
using System;
using System.Collections.Specialized;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.Tree;

using ZalneZa.Common;

namespace AlnoLix.Tree
{
	[Serializable]
	public class DatabaseProviderAuthentication : DataObjectBase
	{
		internal const string CLASSNAME = "DatabaseProviderAuthentication";
		internal const string OBJECT_TYPE = "DatabaseProviderAuthentication";

		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDDATABASEPROVIDER = "IDDatabaseProvider";
		internal const string MEMBER_IDDATABASEAUTHENTICATIONTYPE = "IDDatabaseAuthenticationType";

		private ObjectId _id;
		private Guid m_ID;
		private Guid m_IDDatabaseProvider;
		private Guid m_IDDatabaseAuthenticationType;


		/// <summary>
		/// Returns the string to the 'ID' member, that should be used in linqs or constructed queries.
		/// </summary>
		public static string Property_ID { get { return DatabaseProviderAuthentication.MEMBER_ID; } }
		/// <summary>
		/// Returns the string to the 'IDDatabaseProvider' member, that should be used in linqs or constructed queries.
		/// </summary>
		public static string Property_IDDatabaseProvider { get { return DatabaseProviderAuthentication.MEMBER_IDDATABASEPROVIDER; } }
		/// <summary>
		/// Returns the string to the 'IDDatabaseAuthenticationType' member, that should be used in linqs or constructed queries.
		/// </summary>
		public static string Property_IDDatabaseAuthenticationType { get { return DatabaseProviderAuthentication.MEMBER_IDDATABASEAUTHENTICATIONTYPE; } }


		internal override StringCollection DataMembers()
		{
			// These names must equal the column names that RefreshMember reads and UpdateMember
			// writes.
			return new StringCollection() { MEMBER_ID, 
                                            MEMBER_IDDATABASEPROVIDER, 
                                            MEMBER_IDDATABASEAUTHENTICATIONTYPE, };
		}

		protected internal DatabaseProviderAuthentication(DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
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
			// The class has no name member, so an empty string is returned and OnAccess is not
			// triggered.
			return "";
		}

		public override string ObjectType()
		{
			return DatabaseProviderAuthentication.OBJECT_TYPE;
		}


		/// <summary>
		/// Returns the name of the object assigned to the members IdentificationColumn.
		/// </summary>
		/// <returns>class DatabaseProviderAuthentication</returns>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		protected override void RefreshCollections()
		{
			if (ID == Guid.Empty)
				return;       // sso data
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}



		/// <summary>
		/// Only the two foreign keys are reset here; this method leaves m_ID unchanged.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();


			m_IDDatabaseProvider = Guid.Empty;
			m_IDDatabaseAuthenticationType = Guid.Empty;
		}


		internal override bool SupportLazyLoading() { return false; }

		internal override void RefreshMember(DataRow dr)
		{
			// No column is checked for DBNull here: each value goes through ToString into
			// DWConvertion.ToGuid as it is.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDDatabaseProvider = DWConvertion.ToGuid(dr[MEMBER_IDDATABASEPROVIDER].ToString());
			m_IDDatabaseAuthenticationType = DWConvertion.ToGuid(dr[MEMBER_IDDATABASEAUTHENTICATIONTYPE].ToString());
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Each slot is found by column name, so the order of the table's columns does not
			// matter. An empty Guid is written as Guid.Empty, not as DBNull.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDDATABASEPROVIDER)] = m_IDDatabaseProvider;
			arr[dt.Columns.IndexOf(MEMBER_IDDATABASEAUTHENTICATIONTYPE)] = m_IDDatabaseAuthenticationType;
		}





		protected override void UpdateMemberFinished()
		{

		}


		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid)
				return;
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// Only a valid object that is checked out or new gets written. An invalid object or an
		/// unchanged loaded one returns true without an Update. The recursive flag is not used,
		/// because this class has no child collections.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			bool ret = true;

			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					ret = Update(throwException);
					if (false == ret)
						return ret;
				}
			}
			return ret;
		}

		public new Guid ID { get { return m_ID; } }
		/// <summary>
		/// Built on first access and then reused, so it reflects m_ID as it was at that moment.
		/// </summary>
		public ObjectId Oid { get { return _id ?? (_id = new ObjectId(m_ID)); } }
		/// <summary>
		/// History-Collection of underlying Class
		/// </summary>
		public DatabaseProviderAuthenticationHistories History { get { DatabaseProviderAuthenticationHistories o = this.Root().Factory.CreateDatabaseProviderAuthenticationHistories(this.Root(), this); return o; } }
        /// <summary>
        /// Returns the raw key without calling OnAccess. The internal setter skips both CanChange
        /// and SetChanged.
        /// </summary>
        public Guid DatabaseProviderID
        {
            get { return m_IDDatabaseProvider; }
            internal set { m_IDDatabaseProvider = value; }
        }
		/// <summary>
		/// The getter needs a non-empty key, or it throws EmptyMemberPropertyException. On a cache
		/// miss it builds a filter such as ID='&lt;GUID IN UPPER CASE&gt;' and indexes the loaded
		/// list by Guid. The setter rejects null and any provider from another Root. SetChanged
		/// runs only when CanChange(true) allows the edit.
		/// </summary>
		public DatabaseProvider DatabaseProvider { get { if (m_IDDatabaseProvider != Guid.Empty) { ITreeBase o = this.Root().Cache.GetObject(m_IDDatabaseProvider); if (o is DatabaseProvider) return (DatabaseProvider)o; else { DatabaseProviders ls = this.Root().Factory.CreateDatabaseProviders(null, this.IsReadOnly); ls.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDDatabaseProvider.ToString().ToUpper() + "'"); return ls[m_IDDatabaseProvider]; } } else throw new EmptyMemberPropertyException(ObjectType(), Identification(), "DatabaseProvider"); } set { if (this.Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange(true)) { if (value != null) { if (this.Root() == value.Root()) m_IDDatabaseProvider = value.Identification(); else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID); } else throw new DWCoreEmptyArgumentException("DatabaseProvider"); SetChanged(); } } }
		/// <summary>
		/// The getter compares the stored Guid, upper-cased, with each field's attribute ID, so a
		/// match needs that ID in upper case; if no field matches, it returns Unknown. GetValue
		/// ignores its argument for a static field. The setter does not check CanChange. It assigns
		/// and marks changed for each matching attribute, and does nothing for a value without one.
		/// </summary>
		public EDatabaseAuthenticationType DatabaseAuthenticationTypeEnum { get { OnAccess(); Type t = typeof(EDatabaseAuthenticationType); foreach (System.Reflection.FieldInfo fi in t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)) { object[] attr = fi.GetCustomAttributes(false); for (int i = 0; i < attr.Length; i++) { if (attr[i].GetType() == typeof(EnumMetaIdentificationAttribute)) { if (m_IDDatabaseAuthenticationType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)attr[i]).ID) return (EDatabaseAuthenticationType)fi.GetValue(fi); } } } return EDatabaseAuthenticationType.Unknown; } set { if (this.Root().AllowSetterToRefreshMember) OnAccess(); Type t = value.GetType(); System.Reflection.FieldInfo fi = t.GetField(value.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public); if (fi != null) { object[] attr = fi.GetCustomAttributes(false); for (int i = 0; i < attr.Length; i++) { if (attr[i].GetType() == typeof(EnumMetaIdentificationAttribute)) { m_IDDatabaseAuthenticationType = new Guid(((EnumMetaIdentificationAttribute)attr[i]).ID); SetChanged(); } } } } }
        /// <summary>
        /// Same pattern as DatabaseProviderID: there is no OnAccess on read, and the internal
        /// setter does not mark the object changed.
        /// </summary>
        public Guid DatabaseAuthenticationTypeID
        {
            get { return m_IDDatabaseAuthenticationType; }
            internal set { m_IDDatabaseAuthenticationType = value; }
        }
		/// <summary>
		/// Works like DatabaseProvider. The cast makes the Guid indexer of the base collection type
		/// the one used for the lookup.
		/// </summary>
		public DatabaseAuthenticationType DatabaseAuthenticationType { get { if (m_IDDatabaseAuthenticationType != Guid.Empty) { ITreeBase o = this.Root().Cache.GetObject(m_IDDatabaseAuthenticationType); if (o is DatabaseAuthenticationType) return (DatabaseAuthenticationType)o; else { DatabaseAuthenticationTypes ls = this.Root().Factory.CreateDatabaseAuthenticationTypes(null, this.IsReadOnly); ls.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDDatabaseAuthenticationType.ToString().ToUpper() + "'"); return ((DataCollectionBase<DatabaseAuthenticationType>)ls)[m_IDDatabaseAuthenticationType]; } } else throw new EmptyMemberPropertyException(ObjectType(), Identification(), "DatabaseAuthenticationType"); } set { if (this.Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange(true)) { if (value != null) { if (this.Root() == value.Root()) m_IDDatabaseAuthenticationType = value.Identification(); else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID); } else throw new DWCoreEmptyArgumentException("DatabaseAuthenticationType"); SetChanged(); } } }
	}
}

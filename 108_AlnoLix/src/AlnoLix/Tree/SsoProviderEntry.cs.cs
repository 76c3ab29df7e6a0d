/*
 * Persists one SSO provider entry row whose Assembly column is loaded lazily, while the other
 * columns are read eagerly. RefreshMember fills the eager fields and LoadLazy fills m_Assembly
 * from a row. FreeUnchangedLazyProperties drops the bytes again when they were not edited.
 * UpdateMember forces the lazy load first so the stored bytes are written back with the rest, and
 * the flags m_Lazy_Assembly and m_Changed_Assembly carry this state between these methods and the
 * Assembly property.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using ZalneZa.Common;
using AlnoLix.Tools;
using ServerAPI=AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using Validation = System.ComponentModel.DataAnnotations;

namespace AlnoLix.Tree 
{ 
	public class SsoProviderEntry : DataObjectBase
	{
		internal const string CLASSNAME = "SsoProviderEntry";

		internal const string OBJECT_TYPE = "SsoProviderEntry";

		/// <summary>
		/// Returned by both IsSsoMember and SupportLazyLoading, so changing it switches both
		/// behaviours together.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = true;

		internal const string MEMBER_ID = "ID";

		internal const string MEMBER_SSOTYPE = "SSOType";

		internal const string MEMBER_PATH = "Path";

		internal const string MEMBER_VERSION = "Version";

		internal const string MEMBER_ASSEMBLY = "Assembly";

		internal const string MEMBER_PARAMETER = "Parameter";

		internal const string MEMBER_INFORMATION = "Information";

		internal const string MEMBER_IDVERSION = "IDVersion";

		private ObjectId _id;
		
		private Guid m_ID;
		
		private Guid m_SSOType;
		
		/// <summary>
		/// Path and Version start as empty strings, and Clear restores them to that instead of
		/// null.
		/// </summary>
		private string m_Path = "";
		
		private string m_Version = "";
		
		/// <summary>
		/// m_Lazy_Assembly is true once m_Assembly holds loaded or assigned bytes.
		/// m_Changed_Assembly is true from a setter assignment until UpdateMemberFinished runs.
		/// </summary>
		private byte[]  m_Assembly;
		private bool m_Lazy_Assembly;
		private bool m_Changed_Assembly;
		
		private string m_Parameter;
		
		private byte[]  m_Information;
		
		private Guid m_IDVersion;
		
		/// <summary>
		/// Unlike the other setters, this one skips OnAccess and the AllowSetterToRefreshMember
		/// check but still respects CanChange.
		/// </summary>
		public Guid VersionID
		{ 
			get{return m_IDVersion; }
			
			set
			{
				if (this.CanChange(true))
				{
					m_IDVersion = value;
					this.SetChanged();
				}
			}
		}
		
		public static string Property_ID { get { return MEMBER_ID; } } 
		public static string Property_SSOType { get { return MEMBER_SSOTYPE; } } 
		public static string Property_Path { get { return MEMBER_PATH; } } 
		public static string Property_Version { get { return MEMBER_VERSION; } } 
		public static string Property_Assembly { get { return MEMBER_ASSEMBLY; } } 
		public static string Property_Parameter { get { return MEMBER_PARAMETER; } } 
		public static string Property_Information { get { return MEMBER_INFORMATION; } } 
		public static string Property_IDVersion { get { return MEMBER_IDVERSION; } } 
		
		internal override StringCollection DataMembers()
		{
			return new StringCollection { MEMBER_ID, MEMBER_SSOTYPE, MEMBER_PATH, MEMBER_VERSION, MEMBER_ASSEMBLY, MEMBER_PARAMETER, MEMBER_INFORMATION, MEMBER_IDVERSION };
		}
		
	

	
		protected internal SsoProviderEntry(DataCollectionBase<SsoProviderEntry> Parent, bool ReadOnly) : base(Parent, ReadOnly) {}
    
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
			return "";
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
		}
		protected override bool MakeNameUnique()
		{
			return false;
		}
		
		/// <summary>
		/// Resets the eager fields but leaves m_ID, m_Assembly and m_Information as they are.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_SSOType = Guid.Empty;
			m_Path = "";
			m_Version = "";
			m_Parameter = null;
			m_IDVersion = Guid.Empty;
		}
		internal override bool SupportLazyLoading()
		{
			return OBJECTGROUP_SSO;
		}
		
		/// <summary>
		/// Assembly is not read here because it arrives through LoadLazy. Path, Version and
		/// Information are cast directly, so those columns must not hold DBNull.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_SSOType = DWConvertion.ToGuid(dr[MEMBER_SSOTYPE].ToString());
			m_Path = (string)dr[MEMBER_PATH];
			m_Version = (string)dr[MEMBER_VERSION];
			if (!(dr[MEMBER_PARAMETER] is DBNull))
			{
				m_Parameter = (string)dr[MEMBER_PARAMETER];
			}
			else
			{
				m_Parameter = null;
			}
			m_Information = (byte[])dr[MEMBER_INFORMATION];
			m_IDVersion = DWConvertion.ToGuid(dr[MEMBER_IDVERSION].ToString());
		}
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Forces the lazy Assembly load before filling arr so that bytes which were never
			// loaded are not written as null.
			if (!this.LazyLoaded())
			{
				LoadLazyProperties(true);			
			}
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_SSOTYPE)] = m_SSOType;
			arr[dt.Columns.IndexOf(MEMBER_PATH)] = m_Path;
			arr[dt.Columns.IndexOf(MEMBER_VERSION)] = m_Version;
			arr[dt.Columns.IndexOf(MEMBER_ASSEMBLY)] = m_Assembly;
			arr[dt.Columns.IndexOf(MEMBER_PARAMETER)] = m_Parameter;
			arr[dt.Columns.IndexOf(MEMBER_INFORMATION)] = m_Information;
			arr[dt.Columns.IndexOf(MEMBER_IDVERSION)] = m_IDVersion;
		}
		/// <summary>
		/// Runs after a write. Clearing the change flag lets FreeUnchangedLazyProperties release
		/// the bytes later.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
			m_Changed_Assembly = false;
		}
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if(IsValid)
			{
				// Equivalent to !m_Lazy_Assembly || refresh: a first load always reads the column,
				// while loaded bytes are reread only when refresh is true. For example, refresh
				// false with m_Lazy_Assembly true keeps the current bytes, including ones set
				// through the setter.
				if(!m_Lazy_Assembly || (m_Lazy_Assembly && refresh != false))
				{
			// DBNull becomes null, and either way the field counts as loaded and unchanged
			// afterwards.
			if (!(dr[MEMBER_ASSEMBLY] is DBNull))
			{
				m_Assembly = (byte[])dr[MEMBER_ASSEMBLY];
			}
			else
			{
				m_Assembly = null;
			}
			m_Lazy_Assembly = true;
			m_Changed_Assembly = false;
			
				}
			}
		}
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{

			// Only bytes that are loaded and not edited are dropped. Edited bytes stay until
			// UpdateMemberFinished clears m_Changed_Assembly.
			if(m_Lazy_Assembly && !m_Changed_Assembly)
			{
				m_Lazy_Assembly = false;
				m_Assembly = null;
			}

			
		}
		
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{	
			// Writes only this object: valid objects that are checked out or new go through
			// Update, and false comes back only when that fails.
			if(this.IsValid)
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
			get { return m_ID; }
		}
		
		public ObjectId Oid
		{
			get
			{
				// Built from m_ID on first read and cached in _id.
				return _id ?? (_id = new ObjectId(m_ID));
			}
		}
		
		public SsoProviderEntryHistories History
		{	
			get
			{
				SsoProviderEntryHistories His = this.Root().Factory.CreateSsoProviderEntryHistories(this.Root(), this);
				return His;
			}
		}
		
		/// <summary>
		/// SSOType
		/// </summary>
		public Guid SSOType
		{ 
			get
			{
				this.OnAccess();
				return m_SSOType; 
			}
			set 
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if (this.CanChange(true))
				{
					m_SSOType = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Path
		/// </summary>
		public string Path
		{ 
			get
			{
				this.OnAccess();
				return m_Path; 
			}
			set 
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if (this.CanChange(true))
				{
					m_Path = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Version
		/// </summary>
		public string Version
		{ 
			get
			{
				this.OnAccess();
				return m_Version; 
			}
			set 
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if (this.CanChange(true))
				{
					m_Version = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Assembly
		/// </summary>
		public byte[]  Assembly
		{ 
			get
			{
				this.OnAccess();
				// Calls LoadLazyProperties(true) only when this field has not been loaded and
				// LazyLoaded() reports false. A null result can mean the column held DBNull.
				if (!m_Lazy_Assembly && !this.LazyLoaded())
				{
					LoadLazyProperties(true);
				}
				return m_Assembly; 
			}
			set 
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if (this.CanChange(true))
				{
					// Marking the field loaded and changed keeps the new bytes from being freed by
					// FreeUnchangedLazyProperties or replaced by a LoadLazy call with refresh
					// false.
					m_Assembly = value;
					m_Lazy_Assembly = true;
					m_Changed_Assembly = true;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Parameter
		/// </summary>
		public string Parameter
		{ 
			get
			{
				this.OnAccess();
				return m_Parameter; 
			}
			set 
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if (this.CanChange(true))
				{
					m_Parameter = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Information
		/// </summary>
		public byte[]  Information
		{ 
			get
			{
				this.OnAccess();
				// Information is read eagerly in RefreshMember, so no lazy load happens here.
				return m_Information; 
			}
			set 
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if (this.CanChange(true))
				{
					m_Information = value;
					SetChanged();
				}
			}
		}
    

    }
}

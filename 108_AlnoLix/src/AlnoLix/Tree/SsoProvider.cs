/*
 * Represents a provider record with seven stored columns: ID, SSOType, Path, Version, Assembly,
 * Parameter and Information. RefreshMember fills every field from a DataRow except Assembly, which
 * is loaded lazily by LoadLazy. Two flags track Assembly: one says the bytes are in memory, the
 * other says they were set and not yet saved, so FreeUnchangedLazyProperties frees only bytes that
 * can be reloaded. Before a save, UpdateMember makes sure lazy data is loaded and then writes all
 * fields into the row array, after which UpdateMemberFinished clears the changed flag. Property
 * setters go through CanChange and SetChanged for checkout and change tracking.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using CommonApplicationContext = ZalneZa.Common.Application.ApplicationContext;

namespace AlnoLix.Tree
{
	public class SsoProvider : DataObjectBase
	{
		#region Constructors

		/// <summary>
		/// These column names are used by DataMembers, RefreshMember, LoadLazy and UpdateMember to
		/// index rows and tables, so they must match the stored columns.
		/// </summary>
		internal const string CLASSNAME = "SsoProvider";
		internal const string OBJECT_TYPE = "SsoProvider";
		internal const bool OBJECTGROUP_SSO = true;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_SSOTYPE = "SSOType";
		internal const string MEMBER_PATH = "Path";
		internal const string MEMBER_VERSION = "Version";
		internal const string MEMBER_ASSEMBLY = "Assembly";
		internal const string MEMBER_PARAMETER = "Parameter";
		internal const string MEMBER_INFORMATION = "Information";
		#endregion
		#region Properties

		/// <summary>
		/// Expose the column names publicly without exposing the internal constants.
		/// </summary>
		public static string Property_ID
		{
			get
			{
				return MEMBER_ID;
			}
		}

		public static string Property_SSOType
		{
			get
			{
				return MEMBER_SSOTYPE;
			}
		}

		public static string Property_Path
		{
			get
			{
				return MEMBER_PATH;
			}
		}

		public static string Property_Version
		{
			get
			{
				return MEMBER_VERSION;
			}
		}

		public static string Property_Assembly
		{
			get
			{
				return MEMBER_ASSEMBLY;
			}
		}

		public static string Property_Parameter
		{
			get
			{
				return MEMBER_PARAMETER;
			}
		}

		public static string Property_Information
		{
			get
			{
				return MEMBER_INFORMATION;
			}
		}
		#endregion
		#region Overridables

		// determines the valid Vectors
		internal override StringCollection DataMembers() {
			// Lists all seven columns, including the lazily loaded Assembly.
			StringCollection col = new StringCollection();
			col.AddRange(new string[] {
			MEMBER_ID,
			MEMBER_SSOTYPE,
			MEMBER_PATH,
			MEMBER_VERSION,
			MEMBER_ASSEMBLY,
			MEMBER_PARAMETER,
			MEMBER_INFORMATION});
			return col;
		}

		#endregion
		#region Attributes

		/// <summary>
		/// Cache for Oid, built on first read.
		/// </summary>
		private ZalneZa.Common.ObjectId _id;

		// ID
		private Guid m_ID;

		// SSOType
		private Guid m_SSOType;

		// Path
		private string m_Path = "";

		// Version
		private string m_Version = "";

		// Assembly
		private byte[] m_Assembly;
		/// <summary>
		/// True when m_Assembly holds a loaded or assigned value, so reads need not load it again.
		/// </summary>
		private bool m_Lazy_Assembly;
		/// <summary>
		/// True after Assembly is assigned and until a save completes; it keeps the bytes from
		/// being freed.
		/// </summary>
		private bool m_Changed_Assembly;

		// Parameter
		private string m_Parameter;

		// Information
		private byte[] m_Information;

		#endregion
		protected internal SsoProvider(DataCollectionBase<SsoProvider> Parent, bool ReadOnly) : 
				base(Parent, ReadOnly)
		{
		}

		#region Overrides

		/// <summary>
		/// The identification is the ID column value.
		/// </summary>
		public override Guid Identification()
		{
			return m_ID;
		}

		internal override void Identification( Guid ID )
		{
			this.m_ID = ID;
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
			// This type has no display name, so an empty string is returned.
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
			if ( ID == System.Guid.Empty )
				return;
		}

		protected override bool MakeNameUnique()
		{
			// Returning false means no unique name is generated for this record.
			return false;
		}

		protected internal override void Clear()
		{
			// Assembly, Information and the lazy flags are left as they are; Parameter returns to
			// null while Path and Version return to empty strings.
			base.Clear();	

			m_SSOType = Guid.Empty;
			m_Path = "";
			m_Version = "";
			m_Parameter = null;
		}
		#endregion
		#region Eventual child cross-reference callbacks: Back propagation of Insert,Update,Delete,Checkout,Abort,Merge
		#endregion
		#region Lazy Loading
		internal override bool SupportLazyLoading()
		{
			// Only Assembly is deferred; every other column is read in RefreshMember.
			return true;
		}

		internal override void RefreshMember(System.Data.DataRow dr)
		{
			// Guid columns are converted from their text, so DBNull reaches ToGuid as an empty
			// string.
			this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			this.m_SSOType = DWConvertion.ToGuid(dr[MEMBER_SSOTYPE].ToString());
			// Path and Version are cast directly, so DBNull in either column throws
			// InvalidCastException.
			this.m_Path = (String) dr[MEMBER_PATH];
			this.m_Version = (String) dr[MEMBER_VERSION];
			// Parameter is the only nullable text column; DBNull is stored as null.
			if ( !( dr[MEMBER_PARAMETER] is System.DBNull ) )
			{
				this.m_Parameter = (String) dr[MEMBER_PARAMETER];
			}
			else
			{
				this.m_Parameter = null;
			}
			// Information is cast directly, so DBNull throws here; Assembly is not read here but
			// waits for LoadLazy.
			this.m_Information = (Byte[]) dr[MEMBER_INFORMATION];
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Lazy data is loaded first because m_Assembly is written below, and if it was never
			// read or was freed it would still hold null.
			if (!LazyLoaded())
			{
				LoadLazyProperties(true);
			}

			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_SSOTYPE)] = this.m_SSOType;
			arr[dt.Columns.IndexOf(MEMBER_PATH)] = this.m_Path;
			arr[dt.Columns.IndexOf(MEMBER_VERSION)] = this.m_Version;
			arr[dt.Columns.IndexOf(MEMBER_ASSEMBLY)] = this.m_Assembly;
			arr[dt.Columns.IndexOf(MEMBER_PARAMETER)] = this.m_Parameter;
			arr[dt.Columns.IndexOf(MEMBER_INFORMATION)] = this.m_Information;
		}

		protected override void UpdateMemberFinished()
		{
			// Once saved, the bytes count as unchanged, so FreeUnchangedLazyProperties may drop
			// them again.
			m_Changed_Assembly = false;
		}

		protected override void LoadLazy(System.Data.DataRow dr, bool refresh) 
		{
			if (IsValid)
			{
				// The condition reduces to "not loaded yet, or refresh requested"; a refresh
				// replaces even assigned bytes and clears the changed flag.
				if (!m_Lazy_Assembly || (m_Lazy_Assembly && refresh == true))
				{
					if ( !( dr[MEMBER_ASSEMBLY] is System.DBNull ) )
					{
						this.m_Assembly = (Byte[]) dr[MEMBER_ASSEMBLY];
					}
					else
					{
						this.m_Assembly = null;
					}
					m_Lazy_Assembly = true;
					m_Changed_Assembly = false;
				}
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Free Assembly
			if (m_Lazy_Assembly && !m_Changed_Assembly)
			{
				m_Lazy_Assembly = false;
				m_Assembly = null;
			}
		}
		#endregion

		#region Internals
		/// <summary>
		/// This is necessary for Audit data push in the Repository
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// No problems if this is deleted
			if (IsValid)
			{
				// If this is editable and if this has changes in itself or in child collections
				if (IsCheckedout || IsNew)
				{
					// Update only the menu. The push to repository must be performed on individual level (Savepoint action)
					if (!Update(throwException))
						return false;
				}
			}

			// Invalid objects, and objects neither checked out nor new, need no save and count as
			// success; false comes only from a failed Update.
			return true;
		}
		#endregion

		#region Accessors
		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}
        public ZalneZa.Common.ObjectId Oid
        {
            get
            {
                // Built once from m_ID; later changes to the identification do not rebuild it.
                return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID));
            }
        }


		public SsoProviderHistories History
		{
			get
			{
				// A new history collection is made on every read.
				SsoProviderHistories col = this.Root().Factory.CreateSsoProviderHistories( this.Root(), this );
				return col;
			}
		}

		public Guid SSOType
		{
			get
			{
				// Each getter calls OnAccess before returning its field, so the record can be
				// brought up to date on read.
				OnAccess();
				return m_SSOType;
			}

			set
			{
				// OnAccess runs first only when the root allows setters to refresh the member; the
				// value is stored only if CanChange(true) is true.
				if(Root().AllowSetterToRefreshMember)
					this.OnAccess();

				if ( CanChange(true) )
				{
					this.m_SSOType = value;
					SetChanged();
				}
			}
		}

		public string Path
		{
			get
			{
				OnAccess();
				return m_Path;
			}

			set
			{
				if(Root().AllowSetterToRefreshMember)
					this.OnAccess();

				if ( CanChange(true) )
				{
					this.m_Path = value;
					SetChanged();
				}
			}
		}

		public string Version
		{
			get
			{
				OnAccess();
				return m_Version;
			}

			set
			{
				if(Root().AllowSetterToRefreshMember)
					this.OnAccess();

				if ( CanChange(true) )
				{
					this.m_Version = value;
					SetChanged();
				}
			}
		}

		public Byte[] Assembly
		{
			get
			{
				OnAccess();
				// The lazy load runs only when Assembly is not in memory and LazyLoaded() reports
				// false, which avoids repeated loads.
				if ( !m_Lazy_Assembly && !LazyLoaded())
				{				
					LoadLazyProperties(true);
				}

				return m_Assembly;
			}

			set
			{
				if(Root().AllowSetterToRefreshMember)
					this.OnAccess();

				if ( CanChange(true) )
				{
					// Setting marks the bytes both loaded and changed, so they are neither freed
					// nor replaced by a non-refresh load before the save.
					this.m_Assembly = value;
					m_Lazy_Assembly = true;
					m_Changed_Assembly = true;
					SetChanged();
				}
			}
		}

		public string Parameter
		{
			get
			{
				OnAccess();
				return m_Parameter;
			}

			set
			{
				if(Root().AllowSetterToRefreshMember)
					this.OnAccess();

				if ( CanChange(true) )
				{
					this.m_Parameter = value;
					SetChanged();
				}
			}
		}

		public Byte[] Information
		{
			get
			{
				OnAccess();
				// Information is read in RefreshMember with the other columns, so no lazy load is
				// needed here.
				return m_Information;
			}

			set
			{
				if(Root().AllowSetterToRefreshMember)
					this.OnAccess();

				if ( CanChange(true) )
				{
					this.m_Information = value;
					SetChanged();
				}
			}
		}

		#endregion
	}
}

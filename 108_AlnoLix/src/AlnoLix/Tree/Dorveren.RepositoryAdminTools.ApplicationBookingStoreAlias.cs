/*
 * A persisted link object that ties one application booking store to one project alias. It has an
 * ID and two required Guid references. Unlike optional references, each reference getter throws
 * when its ID is empty. Each setter throws when given null or an object from another root. The
 * object has no lazy properties, so LoadLazy and FreeUnchangedLazyProperties do nothing.
 * RefreshMember and UpdateMember copy the three Guid columns between a DataRow and a row array.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using AlnoLix.Tree.Base;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common;
using ZalneZa.Common.Entity;
using ZalneZa.Common.Exceptions;

namespace AlnoLix.Tree
{
	/// <summary>
	/// This class represents a single or objects of the ApplicationBookingStoreAlias.
	/// </summary>
	/// <remarks></remarks>
	[Serializable()]
	public class ApplicationBookingStoreAlias : DataObjectBase 
	{
		#region Constants

		internal const string CLASSNAME = "ApplicationBookingStoreAlias";
		internal const string OBJECT_TYPE = "ApplicationBookingStoreAlias";
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// Column names used by DataMembers, RefreshMember and UpdateMember.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDAPPLICATIONBOOKINGSTORE = "IDApplicationBookingStore";
		internal const string MEMBER_IDPROJECTALIAS = "IDProjectAlias";

		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}

		public static string Property_IDApplicationBookingStore
		{
			get { return MEMBER_IDAPPLICATIONBOOKINGSTORE; }
		}

		public static string Property_IDProjectAlias
		{
			get { return MEMBER_IDPROJECTALIAS; }
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor which creates an empty IDataObject.
		/// </summary>
		/// <returns>IDataObject</returns>
		protected internal ApplicationBookingStoreAlias (DataCollectionBase<ApplicationBookingStoreAlias> Parent, bool ReadOnly)
								: base(Parent, ReadOnly)
		{
			// Do Nothing
		}
		#endregion

		#region Properties

		private System.Guid m_ID;

		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		/// <summary>
		/// Created from m_ID on first read and cached after that.
		/// </summary>
		private ObjectId _id = null;

		public ObjectId Oid
		{
			get
			{
				return _id ?? (_id = new ObjectId(m_ID));
			}
		}

		#region Object BOFinder-History Integration

		/// <summary>
		/// Property Path History to work with BOFinder and ObjectRef, through the BO Serializable attribute.
		/// </summary>
		public ApplicationBookingStoreAliasHistories History {
			get
			{
				// Each read asks the root factory for a new histories collection owned by this
				// object.
				ApplicationBookingStoreAliasHistories coll = (ApplicationBookingStoreAliasHistories)(this.Root().Factory.CreateApplicationBookingStoreAliasHistories(this.Root(), this));
				return coll;
			}
		}
		#endregion
		#region Property ApplicationBookingStore

		/// <summary>
		/// Property declarations.
		/// </summary>
		private System.Guid m_IDApplicationBookingStore = System.Guid.Empty;

		/// <summary>
		/// Raw store ID. The internal setter writes it directly, with no CanChange, SetChanged or
		/// root check.
		/// </summary>
		public System.Guid ApplicationBookingStoreID
		{
			get
			{
				return m_IDApplicationBookingStore;
			}

			internal set {m_IDApplicationBookingStore = value;}
		}

		/// <summary>
		/// Property declarations.
		/// </summary>
		public ApplicationBookingStore ApplicationBookingStore
		{
			get
			{
				// Cache first, then a one-row load on the upper-cased ID indexed by that ID; an
				// empty ID throws instead of returning null.
				if (m_IDApplicationBookingStore != System.Guid.Empty)
				{
					ITreeBase _temp = this.Root().Cache.GetObject(m_IDApplicationBookingStore);
					if (_temp is ApplicationBookingStore)
						return (ApplicationBookingStore)_temp;
						ApplicationBookingStores applicationbookingstore = this.Root().Factory.CreateApplicationBookingStores(null, IsReadOnly); applicationbookingstore.Init(WC_PREFIX + "ID='" + m_IDApplicationBookingStore.ToString().ToUpper() + "'"); return applicationbookingstore[m_IDApplicationBookingStore];
				}
				else
				{
					throw new ZalneZa.Common.Exceptions.EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ApplicationBookingStore");
				}
			}
			set
			{
				// A refresh before the write happens only when the root allows setters to refresh
				// members.
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					// Null throws DWCoreEmptyArgumentException, and a store from another root
					// throws InconsistentMemberPropertyException carrying both roots' CosID. In
					// either case the ID is left unchanged.
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDApplicationBookingStore = value.Identification();
						}
						else
						{
							throw new ZalneZa.Common.Exceptions.InconsistentMemberPropertyException(ZalneZa.Common.Exceptions.InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ApplicationBookingStore");
					}

					// Reached only after the ID was actually assigned, since both other branches
					// throw.
					SetChanged();
				}
			}
		}
		#endregion

		#region Property ProjectAlias

		/// <summary>
		/// Raw project alias ID; this field has no declared default, so it starts as Guid.Empty.
		/// </summary>
		private System.Guid m_IDProjectAlias;

		public System.Guid ProjectAliasID
		{
			get
			{
				return m_IDProjectAlias;
			}

			internal set {m_IDProjectAlias = value;}
		}

		/// <summary>
		/// Property declarations.
		/// </summary>
		public ProjectAlias ProjectAlias
		{
			get
			{
				// Resolved as for ApplicationBookingStore; an empty ID throws
				// EmptyMemberPropertyException naming ProjectAlias.
				if (m_IDProjectAlias != System.Guid.Empty)
				{
					ITreeBase _temp = this.Root().Cache.GetObject(m_IDProjectAlias);
					if (_temp is ProjectAlias)
						return (ProjectAlias)_temp;
						ProjectAliass projectalias = this.Root().Factory.CreateProjectAliass(null, IsReadOnly); projectalias.Init(WC_PREFIX + "ID='" + m_IDProjectAlias.ToString().ToUpper() + "'"); return projectalias[m_IDProjectAlias];
				}
				else
				{
					throw new ZalneZa.Common.Exceptions.EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ProjectAlias");
				}
			}

			set
			{
				// Same validation as the store setter: a null value or one from another root
				// throws before anything is stored.
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDProjectAlias = value.Identification();
						}
						else
						{
							throw new ZalneZa.Common.Exceptions.InconsistentMemberPropertyException(ZalneZa.Common.Exceptions.InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ProjectAlias");
					}

					SetChanged();
				}
			}
		}
		#endregion

		#endregion

		#region Helper Methods


		/// <summary>
		/// Only the three Guid columns are listed; this type has no name or lazy columns.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			System.Collections.Specialized.StringCollection strColl = new System.Collections.Specialized.StringCollection();
			strColl.Add(MEMBER_ID);
			strColl.Add(MEMBER_IDAPPLICATIONBOOKINGSTORE);
			strColl.Add(MEMBER_IDPROJECTALIAS);
			return strColl;
		}

		/// <summary>
		/// Method declarations.
		/// </summary>
		/// <remarks>ID of the instance.</remarks>
		public override System.Guid Identification()
		{
			return m_ID;
		}

		/// <summary>
		/// Method declarations.
		/// </summary>
		internal override void Identification(System.Guid ID)
		{
			m_ID = ID;
		}

		/// <summary>
		/// Method declarations.
		/// </summary>
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		/// <summary>
		/// Method to determine if it is a an Object of Data.
		/// </summary>
		internal override bool IsSsoMember()
		{
			return false;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// Method to access member names.
		/// </summary>
		/// <returns>Primary Key ID</returns>
		public override String IdentificationName()
		{
			// This object has no name field, so its display name is always empty.
			return "";
		}

		/// <summary>
		/// Method to access ObjectType.
		/// </summary>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Method to access ObjectName (static)
		/// <returns name="ObjectType"></returns>
		/// </summary>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// refreshes the "parent" in the collection
		/// </summary>
		protected override void RefreshCollections()
		{
			if (ID == System.Guid.Empty)
				return;
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Clears both reference IDs after the base reset; m_ID is kept.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDApplicationBookingStore = System.Guid.Empty;
			m_IDProjectAlias = System.Guid.Empty;
		}

		/// <summary>
		/// No lazy columns exist here, in line with the empty LoadLazy and
		/// FreeUnchangedLazyProperties.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// this object refreshes itself using a DataRow.
		/// </summary>
		/// <param name="dr"></param>
		internal override void RefreshMember(DataRow dr)
		{
			// All three columns are converted with no DBNull check, unlike nullable columns
			// elsewhere.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDApplicationBookingStore = DWConvertion.ToGuid(dr[MEMBER_IDAPPLICATIONBOOKINGSTORE].ToString());
			m_IDProjectAlias = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTALIAS].ToString());
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Empty reference IDs are written as Guid values, not as DBNull.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDAPPLICATIONBOOKINGSTORE)] = m_IDApplicationBookingStore;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTALIAS)] = m_IDProjectAlias;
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
		/// Saves only when valid and either checked out or new; returns false only if Update fails.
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

		#endregion
	}
}

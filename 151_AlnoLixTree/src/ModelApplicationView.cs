/*
 * Maps one data-table row to an object holding an identifier, a model reference, a name, an
 * optional description and an optional project command reference, and writes those values back
 * into a row array when updating. RefreshMember fills the private fields from a DataRow and
 * UpdateMember places them into the array by column name. Public setters overwrite a field only
 * when CanChange allows it, then call SetChanged. The Model and ProjectCommand properties resolve
 * their stored Guids from the root cache first, or else through a filtered collection from the
 * root factory. Guid.Empty stands for "no reference" and is stored as DBNull in the project
 * command column.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.Tools;
namespace AlnoLix.Tree
{
	public class ModelApplicationView : DataObjectBase 
	{
		#region Private Members / Property map

		#region Constants

		internal const string CLASSNAME = "ModelApplicationView";
		internal const string OBJECT_TYPE = "ModelApplicationView";
		internal const bool OBJECTGROUP_SSO = false;
		
		/// <summary>
		/// These strings double as column names for DataRow and DataTable lookups, so renaming one
		/// breaks RefreshMember and UpdateMember unless the columns change too.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDMODEL = "IDModel";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_IDPROJECTCOMMAND = "IDProjectCommand";
		#endregion

		#region Properties
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}
		public static string Property_IDModel
		{
			get { return MEMBER_IDMODEL; }
		}
		public static string Property_Name
		{
			get { return MEMBER_NAME; }
		}
		public static string Property_Description
		{
			get { return MEMBER_DESCRIPTION; }
		}
		public static string Property_IDProjectCommand
		{
			get { return MEMBER_IDPROJECTCOMMAND; }
		}
		#endregion

		/// <summary>
		/// Holds all the public exposed members of this type
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			// Names the five columns of this type; each one is also read in RefreshMember and
			// written in UpdateMember.
			return new StringCollection { MEMBER_ID, MEMBER_IDMODEL, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_IDPROJECTCOMMAND, };
		}

		#endregion

		/// <summary>
		/// Contains the local the representation of all DataMembers
		/// </summary>
		private Guid m_ID;
		private Guid m_IDModel;
		/// <summary>
		/// Name starts as an empty string, and Clear resets it to one, while Description uses null
		/// for "no value".
		/// </summary>
		private string m_Name = String.Empty;
		private string m_Description;
		private Guid m_IDProjectCommand;

		#region Construct

		protected internal ModelApplicationView(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}
		#endregion

		#region Infrastructure

		public override Guid Identification()
		{
			return this.m_ID;
		}
		internal override void Identification(Guid ID)
		{
			this.m_ID = ID;
		}
		internal override string IdentificationColumn()
		{
			return ModelApplicationView.MEMBER_ID;
		}
		internal override bool IsSsoMember()
		{
			return false;
		}
		internal override bool MultipleParentType()
		{
			return true;
		}
		public override string IdentificationName()
		{
			// OnAccess runs before the read so the returned name reflects the object's current
			// state.
			this.OnAccess();
			return this.m_Name;
		}
		public override string ObjectType()
		{
			return ModelApplicationView.OBJECT_TYPE;
		}
		public static string ObjectName()
		{
			return ModelApplicationView.OBJECT_TYPE;
		}
		protected override void RefreshCollections()
		{
		}
		protected override bool MakeNameUnique()
		{
			return false;
		}
		protected internal override void Clear()
		{
			// Every field except the identifier is reset here after the base state is cleared.
			base.Clear();
			this.m_IDModel = Guid.Empty;
			this.m_Name = String.Empty;
			this.m_Description = null;
			this.m_IDProjectCommand = Guid.Empty;
		}
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		#endregion

		#region Persistent Operations

		internal override void RefreshMember(DataRow dr)
		{
			// Guid columns are turned into strings and then converted, so the column may hold
			// either text or a Guid.
			this.m_ID = Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			this.m_IDModel = Tools.DWConvertion.ToGuid(dr[MEMBER_IDMODEL].ToString());
			// Name is cast directly, so the row is expected to hold a non-null string in that
			// column.
			this.m_Name = (string)dr[MEMBER_NAME];
			if (dr[MEMBER_DESCRIPTION] is DBNull)
			{
				this.m_Description = null;
			}
			else
			{
				this.m_Description = (string)dr[MEMBER_DESCRIPTION];
			}
			// DBNull becomes Guid.Empty, which mirrors UpdateMember writing DBNull for Guid.Empty.
			if (!(dr[MEMBER_IDPROJECTCOMMAND] is DBNull))
			{
				this.m_IDProjectCommand = Tools.DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCOMMAND].ToString());
			}
			else
			{
				this.m_IDProjectCommand = Guid.Empty;
			}
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Each value goes to the index of its column looked up by name, so the column order in
			// dt does not matter as long as arr covers every column.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDMODEL)] = this.m_IDModel;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
			if (this.m_IDProjectCommand == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = this.m_IDProjectCommand;
			}
		}
		protected override void UpdateMemberFinished()
		{
		}
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (this.IsValid)
			{
				return;
			}
		}
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Nothing is saved and true is returned when the object is invalid or neither checked
			// out nor new; for example, a valid, unchanged, not checked-out object returns true
			// without calling Update.
			if (!this.IsValid || (!(this.IsCheckedout || this.IsNew)))
			{
				return true;
			}
			return this.Update(throwException);
		}
		#endregion

		#region Properties

		public Guid ID
		{
			get
			{
				return this.m_ID;
			}
		}

		public ModelApplicationViews Parent
		{
			get
			{
				this.OnAccess();
				return (ModelApplicationViews)m_Parent;
			}
		}

		public ModelApplicationViewHistories History
		{
			get
			{
				// A new history collection is created on each read, so callers should keep the
				// result rather than reading the property repeatedly.
				ModelApplicationViewHistories retVal = this.Root().Factory.CreateModelApplicationViewHistories(this.Root(), this);
				return retVal;
			}
		}
		public Guid IDModel
		{
			get
			{
				this.OnAccess();
				return this.m_IDModel;
			}
			set
			{
				// When the root allows it, OnAccess runs first so the fields are current before
				// this one is overwritten.
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if (this.CanChange(true))
				{
					this.m_IDModel = value;
					SetChanged();
				}
			}
		}
		public Model Model
		{
			get
			{
				if (this.m_IDModel != Guid.Empty)
				{
					// A cached object under this Guid is returned only if it really is a Model;
					// otherwise the lookup falls through to a query.
					object item = this.Root().Cache.GetObject(this.m_IDModel);
					if (item is Model)
					{
						return (Model)item;
					}
					Models list = this.Root().Factory.CreateModels(null, this.IsReadOnly);
					// The filter compares the ID column with the Guid in upper case, e.g.
					// ID='3F2504E0-4F89-11D3-9A0C-0305E82C3301' after the prefix, and the indexer
					// then picks that Guid from the loaded list.
					list.Init(DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + this.m_IDModel.ToString().ToUpper() + "'");
					return list[this.m_IDModel];
				}
				else
				{
					return null;
				}
			}
		}
		public string Name
		{
			get
			{
				this.OnAccess();
				return this.m_Name;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if (this.CanChange(true))
				{
					this.m_Name = value;
					SetChanged();
				}
			}
		}
		public string Description
		{
			get
			{
				this.OnAccess();
				return this.m_Description;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if (this.CanChange(true))
				{
					this.m_Description = value;
					SetChanged();
				}
			}
		}
		public Guid ProjectCommandID
		{
			get
			{
				// Unlike the other properties, this one skips OnAccess, and its internal setter
				// skips CanChange and SetChanged.
				return this.m_IDProjectCommand;
			}
			internal set
			{
				this.m_IDProjectCommand = value;
			}
		}
		public ProjectCommand ProjectCommand
		{
			get
			{
				this.OnAccess();
				if (this.m_IDProjectCommand != Guid.Empty)
				{
					object item = this.Root().Cache.GetObject(this.m_IDProjectCommand);
					if (item is ProjectCommand)
					{
						return (ProjectCommand)item;
					}
					ProjectCommands list = this.Root().Factory.CreateProjectCommands(null, this.IsReadOnly);
					list.Init(DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + this.m_IDProjectCommand.ToString().ToUpper() + "'");
					return list[this.m_IDProjectCommand];
				}
				else
				{
					return null;
				}
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if (this.CanChange(true))
				{
					if (value != null)
					{
						// A command from a different root is not linked; the reference is cleared
						// to Guid.Empty instead, and SetChanged still runs.
						if (this.Root() == value.Root())
						{
							this.m_IDProjectCommand = value.Identification();
						}
						else
						{
							this.m_IDProjectCommand = Guid.Empty;
						}
					}
					else
					{
						this.m_IDProjectCommand = Guid.Empty;
					}
					SetChanged();
				}
			}
		}
		#endregion
	}
} // namespace AlnoLix.Tree

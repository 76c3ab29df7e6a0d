/*
 * Holds one ModelStoredProcedure row: its owning model, name, description and two optional links
 * to ProjectCommand rows, one for the statement and one for the protocol statement. It also has a
 * ModelStoredProcedureParameters child collection that is built when first read. RefreshMember and
 * UpdateMember move the fields between a DataRow and a row array, mapping Guid.Empty to DBNull and
 * back for the two optional links. Linked objects are looked up in the root's cache first, and
 * otherwise by loading a collection filtered on the ID. UpdateWithChildCollections saves this row
 * before its parameters, while Clear and RefreshCollections drop or reload the child collection.
 */
using System;
using System.Data;
using System.Collections.Specialized;

using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Security;
using AlnoLix.ServerAPI.Service;

using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary> 
	/// database object that represents a single ModelStoredProcedure
	/// </summary>
	public partial class ModelStoredProcedure : DataObjectBase
	{
		#region Constants

		internal const string CLASSNAME = "ModelStoredProcedure";
		internal const string OBJECT_TYPE = "ModelStoredProcedure";
		internal const bool OBJECTGROUP_SSO = false;

		// property names of db columns
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDMODEL = "IDModel";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_IDSTATEMENT = "IDStatement";
		internal const string MEMBER_IDPROTOCOLSTATEMENT = "IDProtocolStatement";

		#endregion Constants

		#region Attribute

		private global::ZalneZa.Common.ObjectId _id;

		// class attributes
		private Guid m_ID;
		private Guid m_IDModel;
		private string m_Name = "";
		private string m_Description;
		private Guid m_IDStatement;
		private Guid m_IDProtocolStatement;

		/// <summary>
		/// Created on the first read of ModelStoredProcedureParameters and kept until Clear sets it
		/// back to null.
		/// </summary>
		private ModelStoredProcedureParameters m_ModelStoredProcedureParameters;

		#endregion Attribute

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

		public static string Property_IDStatement
		{
			get { return MEMBER_IDSTATEMENT; }
		}


		public static string Property_IDProtocolStatement
		{
			get { return MEMBER_IDPROTOCOLSTATEMENT; }
		}


		#endregion Properties
		

		#region IAutomationPropertyBag Members

		/// <summary>
		/// method to retrieve a list of all db columns.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			// Lists the six column names read by RefreshMember and written by UpdateMember. The
			// parameters collection is not a column.
			return new StringCollection()
			{
				MEMBER_ID,
				MEMBER_IDMODEL,
				MEMBER_NAME,
				MEMBER_DESCRIPTION,
				MEMBER_IDSTATEMENT,
				MEMBER_IDPROTOCOLSTATEMENT
				};
		}

		#endregion IAutomationPropertyBag Members
		
		protected internal ModelStoredProcedure(DataCollectionBase<ModelStoredProcedure> Parent, bool ReadOnly)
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
			OnAccess();
			return m_Name;
		}
	
		public override string ObjectType() { return OBJECT_TYPE; }
		public static string ObjectName() { return OBJECT_TYPE; }

		/// <summary>
		/// force all sub collections to reload
		/// </summary>
		protected override void RefreshCollections()
		{
			if (ID == Guid.Empty)
			{
				return;
			}

			// Only a parameters collection that has already been built is told to reload. One that
			// was never read stays null and is built fresh later.
			if (m_ModelStoredProcedureParameters != null)
				m_ModelStoredProcedureParameters.ForceRefresh();
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		protected internal override void Clear()
		{
			base.Clear();

			// m_ID survives Clear. Every other field returns to its initial value, and the child
			// collection is dropped, so the next read rebuilds it with the current ID.
			m_IDModel = Guid.Empty;
			m_Name = "";
			m_Description = null;
			m_IDStatement = Guid.Empty;
			m_IDProtocolStatement = Guid.Empty;

			m_ModelStoredProcedureParameters = null;
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDModel = DWConvertion.ToGuid(dr[MEMBER_IDMODEL].ToString());
			m_Name = (string)dr[MEMBER_NAME];

			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;

			// Both statement links are optional. DBNull becomes Guid.Empty here, and UpdateMember
			// turns Guid.Empty back into DBNull.
			if (!(dr[MEMBER_IDSTATEMENT] is DBNull))
				m_IDStatement = DWConvertion.ToGuid(dr[MEMBER_IDSTATEMENT].ToString());
			else
				m_IDStatement = Guid.Empty;


			if (!(dr[MEMBER_IDPROTOCOLSTATEMENT] is DBNull))
				m_IDProtocolStatement = DWConvertion.ToGuid(dr[MEMBER_IDPROTOCOLSTATEMENT].ToString());
			else
				m_IDProtocolStatement = Guid.Empty;


		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDMODEL)] = m_IDModel;
			// Description is written as it is, null included. Only the two statement links get the
			// explicit mapping from Guid.Empty to DBNull.
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;

			if (m_IDStatement == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDSTATEMENT)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDSTATEMENT)] = m_IDStatement;


			if (m_IDProtocolStatement == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDPROTOCOLSTATEMENT)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDPROTOCOLSTATEMENT)] = m_IDProtocolStatement;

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
			// Only a recursive call reaches the parameters collection; nothing belonging to this
			// object itself is freed here.
			if (recursive)
			{
				if (m_ModelStoredProcedureParameters != null)
					m_ModelStoredProcedureParameters.UnloadLazyProperties(recursive);
			}
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					// The row is saved before its parameters. A failed Update ends the call before
					// any child is saved.
					if (!Update(throwException))
						return false;
				}

				if (recursive)
				{
					if (m_ModelStoredProcedureParameters != null)
					{
						// Without recursive, the parameter rows are not saved by this call, even
						// when they have been edited.
						if(!m_ModelStoredProcedureParameters.UpdateChilds(recursive, throwException))
							return false;
					}
				}
			}
			return true;
		}

		/// <summary> 
		/// internal id (normaly a guid)
		/// </summary>
		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		// diagnostics
		/// <summary>
		/// object id
		/// </summary>
		public global::ZalneZa.Common.ObjectId Oid
		{
			get
			{
				return _id ?? (_id = new global::ZalneZa.Common.ObjectId(m_ID));
			}
		}

		public ModelStoredProcedureHistories History
		{
			get
			{
				// A new history collection is created on every read, so a caller that wants to
				// reuse it should keep the returned value.
				ModelStoredProcedureHistories histories = Root().Factory.CreateModelStoredProcedureHistories(Root(), this);
				return histories;
			}
		}

		public Guid IDModel
		{
			get
			{
				OnAccess();
				return m_IDModel;
			}
			set
			{
				// All setters follow one pattern: OnAccess runs only when the root allows it, and
				// the change is applied and flagged by SetChanged only if CanChange returns true.
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(throwException: true))
				{
					m_IDModel = value;
					// After the ID changes, Model is looked up again. If that model's
					// ModelStoredProcedures collection is not the current Parent, the object is
					// moved into it and a debug line is logged.
					if (Model != null && !Parent.Equals(Model.ModelStoredProcedures))
					{
						ApplicationContext.Log.Debug(GetType(), 101, "ModelStoredProcedure {0} is changing Parent to {1}", Identification(), Model.Identification());
						Parent = Model.ModelStoredProcedures;
					}
					SetChanged();
				}
			}
		}

		public Model Model
		{
			get
			{
				OnAccess();
				if (m_IDModel == Guid.Empty)
					return null;

				// The cache is tried first. On a miss, a new Models collection is initialised with
				// a where clause on the upper-case ID text and then indexed by that Guid.
				ITreeBase treeBase = Root().Cache.GetObject(m_IDModel);
				if (treeBase is Model)
					return (Model)treeBase;

				Models parents = Root().Factory.CreateModels(null, IsReadOnly);
				string whereclause = WC_PREFIX + "ID='" + m_IDModel.ToString().ToUpper() + "'";
				parents.Init(whereclause);
				return parents[m_IDModel];
			}
		}

		public string Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(throwException: true))
				{
					m_Name = value;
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
				{
					OnAccess();
				}
				if (CanChange(throwException: true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}

		public Guid StatementID
		{
			get
			{
				// Unlike the object-valued Statement property, these plain ID accessors skip
				// OnAccess and never call SetChanged; the internal setter changes the field
				// directly.
				return m_IDStatement;
			}
			internal set
			{
				m_IDStatement = value;
			}
		}

		public ProjectCommand Statement
		{
			get
			{
				OnAccess();
				if (m_IDStatement == Guid.Empty)
					return null;

				ITreeBase treeBase = Root().Cache.GetObject(m_IDStatement);
				if (treeBase is ProjectCommand)
					return (ProjectCommand)treeBase;

				ProjectCommands parents = Root().Factory.CreateProjectCommands(null, IsReadOnly);
				string whereclause = WC_PREFIX + "ID='" + m_IDStatement.ToString().ToUpper() + "'";
				parents.Init(whereclause);
				return parents[m_IDStatement];

			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(throwException: true))
				{
					if (value != null)
					{
						// A command from another root cannot be linked. It clears the link to
						// Guid.Empty instead of storing a foreign ID, and a null value does the
						// same.
						if (Root() == value.Root())
							m_IDStatement = value.Identification();
						else
							m_IDStatement = Guid.Empty;
					}
					else
						m_IDStatement = Guid.Empty;

					SetChanged();
				}
			}
		}


		public Guid ProtocolStatementID
		{
			get
			{
				return m_IDProtocolStatement;
			}
			internal set
			{
				m_IDProtocolStatement = value;
			}
		}

		public ProjectCommand ProtocolStatement
		{
			get
			{
				OnAccess();
				if (m_IDProtocolStatement == Guid.Empty)
					return null;

				// Resolved the same way as Statement: the cache first, then a ProjectCommands
				// collection filtered on the upper-case ID.
				ITreeBase treeBase = Root().Cache.GetObject(m_IDProtocolStatement);
				if (treeBase is ProjectCommand)
					return (ProjectCommand)treeBase;

				ProjectCommands parents = Root().Factory.CreateProjectCommands(null, IsReadOnly);
				string whereclause = WC_PREFIX + "ID='" + m_IDProtocolStatement.ToString().ToUpper() + "'";
				parents.Init(whereclause);
				return parents[m_IDProtocolStatement];

			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(throwException: true))
				{
					if (value != null)
					{
						if (Root() == value.Root())
							m_IDProtocolStatement = value.Identification();
						else
							m_IDProtocolStatement = Guid.Empty;
					}
					else
						m_IDProtocolStatement = Guid.Empty;

					SetChanged();
				}
			}
		}


		public ModelStoredProcedureParameters ModelStoredProcedureParameters
		{
			get
			{
				if (m_ModelStoredProcedureParameters == null)
				{
					// Without an ID, the collection is not built and null comes back. The filter
					// matches parameters by IDModelStoredProcedure, and the second Init argument
					// is false for a new object.
					if (Identification() == Guid.Empty)
						return null;

					m_ModelStoredProcedureParameters = Root().Factory.CreateModelStoredProcedureParameters(this, IsReadOnly);
					m_ModelStoredProcedureParameters.Init(WC_PREFIX + "IDModelStoredProcedure='" + Identification().ToString().ToUpper() + "'", IsNew == false);
				}
				return m_ModelStoredProcedureParameters;
			}
		}
	}
}

using System;
using System.Data;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Registered role permissions collection. It works like ProjectRoleSettings, but it links new
	/// members to a parent permission instead of a role ID.
	/// </summary>
	public class ProjectRegisterredRolePermissions : DataCollectionBase<ProjectRegisterredRolePermission>
	{
		#region Constructors and Initializers ==========================================================================

/*
\doc  AlnoLix.Tree.ProjectRegisterredRolePermissions.ProjectRegisterredRolePermissions

\txt    Constructor of class ProjectRegisterredRolePermissions. The ProjectRegisterredRolePermissions
		can have different parents. \see AlnoLix.Tree.ProjectRegisterredRolePermissions.ParentObject
		If the parent is set to null, then the ProjectRegisterredRolePermission objects in
		this collection could be used to handle to result of a selection, since
		all objects are stored in the TrashCan instead of the cache. You can fetch
		objects from the trash can synchenous with the RummageTrashcan function.
*/
		protected internal ProjectRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

		#endregion Constructors and Initializers

		#region Additional Methods =====================================================================================


/*
\doc  AlnoLix.Tree.ProjectRegisterredRolePermissions.RummageTrashcan

\decl   public ProjectRegisterredRolePermissions RummageTrashcan()

\txt    Returns a new ProjectRegisterredRolePermissions collection containing the items of this collection which
		currently are located in the trash can. The trash can is used for collections retrieved
		from DB. After leaving the collection, all contained objects are stored in the trashCan, but
		can be reseleted by the RummageTrashcan function. The trashCan resoures are freed by the Garbage Collector itsself.

\return The RegisterredModelRolePermissions objects in the trash can or null if the trash can is empty.
*/
		public ProjectRegisterredRolePermissions RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();

			// Detached read-only copy marked as trash, built from the trash can or, if that is
			// empty, from a single query.
			ProjectRegisterredRolePermissions col=new ProjectRegisterredRolePermissions(null, true);

			col.IsTrash = true;
			col.Root(Root());
			col.WhereClause = WhereClause;

			//copy all objects currently contained in the trash can
			//to collection
			foreach (System.Collections.Generic.KeyValuePair<System.Guid,Tree.ProjectRegisterredRolePermission> o in TrashCan)
			{
				if (o.Value != null)
					col.InnerDictionary.Add(o.Value.Identification(),o.Value);
			}

			//if there are no objects in the trash can,
			//retrieve them from database
			if (col.Count == 0)
			{
				try
				{
					col.Refresh(true);

					//add the resultset of newly selected members
					//to trash can

					foreach (Tree.ProjectRegisterredRolePermission c in col)
						TrashCan[c.Identification()] = c;
				}
				catch (Exception e)
				{
					// Query errors are only logged, so a failure returns null, the same as an
					// empty result.
					ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), e, null);
				}
			}

			if (col.Count == 0)
				return null;

			return col;
		}

		#endregion Additional Methods

		#region Basic Methods ==========================================================================================

		public override string ObjectType()
		{
			// The returned type is the shared "RegisterredModelRolePermission" name, not the class
			// name.
			return "RegisterredModelRolePermission";
		}


		internal override string IdentificationColumn()
		{
			return "ID";
		}


		internal override bool IsSsoMember()
		{
			return false;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		internal override bool CheckoutEnabled()
		{
			return true;
		}

		#endregion Basic Methods

		#region Creator Methods ========================================================================================

/*
\doc  AlnoLix.Tree.ProjectRegisterredRolePermissions.CreateMember

\decl   protected internal override ProjectRegisterredRolePermission AlnoLix.Tree.ProjectRegisterredRolePermissions.CreateMember(DataRow dr)

\txt    This method creates an member of this collection (ProjectRegisterredRolePermission) and
		calls refresh if the object has not been refreshed already or empty
*/
		protected internal override Tree.ProjectRegisterredRolePermission CreateMember(DataRow dr)
		{
			System.Guid id = new Guid(dr[IdentificationColumn()].ToString());
			Tree.ProjectRegisterredRolePermission memberObject = Root().Factory.CreateProjectRegisterredRolePermission(id, this, IsReadOnly);

			// Valid or checked-out instances keep their current state. Only fresh or invalidated
			// objects are filled from the row.
			if (memberObject != null && memberObject.IsValid == false && memberObject.IsCheckedout == false)
			{
				memberObject.Refresh(dr);
			}

			try
			{
				// A missing or non-numeric StampStatus is swallowed, and status initialisation and
				// PostInitialize are skipped for that member.
				ServerAPI.Database.EObjectStatus stampStatus = (ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				memberObject.InitStatus(stampStatus, false);

				memberObject.PostInitialize();
			}
			catch (Exception)
			{
				//Could not retrieve the object status from dataset
			}

			return memberObject;
		}

		#endregion Creator Methods

		#region Insert Methods =========================================================================================


/*
\doc  AlnoLix.Tree.ProjectRegisterredRolePermissions.Add

\decl   public ProjectRegisterredRolePermission AlnoLix.Tree.ProjectRegisterredRolePermissions.Add()

\txt    Adds a new ProjectRegisterredRolePermission to this collection.

\return Returns ProjectRegisterredRolePermission, which was created and added to this collection.
*/
		public Tree.ProjectRegisterredRolePermission Add()
		{
			return Add(System.Guid.NewGuid());
		}

/*
\doc  AlnoLix.Tree.ProjectRegisterredRolePermissions.Add

\decl   public ProjectRegisterredRolePermission AlnoLix.Tree.ProjectRegisterredRolePermissions.Add(System.Guid id)

\txt    Adds a new ProjectRegisterredRolePermission to this collection.

\return Returns ProjectRegisterredRolePermission, which was created and added to this collection.
*/
		public Tree.ProjectRegisterredRolePermission Add(System.Guid id)
		{
			OnAccess();

			Tree.ProjectRegisterredRolePermission memberObject = null;

			if (!IsReadOnly)
			{
				memberObject = Root().Factory.CreateProjectRegisterredRolePermission(id, this, IsReadOnly);

				if(memberObject != null)
				{
					memberObject.InitStatus(ServerAPI.Database.EObjectStatus.Inserted, true);
					// The permission link is set only when the parent really is a
					// ProjectRolePermission. Under any other parent, or none, the new member stays
					// unlinked.
					if (ParentObject is ProjectRolePermission)
						memberObject.ProjectRolePermission = (ProjectRolePermission)ParentObject;

					memberObject.PostInitialize();

					AddMemberToCollection(memberObject);
				}

			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}

			return memberObject;
		}

		#endregion Insert Methods
	}
}

using System;
using System.Data;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Settings collection of a project role. When the parent is null, loaded members go into the
	/// trash can instead of the cache.
	/// </summary>
	public class ProjectRoleSettings : DataCollectionBase<ProjectRoleSetting>
	{
		#region Constructors and Initializers ==========================================================================

/*
\doc  AlnoLix.Tree.ProjectRoleSettings.ProjectRoleSettings

\txt    Constructor of class ProjectRoleSettings. The ProjectRoleSettings
		can have different parents. \see AlnoLix.Tree.ProjectRoleSettings.ParentObject
		If the parent is set to null, then the ProjectRoleSetting objects in
		this collection could be used to handle to result of a selection, since
		all objects are stored in the TrashCan instead of the cache. You can fetch
		objects from the trash can synchenous with the RummageTrashcan function.
*/
		protected internal ProjectRoleSettings(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

		#endregion Constructors and Initializers

		#region Additional Methods =====================================================================================


/*
\doc  AlnoLix.Tree.ProjectRoleSettings.RummageTrashcan

\decl   public ProjectRoleSettings RummageTrashcan()

\txt    Returns a new ProjectRoleSettings collection containing the items of this collection which
		currently are located in the trash can. The trash can is used for collections retrieved
		from DB. After leaving the collection, all contained objects are stored in the trashCan, but
		can be reseleted by the RummageTrashcan function. The trashCan resoures are freed by the Garbage Collector itsself.

\return The ProjectOrModelRoleSettings objects in the trash can or null if the trash can is empty.
*/
		public ProjectRoleSettings RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();

			// The result is a detached, read-only collection marked as trash. Changes to it never
			// flow back into this collection.
			ProjectRoleSettings col=new ProjectRoleSettings(null, true);

			col.IsTrash = true;
			col.Root(Root());
			// Copying the where clause lets the fallback Refresh select the same rows that this
			// collection represents.
			col.WhereClause = WhereClause;

			//copy all objects currently contained in the trash can
			//to collection
			foreach (System.Collections.Generic.KeyValuePair<System.Guid,Tree.ProjectRoleSetting> o in TrashCan)
			{
				// Null entries in the trash can are skipped.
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

					foreach (Tree.ProjectRoleSetting c in col)
						TrashCan[c.Identification()] = c;
				}
				catch (Exception e)
				{
					// A failed query is logged and swallowed. The caller then sees null, just as
					// for an empty result.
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
			// The object type is the shared name "ProjectOrModelRoleSetting", not this class's
			// name. Lookups that use ObjectType must use that string.
			return "ProjectOrModelRoleSetting";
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

		internal Tree.ProjectRole Parent
		{
			get { return (Tree.ProjectRole)ParentObject; }
		}

		#endregion Basic Methods

		#region Creator Methods ========================================================================================

/*
\doc  AlnoLix.Tree.ProjectRoleSettings.CreateMember

\decl   protected internal override ProjectRoleSetting AlnoLix.Tree.ProjectRoleSettings.CreateMember(DataRow dr)

\txt    This method creates an member of this collection (ProjectRoleSetting) and
		calls refresh if the object has not been refreshed already or empty
*/
		protected internal override Tree.ProjectRoleSetting CreateMember(DataRow dr)
		{
			// The key column must hold a GUID string. Any other value makes the Guid constructor
			// throw before a member is created.
			System.Guid id = new Guid(dr[IdentificationColumn()].ToString());
			Tree.ProjectRoleSetting memberObject = Root().Factory.CreateProjectRoleSetting(id, this, IsReadOnly);

			// An existing object that is already valid, or is checked out, is not overwritten by
			// the row. This keeps a user's pending edits.
			if (memberObject != null && memberObject.IsValid == false && memberObject.IsCheckedout == false)
			{
				memberObject.Refresh(dr);
			}

			try
			{
				// Rows without a usable StampStatus column end in the empty catch. The member is
				// still returned, but InitStatus and PostInitialize are skipped for it.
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
\doc  AlnoLix.Tree.ProjectRoleSettings.Add

\decl   public ProjectRoleSetting AlnoLix.Tree.ProjectRoleSettings.Add()

\txt    Adds a new ProjectRoleSetting to this collection.

\return Returns ProjectRoleSetting, which was created and added to this collection.
*/
		public Tree.ProjectRoleSetting Add()
		{
			return Add(System.Guid.NewGuid());
		}

/*
\doc  AlnoLix.Tree.ProjectRoleSettings.Add

\decl   public ProjectRoleSetting AlnoLix.Tree.ProjectRoleSettings.Add(System.Guid id)

\txt    Adds a new ProjectRoleSetting to this collection.

\return Returns ProjectRoleSetting, which was created and added to this collection.
*/
		public Tree.ProjectRoleSetting Add(System.Guid id)
		{
			OnAccess();

			Tree.ProjectRoleSetting memberObject = null;

			if (!IsReadOnly)
			{
				memberObject = Root().Factory.CreateProjectRoleSetting(id, this, IsReadOnly);

				if(memberObject != null)
				{
					// The new member is marked Inserted before its fields are set, so the later
					// save issues an insert.
					memberObject.InitStatus(ServerAPI.Database.EObjectStatus.Inserted, true);
					// The setting is bound to the owning role's ID. This assumes ParentObject is
					// not null, which a trash collection would break.
					memberObject.IDRole = ParentObject.Identification();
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

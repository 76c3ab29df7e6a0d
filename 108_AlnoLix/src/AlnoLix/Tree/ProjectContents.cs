/*
 * A collection of project contents that belongs to a Project and is keyed by Guid identification.
 * Members come from data rows through CreateMember or are created new through Add. Name lookups
 * compare names case-insensitively. RummageTrashcan serves a separate read-only trash view, filled
 * first from the TrashCan cache and otherwise from the store.
 */
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tree;

namespace AlnoLix.Tree
{
	public class ProjectContents : DataCollectionBase<ProjectContent>
	{
		protected internal ProjectContents(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

		/// <summary>
		/// Copies the where clause into a new read-only collection flagged as trash and fills it
		/// from non-null TrashCan entries. If TrashCan gives nothing, it reloads from the store and
		/// caches each loaded member back into TrashCan under its identification. It returns null,
		/// not an empty collection, when nothing is found.
		/// </summary>
		public ProjectContents RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			ProjectContents l = new ProjectContents(null, true);
			l.IsTrash = true;
			l.Root(Root());

			l.WhereClause = this.WhereClause;
			foreach(System.Collections.Generic.KeyValuePair<System.Guid, ProjectContent> i in this.TrashCan)
			{
				if(i.Value != null)
				{
					l.InnerDictionary.Add(i.Value.Identification(), i.Value);
				}
			}
			if(l.Count == 0)
			{
				try
				{
					// A refresh failure is logged and not rethrown, so the caller sees null
					// instead of an exception.
					l.Refresh(true);
					foreach(ProjectContent o in l)
					{
						TrashCan[o.Identification()] = o;
					}
				}
				catch(System.Exception e)
				{
					ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), e, null);
				}
			}
			if(l.Count == 0)
			{
				return null;
			}
			else
			{
				return l;
			}
		}



		/// <summary>
		/// Returns null for an unknown name unless the root's IndexerThrowsException is set, in
		/// which case it throws.
		/// </summary>
		public ProjectContent this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				ProjectContent l = Name(memberName);
				if(l == null && Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				}
				return l;
			}
		}
		public bool ContainsName(string name)
		{
			return !(Name(name) == null);
		}
		/// <summary>
		/// Scans the members in order and returns the first one whose name matches after
		/// upper-casing both sides. For example, "plan" matches a member named "PLAN". A null
		/// argument returns null, and members with a null Name are skipped.
		/// </summary>
		private ProjectContent Name(string membername)
		{
			if(membername == null)
			{
				return null;
			}
			foreach(ProjectContent item in this)
			{
				if(item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return item;
				}
			}
			return null;
		}
		public override string ObjectType() { return "ProjectContent"; }
		internal override string IdentificationColumn() { return "ID"; }


		internal override bool IsSsoMember() { return false; }
		internal override bool MultipleParentType() { return true;}
		internal override bool CheckoutEnabled() { return true;}

		internal Project Parent
		{
			get
			{
				return (Project) ParentObject;
			}
		}
		
		/// <summary>
		/// The Guid comes from the ID column's string form. A factory object that is already valid
		/// or checked out does not get the row applied, so its in-memory state is kept.
		/// </summary>
		protected internal override ProjectContent CreateMember(System.Data.DataRow dr)
		{
			System.Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
			ProjectContent o = this.Root().Factory.CreateProjectContent(id, this, IsReadOnly);
			if(o != null)
			{
				if(!(o.IsValid) && !(o.IsCheckedout))
				{
					o.Refresh(dr);							
				}
			}
			// Any error while reading StampStatus or initializing is swallowed, so the member is
			// still returned.
			try
			{
				EObjectStatus status = (EObjectStatus) System.Convert.ToInt32(dr["StampStatus"]);
				o.InitStatus(status, false);
				o.PostInitialize();
			}
			catch(System.Exception){}
			return o;
			
		}
		public ProjectContent Add()
		{
			return Add(System.Guid.NewGuid());
		}
		/// <summary>
		/// Only a writable collection accepts new members; a read-only one throws. The new member
		/// is marked Inserted, linked to the parent's identification through IDProject, and then
		/// added. It returns null if the factory yields nothing.
		/// </summary>
		public ProjectContent Add(System.Guid id)
		{
			OnAccess();
			ProjectContent o = null;
			if(!IsReadOnly)
			{
				o = this.Root().Factory.CreateProjectContent(id, this, IsReadOnly);
				if(o != null)
				{
					o.InitStatus(EObjectStatus.Inserted, true);
					o.IDProject = ParentObject.Identification();
					

					o.PostInitialize();
					AddMemberToCollection(o);
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return o;
		}
	}
}

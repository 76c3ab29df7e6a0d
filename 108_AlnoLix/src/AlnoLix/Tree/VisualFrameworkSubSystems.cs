/*
 * Holds the subsystems of a visual framework or of a parent subsystem, each created by the root's
 * factory. Members come from data rows through CreateMember or from Add. Add sets the framework
 * link and, under a subsystem parent, also the parent subsystem link. Name lookups go through one
 * private case-insensitive scan shared by the indexer and ContainsName. RummageTrashcan returns
 * removed subsystems from the TrashCan cache, or from a refresh when the cache is empty.
 */
using System;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>Collection class for VisualFrameworkSubSystem.</summary>
	public class VisualFrameworkSubSystems : DataCollectionBase<VisualFrameworkSubSystem>
	{
		protected internal VisualFrameworkSubSystems(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}


		/// <summary>
		/// Returns null when the trash view ends up empty. A failed refresh is logged and treated
		/// as empty, and loaded members are kept in TrashCan for the next call.
		/// </summary>
		public VisualFrameworkSubSystems RummageTrashcan()
		{
			base.CheckTimeStamp();
			base.OnAccess();
			VisualFrameworkSubSystems visualframeworksubsystems = new VisualFrameworkSubSystems(null, true);
			visualframeworksubsystems.IsTrash = true;
			visualframeworksubsystems.Root(base.Root());
			visualframeworksubsystems.WhereClause = this.WhereClause;
			foreach (System.Collections.Generic.KeyValuePair<Guid, VisualFrameworkSubSystem> keyValuePair in base.TrashCan)
			{
				if (keyValuePair.Value != null)
				{
					visualframeworksubsystems.InnerDictionary.Add(keyValuePair.Value.Identification(), keyValuePair.Value);
				}
			}
			if (visualframeworksubsystems.Count == 0)
			{
				try
				{
					visualframeworksubsystems.Refresh(true);
					foreach (VisualFrameworkSubSystem visualframeworksubsystem in visualframeworksubsystems)
					{
						base.TrashCan[visualframeworksubsystem.Identification()] = visualframeworksubsystem;
					}
				}
				catch (Exception ex)
				{
					ApplicationContext.Log.Error(base.GetType(), ex, null);
				}
			}
			if (visualframeworksubsystems.Count == 0)
			{
				return null;
			}
			return visualframeworksubsystems;
		}


		public VisualFrameworkSubSystem this[string memberName]
		{
			get
			{
				base.CheckTimeStamp();
				base.OnAccess();
				VisualFrameworkSubSystem visualFrameworkSubSystem = this.Name(memberName);
				// A missing name gives null unless the root's IndexerThrowsException flag is set.
				// With the flag set, MemberDoesNotExistOrIsNotAccessibleException is thrown.
				if (visualFrameworkSubSystem == null && base.Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
				}
				return visualFrameworkSubSystem;
			}
		}


		/// <summary>
		/// Uses the same name scan as the indexer but calls neither CheckTimeStamp nor OnAccess
		/// first.
		/// </summary>
		public bool ContainsName(string name)
		{
			return this.Name(name) != null;
		}


		private VisualFrameworkSubSystem Name(string membername)
		{
			// A null search name returns null without scanning.
			if (membername == null)
			{
				return null;
			}
			foreach (VisualFrameworkSubSystem visualFrameworkSubSystem in this)
			{
				// Compares upper-cased names, so "Main" matches "MAIN". Null members and null
				// names are skipped. When names are duplicated, the first member in enumeration
				// order wins.
				if (visualFrameworkSubSystem != null && visualFrameworkSubSystem.Name != null && visualFrameworkSubSystem.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return visualFrameworkSubSystem;
				}
			}
			return null;
		}


		public override string ObjectType()
		{
			return "VisualFrameworkSubSystem";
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


		/// <summary>
		/// Returned as DataObjectBase. Add handles both a subsystem parent and a parent of another
		/// type.
		/// </summary>
		internal DataObjectBase Parent
		{
			get
			{
				return this.ParentObject;
			}
		}


		protected internal override VisualFrameworkSubSystem CreateMember(System.Data.DataRow dr)
		{
			Guid guid = new Guid(dr[this.IdentificationColumn()].ToString());
			VisualFrameworkSubSystem visualFrameworkSubSystem = base.Root().Factory.CreateVisualFrameworkSubSystem(guid, this, this.IsReadOnly);
			// Refreshes from the row only when the instance is not yet valid and not checked out,
			// so local edits survive.
			if (visualFrameworkSubSystem != null && !visualFrameworkSubSystem.IsValid && !visualFrameworkSubSystem.IsCheckedout)
			{
				visualFrameworkSubSystem.Refresh(dr);
			}
			try
			{
				// A missing or DBNull StampStatus is swallowed, leaving the member without
				// InitStatus and PostInitialize.
				EObjectStatus eobjectStatus = (EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
				visualFrameworkSubSystem.InitStatus(eobjectStatus, false);
				visualFrameworkSubSystem.PostInitialize();
			}
			catch (Exception)
			{
			}
			return visualFrameworkSubSystem;
		}


		public VisualFrameworkSubSystem Add()
		{
			return this.Add(Guid.NewGuid());
		}


		public VisualFrameworkSubSystem Add(Guid id)
		{
			base.OnAccess();
			VisualFrameworkSubSystem visualFrameworkSubSystem = null;
			if (!this.IsReadOnly)
			{
				VisualFrameworkSubSystem visualFrameworkSubSystem2 = base.Root().Factory.CreateVisualFrameworkSubSystem(id, this, this.IsReadOnly);
				if (visualFrameworkSubSystem2 != null)
				{
					visualFrameworkSubSystem2.InitStatus(EObjectStatus.Inserted, true);
					// When the parent is itself a subsystem, the child copies the parent's
					// IDVisualFramework and records the parent as IDParentSubSystem. Otherwise the
					// parent's own identification becomes IDVisualFramework and IDParentSubSystem
					// stays unset. For example, under framework F a child gets IDVisualFramework =
					// F. Under subsystem S of F, a child gets IDVisualFramework = F and
					// IDParentSubSystem = S.
					if (visualFrameworkSubSystem2.GetType() == this.ParentObject.GetType())
					{
						visualFrameworkSubSystem2.IDVisualFramework = ((VisualFrameworkSubSystem)this.ParentObject).IDVisualFramework;
					}
					else
					{
						visualFrameworkSubSystem2.IDVisualFramework = this.ParentObject.Identification();
					}
					if (visualFrameworkSubSystem2.GetType() == this.ParentObject.GetType())
					{
						visualFrameworkSubSystem2.IDParentSubSystem = this.ParentObject.Identification();
					}
					visualFrameworkSubSystem2.PostInitialize();
					base.AddMemberToCollection(visualFrameworkSubSystem2);
					visualFrameworkSubSystem = visualFrameworkSubSystem2;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}
			return visualFrameworkSubSystem;
		}
	}
}

/*
 * Collection of equity records owned by an ApplicationParticipationChange. Add creates a member
 * with a new or given GUID, marks it Inserted, links it to the parent through IDPartChange and
 * adds it, throwing when the collection is read-only. CreateMember turns a DataRow into a member
 * through the root's factory and applies the row's StampStatus. RummageTrashcan returns a
 * read-only collection of trashed members, taken from the TrashCan dictionary or, when that holds
 * none, loaded afresh and cached back into it.
 */
using System;
using System.Data;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ApplicationParticipationEquitys : DataCollectionBase<ApplicationParticipationEquity>
	{
		protected internal ApplicationParticipationEquitys(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		public ApplicationParticipationEquitys RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();	
			ApplicationParticipationEquitys temp = null;
			temp = new ApplicationParticipationEquitys(null, true);
			temp.IsTrash = true;
			temp.Root(this.Root());
			temp.WhereClause = this.WhereClause;
			foreach(System.Collections.Generic.KeyValuePair<Guid, ApplicationParticipationEquity> valPair in this.TrashCan)
			{
				if (valPair.Value != null)
				{
					temp.InnerDictionary.Add(valPair.Value.Identification(), valPair.Value);
				}
			}

			// Only when the cache yields nothing does it query; what it loads is written back into
			// TrashCan, so the next call is served from there.
			if (temp.Count == 0)
			{
				try
				{
					temp.Refresh(true);
					
					foreach(ApplicationParticipationEquity tmp in temp)
					{
						this.TrashCan[tmp.Identification()] = tmp;
					}
				}
				catch(Exception e)
				{
					ApplicationContext.Log.Error(this.GetType(), e);
				}
				
			}
			
			// Null rather than an empty collection, so callers must check the result.
			return  (temp.Count > 0) ? temp : null;
		}

		#region DataBase stuff

		public override string ObjectType()
		{
			return "ApplicationParticipationEquity";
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

		internal ApplicationParticipationChange Parent
		{
			get
			{
				return (ApplicationParticipationChange)this.ParentObject;
			}
		}

		protected internal override ApplicationParticipationEquity CreateMember(DataRow dr)
		{
			// The ID column is turned into text and parsed; a value that is not a GUID in text
			// form throws FormatException.
			System.Guid id = new Guid(dr[IdentificationColumn()].ToString());
			ApplicationParticipationEquity view = Root().Factory.CreateApplicationParticipationEquity(id, this, IsReadOnly);
			// A checked-out member keeps its current values instead of being overwritten from the
			// row.
			if (view != null && !view.IsValid && !view.IsCheckedout)
			{
				view.Refresh(dr);
			}
			// Any exception in this block is swallowed, so the member can be returned without its
			// status applied.
			try
			{
				AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				view.InitStatus(status,false);								
				view.PostInitialize();
			}
			catch(Exception)
			{
			}
			return view;
		}

		#endregion

		public ApplicationParticipationEquity Add()
		{
			return Add(Guid.NewGuid());
		}
      
		public ApplicationParticipationEquity Add(Guid id)
		{
			OnAccess();
			ApplicationParticipationEquity view = null;
			if (!IsReadOnly)
			{
				view = Root().Factory.CreateApplicationParticipationEquity(id, this, IsReadOnly);
				if (view != null)
				{
					view.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
					view.IDPartChange = ParentObject.Identification();
					view.PostInitialize();				
					this.AddMemberToCollection(view);
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return view;
		}
	}
}

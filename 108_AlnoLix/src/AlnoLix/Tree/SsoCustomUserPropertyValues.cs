/*
 * Collects the property values of an SsoCustomUser, each created by the root's factory. Rows
 * become members through CreateMember. New values come from Add, which sets their IDCombAuthObj to
 * the owning object's identification. RummageTrashcan returns removed values from the TrashCan
 * cache. When the cache is empty, it refreshes from the store and refills the cache. The reported
 * object type text is the same as the manual-user collection's.
 */
using System;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>Collection class for SsoCustomUserPropertyValue.</summary>
	public class SsoCustomUserPropertyValues : DataCollectionBase<SsoCustomUserPropertyValue>
	{
		protected internal SsoCustomUserPropertyValues(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}


		/// <summary>
		/// Returns null when no removed member is found. Errors during the refresh are only logged,
		/// so a failed load looks the same as an empty trash.
		/// </summary>
		public SsoCustomUserPropertyValues RummageTrashcan()
		{
			base.CheckTimeStamp();
			base.OnAccess();
			SsoCustomUserPropertyValues ssocustomuserpropertyvalues = new SsoCustomUserPropertyValues(null, true);
			ssocustomuserpropertyvalues.IsTrash = true;
			ssocustomuserpropertyvalues.Root(base.Root());
			ssocustomuserpropertyvalues.WhereClause = this.WhereClause;
			foreach (System.Collections.Generic.KeyValuePair<Guid, SsoCustomUserPropertyValue> keyValuePair in base.TrashCan)
			{
				if (keyValuePair.Value != null)
				{
					ssocustomuserpropertyvalues.InnerDictionary.Add(keyValuePair.Value.Identification(), keyValuePair.Value);
				}
			}
			if (ssocustomuserpropertyvalues.Count == 0)
			{
				try
				{
					ssocustomuserpropertyvalues.Refresh(true);
					foreach (SsoCustomUserPropertyValue ssocustomuserpropertyvalue in ssocustomuserpropertyvalues)
					{
						base.TrashCan[ssocustomuserpropertyvalue.Identification()] = ssocustomuserpropertyvalue;
					}
				}
				catch (Exception ex)
				{
					ApplicationContext.Log.Error(base.GetType(), ex, null);
				}
			}
			if (ssocustomuserpropertyvalues.Count == 0)
			{
				return null;
			}
			return ssocustomuserpropertyvalues;
		}


		public override string ObjectType()
		{
			return "SsoPropertyValue";
		}


		internal override string IdentificationColumn()
		{
			return "ID";
		}


		internal override bool IsSsoMember()
		{
			return true;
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
		/// Casts ParentObject. A parent of another type raises InvalidCastException, while a null
		/// parent yields null.
		/// </summary>
		internal SsoCustomUser Parent
		{
			get
			{
				return (SsoCustomUser)this.ParentObject;
			}
		}


		protected internal override SsoCustomUserPropertyValue CreateMember(System.Data.DataRow dr)
		{
			Guid guid = new Guid(dr[this.IdentificationColumn()].ToString());
			SsoCustomUserPropertyValue ssoCustomUserPropertyValue = base.Root().Factory.CreateSsoCustomUserPropertyValue(guid, this, this.IsReadOnly);
			// Refreshes from the row only when the object is not yet valid and not checked out,
			// which keeps local changes on checked-out values.
			if (ssoCustomUserPropertyValue != null && !ssoCustomUserPropertyValue.IsValid && !ssoCustomUserPropertyValue.IsCheckedout)
			{
				ssoCustomUserPropertyValue.Refresh(dr);
			}
			try
			{
				// If StampStatus is absent or DBNull, the exception is swallowed and the member is
				// returned without InitStatus or PostInitialize.
				EObjectStatus eobjectStatus = (EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
				ssoCustomUserPropertyValue.InitStatus(eobjectStatus, false);
				ssoCustomUserPropertyValue.PostInitialize();
			}
			catch (Exception)
			{
			}
			return ssoCustomUserPropertyValue;
		}


		public SsoCustomUserPropertyValue Add()
		{
			return this.Add(Guid.NewGuid());
		}


		public SsoCustomUserPropertyValue Add(Guid id)
		{
			base.OnAccess();
			SsoCustomUserPropertyValue ssoCustomUserPropertyValue = null;
			if (!this.IsReadOnly)
			{
				SsoCustomUserPropertyValue ssoCustomUserPropertyValue2 = base.Root().Factory.CreateSsoCustomUserPropertyValue(id, this, this.IsReadOnly);
				if (ssoCustomUserPropertyValue2 != null)
				{
					ssoCustomUserPropertyValue2.InitStatus(EObjectStatus.Inserted, true);
					// The owner link is set before PostInitialize and before the member joins the
					// collection. A read-only collection throws before the factory is ever called.
					ssoCustomUserPropertyValue2.IDCombAuthObj = this.ParentObject.Identification();
					ssoCustomUserPropertyValue2.PostInitialize();
					base.AddMemberToCollection(ssoCustomUserPropertyValue2);
					ssoCustomUserPropertyValue = ssoCustomUserPropertyValue2;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}
			return ssoCustomUserPropertyValue;
		}
	}
}

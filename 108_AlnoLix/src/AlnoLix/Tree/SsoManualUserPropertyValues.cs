/*
 * Collects the property values of an SsoManualUser, each created by the root's factory.
 * CreateMember turns data rows into members and applies their stamp status. Add creates inserted
 * values and sets IDCombAuthObj to the owning object's identification. RummageTrashcan serves
 * removed values from the TrashCan cache. When the cache is empty, it falls back to a refresh
 * whose results refill the cache. The reported object type text is the same as the custom-user
 * collection's.
 */
using System;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>Collection class for SsoManualUserPropertyValue.</summary>
	public class SsoManualUserPropertyValues : DataCollectionBase<SsoManualUserPropertyValue>
	{
		protected internal SsoManualUserPropertyValues(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}


		/// <summary>
		/// Returns null rather than an empty collection when nothing is found. A refresh failure is
		/// logged and then treated like an empty trash.
		/// </summary>
		public SsoManualUserPropertyValues RummageTrashcan()
		{
			base.CheckTimeStamp();
			base.OnAccess();
			SsoManualUserPropertyValues ssomanualuserpropertyvalues = new SsoManualUserPropertyValues(null, true);
			ssomanualuserpropertyvalues.IsTrash = true;
			ssomanualuserpropertyvalues.Root(base.Root());
			ssomanualuserpropertyvalues.WhereClause = this.WhereClause;
			foreach (System.Collections.Generic.KeyValuePair<Guid, SsoManualUserPropertyValue> keyValuePair in base.TrashCan)
			{
				if (keyValuePair.Value != null)
				{
					ssomanualuserpropertyvalues.InnerDictionary.Add(keyValuePair.Value.Identification(), keyValuePair.Value);
				}
			}
			if (ssomanualuserpropertyvalues.Count == 0)
			{
				try
				{
					ssomanualuserpropertyvalues.Refresh(true);
					foreach (SsoManualUserPropertyValue ssomanualuserpropertyvalue in ssomanualuserpropertyvalues)
					{
						base.TrashCan[ssomanualuserpropertyvalue.Identification()] = ssomanualuserpropertyvalue;
					}
				}
				catch (Exception ex)
				{
					ApplicationContext.Log.Error(base.GetType(), ex, null);
				}
			}
			if (ssomanualuserpropertyvalues.Count == 0)
			{
				return null;
			}
			return ssomanualuserpropertyvalues;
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
		/// Casts ParentObject. A parent that is not an SsoManualUser raises InvalidCastException,
		/// and a null parent gives null.
		/// </summary>
		internal SsoManualUser Parent
		{
			get
			{
				return (SsoManualUser)this.ParentObject;
			}
		}


		protected internal override SsoManualUserPropertyValue CreateMember(System.Data.DataRow dr)
		{
			Guid guid = new Guid(dr[this.IdentificationColumn()].ToString());
			SsoManualUserPropertyValue ssoManualUserPropertyValue = base.Root().Factory.CreateSsoManualUserPropertyValue(guid, this, this.IsReadOnly);
			// An instance that is already valid or checked out keeps its current field values.
			// Only other instances are filled from this row.
			if (ssoManualUserPropertyValue != null && !ssoManualUserPropertyValue.IsValid && !ssoManualUserPropertyValue.IsCheckedout)
			{
				ssoManualUserPropertyValue.Refresh(dr);
			}
			try
			{
				// A missing or DBNull StampStatus throws inside the try. The exception is ignored,
				// and the member is returned without InitStatus or PostInitialize.
				EObjectStatus eobjectStatus = (EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
				ssoManualUserPropertyValue.InitStatus(eobjectStatus, false);
				ssoManualUserPropertyValue.PostInitialize();
			}
			catch (Exception)
			{
			}
			return ssoManualUserPropertyValue;
		}


		public SsoManualUserPropertyValue Add()
		{
			return this.Add(Guid.NewGuid());
		}


		public SsoManualUserPropertyValue Add(Guid id)
		{
			base.OnAccess();
			SsoManualUserPropertyValue ssoManualUserPropertyValue = null;
			if (!this.IsReadOnly)
			{
				SsoManualUserPropertyValue ssoManualUserPropertyValue2 = base.Root().Factory.CreateSsoManualUserPropertyValue(id, this, this.IsReadOnly);
				if (ssoManualUserPropertyValue2 != null)
				{
					ssoManualUserPropertyValue2.InitStatus(EObjectStatus.Inserted, true);
					// The value is tied to its owner before PostInitialize and
					// AddMemberToCollection run. On a read-only collection the exception is thrown
					// before anything is created.
					ssoManualUserPropertyValue2.IDCombAuthObj = this.ParentObject.Identification();
					ssoManualUserPropertyValue2.PostInitialize();
					base.AddMemberToCollection(ssoManualUserPropertyValue2);
					ssoManualUserPropertyValue = ssoManualUserPropertyValue2;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}
			return ssoManualUserPropertyValue;
		}
	}
}

/*
 * Holds a model's ModelScript objects and lets callers find them by name, add new ones and look
 * into deleted ones. CreateMember turns rows into factory-made objects. Add creates an object
 * marked as inserted and tied to the parent model. RummageTrashcan builds a separate read-only
 * collection from the trash cache.
 */
using ZalneZa.Common;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI;
using AlnoLix.Tools;

using System;
using System.Xml.Xsl;
using System.Data;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;


using AlnoLix.Tree;



namespace AlnoLix.Tree
{
	public class ModelScripts : DataCollectionBase<ModelScript>
	{
		protected internal ModelScripts(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly){}

		#region RummageTrashcan

		public ModelScripts RummageTrashcan()
		{
			CheckTimeStamp();

			OnAccess();

			ModelScripts coll = new ModelScripts(null, true);
			coll.IsTrash = true;
			coll.Root(this.Root());
			coll.WhereClause = this.WhereClause;
			foreach (KeyValuePair<Guid, ModelScript> kPair in TrashCan)
			{
				if (kPair.Value != null)
				{
					coll.InnerDictionary.Add(kPair.Value.Identification(), kPair.Value);
				}
			}
			// When the cache gave nothing, the trash collection refreshes itself and writes each
			// object found back into TrashCan for the next call. A failed refresh is only logged,
			// and a null return means nothing was found either way.
			if (coll.Count == 0)
			{
				try
				{
					coll.Refresh(true);
					// write coll to trashcan...
					foreach (ModelScript obj in coll)
					{
						TrashCan[obj.Identification()] = obj;
					}
				}
				catch (System.Exception e)
				{
					global::ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), e, null);
				}

			}

			if (coll.Count == 0)
			{
				return null;
			}
			return coll;
		}

		#endregion RummageTrashcan

		#region indexer
		public ModelScript this[string memberName]
		{
			get
			{
				CheckTimeStamp();

				OnAccess();

				// Lookup is case-insensitive through Name. A miss returns null unless the root's
				// IndexerThrowsException is set, which throws instead.
				ModelScript foundEntry = this.Name(memberName);

				if (foundEntry == null && Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				}

				return foundEntry;
			}
		}

		#endregion indexer

		#region ContainsName
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}
		#endregion ContainsName

		#region find
		private ModelScript Name (string membername)
		{
			if (membername == null)
			{
				return null;
			}
			foreach (ModelScript member in this)
			{
				if (member != null && member.Name != null)
				{
					// Both names are upper-cased, so "Load" and "LOAD" match; with repeated names
					// the first one in enumeration order wins.
					if (member.Name.ToUpper().Equals(membername.ToUpper()))
					{
						return member;
					}
				}
			}
			return null;
		}
		#endregion find

		public override string ObjectType()
		{
			return "ModelScript";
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

		internal Model Parent
		{
			get
			{
				return (Model)ParentObject;
			}
		}
		
		protected internal override ModelScript CreateMember(DataRow dr)
		{
			Guid objKey = new Guid(dr[this.IdentificationColumn()].ToString());
			ModelScript obj = this.Root().Factory.CreateModelScript(objKey, this, this.IsReadOnly);
			if (obj != null)
			{
				// The row is applied only to an object that is neither valid nor checked out, so
				// an object the factory returns already loaded or checked out keeps its values.
				if (!obj.IsValid && !obj.IsCheckedout)
				{
					obj.Refresh(dr);
				}
			}
			// Any exception while reading StampStatus or initializing is swallowed, so the object
			// is returned even if its status was not set.
			try
			{
				EObjectStatus os = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				obj.InitStatus(os, false);
				obj.PostInitialize();
			}
			catch (Exception)
			{
			}
			return obj;
		}
		public ModelScript Add()
		{
			return Add(Guid.NewGuid());
		}
		public ModelScript Add(Guid id)
		{
			OnAccess();
			ModelScript obj = null;
			if (!IsReadOnly)
			{
				obj = this.Root().Factory.CreateModelScript(id, this, this.IsReadOnly);
				if (obj != null)
				{
					obj.InitStatus(EObjectStatus.Inserted, true);
					obj.IDModel = this.ParentObject.Identification();
					obj.PostInitialize();
					AddMemberToCollection(obj);
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return obj;
		}
	}
}

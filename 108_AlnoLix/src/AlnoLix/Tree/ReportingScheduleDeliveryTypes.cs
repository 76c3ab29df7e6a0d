using System;
using System.Collections.Generic;
using System.Data;

namespace AlnoLix.Tree
{
	/// <summary>
	/// This class contains instances of the ReportingScheduleDeliveryType class.
	/// </summary>
	public class ReportingScheduleDeliveryTypes : DataCollectionBase<ReportingScheduleDeliveryType>
	{

		#region Constructors
//.Constructor
		protected internal ReportingScheduleDeliveryTypes(DataObjectBase Parent,  
			                bool ReadOnly): base( Parent,  ReadOnly)
		{
		}
		#endregion

		#region Trashcan
		/// <summary>
		/// Search for deleted objects in the trashcan and stores it in a private
		/// copy for restoring or accessing later.
		/// </summary>
		/// <returns></returns>
		public ReportingScheduleDeliveryTypes RummageTrashcan()
		{
			// The timestamp check and OnAccess run before the trash is read.
			CheckTimeStamp();
			OnAccess();

			//.First return values inside trashcan will be returned quickly
			ReportingScheduleDeliveryTypes rt = new ReportingScheduleDeliveryTypes(null, true);
			rt.IsTrash = true;
			rt.Root(Root());
			rt.WhereClause = this.WhereClause;
			foreach(KeyValuePair<System.Guid, ReportingScheduleDeliveryType> kvp in TrashCan)
				if(kvp.Value != null)
					rt.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
			//.If there are no objects inside private trashcan, fetch from DW
			if(rt.Count == 0)
				try
				{
					rt.Refresh(true);
					//.After refresh, copy references of objects to our TrashCan
					foreach(ReportingScheduleDeliveryType t in rt)
						TrashCan[t.Identification()] = t;
				}
				catch (Exception ex)
				{
					// A failed fetch is only logged. The empty result makes the method return
					// null.
					ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), ex, null);
				}
			// Nothing in the trash gives null, not an empty collection.
			if(rt.Count == 0)
				return null;
			return rt;
		}
		#endregion

		#region Indexer operation on name
		/// <summary>
		/// Returns the member or private collection member. 
		/// NOTE! If you keep a private reference to an member in a member list and the members need to refresh the reference to this member might become invalid.
		/// </summary>
		public ReportingScheduleDeliveryType this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				ReportingScheduleDeliveryType m = Name(memberName);
				// A missing name gives null, unless the root is set to make the indexer throw.
				if(m == null && Root().IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
				return m;
			}
		}

		/// <summary>
		/// Returns true if the collection contains a member with the specified name
		/// </summary>
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}

		
		private ReportingScheduleDeliveryType Name(string membername)
		{
			if(membername == null)
				return null;
			
			foreach(ReportingScheduleDeliveryType o in this)
			{
				// The match ignores case through ToUpper, and members with a null Name are
				// skipped. The first match in iteration order wins.
				if(o != null && o.Name != null && o.Name.ToUpper().Equals(membername.ToUpper()))
					return o;
			}
			return null;
		}
		#endregion

		#region Enum operation
		/// <summary>
		/// Returns the object with the enum value
		/// </summary>
		public AlnoLix.Tree.ReportingScheduleDeliveryType this[EReportingScheduleDeliveryType enumKey] 
		{ 
			get 
			{
				// The enum value is mapped to a fixed ID, and the lookup goes through the Guid
				// indexer, not by name.
				System.Guid id = ReportingScheduleDeliveryType.GetEnumID(enumKey); 
				return this[id];
			}
		}

		#endregion
		/// <summary>
		/// Returns the object type, used mainly when raising an exception
		/// </summary>
		public override string ObjectType()
		{
			return "ReportingScheduleDeliveryType";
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
			// Checkout is disabled for this collection, unlike Aleas.
			return false;
		}

		/// <summary>
		/// The template method pattern is used to create an instance of this object, this method 
		/// will override that method. It will create an object of type ReportingScheduleDeliveryType. 
		/// </summary>
		protected internal override ReportingScheduleDeliveryType CreateMember(DataRow dr)
		{
			// The ID column is parsed with the Guid constructor, so a NULL or malformed value
			// throws.
			Guid Identification = new Guid(dr[IdentificationColumn()].ToString());
			ReportingScheduleDeliveryType tempVar = Root().Factory.CreateReportingScheduleDeliveryType(Identification, this, IsReadOnly);
			if(tempVar != null)
			{
				// An entry that is already valid or checked out is not refreshed from the row.
				if(tempVar.IsValid == false && tempVar.IsCheckedout == false)
					tempVar.Refresh(dr);
			}
            try
            {
                // The status is always Normal here, and no status column is read from the row. A
                // null tempVar throws inside the try block and is swallowed by the empty catch.
                AlnoLix.ServerAPI.Database.EObjectStatus status = AlnoLix.ServerAPI.Database.EObjectStatus.Normal ;
                tempVar.InitStatus(status, false);
                tempVar.PostInitialize();
            }
            catch { }
			return tempVar;
		}



		/// <summary>
		/// This method will add an object to the Collection. It will create a new instance
		/// of the class ReportingScheduleDeliveryType.
		/// </summary>
		public ReportingScheduleDeliveryType Add()
		{
			return Add(System.Guid.NewGuid());
		}

		/// <summary>
		/// This method will add an object to the Collection. It will create a new instance
		/// of the class ReportingScheduleDeliveryType.
		/// </summary>
		public ReportingScheduleDeliveryType Add(System.Guid id)
		{
			OnAccess();
			ReportingScheduleDeliveryType tempCo = null;
			if(IsReadOnly == false)
			{
				ReportingScheduleDeliveryType tempVar = Root().Factory.CreateReportingScheduleDeliveryType(id, this, IsReadOnly);
				if(tempVar != null)
				{
					// The entry is marked Inserted and initialized before it joins the collection.
					// Unlike Aleas, no parent ID is assigned.
					tempVar.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
					tempVar.PostInitialize();
					AddMemberToCollection(tempVar);
					tempCo = tempVar;
				}
			}
            else throw new CollectionIsReadOnlyException(this.ObjectType());
			return tempCo;
		}
	}
}

namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using ZalneZa.Common;
	using ZalneZa.Common.Application;
	using AlnoLix.Tools;
	using AlnoLix.ServerAPI.Database;

	/// <summary>
	/// Base collection for VisualFrameworkRoles.
	/// All child classes of <see cref="VisualFrameworkRole"/> should implement collections inheriting from this class.
	/// </summary>
	public class VisualFrameworkRoles : DataCollectionBase<VisualFrameworkRole>
	{
		/// <summary>
		/// Parent may be a VisualFramework; Add then links new roles to it.
		/// </summary>
		protected internal VisualFrameworkRoles(DataObjectBase Parent, bool ReadOnly) : base (Parent, ReadOnly) {}

		/// <summary>
		/// Returns an enumeration of object that do not appear in refreshed collection. 
		/// E.g. this is returning all these VisualFrameworkRole objects that were deleted after this collection was last refreshed.
		/// </summary>
		public VisualFrameworkRoles RummageTrashcan()
		{
			// Returns roles removed since the last refresh, taken from TrashCan, or if that is
			// empty, from a trash-mode refresh of the same where clause. Returns null when nothing
			// is found.
			CheckTimeStamp();
			OnAccess();
			VisualFrameworkRoles newDs = new VisualFrameworkRoles(null, true);
			newDs.IsTrash = true;
			newDs.Root(Root());
			newDs.WhereClause = this.WhereClause;
			foreach (System.Collections.Generic.KeyValuePair<System.Guid, VisualFrameworkRole> o in TrashCan)
			{
				if (o.Value != null)
				{
					newDs.InnerDictionary.Add(o.Value.Identification(),o.Value);
				}
			}
			if (newDs.Count == 0)
			{
				try
				{
					// Refresh errors are logged and swallowed, so a failed lookup gives null
					// rather than an exception.
					newDs.Refresh(true);				
					foreach (VisualFrameworkRole o in (System.Collections.Generic.IEnumerable<VisualFrameworkRole>) newDs)
					{
						TrashCan[o.Identification()] = o;						
					}
				} 
				catch (Exception ex)
				{
					ApplicationContext.Log.Error(GetType(), ex);
				}
			}

			if (newDs.Count == 0) { return null; }
			return newDs;
		}

		/// <summary>
		/// Finds an VisualFrameworkRole with a given model object name.
		/// </summary>
		/// <param name="memberName">Member name of a member in the collection.</param>
		/// <returns>A null value returned if not found</returns>
		public VisualFrameworkRole this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				VisualFrameworkRole o = Name(memberName);							
				if (o == null && Root().IndexerThrowsException)				
					{ throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName); }				
				return o;
			}
		}
		/// <summary>
		/// Method returns true if a VisualFrameworkRole exists in collection,
		/// false otherwise.
		/// </summary>
		/// <param name="name">Name of a VisualFrameworkRole.</param>
		/// <returns>True if a VisualFrameworkRole exists, false otherwise.</returns>
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}
		/// <summary>
		/// The name match ignores case and returns the first match; a null name or a role without a
		/// name never matches.
		/// </summary>
		private VisualFrameworkRole Name(string membername)
		{
			if (membername == null) 
				{ return null; }
			foreach (VisualFrameworkRole o in this)
			{
				if (o != null && o.Name != null && o.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return o;
				}
			}
			return null;		
		}
		/// <summary>
		/// String representation of this object type.
		/// </summary>
		public override string ObjectType()
		{
			// The collection reports "ProjectOrModelRole" as its type, and not the class name.
			return "ProjectOrModelRole";
		}

		internal override string IdentificationColumn() { return "ID"; }

		internal override bool IsSsoMember() { return false; }

		internal override bool MultipleParentType() { return true; }

		internal override bool CheckoutEnabled() { return true; }
		
		protected internal override VisualFrameworkRole CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			VisualFrameworkRole o = Root().Factory.CreateVisualFrameworkRole(id, this, this.IsReadOnly);
			// Don't call Refresh() if the business object is currently in use (IsValid or IsCheckedout actually the same thing)
			// Basically this restricts only newly fetched VisualFrameworkRoles to be refreshed not any other VisualFrameworkRoles.
			if (o != null && !o.IsValid && !o.IsCheckedout) { o.Refresh(dr); }
			// Status columns may be missing from the row; any failure here is ignored and the
			// object is returned without status initialisation.
			try
			{
				EObjectStatus eos = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				o.InitStatus(eos, false);
				o.PostInitialize();
			}
			catch (Exception) { }
			return o;
		}

		/// <summary>
		/// Adds a new VisualFrameworkRole into this collection.
		/// </summary>
		public VisualFrameworkRole Add()
		{
			return Add(System.Guid.NewGuid());
		}

		/// <summary>
		/// Adds a new VisualFrameworkRole into this collection.
		/// <param name="id">Unique identifier for the new object.</param>
		/// </summary>
		public VisualFrameworkRole Add(System.Guid id)
		{
			OnAccess();		
			VisualFrameworkRole newObject = null;
			// A read-only collection throws rather than returning null.
			if (!IsReadOnly)
			{
				VisualFrameworkRole o = Root().Factory.CreateVisualFrameworkRole(id, this, this.IsReadOnly);
				if (o != null)
				{	
					o.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);				
					if (ParentObject is VisualFramework) { o.VisualFramework = (VisualFramework) ParentObject; }
					o.PostInitialize();			
					AddMemberToCollection(o);	
					newObject = o;
				}			
			}
			else { throw new CollectionIsReadOnlyException(ObjectType()); }
			return newObject;
		}
	}
}

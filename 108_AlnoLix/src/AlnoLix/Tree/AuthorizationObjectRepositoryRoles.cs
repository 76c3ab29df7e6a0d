namespace AlnoLix.Tree
{

    ////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Static collection of AuthorizationObjectRepositoryRoles objects
    /// </summary>
    public class AuthorizationObjectRepositoryRoles : DataCollectionBase< AuthorizationObjectRepositoryRole >
    {


        #region "   Constructors & Destructors "

        /// <summary>
        /// Create a new instance of the AuthorizationObjectRepositoryRoles object
        /// </summary>
        /// <param name="Parent">Parent of the AuthorizationObjectRepositoryRole collection</param>
        /// <param name="ReadOnly">True to create this collection ReadOnly</param>
        protected internal AuthorizationObjectRepositoryRoles(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
		}

		#endregion








		#region "   Methods		"

		/// <summary>
		/// Get the AuthorizationObjectRepositoryRole objects in the TrashCan
		/// </summary>
		/// <returns>The collection containing the TrashCan objects</returns>
		public AuthorizationObjectRepositoryRoles RummageTrashcan()
		{

            // The timestamp is checked and the collection loaded before the trash is read, so the
            // trash reflects the current state of the collection.
            CheckTimeStamp();
            OnAccess();

            // A new read-only collection with no parent; it shares this collection's root and
            // where clause so that its own Refresh runs the same query.
            AuthorizationObjectRepositoryRoles instance = new AuthorizationObjectRepositoryRoles(null, true);
			// IsTrash must be set before Refresh, so that the refresh loads deleted rows instead
			// of live ones.
			instance.IsTrash = true;
            instance.Root(this.Root());
			instance.WhereClause = WhereClause;

			// Add the objects present in the trashcan!     
			foreach(System.Collections.Generic.KeyValuePair<System.Guid,AuthorizationObjectRepositoryRole> pair in TrashCan)
			{   
				// Entries in the trash can may hold null values; they are skipped so the result
				// contains only real objects.
				if(pair.Value!=null)
				{   
					// Dictionary.Add throws on a duplicate key; each id appears only once in
					// TrashCan, so no duplicate can reach this call.
					instance.InnerDictionary.Add(pair.Value.Identification(), pair.Value);

				}
			}

			// The database is queried only when the in-memory trash is empty; once anything has
			// been cached, later calls never reload.
			if(instance.Count==0)
			{   
				// The trashcan was empty, refresh from the database the full list of guids!
				try
				{   
					instance.Refresh(true);
					// Add the objects loaded into the TrashCan!
					foreach( AuthorizationObjectRepositoryRole guidobj in instance )
					{   
						// The indexer is used rather than Add, so an id that is already present is
						// overwritten instead of throwing.
						TrashCan[guidobj.Identification()] = guidobj;
					}
				}
				catch(System.Exception exc)
				{   
                    // A failed load is logged and swallowed, and the method then returns null as
                    // if the trash were empty.
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), exc);
                }
			}

			// check if there where objects found!
			if(instance.Count == 0)
			{   
				// Callers get null, not an empty collection, when nothing is in the trash.
				return null;
			}

			return instance;
		}
		#endregion





		#region	"	DataCollection Abstract Implementation "

		/// <summary>
		/// Gets the type of the contained objects
		/// </summary>
		/// <returns>Returns a string containing the type of the objects inside the collection</returns>
		public override string ObjectType()
		{
			return "AuthorizationObjectRepositoryRole";
		}


        /// <summary>
        /// Get the name of the ID column into the datatable.
        /// </summary>
        /// <returns>Ths string containing the name of the ID column</returns>
        internal override string IdentificationColumn()
        {
            return "ID";
        }


        /// <summary>
        /// Allows to know if it contains objects that are SSO. e.g. If they contained a TimeStamp and a SSOSecurity.
        /// </summary>
        /// <returns>True if it is SSO</returns>
        internal override bool IsSsoMember()
        {
            return false;
        }


		/// <summary>
		///	Allows know if the types of the parents of the objects in the collection can change from
		/// one object to another inside the same collection
		/// </summary>
		/// <returns>Returns false if there is only one ParentObject associated to this class</returns>
		internal override bool MultipleParentType()
		{
			// True means members of this collection may belong to parents of different types.
			return true;
		}

		/// <summary>
		/// Determinate the state of the CheckoutEnabled
		/// </summary>
		/// <returns>Return false if the objects in the collection can't be checked out</returns>
		internal override bool CheckoutEnabled()
		{
			// Members of this collection can be checked out, unlike the report schedule format
			// types.
			return true;
		}

		/// <summary>
		/// Creation of the object depending of the value of the DataRow.
		/// </summary>
		/// <param name="dr">Containing the values of the columns to initialize the object</param>
		/// <returns>An instance of AuthorizationObjectRepositoryRole</returns>
		protected internal override AuthorizationObjectRepositoryRole CreateMember(System.Data.DataRow dr)
		{   
			// The ID column must hold text that System.Guid can parse, or the Guid constructor
			// throws.
			System.Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
			AuthorizationObjectRepositoryRole inst = this.Root().Factory.CreateAuthorizationObjectRepositoryRole( id, this, this.IsReadOnly);

			// A member that is already valid or checked out keeps its state in memory; it is never
			// overwritten by the row.
			if (inst != null && !inst.IsValid && !inst.IsCheckedout)
			{
				// inst is tested for null above, but the status block below does not test it; a
				// null inst there is caught by the empty catch.
				inst.Refresh(dr);
			}

			// Initialize the status!
            try
            {
                // Rows without a StampStatus column throw here; the catch then leaves the status
                // and PostInitialize unset, which is the insert case.
                AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
                inst.InitStatus(status, false);
                inst.PostInitialize();
            }
            catch (System.Exception)
            {
                //In this case it is an insert!
            }

			return inst;

		}
		#endregion








		#region	"	Member Creation "

		/// <summary>
		/// Create a new AuthorizationObjectRepositoryRole instance
		/// </summary>
		/// <returns>An instance of the new object created</returns>
		public AuthorizationObjectRepositoryRole Add()
		{   
			// A random new Guid is used as the id of the new member.
			return Add(System.Guid.NewGuid());
		}

		/// <summary>
		/// Create a new AuthorizationObjectRepositoryRole instance with an ID - Factory Method
		/// </summary>
		/// <param name="id">Containing the value ID of the new object</param>
		/// <returns>An instance of the new AuthorizationObjectRepositoryRole</returns>
		public AuthorizationObjectRepositoryRole Add(System.Guid id)
		{   
			// 1 verifier si la collection n'est pas readonly
			OnAccess();

			AuthorizationObjectRepositoryRole member=null;

			// A read-only collection throws instead of returning null; a null factory result still
			// returns null.
			if(!IsReadOnly)
			{ 
				// 2 creer l'objet
				AuthorizationObjectRepositoryRole obj = this.Root().Factory.CreateAuthorizationObjectRepositoryRole(id,this, IsReadOnly);

				if(obj !=null)
				{ 
					// 3 identity le nouvel objet
					obj.InitStatus (AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);

                    // The RepositoryRole link is set only when the parent really is a
                    // RepositoryRole; under any other parent it stays unset.
                    if (this.ParentObject is RepositoryRole)
                        obj.RepositoryRole = (RepositoryRole)this.ParentObject;

					// PostInitialize runs after the status and the parent link are set, so it sees
					// the complete new object.
					obj.PostInitialize();

					// Ajouter l'objet cree dans la collection actuellement normalement
					// c'est inutile par contre lorsque les objets son static!
					AddMemberToCollection(obj);

					member = obj;

				}		
			}
			else
			{
              throw new CollectionIsReadOnlyException(this.ObjectType());
			}
			return member;   
			
		}
		#endregion
    }
}

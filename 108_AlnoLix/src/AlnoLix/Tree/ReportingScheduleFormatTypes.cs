namespace AlnoLix.Tree
{
    ////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Static collection of ReportingScheduleFormatTypes objects
    /// </summary>
    public class ReportingScheduleFormatTypes : DataCollectionBase< ReportingScheduleFormatType >
    {


        #region "   Constructors & Destructors "

        /// <summary>
        /// Create a new instance of the ReportingScheduleFormatTypes object
        /// </summary>
        /// <param name="Parent">Parent of the ReportingScheduleFormatType collection</param>
        /// <param name="ReadOnly">True to create this collection ReadOnly</param>
        protected internal ReportingScheduleFormatTypes(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
		}

		#endregion








		#region "   Methods		"

		/// <summary>
		/// Get the ReportingScheduleFormatType objects in the TrashCan
		/// </summary>
		/// <returns>The collection containing the TrashCan objects</returns>
		public ReportingScheduleFormatTypes RummageTrashcan()
		{

            CheckTimeStamp();
            OnAccess();

            // The trash view is read-only and has no parent, so Add on it throws.
            ReportingScheduleFormatTypes instance = new ReportingScheduleFormatTypes(null, true);
			instance.IsTrash = true;
            instance.Root(this.Root());
			instance.WhereClause = WhereClause;

			// Add the objects present in the trashcan!     
			foreach(System.Collections.Generic.KeyValuePair<System.Guid,ReportingScheduleFormatType> pair in TrashCan)
			{   
				if(pair.Value!=null)
				{   
					instance.InnerDictionary.Add(pair.Value.Identification(), pair.Value);

				}
			}

			// The database is queried only when the cached trash is empty.
			if(instance.Count==0)
			{   
				// The trashcan was empty, refresh from the database the full list of guids!
				try
				{   
					instance.Refresh(true);
					// Add the objects loaded into the TrashCan!
					foreach( ReportingScheduleFormatType guidobj in instance )
					{   
						TrashCan[guidobj.Identification()] = guidobj;
					}
				}
				catch(System.Exception exc)
				{   
                    // A load error is logged and swallowed, and the method then returns null.
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), exc);
                }
			}

			// check if there where objects found!
			if(instance.Count == 0)
			{   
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
			return "ReportingScheduleFormatType";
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
			return true;
		}

		/// <summary>
		/// Determinate the state of the CheckoutEnabled
		/// </summary>
		/// <returns>Return false if the objects in the collection can't be checked out</returns>
		internal override bool CheckoutEnabled()
		{
			// Format types cannot be checked out, so members are never skipped on load for being
			// checked out.
			return false;
		}

		/// <summary>
		/// Creation of the object depending of the value of the DataRow.
		/// </summary>
		/// <param name="dr">Containing the values of the columns to initialize the object</param>
		/// <returns>An instance of ReportingScheduleFormatType</returns>
		protected internal override ReportingScheduleFormatType CreateMember(System.Data.DataRow dr)
		{   
			System.Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
			ReportingScheduleFormatType inst = this.Root().Factory.CreateReportingScheduleFormatType( id, this, this.IsReadOnly);

			// Checkout is disabled here, so in practice this depends on IsValid alone.
			if (inst != null && !inst.IsValid && !inst.IsCheckedout)
			{
				inst.Refresh(dr);
			}

			// Initialize the status!
            try
            {
                // Every loaded row gets the Normal status; no StampStatus column is read.
                AlnoLix.ServerAPI.Database.EObjectStatus status = AlnoLix.ServerAPI.Database.EObjectStatus.Normal;
                // inst may be null here; the empty catch hides any failure from InitStatus or
                // PostInitialize.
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





		#region  "   Accessors "
        /// <summary>
        /// Retrieve a member object of the collection searching for its name.
        /// </summary>
        /// <param name="memberName">Containing the name of the object to retrieve</param>
        /// <returns>Containing the object if found, and null if not found remaining silent</returns>
		public ReportingScheduleFormatType this[string memberName] 
		{ 
			get 
			{ 
				CheckTimeStamp();
                OnAccess();
				ReportingScheduleFormatType item = Name(memberName);
                // A missing name returns null, unless the root is set to throw; in that case
                // MemberDoesNotExistOrIsNotAccessibleException is raised.
                if (item == null && this.Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
                }
                return item;
			} 
		} 


		/// <summary>
		/// Return true if the Collection contains an object with that name or false otherwise.
		/// </summary>
		/// <param name="name">Containing the name of the object to search</param>
		/// <returns>True if the object was found or false otherwise</returns>
		public bool ContainsName (string name)
		{   
            // A null name, or a name no member has, returns false.
            return !(Name(name) == null);
		}


        /// <summary>
        /// Accesor to a ReportingScheduleFormatType searching by name.
        /// </summary>
        /// <param name="membername">Containing the Name of the ReportingScheduleFormatType to search</param>
        /// <returns>An instance of ReportingScheduleFormatType if found</returns>
        private ReportingScheduleFormatType Name(string membername)
        {
			if(membername == null)
			{
                return null;
			}

			// This is a linear search and the first match wins; if two members share a name, only
			// the first is found.
			foreach(ReportingScheduleFormatType member in this)
			{    
				// The compare is case-insensitive through ToUpper in the current culture, so "pdf"
				// matches "PDF".
				if(member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
					return member;
			}

			return null;
		}

    
        /// <summary>
        /// Retrieve an object searching by the enumeration defined
        /// </summary>
        /// <param name="enumKey">Containing the enumeration value</param>
        /// <returns>An instance of the object retrieved or null if none was found</returns>
		public ReportingScheduleFormatType this[EReportingScheduleFormatType enumKey] 
		{ 
			get 
			{  
				// An enum value with no attribute yields Guid.Empty, and the Guid lookup then
				// decides what is returned.
				System.Guid aID = ReportingScheduleFormatType.GetEnumID(enumKey);

                return this[aID];
			} 
        }
		#endregion







		#region	"	Member Creation "

		/// <summary>
		/// Create a new ReportingScheduleFormatType instance
		/// </summary>
		/// <returns>An instance of the new object created</returns>
		public ReportingScheduleFormatType Add()
		{   
			return Add(System.Guid.NewGuid());
		}

		/// <summary>
		/// Create a new ReportingScheduleFormatType instance with an ID - Factory Method
		/// </summary>
		/// <param name="id">Containing the value ID of the new object</param>
		/// <returns>An instance of the new ReportingScheduleFormatType</returns>
		public ReportingScheduleFormatType Add(System.Guid id)
		{   
			// 1 verifier si la collection n'est pas readonly
			OnAccess();

			ReportingScheduleFormatType member=null;

			if(!IsReadOnly)
			{ 
				// 2 creer l'objet
				ReportingScheduleFormatType obj = this.Root().Factory.CreateReportingScheduleFormatType(id,this, IsReadOnly);

				if(obj !=null)
				{ 
					// 3 identity le nouvel objet
					obj.InitStatus (AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);

					// No parent link is set here, unlike in
					// AuthorizationObjectRepositoryRoles.Add.
					obj.PostInitialize();

					// Ajouter l'objet cree dans la collection actuellement normalement
					// c'est inutile par contre lorsque les objets son static!
					AddMemberToCollection(obj);

					member = obj;

				}		
			}
			else
			{
              // A read-only collection throws; only a null factory result returns null.
              throw new CollectionIsReadOnlyException(this.ObjectType());
			}
			return member;   
			
		}
		#endregion
    }
}

namespace AlnoLix.Tree
{
	using System;
	using System.Collections;
	using AlnoLix.Tools;
	using AlnoLix.Tools.Log;
	using AlnoLix.ServerAPI.Database;

	/// <summary>
	/// Summary description for ProjectVariableRoleValues.
	/// </summary>
	public class ProjectVariableRoleValues : DataCollectionBase
	{
		#region Constructor 

		/// <summary>
		/// Constructor
		/// </summary>
		protected internal ProjectVariableRoleValues(DataObjectBase Parent, bool ReadOnly) 
			: base(Parent, ReadOnly)
		{
		}


		#endregion


		#region Collection properties


    /// <summary>
    /// The member accessor of the collection with a Key as parameter.
    /// The instance needed is searched by a key, the unique identifier of the instance. 
    /// If no or a wrong key is given, this indexer returns a null reference.
    /// </summary>
    public ProjectVariableRoleValue this[Guid key]
    {
      get
      {
        // A key that is not present gives null, unless the root's IndexerThrowsException is set,
        // in which case it throws. The null return described above holds only while that flag is
        // off.
        CheckTimeStamp();
        OnAccess();
        object obj = m_diction[key];
        if(obj == null && this.Root().IndexerThrowsException)
        {
          throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
        }
        return (ProjectVariableRoleValue) obj;
      }
    }


    /// <summary>
    /// The member accessor of the collection with an index as parameter.
    /// The instance needed is searched by an offset within the collection, the index. 
    /// If the collection is empty or the given index is out of range, this indexer returns a null reference.
    /// </summary>
    public ProjectVariableRoleValue this[int Index]
    {
      get
      {
        int i = -1;
        ProjectVariableRoleValue element=null;

        // Without an order list, the position follows enumeration order and every call walks from
        // the start. Reading all n members by index therefore costs about n*n/2 steps.
        if( m_orderlist == null ) 
        {
          // the collection is ordered by its identifiers
          // use enumerator
          ProjectVariableRoleValuesEnumerator enu = this.GetEnumerator();
          while( enu.MoveNext() )
          {
            i++;
            element = enu.Current;
            if( Index == i )  
            {
              // found 
              return element;
            }
          } 
        }
        else 
        {
          // the collection is ordered by user defined sorting algorithm
          // check if the new items has not been added. if it is new, add it to the orderlist
          if( Index >= m_orderlist.Count )
          {
            // This only runs when Index is past the ordered entries. Members added to m_diction
            // after the order list was built get appended at its end in dictionary order, so they
            // still have a position.
            foreach (DictionaryEntry entry in m_diction)
            {
              DataObjectBase element1=(DataObjectBase)entry.Value;
              Guid id=element1.Identification();
              if( ! m_orderlist.ContainsValue(id) )
                  m_orderlist.Add(m_orderlist.Count, element1.Identification());
            }
          }
        
          // go via ordered list
          if(Index < m_orderlist.Count) 
          {
            // The order list maps position to Guid and the lookup goes through the key indexer, so
            // IndexerThrowsException also applies to index access here.
            Guid id = m_orderlist[Index];
            // find by key
            return this[id];
          }
        }
        // if intended element is not found, return null
        return null;
      }
    }

		#endregion


		#region GetEnumerator

    /// <summary>
    /// Returns a typed enumerator over the members of the collection.
    /// </summary>
    public ProjectVariableRoleValues.ProjectVariableRoleValuesEnumerator GetEnumerator() 
    {
      CheckTimeStamp();
      OnAccess();
      return new ProjectVariableRoleValues.ProjectVariableRoleValuesEnumerator(base.GetEnumerator()); 
    }


    public class ProjectVariableRoleValuesEnumerator 
    {
      #region Constructor

      private IEnumerator baseEnumerator;
      
      public ProjectVariableRoleValuesEnumerator(IEnumerator baseEnum)
      { 
        baseEnumerator = baseEnum;
      }

			#endregion

			#region Enumerator methods



      public bool MoveNext() 
      { 
        return baseEnumerator.MoveNext();
      }


      public ProjectVariableRoleValue Current 
      { 
        get
        {
          Object obj = baseEnumerator.Current;
          // The base enumerator yields DictionaryEntry pairs, and only their Value is returned.
          return (ProjectVariableRoleValue) ((DictionaryEntry) obj).Value; 
        }
      }


      public void Reset()
      { 
        baseEnumerator.Reset();
      }

      #endregion
    }
    #endregion 

		#region Trashcan Functions

  public ProjectVariableRoleValues RummageTrashcan()
  {
    CheckTimeStamp();
    OnAccess();

    //initiate a new collection
    ProjectVariableRoleValues TrashColl;
    // The trash collection has no parent and is read-only. m_isTrash and the copied where clause
    // make its Refresh read the deleted entries under this collection's filter.
    TrashColl = new ProjectVariableRoleValues(null, true);
    TrashColl.m_isTrash = true;
    TrashColl.Root( this.Root() );
    TrashColl.m_WhereClause = m_WhereClause;

    //fill in the trashed objects
    foreach(object obj in m_trashcan)
    {
      ProjectVariableRoleValue DelMember = (ProjectVariableRoleValue) ((DictionaryEntry) obj).Value;
      if (DelMember != null)
      {
        TrashColl.m_diction.Add(DelMember.Identification(), DelMember);
      }
    }

    //no information from the trash can anymore -> read all deleted objects
    if (TrashColl.Count == 0)
    {
      try
      {
        // The cached trash was empty, so deleted entries are read again and stored in m_trashcan.
        // Errors are only logged, and the method then falls through to a null result.
        TrashColl.Refresh(true);
        //store the objects in the trash can
        foreach(DataObjectBase DelMember in TrashColl)
        {
          m_trashcan[DelMember.Identification()] = DelMember;
        }
      }
      catch(Exception ex)
      {
        LOG.WriteError(ex);
      }
    }
    //no trashed objects found
    if (TrashColl.Count == 0)
      return null;
 
    // This is reached only with at least one deleted member. With none, the caller gets null, not
    // an empty collection.
    return TrashColl;
  }


		#endregion

		#region System Properties

    /// <summary>
    /// Returns the collection members type as string.
    /// </summary>
    public override string ObjectType()
    {
      return "ProjectVariableRoleValue";
    }

		/// <summary>
		/// Because this class doesnt have an own table, it can't own its identification column.
		/// </summary>
		internal override string IdentificationColumn()
		{
			return "ID";
		}

    /// <summary>
    /// The members of this collection are no SSO members.
    /// </summary>
    internal override bool IsSsoMember()
    {
      return false;
    }


		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// Returns if for this collection the is checkout functionality is incorporated
		/// </summary>
		internal override bool CheckoutEnabled()
		{
			return true;
		}
		#endregion

		#region CreateMember

		/// <summary>
		/// Abstract creation function for subclasses.
		/// Called indirect during the refresh of a collection.
		/// </summary>
		protected internal override DataObjectBase CreateMember(System.Data.DataRow dr)
		{
			Guid id =new Guid(dr[IdentificationColumn()].ToString());
			ProjectVariableRoleValue dbo = this.Root().Factory.CreateProjectVariableRoleValue(id, this, IsReadOnly);
			// A checked-out member is not refreshed from the row, so its local changes are not
			// overwritten by the database values.
			if(dbo!=null && !dbo.IsValid && !dbo.IsCheckedout) {
				dbo.Refresh(dr);
			}
			try
			{
				EObjectStatus status= (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				dbo.InitStatus(status, false);
        dbo.PostInitialize();
			}
			catch{}
			return dbo;
		}
	
		#endregion

		#region Insert Member methods

		/// <summary> 
		/// Adds a new ProjectVariableRoleValue.
		/// </summary>
		public ProjectVariableRoleValue Add()
		{
			return Add( Guid.NewGuid() );
		}

		/// <summary>
		/// Overloaded method to Add a new ProjectVariableRoleValue.
		/// </summary>
		public ProjectVariableRoleValue Add(Guid id)
		{
      OnAccess();
			ProjectVariableRoleValue dbo = null;
      if (!IsReadOnly) 
			{
				dbo = this.Root().Factory.CreateProjectVariableRoleValue(id,this, IsReadOnly);
				if (dbo!=null)
				{
					dbo.InitStatus(EObjectStatus.Inserted, true );
          // The parent may be of another type, in which case ProjectVariable stays unset.
          if (this.m_Parent is ProjectVariable)
            dbo.ProjectVariable = (ProjectVariable)this.m_Parent;
          dbo.PostInitialize();
					// The member is marked NEW and post-initialized before it becomes visible in
					// the collection.
					this.AddMemberToCollection(dbo);
				}
			} 
      else
        throw new CollectionIsReadOnlyException(this.ObjectType());
			return dbo;
		}
 

		#endregion 


	}
}

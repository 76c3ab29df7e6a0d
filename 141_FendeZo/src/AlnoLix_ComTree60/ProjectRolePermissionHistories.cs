using System;
using System.Runtime.InteropServices;

namespace AlnoLix_ComTree60
{
	/// <summary>
	///  The history collection object for data type ProjectRolePermission
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("a3ba0580-3560-4388-a118-9dc8c8d8d711")]
	[System.ComponentModel.Description("The history collection object for data type ProjectRolePermission")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class ProjectRolePermissionHistories: System.Collections.DictionaryBase
	{


		#region "Attributs"
		
		/// <summary>
		/// The collection is its own dictionary: the constructor points this field at the instance,
		/// so Add and Contains run on DictionaryBase's own store.
		/// </summary>
		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;

		#endregion  // Attributes

		#region "Constructor and destructor"

		internal ProjectRolePermissionHistories( Root root )
		{
			m_diction= this;
			m_Root = root;
		}

		#endregion
		

		#region "Methods"
		
		/// <summary>
		/// Tests if the member with the long/Key key is contained in this collection.
		/// </summary>
		[System.Runtime.InteropServices.DispId( 50000 )]
		[System.ComponentModel.Description("Tests if the member with the long/Key key is contained in this collection." )]
		public Boolean Contains(long key )
		{
			// The key is boxed as a long; when StampVersion is an int, long and int keys never
			// compare equal and the lookup returns false.
			return m_diction.Contains(key);
		}

		/// <summary>
		/// This method is empty and does nothing. It prevents from being executed.
		/// </summary>
		[System.Runtime.InteropServices.DispId(50001)]
		[System.ComponentModel.Description("This method is empty and does nothing. It prevents from being executed.")]
		public void Clear()
		{
		}


		/// <summary>
		///  Init the collection with the object related to the parent only
		/// </summary>
		[System.Runtime.InteropServices.DispId( 50002 )]
		[System.ComponentModel.Description("Init the collection with the object related to the parent only" )]
		public void Init(DataObjectBase Parent)
		{
			try
			{
				// A null Parent keeps the previous parent; with none set, GetMembers fails and the
				// error is wrapped below.
				if (Parent != null)
					m_Parent = Parent;

				this.InitializeCollection();
			}
			catch (Exception e)
			{
				throw new COMTreeException(e);
			}
		}

		/// <summary>
		/// Fill the membor properties to collection and define the hashkeytype
		/// </summary>
		protected virtual bool InitializeCollection()
		{
			// Members are loaded only into an empty collection, so repeating Init does nothing
			// more and returns false.
			if (this.Count == 0)
			{
				this.GetMembers();
				return true;
			}
			else
			{
				return false;
			}
		}
		
		private void GetMembers()
		{
			try
			{
				// The parent's GUID is upper-cased before the history rows are selected.
				System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());

				foreach(System.Data.DataRow dr in dt.Rows) 
				{			
					ProjectRolePermissionHistory hist = this.CreateMember(dr);
					if (hist != null) this.AddMemberToCollection(hist);
				}
			}
			catch (Exception e)
			{
				throw e;
			}
		}


		internal void AddMemberToCollection(ProjectRolePermissionHistory Obj)
		{
			// Entries are keyed by StampVersion, so a repeated version makes Add throw, and Init
			// wraps that in a COMTreeException.
			m_diction.Add(Obj.StampVersion, Obj);	
		}
		
		/// <summary>
		/// Returns a ProjectRolePermissionHistory by index. Returns null if no ProjectRolePermissionHistory with the given index was found.
		/// </summary>
		[System.Runtime.InteropServices.DispId(50010)]
		[System.ComponentModel.Description("Returns a ProjectRolePermissionHistory by index. Returns null if no ProjectRolePermissionHistory with the given index was found." )]
		public  ProjectRolePermissionHistory Item(int index)
		{
			// Index counts from zero in the hash-based enumeration order of the version keys;
			// out-of-range values return null.
			int i = -1;
			ProjectRolePermissionHistory obj = null;

			ProjectRolePermissionHistoriesEnumerator itr = GetEnumerator();
			while (itr.MoveNext())
			{
				i++;
				obj = itr.Current;
				
				if (i == index)
					return obj;
			}

			return null;
		}	

		/// <summary>
		/// Returns a iterateable for this collection
		/// </summary>
		private new ProjectRolePermissionHistoriesEnumerator GetEnumerator()
		{
			return new ProjectRolePermissionHistoriesEnumerator(base.GetEnumerator());
		}

		/// <summary>
		/// Returns a ProjectRolePermissionHistory by time stamp.
		/// Returns null if no ProjectRolePermissionHistory with the correct timestamp was found.
		/// </summary>
		[System.Runtime.InteropServices.DispId(50011)]
		[System.ComponentModel.Description("Returns a ProjectRolePermissionHistory by time stamp.Returns null if no ProjectRolePermissionHistory with the correct timestamp was found.")]
		public  ProjectRolePermissionHistory ItemByTime(System.DateTime Index)
		{
			return this.TimeStamp(Index);
		}
		
		
		private  ProjectRolePermissionHistory TimeStamp(System.DateTime TimeStamp)
		{
			ProjectRolePermissionHistory obj = null;
			ProjectRolePermissionHistoriesEnumerator itr = GetEnumerator();
			while (itr.MoveNext())
			{
				obj = itr.Current;
				if (obj != null)
				{
					// DateTime equality compares ticks exactly, so only an identical stamp
					// matches.
					if (obj.StampTime.Equals(TimeStamp))
						return obj;					
				}
			}
			return null;
		}

		/// <summary>
		/// Returns a ProjectRolePermissionHistory by version. Returns null if no ProjectRolePermissionHistory with the given version was found.
		/// </summary>
		[System.Runtime.InteropServices.DispId(50012)]
		[System.ComponentModel.Description("Returns a ProjectRolePermissionHistory by version. Returns null if no ProjectRolePermissionHistory with the given version was found." )]
		public  ProjectRolePermissionHistory GetHistoryByVersion(int Version)
		{
			ProjectRolePermissionHistory obj = null;
			ProjectRolePermissionHistoriesEnumerator itr = GetEnumerator();
			while (itr.MoveNext())
			{
				obj = itr.Current;
				if (obj.StampVersion == Version)
					return obj;
			}

			return null;
		}

		#endregion 

		#region "Fabrication"

		/// <summary>
		///  create new ProjectRolePermissionHistory from DataRow
		/// </summary>
		protected internal ProjectRolePermissionHistory CreateMember( System.Data.DataRow dr )
		{
			ProjectRolePermissionHistory obj = new ProjectRolePermissionHistory(m_Root, m_Parent);
			if (obj != null) 
			{
				obj.RefreshStamp(dr);			
			}
			return obj;
		}


		#endregion
   
		public class ProjectRolePermissionHistoriesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;           

			public ProjectRolePermissionHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				this.baseEnumerator  = baseEnum;
			}
			
			public Boolean MoveNext()
			{
				return this.baseEnumerator.MoveNext();
			}

            public ProjectRolePermissionHistory Current
			{                
				get 
				{
					object o = this.baseEnumerator.Current;
					// Each enumerated item is a DictionaryEntry whose Value is the history object.
					return (ProjectRolePermissionHistory) ((System.Collections.DictionaryEntry) o).Value;
				}
			}
		
			public void Reset()
			{
				this.baseEnumerator.Reset();
			}
		}
	}
}

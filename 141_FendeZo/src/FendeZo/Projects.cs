using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Data;
using System.Runtime.InteropServices;
using AlnoLix.ServerLibrary;
using AlnoLix.ServerAPI.Database;

namespace FendeZo
{
	#region Projects class
	/// <summary>
	/// The collection object for data type Project
	/// </summary>
	[Description("The collection object for data type Project")]
	[Guid("96325d0a-89ef-4e48-b235-539871bb3bb6"), ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)] //By the attribute ComVisible(true) can be deactivated the visibility of all class members !!! by setting false.
	public class Projects : DataCollectionBase
	{
		#region constructor
		#region protected constructor
		/// <summary>
		/// COM constructor for dynamic creation of the class, means that object is created as child object of another object
		/// </summary>
		protected internal Projects(DataObjectBase Parent ,bool ReadOnly) : base (Parent , ReadOnly)
		{
		}
		#endregion
		#endregion
		
		#region public methods
		/// <summary>
		/// Checks the timestamp and signals access before enumerating m_Collection.Values. Item and
		/// Name both walk it, so the index follows that enumeration order.
		/// </summary>
		internal ProjectsEnumerator GetStrongEnumerator()
		{
			CheckTimeStamp();
			this.OnAccess();
			return new ProjectsEnumerator(m_Collection.Values.GetEnumerator());
		}

		/// <summary>
		/// Returns a Project object by key. the function returns an exception if the key does not exist.
		/// </summary>
		[DispId(50000), Description("Returns a Project object by key. the function returns an exception if the key does not exist.")]
		public Project ItemByGuid(string key)
		{
			try
			{
				this.CheckTimeStamp();
				this.OnAccess();
				// new Guid throws on a null or malformed key, and a missing member gives null.
				// Both surface as a COMTreeException.
				object obj = m_Collection[new Guid(key)];
				if(obj == null) throw (new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(),key));
				return (Project)obj;
			}
			catch(Exception ex) 
			{
				throw new COMTreeException(ex);
			}
		}
		
		/// <summary>
		/// Same checks as the string overload, without the parsing step.
		/// </summary>
		internal Project ItemByGuid(Guid key)
		{
			try
			{
				this.CheckTimeStamp();
				this.OnAccess();
				object obj = m_Collection[key];
				if(obj == null) throw (new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(),key));
				return (Project)obj;
			}
			catch(Exception ex) 
			{
				throw new COMTreeException(ex);
			}
		}
		
		/// <summary>
		/// Returns a Project object by numeric index. The function returns null if no Project object with the given index was found.
		/// </summary>
		[DispId(50001), Description("Returns a Project object by numeric index. The function returns null if no Project object with the given index was found.")]
		public Project Item(int Index)
		{
			try
			{
				// Linear scan from zero, so Index 0 returns the first member. A negative or
				// too-large Index returns null rather than throwing.
				int i = -1;
				Project m = null;
				ProjectsEnumerator e = GetStrongEnumerator();
				while(e.MoveNext())
				{
					i++;
					m = e.Current;
					if(i == Index) return m;
				}
				return null;
			}
			catch(Exception ex) 
			{
				throw new COMTreeException(ex);
			}
		}

		/// <summary>
		/// Returns a Project by name. Returns an exception if no Project object with name memberName was found.
		/// </summary>
		[DispId(50002), Description("Returns a Project by name. Returns an exception if no Project object with name memberName was found.")]
		public Project ItemByName(string memberName)
		{
			try
			{
				this.CheckTimeStamp();
				this.OnAccess();
				// Name goes through GetStrongEnumerator, so the timestamp check and access call
				// run a second time.
				Project m = this.Name(memberName);
				// A null name or no match both end here as a not-found exception.
				if(m == null) throw (new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(),memberName));
				return m;
			}
			catch(Exception ex) 
			{
				throw new COMTreeException(ex);
			}
		}

		/// <summary>
		/// Tests if the member with the name is contained in this collection.
		/// </summary>
		[DispId(50003), Description("Tests if the member with the name is contained in this collection.")]
		public bool ContainsName(string name)
		{
			// Not wrapped in try, so failures reach the caller as their own exception type rather
			// than COMTreeException. A null name gives false.
			return (this.Name(name) != null);
		}

	#region private methods
		private Project Name(string membername)
		{
			if(membername==null) return null;
			Project m=null;
			ProjectsEnumerator e = GetStrongEnumerator();
			while(e.MoveNext())
			{
				m=e.Current;
				if(m!=null)
					if(m.Name!=null)
						if(m.Name.ToUpper().Equals(membername.ToUpper()) ) return m;
			}
			return null;
		}
		#endregion
		
		/// <summary>
		/// Returns the deleted Projects which were moved to the trashcan. A checkin empties the trashcan.
		/// </summary>
		[DispId(50005), Description("Returns the deleted Projects which were moved to the trashcan. A checkin empties the trashcan.")]
		public Projects Trashcan()
		{
			try
			{
				this.CheckTimeStamp();
				this.OnAccess();
				// The trash view has no parent and is read-only, so Add on it throws
				// CollectionIsReadOnlyException.
				Projects col = new Projects(null,true);
				col.m_isTrash = true;
				col.SetRoot(this.Root);
				Project hMember;
				foreach(System.Collections.DictionaryEntry xx in m_trashcan)
				{
					hMember = (Project)(xx.Value);
					if(hMember != null)
					{
						col.m_Collection.Add(hMember.Identification(),hMember);
					}
				}
				// col.Refresh(true) is tried only when the cached trashcan is empty. Its members
				// are then stored in m_trashcan for later calls.
				if(col.Count == 0)
				{
					try
					{
						col.Refresh(true);
						foreach(DataObjectBase dob in col)
						{
							m_trashcan[dob.Identification()] = dob;
						}
					}
					catch(Exception ex2)
					{
						// Refresh failures are logged and dropped, so the caller gets null instead
						// of an error.
						AlnoLix.Tools.Log.LOG.WriteError(ex2);
					}
				}
				// An empty trashcan gives null, not an empty collection.
				if(col.Count == 0) return null;
				return col;
			}
			catch(Exception ex) 
			{
				throw new COMTreeException(ex);
			}
		}
		#endregion
		
		#region internal methods
		[ComVisible(false)]
		public override string ObjectType()
		{
			return "Project";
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

		#region internal member creation
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			// The ID column must parse as a Guid. A failure here is outside any catch and stops
			// creation.
			Guid Id = new Guid(dr[IdentificationColumn()].ToString());
			Project MemberObj = this.Root.Factory.CreateProject(Id , this , IsReadOnly);
			if(MemberObj != null)
			{
				// A valid, checked-out member is not refreshed from the row, so its in-memory
				// state is kept.
				if(MemberObj.IsValid==false || MemberObj.IsCheckedout==false) MemberObj.Refresh(dr);
				
			}
			// A missing or non-numeric StampStatus, or a null MemberObj, is swallowed here.
			// PostInitialize is then skipped.
			try
			{
				EObjectStatus sa = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				MemberObj.InitStatus(sa,false);
				MemberObj.PostInitialize();
			}
			catch
			{}
			return MemberObj;
		}
		#endregion
		#endregion
		
		#region IDLMethods
		/// <summary>
		/// Create a new Project object and add it to the collection
		/// </summary>
		[DispId(50010), Description("Create a new Project object and add it to the collection")]
		public Project Add()
		{
			try
			{
				this.OnAccess();
				Project m = null;
				// A read-only collection throws; a null from the factory returns null and adds
				// nothing.
				if(this.IsReadOnly==false)
				{
					Guid Id = Guid.NewGuid();
					Project MemberObj = this.Root.Factory.CreateProject(Id , this , IsReadOnly);
					if(MemberObj != null)
					{	
						// The status is set before PostInitialize, and both happen before the
						// member joins the collection.
						MemberObj.InitStatus(EObjectStatus.Inserted , true);
						MemberObj.PostInitialize();
						this.AddMemberToCollection(MemberObj);
						m = MemberObj;
					}
				}
				else
				{
					throw(new CollectionIsReadOnlyException(this.ObjectType()));
				}
				return m;
			}
			catch(Exception ex) 
			{
				throw new COMTreeException(ex);
			}
		}
		#endregion
		
		#region ProjectsEnumerator class
		internal class ProjectsEnumerator
		{
			private IEnumerator baseEnumerator;

			public ProjectsEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return (baseEnumerator.MoveNext());
			}

			public Project Current
			{
				get
				{
					object obj;
					obj = baseEnumerator.Current;

					// Throws InvalidCastException if the collection holds a value of another type.
					return (Project)obj;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		#endregion
	}
	#endregion
}

using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;

namespace FendeZo
{

	[ComVisible(true),
	Guid("d0f4ab4b-411a-4c2b-850a-c9c44e94f236"),
	Description("The collection object for data type ProjectRole"),
	ClassInterface(ClassInterfaceType.AutoDual)]
public class ProjectRoles: DataCollectionBase
{

	#region additional constructors

	protected internal ProjectRoles(DataObjectBase Parent,  bool ReadOnly) : base (Parent, ReadOnly)
	{}

	#endregion
	#region additional COM methods

	internal class ProjectRolesEnumerator
	{
		IEnumerator baseEnumerator;
		public ProjectRolesEnumerator(IEnumerator baseEnum)
		{
			baseEnumerator = baseEnum;
		}
		public bool MoveNext()
		{
			return baseEnumerator.MoveNext();
		}
		public ProjectRole Current
		{
			get
			{
				object temp = baseEnumerator.Current;
				// A value that is not a ProjectRole throws InvalidCastException here.
				return (ProjectRole)temp;
			}
		}
		public void Reset()
		{
			baseEnumerator.Reset();
		}
	}

	internal ProjectRolesEnumerator GetStrongEnumerator()
	{
		// The timestamp check and access hook run once per enumeration, before the first element.
		CheckTimeStamp();
		OnAccess();
		return new ProjectRolesEnumerator(this.m_Collection.Values.GetEnumerator());
	}

	/// <summary>
	/// Returns a ProjectRole object by key. the function returns an exception if the key does not exist.
	/// </summary>
	/// <param name="key">The key is the guid</param>
	/// <returns>the ProjectRole object found in the collection</returns>
	[Description("Returns a ProjectRole object by key. the function returns an exception if the key does not exist.")]
	[DispId(50000)]
	public ProjectRole ItemByGuid(string key)
	{
		try
		{
			CheckTimeStamp();
			OnAccess();
			// A key that is not a valid Guid string throws while parsing and is wrapped like any
			// other failure.
			object obj = this.m_Collection[new Guid(key)];
			if (obj == null)
			{throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);}

			return (ProjectRole)obj;
		}
		catch (Exception exceptionObject)
		{
			throw new COMTreeException(exceptionObject);
		}
	}

	internal ProjectRole ItemByGuid(Guid key)
	{
		try
		{
			CheckTimeStamp();
			OnAccess();
			object obj = this.m_Collection[key];
			if (obj == null)
			{throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);}

			return (ProjectRole)obj;
		}
		catch (Exception exceptionObject)
		{
			throw new COMTreeException(exceptionObject);
		}
	}

	/// <summary>
	/// Returns a ProjectRole object by numeric index. The function returns null if no ProjectRole object with the given index was found.
	/// </summary>
	/// <param name="Index">Index of the member of the collection</param>
	/// <returns>the ProjectRole object found or null</returns>
	[Description("Returns a ProjectRole object by numeric index. The function returns null if no ProjectRole object with the given index was found.")]
	[DispId(50001)]
	public ProjectRole Item(int Index)
	{
		try
		{
			// The index is zero-based over the enumeration order. A negative or too-large index
			// returns null instead of throwing.
			int i = -1;
			ProjectRole temp = null;
			ProjectRolesEnumerator en = GetStrongEnumerator();
			while (en.MoveNext())
			{
				i++;
				temp = en.Current;
				if (i == Index)
				{return temp;}
			}

			return null;
		}
		catch (Exception exceptionObject)
		{
			throw new COMTreeException(exceptionObject);
		}
	}
	/// <summary>
	/// Returns a ProjectRole by name. Returns an exception if no ProjectRole object with name memberName was found.
	/// </summary>
	/// <param name="memberName">The name of the ProjectRole object is a human readable unique name.</param>
	/// <returns>the ProjectRole object found</returns>
	[DispId(50002), Description("Returns a ProjectRole by name. Returns an exception if no ProjectRole object with name memberName was found.")]
	public ProjectRole ItemByName(string memberName)
	{
		try
		{
			CheckTimeStamp();
			OnAccess();
			ProjectRole prop = Name(memberName);
			if (prop == null)
			{throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);}

			return prop;
		}
		catch (Exception exceptionObject)
		{
			throw new COMTreeException(exceptionObject);
		}
	}

	/// <summary>
	/// Tests if the member with the name is contained in this collection.
	/// </summary>
	/// <param name="name">Name of the member</param>
	/// <returns>true if the member with the given name has been found</returns>
	[Description("Tests if the member with the name is contained in this collection."),
		DispId(50003)]
	public bool ContainsName(string name)
	{
		return Name(name) != null;
	}

	private ProjectRole Name(string membername)
	{
		if (membername != null)
		{
			ProjectRole currentProperty = null;
			ProjectRolesEnumerator en = GetStrongEnumerator();
			while (en.MoveNext())
			{
				currentProperty = en.Current;
				// The match ignores case through ToUpper, and the first match wins. A null name
				// never matches.
				if (currentProperty != null && currentProperty.Name != null && currentProperty.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return currentProperty;
				}
			}
			return null;
		}
		return null;
	}

	[Description("Returns the deleted ProjectRoles which were moved to the trashcan. A checkin empties the trashcan."), DispId(50005)]
	public ProjectRoles Trashcan()
	{
		try
		{
			CheckTimeStamp();
			OnAccess();
			//create a new collection
			ProjectRoles ReturnValue = new ProjectRoles(null, true);
			ReturnValue.m_isTrash = true;
			ReturnValue.SetRoot(this.Root);
			//fill the new collection with the entries in the trashcan
			foreach (DictionaryEntry Entry in this.m_trashcan)
			{
				ProjectRole Member = (ProjectRole)Entry.Value;
				if (Member != null)
				{
					ReturnValue.m_Collection.Add(Member.Identification(), Member);
				}
			}

			//refresh the trashcan if it is empty, maybe something went wrong during the delete statement
			if (ReturnValue.Count == 0)
			{
				try
				{
					ReturnValue.Refresh(true);
					foreach (DataObjectBase Member in ReturnValue)
					{
						this.m_trashcan[Member.Identification()] = Member;
					}
				}
				catch (Exception LogException)
				{
					LOG.WriteError(LogException);
				}
			}

			// Callers get null, never an empty collection, when nothing is in the trash.
			return ReturnValue.Count == 0 ? null : ReturnValue;
		}
		catch (Exception exceptionObject)
		{
			throw new COMTreeException(exceptionObject);
		}
	}

	#endregion
	#region Type specific COM Methods
	[ComVisible(false)]
	public override string ObjectType()
	{
		// This name is used in the not-found and read-only exceptions.
		return  "ProjectOrModelRole";
	}

	internal override string IdentificationColumn()
	{
		return  "ID";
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

	protected internal override DataObjectBase CreateMember(DataRow dr)
	{
		Guid guid = new Guid(dr[IdentificationColumn()].ToString());
		ProjectRole obj = Root.Factory.CreateProjectRole(guid, this, IsReadOnly);
		if (obj != null)
		{
			// A valid, checked-out object keeps its in-memory state. Only an invalid or
			// not-checked-out one is overwritten from the row.
			if(!obj.IsValid || !obj.IsCheckedout)
			{
				obj.Refresh(dr);
			}
		}
		// If StampStatus cannot be read or converted, the object is returned without InitStatus
		// and PostInitialize.
		try
		{
			AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
			obj.InitStatus(status, false);
			obj.PostInitialize();
		}
		catch (Exception)
		{
			return obj;
		}
		return obj;
	}

	[DispId(50010)]
	[Description("Create a new ProjectRole object and add it to the collection")]
	public ProjectRole Add()
	{
		try
		{
		OnAccess();
		ProjectRole obj = null;
		if(!IsReadOnly)
		{
			Guid guid = Guid.NewGuid();
			obj = Root.Factory.CreateProjectRole(guid, this, IsReadOnly);
			if (obj != null)
			{
				// The status is set to added before PostInitialize and before the object joins the
				// collection.
				obj.InitStatus(EObjectStatus.Inserted, true);
				// The exact type is compared, so a parent of a type derived from Project does not
				// set the Project link.
				if (m_Parent.GetType() == typeof(Project))
				{	
					obj.Project = (Project)(object)m_Parent;
				}
				obj.PostInitialize();
				AddMemberToCollection(obj);
				return obj;
			}
		}
		else
		{
			throw new CollectionIsReadOnlyException(ObjectType());
		}
		// Reached only when the factory returned null, so Add then returns null.
		return obj;
		}
		catch (Exception exceptionObject)
		{
			throw new COMTreeException(exceptionObject);
		}
	}
	#endregion
}

}
